/*
 * A panel that draws a one-pixel solid border, with a separate colour per side, over its normal
 * painting. Each colour setter invalidates the panel so the change is repainted. The constructor
 * takes the default border and background colours from ASDesign.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("Panel")]
    public class APanel : Panel
    {
        private Color m_borderColorTop;
        private Color m_borderColorRight;
        private Color m_borderColorBottom;
        private Color m_borderColorLeft;

        [Category("Appearance"),
        Description("")]
        public Color BorderColorTop
        {
            get { return m_borderColorTop; }
            set
            {
                m_borderColorTop = value;
                Invalidate();
            }
        }

        [Category("Appearance"),
        Description("")]
        public Color BorderColorBottom
        {
            get { return m_borderColorBottom; }
            set
            {
                m_borderColorBottom = value;
                Invalidate();
            }
        }

        [Category("Appearance"),
        Description("")]
        public Color BorderColorRight
        {
            get { return m_borderColorRight; }
            set
            {
                m_borderColorRight = value;
                Invalidate();
            }
        }

        [Category("Appearance"),
        Description("")]
        public Color BorderColorLeft
        {
            get { return m_borderColorLeft; }
            set
            {
                m_borderColorLeft = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets all four sides at once but reads back only the top colour. It is hidden from
        /// designer serialization, so the designer stores the four side colours instead.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Drawing.Color"),
        Category("Appearance"),
        Description(""),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BorderColorAll
        {
            get { return m_borderColorTop; }
            set
            {
                m_borderColorBottom = value;
                m_borderColorTop = value;
                m_borderColorRight = value;
                m_borderColorLeft = value;
                Invalidate();
            }
        }

        //hide default backcolor
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }


        public APanel()
        {
            // Going through BorderColorAll sets every side from one design colour.
            BorderColorAll = ASDesign.ColorBorderContainer;
            BackColor = ASDesign.ColorBackContainer;
        }
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // The border is drawn after the base painting so it sits on top of the background,
            // along the outermost pixels of the client area.
            base.OnPaint(pevent);
            ControlPaint.DrawBorder(
                pevent.Graphics, ClientRectangle,
                m_borderColorLeft, 1, ButtonBorderStyle.Solid,    //left
                m_borderColorTop, 1, ButtonBorderStyle.Solid,     //top
                m_borderColorRight, 1, ButtonBorderStyle.Solid,   //right
                m_borderColorBottom, 1, ButtonBorderStyle.Solid); //bottom
        }
    }
}
