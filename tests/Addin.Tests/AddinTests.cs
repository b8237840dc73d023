using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Office.Interop.Outlook;
using MileTra;
using Xunit;

public class AddinTests
{
    [Fact]
    public void ContactNumbersAreListedWithTheirLabelsInFieldOrder()
    {
        // Only the fields given are listed, in Business, Mobile, Primary order whatever the
        // assignment order; an empty primary number still counts.
        ContactItemHelper helper = new ContactItemHelper(new ContactItem { MobileTelephoneNumber = "0171 555", BusinessTelephoneNumber = "030 123", PrimaryTelephoneNumber = "" });

        Assert.Equal(3, helper.getItemCount());
        Assert.Equal("Business : 030 123", helper.getLabel(0) + " : " + helper.getNumber(0));
        Assert.Equal("Mobile : 0171 555", helper.getLabel(1) + " : " + helper.getNumber(1));
        Assert.Equal("Primary : ", helper.getLabel(2) + " : " + helper.getNumber(2));
    }

    [Fact]
    public void ContactWithoutNumbersListsNone()
    {
        ContactItemHelper helper = new ContactItemHelper(new ContactItem { FullName = "Bob" });

        Assert.Equal(0, helper.getItemCount());
        // An index past the end gives an empty number rather than an exception.
        Assert.Equal("", helper.getNumber(0));
    }

    [Fact]
    public void NumberReachesTheNumberListenerEscaped()
    {
        // Binding 16666 before init lets the test receive what sendNumber sends there.
        using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 16666)))
        {
            Communication.getInstance().init();
            string received = null;
            // The connection binds on its own thread; until then a send is dropped.
            for (int i = 0; i < 50 && received == null; i++)
            {
                Communication.getInstance().sendNumber("030 <12> & \"3\"");
                Thread.Sleep(100);
                IPEndPoint from = null;
                if (listener.Available > 0) received = Encoding.ASCII.GetString(listener.Receive(ref from));
            }
            // Quotes, ampersand and angle brackets arrive as XML entities, which keeps the
            // attribute well formed.
            Assert.Equal("<phonenumber value=\"030 &lt;12&gt; &amp; &quot;3&quot;\"/>", received);
        }
    }
}
