/*
 * A static table of the colors, fonts and sizes that the library's controls read for their look.
 * Every member is a getter with no stored state: colors and sizes come back as fresh values, and
 * each font getter constructs a new Font on every read, so two reads never return the same object.
 * Some colors are defined through others, so changing one base value moves its aliases too.
 */
using System.Drawing;

namespace Elderix.Suite.GuiLib
{
    /************************************************************************
     * 
     * The values are taken from the design spec document.
     *                                                 
     ***********************************************************************/
    public static class ASDesign
    {
        public static Color ColorBackForm
        {
            // Form background; ColorBackListItemTile returns this value, so changing it also
            // recolors list tiles.
            get { return Color.FromArgb(217, 229, 235); }
        }

        public static Color ColorBackContainer
        {
            get { return Color.FromArgb(236, 242, 245); }
        }

        public static Color ColorBorderContainer
        {
            get { return Color.FromArgb(153, 183, 204); }
        }

        public static Color ColorBackControl
        {
            get { return Color.White; }
        }

        public static Color ColorBackContextMenu
        {
            // Same RGB as ColorBackForm but defined separately, so the two can diverge.
            get { return Color.FromArgb(217, 229, 235); }
        }

        public static Color ColorBorderControl
        {
            get { return Color.FromArgb(125, 156, 184); }
        }

        /// <summary>
        /// Border color that AStandardButton uses when the button is disabled.
        /// </summary>
        public static Color ColorBorderControlDis
        {
            get { return Color.FromArgb(184, 184, 184); }
        }

        /// <summary>
        /// Aliases the selection bar color, so a focused tile and the list selection bar always
        /// match.
        /// </summary>
        public static Color ColorBackListItemTileFocused
        {
            get { return ColorBackListSelectionBar; }
        }

        public static Color ColorBackListItemTile
        {
            get { return ColorBackForm; }
        }

        public static Color ColorBackListSelectionBar
        {
            // Source value for ColorBackListItemTileFocused as well as for the selection bar
            // itself.
            get { return Color.FromArgb(118, 174, 214); }
        }

        public static Color ColorTextWindowTitle
        {
            get { return Color.Black; }
        }

        public static Color ColorBackWindowTitleDis
        {
            get { return Color.FromArgb(234, 234, 234); }
        }

        public static Color ColorTextFoxKey
        {
            get { return Color.Black; }
        }

        public static Color ColorTextPresItemName
        {
            // The name, state and destination text colors of the three item kinds all use this
            // same dark gray, each under its own property so they can be changed one by one.
            get { return Color.FromArgb(64, 64, 64); }
        }

        public static Color ColorTextLineItemName
        {
            get { return Color.FromArgb(64, 64, 64); }
        }

        public static Color ColorTextFunctionKeyItemName
        {
            get { return Color.FromArgb(64, 64, 64); }
        }

        public static Color ColorTextPresItemState
        {
            get { return Color.FromArgb(64, 64, 64); }
        }

        public static Color ColorTextLineItemState
        {
            get { return Color.FromArgb(64, 64, 64); }
        }

        public static Color ColorTextFunctionKeyItemState
        {
            get { return Color.FromArgb(64, 64, 64); }
        }

        public static Color ColorTextPresItemDest
        {
            get { return Color.FromArgb(64, 64, 64); }
        }

        public static Color ColorTextLineItemDest
        {
            get { return Color.FromArgb(64, 64, 64); }
        }

        public static Color ColorTextFunctionKeyItemDest
        {
            get { return Color.FromArgb(64, 64, 64); }
        }

        public static Color ColorTextTabNormal
        {
            get { return Color.Black; }
        }

        public static Color ColorTextTabSelected
        {
            get { return Color.White; }
        }

        public static Color ColorTextListItem
        {
            get { return Color.Black; }
        }

        public static Color ColorTextListItemTile
        {
            get { return Color.Black; }
        }

        /// <summary>
        /// ARadioButton reads this as its ForeColor at construction.
        /// </summary>
        public static Color ColorTextControl
        {
            get { return Color.Black; }
        }

        public static Color ColorTextControlDis
        {
            // Gray for the text of disabled controls, darker than ColorBorderControlDis.
            get { return Color.FromArgb(153, 153, 153); }
        }

