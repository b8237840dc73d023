using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Elderix.Suite.GuiLib;
using System.Text;
using System.Reflection;

namespace Ui
{
    /// <summary>
    /// Summary description for About.
    /// </summary>
    public class About : DropShadowForm
    {
        private RichTextBoxEx myVersionTextbox;
        private RichTextBoxEx myProductNameTextbox;
        private RichTextBoxEx myCopyrightTextbox;

        private string myFamousStr;
        private LinkLabel myLinkLabel;
        private SillyButton myOkayButton;
        private PictureBox pictureBox1;
        private System.ComponentModel.Container components = null;

        public About()
        {
            // Required for Designer support
            InitializeComponent();
            globalizeText();

            // Show diagnostics info
            StringBuilder version = new StringBuilder();
            version.Append("Application version: v");
            version.Append(Assembly.GetExecutingAssembly().GetName().Version.ToString());
            version.Append("\r\n");
            version.Append(".NET runtime: ");
            version.Append(Assembly.GetExecutingAssembly().ImageRuntimeVersion);
            version.Append("\r\n");
            myVersionTextbox.Text = version.ToString();

            // The designer gives the label one default link. Removing it before adding the new one
            // keeps Links[0], which onLinkClick reads, pointing at the fixed target, which spans
            // from character 0 to the target's length.
            myLinkLabel.Links.Remove(myLinkLabel.Links[0]);
            string target = "http://www.elderix.com";
            myLinkLabel.Links.Add(0, target.Length, target);

            // Start the key buffer empty so that onKey's length check counts from zero.
            myFamousStr = "";
        }

