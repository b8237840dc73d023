/*
 * A key-shaped control that paints itself from bitmap pieces chosen by its Type and State, with
 * the caption centered on top. Left, Middle, Right and Single keys stretch a center bitmap between
 * two edge bitmaps, each edge either rounded or straight. Shift keys use the short shift bitmap
 * alone. The mouse overrides move State between Normal, Hover and Pushed, and each real change
 * triggers a repaint. Assigned disables unassigned keys other than Shift.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using Elderix.Suite.GuiLib.Properties;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("UserControl")]
    public class AFoxKey : UserControl
    {
        /// <summary>
        /// Static, so all keys share one copy of each bitmap, loaded when the class is first used.
        /// </summary>
        public static Bitmap bmpFoxShortShift = Resources.fox_short_shift;
        public static Bitmap bmpFoxShortShiftPushed = Resources.fox_short_shift_pushed;
        public static Bitmap bmpFoxShortShiftHover = Resources.fox_short_shift_hover;

        public static Bitmap bmpFoxSingle = Resources.fox_long_single;
        public static Bitmap bmpFoxSinglePushed = Resources.fox_long_single_pushed;
        public static Bitmap bmpFoxSingleHover = Resources.fox_long_single_hover;

        public static Bitmap bmpFoxCenter = Resources.fox_center;
        public static Bitmap bmpFoxCenterHover = Resources.fox_center_hover;
        public static Bitmap bmpFoxCenterPushed = Resources.fox_center_pushed;

        public static Bitmap bmpFoxLeftEdge = Resources.fox_edge_left;
        public static Bitmap bmpFoxLeftEdgeHover = Resources.fox_edge_left_hover;
        public static Bitmap bmpFoxLeftEdgePushed = Resources.fox_edge_left_pushed;

        public static Bitmap bmpFoxRightEdge = Resources.fox_edge_right;
        public static Bitmap bmpFoxRightEdgeHover = Resources.fox_edge_right_hover;
        public static Bitmap bmpFoxRightEdgePushed = Resources.fox_edge_right_pushed;

        public static Bitmap bmpFoxLeftStraight = Resources.fox_straight_left;
        public static Bitmap bmpFoxLeftStraightHover = Resources.fox_straight_left_hover;
        public static Bitmap bmpFoxLeftStraightPushed = Resources.fox_straight_left_pushed;

        public static Bitmap bmpFoxRightStraight = Resources.fox_straight_right;
        public static Bitmap bmpFoxRightStraightHover = Resources.fox_straight_right_hover;
        public static Bitmap bmpFoxRightStraightPushed = Resources.fox_straight_right_pushed;

        /// <summary>
        /// In OnPaint, Left has a rounded left edge and a straight right join, Right is the mirror
        /// image, Middle is straight on both sides and Single is rounded on both.
        /// </summary>
        public enum FoxKeyType
        {
            Left,
            Middle,
            Right,
            Shift,
            Single
        }

        public enum FoxState
        {
            Normal,
            Hover,
            Pushed
        }

        /// <summary>
        /// Widens the stretched center; for example a 100 px gap is drawn 101 px wide.
        /// </summary>
        private const double INTERPOLATION_CORRECTION_FACTOR = 1.011;  // value determined visually 

        /// <summary>
        /// Only stored and returned; drawing does not use it.
        /// </summary>
        private int m_index;
        private FoxKeyType m_type;
        private bool m_assigned;
        private FoxState m_state;

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public int XOffset
        {
            get { return this.Location.X; }
            // Setting the offset also pins the key to Y = 0.
            set { this.Location = new Point(value, 0); }
        }

        public FoxKeyType Type
        {
            get { return m_type; }
            set 
            {
                // The Shift font and ">>" caption are applied on every assignment of Shift, even
                // when the type is unchanged.
                if (value == AFoxKey.FoxKeyType.Shift)
                {
                    this.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Pixel);
                    this.Text = ">>";
                }
                if (m_type != value)
                {
                    m_type = value;
                    this.Invalidate();
                }
            }
        }

        public bool Assigned
        {
            get { return m_assigned; }
            set 
            { 
                m_assigned = value;
                // An unassigned non-Shift key loses its caption and is disabled; a Shift key stays
                // enabled either way.
                if (!m_assigned)
                {
                    if (m_type != FoxKeyType.Shift)
                    {
                        this.Text = "";
                        this.Enabled = false;
                        return;
                    }
                }
                this.Enabled = true;
            }
        }

        public FoxState State
        {
            get { return m_state; }
            set 
            {
                if (m_state != value)
                {
                    m_state = value;
                    this.Invalidate();
                }
            }
        }

        public string Caption
        {
            get { return this.Text; }
            set 
            {
                // Repaints only when the caption actually changes.
                if( this.Text.CompareTo(value) != 0 )
                {
                    this.Text = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public AFoxKey()
        {
            // Full user painting with double buffering keeps the composed key from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            m_state = FoxState.Normal;
            // New keys take the size of the single-key bitmap until resized.
            this.Size = AFoxKey.bmpFoxSingle.Size;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~AFoxKey()
        {
            System.Console.WriteLine("Destructing an AFoxKey [" + this + "]");
        }

        /// <summary>
        /// Overridden handler for the OnPaint event.
        /// Used to paint the AFoxKey control with a mergeable background image.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap bmpLeftEdge = null;
            Bitmap bmpRightEdge = null;
            // The center bitmap follows the state; the Shift case replaces it with the shift
            // bitmap.
            Bitmap bmpCenter = this.State == FoxState.Pushed ? bmpFoxCenterPushed : 
                              (this.State == FoxState.Hover ? bmpFoxCenterHover : bmpFoxCenter );
            //determine which of the six fox components to attach and/or merge
            switch( Type )
            {
                case FoxKeyType.Left:
                    bmpLeftEdge = (this.State == FoxState.Pushed ? bmpFoxLeftEdgePushed :
                                  (this.State == FoxState.Hover ? bmpFoxLeftEdgeHover : bmpFoxLeftEdge ));
                    bmpRightEdge = (this.State == FoxState.Pushed ? bmpFoxRightStraightPushed :
                                  (this.State == FoxState.Hover ? bmpFoxRightStraightHover : bmpFoxRightStraight ));
                    break;
                case FoxKeyType.Middle:
                    bmpLeftEdge = (this.State == FoxState.Pushed ? bmpFoxLeftStraightPushed :
                                  (this.State == FoxState.Hover ? bmpFoxLeftStraightHover : bmpFoxLeftStraight ));
                    bmpRightEdge = (this.State == FoxState.Pushed ? bmpFoxRightStraightPushed :
                                   (this.State == FoxState.Hover ? bmpFoxRightStraightHover : bmpFoxRightStraight ));
                    break;
                case FoxKeyType.Right:
                    bmpLeftEdge = (this.State == FoxState.Pushed ? bmpFoxLeftStraightPushed :
                                  (this.State == FoxState.Hover ? bmpFoxLeftStraightHover : bmpFoxLeftStraight ));
                    bmpRightEdge = (this.State == FoxState.Pushed ? bmpFoxRightEdgePushed :
                                   (this.State == FoxState.Hover ? bmpFoxRightEdgeHover : bmpFoxRightEdge ));
                    break;
                case FoxKeyType.Shift:
                    bmpCenter = (this.State == FoxState.Pushed ? bmpFoxShortShiftPushed :
                                (this.State == FoxState.Hover ? bmpFoxShortShiftHover : bmpFoxShortShift ));
                    break;
                case FoxKeyType.Single:
                    bmpLeftEdge = (this.State == FoxState.Pushed ? bmpFoxLeftEdgePushed :
                                  (this.State == FoxState.Hover ? bmpFoxLeftEdgeHover : bmpFoxLeftEdge ));
                    bmpRightEdge = (this.State == FoxState.Pushed ? bmpFoxRightEdgePushed :
                                   (this.State == FoxState.Hover ? bmpFoxRightEdgeHover : bmpFoxRightEdge ));
                    break;
            }

            //Fill the background
            if (bmpLeftEdge != null && bmpRightEdge != null)
            {
                // For example, a 120 px key with 10 px edges leaves 100 px for the center.
                int widthBetweenEdges = this.Size.Width - bmpLeftEdge.Width - bmpRightEdge.Width;

                // Nearest-neighbour stretching copies pixels without blending them when the center
                // is widened.
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

                // The center is drawn first, so the edges drawn afterwards cover any overshoot
                // from the correction factor.
                e.Graphics.DrawImage(bmpCenter,
                                     new Rectangle(bmpLeftEdge.Width, 0,
                                                   (int)(widthBetweenEdges * INTERPOLATION_CORRECTION_FACTOR),
                                                   bmpCenter.Height));
                e.Graphics.DrawImage(bmpLeftEdge,
                                     new Rectangle(0, 0,
                                                   bmpLeftEdge.Width,
                                                   bmpLeftEdge.Height));
                e.Graphics.DrawImage(bmpRightEdge,
                                     new Rectangle(bmpLeftEdge.Width + widthBetweenEdges, 0,
                                                   bmpRightEdge.Width,
                                                   bmpRightEdge.Height));
            }
            else
            {
                // A Shift key has no edges, so its bitmap is stretched across the full width.
                e.Graphics.DrawImage(bmpCenter, new Rectangle(0, 0, this.Size.Width, bmpCenter.Height));
            }

            //Draw the text
            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            // The text uses ASDesign's font and colour, not the control's own Font.
            e.Graphics.DrawString(this.Text,
                                  ASDesign.FontFoxKeyText,
                                  new SolidBrush(ASDesign.ColorTextFoxKey),
                                  this.ClientRectangle,
                                  sf);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A release returns the key to Normal, not Hover.
            this.State = FoxState.Pushed;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.State = FoxState.Normal;
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            this.State = FoxState.Hover;
            this.Capture = true;        //We need the capture so that the Hover state can be left when the mouse moves outside
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Only checked while hovering, when capture lets moves outside the key arrive here.
            if (this.State == FoxState.Hover)
            {
                if (!this.ClientRectangle.Contains(e.Location))
                {//Leave hover if mouse moves out of the foxkey rectangle
                    this.Capture = false;
                    this.State = FoxState.Normal;
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.State = FoxState.Normal;
        }
    }
}
