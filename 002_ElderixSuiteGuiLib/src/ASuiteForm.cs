/*
 * Provides a borderless, self-painted window base class that draws its own title bar, footer,
 * shadow edges and caption buttons, and handles title-bar dragging, edge resizing, snapping to
 * screen edges and to other windows, and timed auto-hide with slide or fade effects. An
 * AFormManager, when given, keeps the sticky and stuck form lists and names the master form; a
 * master carries its stuck forms along when it moves, shows, hides or fades, while a stuck
 * non-master forwards show requests to the master. OnPaint computes the button and resize hit
 * rectangles that the mouse handlers test, so hit testing only works after a first paint.
 * Auto-hide is a state machine (hidden, appearing, visible, disappearing) driven by one timer per
 * form, whose starts stay deferred until EnableVisTimer is called.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using Elderix.Lib.Utils;
using Elderix.Suite.GuiLib.Properties;
using Timer = System.Timers.Timer;

namespace Elderix.Suite.GuiLib
{
    /// <summary>
    /// 
    /// </summary>
    [DesignerCategory("Form")]
    public class ASuiteForm : Form
    {
        #region Variables

        /// <summary>
        /// Serves two roles: the resize timer interval in milliseconds, and in OnPaint the side
        /// length in pixels of the square corner hot spots used for diagonal resizing.
        /// </summary>
        private const int ResTime = 10; // 10 ms
        /// <summary>
        /// Length in milliseconds of one fade step; GetAnimationParam divides TimeToShow and
        /// TimeToHide by it with integer division to get the number of steps.
        /// </summary>
        private const int FadingSample = 50;
        /// <summary>
        /// Nearly invisible but non-zero opacity, used as the start of a fade-in and the end of a
        /// fade-out.
        /// </summary>
        private const double MinOpacity = 0.00000001;
        /// <summary>
        /// Opacity ceiling applied whenever auto-hide uses fading, so a fading window is never set
        /// to exactly 1.0.
        /// </summary>
        private const double MaxOpacity = 0.99999999;

        /// <summary> Time in ms to wait before to hide after a MouseOver </summary>
        private const int TimeToHideAfterMouseOver = 2000;

        /// <summary>
        /// Manager shared by cooperating forms; null when built with the parameterless constructor,
        /// and then all sticking and group behaviour is skipped wherever the code checks for null.
        /// </summary>
        private AFormManager m_frmMan = null;
        /// <summary>
        /// Scratch rectangle for the bounds being computed during a resize or move; MoveStick and
        /// ResizeStick adjust it in place before OnMouseMove applies it to the window.
        /// </summary>
        private Rectangle m_rectForm;

        // COMPONENTS

        protected Rectangle m_rectTop;
        /// <summary>
        /// Band between the title and footer bands, set by RecalculateRegion; OnPaint takes the
        /// footer position from its Bottom and the side shadow height from its Height.
        /// </summary>
        protected Rectangle m_rectMain;
        /// <summary>
        /// Footer band, as tall as the bottom-left corner bitmap; repainted on activation changes
        /// so the footer can switch between its active and inactive bitmaps.
        /// </summary>
        protected Rectangle m_rectBottom;

        #region Main
        /// <summary>
        /// Resize hot zones, rebuilt on every paint: ResTime-sized squares at the corners and
        /// 3-pixel strips along each edge between them.
        /// </summary>
        private Rectangle m_rectResizeTop;
        private Rectangle m_rectResizeBottom;
        private Rectangle m_rectResizeLeft;
        private Rectangle m_rectResizeRight;
        private Rectangle m_rectResizeTopLeft;
        private Rectangle m_rectResizeTopRight;
        private Rectangle m_rectResizeBottomLeft;
        private Rectangle m_rectResizeBottomRight;
        #endregion

        /// <summary>
        /// Caption button rectangles, set by DrawSystemButtons on each paint; a hidden button gets
        /// Rectangle.Empty, so Contains never matches it.
        /// </summary>
        private Rectangle m_rectCloseBtn;
        private Rectangle m_rectMaxBtn;
        private Rectangle m_rectMinBtn;
        private Rectangle m_rectMenuBtn;
        private Rectangle m_rectPushPinBtn;
        private Rectangle m_rectPin;

        /// <summary>
        /// Corner bitmap sizes and side shadow widths shared by every instance, filled once by
        /// PrepareRegions and used to lay out the bands and the window region.
        /// </summary>
        private static Size m_topLeftSize;
        private static Size m_topRightSize;
        private static Size m_bottomLeftSize;
        private static Size m_bottomRightSize;
        private static int m_leftShadowWidth;
        private static int m_rightShadowWidth;

        // END COMPONENTS

        // MOUSE FLAGS
        protected bool m_mouseOverForm = false;

        /// <summary>
        /// Hover flags for each resize zone, updated by CheckMouseOver only while Resizable is set;
        /// OnMouseDown takes the first true flag in the order TL, T, TR, L, R, BL, B, BR.
        /// </summary>
        private bool m_mouseOverResTL = false;
        private bool m_mouseOverResT = false;
        private bool m_mouseOverResTR = false;
        private bool m_mouseOverResL = false;
        private bool m_mouseOverResR = false;
        private bool m_mouseOverResBL = false;
        private bool m_mouseOverResB = false;
        private bool m_mouseOverResBR = false;

        /// <summary>
        /// Button hover flags; they pick the hover bitmaps and gate the click actions in OnMouseUp.
        /// </summary>
        private bool m_mouseOverCloseBtn = false;
        private bool m_mouseOverMaxBtn = false;
        private bool m_mouseOverMinBtn = false;
        private bool m_mouseOverMenuBtn = false;

        /// <summary>
        /// Pressed flags, set by a left press over a button and cleared on release or by
        /// ResetMouseFlags; a button acts only if it is still both pressed and hovered when the
        /// button is released.
        /// </summary>
        private bool m_btnCloseClicked = false;
        private bool m_btnMaxClicked = false;
        private bool m_btnMinClicked = false;
        private bool m_btnMenuClicked = false;

        // END MOUSE FLAGS

        // RESIZING
        private Point m_resizeOffset = Point.Empty;

        /// <summary> 
        /// Resizing direction 
        /// </summary>
        public enum ResizeDir
        {
            /// <summary>
            /// Set in OnMouseDown from the hovered zone and read by OnMouseMove to decide which
            /// edges follow the cursor; None means no resize is in progress.
            /// </summary>
            None,
            Up,
            Down,
            Left,
            Right,
            UpLeft,
            UpRight,
            DownLeft,
            DownRight
        }

        /// <summary>
        /// Non-None from a left press on a resize zone until the matching release; while set, the
        /// Location setter skips its working-area clamp and OnSizeChanged leaves region updates to
        /// the resize timer.
        /// </summary>
        protected ResizeDir m_resizing = ResizeDir.None;

        /// <summary>
        /// UI-thread timer that ticks every ResTime ms during a resize to rebuild the window
        /// region; OnSizeChanged restarts it on each size change and OnMouseUp stops it.
        /// </summary>
        private System.Windows.Forms.Timer m_resizeTimer = new System.Windows.Forms.Timer();

        // END RESIZING

        // MOVING

        /// <summary> tells if form is currently moving </summary>
        protected bool m_moving = false;

        /// <summary> set when the form if actually moved </summary>
        protected bool m_moved = false;

        /// <summary>
        /// Negated client point grabbed on the title bar; adding it to the screen cursor position
        /// gives the new top-left corner of the window.
        /// </summary>
        private Point m_moveOffset = Point.Empty;

        // END MOVING

        // ACTIVATION
        /// <summary>  true if form is activated </summary>
        protected bool m_active = false;
        // END ACTIVATION

        // TIMERS
        private Timer m_timer = new Timer();
        /// <summary>
        /// One-way gate set by EnableVisTimer; until then, every place that would start m_timer
        /// sets m_timerShouldBeStarted instead.
        /// </summary>
        private bool m_timerEnabled = false;
        /// <summary>
        /// Remembers that a start was requested before EnableVisTimer, so that call can start the
        /// timer once and then clear this flag.
        /// </summary>
        private bool m_timerShouldBeStarted = false;

        // END TIMERS

        // STICKING
        private bool m_isMasterForm = false;
        /// <summary>
        /// Set from outside through IsStuckToOther; a stuck non-master form defers showing,
        /// opacity, topmost state and its max/min buttons to the master.
        /// </summary>
        private bool m_isStuckToOther = false;

        /// <summary>
        /// The four snapping switches are set together by Sticky; moves use StickOnMove and the
        /// screen/other flags, and resizes use StickOnResize.
        /// </summary>
        private bool m_stickOnResize = false;
        private bool m_stickOnMove = false;
        private bool m_stickToScreen = false;
        private bool m_stickToOther = false;

        /// <summary> gap before form sticks together </summary>
        private int m_stickGap = 20;

        // END STICKING

        // AUTOHIDE
        /// <summary> tells if this form is hiding and showing or static </summary>
        private bool m_isAutoHide = false;

        /// <summary>
        /// When true, Show goes through ShowAutoShow and its animated states instead of the plain
        /// show path.
        /// </summary>
        private bool m_isAutoShow = false;

        /// <summary> tells how this forme is hiding and showing </summary>
        private AutoHideEffect m_autoHideEffect = AutoHideEffect.none;

        /// <summary> Hiding and showing states of the form </summary>
        protected FormStates m_currState = FormStates.hidden;

        /// <summary>
        /// Durations in milliseconds for the appear animation, the visible period before a hide
        /// check, and the disappear animation; when one becomes m_timer.Interval it has to be
        /// positive, as System.Timers.Timer rejects zero.
        /// </summary>
        private int m_timeToShow = 500;
        private int m_timeToStay = 10000;
        private int m_timeToHide = 500;

        /// <summary>
        /// Fade tick interval and per-tick opacity step, written by GetAnimationParam before any
        /// fade starts; the appearing and disappearing ticks reuse the interval already on the
        /// timer.
        /// </summary>
        private int m_showInterval = 0;
        private int m_hideInterval = 0;

        private double m_incrementShow = 0;
        private double m_incrementHide = 0;

        /// <summary>
        /// Pin flag: if any connected form has it set, DoNotAutohide is true and OnTimer postpones
        /// hiding; DrawSystemButtons draws the pin while it is set.
        /// </summary>
        private bool m_doNotAutoHide = false;
        /// <summary>
        /// Becomes true when a show finishes with KeepVisibleOnMouseOver set; from then on, the
        /// mouse leaving or the title menu closing restarts the full stay countdown. It is cleared
        /// when hiding starts or auto-hide is switched off.
        /// </summary>
        private bool m_restartVisTimer = false;

        private bool m_bKeepVisibleOnMouseOver = true;

        /// <summary> tells wether this form is currently opening or closing and all the other sticked forms are doing the same </summary>
        private bool m_isShowingHidingWithMaster = false;

        //END AUTOHIDE

        private int m_opacity = 100;

        /// <summary>
        /// Title kept apart from Text so a master form can keep a different window text; only
        /// non-master forms copy it into Text.
        /// </summary>
        private string m_title = "";

        /// <summary> Context menu that shows when user clic on the "menu button" </summary>
        protected ContextMenuStrip m_titleBarMenu = null;

        /// <summary> Menu item that shows all opened windows </summary>
        protected ToolStripMenuItem m_otherWindowMenu = null;

        private bool m_showLogoInTitle = false;
        private bool m_resizable = false;
        private bool m_topmost = false;
        /// <summary>
        /// Both flags are read only by CloseForm, which checks AlwaysClose first, so it overrides
        /// DoNotClose.
        /// </summary>
        private bool m_doNotClose;
        private bool m_alwaysClose;

        /// <summary>
        /// Child panel laid along the footer by OnSizeChanged and handed to callers through
        /// getStatus.
        /// </summary>
        private Panel m_StatusPanel = new Panel();
        private bool m_showStatus = true;

        protected string m_idleLabel = Elderix.Suite.GuiLib.Properties.Resources.StatusIdle;

        #region Bitmaps

        /// <summary>
        /// Shapes of the transparent pixels of each corner bitmap, built once and shared;
        /// RecalculateRegion clones and moves them to the window corners.
        /// </summary>
        private static Region m_topLeft = null;
        private static Region m_topRight = null;
        private static Region m_bottomLeft = null;
        private static Region m_bottomRight = null;

        /// <summary>
        /// Skin bitmaps are loaded from resources once and shared by all instances; OnPaint picks
        /// the active or inactive variant from m_active.
        /// </summary>
        private static Bitmap bmpCornerTopLeft = Elderix.Suite.GuiLib.Properties.Resources.top_edge_left;
        private static Bitmap bmpCornerTopRight = Elderix.Suite.GuiLib.Properties.Resources.top_edge_right;
        private static Bitmap bmpCornerBottomLeft = Elderix.Suite.GuiLib.Properties.Resources.footer_left;
        private static Bitmap bmpCornerBottomRight = Elderix.Suite.GuiLib.Properties.Resources.footer_right;
        private static Bitmap bmpCornerTopLeftIn = Elderix.Suite.GuiLib.Properties.Resources.top_edge_left_inactive;
        private static Bitmap bmpCornerTopRightIn = Elderix.Suite.GuiLib.Properties.Resources.top_edge_right_inactive;
        private static Bitmap bmpCornerBottomLeftIn = Elderix.Suite.GuiLib.Properties.Resources.footer_left_inactive;
        private static Bitmap bmpCornerBottomRightIn = Elderix.Suite.GuiLib.Properties.Resources.footer_right_inactive;
        private static Bitmap bmpSideLeft = Elderix.Suite.GuiLib.Properties.Resources.shadow_bmp_left;
        private static Bitmap bmpSideLeftIn = Elderix.Suite.GuiLib.Properties.Resources.shadow_bmp_left_inactive;
        private static Bitmap bmpSideRight = Elderix.Suite.GuiLib.Properties.Resources.shadow_bmp_right;
        private static Bitmap bmpSideRightIn = Elderix.Suite.GuiLib.Properties.Resources.shadow_bmp_right_inactive;
        private static Bitmap bmpSideTop = Elderix.Suite.GuiLib.Properties.Resources.top_mid;
        private static Bitmap bmpSideTopIn = Elderix.Suite.GuiLib.Properties.Resources.top_mid_inactive;
        private static Bitmap bmpSideBottom = Elderix.Suite.GuiLib.Properties.Resources.footer_mid;
        private static Bitmap bmpSideBottomIn = Elderix.Suite.GuiLib.Properties.Resources.footer_mid_inactive;

        /// <summary>
        /// Caption bitmaps come in normal, hover and pressed variants; DrawSystemButtons picks one
        /// from the hover and pressed flags and the window state.
        /// </summary>
        private static Bitmap bmpLogoWelralin = Elderix.Suite.GuiLib.Properties.Resources.logoWelralin_C_;
        private static Bitmap bmpBtnClosePushed = Elderix.Suite.GuiLib.Properties.Resources.btn_close_pressed;
        private static Bitmap bmpBtnCloseHover = Elderix.Suite.GuiLib.Properties.Resources.btn_close_hover;
        private static Bitmap bmpBtnClose = Elderix.Suite.GuiLib.Properties.Resources.btn_close;
        private static Bitmap bmpBtnRestorePushed = Elderix.Suite.GuiLib.Properties.Resources.btn_restore_pressed;
        private static Bitmap bmpBtnRestoreHover = Elderix.Suite.GuiLib.Properties.Resources.btn_restore_hover;
        private static Bitmap bmpBtnRestore = Elderix.Suite.GuiLib.Properties.Resources.btn_restore;
        private static Bitmap bmpBtnMaximizePushed = Elderix.Suite.GuiLib.Properties.Resources.btn_maximize_pressed;
        private static Bitmap bmpBtnMaximizeHover = Elderix.Suite.GuiLib.Properties.Resources.btn_maximize_hover;
        private static Bitmap bmpBtnMaximize = Elderix.Suite.GuiLib.Properties.Resources.btn_maximize;
        private static Bitmap bmpBtnMinimizePushed = Elderix.Suite.GuiLib.Properties.Resources.btn_minimize_pressed;
        private static Bitmap bmpBtnMinimizeHover = Elderix.Suite.GuiLib.Properties.Resources.btn_minimize_hover;
        private static Bitmap bmpBtnMinimize = Elderix.Suite.GuiLib.Properties.Resources.btn_minimize;
        private static Bitmap bmpBtnMenuPushed = Elderix.Suite.GuiLib.Properties.Resources.btn_menu_pressed;
        private static Bitmap bmpBtnMenuHover = Elderix.Suite.GuiLib.Properties.Resources.btn_menu_hover;
        private static Bitmap bmpBtnMenu = Elderix.Suite.GuiLib.Properties.Resources.btn_menu;
        private static Bitmap bmpPin = Elderix.Suite.GuiLib.Properties.Resources.pin;

        #endregion

        #region Title menu items
        /// <summary>
        /// Menu item whose Enabled state is set each time the title menu opens; subclasses reach it
        /// through TsMenuItemWinSettings.
        /// </summary>
        private ToolStripMenuItem m_tsMenuItemWinSettings = new ToolStripMenuItem();
        #endregion
        #region Other event

        /// <summary>
        /// Raised only by a master form: before its minimize, maximize or restore, and in place of
        /// any closing when it is a stuck master.
        /// </summary>
        public event EventHandler MainFormCloseClicked;
        public event EventHandler MainFormMinimizeClicked;
        public event EventHandler MainFormMaximizeClicked;
        public event EventHandler MainFormRestoreClicked;

        #endregion

        #region Hide/Show directions
        /// <summary>
        /// Used to describe the direction that the form is showing and hiding.
        /// </summary>
        [Flags]
        public enum Direction
        {
            /// <summary>
            /// Flag values: a diagonal resize combines two of them, such as down | left, while
            /// GetHidingDirection returns at most one.
            /// </summary>
            none = 0,
            up = 1,
            down = 2,
            left = 4,
            right = 8
        }
        #endregion

        #region Form State

        /// <summary> Form State </summary>
        public enum FormStates
        {
            /// <summary>
            /// Hide sets hidden and SimulateClose sets closed; GetStuckForms and IsStuckToForm only
            /// count an invisible form whose state is hidden or visible, so a simulated close drops
            /// a form from its stuck group and an auto-hide does not.
            /// </summary>
            unknown,
            hidden,
            appearing,
            visible,
            disappearing,
            closed
        }
        #endregion Form State

        /// <summary> Show or hide animation </summary>
        public enum AutoHideEffect
        {
            /// <summary>
            /// Sliding needs the form to touch a working-area edge; without one, GetAnimationParam
            /// returns 0 and the show and hide paths fall back to no animation.
            /// </summary>
            none, sliding, fading
        }

        /// <summary>
        /// Delegates used with Invoke so Show and RefreshWindowMenu can be called from other
        /// threads and still run on the form's own thread.
        /// </summary>
        private delegate void ShowFormDelegate(IWin32Window owner, bool autoHide, bool focus);
        private delegate void RefreshWindowMenuDelegate();
        public delegate void SetControlTextDelegate(string text);

        private bool m_appIsIdle = false;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Tells that this application is Idle
        /// </summary>
        [Browsable(false)]
        public bool Idle
        {
            // The setter writes the field only on an actual change, which ends the same as a plain
            // assignment.
            get { return m_appIsIdle; }
            set
            {
                if ((m_appIsIdle == false)
                    && (value == true))
                {
                    m_appIsIdle = true;
                }
                else if ((m_appIsIdle == true)
                    && (value == false))
                {
                    m_appIsIdle = false;
                }
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // Starts from the base parameters but replaces Style outright below instead of
                // combining with it, so no caption or sizing frame bits from the base remain and
                // OnPaint draws the whole frame.
                CreateParams p = base.CreateParams;
                // WS_CLIPSIBLINGS | WS_CLIPCHILDREN | WS_SYSMENU | WS_MINIMIZEBOX | WS_MAXIMIZEBOX
                p.Style = 0x060B0000;

                // At design time the window must already carry the visible style, because the
                // designer shows it without calling Show.
                if (DesignMode)
                {
                    // WS_VISIBLE
                    p.Style |= 0x10000000;
                }

                // Clears every class style and keeps only CS_DBLCLKS, which Windows needs in order
                // to send the double-click messages OnMouseDoubleClick relies on.
                p.ClassStyle &= 0;
                // CS_DBLCLKS
                p.ClassStyle |= 0x0008;
                return p;
            }
        }

        /// <summary>
        /// Set position of the form on screen
        /// </summary>
        public new Point Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                // Clamping applies only with a Manual start position and not during a drag or
                // resize, where OnMouseMove sets positions itself and stuck followers set m_moving
                // to skip it.
                if (StartPosition == FormStartPosition.Manual)
                {
                    if ((m_moving == false) &&
                        (m_resizing == ResizeDir.None))
                    {
                        // Only the right and bottom overflow are pulled back. Example: working
                        // area right edge 1920, Width 400, requested X 1700: 1700 + 400 > 1920, so
                        // X becomes 1520; a negative X is kept as given.
                        Rectangle workingArea = Screen.GetWorkingArea(value);

                        // check if the form does not go out of bounds
                        if (value.X + Width > workingArea.Right)
                        {
                            value.X = workingArea.Right - Width;
                        }
                        if (value.Y + Height > workingArea.Bottom)
                        {
                            value.Y = workingArea.Bottom - Height;
                        }
                    }
                }

                base.Location = value;
            }
        }

        #region Design properties

        /// <summary>
        /// Set or Get the title of the form
        /// </summary>
        [Category("Appearance"), Description("")]
        public string Title
        {
            get { return m_title; }
            set
            {
                m_title = value;
                // A master form keeps its own Text, so setting Title then changes only the stored
                // value.
                if (!m_isMasterForm)
                {
                    this.Text = m_title;
                }

            }
        }

        /// <summary>
        /// If true the Welralin logo is shown in the title bar instead of the title
        /// </summary>
        [Category("Appearance"), Description("")]
        public bool ShowLogoInTitle
        {
            get { return m_showLogoInTitle; }
            set
            {
                m_showLogoInTitle = value;
                // Only the title band has to be redrawn, because OnPaint chooses between DrawLogo
                // and DrawTitle from this flag.
                Invalidate(m_rectTop);
            }
        }

        /// <summary>
        /// Set the opacity of the form
        /// </summary>
        [Category("Appearance"), Description("")]
        public int OpacitySuiteForm
        {
            get { return m_opacity; }
            set
            {
                // Value is a percentage, 0 to 100, divided by 100 for the base Opacity.
                m_opacity = value;
                // A stuck form shows its master's opacity instead of its own, and a stuck master
                // pushes its new value to every stuck form through the manager, so the group
                // always looks uniform.
                if (m_isStuckToOther)
                {
                    if (m_frmMan != null)
                    {
                        // to force the same opacity as other forms
                        base.Opacity = (m_frmMan.MasterForm.OpacitySuiteForm) / 100.0D;
                    }
                    // all other forms will have the same opacity
                    if (m_isMasterForm)
                    {
                        m_frmMan.SetOpacityToStuckForms(m_opacity);
                    }
                }
                else
                {
                    base.Opacity = m_opacity / 100.0D;
                }
            }
        }

        /// <summary>
        /// Double version of the Opacity Property
        /// </summary>
        private double OpacitySuiteFormD
        {
            get
            {
                // Example: m_opacity 80 gives 0.8; m_opacity 100 gives 1.0, lowered to MaxOpacity
                // when auto-hide fades.
                double opac = (double)m_opacity / 100.0D;
                if (m_isAutoHide && (m_autoHideEffect == AutoHideEffect.fading) && (opac > MaxOpacity))
                {
                    opac = MaxOpacity;
                }
                return opac;
            }
        }

        /// <summary>
        /// Defines whether the form has a Statusbar.
        /// </summary>
        [Category("Appearance"), Description("")]
        public bool StatusTextVisible
        {
            get
            {
                return m_showStatus;
            }
            set
            {
                m_showStatus = value;
            }
        }

        /// <summary>
        /// Define if the form can be resized.
        /// </summary>
        [Category("Behavior"), Description("")]
        public bool Resizable
        {
            get { return m_resizable; }
            set { m_resizable = value; }
        }

        /// <summary>
        /// If set to true the form is always on top of other window
        /// </summary>
        [Category("Behavior"), Description("")]
        public bool AlwaysOnTop
        {
            get { return m_topmost; }
            set
            {
                m_topmost = value;
                // A stuck non-master only stores the value; TopMost is applied only to unstuck or
                // master forms.
                if (!m_isStuckToOther || m_isMasterForm)
                {
                    TopMost = m_topmost;
                }

            }
        }

        /// <summary>
        /// Tells if the form should simulate closing instead to really closing it
        /// </summary>
        [Category("Behavior"), Description("")]
        public bool DoNotClose
        {
            get { return m_doNotClose; }
            set { m_doNotClose = value; }
        }

        /// <summary>
        /// Tells if the form should really close, even if DoNotClose is set at the same time.
        /// </summary>
        [Category("Behavior"), Description("")]
        public bool AlwaysClose
        {
            get { return m_alwaysClose; }
            set { m_alwaysClose = value; }
        }

        /// <summary>
        /// Define a popmenu that display when clicking on the Menu bubtton in the title bar
        /// </summary>
        [Category("Behavior"), Description("")]
        public ContextMenuStrip TitleBarMenu
        {
            get
            {

                return this.m_titleBarMenu;

            }
            set
            {
                this.m_titleBarMenu = value;
                // Handlers are attached on each non-null assignment: Opened sets the settings
                // item's enabled state, and Closed restarts the stay countdown.
                if (this.m_titleBarMenu != null)
                {
                    this.m_titleBarMenu.Opened += new EventHandler(this.m_titleBarMenu_Opened);
                    this.m_titleBarMenu.Closed += new ToolStripDropDownClosedEventHandler(this.m_titleBarMenu_Closed);
                }
            }
        }

        /// <summary>
        /// Tells if this form is a master form
        /// </summary>
        internal bool MasterForm
        {
            get { return m_isMasterForm; }
            set
            {
                m_isMasterForm = value;
                // Mirrors the Title setter: a form that stops being master takes the stored title
                // back into Text.
                if (!m_isMasterForm)
                {
                    this.Text = m_title;
                }
            }
        }

        /// <summary>
        /// Combinaison of StickToScreen, StickToOther, StickOnMove, StickOnResize
        /// </summary>
        [Category("Behavior"), Description("")]
        public bool Sticky
        {
            get
            {
                // Reports only the move flag, since the setter always keeps all four stick flags
                // equal.
                return m_stickOnMove;
            }
            set
            {
                m_stickOnMove = value;
                m_stickOnResize = value;
                m_stickToOther = value;
                m_stickToScreen = value;

                // Joining the manager's StickyForms list lets other forms snap to this one and
                // lets GetStuckForms reach it; nothing happens without a manager.
                if (value)
                {
                    AddSelfToStickyForms();
                }
                else
                {
                    RemoveSelfFromStickyForms();
                }
            }
        }

        #endregion Design properties

        #region Auto Hide Properties

        /// <summary> Tell if form is hiden on not </summary>
        [Category("AutoHide"), Description("Activate or deactivate auto-hide feature of the form")]
        public bool AutoHide
        {
            get { return m_isAutoHide; }
            set
            {
                // Switching auto-hide off stops the pending hide check and, for fading, brings
                // opacity back from the MaxOpacity cap to the configured value.
                if (m_isAutoHide == true && value == false)
                {
                    // this form become "Static"
                    m_isAutoHide = false;

                    if (m_autoHideEffect == AutoHideEffect.fading)
                    {
                        base.Opacity = m_opacity / 100.0D;
                    }

                    m_restartVisTimer = false;
                    m_timer.Stop();

                }
                else if (m_isAutoHide == false && value == true)
                {
                    // this form become "Auto-Hide"
                    m_mouseOverForm = false;
                    // Switching on clears the hover flag so a stale "mouse over" cannot hold the
                    // form open, caps opacity for fading, and arms the stay countdown or defers it
                    // until EnableVisTimer.
                    m_isAutoHide = true;

                    if ((m_autoHideEffect == AutoHideEffect.fading) && (m_opacity / 100.0D) > MaxOpacity)
                    {
                        base.Opacity = MaxOpacity;
                    }

                    m_timer.Interval = m_timeToStay;

                    if (m_timerEnabled)
                    {
                        m_timer.Start();
                    }
                    else
                    {
                        m_timerShouldBeStarted = true;
                    }
                }

                // The manager recomputes the stuck groups after every change, because the master's
                // auto-hide setting drives the whole group.
                if (m_frmMan != null)
                {
                    m_frmMan.RefreshStuckForms();
                }
            }
        }

        public bool AutoShow
        {
            get
            {
                // A stuck non-master answers with its master's setting, since its show requests
                // are forwarded to the master anyway; IsMasterForm is only read after
                // IsStuckToOther is true.
                if (IsStuckToOther && !IsMasterForm)
                {
                    return (m_frmMan.MasterForm.AutoShow);
                }
                else
                {
                    return (m_isAutoShow);
                }
            }
            set
            {
                m_isAutoShow = value;
            }
        }

        /// <summary> Set the animation effect when the form hide or show </summary>
        [Category("AutoHide"),
            Description("")]
        public AutoHideEffect ShowHideEffect
        {
            get
            {
                return (m_autoHideEffect);
            }
            set
            {
                if (value == AutoHideEffect.fading && value != m_autoHideEffect)
                {
                    if (m_isAutoHide && ((m_opacity / 100.0D) > MaxOpacity))
                    {
                        base.Opacity = MaxOpacity;
                    }
                }
                else if (value != AutoHideEffect.fading && m_autoHideEffect == AutoHideEffect.fading)
                {
                    // restore the opacity to the good value after removing "fading effect"
                    base.Opacity = m_opacity / 100.0D;
                }
                m_autoHideEffect = value;
            }
        }

        /// <summary> Time in milliseconde before the hide animation </summary>
        [Category("AutoHide"),
            Description("")]
        public int TimeToShow
        {
            get
            {
                return m_timeToShow;
            }
            set
            {
                m_timeToShow = value;
            }
        }

        /// <summary> Time in milliseconde before the form end is hide </summary>
        [Category("AutoHide"),
            Description("")]
        public int TimeToStay
        {
            get
            {
                return m_timeToStay;
            }
            set
            {
                m_timeToStay = value;
            }
        }

        /// <summary> Time in milliseconde before the form hide </summary>
        [Category("AutoHide"),
            Description("")]
        public int TimeToHide
        {
            get
            {
                return m_timeToHide;
            }
            set
            {
                m_timeToHide = value;
            }
        }

        /// <summary>
        /// Tells if the form is staying visible when mouse is over the form.
        /// </summary>
        [Category("AutoHide"),
            Description("")]
        public bool KeepVisibleOnMousOver
        {
            get
            {
                return m_bKeepVisibleOnMouseOver;
            }
            set
            {
                m_bKeepVisibleOnMouseOver = value;
            }
        }

        /// <summary>
        /// Tells if form is hiden on not.
        /// </summary> 
        [Category("AutoHide"), Description("")]
        public bool DoNotAutohide
        {
            get
            {
                try
                {
                    // An unstuck non-master answers with its own pin; otherwise any pinned form
                    // among GetConnectedForms makes the answer true.
                    if (!IsStuckToOther && !IsMasterForm)
                    {
                        return m_doNotAutoHide;
                    }
                    else
                    {
                        // GetConnectedForms lists stuck partners only when this form is the
                        // master, so a stuck non-master checks just itself here.
                        FormList allForms = GetConnectedForms();
                        foreach (ASuiteForm form in allForms)
                        {
                            if (form.m_doNotAutoHide)
                            {
                                return (true);
                            }
                        }

                        return (false);
                    }
                }
                catch
                {
                    // Any exception, such as reading IsMasterForm with no manager set, falls back
                    // to this form's own pin.
                    return m_doNotAutoHide;
                }
            }
            set
            {
                m_doNotAutoHide = value;

                // Full repaint so the pin icon in the title bar appears or disappears at once.
                Invalidate();
            }
        }

        internal bool IsStuckToOther
        {
            get { return m_isStuckToOther; }
            set { m_isStuckToOther = value; }
        }

        internal FormStates CurrentFormState
        {
            get { return m_currState; }
        }

        #endregion AutoHide Properties

        #region Read-Only Properties

        /// <summary>
        /// Dock status
        /// </summary>
        public bool Docked
        {
            // Docked is the same flag as IsStuckToOther.
            get { return m_isStuckToOther; }
        }

        /// <summary>
        /// Mouse over status of the form or one of the stuck forms
        /// </summary>
        public bool MouseOverForm
        {
            get
            {
                bool mouseOverForm = false;
                // Only a master whose own flag is false asks its connected forms; each of them
                // answers from its own flag, because the recursion only widens at a master, so it
                // cannot loop.
                if ((m_mouseOverForm == false) && (m_isMasterForm == true))
                {
                    foreach (ASuiteForm form in GetConnectedForms())
                    {
                        if (form != this)
                        {
                            if (form.MouseOverForm)
                            {
                                mouseOverForm = true;
                            }
                        }
                        else
                        {
                            if (m_mouseOverForm == true)
                            {
                                mouseOverForm = true;
                            }
                        }
                    }
                }
                else
                {
                    mouseOverForm = m_mouseOverForm;
                }

                return mouseOverForm;
            }
            set { m_mouseOverForm = value; }
        }

        /// <summary>
        /// Checks if this form is being resized
        /// </summary>
        internal bool Resizing
        {
            get
            {
                // True from a left press on a resize zone until release, which keeps
                // ResetMouseFlags from running in OnMouseLeave while the cursor runs ahead of the
                // window edge.
                return (m_resizing != ResizeDir.None);
            }
        }

        protected ToolStripMenuItem TsMenuItemWinSettings
        {
            get
            {
                return m_tsMenuItemWinSettings;
            }
        }

        /// <summary>
        /// Tells if this form is a master form
        /// </summary>
        protected bool IsMasterForm
        {
            get
            {
                // Compares against the manager's master and therefore needs a manager; the callers
                // shown check IsStuckToOther or m_frmMan first, or catch the exception.
                return (m_frmMan.MasterForm == this);
            }
        }

        /// <summary>
        /// Tells wether this form is currently opening or closing and all the other sticked forms are doing the same
        /// </summary>
        internal bool IsShowingHidingWithMaster
        {
            get { return m_isShowingHidingWithMaster; }
            // Set on every connected form when a stuck group shows or hides as one.
            set { m_isShowingHidingWithMaster = value; }
        }

        #endregion Read-Only Properties

        #endregion Properties

        /// <summary>
        /// Without a manager the form works alone: no snapping to other forms, no stuck group, no
        /// shared opacity.
        /// </summary>
        public ASuiteForm() : this(null)
        {
        }
        public ASuiteForm(AFormManager frmManager)
        {
            // Registration comes first, so the manager knows the form before any property setter
            // reaches it.
            m_frmMan = frmManager;
            if (m_frmMan != null)
            {
                m_frmMan.RegisterForm(this);
            }

            // The whole window, frame included, is painted in OnPaint into a double buffer, so
            // there is no separate background erase and no flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);

            // InitControls runs before StartPosition is set to Manual, so its initial Location of
            // (0,0) passes through the Location setter without clamping.
            InitControls();

            StartPosition = FormStartPosition.Manual;
            FormBorderStyle = FormBorderStyle.None;

            // Each added child, and later its own children, gets OnMouseLeavingControl so that
            // leaving a child can also end the hover state.
            ControlAdded += new ControlEventHandler(OnControlAdded);

            // AutoReset stays true, but OnTimer stops the timer on entry and restarts it when
            // needed, so each Elapsed event acts as a one-shot. SynchronizingObject makes Elapsed
            // run on the form's thread, so OnTimer can touch the windows.
            m_timer.AutoReset = true;
            m_timer.SynchronizingObject = this;
            m_timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimer);
        }

        private void InitControls()
        {
            // The shared corner regions and sizes must exist before ClientSize is set below, since
            // a size change can reach OnSizeChanged and RecalculateRegion, which read them.
            PrepareRegions();
            this.SuspendLayout();

            Location = new Point(0, 0);
            ClientSize = new Size(200, 200);
            MinimumSize = new Size(100, 100);
            // Padding keeps docked children off the 20-pixel title band and the 22-pixel footer.
            this.Padding = new System.Windows.Forms.Padding(1, 20, 1, 22);
            this.BackColor = Color.FromArgb(217, 229, 235);

            m_StatusPanel.BackColor = Color.Transparent;
            m_StatusPanel.Size = new Size(244, 16);
            m_StatusPanel.Margin = new System.Windows.Forms.Padding(0);
            Controls.Add(m_StatusPanel);

            // The tick handler is attached once here; OnMouseDown and OnSizeChanged start the
            // timer and OnMouseUp stops it.
            m_resizeTimer.Tick += new EventHandler(this.OnResizeTimerTick);

            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Both timers are released after the base form; m_timer is stopped before Dispose so
            // no more Elapsed events get queued.
            base.Dispose(disposing);
            m_resizeTimer.Dispose();
            m_timer.Stop();
            m_timer.Dispose();
        }

        /// <summary>
        /// Activates the internal timer of the form.
        /// This method is useful to enable the timers of all forms of the process all at the same time.
        /// </summary>
        public void EnableVisTimer()
        {
            // Calling it a second time has no effect; the first call starts a deferred timer at
            // most once.
            if (!m_timerEnabled)
            {
                m_timerEnabled = true;
                if (m_timerShouldBeStarted)
                {
                    m_timer.Start();
                    m_timerShouldBeStarted = false;
                }
            }
        }

        #region Show And Hide

        public new void Show()
        {
            // The parameterless overload shows with focus and counts as an automatic show, so on
            // the auto-show path FormOpenedByUser is not raised.
            Show((IWin32Window)null, true, true);
        }

        public new void Show(IWin32Window owner)
        {
            Show(owner, true, true);
        }

        /// <summary>
        /// Same as Show() but without activating, so whichever window has focus keeps it.
        /// </summary>
        public void ShowWithoutFocus()
        {
            Show((IWin32Window)null, true, false);
        }

        public void SimulateClose()
        {
            // Hides like Hide but records closed, so GetStuckForms and IsStuckToForm no longer
            // treat the form as part of a stuck group.
            m_currState = FormStates.closed;
            base.Hide();
        }

        public new void Hide()
        {
            // Hides and records hidden, so the form still counts as stuck to its neighbours and
            // ShowAutoShow treats it as a form waiting to reappear.
            m_currState = FormStates.hidden;
            base.Hide();
        }

        public void Show(IWin32Window owner, bool autoShow, bool focus)
        {
            // A call from another thread is sent to the form's thread with Invoke and waits there
            // until it is done.
            if (this.InvokeRequired)
                this.Invoke(new ShowFormDelegate(Show), owner, autoShow, focus);
            else
            {
                // A stuck non-master shows its whole group through the master, without focus, and
                // then takes focus itself if asked, so the focused window is the one that was
                // shown.
                if (m_isStuckToOther && !m_isMasterForm)
                {
                    m_frmMan.MasterForm.Show(owner, autoShow, false);
                    if (focus)
                    {
                        Focus();
                    }
                    return;
                }

                // For a master the list holds itself plus every stuck form; for any other form it
                // holds just itself.
                FormList forms = GetConnectedForms();
                if (m_isStuckToOther)
                {
                    foreach (ASuiteForm form in forms)
                    {
                        form.m_isShowingHidingWithMaster = true;
                    }
                }
                // On the auto-show path, autoShow false marks an explicit user request, and only
                // that raises FormOpenedByUser here.
                if (m_isAutoShow)
                {
                    ShowAutoShow(focus);
                    if (!autoShow)
                    {
                        FormOpenedByUser();
                    }
                    return;
                }

                // A plain show cancels any pending stay or animation tick before forcing every
                // connected form to visible.
                m_timer.Stop();

                // show forms
                foreach (ASuiteForm form in forms)
                {
                    form.m_currState = FormStates.visible;
                }

                // show form from hiden state or not
                if (!Visible)
                {
                    // Opacity comes from this form's percentage for every connected form, so the
                    // group always appears uniform.
                    foreach (ASuiteForm form in forms)
                    {
                        form.Opacity = m_opacity / 100.0D;
                    }

                    if (owner != null)
                    {
                        // When the owner is a topmost form this one also becomes topmost, so it
                        // cannot open behind its owner.
                        Control ctrl = Control.FromHandle(owner.Handle);
                        if (ctrl != null && ctrl is Form && (ctrl as Form).TopMost)
                        {
                            TopMost = true;
                        }
                        foreach (ASuiteForm form in forms)
                        {
                            form.BaseShow(owner);
                        }
                    }
                    else
                    {
                        // With focus, every connected form is shown and activated, and this form
                        // is shown and activated again on each pass so it ends up active.
                        if (focus)
                        {
                            foreach (ASuiteForm form in forms)
                            {
                                if (form != this)
                                {
                                    form.BaseShow();
                                    form.Activate();
                                }
                                BaseShow();
                                Activate();
                            }
                        }
                        else
                        {
                            // SW_SHOWNA shows each window in place without activating it, so focus
                            // stays where it was.
                            foreach (ASuiteForm form in forms)
                            {
                                User32.ShowWindow(form.Handle, Win32Flags.SW_SHOWNA);
                            }
                        }
                    }

                    if (focus)
                    {
                        foreach (ASuiteForm form in forms)
                        {
                            form.FormOpenedByUser();
                        }
                    }

                    // form is hiden. Start timer for visibility
                    if (m_isAutoHide == true)
                    {
                        // An auto-hide form shown by hand starts its stay countdown here, so it
                        // hides again after TimeToStay unless the mouse or a pin keeps it.
                        m_timer.Interval = m_timeToStay;
                        if (m_timerEnabled)
                        {
                            m_timer.Start();
                        }
                        else
                        {
                            m_timerShouldBeStarted = true;
                        }
                    }
                }
                else
                {
                    // form is already visible
                    if (this.WindowState == FormWindowState.Minimized)
                    {
                        // SW_SHOWNOACTIVATE brings a minimized window back without taking focus;
                        // BringFormToFront(false) then raises it without activating it.
                        User32.ShowWindow(this.Handle, Win32Flags.SW_SHOWNOACTIVATE);
                    }
                    BringFormToFront(false);

                    // Sliding and instant hides remove the taskbar button; only an unstuck or
                    // master form gets it back here, so a stuck group keeps a single button.
                    if (!ShowInTaskbar)
                    {
                        if ((!m_isStuckToOther) || (m_isMasterForm))
                        {
                            ShowInTaskbar = true;
                            // The change remakes the window; Mono's X11 driver leaves the new one hidden.
                            Visible = false; Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These wrappers reach the base Show because this class hides Show with new; calling
        /// form.Show() on the other forms would run this logic again for each one.
        /// </summary>
        private new void BaseShow(IWin32Window owner)
        {
            base.Show(owner);
        }

        private new void BaseShow()
        {
            base.Show();
        }

        /// <summary>
        /// Auto-show path: chooses, from the master's current state, whether to animate in, refresh
        /// the stay countdown, or cancel a hide already running.
        /// </summary>
        private void ShowAutoShow(bool focus)
        {
            FormList forms = GetConnectedForms();
            if (m_isStuckToOther)
            {
                foreach (ASuiteForm form in forms)
                {
                    form.m_isShowingHidingWithMaster = true;
                }
            }

            // go to the master form.
            if (m_isStuckToOther && !m_isMasterForm)
            {
                // A stuck non-master hands the request to its master, so the group's state machine
                // only runs on the master.
                m_frmMan.MasterForm.ShowAutoShow(focus);
                return;
            }

            switch (m_currState)
            {
                case FormStates.hidden:
                case FormStates.closed:
                    // Every connected form is made invisible first, so each effect starts from a
                    // hidden window.
                    foreach (ASuiteForm form in forms)
                    {
                        form.Visible = false;
                    }
                    // Besides the slide flags, this call fills m_showInterval and m_incrementShow,
                    // which the fading branch below needs; it must come before that branch.
                    int showParam = GetAnimationParam(true);

                    // sliding
                    if (m_autoHideEffect == AutoHideEffect.sliding && showParam != 0 && !focus)
                    {
                        // Sliding needs an edge direction and no focus request; each form is slid
                        // in with AnimateWindow, and when the TimeToShow tick arrives OnTimer's
                        // appearing case marks them visible.
                        foreach (ASuiteForm form in forms)
                        {
                            form.m_currState = FormStates.appearing;
                            form.ShowInTaskbar = true;
                            User32.AnimateWindow(form.Handle, m_timeToShow, showParam);
                        }
                        m_timer.Interval = m_timeToShow;
                        if (m_timerEnabled)
                        {
                            m_timer.Start();
                        }
                        else
                        {
                            m_timerShouldBeStarted = true;
                        }
                    }
                    // fading
                    else if (m_autoHideEffect == AutoHideEffect.fading)
                    {
                        // Fading shows every form at MinOpacity; OnTimer then raises the opacity
                        // every m_showInterval ms until it reaches the target.
                        foreach (ASuiteForm form in forms)
                        {
                            form.m_currState = FormStates.appearing;
                            form.Opacity = MinOpacity;
                            if (focus)
                            {
                                form.Visible = true;
                            }
                            else
                            {
                                User32.ShowWindow(form.Handle, Win32Flags.SW_SHOWNA);
                            }
                        }

                        m_timer.Interval = m_showInterval;
                        if (m_timerEnabled)
                        {
                            m_timer.Start();
                        }
                        else
                        {
                            m_timerShouldBeStarted = true;
                        }
                        if (focus == true)
                        {
                            Activate();
                        }
                    }
                    // no animation
                    else
                    {
                        // Instant show, used without an effect, without an edge direction, or when
                        // sliding is asked to take focus: forms appear at full opacity and the
                        // stay countdown starts at once.
                        if (focus == true)
                        {
                            foreach (ASuiteForm form in forms)
                            {
                                form.BaseShow();
                                form.Activate();
                            }
                        }
                        else
                        {
                            foreach (ASuiteForm form in forms)
                            {
                                User32.ShowWindow(form.Handle, Win32Flags.SW_SHOWNA);
                            }
                        }

                        foreach (ASuiteForm form in forms)
                        {
                            form.Opacity = OpacitySuiteFormD;
                            form.m_currState = FormStates.visible;
                        }

                        // From here on, the mouse leaving restarts the full stay countdown, which
                        // only makes sense after the form is fully shown.
                        m_restartVisTimer = m_bKeepVisibleOnMouseOver;
                        m_timer.Interval = m_timeToStay;
                        if (m_timerEnabled)
                        {
                            m_timer.Start();
                        }
                        else
                        {
                            m_timerShouldBeStarted = true;
                        }
                    }
                    // A minimized form is brought back to normal so the shown group is actually on
                    // screen.
                    foreach (ASuiteForm form in forms)
                    {
                        if (form.WindowState == FormWindowState.Minimized)
                        {
                            form.WindowState = FormWindowState.Normal;
                        }
                    }
                    break;

                // Already visible: the stay countdown restarts from the full TimeToStay and each
                // form is raised.
                case FormStates.visible:
                    foreach (ASuiteForm form in forms)
                    {
                        if (form.WindowState == FormWindowState.Minimized)
                        {
                            form.WindowState = FormWindowState.Normal;
                        }
                        if (form.Visible == false)
                        {
                            form.Visible = true;
                        }
                        form.BringFormToFront(focus);
                    }
                    m_timer.Interval = m_timeToStay;
                    if (m_timerEnabled)
                    {
                        m_timer.Start();
                    }
                    else
                    {
                        m_timerShouldBeStarted = true;
                    }
                    break;

                // A show request during a hide cancels it: sliding forms are shown again without
                // activation, fading forms go back to full opacity.
                case FormStates.disappearing:
                    foreach (ASuiteForm form in forms)
                    {
                        if (m_autoHideEffect == AutoHideEffect.sliding)
                        {
                            User32.ShowWindow(form.Handle, Win32Flags.SW_SHOWNA);
                        }
                        else if (m_autoHideEffect == AutoHideEffect.fading)
                        {
                            form.Opacity = form.OpacitySuiteFormD;
                        }
                    }
                    // Only the master's state is reset here; OnTimer reads the group's state from
                    // the master alone.
                    m_currState = FormStates.visible;
                    m_timer.Interval = m_timeToStay;
                    if (m_timerEnabled)
                    {
                        m_timer.Start();
                    }
                    else
                    {
                        m_timerShouldBeStarted = true;
                    }
                    break;
            }
        }

        #endregion Show And Hide

        /// <summary>
        /// Fill All Connected Forms into list.
        /// </summary>
        /// <returns></returns>
        private FormList GetConnectedForms()
        {
            // This form always comes first; stuck forms are added only for a master.
            FormList forms = new FormList();
            forms.AddForm(this);
            if (m_isMasterForm)
            {
                // ToArray takes a snapshot, so the manager's list may change while the caller
                // loops over the result.
                foreach (ASuiteForm form in m_frmMan.StuckForms.ToArray())
                {
                    forms.AddForm(form);
                }
            }
            return forms;
        }

        /// <summary>
        /// Manage Timer Events
        /// </summary>
        protected void OnTimer(Object sender, System.Timers.ElapsedEventArgs ea)
        {
            // Stopping first gives each Elapsed event a one-shot effect; every branch below
            // restarts the timer itself when it wants another tick.
            m_timer.Stop();

            FormList forms = GetConnectedForms();

            // performs action only if this is not a stuck form or if it is the masterform
            if ((this.IsStuckToOther == false) || (this.IsMasterForm == true))
            {
                // A stuck non-master does nothing on its own tick; for an unstuck form, || skips
                // IsMasterForm, which would need a manager.
                switch (m_currState)
                {
                    case FormStates.visible:
                        // start hiding
                        if (m_isAutoHide)
                        {
                            // A hide goes ahead when the mouse is away, or when staying on
                            // mouse-over is off; a pin or an open title menu postpones it below.
                            if (!m_bKeepVisibleOnMouseOver || !MouseOverForm)
                            {
                                // do not close the form if another popup form is visible
                                if (!DoNotAutohide && (m_titleBarMenu == null || !m_titleBarMenu.Visible))
                                {
                                    // Marking the followers tells them this hide belongs to a
                                    // group led by the master.
                                    if(forms.Count > 1)
                                    {
                                        foreach (ASuiteForm form in forms)
                                        {
                                            form.m_isShowingHidingWithMaster = true;
                                        }

                                    }

                                    m_restartVisTimer = false;
                                    // Also sets m_hideInterval and m_incrementHide for the fading
                                    // branch; returns 0 for sliding without an edge direction,
                                    // which then falls through to the instant hide.
                                    int hideParam = GetAnimationParam(false);

                                    // form hide using sliding
                                    if (m_autoHideEffect == AutoHideEffect.sliding && hideParam != 0)
                                    {
                                        // Every form is marked disappearing before the animation,
                                        // so a show request that arrives meanwhile takes
                                        // ShowAutoShow's cancel path.
                                        foreach (ASuiteForm form in forms)
                                        {
                                            form.m_currState = FormStates.disappearing;
                                        }
                                        m_timer.Interval = m_timeToHide;
                                        if (m_timerEnabled)
                                        {
                                            m_timer.Start();
                                        }
                                        else
                                        {
                                            m_timerShouldBeStarted = true;
                                        }
                                        // Only the master's window is slid out here; the followers
                                        // are hidden when the TimeToHide tick reaches the
                                        // disappearing case.
                                        User32.AnimateWindow(Handle, m_timeToHide, hideParam);
                                        // exit force since timer event will be launched for other windows when
                                        //  animation will be done
                                        return;
                                    }
                                    // form hide using fading
                                    else if (m_autoHideEffect == AutoHideEffect.fading)
                                    {
                                        // A fade-out starts from at most MaxOpacity, so the
                                        // stepping below works from the same ceiling the fade-in
                                        // used.
                                        foreach (ASuiteForm form in forms)
                                        {
                                            if (form.Opacity > MaxOpacity)
                                            {
                                                form.Opacity = MaxOpacity;
                                            }
                                        }

                                        foreach (ASuiteForm form in forms)
                                        {
                                            form.m_currState = FormStates.disappearing;
                                        }

                                        // Ticks every m_hideInterval ms; the disappearing case
                                        // lowers the opacity on each tick.
                                        m_timer.Interval = m_hideInterval;
                                        if (m_timerEnabled)
                                        {
                                            m_timer.Start();
                                        }
                                        else
                                        {
                                            m_timerShouldBeStarted = true;
                                        }
                                        return;
                                    }
                                    else // no animation
                                    {
                                        // Instant hide: SW_HIDE hides each window at once, and
                                        // each form is marked hidden with no further ticks.
                                        foreach (ASuiteForm form in forms)
                                        {
                                            form.m_currState = FormStates.hidden;
                                            User32.ShowWindow(form.Handle, Win32Flags.SW_HIDE);
                                        }
                                    }
                                }
                                else
                                {
                                    // Pinned or menu open: the check is simply repeated after
                                    // another full TimeToStay.
                                    m_timer.Interval = m_timeToStay;
                                    if (m_timerEnabled)
                                    {
                                        m_timer.Start();
                                    }
                                    else
                                    {
                                        m_timerShouldBeStarted = true;
                                    }
                                }
                            }
                            else
                            {
                                // The mouse is over the group and staying on mouse-over is on, so
                                // the check repeats after TimeToStay.
                                m_timer.Interval = m_timeToStay;
                                if (m_timerEnabled)
                                {
                                    m_timer.Start();
                                }
                                else
                                {
                                    m_timerShouldBeStarted = true;
                                }
                            }
                        }
                        break;

                    case FormStates.appearing:
                        // Example: TimeToShow 500 gives a step of about 0.1 every 50 ms; after
                        // about nine steps, opacity plus one more step would pass the target, so
                        // the else branch sets the exact target and the fade ends in about 500 ms.
                        if (m_autoHideEffect == AutoHideEffect.fading)
                        {
                            if (Opacity + m_incrementShow < OpacitySuiteFormD)
                            {
                                foreach (ASuiteForm form in forms)
                                {
                                    form.Opacity += m_incrementShow;
                                }

                                // No Interval change: the timer keeps the m_showInterval set when
                                // the fade began.
                                if (m_timerEnabled)
                                {
                                    m_timer.Start();
                                }
                                else
                                {
                                    m_timerShouldBeStarted = true;
                                }
                            }
                            else
                            {
                                // The last step sets the exact target instead of overshooting,
                                // marks the group visible and begins the stay countdown.
                                foreach (ASuiteForm form in forms)
                                {
                                    form.Opacity = OpacitySuiteFormD;
                                    form.m_currState = FormStates.visible;
                                    form.Visible = true;
                                }
                                m_restartVisTimer = m_bKeepVisibleOnMouseOver;
                                m_timer.Interval = m_timeToStay;
                                if (m_timerEnabled)
                                {
                                    m_timer.Start();
                                }
                                else
                                {
                                    m_timerShouldBeStarted = true;
                                }
                            }
                        }
                        else // m_autoHideEffect other than fading
                        {
                            // Reached when a slide-in ends after TimeToShow; the forms are
                            // repainted because AnimateWindow ran while they were marked
                            // appearing.
                            foreach (ASuiteForm form in forms)
                            {
                                form.m_currState = FormStates.visible;
                                form.Visible = true;
                                form.Invalidate(true);
                            }
                            m_restartVisTimer = m_bKeepVisibleOnMouseOver;
                            m_timer.Interval = m_timeToStay;
                            if (m_timerEnabled)
                            {
                                m_timer.Start();
                            }
                            else
                            {
                                m_timerShouldBeStarted = true;
                            }
                        }

                        break;

                    case FormStates.disappearing:
                        // Stepping stops once one more step would reach MinOpacity; the forms are
                        // then set to MinOpacity and hidden. Example: a step of 0.1 from about 1.0
                        // takes about ten ticks of 50 ms.
                        if (m_autoHideEffect == AutoHideEffect.fading)
                        {
                            if (Opacity - m_incrementHide > MinOpacity)
                            {
                                foreach (ASuiteForm form in forms)
                                {
                                    form.Opacity -= m_incrementHide;
                                }
                                if (m_timerEnabled)
                                {
                                    m_timer.Start();
                                }
                                else
                                {
                                    m_timerShouldBeStarted = true;
                                }
                            }
                            else
                            {
                                foreach (ASuiteForm form in forms)
                                {
                                    form.Opacity = MinOpacity;
                                    form.m_currState = FormStates.hidden;
                                    form.Visible = false;
                                }
                            }
                        }
                        else if (m_autoHideEffect == AutoHideEffect.sliding)
                        {
                            // The master's slide-out has finished; every form is now marked
                            // hidden, made invisible and taken off the taskbar.
                            foreach (ASuiteForm form in forms)
                            {
                                form.m_currState = FormStates.hidden;
                                form.Visible = false;
                                form.ShowInTaskbar = false;
                            }
                        }
                        else
                        {
                            foreach (ASuiteForm form in forms)
                            {
                                form.m_currState = FormStates.hidden;
                                form.Visible = false;
                                form.ShowInTaskbar = false;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Return animation param depending on effect and direction
        /// </summary>
        /// <param name="showing"></param>
        /// <returns></returns>
        private int GetAnimationParam(bool showing)
        {
            // Returns AnimateWindow flags for sliding, or 0; for fading it returns 0 and instead
            // fills the fade interval and step fields.
            int rv = 0;

            switch (m_autoHideEffect)
            {
                case AutoHideEffect.sliding:
                    rv = Win32Flags.AW_SLIDE;
                    switch (GetHidingDirection())
                    {
                        // Each direction slides in from the edge the form touches and slides out
                        // toward it; for example, a form on the bottom edge is revealed bottom to
                        // top (AW_VER_NEGATIVE) and hidden top to bottom.
                        case Direction.down:
                            rv |= showing ? Win32Flags.AW_VER_NEGATIVE : Win32Flags.AW_HIDE | Win32Flags.AW_VER_POSITIVE;
                            break;
                        case Direction.left:
                            rv |= showing ? Win32Flags.AW_HOR_POSITIVE : Win32Flags.AW_HIDE | Win32Flags.AW_HOR_NEGATIVE;
                            break;
                        case Direction.right:
                            rv |= showing ? Win32Flags.AW_HOR_NEGATIVE : Win32Flags.AW_HIDE | Win32Flags.AW_HOR_POSITIVE;
                            break;
                        case Direction.up:
                            rv |= showing ? Win32Flags.AW_VER_POSITIVE : Win32Flags.AW_HIDE | Win32Flags.AW_VER_NEGATIVE;
                            break;
                        // No touching edge gives 0, so callers use the instant show or hide
                        // instead of sliding.
                        case Direction.none:
                            rv = 0;
                            break;
                    }
                    break;

                case AutoHideEffect.fading:
                    // Integer division sets the step count. Example: TimeToShow 120 gives 120 / 50
                    // = 2 steps of about 0.5 each; 50 ms or less gives a single step that jumps
                    // straight to full opacity.
                    m_showInterval = FadingSample;
                    if (m_timeToShow > m_showInterval)
                    {
                        m_incrementShow = OpacitySuiteFormD / (m_timeToShow / m_showInterval);
                    }
                    else
                    {
                        m_incrementShow = OpacitySuiteFormD;
                    }

                    m_hideInterval = FadingSample;
                    if (m_timeToHide > m_hideInterval)
                    {
                        m_incrementHide = OpacitySuiteFormD / (m_timeToHide / m_hideInterval);
                    }
                    else
                    {
                        m_incrementHide = OpacitySuiteFormD;
                    }
                    break;
            }
            return rv;
        }

        public new DialogResult ShowDialog()
        {
            return (ShowDialog(null));
        }

        public new DialogResult ShowDialog(IWin32Window owner)
        {
            // A modal form is marked visible up front, since it never goes through Show and its
            // state machine.
            m_currState = FormStates.visible;
            if (owner != null)
            {
                return (base.ShowDialog(owner));
            }
            else
            {
                return (base.ShowDialog());
            }

        }
        public void Minimize()
        {
            // The event fires before the state change, so handlers still see the window's old
            // state.
            if (m_isMasterForm && MainFormMinimizeClicked != null)
            {
                MainFormMinimizeClicked(this, EventArgs.Empty);
            }
            WindowState = FormWindowState.Minimized;
        }

        public void Maximize()
        {
            // Maximizing only works for resizable forms, both from the caption button and from a
            // title-bar double-click or a system command.
            if (m_resizable == true)
            {
                if (m_isMasterForm && MainFormMaximizeClicked != null)
                {
                    MainFormMaximizeClicked(this, EventArgs.Empty);
                }
                // Limits the maximized size to the working area of this form's screen, so the
                // borderless window does not cover the taskbar.
                MaximizedBounds = Screen.GetWorkingArea(this);
                WindowState = FormWindowState.Maximized;
                if (m_frmMan != null) { 
                    m_frmMan.RefreshStuckForms();
                }
            }
        }

        public void Restore()
        {
            // Restore only changes the window state from Maximized or Minimized, but the stuck
            // groups are refreshed in every case.
            if (WindowState == FormWindowState.Maximized || WindowState == FormWindowState.Minimized)
            {
                if (m_isMasterForm && MainFormRestoreClicked != null)
                {
                    MainFormRestoreClicked(this, EventArgs.Empty);
                }
                WindowState = FormWindowState.Normal;
            }
            if (m_frmMan != null)
            {
                m_frmMan.RefreshStuckForms();
            }
        }

        /// <summary>
        /// Closing works by priority: AlwaysClose closes; a stuck master only raises
        /// MainFormCloseClicked; an auto-hide form hides; DoNotClose simulates a close; anything
        /// else closes for real.
        /// </summary>
        public void CloseForm()
        {
            // handle close button clicked
            if (m_alwaysClose == true)
            {
                // close
                Close();
            }
            else if ((m_isMasterForm == true) && (this.IsStuckToOther == true))
            {
                // The stuck master does not hide or close itself; whoever handles the event
                // decides what happens to the group.
                if (MainFormCloseClicked != null)
                {
                    MainFormCloseClicked(this, EventArgs.Empty);
                }
            }
            // hide form
            else if (m_isAutoHide == true)
            {
                // close
                Hide();
            }
            // hide form
            else if (this.m_doNotClose == true)
            {
                // The window is only hidden, but recorded as closed, so it leaves its stuck group.
                this.SimulateClose();
            }
            else //Close
            {
                this.Close();
            }

            // A non-master that ended up disposed or hidden raises FormClosedByUser; masters never
            // raise it here.
            if ((this.IsDisposed == true) || (this.Visible == false))
            {
                if (m_isMasterForm == false)
                {
                    FormClosedByUser();
                }
            }
        }

        public void BringFormToFront(bool focus)
        {
            if (focus == true)
            {
                Activate();
            }
            else if (TopMost == false)
            {
                // Making the window topmost and then at once not topmost raises it to the top of
                // the z-order without activating it; a topmost form is skipped because the second
                // call would clear its topmost state.
                User32.SetWindowPos(this.Handle, (int)Win32Flags.HWND_TOPMOST, 0, 0, 0, 0, (int)(Win32Flags.SWP_NOSIZE | Win32Flags.SWP_NOMOVE | Win32Flags.SWP_NOACTIVATE));
                User32.SetWindowPos(this.Handle, (int)Win32Flags.HWND_NOTOPMOST, 0, 0, 0, 0, (int)(Win32Flags.SWP_NOSIZE | Win32Flags.SWP_NOMOVE | Win32Flags.SWP_NOACTIVATE));
            }
        }

        public Panel getStatus()
        {
            // Callers put their own status controls into this panel; its position and size are
            // reset on every size change.
            return (m_StatusPanel);
        }

        #region Borders code

        private void PrepareRegions()
        {
            // With an alpha level of 0 and reverse set, only fully transparent corner pixels
            // become part of the regions.
            int alpha = 0;
            // The regions are static, so only the first form built pays for the per-pixel scan.
            if (m_topLeft == null)
            {
                m_topLeft = BitmapToRegion(bmpCornerTopLeft, alpha, true);
                m_topRight = BitmapToRegion(bmpCornerTopRight, alpha, true);
                m_bottomLeft = BitmapToRegion(bmpCornerBottomLeft, alpha, true);
                m_bottomRight = BitmapToRegion(bmpCornerBottomRight, alpha, true);
                m_topLeftSize = new Size(bmpCornerTopLeft.Width, bmpCornerTopLeft.Height);
                m_topRightSize = new Size(bmpCornerTopRight.Width, bmpCornerTopRight.Height);
                m_bottomLeftSize = new Size(bmpCornerBottomLeft.Width, bmpCornerBottomLeft.Height);
                m_bottomRightSize = new Size(bmpCornerBottomRight.Width, bmpCornerBottomRight.Height);
                m_leftShadowWidth = bmpSideLeft.Width;
                m_rightShadowWidth = bmpSideRight.Width;
            }
        }

        /// <summary> recalculate the transparency region of the form
        /// whenever its size changes, always using the initial onfigured regions as 
        /// the basis and then stretching the 8 constituent parts of the region.

        ///  THIS IS THE METHOD YOU NEED TO CALL WHENEVER THE FORM RESIZES, IF YOU WANT A 
        ///  DIFFERENT SIZED EDGING. 
        /// </summary>
        private void RecalculateRegion()
        {
            // Example: a 300x200 client with a 24-pixel-high top-left bitmap and a 26-pixel-high
            // bottom-left bitmap gives a top band (0,0,300,24), a bottom band (0,174,300,26) and a
            // main band (0,24,300,150).
            Rectangle clientRectangle = this.ClientRectangle;

            this.m_rectTop = new Rectangle(0, 0, clientRectangle.Width, m_topLeftSize.Height);
            this.m_rectBottom = new Rectangle(0, clientRectangle.Height - m_bottomLeftSize.Height, clientRectangle.Width, m_bottomLeftSize.Height);
            this.m_rectMain = new Rectangle(0, m_topLeftSize.Height, clientRectangle.Width, clientRectangle.Height - m_topLeftSize.Height - m_bottomLeftSize.Height);

            // The window starts as the full client rectangle, and the transparent corner pixels
            // are cut away so the corners take the shape of the bitmaps.
            Region mainRegion = new Region(clientRectangle);

            mainRegion.Exclude(m_topLeft);
            // The shared template is cloned before being moved, so the static region keeps its
            // origin for the next call and other forms; the top-left one needs no move.
            using (Region region = m_topRight.Clone())
            {
                region.Translate((clientRectangle.Width - m_topRightSize.Width), 0);
                mainRegion.Exclude(region);
            }
            using (Region region3 = m_bottomLeft.Clone())
            {
                region3.Translate(0, clientRectangle.Height - m_bottomLeftSize.Height);
                mainRegion.Exclude(region3);
            }
            using (Region region4 = m_bottomRight.Clone())
            {
                region4.Translate(clientRectangle.Width - m_bottomRightSize.Width, clientRectangle.Height - m_bottomRightSize.Height);
                mainRegion.Exclude(region4);
            }
            // Assigning the region clips the window on screen, and Invalidate repaints the bands
            // at their new positions.
            this.Region = mainRegion;
            this.Invalidate();
        }

        /// <summary>
        /// Left empty because OnPaint clears and draws the whole window itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = this.ClientRectangle;

            // Top and bottom edge bitmaps are stretched across the width left between the corner
            // bitmaps.
            Rectangle sizeBorderTop = new Rectangle(m_topLeftSize.Width, 0, r.Width - m_topLeftSize.Width - m_topRightSize.Width, m_topLeftSize.Height);
            Rectangle sizeBorderBottom = new Rectangle(m_bottomLeftSize.Width, this.m_rectMain.Bottom, r.Width - m_bottomLeftSize.Width - m_bottomRightSize.Width, m_bottomLeftSize.Height);

            Graphics g = e.Graphics;

            // A failing Clear is ignored, so the frame is still drawn on top.
            try
            {
                g.Clear(this.BackColor);
            }
            catch
            {
            }

            // Nearest-neighbour sampling with a half-pixel offset makes stretched edge strips
            // repeat their pixels instead of blending them.
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;

            #region Borders

            g.DrawImage((this.m_active ? bmpSideTop : bmpSideTopIn), sizeBorderTop);
            g.DrawImage((this.m_active ? bmpSideBottom : bmpSideBottomIn), sizeBorderBottom);
            g.DrawImageUnscaled((this.m_active ? bmpCornerTopLeft : bmpCornerTopLeftIn), 0, 0);
            g.DrawImageUnscaled((this.m_active ? bmpCornerTopRight : bmpCornerTopRightIn), r.Width - m_topRightSize.Width, 0);
            g.DrawImageUnscaled((this.m_active ? bmpCornerBottomLeft : bmpCornerBottomLeftIn), 0, this.m_rectBottom.Top);
            g.DrawImageUnscaled((this.m_active ? bmpCornerBottomRight : bmpCornerBottomRightIn), r.Width - m_bottomRightSize.Width, this.m_rectMain.Bottom);
            g.DrawImage((this.m_active ? bmpSideLeft : bmpSideLeftIn), new Rectangle(0, this.m_rectTop.Height, m_leftShadowWidth, this.m_rectMain.Height));
            g.DrawImage((this.m_active ? bmpSideRight : bmpSideRightIn), new Rectangle(r.Width - m_rightShadowWidth, this.m_rectTop.Height, m_rightShadowWidth, this.m_rectMain.Height));

            // A BackgroundImage is stretched over the main band between the two side shadows.
            if (BackgroundImage != null)
            {
                g.DrawImage(BackgroundImage, new Rectangle(bmpSideLeft.Width, m_rectMain.Top, m_rectMain.Width - m_leftShadowWidth - m_rightShadowWidth, m_rectMain.Height));

            }

            #endregion Borders

            // Buttons are drawn before the title, because DrawTitle places the text using the
            // button rectangles this call sets.
            DrawSystemButtons(g);
            if (m_showLogoInTitle)
            {
                DrawLogo(g);
            }
            else
            {
                DrawTitle(g);
            }

            // Hot zones are sized here from ResTime. Example: width 300 gives a top strip from x
            // 10 to 290, 3 pixels tall, and 10x10 corner squares.
            int cornerSize = ResTime;
            int borderSize = 3;
            m_rectResizeTopLeft = new Rectangle(0, 0, cornerSize, cornerSize);
            m_rectResizeTop = new Rectangle(cornerSize, 0, r.Width - cornerSize - cornerSize, borderSize);
            m_rectResizeTopRight = new Rectangle(r.Width - cornerSize, 0, cornerSize, cornerSize);
            m_rectResizeLeft = new Rectangle(0, cornerSize, borderSize, r.Height - cornerSize - cornerSize);
            m_rectResizeRight = new Rectangle(r.Width - borderSize, cornerSize, borderSize, r.Height - cornerSize - cornerSize);
            m_rectResizeBottomLeft = new Rectangle(0, r.Height - cornerSize, cornerSize, cornerSize);
            m_rectResizeBottom = new Rectangle(cornerSize, r.Height - borderSize, r.Width - cornerSize - cornerSize, borderSize);
            m_rectResizeBottomRight = new Rectangle(r.Width - cornerSize, r.Height - cornerSize, cornerSize, cornerSize);
        }
        #endregion

        protected void DrawLogo(Graphics g)
        {
            // The logo is centred in the title band; an inactive form draws a disabled version of
            // it on the inactive title colour.
            Rectangle logoDestRect = new Rectangle(m_rectTop.Width / 2 - bmpLogoWelralin.Width / 2,
                m_rectTop.Height / 2 - bmpLogoWelralin.Height / 2, bmpLogoWelralin.Width, bmpLogoWelralin.Height);
            if (m_active == true)
            {
                g.DrawImage(bmpLogoWelralin, logoDestRect);
            }
            else
            {
                ControlPaint.DrawImageDisabled(g, bmpLogoWelralin, logoDestRect.X, logoDestRect.Y, ASDesign.ColorBackWindowTitleDis);
            }
        }

        protected void DrawTitle(Graphics g)
        {
            // The title fills the space between the menu button and the right-hand buttons.
            // Example: close at x 271, max and min 20 wide each, no menu (Empty.Right is 0): x =
            // 2, width = 271 - 20 - 20 - 0 - 4 = 227.
            Rectangle rectTitle = new Rectangle(m_rectMenuBtn.Right + 2, 0, m_rectCloseBtn.Left - m_rectMaxBtn.Width - m_rectMinBtn.Width - m_rectMenuBtn.Right - 4, m_rectTop.Height);
            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            // title
            if (m_active == true)
            {
                g.DrawString(Text, ASDesign.FontWindowTitle, new SolidBrush(ASDesign.ColorTextWindowTitle),
                    rectTitle, sf);
            }
            else
            {
                ControlPaint.DrawStringDisabled(g, Text, ASDesign.FontWindowTitle, ASDesign.ColorBackWindowTitleDis,
                    rectTitle, sf);
            }

        }

        protected void DrawSystemButtons(Graphics g)
        {
            // Right-hand buttons are placed from the right edge leftward, each 2 pixels left of
            // the previous one; the menu button and pin are placed from x = 12 rightward.
            int rightOffset = 29;
            int leftOffset = 12;
            Bitmap bmpBtn = null;

            // close button
            if (m_mouseOverCloseBtn)
            {
                if (m_btnCloseClicked)
                {
                    bmpBtn = bmpBtnClosePushed;
                }
                else
                {
                    bmpBtn = bmpBtnCloseHover;
                }
            }
            else
            {
                bmpBtn = bmpBtnClose;
            }

            // Example: width 300 and a 20-pixel close bitmap put close at x 271 and raise
            // rightOffset to 51, so max goes at 249 and min at 227.
            m_rectCloseBtn = new Rectangle(m_rectTop.Width - rightOffset, m_rectTop.Top + 3, bmpBtn.Width, bmpBtn.Height);
            g.DrawImageUnscaled(bmpBtn, m_rectCloseBtn.Location);
            rightOffset += m_rectCloseBtn.Width + 2;

            // max/restore button
            if ((MaximizeBox == true) && (m_isStuckToOther == false))
            {
                // The max button is drawn only when MaximizeBox is on and the form is not stuck;
                // it shows the restore bitmap while maximized.
                if (m_mouseOverMaxBtn)
                {
                    if (this.WindowState == FormWindowState.Maximized)
                    {
                        if (m_btnMaxClicked)
                        {
                            bmpBtn = bmpBtnRestorePushed;
                        }
                        else
                        {
                            bmpBtn = bmpBtnRestoreHover;
                        }
                    }
                    else
                    {
                        if (m_btnMaxClicked)
                        {
                            bmpBtn = bmpBtnMaximizePushed;
                        }
                        else
                        {
                            bmpBtn = bmpBtnMaximizeHover;
                        }
                    }
                }
                else
                {
                    if (this.WindowState == FormWindowState.Maximized)
                    {
                        bmpBtn = bmpBtnRestore;
                    }
                    else
                    {
                        bmpBtn = bmpBtnMaximize;
                    }
                }
                m_rectMaxBtn = new Rectangle(m_rectTop.Width - rightOffset, m_rectTop.Top + 3, bmpBtn.Width, bmpBtn.Height);
                g.DrawImageUnscaled(bmpBtn, m_rectMaxBtn.Location);
                rightOffset += m_rectMaxBtn.Width + 2;
            }
            else
            {
                m_rectMaxBtn = Rectangle.Empty;
            }

            // min button
            if (MinimizeBox == true)
            {
                // A stuck non-master has no minimize button, because minimizing belongs to the
                // master.
                if ((m_isStuckToOther == false) || (m_isMasterForm == true))
                {
                    if (m_mouseOverMinBtn)
                    {
                        if (m_btnMinClicked)
                        {
                            bmpBtn = bmpBtnMinimizePushed;
                        }
                        else
                        {
                            bmpBtn = bmpBtnMinimizeHover;
                        }
                    }
                    else
                    {
                        bmpBtn = bmpBtnMinimize;
                    }
                    m_rectMinBtn = new Rectangle(m_rectTop.Width - rightOffset, m_rectTop.Top + 3, bmpBtn.Width, bmpBtn.Height);
                    g.DrawImageUnscaled(bmpBtn, m_rectMinBtn.Location);
                    rightOffset += m_rectMinBtn.Width + 2;
                }
                else
                {
                    m_rectMinBtn = Rectangle.Empty;
                }
            }
            else
            {
                m_rectMinBtn = Rectangle.Empty;
            }

            // menu button
            if (this.m_titleBarMenu != null)
            {
                if (this.m_mouseOverMenuBtn)
                {
                    if (this.m_btnMenuClicked)
                    {
                        bmpBtn = bmpBtnMenuPushed;
                    }
                    else
                    {
                        bmpBtn = bmpBtnMenuHover;
                    }
                }
                else
                {
                    bmpBtn = bmpBtnMenu;
                }
                // The menu button takes the close button's size and centres its own bitmap in it,
                // so its rectangle depends on the close button drawn first.
                m_rectMenuBtn = new Rectangle(leftOffset, m_rectTop.Top + 3, m_rectCloseBtn.Width, m_rectCloseBtn.Height);
                g.DrawImageUnscaled(bmpBtn, m_rectMenuBtn.Left + (m_rectMenuBtn.Width - bmpBtn.Width) / 2, m_rectMenuBtn.Top + (m_rectMenuBtn.Height - bmpBtn.Height) / 2);
                leftOffset += m_rectMenuBtn.Width + 2;
            }
            else
            {
                m_rectMenuBtn = Rectangle.Empty;
            }

            // doNotAutohide Pin
            if (m_doNotAutoHide)
            {
                bmpBtn = bmpPin;

                // The pin sits right of the menu button and is only drawn; it is never hit-tested.
                m_rectPin = new Rectangle(leftOffset, m_rectTop.Top + 3, m_rectCloseBtn.Width, m_rectCloseBtn.Height);
                g.DrawImageUnscaled(bmpBtn, m_rectPin.Left + (m_rectPin.Width - bmpBtn.Width) / 2, m_rectPin.Top + (m_rectPin.Height - bmpBtn.Height) / 2);
                leftOffset += bmpBtn.Width + 2;
            }
            else
            {
                m_rectPin = Rectangle.Empty;
            }
            m_rectPushPinBtn = Rectangle.Empty;
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The base handler runs first, so MouseDown subscribers see the press even when a
            // button or drag takes it.
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                // check if we need to resize
                if (m_resizable == true)
                {
                    // Each offset keeps the distance between the dragged edge and the cursor.
                    // Example: Left 100 and cursor X 103 give -3; a later cursor at 80 sets X to
                    // 77 and width to Right - 77.
                    if (m_mouseOverResTL)
                    {
                        m_resizing = ResizeDir.UpLeft;
                        m_resizeOffset = new Point(Left - Cursor.Position.X, Top - Cursor.Position.Y);
                    }
                    else if (m_mouseOverResT)
                    {
                        m_resizing = ResizeDir.Up;
                        m_resizeOffset = new Point(0, Top - Cursor.Position.Y);
                    }
                    else if (m_mouseOverResTR)
                    {
                        m_resizing = ResizeDir.UpRight;
                        m_resizeOffset = new Point(Right - Cursor.Position.X, Top - Cursor.Position.Y);
                    }
                    else if (m_mouseOverResL)
                    {
                        m_resizing = ResizeDir.Left;
                        m_resizeOffset = new Point(Left - Cursor.Position.X, 0);
                    }
                    else if (m_mouseOverResR)
                    {
                        m_resizing = ResizeDir.Right;
                        m_resizeOffset = new Point(Right - Cursor.Position.X, 0);
                    }
                    else if (m_mouseOverResBL)
                    {
                        m_resizing = ResizeDir.DownLeft;
                        m_resizeOffset = new Point(Left - Cursor.Position.X, Bottom - Cursor.Position.Y);
                    }
                    else if (m_mouseOverResB)
                    {
                        m_resizing = ResizeDir.Down;
                        m_resizeOffset = new Point(0, Bottom - Cursor.Position.Y);
                    }
                    else if (m_mouseOverResBR)
                    {
                        m_resizing = ResizeDir.DownRight;
                        m_resizeOffset = new Point(Right - Cursor.Position.X, Bottom - Cursor.Position.Y);
                    }
                    // The region timer starts with the resize, so corners are reshaped while
                    // dragging and not just at release.
                    if (m_resizing != ResizeDir.None)
                    {
                        this.m_resizeTimer.Interval = ResTime;
                        this.m_resizeTimer.Start();
                    }
                }

                // check if we are on a control
                if (m_resizing == ResizeDir.None)
                {
                    // A press over a button only shows the pressed bitmap; the action waits for
                    // release in OnMouseUp.
                    if (m_mouseOverCloseBtn)
                    {
                        m_btnCloseClicked = true;
                        Invalidate(m_rectCloseBtn);
                        return;
                    }
                    else if (m_mouseOverMaxBtn)
                    {
                        m_btnMaxClicked = true;
                        Invalidate(m_rectMaxBtn);
                        return;
                    }
                    else if (m_mouseOverMinBtn)
                    {
                        m_btnMinClicked = true;
                        Invalidate(m_rectMinBtn);
                        return;
                    }
                    else if (m_mouseOverMenuBtn)
                    {
                        m_btnMenuClicked = true;
                        Invalidate(m_rectMenuBtn);
                        return;
                    }
                    // titlebar drag & drop
                    else if (m_rectTop.Contains(e.Location))
                    {
                        // A master refreshes its stuck group before a drag, so the forms carried
                        // along match the current adjacency.
                        if (m_frmMan != null && IsMasterForm)
                        {
                            this.m_frmMan.RefreshStuckForms();
                        }
                        m_moving = true;
                        m_moved = false;
                        // Example: a grab at client (50,8) stores (-50,-8); a cursor at screen
                        // (450,208) then puts the window at (400,200).
                        m_moveOffset = new Point(-e.X, -e.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a mouse event given in screen coordinates from outside the form, as if the form
        /// had received it: it sets hover, hit-tests, and on a left press starts a press, drag or
        /// resize and activates the window.
        /// </summary>
        public void OnMouseEventExternal(MouseEventArgs e)
        {
            if (!m_mouseOverForm)
            {
                m_mouseOverForm = true;
            }

            if (!m_moving && m_resizing == ResizeDir.None)
            {
                // The event position is turned into client coordinates before hit-testing, so the
                // caller must pass screen coordinates.
                Point p = this.PointToClient(e.Location);
                CheckMouseOver(p);

                if (e.Button == MouseButtons.Left)
                {
                    OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
                    Activate();

                    if (m_resizing != ResizeDir.None)
                    {
                        // Capturing the mouse makes the following moves and the release reach this
                        // form even though the press did not begin in it.
                        Capture = true;
                    }
                }
            }
        }


        protected override void OnMouseMove(MouseEventArgs e)
        {
            // check mouse over controls
            if (e.Button == MouseButtons.None)
            {
                // Hover tracking runs only with no button down, so hover flags stay frozen during
                // a press, drag or resize.
                CheckMouseOver(e.Location);

                Point pos = Cursor.Position;
                // The cursor can be over a child control and still inside the form, so leaving is
                // judged from the window bounds, not from which control got the event.
                if (!Bounds.Contains(pos))
                {
                    ResetMouseFlags();
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // form is being resized
                if (m_resizing != ResizeDir.None)
                {
                    // Starts from the current bounds and moves only the edges named by the resize
                    // direction.
                    m_rectForm = this.Bounds;
                    Point mousePos = Cursor.Position;
                    mousePos.Offset(m_resizeOffset);
                    Direction direction = Direction.none;

                    switch (m_resizing)
                    {
                        // Example DownLeft: bounds (100,100,300,200), adjusted cursor (80,350)
                        // gives height 350 - 100 = 250, width 400 - 80 = 320 and X = 80.
                        case ResizeDir.DownLeft:
                            m_rectForm.Height = mousePos.Y - m_rectForm.Y;
                            m_rectForm.Width = m_rectForm.Right - mousePos.X;
                            m_rectForm.X = mousePos.X;
                            direction = Direction.down | Direction.left;
                            break;
                        case ResizeDir.DownRight:
                            m_rectForm.Height = mousePos.Y - m_rectForm.Y;
                            m_rectForm.Width = mousePos.X - m_rectForm.X;
                            direction = Direction.down | Direction.right;
                            break;
                        case ResizeDir.Down:
                            m_rectForm.Height = mousePos.Y - m_rectForm.Y;
                            direction = Direction.down;
                            break;
                        case ResizeDir.Right:
                            m_rectForm.Width = mousePos.X - m_rectForm.X;
                            direction = Direction.right;
                            break;
                        case ResizeDir.UpLeft:
                            m_rectForm.Height = m_rectForm.Bottom - mousePos.Y;
                            m_rectForm.Y = mousePos.Y;
                            m_rectForm.Width = m_rectForm.Right - mousePos.X;
                            m_rectForm.X = mousePos.X;
                            direction = Direction.up | Direction.left;
                            break;
                        case ResizeDir.UpRight:
                            m_rectForm.Height = m_rectForm.Bottom - mousePos.Y;
                            m_rectForm.Y = mousePos.Y;
                            m_rectForm.Width = mousePos.X - m_rectForm.X;
                            direction = Direction.up | Direction.right;
                            break;
                        case ResizeDir.Up:
                            m_rectForm.Height = m_rectForm.Bottom - mousePos.Y;
                            m_rectForm.Y = mousePos.Y;
                            direction = Direction.up;
                            break;
                        case ResizeDir.Left:
                            m_rectForm.Width = m_rectForm.Right - mousePos.X;
                            m_rectForm.X = mousePos.X;
                            direction = Direction.left;
                            break;
                    }

                    // Snapping during a resize only moves the edges being dragged, toward the
                    // screen working area and other visible stuck forms.
                    if (m_stickOnResize && m_frmMan != null)
                    {
                        bool stickingHorizontally = false;
                        bool stickingVertically = false;

                        // stick to screen if needed
                        if (m_stickToScreen)
                        {
                            // The working area comes from the screen under the cursor, so snapping
                            // follows the cursor across monitors.
                            Rectangle screenArea = Screen.GetWorkingArea(mousePos);
                            ResizeStick(screenArea, direction, ref stickingHorizontally, ref stickingVertically);
                        }

                        if (m_stickToOther)
                        {
                            bool stickingHorizontally2 = false;
                            bool stickingVertically2 = false;

                            foreach (ASuiteForm form in m_frmMan.StuckForms)
                            {
                                if (form.Visible && form != this)
                                {
                                    ResizeStick(form.Bounds, direction, ref stickingHorizontally2,
                                        ref stickingVertically2);
                                }
                            }
                        }
                    }

                    // The minimum size is applied after snapping, so a snap can never shrink the
                    // window below MinimumSize.
                    if (m_rectForm.Height < MinimumSize.Height)
                    {
                        m_rectForm.Height = MinimumSize.Height;
                    }
                    if (m_rectForm.Width < MinimumSize.Width)
                    {
                        m_rectForm.Width = MinimumSize.Width;
                    }
                    // Setting Bounds raises OnSizeChanged, which moves the status panel and
                    // restarts the region timer.
                    Bounds = m_rectForm;
                }
                else if (m_moving)
                {
                    // form is being moved
                    Point oldPosition = Location;

                    // calculate new position
                    Point newPosition = Control.MousePosition;
                    // New position is the screen cursor plus the stored grab offset; moveX and
                    // moveY are the wanted shift from the current location.
                    newPosition.Offset(m_moveOffset.X, m_moveOffset.Y);

                    // calculate movement
                    int moveX = newPosition.X - oldPosition.X;
                    // CheckStickMove then rewrites moveX and moveY into the snapped shift and
                    // leaves the target bounds in m_rectForm, even when there is no manager.
                    int moveY = newPosition.Y - oldPosition.Y;

                    // check if stickiness affects movement
                    CheckStickMove(ref moveX, ref moveY, false);

                    // check stickiness of all other windows
                    if (m_isMasterForm && m_frmMan != null)
                    {
                        // A master also checks each stuck form at its shifted position; when one
                        // snaps, the master's target is rebuilt from the corrected shift, so the
                        // whole group lands snapped.
                        foreach (ASuiteForm form in m_frmMan.StuckForms)
                        {
                            if (form != this && form.CheckStickMove(ref moveX, ref moveY, true))
                            {
                                m_rectForm.X = oldPosition.X + moveX;
                                m_rectForm.Y = oldPosition.Y + moveY;
                            }
                        }
                    }
                    // m_moving is set, so the Location setter does not clamp to the working area
                    // during a drag.
                    Location = m_rectForm.Location;

                    // m_moved tells a drag from a plain click on the title, so OnMouseUp fires
                    // FormPositionChanged only after a real move.
                    if (Location != oldPosition)
                    {
                        m_moved = true;
                    }

                    // master form is moving, move other forms that are not already moving
                    if (m_isMasterForm && m_moved && m_frmMan != null)
                    {
                        // Stuck forms move by the same shift; m_moving is set around each
                        // assignment so their Location setter skips clamping too.
                        foreach (ASuiteForm form in m_frmMan.StuckForms)
                        {
                            if (form != this)
                            {
                                Point formLocation = new Point(form.Location.X + moveX, form.Location.Y + moveY);

                                form.m_moving = true;
                                form.Location = formLocation;
                                form.m_moving = false;
                            }
                        }
                    }
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // MouseLeave also fires when the cursor enters a child control, so flags are reset
            // only when the cursor is really outside the window and no resize is running.
            Point pos = Cursor.Position;
            if (!Bounds.Contains(pos))
            {
                if (!Resizing)
                {
                    ResetMouseFlags();
                }
            }
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Attached to every child control: leaving a child onto the form's edge or outside it ends
        /// hover the same way OnMouseLeave does.
        /// </summary>
        protected void OnMouseLeavingControl(Object sender, EventArgs e)
        {
            Point pos = Cursor.Position;
            if (!Bounds.Contains(pos))
            {
                if (!Resizing)
                {
                    ResetMouseFlags();
                }
            }
        }
        private void CheckMouseOver(Point p)
        {
            bool overCtrl = false;

            // close button
            overCtrl = m_rectCloseBtn.Contains(p);
            // Each button is repainted only when its hover state changes, which keeps mouse-move
            // traffic cheap.
            if (overCtrl != m_mouseOverCloseBtn)
            {
                m_mouseOverCloseBtn = overCtrl;
                Invalidate(m_rectCloseBtn);
            }

            // max button
            overCtrl = m_rectMaxBtn.Contains(p);
            if (overCtrl != m_mouseOverMaxBtn)
            {
                m_mouseOverMaxBtn = overCtrl;
                Invalidate(m_rectMaxBtn);
            }

            // min button
            overCtrl = m_rectMinBtn.Contains(p);
            if (overCtrl != m_mouseOverMinBtn)
            {
                m_mouseOverMinBtn = overCtrl;
                Invalidate(m_rectMinBtn);
            }

            // menu button
            overCtrl = m_rectMenuBtn.Contains(p);
            if (overCtrl != m_mouseOverMenuBtn)
            {
                m_mouseOverMenuBtn = overCtrl;
                Invalidate(m_rectMenuBtn);
            }

            // update resize pointers
            if (m_resizable)
            {
                // With Resizable off these flags are not updated, so OnMouseDown never starts a
                // resize.
                m_mouseOverResTL = m_rectResizeTopLeft.Contains(p);
                m_mouseOverResT = m_rectResizeTop.Contains(p);
                m_mouseOverResTR = m_rectResizeTopRight.Contains(p);
                m_mouseOverResL = m_rectResizeLeft.Contains(p);
                m_mouseOverResR = m_rectResizeRight.Contains(p);
                m_mouseOverResBL = m_rectResizeBottomLeft.Contains(p);
                m_mouseOverResB = m_rectResizeBottom.Contains(p);
                m_mouseOverResBR = m_rectResizeBottomRight.Contains(p);

                // The cursor shape is chosen in priority order: left/right strips, then the two
                // diagonal pairs, then top/bottom.
                if (m_mouseOverResL || m_mouseOverResR)
                {
                    Cursor = Cursors.SizeWE;
                }
                else if (m_mouseOverResTL || m_mouseOverResBR)
                {
                    Cursor = Cursors.SizeNWSE;
                }
                else if (m_mouseOverResTR || m_mouseOverResBL)
                {
                    Cursor = Cursors.SizeNESW;
                }
                else if (m_mouseOverResT || m_mouseOverResB)
                {
                    Cursor = Cursors.SizeNS;
                }
                else
                {
                    Cursor = Cursors.Default;
                }
            }
        }
        /// <summary> Called by AFormManager when function IsCursorOverForms Is called
        /// AFormManager.IsCursorOverForms is useful when a form is not focused and 
        /// user want to manage resizing (or actions in general) into titlebar 
        /// </summary>
        internal void ResetMouseFlags()
        {
            m_mouseOverForm = false;
            // A mouse leaving after a completed show restarts the countdown from the full
            // TimeToStay. Example: TimeToStay 10000 hides the form 10 s after the cursor leaves.
            if (m_restartVisTimer)
            {
                m_timer.Stop();
                m_timer.Interval = m_timeToStay;
                if (m_timerEnabled)
                {
                    m_timer.Start();
                }
                else
                {
                    m_timerShouldBeStarted = true;
                }
            }

            // Pressed flags are cleared together with hover, so pressing a button, leaving, and
            // releasing does nothing.
            if (m_mouseOverCloseBtn)
            {
                m_mouseOverCloseBtn = false;
                m_btnCloseClicked = false;
                Invalidate(m_rectCloseBtn);
            }
            if (m_mouseOverMaxBtn)
            {
                m_mouseOverMaxBtn = false;
                m_btnMaxClicked = false;
                Invalidate(m_rectMaxBtn);
            }
            if (m_mouseOverMinBtn)
            {
                m_mouseOverMinBtn = false;
                m_btnMinClicked = false;
                Invalidate(m_rectMinBtn);
            }
            if (m_mouseOverMenuBtn)
            {
                m_mouseOverMenuBtn = false;
                m_btnMenuClicked = false;
                Invalidate(m_rectMenuBtn);
            }

            if (m_resizable)
            {
                m_mouseOverResTL = false;
                m_mouseOverResT = false;
                m_mouseOverResTR = false;
                m_mouseOverResL = false;
                m_mouseOverResR = false;
                m_mouseOverResBL = false;
                m_mouseOverResB = false;
                m_mouseOverResBR = false;
            }
            // Releasing capture here ends a capture taken in OnMouseEventExternal.
            if (Capture == true)
            {
                Capture = false;
            }
            if (Cursor != Cursors.Default)
            {
                Cursor = Cursors.Default;
            }

        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                // End of a resize: the timer stops, the region is rebuilt once more at the final
                // size, and the FormSizeChanged hook runs.
                if (m_resizing != ResizeDir.None)
                {
                    Capture = false;
                    m_resizing = ResizeDir.None;
                    Cursor = Cursors.Default;

                    if (m_frmMan != null)
                    {
                        m_frmMan.RefreshStuckForms();
                    }

                    m_resizeTimer.Stop();
                    RecalculateRegion();
                    FormSizeChanged();
                }
                else if (m_moving)
                {
                    // End of a drag: the group is refreshed and every moved form, the master and
                    // its stuck forms, gets FormPositionChanged.
                    m_moving = false;

                    if (m_moved)
                    {
                        if (m_frmMan != null)
                        {
                            m_frmMan.RefreshStuckForms();
                        }
                        FormPositionChanged();

                        if (m_isMasterForm && m_frmMan != null)
                        {
                            // The manager's list is locked and copied so it cannot change while
                            // the hooks run.
                            lock (m_frmMan.StuckForms)
                            {
                                foreach (ASuiteForm form in m_frmMan.StuckForms.ToArray())
                                {
                                    if (form != this)
                                    {
                                        form.FormPositionChanged();
                                    }
                                }
                            }
                        }
                        m_moved = false;
                    }
                }
                else
                {
                    // handle close button clicked
                    if (m_mouseOverCloseBtn && m_btnCloseClicked)
                    {
                        // The action runs before the pressed flag is cleared; CloseForm may close
                        // or dispose the form, and the clear and Invalidate still run afterwards.
                        this.CloseForm();
                        m_btnCloseClicked = false;
                        Invalidate(m_rectCloseBtn);

                    }
                    // handle min button clicked
                    else if (m_mouseOverMinBtn && m_btnMinClicked)
                    {
                        Minimize();
                        m_btnMinClicked = false;
                        Invalidate(m_rectMinBtn);
                    }
                    // handle max button clicked
                    else if (m_mouseOverMaxBtn && m_btnMaxClicked)
                    {
                        // The max button toggles: Normal goes to Maximize, Maximized goes to
                        // Restore, and a minimized window does nothing.
                        if (WindowState == FormWindowState.Normal)
                        {
                            Maximize();
                        }
                        else if (WindowState == FormWindowState.Maximized)
                        {
                            Restore();
                        }
                        m_btnMaxClicked = false;
                        Invalidate(m_rectMaxBtn);
                    }
                    // handle menu button clicked
                    else if (m_mouseOverMenuBtn && m_btnMenuClicked)
                    {
                        if (m_titleBarMenu != null)
                        {
                            // The title menu opens just under the menu button's bottom-left
                            // corner.
                            m_titleBarMenu.Show(this, new Point(m_rectMenuBtn.Left, m_rectMenuBtn.Bottom));
                        }
                        m_btnMenuClicked = false;
                        Invalidate(m_rectMenuBtn);
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right click on the title bar outside the buttons is passed to the window as a
                // non-client right-button release, so default window handling takes it.
                if (m_rectTop.Contains(e.Location))
                {
                    if (!m_mouseOverCloseBtn && !m_mouseOverMaxBtn && !m_mouseOverMenuBtn && !m_mouseOverMinBtn)
                    {
                        Point hit = PointToScreen(new Point(e.X, e.Y));
                        // Screen coordinates are packed with Y in the high word and X in the low
                        // word. Example: hit (300,150) gives (150 << 16) | 300 = 9830700.
                        IntPtr lParam = (IntPtr)(((hit.Y) << 16) | ((hit.X) & 0xFFFF));

                        Message message = Message.Create(Handle, Win32Flags.WM_NCRBUTTONUP, IntPtr.Zero, lParam);
                        WndProc(ref message);
                    }
                }
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Only a resizable form maximizes on a title-bar double-click; Maximize does nothing
            // for others.
            if ((e.Button == MouseButtons.Left) && (m_resizable == true))
            {
                if (m_rectTop.Contains(e.Location))
                {
                    this.Maximize();
                }

            }
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Calculate if the form can stick together with other windows then ajust moveX and moveY parameters
        /// </summary>
        /// <param name="moveX">new X location wanted</param>
        /// <param name="moveY">new Y location wanted</param>
        /// <param name="dragged">tells if the form has already moved and is still moving because of stickyness with another</param>
        /// <returns>true if forms are sticking together</returns>
        public bool CheckStickMove(ref int moveX, ref int moveY, bool dragged)
        {
            // m_rectForm is reset to the current bounds and shifted by the wanted move before any
            // snapping, so this always leaves the target bounds in m_rectForm.
            m_rectForm.Location = this.Location;
            m_rectForm.Size = this.Size;
            Point oldForm = m_rectForm.Location;

            m_rectForm.X += moveX;
            m_rectForm.Y += moveY;

            if (m_frmMan == null)
            {
                return false;
            }

            if (m_stickOnMove)
            {
                bool stickingHorizontally = false;
                bool stickingVertically = false;

                //check stick to screen
                if (m_stickToScreen)
                {
                    // Screen snapping uses inside mode, so edges only line up with the working
                    // area's matching edges and the window stays inside it.
                    MoveStick(Screen.GetWorkingArea(Control.MousePosition), true, ref stickingHorizontally, ref stickingVertically);
                }

                // check sticketo other forms
                if (m_stickToOther)
                {
                    bool stickingHorizontally2 = false;
                    bool stickingVertically2 = false;

                    FormList forms = null;
                    // A master checks every sticky form, while other forms check only the stuck
                    // ones.
                    if (this == this.m_frmMan.MasterForm)
                    {
                        forms = this.m_frmMan.StickyForms;
                    }
                    else
                    {
                        forms = this.m_frmMan.StuckForms;
                    }

                    foreach (ASuiteForm form in forms)
                    {
                        bool formToCheck = form.Visible && form != this;

                        // A stuck form ignores other stuck forms, since they move along with it.
                        if (formToCheck && IsStuckToOther)
                        {
                            formToCheck = !form.IsStuckToOther;
                        }

                        if (formToCheck)
                        {
                            MoveStick(form.Bounds, false, ref stickingHorizontally2, ref stickingVertically2);
                            if (stickingHorizontally2)
                            {
                                stickingHorizontally = true;
                            }
                            if (stickingVertically2)
                            {
                                stickingVertically = true;
                            }
                        }
                    }
                }

                // The rewritten shift is the distance from the old position to the snapped one.
                // Example: old X 980, wanted moveX 32, snapped X 1000 gives moveX 20.
                if (stickingHorizontally | stickingVertically)
                {
                    moveX = m_rectForm.Location.X - oldForm.X;
                    moveY = m_rectForm.Location.Y - oldForm.Y;
                    return true;
                }
            }
            return false;
        }

        /// <summary> check if this form would stick to the area </summary>
        protected void MoveStick(Rectangle toRect, bool inside, ref bool stickingHoriz, ref bool stickingVert)
        {
            // sticking to "toRect"vertically
            if (m_rectForm.Bottom >= (toRect.Top - m_stickGap)
                && m_rectForm.Top <= (toRect.Bottom + m_stickGap))
            {
                // The block above requires vertical overlap within the gap. Outside mode also lets
                // this form sit against toRect's left or right side; in inside mode only matching
                // edges line up. Each rule sees the changes of the ones before it, so a later one
                // can override an earlier one.
                if (!inside)
                {
                    // sticking "left of this" to "right of toRect"
                    if (Math.Abs(m_rectForm.Left - toRect.Right) <= m_stickGap)
                    {
                        // Example with gap 20: this left at 1012 and toRect right at 1000 differ
                        // by 12, so X moves by -12 and the two forms touch.
                        m_rectForm.X += toRect.Right - m_rectForm.Left;
                        stickingHoriz = true;
                    }
                    // sticking "right of this" to "left of toRect"
                    if (Math.Abs(m_rectForm.Left + m_rectForm.Width - toRect.Left) <= m_stickGap)
                    {
                        m_rectForm.X += toRect.Left - m_rectForm.Width - m_rectForm.Left;
                        stickingHoriz = true;
                    }
                }
                // sticking "left of this" to "left of toRect"
                if (Math.Abs(m_rectForm.Left - toRect.Left) <= m_stickGap)
                {
                    // Same-edge alignment applies in both modes; this is the only horizontal snap
                    // against the screen.
                    m_rectForm.X += toRect.Left - m_rectForm.Left;
                    stickingHoriz = true;
                }
                // sticking "right of this" to "right of toRect"
                if (Math.Abs(m_rectForm.Left + m_rectForm.Width - toRect.Left - toRect.Width) <= m_stickGap)
                {
                    m_rectForm.X += toRect.Left + toRect.Width - m_rectForm.Width - m_rectForm.Left;
                    stickingHoriz = true;
                }

            }

            // sticking to "toRect" horizontally
            if (m_rectForm.Right >= (toRect.Left - m_stickGap)
                && m_rectForm.Left <= (toRect.Right + m_stickGap))
            {
                // Vertical snapping mirrors the horizontal case, once the horizontal ranges
                // overlap within the gap.
                if (!inside)
                {
                    // sticking "bottom of this" to "top of toRect"
                    if (Math.Abs(m_rectForm.Top - toRect.Bottom) <= m_stickGap)
                    {
                        m_rectForm.Y += toRect.Bottom - m_rectForm.Top;
                        stickingVert = true;
                    }
                    // sticking "top of this" to "bottom of toRect"
                    if (Math.Abs(m_rectForm.Top + m_rectForm.Height - toRect.Top) <= m_stickGap)
                    {
                        m_rectForm.Y += toRect.Top - m_rectForm.Height - m_rectForm.Top;
                        stickingVert = true;
                    }
                }
                // sticking top to toRect.top
                if (Math.Abs(m_rectForm.Top - toRect.Top) <= m_stickGap)
                {
                    m_rectForm.Y += toRect.Top - m_rectForm.Top;
                    stickingVert = true;
                }
                // sticking bottom to toRect.bottom
                if (Math.Abs(m_rectForm.Top + m_rectForm.Height - toRect.Top - toRect.Height) <= m_stickGap)
                {
                    m_rectForm.Y += toRect.Top + toRect.Height - m_rectForm.Height - m_rectForm.Top;
                    stickingVert = true;
                }
            }
        }

        /// <summary> check if this form edge would stick to the area </summary>
        private void ResizeStick(Rectangle toRect, Direction dir, ref bool stickingHoriz, ref bool stickingVert)
        {
            // right to toRect
            if (((dir & Direction.right) != 0)
                && m_rectForm.Bottom >= (toRect.Top - m_stickGap)
                && m_rectForm.Top <= (toRect.Bottom + m_stickGap))
            {
                // stick right to toRect.right
                if (Math.Abs(m_rectForm.Right - toRect.Right) <= m_stickGap)
                {
                    // Only the edges in dir move. Example: right edge at 985, target right edge at
                    // 1000, gap 20: the difference of 15 is within the gap, so width grows by 15.
                    m_rectForm.Width += toRect.Right - m_rectForm.Right;
                    stickingHoriz = true;
                }
                // stick right to toRect.left
                else if (Math.Abs(m_rectForm.Right - toRect.Left) <= m_stickGap)
                {
                    m_rectForm.Width += toRect.Left - m_rectForm.Right;
                    stickingHoriz = true;
                }
            }

            // left to toRect
            if (((dir & Direction.left) != 0)
                && m_rectForm.Bottom >= (toRect.Top - m_stickGap)
                && m_rectForm.Top <= (toRect.Bottom + m_stickGap))
            {
                // stick left to toRect.left
                if (Math.Abs(m_rectForm.Left - toRect.Left) <= m_stickGap)
                {
                    // Moving the left edge changes X and width in opposite directions, so the
                    // right edge stays put. Example: Left 8 against a screen Left of 0 grows width
                    // by 8 and sets X to 0.
                    m_rectForm.Width += m_rectForm.Left - toRect.Left;
                    m_rectForm.X -= m_rectForm.Left - toRect.Left;
                    stickingHoriz = true;
                }
                // stick left to toRect.right
                else if (Math.Abs(m_rectForm.Left - toRect.Right) <= m_stickGap)
                {
                    // The left edge snaps to toRect's right side, shrinking width by the same
                    // amount X grows, so the right edge stays where it was.
                    m_rectForm.Width -= toRect.Right - m_rectForm.Left;
                    m_rectForm.X += toRect.Right - m_rectForm.Left;
                    stickingHoriz = true;
                }
            }

            // down to toRect
            if (((dir & Direction.down) != 0)
                && m_rectForm.Right >= (toRect.Left - m_stickGap)
                && m_rectForm.Left <= (toRect.Right + m_stickGap))
            {
                // stick down to toRect.bottom
                if (Math.Abs(m_rectForm.Bottom - toRect.Bottom) <= m_stickGap)
                {
                    m_rectForm.Height += toRect.Bottom - m_rectForm.Bottom;
                    stickingVert = true;
                }
                // stick down to toRect.top
                else if (Math.Abs(m_rectForm.Bottom - toRect.Top) <= m_stickGap)
                {
                    m_rectForm.Height += toRect.Top - m_rectForm.Bottom;
                    stickingVert = true;
                }
            }

            // up to toRect
            if (((dir & Direction.up) != 0)
                && m_rectForm.Right >= (toRect.Left - m_stickGap)
                && m_rectForm.Left <= (toRect.Right + m_stickGap))
            {
                // stick up to toRect.top
                if (Math.Abs(m_rectForm.Top - toRect.Top) <= m_stickGap)
                {
                    // The top edge snaps upward by moving Y and changing height together, so the
                    // bottom edge stays put.
                    m_rectForm.Height += m_rectForm.Top - toRect.Top;
                    m_rectForm.Y -= m_rectForm.Top - toRect.Top;
                    stickingVert = true;
                }
                // stick up to toRect.bottom
                else if (Math.Abs(m_rectForm.Top - toRect.Bottom) <= m_stickGap)
                {
                    m_rectForm.Height -= toRect.Bottom - m_rectForm.Top;
                    m_rectForm.Y += toRect.Bottom - m_rectForm.Top;
                    stickingVert = true;
                }
            }
        }

        private void OnControlAdded(Object sender, ControlEventArgs e)
        {
            // we can't add another event handler on OnMouseOver so we mask it.
            SetMouseLeaveEventHandler(e.Control, new EventHandler(OnMouseLeavingControl));
            // Hooking the child's ControlAdded makes controls added deeper later get the leave
            // handler too.
            e.Control.ControlAdded += new ControlEventHandler(OnControlAdded);
        }

        private void SetMouseLeaveEventHandler(Control control, EventHandler mouseLeave)
        {
            // The handler is attached to the whole existing subtree, since children can already
            // hold their own controls when added.
            control.MouseLeave += mouseLeave;
            foreach (Control subControl in control.Controls)
            {
                SetMouseLeaveEventHandler(subControl, mouseLeave);
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Only the title and footer bands, and the status panel drawn over the footer, change
            // between active and inactive skins, so only they are repainted.
            m_active = true;
            Invalidate(m_rectTop);
            Invalidate(m_rectBottom);
            m_StatusPanel.Invalidate();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            m_active = false;
            Invalidate(m_rectTop);
            Invalidate(m_rectBottom);
            m_StatusPanel.Invalidate();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (m_frmMan != null)
            {
                // Deregistering on close keeps the manager from treating a closed form as part of
                // any group.
                m_frmMan.DeregisterForm(this);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Example: a 300x200 client puts the status panel at (20,180) with size 260x18.
            m_StatusPanel.Location = new Point(this.ClientRectangle.Left + 20, this.ClientRectangle.Bottom - 20);
            m_StatusPanel.Size = new Size(this.ClientRectangle.Width - 40, 18);

            // With no resize running the region is rebuilt at once; during a drag the rebuild
            // waits for the resize timer instead.
            if (m_resizing == ResizeDir.None)
            {
                RecalculateRegion();
            }
            else
            {
                // Restarting on each size change pushes the next rebuild to ResTime ms after the
                // latest change; the timer keeps ticking until OnMouseUp stops it.
                m_resizeTimer.Stop();
                m_resizeTimer.Interval = ResTime;
                m_resizeTimer.Start();
            }
        }

        private void OnResizeTimerTick(object sender, EventArgs e)
        {
            if (m_resizing != ResizeDir.None)
            {
                RecalculateRegion();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // System commands from the taskbar or system menu go through the same Maximize,
            // Minimize, Restore and CloseForm logic as the caption buttons; other commands reach
            // the base handler.
            if (m.Msg == Win32Flags.WM_SYSCOMMAND)
            {
                if ((int)m.WParam == Win32Flags.SC_MAXIMIZE)
                {
                    this.Maximize();
                    m.Result = new IntPtr(1);
                }
                else if ((int)m.WParam == Win32Flags.SC_MINIMIZE)
                {
                    this.Minimize();
                    m.Result = new IntPtr(1);
                }
                else if ((int)m.WParam == Win32Flags.SC_RESTORE)
                {
                    this.Restore();
                    m.Result = new IntPtr(1);
                }
                else if ((int)m.WParam == Win32Flags.SC_CLOSE)
                {
                    this.CloseForm();
                    m.Result = new IntPtr(1);
                }
                else
                {
                    base.WndProc(ref m);
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        private void m_titleBarMenu_Opened(object sender, EventArgs e)
        {
            // Only unstuck or master forms may use the window settings item; it is disabled on
            // stuck followers.
            if (!IsStuckToOther || IsMasterForm)
            {
                m_tsMenuItemWinSettings.Enabled = true;
            }
            else
            {
                m_tsMenuItemWinSettings.Enabled = false;
            }
        }

        private void m_titleBarMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Closing the title menu restarts the stay countdown from the full TimeToStay, since
            // an open menu postponed hiding.
            if (m_restartVisTimer)
            {
                m_timer.Stop();
                m_timer.Interval = m_timeToStay;
                if (m_timerEnabled)
                {
                    m_timer.Start();
                }
                else
                {
                    m_timerShouldBeStarted = true;
                }
            }
        }

        /// <summary>
        /// Empty hooks for subclasses: raised on an explicit open, on a user close of a non-master,
        /// after a drag ends, and after a resize ends.
        /// </summary>
        protected virtual void FormOpenedByUser()
        {
        }

        protected virtual void FormClosedByUser()
        {
        }

        protected virtual void FormPositionChanged()
        {
        }

        protected virtual void FormSizeChanged()
        {
        }

        /// <summary>
        /// Without a manager joining or leaving the sticky list does nothing, so Sticky only sets
        /// the flags.
        /// </summary>
        private void AddSelfToStickyForms()
        {
            if (m_frmMan != null)
            {
                m_frmMan.StickyForms.AddForm(this);
            }
        }

        private void RemoveSelfFromStickyForms()
        {
            if (m_frmMan != null)
            {
                m_frmMan.StickyForms.RemoveForm(this);
            }
        }

        public void GetStuckForms(FormList forms)
        {
            if (m_frmMan != null)
            {
                // An invisible form counts only in the hidden or visible state, so a simulated
                // close or an unfinished animation keeps it out.
                if (this.Visible || m_currState == FormStates.hidden || m_currState == FormStates.visible)
                {
                    if (!forms.Contains(this))
                    {
                        forms.Add(this);
                    }

                    foreach (ASuiteForm form in m_frmMan.StickyForms)
                    {
                        if (form != this && IsStuckToForm(form))
                        {
                            // Recursion goes on only when AddForm returns true, which stops forms
                            // already in the list from being visited again.
                            if (forms.AddForm(form))
                            {
                                form.GetStuckForms(forms);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Touching means an exact shared edge with a positive overlap along it. Example: this
        /// (0,0,100,100) and frm (100,50,100,100) share x 100, and the intersection (100,50,0,50)
        /// has height 50, so they count as stuck.
        /// </summary>
        public bool IsStuckToForm(ASuiteForm frm)
        {
            if (frm != this)
            {
                if (frm.Visible || frm.m_currState == FormStates.hidden || frm.m_currState == FormStates.visible)
                {
                    Rectangle temp = this.Bounds;
                    temp.Intersect(frm.Bounds);
                    if ((this.Left == frm.Right && temp.Height > 0)
                        || (this.Right == frm.Left && temp.Height > 0)
                        || (this.Top == frm.Bottom && temp.Width > 0)
                        || (this.Bottom == frm.Top && temp.Width > 0))
                    {
                        return (true);
                    }
                }
            }
            return (false);
        }

        protected bool IsStuckToForm()
        {
            // Overload without a target: it just reports the stuck flag the manager set.
            return (this.IsStuckToOther);
        }

        private Direction GetHidingDirection()
        {
            Direction direction = Direction.none;
            // Each screen is tested in turn and a later match overwrites an earlier one; inside
            // one screen the bottom edge wins over top, right and left. Example: working area
            // bottom 1040 and form Bottom 1040 give down.
            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle workingArea = screen.WorkingArea;
                if (this.Bottom == workingArea.Bottom)
                {
                    direction = Direction.down;
                }
                else if (this.Top == workingArea.Top)
                {
                    direction = Direction.up;
                }
                else if (this.Right == workingArea.Right)
                {
                    direction = Direction.right;
                }
                else if (this.Left == workingArea.Left)
                {
                    direction = Direction.left;
                }
            }
            return direction;
        }

        /// <summary> 
        /// Creates a transparency region from a unique background-color or non-transparent region within an image 
        /// </summary>
        public static Region BitmapToRegion(Bitmap bitmap, int alphaLevel, bool reverse)
        {
            // A null bitmap gives a default Region, which per GDI+ is unbounded; cutting it from
            // the window would remove everything.
            if (bitmap == null)
                return new Region();

            int h = bitmap.Height;
            int w = bitmap.Width;
            GraphicsPath gp = new GraphicsPath();

            // Scans each row for runs of matching pixels and adds each run as a 1-pixel-high
            // rectangle. Example: row alphas [0,0,255,255,0] with reverse and level 0 give
            // rectangles (0,i,2,1) and (4,i,1,1).
            for (int i = 0; i < h; i++)
            {
                for (int j = 0; j < w; j++)
                {
                    if ((reverse && bitmap.GetPixel(j, i).A > alphaLevel) || (!reverse && bitmap.GetPixel(j, i).A <= alphaLevel))
                        continue;

                    int x = j;
                    // The inner while moves j past the run, and the for loop's increment then also
                    // skips the first non-matching pixel, which cannot start a run anyway.
                    if (reverse)
                        while (++j < w && bitmap.GetPixel(j, i).A <= alphaLevel) ;
                    else
                        while (++j < w && bitmap.GetPixel(j, i).A > alphaLevel) ;

                    gp.AddRectangle(new Rectangle(x, i, j - x, 1));
                }
            }

            Region rgn = new Region(gp);
            gp.Dispose();
            return rgn;
        }

        /// <summary>
        /// Refresh other window menu
        /// </summary>
        public void RefreshWindowMenu()
        {
            // Callers may come from any thread; the refresh is sent to the form's thread because
            // it changes menu items.
            if (this.InvokeRequired)
                this.Invoke(new RefreshWindowMenuDelegate(this.RefreshOtherWindowMenu));
            else
                RefreshOtherWindowMenu();
        }
        /// <summary>
        /// Default implementation of other window menu
        /// </summary>
        protected virtual void RefreshOtherWindowMenu()
        {
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ASuiteForm));
            this.SuspendLayout();
            // 
            // ASuiteForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ASuiteForm";
            this.ResumeLayout(false);

        }
    }
}
