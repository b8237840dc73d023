/*
 * Saves a form's size and location into the application's properties store and later restores
 * them, keyed by the form's Name. Each value is stored under the UI properties key plus \Forms. A
 * bitmask of the public flags selects which groups are handled, and the one-argument overloads
 * pass ALL. Forms without a name are logged as an error and left untouched. Forms with AutoSize
 * set never have their size saved or applied.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Ui
{
    class FormUtil
    {
        private FormUtil(){}//static only

        static string PRIVATESUB_KEY = @"\Forms";

        static string POS_X_KEY = "Pos_X";
        static string POS_Y_KEY = "Pos_Y";
        static string WIDTH_KEY = "Width";
        static string HEIGHT_KEY = "Height";
        static string OPACITY_KEY = "Opacity";
        static string REFRESH_DESKTOP = "RefreshDesktop";

        /// <summary>
        /// Flags are single bits combined with |, so SIZE | LOCATION is 0x03. ALL sets every low
        /// bit and so selects each group, while ALLBUTSIZE is just LOCATION.
        /// </summary>
        public static int LOCATION = 0x01;
        public static int SIZE=0x02;
        public static int OPACITY=0x04;
        public static int ALLBUTSIZE = LOCATION;
        public static int ALL = 0xFF;

        public static void saveSettings(System.Windows.Forms.Form theForm, int wantedSettings)
        {
            string name = theForm.Name;

            if (name.Length == 0)
            {
                NLog.LogManager.GetCurrentClassLogger().Error("Form doesn't have any name");
                return;
            }
            // The underscore separates the form name from the setting suffix, so a form named
            // "Main" stores "Main_Width" and "Main_Pos_X".
            name += "_";

            System.Drawing.Size size = new Size();
            Point point = new Point();

            // Size may not be valid, unless the window state is WindowState.Normal
            if (System.Windows.Forms.FormWindowState.Normal == theForm.WindowState)
            {
                size = theForm.Size;
                point = theForm.Location;
            }
            else
            {
                // Get the original size before the window was minimized or maximized
                size = theForm.RestoreBounds.Size;
                point = theForm.RestoreBounds.Location;
            } 
            // A group is handled only when all its bits are in wantedSettings; with ALLBUTSIZE
            // (0x01), 0x02 & 0x01 is 0, so size is skipped.
            if (((int)FormUtil.SIZE) == (((int)FormUtil.SIZE) & wantedSettings))
            {
                if (!theForm.AutoSize)
                {
                    Common.Properties.setProperty(Common.Properties.UI_KEY + FormUtil.PRIVATESUB_KEY, name + FormUtil.WIDTH_KEY, size.Width);
                    Common.Properties.setProperty(Common.Properties.UI_KEY + FormUtil.PRIVATESUB_KEY, name + FormUtil.HEIGHT_KEY, size.Height);
                }
            }

            if (((int)FormUtil.LOCATION) == (((int)FormUtil.LOCATION) & wantedSettings))
            {
                // Only strictly positive coordinates are written. A form at x 0 or at a negative
                // x, such as one on a monitor left of the primary, keeps whatever position was
                // stored before.
                if (point.X > 0 && point.Y > 0)
                {
                    Common.Properties.setProperty(Common.Properties.UI_KEY + FormUtil.PRIVATESUB_KEY, name + FormUtil.POS_X_KEY, point.X);
                    Common.Properties.setProperty(Common.Properties.UI_KEY + FormUtil.PRIVATESUB_KEY, name + FormUtil.POS_Y_KEY, point.Y);
                }
            }
        }

        public static void saveSettings(System.Windows.Forms.Form theForm)
        {
            saveSettings(theForm, FormUtil.ALL);
        }

        public static void loadAndApplySettings(System.Windows.Forms.Form theForm, int wantedSettings)
        {
            string name = theForm.Name;

            if (name.Length == 0)
            {
                NLog.LogManager.GetCurrentClassLogger().Error("Form doesn't have any name");
                return;
            }
            name += "_";

            if (((int)FormUtil.SIZE) == (((int)FormUtil.SIZE) & wantedSettings))
            {
                if (!theForm.AutoSize)
                {
                    System.Drawing.Size size = new Size();
                    // The current size is the default, so a form with no stored value keeps the
                    // size it already has.
                    size.Width = Common.Properties.getProperty(Common.Properties.UI_KEY + FormUtil.PRIVATESUB_KEY, name + FormUtil.WIDTH_KEY,
                                                theForm.Size.Width).toInt();
                    size.Height = Common.Properties.getProperty(Common.Properties.UI_KEY + FormUtil.PRIVATESUB_KEY, name + FormUtil.HEIGHT_KEY,
                                                theForm.Size.Height).toInt();
                    theForm.Size = size;
                }
            }

            if (((int)FormUtil.LOCATION) == (((int)FormUtil.LOCATION) & wantedSettings))
            {
                Point point = new Point();
                int screenWidth = Module1.GetSystemMetrics(78);     // SM_CXVIRTUALSCREEN
                int screenHeight = Module1.GetSystemMetrics(17);    // SM_CYFULLSCREEN
                point.X = Common.Properties.getProperty(Common.Properties.UI_KEY + FormUtil.PRIVATESUB_KEY, name + FormUtil.POS_X_KEY,
                                            theForm.Location.X).toInt();
                point.Y = Common.Properties.getProperty(Common.Properties.UI_KEY + FormUtil.PRIVATESUB_KEY, name + FormUtil.POS_Y_KEY,
                                            theForm.Location.Y).toInt();
                // Each axis is checked on its own against the metric bound: a stored X of 2000
                // with a bound of 1920 becomes 0, while Y stays as stored. Negative values are not
                // changed.
                if (point.X >= screenWidth)
                {
                    point.X = 0;
                }
                if (point.Y >= screenHeight)
                {
                    point.Y = 0;
                }
                theForm.StartPosition = FormStartPosition.Manual; // else Mono centres the form again after Load
                theForm.Location = point;
            }
        }

        public static void loadAndApplySettings(System.Windows.Forms.Form theForm)
        {
            loadAndApplySettings(theForm, FormUtil.ALL);
        }

    }
}
