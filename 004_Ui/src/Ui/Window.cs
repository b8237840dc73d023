/*
 * Draws text, rectangles, symbols, a scrollbar and a highlight into an in-memory bitmap that
 * stands for one window of a six-line display. Callers give most rectangles in character cells,
 * seven pixels wide and one line tall, which characterToPixel scales to pixels. Once a border is
 * set, the conversion also shifts and clips by one pixel. create must run before any drawing,
 * since it makes the bitmap and the Graphics object; setBorder draws too, so it also needs create
 * first. Static state is shared by every window: the id counter, a per-line cache of drawn text
 * read back by getCachedText, and the cursor position and visibility forwarded through fireCursor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace Ui
{
    internal class Window : IDisposable
    {
        public enum FontType { Regular, Bold, Fixed }

        public static Color WINDOW_FG    = Color.Black;
        public static Color WINDOW_BG    = Color.White;
        public static Color HIGHLIGHT_FG = Color.Black;
        public static Color HIGHLIGHT_BG = Color.FromArgb(255, 217, 229, 235);
        public static Color HIGHLIGHT_BORDER = Color.SlateGray;
        public static Color POPUP_FG     = Color.Black;
        public static Color POPUP_BG     = Color.FromArgb(255, 217, 229, 235);
        public static Color POPUP_BORDER = Color.SlateGray;
        public static Color SCROLLBAR_FG     = Color.FromArgb(255, 217, 229, 235);
        public static Color SCROLLBAR_BG     = Color.SlateGray;
        public static Color SCROLLBAR_BORDER = Color.SlateGray;

        /// <summary>
        /// Pixel rectangle computed in create; its size equals the bitmap size, and its width and
        /// height are the limits used by borderCorrection.
        /// </summary>
        private Rectangle myBounds;
        private bool myBorder;
        private bool myIsPopup;
        private int myId;
        private int myLineHeight;
        private Bitmap myBitmap;
        private Graphics myGraphics;
        private Font myFontRegular;
        private Font myFontBold;
        private Font myFontFixed;
        private System.Drawing.Text.PrivateFontCollection myFonts;

        private static int WIDTH = 7;
        /// <summary>
        /// Shared counter: each new Window takes its current value and advances it, so windows get
        /// ids 0, 1, 2 in order of construction.
        /// </summary>
        private static int ourId = 0;

        //paint related static
        private static bool ourCacheDisplay = false;
        /// <summary>
        /// One slot per character line, created once with seven null entries by the first Window
        /// and shared by all later ones. The slot for a line therefore holds the last text drawn on
        /// that line by any window.
        /// </summary>
        private static ArrayList ourDisplayCache;    //string
        private static string ourCacheString;
        /// <summary>
        /// Last cursor pixel position sent to fireCursor; it is kept after the cursor is hidden so
        /// enableCursor can resend it.
        /// </summary>
        private static Point ourCursor = new Point();
        private static bool ourCursorShown = false;




        private void addFont(string name)
        {
        	Stream fontStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
            
        	int fontdataLen = (int)fontStream.Length;
        	byte[] fontdata = new byte[fontdataLen];
        	fontStream.Read(fontdata, 0, fontdataLen);
            
        	IntPtr unmanagedfontdata = Marshal.AllocCoTaskMem(fontdataLen);
        	Marshal.Copy(fontdata, 0, unmanagedfontdata, fontdataLen);
        	myFonts.AddMemoryFont( unmanagedfontdata, fontdataLen);
        
        	fontStream.Close();
        	Marshal.FreeCoTaskMem(unmanagedfontdata);
        }

        private void onCacheDisplay(bool on)
        {
            ourCacheDisplay = on;
        }

        public bool Visible { get; set; } = false;

        /// <summary>
        /// A new window with its own id; the display has six lines in the LCD bitmap's height.
        /// </summary>
        public Window()
        {
            myId = ourId++;
            myFontRegular = new Font(FontFamily.GenericSansSerif, 8f);
            myFontBold = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);
            myFontFixed = new Font(FontFamily.GenericMonospace, 8f);
            // Integer division: a bitmap height of 62 gives 10-pixel lines and leaves 2 pixels
            // below the last line.
            myLineHeight = Lcd.BITMAP_HEIGHT / 6;
            if (ourDisplayCache == null)
                ourDisplayCache = new ArrayList(new string[7]);
        }

        private void onDispose()
        {
        }

        public int create(Rectangle rectangle, bool isPopup)
        {
            myIsPopup = isPopup;

            // On a fresh window myBorder is still false, so this is a plain scale: cells
            // (0,0,20,6) with 10-pixel lines become pixels (0,0,140,60), and the bitmap is made
            // that size.
            this.characterToPixel(ref rectangle);
            myBounds = rectangle;

            Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            myBitmap = bitmap;
            myGraphics = Graphics.FromImage(bitmap);
            // The erase uses the bitmap's own origin rather than myBounds.Location, so the whole
            // bitmap is filled with the popup or window background.
            this.eraseRectanglePixel(new Rectangle(Point.Empty, myBounds.Size));
            return myId;
        }

        public void setBorder(bool border, Color color)

        {
            // The outline is drawn whatever the flag says, one pixel narrower and shorter so its
            // right and bottom edges fall inside the bitmap. The flag only switches on border
            // correction for later conversions.
            Pen pen = new Pen(color);
            Rectangle rectangle = myBounds;
            rectangle.Width -= 1;
            rectangle.Height -= 1;
            myGraphics.DrawRectangle(pen, rectangle);
            pen.Dispose();
            myBorder = border;
        }

        public int getId()
        {
            return myId;
        }

        public bool isPopup()
        {
            return myIsPopup;
        }

        public int getLineHeight()
        {
            return myLineHeight;
        }

        public void drawText(string text, TextFormatFlags alignment, Color foreColor, Color backColor, 
                                Rectangle rectangle, FontType font)
        {
            // The line number is read before conversion, because conversion multiplies Y by the
            // line height. It indexes the display cache, so it must be 0 to 6 or the ArrayList
            // indexer throws.
            int lineNo = rectangle.Y;
            characterToPixel(ref rectangle, font);

            //in case of wrong alignment
            Size size = TextRenderer.MeasureText(text, getFont(font));
            // Overlong text on the first line at pixel X 14 is right-aligned inside the unchanged
            // rectangle. X is compared after conversion, so 14 matches column 2 only without a
            // border; with a border X is always 7k+1.
            if(size.Width > rectangle.Width)
            {
                if (lineNo == 0 && rectangle.X == 14)	//first line
                {
                    alignment = TextFormatFlags.Right;
                }
                else
                {
                    // Any other overlong text keeps its right edge and grows leftwards: a 70-pixel
                    // rectangle at X 70 with 84-pixel text becomes X 56, width 84.
                    int offset = size.Width - rectangle.Width;
                    rectangle.X -= offset;
                    rectangle.Width = size.Width;
                }
            }
            TextRenderer.DrawText(myGraphics, text, getFont(font), rectangle, foreColor, backColor, alignment);
           
            ourDisplayCache[lineNo] = text;
        }

        public int measureText(int offset, string text, FontType font, int spaces, Rectangle rectangle)
        {
        	int lineNo = rectangle.Y;
            characterToPixel(ref rectangle, font);	//converts rectangle from character based coordinates to pixel coordinates
            int textOffset = offset - spaces;		//number of characters to be used for measuring the pixel width
        	string textToMeasure;
        	// For offset 5, spaces 1 and text "HELLO", the first four characters are measured and
        	// 7 pixels are added per space. An offset below spaces gives a negative length, and
        	// Substring throws.
        	if(textOffset >= text.Length)
        	{
        		textToMeasure = text;
        	}
        	else
        	{
        		textToMeasure = text.Substring(0, textOffset);
        	}
        	
        	
        	Size size = TextRenderer.MeasureText(textToMeasure, getFont(font));
            if(size.Width > rectangle.Width)
            {
                // As in drawText, the first line at pixel X 14 is capped to the rectangle width,
                // so the result cannot exceed that width plus the space allowance.
                if(lineNo == 0 && rectangle.X == 14)	//first line
                {
                    size.Width = rectangle.Width;
                }
            }
        	//include a space symbol (HTML code for space char) in a text as 7 pixel
        	return size.Width + (spaces * 7);
        }
        
        public void fillRectangle(Color color, Rectangle rectangle, FontType font)
        {
            // The font argument does not change the conversion; both overloads of fillRectangle
            // and drawRectangle scale in the same way.
            characterToPixel(ref rectangle, font);
            Brush brush = new SolidBrush(color);
            myGraphics.FillRectangle(brush, rectangle);
            brush.Dispose();
        }

        public void fillRectangle(Color color, Rectangle rectangle)
        {
            characterToPixel(ref rectangle);
            Brush brush = new SolidBrush(color);
            myGraphics.FillRectangle(brush, rectangle);
            brush.Dispose();
        }

        public void drawRectangle(Color color, Rectangle rectangle, FontType font)
        {
            characterToPixel(ref rectangle, font);
            Pen pen = new Pen(color);
            myGraphics.DrawRectangle(pen, rectangle);
            pen.Dispose();
        }

        public void drawRectangle(Color color, Rectangle rectangle)
        {
            characterToPixel(ref rectangle);
            Pen pen = new Pen(color);
            myGraphics.DrawRectangle(pen, rectangle);
            pen.Dispose();
        }


        /// <summary>
        /// Takes pixel coordinates directly, with no scaling and no border correction.
        /// </summary>
        public void eraseRectanglePixel(Rectangle rectangle)
        {
            Color color = myIsPopup ? Window.POPUP_BG : Window.WINDOW_BG;
            Brush brush = new SolidBrush(color);
            myGraphics.FillRectangle(brush, rectangle);
            brush.Dispose();
        }

        public void eraseRectangle(Rectangle rectangle, FontType font)
        {
            // Casting to uint turns a negative line into a very large value, so the single assert
            // rejects both negative lines and lines above 6 in debug builds.
            uint Line_No = (uint)rectangle.Y;
            
            Debug.Assert(Line_No<7);	//display is 6 lines, but cache has an additional entry
            
            //clear data for display cache
            ourDisplayCache[(int)Line_No] = "";

            characterToPixel(ref rectangle, font);
            Color color = myIsPopup ? Window.POPUP_BG : Window.WINDOW_BG;
            Brush brush = new SolidBrush(color);
            myGraphics.FillRectangle(brush, rectangle);
            brush.Dispose();
        }

        /// <summary>
        /// Unlike the overload with a font, this one leaves the display cache untouched;
        /// drawScrollbar uses it to clear its column.
        /// </summary>
        public void eraseRectangle(Rectangle rectangle)
        {
            characterToPixel(ref rectangle);
            Color color = myIsPopup ? Window.POPUP_BG : Window.WINDOW_BG;
            Brush brush = new SolidBrush(color);
            myGraphics.FillRectangle(brush, rectangle);
            brush.Dispose();
        }

        public void drawSymbol(Bitmap bitmap, Point point)
        {
            Rectangle rectangle;

            //symbol is aligned to the centre of the line
            int yOffset = (myLineHeight - bitmap.Height) / 2;
            // The point is in pixels. With 10-pixel lines and an 8-pixel symbol the offset is 1; a
            // symbol taller than the line gets a negative offset and extends above point.Y.
            int y = point.Y + yOffset;

            //Note: always draw icon from left top corner
            rectangle = new Rectangle(point.X, y, bitmap.Width, bitmap.Height);

            myGraphics.DrawImage(bitmap, rectangle);
        }

        public void drawScrollbar(Rectangle line, int thumbStart, int thumbHeight)
        {
            //draw background
            eraseRectangle(line);

            //convert to graphics coordinates
            characterToPixel(ref line);

            //draw slider / vertical line
            Pen pen = new Pen(SCROLLBAR_BG);
            int X = line.Width / 2;
            int X2 = line.Width /2;
            myGraphics.DrawLine(pen, line.X + X2, line.Y, line.X + X, line.Y + line.Height);
            pen.Dispose();

            //convert to ratios
            int height = line.Bottom - line.Top;
            // thumbStart and thumbHeight are taken as percentages of the track height; the thumb
            // height is rounded up and its position is rounded to nearest. For a 60-pixel track,
            // start 50 and height 25 give position 30 and height 15.
            int thumbPos = height * thumbStart;
            int thumbH = height * thumbHeight;

            //convert back to pixel
            thumbH = (thumbH + 99) / 100;
            thumbPos = (thumbPos + 50) / 100;
            
            //thumb position
            int Y = line.Top + thumbPos;

            //fit in the line height
            if (Y + thumbH > line.Bottom)
            {
                // A thumb that would overrun is pulled back to end at the bottom: start 90 on the
                // same track gives position 54, so Y becomes bottom minus 15.
                Y = line.Bottom - thumbH;
            }

            //rectangle of scroll thumb
            Rectangle rectangle = new Rectangle(line.X + 1, Y, 5, thumbH);
            
            //fill rectangle
            Brush brush = new SolidBrush(SCROLLBAR_FG);
            myGraphics.FillRectangle(brush, rectangle);
            brush.Dispose();

            //draw rectangle
            pen = new Pen(SCROLLBAR_BORDER);
            myGraphics.DrawRectangle(pen, rectangle);
            pen.Dispose();
        }

        public void drawHighlight(Color foreground, Color background, int line)
        {
            Rectangle rectangle = new Rectangle();
            rectangle.X = myBounds.X;
            // Draws an outline in HIGHLIGHT_BORDER across the window width at the given line, one
            // pixel short in each dimension so it stays within that line.
            rectangle.Y = myLineHeight * line;
            rectangle.Height = myLineHeight - 1;
            rectangle.Width = myBounds.Width - 1;

            Pen pen = new Pen(HIGHLIGHT_BORDER);
            myGraphics.DrawRectangle(pen, rectangle);
            pen.Dispose();
        }

        public void drawCursor(Rectangle rectangle, bool show)
        {
            if (show)
            {
                int x = rectangle.X;
                characterToPixel(ref rectangle, FontType.Fixed);
                rectangle.X = x;
                if (rectangle.X == 0)
                {
                    rectangle.X = 2;
                }

                Point point = new Point(rectangle.X + 1, rectangle.Y + 3);
                ourCursor = point;
                ourCursorShown = true;
                App.GarlaviaMMI.getInstance().fireCursor(ourCursor.X, ourCursor.Y, ourCursorShown);
            }
            else
            {
                ourCursorShown = false;
                App.GarlaviaMMI.getInstance().fireCursor(ourCursor.X, ourCursor.Y, ourCursorShown);
            }
        }

        public static void enableCursor()
        {
            // Resends the stored position only while the cursor is marked shown; a hidden cursor
            // stays hidden.
            if (ourCursorShown)
            {
                App.GarlaviaMMI.getInstance().fireCursor(ourCursor.X, ourCursor.Y, ourCursorShown);
            }
        }

        public static void disableCursor()
        {
            // Clears the flag and notifies once; calling again while hidden does nothing.
            if (ourCursorShown)
            {
                ourCursorShown = false;
                App.GarlaviaMMI.getInstance().fireCursor(ourCursor.X, ourCursor.Y, ourCursorShown);
            }
        }

        public Bitmap getBitmap()
        {
            // Returns the window's own bitmap instance, which later drawing keeps changing; the
            // cache flag is only reset.
            if (ourCacheDisplay)
            {
                ourCacheDisplay = false;
            }
            return myBitmap;
        }

        #region Font

        //  each character is 7 pixels wide, one line tall
        public void characterToPixel(ref Rectangle rectangle, FontType font)
        {
            // Example with 10-pixel lines and no border: cells (3,2,4,1) become pixels
            // (21,20,28,10).
            rectangle.X *= 7;
            rectangle.Y *= myLineHeight;
            rectangle.Width *= 7;
            rectangle.Height *= myLineHeight;

            if (myBorder)
            {
                this.borderCorrection(ref rectangle);
            }
        }

        public void characterToPixel(ref Rectangle rectangle)
        {
            rectangle.X *= 7;
            rectangle.Y *= myLineHeight;
            rectangle.Width *= 7;
            rectangle.Height *= myLineHeight;

            if (myBorder)
            {
                this.borderCorrection(ref rectangle);
            }
        }

        public void borderCorrection(ref Rectangle rectangle)
        {
            // Shifts the rectangle inside the one-pixel border. A rectangle reaching the right or
            // bottom edge is shortened to end one pixel inside the bounds: with bounds width 100
            // and X 92 after the shift, the width becomes 7.
            rectangle.X += 1;
            rectangle.Y += 1;
            if (rectangle.X + rectangle.Width >= myBounds.Width)
            {
                int border = rectangle.Width - rectangle.Width;
                rectangle.Width = border - rectangle.X + myBounds.Width - 1;
            }
            if (rectangle.Y + rectangle.Height >= myBounds.Height)
            {
            	int tempHeight = rectangle.Height - rectangle.Height;
                rectangle.Height = tempHeight - rectangle.Y + myBounds.Height - 1;
            }
        }

        public Font getFont(FontType font)
        {
            Font temp;

            switch (font)
            {
                case FontType.Regular:
                    temp = myFontRegular;
                    break;

                case FontType.Bold:
                    temp = myFontBold;
                    break;

                case FontType.Fixed:
                    temp = myFontFixed;
                    break;

                // Any value outside the enum's three names falls back to the regular font.
                default:
                    temp = myFontRegular;
                    break;
            }
            return temp;
        }
        #endregion

        public static string getCachedText()
        {
            StringBuilder builder = new StringBuilder();
            int           l       = ourDisplayCache.Count;
            // Starts at 1, so slot 0 is never included. Non-empty lines are joined with no
            // separator, so slots 1 and 3 holding "AB" and "CD" give "ABCD".
            for (int i = 1; i < l; ++i)
            {
                string s = (string)ourDisplayCache[i];
                if (s != null && s.Length > 0)
                {
                    builder.Append(s);
                }
            }
            return builder.ToString();
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            // Dispose() calls this with true and then suppresses finalization; the disposing
            // branch only runs onDispose, whose body is empty.
            if (disposing)
            {
                onDispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
