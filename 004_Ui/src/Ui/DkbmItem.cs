/*
 * Implements one movable key tile: a borderless child form hosted in a DkbmGrid that shows a
 * label, a symbol chosen by symbolId and an LED whose blink pattern comes from App.LedInfo. Static
 * bitmaps loaded once by InitBitmaps and the shared static ourSizeLevel decide which images and
 * geometry every tile uses. updateLed turns a 16-bit pattern into run lengths in ledSequence, and
 * a WinForms timer rotates that list so getLedImage can read the current state from its last
 * element. Mouse handlers detach the tile into a semi-transparent top-level window while dragging
 * and reinsert it into the grid on release, then save the page settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace Ui
{
    public partial class DkbmItem : Form
    {
        public enum SizeLevel { Small, Large };
        /// <summary>
        /// Static, so one value governs all tiles; after changing it each tile needs
        /// InitControlLocations and a repaint, because the image getters and getSize read it on
        /// every call.
        /// </summary>
        public static SizeLevel ourSizeLevel = SizeLevel.Large;

        #region ***** Private variables

        /// <summary>
        /// Grid that owns this tile; used for its screen rectangle and for removing and reinserting
        /// the tile during a drag.
        /// </summary>
        private DkbmGrid m_grid;
        /// <summary>
        /// Page whose saveSettings is called after a drop, a configure command and a colour change.
        /// </summary>
        private DkbmPage m_page;
        private DkbmLabel label;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem menuItemConfig;
        private ToolStripMenuItem menuItemColor;

        #endregion

        #region usual matters

        /// <summary>
        /// Backing field for id, which is the key number passed to executeKey.
        /// </summary>
        private int mpk;
        public int id
        {
            get
            {
                return mpk;
            }
            set
            {
                mpk = value;
            }
        }

        /// <summary>
        /// Backing field for symbolId; getSymbolImage switches on this value to pick the symbol
        /// bitmap.
        /// </summary>
        private int mpl;
        public int symbolId
        {
            get
            {
                return mpl;
            }
            set
            {
                mpl = value;
            }
        }

        /// <summary>
        /// Write-only; the text is forwarded straight to the label, so reading it back must go
        /// through the label.
        /// </summary>
        public string text
        {
            set 
            {
                label.Text = value;
            }
        }

        /// <summary>
        /// The getter returns BackColor, not the value last set: setting Color.White reads back as
        /// Color.Transparent.
        /// </summary>
        public Color color 
        {
            set
            {
                Color col;
                Color transparent = Color.White;

                // Background color
                if ( value.ToArgb() == transparent.ToArgb() )
                    col = Color.Transparent;
                else
                    col = value;
                
                BackColor = col;

                // Text color
                if ( value.GetBrightness() > 0.4 )
                    col = Color.Black;
                else
                    col = Color.White;
                label.ForeColor = col;
            }
            get { return this.BackColor; }
        }

        /// <summary>
        /// Returns the whole tile size for a level: Small gives 142x35 and Large gives 192x65.
        /// </summary>
        static public Size getSize( SizeLevel level )
        {
            Size s;

            if( level == SizeLevel.Small )
                s = SmallItemSize;
            else
                s = LargeItemSize;

            return s;
        }

        #endregion

        #region Icons

        /// <summary>
        /// All bitmaps stay null until InitBitmaps runs, so it has to be called before any tile is
        /// painted.
        /// </summary>
        private static Bitmap BackgroundLarge = null;
        private static Bitmap BackgroundSmall = null;
        private static Bitmap BackgroundLargeColor = null;
        private static Bitmap BackgroundSmallColor = null;
        private static Bitmap TeamKeyLarge = null;
        private static Bitmap TeamKeySmall = null;
        private static Bitmap NumberKeyBusinessLarge = null;
        private static Bitmap NumberKeyBusinessSmall = null;
        private static Bitmap NumberKeyPrivateLarge = null;
        private static Bitmap NumberKeyPrivateSmall = null;
        private static Bitmap NumberKeyMobileLarge = null;
        private static Bitmap NumberKeyMobileSmall = null;
        private static Bitmap FunctionKeySmall = null;
        private static Bitmap FunctionKeyLarge = null;
        private static Bitmap LineKeyInternalLarge = null;
        private static Bitmap LineKeyInternalSmall = null;
        private static Bitmap LineKeyExternalLarge = null;
        private static Bitmap LineKeyExternalSmall = null;
        private static Bitmap PresenceAvailableLarge = null;
        private static Bitmap PresenceAvailableSmall = null;
        private static Bitmap PresenceAbsentLarge = null;
        private static Bitmap PresenceAbsentSmall = null;
        private static Bitmap PresenceMeetingLarge = null;
        private static Bitmap PresenceMeetingSmall = null;
        private static Bitmap PresenceOccupiedLarge = null;
        private static Bitmap PresenceOccupiedSmall = null;
        private static Bitmap PresenceNotAvailableLarge = null;
        private static Bitmap PresenceNotAvailableSmall = null;
        private static Bitmap LedRedLarge = null;
        private static Bitmap LedRedSmall = null;
        private static Bitmap LedGreenLarge = null;
        private static Bitmap LedGreenSmall = null;
        private static Bitmap LedYellowLarge = null;
        private static Bitmap LedYellowSmall = null;
        private static Bitmap LedGrayLarge = null;
        private static Bitmap LedGraySmall = null;
        private static Region RegionLarge = null;
        private static Region RegionSmall = null;

        /// <summary>
        /// Loads every symbol, LED and background image from the embedded "Ui.DkbmBitmaps"
        /// resources into the shared static fields, then builds the two regions from the background
        /// bitmaps. A missing resource name leaves its field null.
        /// </summary>
        public static void InitBitmaps()
        {
            ResourceManager resources = new ResourceManager( "Ui.DkbmBitmaps", Assembly.GetExecutingAssembly() );
            BackgroundLarge = (Bitmap)resources.GetObject( "transpitem_bgc" );
            BackgroundSmall = (Bitmap)resources.GetObject( "transpitem_bgc_small" );
            BackgroundLargeColor = (Bitmap)resources.GetObject( "transpitem_bgc_color" );
            BackgroundSmallColor = (Bitmap)resources.GetObject( "transpitem_bgc_small_color" );
            TeamKeyLarge = (Bitmap)resources.GetObject( "teamkey" );
            TeamKeySmall = (Bitmap)resources.GetObject( "teamkey_small" );
            NumberKeyBusinessLarge = (Bitmap)resources.GetObject( "numberkeybusiness" );
            NumberKeyBusinessSmall = (Bitmap)resources.GetObject( "numberkeybusiness_small" );
            NumberKeyPrivateLarge = (Bitmap)resources.GetObject( "numberkeyprivate" );
            NumberKeyPrivateSmall = (Bitmap)resources.GetObject( "numberkeyprivate_small" );
            NumberKeyMobileLarge = (Bitmap)resources.GetObject( "numberkeymobile" );
            NumberKeyMobileSmall = (Bitmap)resources.GetObject( "numberkeymobile_small" );
            FunctionKeyLarge = (Bitmap)resources.GetObject( "functionkey" );
            FunctionKeySmall = (Bitmap)resources.GetObject( "functionkey_small" );
            LineKeyInternalLarge = (Bitmap)resources.GetObject( "linekeyinternal" );
            LineKeyInternalSmall = (Bitmap)resources.GetObject( "linekeyinternal_small" );
            LineKeyExternalLarge = (Bitmap)resources.GetObject( "linekeyexternal" );
            LineKeyExternalSmall = (Bitmap)resources.GetObject( "linekeyexternal_small" );
            LedRedLarge = (Bitmap)resources.GetObject( "Busy_status_red" );
            LedRedSmall = (Bitmap)resources.GetObject( "Busy_status_small_red" );
            LedGreenLarge = (Bitmap)resources.GetObject( "Busy_status_green" );
            LedGreenSmall = (Bitmap)resources.GetObject( "Busy_status_small_green" );
            LedYellowLarge = (Bitmap)resources.GetObject( "Busy_status_yellow" );
            LedYellowSmall = (Bitmap)resources.GetObject( "Busy_status_small_yellow" );
            LedGrayLarge = (Bitmap)resources.GetObject( "Busy_status_grey" );
            LedGraySmall = (Bitmap)resources.GetObject( "Busy_status_small_grey" );
            PresenceAvailableLarge = (Bitmap)resources.GetObject( "available" );
            PresenceAvailableSmall = (Bitmap)resources.GetObject( "available_small" );
            PresenceAbsentLarge = (Bitmap)resources.GetObject( "absent" );
            PresenceAbsentSmall = (Bitmap)resources.GetObject( "absent_small" );
            PresenceMeetingLarge = (Bitmap)resources.GetObject( "meeting" );
            PresenceMeetingSmall = (Bitmap)resources.GetObject( "meeting_small" );
            PresenceOccupiedLarge = (Bitmap)resources.GetObject( "busy" );
            PresenceOccupiedSmall = (Bitmap)resources.GetObject( "busy_small" );
            PresenceNotAvailableLarge = (Bitmap)resources.GetObject( "not_available" );
            PresenceNotAvailableSmall = (Bitmap)resources.GetObject( "not_available_small" );

            RegionLarge = DrawingUtil.BitmapToRegion( BackgroundLarge, 50, false );
            RegionSmall = DrawingUtil.BitmapToRegion( BackgroundSmall, 50, false );
        }

        /// <summary>
        /// True when at least one quarter of the tile lies fully inside the grid's screen
        /// rectangle. Left and Top are compared as screen coordinates, which holds while the tile
        /// is a top-level window during a drag. Example: a 192x65 tile is split into four 96x32
        /// rectangles, and any one contained in the grid is enough.
        /// </summary>
        private bool isOverGrid
        {
            get
            {
                // Converts the grid's client origin to screen coordinates so both rectangles share
                // one coordinate system.
                Point locDefault = m_grid.PointToScreen( Point.Empty );
                Size size = m_grid.Size;
                Rectangle gridRect = new Rectangle( locDefault, size );

                Rectangle itemTopLeft = new Rectangle(
                    Left,
                    Top,
                    Width / 2,
                    Height / 2 );

                Rectangle itemTopRight = new Rectangle(
                    Left + Width / 2,
                    Top,
                    Width / 2,
                    Height / 2 );

                Rectangle itemBottomLeft = new Rectangle(
                    Left,
                    Top + Height / 2,
                    Width / 2,
                    Height / 2 );

                Rectangle itemBottomRight = new Rectangle(
                    Left + Width / 2,
                    Top + Height / 2,
                    Width / 2,
                    Height / 2 );

                return
                    gridRect.Contains( itemTopLeft )
                    || gridRect.Contains( itemTopRight )
                    || gridRect.Contains( itemBottomLeft )
                    || gridRect.Contains( itemBottomRight );
            }
        }

        #endregion

        #region Led Control

        /// <summary>
        /// One sequence unit lasts 125 ms, and each unit stands for one bit of the 16-bit pattern,
        /// so a full pattern cycle lasts 16 x 125 = 2000 ms.
        /// </summary>
        const int LedTimerResolution = 125; // ms
        private App.LedInfo ledInfo = null;
        private List<int> ledSequence = null; // - = off, + = on, abs(x) * LedTimerResolution = duration
        /// <summary>
        /// Only created when the sequence has more than one run; a steady pattern needs no timer.
        /// </summary>
        private System.Windows.Forms.Timer ledTimer = null;
        /// <summary>
        /// Advances the blink by one run: the last entry, the state just shown, moves to the front,
        /// so the former second-to-last entry becomes current. The timer interval is then set to
        /// that run's length and the tile is repainted so getLedImage draws the new state. Example:
        /// [-4, +4, -4, +4] becomes [+4, -4, +4, -4], the LED turns off for 4 x 125 = 500 ms.
        /// </summary>
        private void ledTimerTick( object sender, EventArgs e )
        {
            if( ledSequence != null && ledSequence.Count > 0 )
            {
                const int loopTimespanIndex = 0;
                int currentStateDurationIndex = ledSequence.Count - 1;

                // Move the last state to the front
                int loopTimespanValue = ledSequence[currentStateDurationIndex];
                ledSequence.RemoveAt( currentStateDurationIndex );
                ledSequence.Insert( loopTimespanIndex, loopTimespanValue );

                int currentStateDuration = ledSequence[currentStateDurationIndex];
                // Math.Abs because the sign only encodes on or off; the magnitude is the duration
                // in units.
                ledTimer.Interval = Math.Abs( currentStateDuration ) * LedTimerResolution;

                this.Refresh();
            }
        }

        /// <summary>
        /// Maps the symbol ids listed in the switch to their large or small bitmap according to
        /// ourSizeLevel; any other id yields null, so the caller must handle a tile without a
        /// symbol.
        /// </summary>
        private Bitmap getSymbolImage()
        {
            Bitmap img;

            switch( symbolId )
            {
                case 31: // Team Key
                    if( ourSizeLevel == SizeLevel.Large )
                        img = TeamKeyLarge;
                    else
                        img = TeamKeySmall;
                    break;
                case 32: // Business Number Key
                    if( ourSizeLevel == SizeLevel.Large )
                        img = NumberKeyBusinessLarge;
                    else
                        img = NumberKeyBusinessSmall;
                    break;
                case 33: // Private Number Key
                    if( ourSizeLevel == SizeLevel.Large )
                        img = NumberKeyPrivateLarge;
                    else
                        img = NumberKeyPrivateSmall;
                    break;
                case 34: // Mobile Number Key
                    if( ourSizeLevel == SizeLevel.Large )
                        img = NumberKeyMobileLarge;
                    else
                        img = NumberKeyMobileSmall;
                    break;
                case 35: // Function Key
                    if( ourSizeLevel == SizeLevel.Large )
                        img = FunctionKeyLarge;
                    else
                        img = FunctionKeySmall;
                    break;
                case 36: // Line Key 'Interne Leitung'
                    if( ourSizeLevel == SizeLevel.Large )
                        img = LineKeyInternalLarge;
                    else
                        img = LineKeyInternalSmall;
                    break;
                case 37: // Line Key 'Externe Leitung'
                    if( ourSizeLevel == SizeLevel.Large )
                        img = LineKeyExternalLarge;
                    else
                        img = LineKeyExternalSmall;
                    break;
                case 60: // Presence available - Rufbereit
                    if( ourSizeLevel == SizeLevel.Large )
                        img = PresenceAvailableLarge;
                    else
                        img = PresenceAvailableSmall;
                    break;
                case 57: // Presence Absent - Abwesend
                    if( ourSizeLevel == SizeLevel.Large )
                        img = PresenceAbsentLarge;
                    else
                        img = PresenceAbsentSmall;
                    break;
                case 58: // Presence Meeting - Besprechung
                    if( ourSizeLevel == SizeLevel.Large )
                        img = PresenceMeetingLarge;
                    else
                        img = PresenceMeetingSmall;
                    break;
                case 59: // Presence Occupied - Besetzt
                    if( ourSizeLevel == SizeLevel.Large )
                        img = PresenceOccupiedLarge;
                    else
                        img = PresenceOccupiedSmall;
                    break;
                case 56: // Presence not Available - Nicht sprechbereit
                    if( ourSizeLevel == SizeLevel.Large )
                        img = PresenceNotAvailableLarge;
                    else
                        img = PresenceNotAvailableSmall;
                    break;
                default:
                    img = null;
                    break;
            }

            return img;
        }

        /// <summary>
        /// Draws the gray LED when there is no LED info, no sequence, or the current state (the
        /// last entry) is off, i.e. zero or negative. Otherwise the LED colour selects the bitmap,
        /// with Orange mapped to the yellow images and unlisted colours to gray.
        /// </summary>
        private Bitmap getLedImage()
        {
            Bitmap img;

            if( ledInfo == null ||
                ledSequence == null || ledSequence.Count == 0 || ledSequence[ledSequence.Count - 1] <= 0 )
            {
                if( ourSizeLevel == SizeLevel.Large )
                    img = LedGrayLarge;
                else
                    img = LedGraySmall;
            }
            else switch( ledInfo.color )
                {
                    case App.LedInfo.ColorEnu.Orange:
                        if( ourSizeLevel == SizeLevel.Large )
                            img = LedYellowLarge;
                        else
                            img = LedYellowSmall;
                        break;
                    case App.LedInfo.ColorEnu.Green:
                        if( ourSizeLevel == SizeLevel.Large )
                            img = LedGreenLarge;
                        else
                            img = LedGreenSmall;
                        break;
                    case App.LedInfo.ColorEnu.Red:
                        if( ourSizeLevel == SizeLevel.Large )
                            img = LedRedLarge;
                        else
                            img = LedRedSmall;
                        break;
                    default:
                        if( ourSizeLevel == SizeLevel.Large )
                            img = LedGrayLarge;
                        else
                            img = LedGraySmall;
                        break;
                }

            return img;
        }

        /// <summary>
        /// Replaces the LED state: the old timer is stopped and dropped before a new run-length
        /// sequence is built, so two timers never rotate the same list. ledInfo must not be null,
        /// since its color is read without a check.
        /// </summary>
        public void updateLed( App.LedInfo ledInfo )
        {
            this.ledInfo = ledInfo;

            if( ledTimer != null ) 
            {
                ledTimer.Stop();
                (ledTimer as IDisposable)?.Dispose();
                ledTimer = null;
            }

            if( ledSequence != null )
            {
                (ledSequence as IDisposable)?.Dispose();
                ledSequence = null;
            }

            // ColorOff leaves ledSequence null, so the repaint shows the gray LED.
            if( ledInfo.color == App.LedInfo.ColorEnu.ColorOff )
                this.Refresh();

            else
            {
                ledSequence = new List<int>();

                // Run-length encodes the pattern from bit 0 upward. The inner loop advances
                // offsetIndex past equal bits, and the for increment then steps to the first bit
                // of the next run.
                for( int offsetIndex = 0; offsetIndex < 16; offsetIndex++ )
                {
                    UInt16 led_pat = ledInfo.ledPattern;
                    // Example: 0x0F0F gives runs of four on, four off, four on and four off,
                    // stored as [+4, -4, +4, -4].
                    int currentState = (led_pat >> offsetIndex) & 0x01;
                    int nrOfEqualStates = 1;
                    while( offsetIndex + 1 < 16 )
                    {
                        if( currentState == ((led_pat >> (offsetIndex+1)) & 0x01) )
                        {
                            offsetIndex++;
                            nrOfEqualStates++;

                            if( offsetIndex >= 16 )
                                break;
                        }
                        else
                            break;
                    }

                    // 0xFF00 means: First 8 LED are off then 8 LED on
                    // I.e. from LSB to MSB !!!
                    int val = currentState > 0 ? nrOfEqualStates : -nrOfEqualStates;

                    ledSequence.Add( val );
                }

                // A single run means the pattern is constant, e.g. 0xFFFF gives [+16] and stays
                // lit and 0x0000 gives [-16] and stays gray, so no timer is started.
                if( ledSequence.Count > 1 )
                {
                    // Passing components registers the timer with the form's container, so it is
                    // disposed together with the form.
                    ledTimer = new System.Windows.Forms.Timer( this.components );
                    ledTimer.Tick += new EventHandler( ledTimerTick );

                    // The last entry is shown first, so its length sets the first interval; for
                    // 0x0F0F it is -4, i.e. off for 500 ms.
                    int duration = ledSequence[ledSequence.Count - 1];
                    ledTimer.Interval = Math.Abs( duration ) * LedTimerResolution;
                    ledTimer.Start();
                }

                this.Refresh();
            }
        }

        #endregion

        // This controls the positions and sizes of the different label and icons.
        // To change the icon size ensure that
        //   . each size is a power of 2 or
        //   . 2 given values multiply exact up to get next higher value
        // otherwise icon is not drawn correctly
        // Icons will be stretched, so if wrong, icon will become fuzzy.
        private static Size SmallItemSize = new Size( 142, 35 );
        /// <summary>
        /// Picture and LED positions for the small layout, in pixels relative to the tile.
        /// </summary>
        private static Point PictLocSmall = new Point( 12, 9 );
        private static Size PictSizeSmall = new Size( 17, 17 );
        private static Point LabelLocSmall = new Point( 30, 3 );
        private static Size LabelSizeSmall = new Size( 91, 30 );
        private static Point LedLocSmall = new Point( 121, 5 );
        private static Size LedSizeSmall = new Size( 16, 25 );

        /// <summary>
        /// Large layout values; getSize and InitControlLocations choose between these and the small
        /// set by ourSizeLevel.
        /// </summary>
        private static Size LargeItemSize = new Size( 192, 65 );
        private static Point PictLocLarge = new Point( 12, 16 );
        private static Size PictSizeLarge = new Size( 32, 32 );
        private static Point LabelLocLarge = new Point( 45, 6 );
        private static Size LabelSizeLarge = new Size( 125, 52 );
        private static Point LedLocLarge = new Point( 170, 4 );
        private static Size LedSizeLarge = new Size( 16, 56 );

        /// <summary>
        /// Applies the current ourSizeLevel to this tile: sets the form size and moves, resizes and
        /// re-fonts the label, using a 12-pixel bold Arial for large and 11 pixels for small.
        /// </summary>
        public void InitControlLocations()
        {
            Size newSize = getSize( ourSizeLevel );
            this.Size = newSize;
            if( ourSizeLevel == SizeLevel.Large )
            {
                this.label.Size = LabelSizeLarge;
                this.label.Location = LabelLocLarge;
                this.label.Font = new Font( "Arial", 12, FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)) );
            }
            else
            {
                this.label.Size = LabelSizeSmall;
                this.label.Location = LabelLocSmall;
                this.label.Font = new Font( "Arial", 11, FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)) );
            }
        }

        /// <summary>
        /// Reloads both context menu captions from the Language strings; the constructor sets them
        /// the same way, so this is only needed after the language changes.
        /// </summary>
        public void globalizeText()
        {
            menuItemConfig.Text = Language.getInstance().getString( "DKBM.Menu.ConfigureKey" );
            menuItemColor.Text = Language.getInstance().getString( "DKBM.Menu.ConfigureKeyColor" );
        }

        #region temporary / button move processing
        /// <summary>
        /// Mouse position in screen coordinates at the last drag step, used both for the drag
        /// threshold and for the offset of each move.
        /// </summary>
        private Point m_oldLoc;
        private int m_gridIdxBeforeDrag = -1; // Index of item before drag, for canceling the drag operation
        /// <summary>
        /// True from the moment the tile is detached from the grid until it is dropped again.
        /// </summary>
        private bool m_isMoving;
        /// <summary>
        /// Set by a left-button press and cleared on release; a move only starts a drag while it is
        /// set.
        /// </summary>
        private bool m_drag;
        /// <summary>
        /// Created on first use and then reused for later colour choices.
        /// </summary>
        private ColorDialog colorDialog;

        /// <summary>
        /// Builds the tile as a non-top-level form so the grid can host it as a child control, with
        /// user painting and double buffering enabled. If any step throws, the finally block
        /// disposes the half-built form before the exception propagates.
        /// </summary>
        public DkbmItem( int id, DkbmGrid grid, DkbmPage page )
        {
            bool bConstructorSucceeded = false;
            try
            {
                InitializeComponent();
                this.AutoScaleMode = AutoScaleMode.Font;
                InitControlLocations();
                Font f = Font;
                Font = f;
                this.id = id;
                m_grid = grid;
                m_page = page;

                this.TopLevel = false; //かぶせるとき
                // Custom painting with double buffering avoids flicker when the LED timer triggers
                // frequent repaints.
                this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
                this.SetStyle( ControlStyles.UserPaint, true );
                this.SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
                this.SetStyle( ControlStyles.ResizeRedraw, true );
                // This style must be set before the transparent colour is assigned below, because
                // WinForms refuses a transparent BackColor on controls that do not declare support
                // for it.
                this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );

                this.m_gridIdxBeforeDrag = -1;
                this.m_isMoving = false;
                this.m_drag = false;

                // Goes through the color setter so the text colour is chosen as well: Transparent
                // has full brightness, so the label text becomes black.
                Color c = Color.Transparent;
                color = c;
                menuItemConfig.Text = Language.getInstance().getString( "DKBM.Menu.ConfigureKey" );
                menuItemColor.Text = Language.getInstance().getString( "DKBM.Menu.ConfigureKeyColor" );

                bConstructorSucceeded = true;
            }
            finally
            {
                // Clean up if constructor threw an exception to avoid resource leakage
                if( !bConstructorSucceeded )
                    base.Dispose( true );
            }
        }

        /// <summary>
        /// Ends a press; if a drag was in progress, the tile becomes a child window again, is fully
        /// opaque and is reinserted into the grid. The index comes from the grid when the tile is
        /// over it, otherwise the index saved when the drag began is used, which puts the tile back
        /// where it was. The caret is hidden, the cursor reset and the page settings saved.
        /// </summary>
        protected virtual void OnMouseUp( object sender, MouseEventArgs e )
        {
            m_drag = false;

            if( m_isMoving )
            {
                this.TopLevel = false;
                this.Opacity = 1;

                int iItemIdx;

                // Insert at new location or reinsert at location before drag start
                if( this.isOverGrid )
                    iItemIdx = m_grid.GetInsertIndex( this );
                else
                    iItemIdx = m_gridIdxBeforeDrag;
                m_grid.InsertItem( this, iItemIdx );
                // Reset so a later drop never reuses a stale index.
                m_gridIdxBeforeDrag = -1;

                m_grid.HideCaret();
                this.Cursor = Cursors.Default;
                m_isMoving = false;
                m_page.saveSettings();
            }
        }

        /// <summary>
        /// Only the left button starts a potential drag; the screen position is kept as the
        /// reference for the threshold test in OnMouseMove.
        /// </summary>
        protected virtual void OnMouseDown( object sender, MouseEventArgs e )
        {
            if( e.Button == MouseButtons.Left )
            {
                m_oldLoc = Control.MousePosition;
                m_drag = true;
            }
        }

        /// <summary>
        /// Moves start a drag only after the pointer leaves a 6x6 pixel box centred on the press
        /// point, so a small jitter during a click or double-click does not detach the tile.
        /// </summary>
        protected virtual void OnMouseMove( object sender, MouseEventArgs e )
        {
            if( e.Button == MouseButtons.Left )
            {
                if( m_drag )
                {
                    Rectangle dragBox = new Rectangle(
                        m_oldLoc.X - 3,
                        m_oldLoc.Y - 3,
                        6, 6 );

                    if( !dragBox.Contains( Control.MousePosition ) )
                    {
                        // Parent is non-null only on the first move past the threshold; after
                        // detaching, Parent is null, so the removal and coordinate conversion
                        // happen once per drag.
                        if( this.Parent != null )
                        {
                            m_isMoving = true;

                            // Remove item from grid and store its index
                            m_gridIdxBeforeDrag = m_grid.GetItemIndex( this );
                            m_grid.RemoveItem( this );

                            this.TopLevel = true;
                            this.Parent = null;

                            this.ShowInTaskbar = false;
                            // Turn the child window into a top-level window

                            // Ensure the item is placed outside of the grid to prevent that OnMouseMove the item
                            // is over the grid again.
                            Point loc = this.Location;
                            // The child location is relative to the grid, so converting it through
                            // the grid keeps the tile at the same place on screen once it becomes
                            // a top-level window.
                            Point locDefault = this.m_grid.PointToScreen( loc );
                            this.Location = locDefault;
                        }

                        Point newLoc = this.Location;
                        // Shifts the tile by the pointer movement since the last step; m_oldLoc is
                        // then updated so each step applies only the new delta.
                        newLoc.Offset(
                            Control.MousePosition.X - m_oldLoc.X,
                            Control.MousePosition.Y - m_oldLoc.Y );
                        this.Location = newLoc;

                        m_oldLoc = Control.MousePosition;

                        if( this.Opacity != 0.5 )
                            this.Opacity = 0.5;

                        // The caret shows the drop position while over the grid; elsewhere the No
                        // cursor signals that releasing will return the tile to its old slot.
                        if( this.isOverGrid )
                        {
                            this.Cursor = Cursors.Default;
                            m_grid.ShowCaret( this );
                        }
                        else
                        {
                            this.Cursor = Cursors.No;
                            m_grid.HideCaret();
                        }
                    }
                }
            }
        }
        #endregion

        #region double click process

        /// <summary>
        /// A left double-click on the tile or its label passes this tile's id to executeKey with
        /// arguments 1 and 0.
        /// </summary>
        protected virtual void OnMouseDoubleClick( object sender, MouseEventArgs e )
        {
            if( e.Button == MouseButtons.Left )
            {
                App.GarlaviaMMI.getInstance().executeKey( id, 1, 0 );
            }
        }
        #endregion

        #region context menu process
        /// <summary>
        /// Sends this tile's id to executeKey with arguments 3 and 0, restores and activates the
        /// main window, then saves the page settings.
        /// </summary>
        protected virtual void OnMenuConfig( object sender, EventArgs e )
        {
            App.GarlaviaMMI.getInstance().executeKey( id, 3, 0 );
            Main.getInstance().WindowState = FormWindowState.Normal;
            Main.getInstance().Activate();

            m_page.saveSettings();
        }

        /// <summary>
        /// Opens the colour dialog preset with the current colour; only on OK is the new colour
        /// applied through the color setter, saved and repainted, so cancelling changes nothing.
        /// </summary>
        protected virtual void OnMenuColor( object sender, EventArgs e )
        {
            if( colorDialog == null )
                colorDialog = new ColorDialog();

            Color c = color;
            colorDialog.Color = c;

            if( DialogResult.OK == colorDialog.ShowDialog() )
            {
                Color col = colorDialog.Color;
                color = col;
                m_page.saveSettings();

                Refresh();
            }

        }
        #endregion

        protected override void OnPaintBackground( PaintEventArgs e )
        {
            base.OnPaintBackground( e );
        }

        /// <summary>
        /// Clearing WS_EX_APPWINDOW is needed as well, because that flag would force a taskbar
        /// button even for a tool window; this matters while the tile is a top-level window during
        /// a drag.
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams cp = base.CreateParams;
                const int WS_EX_APPWINDOW = 0x00040000;
                cp.ExStyle &= ~WS_EX_APPWINDOW;

                const int WS_EX_TOOLWINDOW = 0x00000080;
                cp.ExStyle |= WS_EX_TOOLWINDOW; // prevent taskbar button
                return cp;
            }
        }
    }
}
