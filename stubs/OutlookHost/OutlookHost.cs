// Stands in for Outlook itself: loads the add-in module (ProgId MileTra.AddinModule), connects it, selects
// a contact in a contacts folder and clicks the add-in's number item and call button as a user would (the
// CallContact dialog is answered by choosing its last number), then opens the contact and clicks the last
// item of the ribbon's call menu. Run beside the softphone (UDP 16666).
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;

static class OutlookHost
{
    static void Main()
    {
        Type type = Assembly.Load("MileTra.Addin").GetTypes().First(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == "MileTra.AddinModule");
        ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(type);
        _Application outlook = new _Application { Explorer = new Explorer { CurrentFolder = new MAPIFolder { DefaultItemType = OlItemType.olContactItem } } };
        module.OnConnection(outlook, "16.0");
        IContainer parts = module.GetContainer();
        ADXOutlookAppEvents events = parts.Components.OfType<ADXOutlookAppEvents>().First();
        ADXOlExplorerCommandBar bar = parts.Components.OfType<ADXOlExplorerCommandBar>().First();
        Thread.Sleep(500); // a user takes a moment before the first click

        ContactItem[] contacts = {
            new ContactItem { FullName = "Ann Example", BusinessTelephoneNumber = "+49 30 1234567", MobileTelephoneNumber = "0171 7654321", HomeTelephoneNumber = "030 8888" },
            new ContactItem { FullName = "Bob Nonumber" } };
        foreach (ContactItem contact in contacts)
        {
            Console.WriteLine("select " + contact.FullName);
            outlook.Explorer.Selection.Clear();
            outlook.Explorer.Selection.Add(contact);
            Try(() => events.RaiseExplorerSelectionChange(outlook.Explorer));
            ADXCommandBarPopup popup = (ADXCommandBarPopup)bar.Controls[1];
            foreach (ADXCommandBarControl item in popup.Controls)
                Console.WriteLine("  item " + item.Caption + (item.Enabled ? "" : " (disabled)"));
            Console.WriteLine("click item " + popup.Controls[0].Caption);
            Try(((ADXCommandBarButton)popup.Controls[0]).Execute);

            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 300 };
            user.Tick += (s, e) => AnswerDialog(user);
            user.Start();
            Console.WriteLine("click " + bar.Controls[0].Caption);
            Try(((ADXCommandBarButton)bar.Controls[0]).Execute);
            user.Dispose();
        }

        Console.WriteLine("open " + contacts[0].FullName);
        outlook.Inspector = new Inspector { CurrentItem = contacts[0] };
        Try(() => events.RaiseInspectorAddCommandBars(outlook.Inspector, "Contacts"));
        ADXRibbonMenu menu = parts.Components.OfType<ADXRibbonMenu>().First();
        Try(menu.Open);
        Console.WriteLine("click ribbon item " + menu.Controls.Last().Caption);
        Try(((ADXRibbonButton)menu.Controls.Last()).Execute);
        Environment.Exit(0);
    }

    static void AnswerDialog(System.Windows.Forms.Timer user)
    {
        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "CallContact");
        if (dialog == null) return;
        user.Stop();
        ListView list = (ListView)dialog.Controls["myListView"];
        bool call = dialog.Controls["myCallButton"].Enabled;
        Console.WriteLine("  dialog \"" + dialog.Text + "\": " + string.Join(", ", list.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)))));
        list.Items[list.Items.Count - 1].Selected = true;
        Console.WriteLine("  press " + (call ? "Call" : "Cancel"));
        ((Button)dialog.Controls[call ? "myCallButton" : "myCancelButton"]).PerformClick();
    }

    // Outlook keeps running when an add-in's handler throws; the message is shown here. The stand-in objects
    // are no COM objects, so the add-in's Marshal.ReleaseComObject calls throw ArgumentException.
    static void Try(Action click)
    {
        try { click(); }
        catch (System.Exception e) { Console.WriteLine("  add-in: " + e.GetType().Name + ": " + e.Message.Split('\n')[0]); }
    }
}
