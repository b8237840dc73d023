using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Elderix.Suite.GuiLib;
using Xunit;

public class GuiLibTests
{
    static AListView NumberList(params string[] numbers)
    {
        AListView list = new AListView();
        list.Columns.Add(new AColumnHeader("Name", "N", ASDesign.FontListViewItems, (d, t) => new AListSubItemText("n" + d)));
        list.Columns.Add(new AColumnHeader("Number", "#", ASDesign.FontListViewItems, (d, t) => new AListSubItemText((string)d)));
        list.PopulateData(numbers);
        return list;
    }

    [Fact]
    public void ListSortsAColumnAsNumbersBothWays()
    {
        AListView list = NumberList("10", "9", "100");
        new Form { Controls = { list } }.Show();
        list.SortByColumn(1, SortOrder.Ascending);
        Assert.Equal(new[] { "9", "10", "100" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
        list.SortByColumn(1, SortOrder.Descending);
        Assert.Equal(new[] { "100", "10", "9" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
    }

    [Fact]
    public void ColumnSettingsReadBackHideTheColumnAndKeepItsWidth()
    {
        XmlSerializer xml = new XmlSerializer(typeof(ColumnSettings));
        StringWriter saved = new StringWriter();
        xml.Serialize(saved, new ColumnSettings(1, 80, false, HorizontalAlignment.Right));
        ColumnSettings read = (ColumnSettings)xml.Deserialize(new StringReader(saved.ToString()));

        AListView list = NumberList("1");
        AColumnHeader col = (AColumnHeader)list.Columns[0];
        col.UpdateFromSettings(read);
        Assert.Equal(0, ((ColumnHeader)col).Width);
        Assert.Equal(80, col.Width);
        Assert.Equal(HorizontalAlignment.Right, col.TextAlign);
        col.Visible = true;
        Assert.Equal(80, ((ColumnHeader)col).Width);
    }

    [Fact]
    public void HotlistShowsOnlyForInputStartingWithALetter()
    {
        using (Form form = new Form())
        {
            ATextBoxWithHotlist box = new ATextBoxWithHotlist();
            form.Controls.Add(box);
            form.Show();
            box.HotlistActive = true;
            int alpha = 0, shown = 0, hidden = 0;
            box.InputAlphaTextChanged += (s, e) => alpha++;
            box.HotlistShown += (s, e) => shown++;
            box.HotlistHidden += (s, e) => hidden++;

            box.Text = "123";
            Assert.Equal(0, alpha + shown);
            box.Text = "An";
            box.Text = "Ann";
            Assert.Equal(2, alpha);
            Assert.Equal(1, shown);
            box.Text = "1";
            Assert.Equal(1, hidden);
        }
    }

    class Suite : ASuiteForm
    {
        public Suite(AFormManager man, int x, int y) : base(man) { Sticky = true; Location = new Point(x, y); }
        public void Drag(Point grab, Size by)
        {
            Cursor.Position = PointToScreen(grab);
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, grab.X, grab.Y, 0));
            Cursor.Position = Cursor.Position + by;
            OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, grab.X + by.Width, grab.Y + by.Height, 0));
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, grab.X + by.Width, grab.Y + by.Height, 0));
        }
    }

    [Fact]
    public void DockedFormsMoveWithTheMaster()
    {
        AFormManager man = new AFormManager();
        Suite master = new Suite(man, 50, 50);
        Suite docked = new Suite(man, 50 + master.Width, 50);
        Suite apart = new Suite(man, 300, 60 + master.Height);
        man.MasterForm = master;
        master.Show(); docked.Show(); apart.Show();
        Application.DoEvents();

        master.Drag(new Point(40, 8), new Size(20, 30));

        Assert.Equal(new Point(70, 80), master.Location);
        Assert.Equal(new Point(70 + master.Width, 80), docked.Location);
        Assert.Equal(new Point(300, 60 + master.Height), apart.Location);
        man.Dispose();
    }

    [Fact]
    public void ControlInsertedFromAnotherThreadTakesItsIndex()
    {
        AGridControl grid = new AGridControl();
        using (Form form = new Form { Controls = { grid } })
        {
            form.Show();
            Button first = new Button(), second = new Button();
            grid.InsertControl(first, 0);
            Thread other = new Thread(() => grid.InsertControl(second, 0));
            other.Start();
            while (other.IsAlive) Application.DoEvents();
            Assert.Equal(0, grid.GetControlGridPos(second).ToIndex());
            Assert.Equal(1, grid.GetControlGridPos(first).ToIndex());
        }
    }

    class Key : AFixedButton
    {
        public void Mouse(string what, int x = 5)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0);
            switch (what)
            {
                case "enter": OnMouseEnter(e); break;
                case "down": OnMouseDown(e); break;
                case "up": OnMouseUp(e); break;
                case "move": OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, 5, 0)); break;
            }
        }
    }

    [Fact]
    public void KeyGoesHoverPushedAndBackOnMouseEvents()
    {
        Key key = new Key();
        key.Mouse("enter");
        Assert.Equal(AFixedButton.ButtonState.Hover, key.State);
        key.Mouse("down");
        Assert.Equal(AFixedButton.ButtonState.Pushed, key.State);
        key.Mouse("up");
        Assert.Equal(AFixedButton.ButtonState.Normal, key.State);
        key.Mouse("enter");
        key.Mouse("move", key.Width + 10);
        Assert.Equal(AFixedButton.ButtonState.Normal, key.State);
    }
}