        public static Font FontListViewItems
        {
            // GraphicsUnit.Pixel makes every font size in this class a pixel height rather than a
            // point size, so 11.0f here means 11 pixels.
            get { return new Font("Arial", 11.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontCalendar
        {
            get { return new Font("Arial", 10.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontWindowTitle
        {
            // Bold at 12 px; the Large item-name fonts and FontTabSelected use the same settings.
            get { return new Font("Arial", 12.0f, FontStyle.Bold, GraphicsUnit.Pixel); }
        }

        public static Font FontStatusText
        {
            get { return new Font("Arial", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontFoxKeyText
        {
            get { return new Font("Arial", 11.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontNumberKeyText
        {
            // One of two entries not in Arial; the other is FontSymbols.
            get { return new Font("Microsoft Sans Serif", 11.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontPresItemNameLarge
        {
            get { return new Font("Arial", 12.0f, FontStyle.Bold, GraphicsUnit.Pixel); }
        }

        public static Font FontPresItemNameSmall
        {
            // Small item-name fonts are 1 px smaller than their Large counterparts, 11 versus 12,
            // and both are bold.
            get { return new Font("Arial", 11.0f, FontStyle.Bold, GraphicsUnit.Pixel); }
        }

        public static Font FontLineItemNameLarge
        {
            get { return new Font("Arial", 12.0f, FontStyle.Bold, GraphicsUnit.Pixel); }
        }

        public static Font FontLineItemNameSmall
        {
            get { return new Font("Arial", 11.0f, FontStyle.Bold, GraphicsUnit.Pixel); }
        }

        public static Font FontFunctionKeyItemNameLarge
        {
            get { return new Font("Arial", 12.0f, FontStyle.Bold, GraphicsUnit.Pixel); }
        }

        public static Font FontFunctionKeyItemNameSmall
        {
            get { return new Font("Arial", 11.0f, FontStyle.Bold, GraphicsUnit.Pixel); }
        }

        public static Font FontPresItemState
        {
            // The state and destination lines of all three item kinds share this 10 px regular
            // Arial.
            get { return new Font("Arial", 10.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontPresItemDest
        {
            get { return new Font("Arial", 10.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontLineItemState
        {
            get { return new Font("Arial", 10.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontFunctionKeyItemState
        {
            get { return new Font("Arial", 10.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontLineItemDest
        {
            get { return new Font("Arial", 10.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontFunctionKeyItemDest
        {
            get { return new Font("Arial", 10.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontTabNormal
        {
            get { return new Font("Arial", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontTabSelected
        {
            // Same size as FontTabNormal; only the bold style marks the selected tab.
            get { return new Font("Arial", 12.0f, FontStyle.Bold, GraphicsUnit.Pixel); }
        }

        public static Font FontControls
        {
            // ARadioButton reads this at construction; since each call makes a new Font, each
            // control owns its copy.
            get { return new Font("Arial", 11.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontListItemTileHeader
        {
            get { return new Font("Arial", 11.0f, FontStyle.Bold, GraphicsUnit.Pixel); }
        }

        public static Font FontListItemTileNormal
        {
            get { return new Font("Arial", 11.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontFoxKey
        {
            get { return new Font("Arial", 10.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Font FontSymbols
        {
            // Marlett is the Windows symbol font, so characters drawn with it appear as glyphs
            // such as arrows rather than as letters.
            get { return new Font("Marlett", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static int ListViewRowHeight
        {
            // Row height in pixels, 17, which leaves room above and below the 11 px
            // FontListViewItems text.
            get { return 17; }
        }

        public static Point TabControlPadding
        {
            // Returned as a Point because that is the type of TabControl.Padding: X is the
            // horizontal padding of 6, Y the vertical padding of 4.
            get { return new Point(6, 4); }
        }

        public static Size ToolButtonSize
        {
            // Square 54 by 54 pixel size for tool buttons.
            get { return new Size(54, 54); }
        }

        public static int ButtonHeight
        {
            // Button height in pixels.
            get { return 22;}
        }
    }
}
