using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    /// <summary>
    /// Button whose outline is rounded at the corners chosen in RoundCorners.
    /// </summary>
    public class SillyButton : Button
    {
        private const int CornerDiameter = 8;
        private Corners m_roundCorners = Corners.None;

        public Corners RoundCorners
        {
            get { return m_roundCorners; }
            set
            {
                m_roundCorners = value;
                UpdateRegion();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateRegion();
        }

        private void UpdateRegion()
        {
            int d = CornerDiameter, w = Width, h = Height;
            GraphicsPath path = new GraphicsPath();
            if ((m_roundCorners & Corners.TopLeft) != 0) path.AddArc(0, 0, d, d, 180, 90); else path.AddLine(0, 0, 0, 0);
            if ((m_roundCorners & Corners.TopRight) != 0) path.AddArc(w - d, 0, d, d, 270, 90); else path.AddLine(w, 0, w, 0);
            if ((m_roundCorners & Corners.BottomRight) != 0) path.AddArc(w - d, h - d, d, d, 0, 90); else path.AddLine(w, h, w, h);
            if ((m_roundCorners & Corners.BottomLeft) != 0) path.AddArc(0, h - d, d, d, 90, 90); else path.AddLine(0, h, 0, h);
            path.CloseFigure();
            Region = new Region(path);
        }
    }
}