        private void releaseComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// When disposing, base.Dispose(true) runs in finally so the form is still released if
        /// disposing the designer container throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    releaseComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void globalizeText()
        {
            this.myProductNameTextbox.Text = Language.getInstance().getString("About.Textbox.ProductName");
            this.myCopyrightTextbox.Text = Language.getInstance().getString("About.Textbox.Copyright");
            this.myOkayButton.Text = Language.getInstance().getString("About.Button.Ok");
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
            this.myLinkLabel = new System.Windows.Forms.LinkLabel();
            this.myVersionTextbox = new Elderix.Suite.GuiLib.RichTextBoxEx();
            this.myProductNameTextbox = new Elderix.Suite.GuiLib.RichTextBoxEx();
            this.myCopyrightTextbox = new Elderix.Suite.GuiLib.RichTextBoxEx();
            this.myOkayButton = new Elderix.Suite.GuiLib.SillyButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // myLinkLabel
            // 
            this.myLinkLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(50)))), ((int)(((byte)(95)))));
            this.myLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.myLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.myLinkLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(161)))), ((int)(((byte)(224)))));
            this.myLinkLabel.Location = new System.Drawing.Point(30, 313);
            this.myLinkLabel.Name = "myLinkLabel";
            this.myLinkLabel.Size = new System.Drawing.Size(154, 20);
            this.myLinkLabel.TabIndex = 101;
            this.myLinkLabel.TabStop = true;
            this.myLinkLabel.Text = "www.elderix.com";
            this.myLinkLabel.Click += new System.EventHandler(this.onLinkClick);
            // 
            // myVersionTextbox
            // 
            this.myVersionTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(50)))), ((int)(((byte)(95)))));
            this.myVersionTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.myVersionTextbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.myVersionTextbox.ForeColor = System.Drawing.Color.White;
            this.myVersionTextbox.Location = new System.Drawing.Point(30, 251);
            this.myVersionTextbox.Margin = new System.Windows.Forms.Padding(0);
            this.myVersionTextbox.MustHideCaret = true;
            this.myVersionTextbox.Name = "myVersionTextbox";
            this.myVersionTextbox.ReadOnly = true;
            this.myVersionTextbox.Size = new System.Drawing.Size(271, 51);
            this.myVersionTextbox.TabIndex = 1;
            this.myVersionTextbox.TabStop = false;
            this.myVersionTextbox.Text = "Application version text\n";
            this.myVersionTextbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onKey);
            // 
            // myProductNameTextbox
            // 
            this.myProductNameTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(50)))), ((int)(((byte)(95)))));
            this.myProductNameTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.myProductNameTextbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.myProductNameTextbox.ForeColor = System.Drawing.Color.White;
            this.myProductNameTextbox.Location = new System.Drawing.Point(30, 106);
            this.myProductNameTextbox.Margin = new System.Windows.Forms.Padding(0);
            this.myProductNameTextbox.MustHideCaret = true;
            this.myProductNameTextbox.Name = "myProductNameTextbox";
            this.myProductNameTextbox.ReadOnly = true;
            this.myProductNameTextbox.Size = new System.Drawing.Size(293, 36);
            this.myProductNameTextbox.TabIndex = 2;
            this.myProductNameTextbox.TabStop = false;
            this.myProductNameTextbox.Text = "TelviTec 2380 Softphone";
            // 
            // myCopyrightTextbox
            // 
            this.myCopyrightTextbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(50)))), ((int)(((byte)(95)))));
            this.myCopyrightTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.myCopyrightTextbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.myCopyrightTextbox.ForeColor = System.Drawing.Color.White;
            this.myCopyrightTextbox.Location = new System.Drawing.Point(30, 343);
            this.myCopyrightTextbox.Margin = new System.Windows.Forms.Padding(0);
            this.myCopyrightTextbox.MustHideCaret = true;
            this.myCopyrightTextbox.Name = "myCopyrightTextbox";
            this.myCopyrightTextbox.ReadOnly = true;
            this.myCopyrightTextbox.Size = new System.Drawing.Size(271, 22);
            this.myCopyrightTextbox.TabIndex = 100;
            this.myCopyrightTextbox.TabStop = false;
            this.myCopyrightTextbox.Text = "© 2001-2023 Elderix Networks Corporation";
            // 
            // myOkayButton
            // 
            this.myOkayButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(161)))), ((int)(((byte)(224)))));
            this.myOkayButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.myOkayButton.ForeColor = System.Drawing.Color.White;
            this.myOkayButton.Location = new System.Drawing.Point(493, 343);
            this.myOkayButton.Name = "myOkayButton";
            this.myOkayButton.RoundCorners = ((Elderix.Suite.GuiLib.Corners)((((Elderix.Suite.GuiLib.Corners.TopLeft | Elderix.Suite.GuiLib.Corners.TopRight) 
            | Elderix.Suite.GuiLib.Corners.BottomLeft) 
            | Elderix.Suite.GuiLib.Corners.BottomRight)));
            this.myOkayButton.Size = new System.Drawing.Size(75, 23);
            this.myOkayButton.TabIndex = 102;
            this.myOkayButton.Text = "Ok";
            this.myOkayButton.Click += new System.EventHandler(this.onClick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(30, 30);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(271, 73);
            this.pictureBox1.TabIndex = 103;
            this.pictureBox1.TabStop = false;
            // 
            // About
            // 
            this.AcceptButton = this.myOkayButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(50)))), ((int)(((byte)(95)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.myOkayButton);
            this.Controls.Add(this.myLinkLabel);
            this.Controls.Add(this.myCopyrightTextbox);
            this.Controls.Add(this.myProductNameTextbox);
            this.Controls.Add(this.myVersionTextbox);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "About";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void onClick(object sender, System.EventArgs e)
        {
            Close();
        }

        private void onLinkClick(object sender, System.EventArgs e)
        {
            // LinkData holds the target string set in the constructor, and a process is started
            // from that string.
            Process.Start(new ProcessStartInfo(myLinkLabel.Links[0].LinkData.ToString()));
        }

        private void onKey(object sender, KeyPressEventArgs e)
        {
            // Complete the secret string
            myFamousStr = myFamousStr + e.KeyChar;

            // Check if we got the secret string
            if (myFamousStr.Length == 5)
            {
                // The buffer is checked only once five characters have been typed. A match
                // replaces the version text with a list of developer names, and any other five
                // characters clear the buffer for a new attempt.
                if (myFamousStr.Equals("staff"))
                {
                    // Set the authors
                    string authors = "Developers:\r\n==========\r\n\r\n";
                    authors = authors + "Alex Morgan\r\n";
                    authors = authors + "Jordan Ellis\r\n";
                    authors = authors + "Casey Turner\r\n";
                    authors = authors + "Robin Hale\r\n";
                    myVersionTextbox.Text = authors;
                }
                else
                {
                    myFamousStr = "";
                }
            }
        }
    }
}
