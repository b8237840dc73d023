/*
 * Provides an abstract display control that paints a shared background bitmap over its upper area
 * and lays out a row of clickable keys in a panel along its bottom edge. Callers pass key
 * definitions to SetFoxKeys, which rebuilds the key controls and then calls UpdateFoxPanel.
 * UpdateFoxPanel splits the keys into rows as wide as the display allows and shows one row at a
 * time, with a shift key that advances to the next row. Resizing is debounced through a timer,
 * after which the display rectangle, panel and keys are recomputed and subclasses get
 * MyOnResizeRepaint. Clicks on assigned keys surface as the FoxKeyClicked event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    [DesignerCategory("UserControl")]
    public abstract class ABaseDisplayBox : UserControl
    {
        /// <summary>
        /// Delegates that match the box's setter methods, for marshalling calls onto the UI thread;
        /// SetFoxKeysDelegate is the one this class passes to Invoke.
        /// </summary>
        public delegate string GetTextDelegate();
        public delegate void SetHotlistItemsDelegate(IHotlistItem[] items, Boolean sorted);
        public delegate void SetFoxKeysDelegate(FoxKeyParams[] foxKeys);
        public delegate void SetInTextDelegate(string line);
        public delegate void SetModeDelegate(ATextBoxMode mode);
        public delegate void SetOutTextDelegate(string[] lines);

        #region
        protected const int TopMargin = 8;
        protected const int LeftMargin = 8;
        protected const int RightMargin = 8;
        protected const int BottomMargin = 8;

        /// <summary>
        /// Static, so one bitmap is shared by every instance; OnPaintBackground stretches it into
        /// the display rectangle.
        /// </summary>
        public static Bitmap BmpDispBackground = Properties.Resources.Number_bgc;
        /// <summary>
        /// Index of the key row currently shown; UpdateFoxPanel wraps it back to 0 once it passes
        /// the last row.
        /// </summary>
        private int m_visibleRow;
        /// <summary>
        /// Upper area of the control above the key panel; its height is the control height minus
        /// the key bitmap height.
        /// </summary>
        private Rectangle m_rectDisplay;
        private Panel m_foxPanel;
        private ToolTip m_toolTipFox = new ToolTip();
        private AFoxKey[] m_foxKeys;
        private AFoxKey m_shiftKey;
        private readonly Font foxKeyFont = ASDesign.FontFoxKey;
        /// <summary>
        /// Debounces resizing: each OnResize restarts it, and its tick does the relayout once.
        /// </summary>
        private Timer m_resizeRepaintTimer;
        #endregion

        protected Rectangle DisplayBounds { get { return m_rectDisplay; } }

        #region events
        public event FoxKeyClickedEventHandler FoxKeyClicked;
        #endregion

        #region initialization
        public ABaseDisplayBox()
        {
            // The rectangle is set before InitControls because the panel is positioned and sized
            // from it.
            m_rectDisplay = new Rectangle(0, 0, this.Size.Width, this.Size.Height - AFoxKey.bmpFoxCenter.Height);
            m_resizeRepaintTimer = new Timer();
            m_resizeRepaintTimer.Interval = 100;
            m_resizeRepaintTimer.Tick += OnResizeRepaintTimerTick;

            InitControls();
            InitFoxKeys();
        }
        /// <summary>
        /// Runs 100 ms after the last resize, and stopping the timer at the end makes it one-shot.
        /// Example: dragging the border fires many OnResize calls, each restarting the countdown,
        /// so this layout runs only once after the drag pauses.
        /// </summary>
        private void OnResizeRepaintTimerTick(object sender, EventArgs e)
        {
            m_rectDisplay.Size = new Size(this.Size.Width, this.Size.Height - AFoxKey.bmpFoxCenter.Height);

            m_foxPanel.Location = new Point(0, m_rectDisplay.Height);
            m_foxPanel.Size = new Size(m_rectDisplay.Width, AFoxKey.bmpFoxCenter.Height);

            UpdateFoxPanel();
            MyOnResizeRepaint();
            this.Refresh();

            m_resizeRepaintTimer.Stop();
        }
        /// <summary>
        /// Hook for subclasses to recompute their own layout after the panel and keys have been
        /// repositioned and before Refresh.
        /// </summary>
        protected virtual void MyOnResizeRepaint() { }

        /// <summary>
        /// Starts with one unassigned placeholder key so UpdateFoxPanel always has at least one key
        /// to place; the shift key is created once here and reused by every later SetFoxKeys call.
        /// </summary>
        private void InitFoxKeys()
        {
            m_foxKeys = new AFoxKey[1];
            for (int i = 0; i < m_foxKeys.Length; i++)
            {
                m_foxKeys[i] = new AFoxKey();
                m_foxPanel.Controls.Add(m_foxKeys[i]);
                m_foxKeys[i].Assigned = false;
            }

            m_shiftKey = new AFoxKey();
            m_shiftKey.Assigned = true;
            m_shiftKey.Click += new EventHandler(OnFoxKeyClick);
            m_shiftKey.Type = AFoxKey.FoxKeyType.Shift;

            m_foxPanel.Controls.Add(m_shiftKey);

            UpdateFoxPanel();
        }
        /// <summary>
        /// Called from the constructor before InitFoxKeys, which adds keys to m_foxPanel, so the
        /// panel must exist when this returns; an override has to call this base version.
        /// </summary>
        protected virtual void InitControls()
        {
            this.DoubleBuffered = true;

            m_foxPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();

            this.m_foxPanel.Location = new System.Drawing.Point(0, m_rectDisplay.Height);
            this.m_foxPanel.Size = new System.Drawing.Size(m_rectDisplay.Width, AFoxKey.bmpFoxCenter.Height);

            this.m_toolTipFox.Active = true;
            this.m_toolTipFox.AutoPopDelay = 5000;
            this.m_toolTipFox.InitialDelay = 800;
            this.m_toolTipFox.ReshowDelay = 300;

            this.Controls.Add(this.m_foxPanel);

            this.ResumeLayout(false);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Clears with the parent's color so the area around the bitmap blends in; without a parent
        /// the exception is swallowed and only the bitmap is drawn.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                e.Graphics.Clear(this.Parent.BackColor);
            }
            catch
            {
                // in case parent is null
            }
            e.Graphics.DrawImage(BmpDispBackground, m_rectDisplay);
        }
        /// <summary>
        /// Sealed so subclasses cannot bypass the debounce; they react through MyOnResizeRepaint
        /// instead.
        /// </summary>
        protected sealed override void OnResize(EventArgs e)
        {
            if (m_resizeRepaintTimer.Enabled)
                m_resizeRepaintTimer.Stop();
            m_resizeRepaintTimer.Start();

            base.OnResize(e);
        }
        #endregion

        #region Fox keys
        /// <summary>
        /// Replaces all keys. When called from another thread it re-invokes itself on the UI thread
        /// and returns. foxKeys must not be null; an empty array yields one unassigned placeholder.
        /// The visible row is reset to the first.
        /// </summary>
        public void SetFoxKeys(FoxKeyParams[] foxKeys)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SetFoxKeysDelegate(SetFoxKeys), foxKeys);
                return;
            }

            if (m_foxKeys != null)
            {
                for (int i = 0; i < m_foxKeys.Length; i++)
                {
                    // Old keys are disposed and their tooltips removed before the new ones are
                    // built.
                    m_foxKeys[i].Dispose();
                    m_foxKeys[i] = null;
                }
                m_toolTipFox.RemoveAll();
            }

            if (foxKeys.Length == 0)
            {
                m_foxKeys = new AFoxKey[1];
                m_foxKeys[0] = new AFoxKey();
                m_foxKeys[0].Assigned = false;
                m_foxPanel.Controls.Add(m_foxKeys[0]);
            }
            else
            {
                m_foxKeys = new AFoxKey[foxKeys.Length];
                for (int i = 0; i < foxKeys.Length; i++)
                {
                    FoxKeyParams fkParam = foxKeys[i];
                    m_foxKeys[i] = new AFoxKey();
                    // Index comes from the array position, not from FoxKeyParams.idx, and it is
                    // what FoxKeyClicked reports.
                    m_foxKeys[i].Index = i;

                    // A null entry or one with empty text becomes an unassigned key: it still
                    // takes a slot in the layout but gets no click handler or tooltip.
                    if (fkParam != null && !String.IsNullOrEmpty(fkParam.text))
                    {
                        m_foxKeys[i].Assigned = true;
                        m_foxKeys[i].Text = fkParam.text;
                        m_foxKeys[i].Tag = fkParam.tag;
                        m_foxKeys[i].Click += new EventHandler(OnFoxKeyClick);

                        m_toolTipFox.SetToolTip(m_foxKeys[i], fkParam.toolTip);
                    }
                    m_foxPanel.Controls.Add(m_foxKeys[i]);
                }
            }
            m_visibleRow = 0;

            UpdateFoxPanel();
        }
        /// <summary>
        /// Lays out the current row. Example: with a 400 px display, a 100 px single-key bitmap and
        /// 6 keys, colsPerRow is 4 and rows is 2; row 0 shows keys 0 to 3, row 1 shows keys 4 and 5
        /// (endKeyIndex clamped from 7), and the shift key is visible because 6 &gt; 4.
        /// </summary>
        public void UpdateFoxPanel()
        {
            m_foxPanel.SuspendLayout();

            // At least one column, even when the display is narrower than one key bitmap.
            int colsPerRow = (int)Math.Floor((double)m_rectDisplay.Width / (double)AFoxKey.bmpFoxSingle.Width);
            if (colsPerRow < 1)
                colsPerRow = 1;

            int rows = (int)Math.Ceiling((double)m_foxKeys.Length / (double)colsPerRow);

            if (m_visibleRow > (rows - 1))
                m_visibleRow = 0;

            // With more than one row, room for the short shift key is kept at the right.
            int panelWidth = (rows > 1) ? (m_rectDisplay.Width - AFoxKey.bmpFoxShortShift.Width) : m_rectDisplay.Width;

            int beginKeyIndex = m_visibleRow * colsPerRow;
            int endKeyIndex = beginKeyIndex + colsPerRow - 1;

            if (endKeyIndex >= m_foxKeys.Length)
                endKeyIndex = m_foxKeys.Length - 1;

            // Visible keys share the panel width equally; the rounding remainder goes to the last
            // key or to the shift key.
            int foxKeyWidth = (int)Math.Floor((double)panelWidth / (double)(1 + endKeyIndex - beginKeyIndex));
            bool shiftVisible = false;

            if (m_foxKeys.Length > colsPerRow)
                shiftVisible = true;

            for (int i = 0; i < m_foxKeys.Length; i++)
            {
                if (i >= beginKeyIndex && i <= endKeyIndex)
                {
                    // The first key of a row gets the left cap, or the single shape when there is
                    // only one key in all; the right cap is used only when no shift key follows.
                    if (i % colsPerRow == 0)
                    {
                        if (m_foxKeys.Length == 1)
                            m_foxKeys[i].Type = AFoxKey.FoxKeyType.Single;
                        else
                            m_foxKeys[i].Type = AFoxKey.FoxKeyType.Left;
                    }
                    else if ((i == (m_foxKeys.Length - 1) || (i % colsPerRow) == (colsPerRow - 1)) && !shiftVisible)
                    {
                        m_foxKeys[i].Type = AFoxKey.FoxKeyType.Right;
                    }
                    else
                        m_foxKeys[i].Type = AFoxKey.FoxKeyType.Middle;

                    m_foxKeys[i].Visible = true;
                    m_foxKeys[i].XOffset = foxKeyWidth * (i - beginKeyIndex);
                    // Without a shift key the last visible key stretches to the panel's right
                    // edge, absorbing the rounding remainder.
                    if (i == endKeyIndex && !shiftVisible)
                        m_foxKeys[i].Width = m_foxPanel.Width - m_foxKeys[i].XOffset;
                    else
                        m_foxKeys[i].Width = foxKeyWidth;
                }
                else
                    m_foxKeys[i].Visible = false;
            }
            if (shiftVisible)
            {
                m_shiftKey.Visible = true;
                // The shift key starts right after the last visible key and fills the rest of the
                // panel.
                m_shiftKey.XOffset = m_foxKeys[endKeyIndex].XOffset + foxKeyWidth;
                m_shiftKey.Width = m_foxPanel.Width - m_shiftKey.XOffset;
            }
            else
                m_shiftKey.Visible = false;

            m_foxPanel.ResumeLayout();
        }
        /// <summary>
        /// Handlers receive a null sender, so the key's index, text and tag reach them only through
        /// the event args.
        /// </summary>
        public void FireFoxKeyClicked(int index, string text, object tag)
        {
            FoxKeyClicked?.Invoke(null, new FoxKeyEventArgs(index, text, tag));
        }
        /// <summary>
        /// Only assigned keys and the shift key have this handler attached. Shift advances one row,
        /// which UpdateFoxPanel wraps back to the first; any other key raises FoxKeyClicked.
        /// </summary>
        protected void OnFoxKeyClick(object sender, EventArgs e)
        {
            AFoxKey fox = sender as AFoxKey;
            if (fox != null)
            {
                if (fox.Type == AFoxKey.FoxKeyType.Shift)
                {
                    m_visibleRow++;
                    UpdateFoxPanel();
                }
                else
                    FireFoxKeyClicked(fox.Index, fox.Text, fox.Tag);
            }
        }
    #endregion
        
        /// <summary>
        /// Expose the protected key handlers so other code can forward keystrokes to this box.
        /// </summary>
        public void InvokeKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
        }
        public void InvokeKeyPress(KeyPressEventArgs e)
        {
            OnKeyPress(e);
        }
    }

    /// <summary>
    /// Input for one key in SetFoxKeys; null or empty text leaves the key unassigned.
    /// </summary>
    public class FoxKeyParams
    {
        public int idx;
        public string text;
        public string toolTip;
        public object tag;

        public FoxKeyParams(int idx, string text, string tooltip, object tag)
        {
            this.idx = idx;
            this.text = text;
            this.toolTip = tooltip;
            this.tag = tag;
        }
    }
    public class FoxKeyEventArgs : EventArgs
    {
        private int m_idx;
        private string m_text;
        private object m_tag;

        public int Index { set { m_idx = value; } get { return m_idx; } }
        public string Text { set { m_text = value; } get { return m_text; } }
        public object Tag { set { m_tag = value; } get { return m_tag; } }

        public FoxKeyEventArgs(int idx, string text, object tag)
        {
            m_idx = idx;
            m_text = text;
            m_tag = tag;
        }
    }
}
