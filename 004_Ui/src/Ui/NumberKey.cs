using System.Windows.Forms;
using Elderix.Suite.GuiLib;

namespace Ui
{
    /// <summary>
    /// Dial pad key: a left press sends its key id (the dial character) as a click.
    /// </summary>
    class NumberKey : ANumberKey
    {
        public int id { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                App.GarlaviaMMI.getInstance().executeKey(id, 1);
        }
    }
}
