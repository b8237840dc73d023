using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Elderix.Suite.GuiLib;

// Shows the library's controls that no screen of the program uses.
class Contact : IHotlistItem
{
    public string Name, Number;
    public DateTime Called;
    public Contact(string name, string number, DateTime called) { Name = name; Number = number; Called = called; }
    public override string ToString() { return Name; }
    public string ToListString() { return Name + "  " + Number; }
    public string ToDisplayString() { return Number; }
}

class ExampleForm : Form
{
    static readonly Contact[] Contacts =
    {
        new Contact("Anna Berg", "0301234", new DateTime(2024, 3, 1)),
        new Contact("Bernd Carl", "0899876", new DateTime(2023, 11, 5)),
        new Contact("Anton Dorn", "0405555", new DateTime(2024, 1, 20)),
    };

    ExampleForm()
    {
        Text = "GuiLib example";
        ClientSize = new Size(800, 560);

        AToolBar toolBar = new AToolBar();
        AToolStripSplitButton split = new AToolStripSplitButton { Text = "Call" };
        split.DropDownItems.Add("Redial");
        toolBar.Items.AddRange(new ToolStripItem[] {
            new AToolStripButton { Text = "New" }, new AToolStripLabel { Text = "Search:" }, new AToolStripTextBox(), split });
        Controls.Add(toolBar);

        AListView list = new AListView { Location = new Point(10, 60), Size = new Size(500, 150), SortOnClick = true };
        list.Columns.Add(new AColumnHeader("Name", "N", ASDesign.FontListViewItems, (d, t) => new AListSubItemText(((Contact)d).Name, true)) { Width = 120 });
        list.Columns.Add(new AColumnHeader("Number", "#", ASDesign.FontListViewItems, (d, t) => new AListSubItemLink(((Contact)d).Number, false)) { Width = 90 });
        list.Columns.Add(new AColumnHeader("Called", "C", ASDesign.FontListViewItems, (d, t) => new AListSubItemDateTime(((Contact)d).Called, "d", CultureInfo.InvariantCulture)) { Width = 90 });
        list.Columns.Add(new AColumnHeader("Group", "G", ASDesign.FontListViewItems, (d, t) =>
        {
            ComboBox combo = new ComboBox();
            combo.Items.AddRange(new object[] { "Work", "Home" });
            combo.SelectedIndex = 0;
            return new AListSubItemCombo(combo);
        }) { Width = 90 });
        list.Columns.Add(new AColumnHeader("Fav", "F", ASDesign.FontListViewItems, (d, t) => new AListSubItemCheck(new CheckBox())) { Width = 50 });
        list.PopulateData(Contacts);
        list.SortByColumn(0, SortOrder.Ascending);
        Controls.Add(list);

        APhoneDisplayBox phone = new APhoneDisplayBox { Location = new Point(530, 60) };
        Controls.Add(phone);
        phone.SetOutputText("0301234", new[] { "Anna Berg" }, "Work", true, false);
        phone.SetFoxKeys(new[] { new FoxKeyParams(0, "Call", "Call", null), new FoxKeyParams(1, "Hold", "Hold", null) });

        AExternalDisplayBox external = new AExternalDisplayBox { Location = new Point(530, 230), Style = AExternalDisplayBox.ExternalDisplayStyle.Menu };
        Controls.Add(external);
        external.SetOutputText(new[] { "Menu" });
        external.SetOptions(new[] { new FoxKeyParams(0, "Forward", "", null), new FoxKeyParams(1, "Do not disturb", "", null) });

        APhoneTextBox number = new APhoneTextBox { Location = new Point(10, 230), Width = 200 };
        Controls.Add(number);
        number.HotlistActive = true;
        number.InputAlphaTextChanged += (s, e) => number.SetHotlistItems(
            Contacts.Where(c => c.Name.StartsWith(number.Text, StringComparison.OrdinalIgnoreCase)).ToArray<IHotlistItem>(), true);

        ADateTimePicker date = new ADateTimePicker { Location = new Point(230, 230), Width = 150 };
        Controls.Add(date);

        AGridControl grid = new AGridControl { Location = new Point(10, 270), Size = new Size(250, 120), Snap = true, SnapX = 80, SnapY = 30 };
        Controls.Add(grid);
        // A control is dropped on the shown grid at a screen point and snaps to the cell there.
        Shown += (s, e) =>
        {
            for (int i = 0; i < 5; i++)
                grid.AddControl(new AButton { Text = "Key " + i, Width = 75, Location = grid.PointToScreen(new Point(i % 3 * 80, i / 3 * 30)) });
        };

        ATreeView tree = new ATreeView { Location = new Point(280, 270), Size = new Size(230, 120) };
        tree.Nodes.Add(new TreeNode("Contacts", Contacts.Select(c => new TreeNode(c.Name)).ToArray()));
        tree.ExpandAll();
        Controls.Add(tree);
    }

    [STAThread]
    static void Main()
    {
        Application.Run(new ExampleForm());
    }
}
