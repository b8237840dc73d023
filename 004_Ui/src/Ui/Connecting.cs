/*
 * Shows a small marquee progress dialog while a connection is attempted, and decides on close
 * whether the application keeps running. The constructor builds the controls and then replaces the
 * label text with a localized string. Callers report the outcome through setLoginResult; when the
 * form closes it hides itself and, unless a true result was recorded, stops the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ui
{
#region Class Connecting
    /// <summary>
    /// Connecting progress dialog
    /// </summary>
    public class Connecting : Elderix.Suite.GuiLib.ASuiteForm
    {
        /// <summary>
        /// Starts false, so closing the dialog before setLoginResult(true) is called stops the
        /// application.
        /// </summary>
        private bool myLoginResult;
        private System.Windows.Forms.Panel myPanel;
        private Elderix.Suite.GuiLib.ALabel myLabel;
        private System.Windows.Forms.ProgressBar myProgressBar;
		
		private System.ComponentModel.Container components = null;

        #region Construction

        /// <summary>
        /// Initialises a new instance of the Connecting class.
        /// </summary>
        public Connecting()
            : base(FormManager.getInstance().getFormManager())
        {
			// Required for Windows Form Designer support
			InitializeComponent();
            // Must follow InitializeComponent, because myLabel is only created there; the designer
            // text is overwritten by the language lookup.
            globalizeText();
        }
		
        #endregion
		
        #region Destruction

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base method is not called, so no background is painted; each paint only sets
            // magenta as the transparency key.
            Color magenta = Color.Magenta;
            this.TransparencyKey = magenta;
        }
        
        public void globalizeText()
        {
            this.myLabel.Text = Language.getInstance().getString("Connecting.Label.Connecting");
        }

        public void setLoginResult(bool result)
        {
            this.myLoginResult = result;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.myPanel = new System.Windows.Forms.Panel();
            this.myProgressBar = new System.Windows.Forms.ProgressBar();
            this.myLabel = new Elderix.Suite.GuiLib.ALabel();
            this.myPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myPanel
            // 
            this.myPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.myPanel.Controls.Add(this.myProgressBar);
            this.myPanel.Controls.Add(this.myLabel);
            this.myPanel.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.myPanel.Location = new System.Drawing.Point(5, 28);
            this.myPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myPanel.Name = "myPanel";
            this.myPanel.Padding = new System.Windows.Forms.Padding(13, 12, 13, 12);
            this.myPanel.Size = new System.Drawing.Size(372, 74);
            this.myPanel.TabIndex = 0;
            this.myPanel.UseWaitCursor = true;
            // 
            // myProgressBar
            // 
            this.myProgressBar.Location = new System.Drawing.Point(19, 38);
            this.myProgressBar.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.myProgressBar.MarqueeAnimationSpeed = 50;
            this.myProgressBar.Name = "myProgressBar";
            this.myProgressBar.Size = new System.Drawing.Size(333, 18);
            this.myProgressBar.Step = 20;
            this.myProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.myProgressBar.TabIndex = 2;
            this.myProgressBar.UseWaitCursor = true;
            // 
            // myLabel
            // 
            this.myLabel.AutoSize = true;
            this.myLabel.Location = new System.Drawing.Point(88, 15);
            this.myLabel.Margin = new System.Windows.Forms.Padding(4, 18, 4, 4);
            this.myLabel.Name = "myLabel";
            this.myLabel.Size = new System.Drawing.Size(168, 15);
            this.myLabel.TabIndex = 1;
            this.myLabel.Text = "TelviTec 2380 is connecting...";
            this.myLabel.UseWaitCursor = true;
            // 
            // Connecting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 130);
            this.Controls.Add(this.myPanel);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(133, 123);
            this.Name = "Connecting";
            this.Padding = new System.Windows.Forms.Padding(1, 25, 1, 27);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Trying to connect...";
            this.UseWaitCursor = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.onFormClosed);
            this.Controls.SetChildIndex(this.myPanel, 0);
            this.myPanel.ResumeLayout(false);
            this.myPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        
        #region Event Handlers

        /// <summary>
        /// Handles closed events of this form. It hides this form.
        /// </summary>
        /// <param name="sender">sender of this event</param>
        /// <param name="e">change event arguments</param>
        private void onFormClosed(Object sender, FormClosedEventArgs e)
        {
            this.Hide();
            // Closing after a failed or unreported login ends the whole application, while a
            // recorded success leaves it running with this form hidden.
            if (myLoginResult == false)
            {
            	MileTraContext.getInstance().stopApplication();
            }
        }
        #endregion
    }
#endregion Class Connecting
}
