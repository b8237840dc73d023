/*
 * Shows a small window with a 4-by-3 grid of twelve number keys: 1 to 9, star, 0 and hash.
 * Keyboard input typed into the window goes to the static KeyboardHandler methods. The constructor
 * builds the controls, sets the title from Language, assigns key ids and hooks events. Language
 * changes retitle the window, saved opacity and location are applied on load, and doBeforeShutdown
 * saves the location and unhooks the language event.
 */
namespace Ui
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Elderix.Suite.GuiLib;

    /// <summary>Class Ui.Dialpad</summary>
    public class Dialpad : ASuiteForm
    {

        /// <summary>Constructor Dialpad</summary>
        public Dialpad() : base(FormManager.getInstance().getFormManager())
        {
            // If any setup step throws, the partly built form is disposed before the exception is
            // rethrown.
            try
            {
                this.InitializeComponent();
                this.globalizeText();
                this.initialize();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        public void setHeight(int height)
        {
            base.Height = height;
        }

        /// <summary>
        /// Only the location is saved, although onLoad reads opacity as well. A new delegate for
        /// the same instance and method compares equal, so this removal matches the handler added
        /// in initialize and lets the Language singleton drop its reference to the form.
        /// </summary>
        public void doBeforeShutdown()
        {
            FormUtil.saveSettings(this, FormUtil.LOCATION);
            Language.getInstance().onLanguageEvent -= new Language.LanguageHandler(this.onLanguage);
        }

        public void globalizeText()
        {
            base.Text = Language.getInstance().getString("Dialpad.Title");
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    IContainer container = this.components;
                    if (container != null)
                    {
                        container.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        private void initialize()
        {
            this.assignKeyIdentifiers();
            // KeyPreview lets the form see key input before the focused key control does, so
            // typing reaches KeyboardHandler wherever focus is.
            base.KeyPreview = true;
            base.KeyPress += new KeyPressEventHandler(KeyboardHandler.keyPressed);
            base.KeyDown += new KeyEventHandler(KeyboardHandler.keyEvent);
            // Reading Handle creates the window handle now, so BeginInvoke in onLanguage can be
            // used even if a language event arrives before the form is shown.
            IntPtr handle = base.Handle;
            Language.getInstance().onLanguageEvent += new Language.LanguageHandler(this.onLanguage);
        }

        /// <summary>
        /// InitializeComponent sets every id to 0, so these assignments must run after it; each of
        /// the twelve keys gets a distinct id here.
        /// </summary>
        private void assignKeyIdentifiers()
        {
            this.myFixedKey0.id = 0x30;
            this.myFixedKey1.id = 0x31;
            this.myFixedKey2.id = 50;
            this.myFixedKey3.id = 0x33;
            this.myFixedKey4.id = 0x34;
            this.myFixedKey5.id = 0x35;
            this.myFixedKey6.id = 0x36;
            this.myFixedKey7.id = 0x37;
            this.myFixedKey8.id = 0x38;
            this.myFixedKey9.id = 0x39;
            this.myFixedKeyStar.id = 0x2a;
            this.myFixedKeyHash.id = 0x23;
        }

        private void onLanguage()
        {
            // When the event comes from another thread, the call is posted to the UI thread and
            // runs again there, taking the else branch.
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new System.Action(this.onLanguage));
            }
            else
            {
                this.globalizeText();
                base.Invalidate();
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(Dialpad));
            this.myFlowLayoutPanel = new FlowLayoutPanel();
            this.myFixedKey1 = new NumberKey();
            this.myFixedKey2 = new NumberKey();
            this.myFixedKey3 = new NumberKey();
            this.myFixedKey4 = new NumberKey();
            this.myFixedKey5 = new NumberKey();
            this.myFixedKey6 = new NumberKey();
            this.myFixedKey7 = new NumberKey();
            this.myFixedKey8 = new NumberKey();
            this.myFixedKey9 = new NumberKey();
            this.myFixedKeyStar = new NumberKey();
            this.myFixedKey0 = new NumberKey();
            this.myFixedKeyHash = new NumberKey();
            this.myMainPanel = new FlowLayoutPanel();
            this.myFlowLayoutPanel.SuspendLayout();
            this.myMainPanel.SuspendLayout();
            base.SuspendLayout();
            this.myFlowLayoutPanel.AutoSize = true;
            this.myFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKey1);
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKey2);
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKey3);
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKey4);
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKey5);
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKey6);
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKey7);
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKey8);
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKey9);
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKeyStar);
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKey0);
            this.myFlowLayoutPanel.Controls.Add(this.myFixedKeyHash);
            this.myFlowLayoutPanel.Location = new Point(3, 15);
            this.myFlowLayoutPanel.Margin = new Padding(3, 15, 3, 3);
            this.myFlowLayoutPanel.Name = "myFlowLayoutPanel";
            this.myFlowLayoutPanel.Padding = new Padding(3);
            this.myFlowLayoutPanel.Size = new Size(0x72, 150);
            this.myFlowLayoutPanel.TabIndex = 2;
            this.myFixedKey1.Anchor = AnchorStyles.None;
            this.myFixedKey1.Caption = "1";
            this.myFixedKey1.id = 0;
            this.myFixedKey1.Image = null;
            this.myFixedKey1.Location = new Point(6, 6);
            this.myFixedKey1.Name = "myFixedKey1";
            this.myFixedKey1.Size = new Size(30, 30);
            this.myFixedKey1.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKey1.TabIndex = 12;
            this.myFixedKey1.TabStop = false;
            this.myFixedKey2.Anchor = AnchorStyles.None;
            this.myFixedKey2.Caption = "2";
            this.myFixedKey2.id = 0;
            this.myFixedKey2.Image = null;
            this.myFixedKey2.Location = new Point(0x2a, 6);
            this.myFixedKey2.Name = "myFixedKey2";
            this.myFixedKey2.Size = new Size(30, 30);
            this.myFixedKey2.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKey2.TabIndex = 13;
            this.myFixedKey2.TabStop = false;
            this.myFixedKey3.Anchor = AnchorStyles.None;
            this.myFixedKey3.Caption = "3";
            this.myFixedKey3.id = 0;
            this.myFixedKey3.Image = null;
            this.myFixedKey3.Location = new Point(0x4e, 6);
            this.myFixedKey3.Name = "myFixedKey3";
            this.myFixedKey3.Size = new Size(30, 30);
            this.myFixedKey3.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKey3.TabIndex = 14;
            this.myFixedKey3.TabStop = false;
            this.myFixedKey4.Anchor = AnchorStyles.None;
            this.myFixedKey4.Caption = "4";
            this.myFixedKey4.id = 0;
            this.myFixedKey4.Image = null;
            this.myFixedKey4.Location = new Point(6, 0x2a);
            this.myFixedKey4.Name = "myFixedKey4";
            this.myFixedKey4.Size = new Size(30, 30);
            this.myFixedKey4.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKey4.TabIndex = 15;
            this.myFixedKey4.TabStop = false;
            this.myFixedKey5.Anchor = AnchorStyles.None;
            this.myFixedKey5.Caption = "5";
            this.myFixedKey5.id = 0;
            this.myFixedKey5.Image = null;
            this.myFixedKey5.Location = new Point(0x2a, 0x2a);
            this.myFixedKey5.Name = "myFixedKey5";
            this.myFixedKey5.Size = new Size(30, 30);
            this.myFixedKey5.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKey5.TabIndex = 0x10;
            this.myFixedKey5.TabStop = false;
            this.myFixedKey6.Anchor = AnchorStyles.None;
            this.myFixedKey6.Caption = "6";
            this.myFixedKey6.id = 0;
            this.myFixedKey6.Image = null;
            this.myFixedKey6.Location = new Point(0x4e, 0x2a);
            this.myFixedKey6.Name = "myFixedKey6";
            this.myFixedKey6.Size = new Size(30, 30);
            this.myFixedKey6.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKey6.TabIndex = 0x11;
            this.myFixedKey6.TabStop = false;
            this.myFixedKey7.Anchor = AnchorStyles.None;
            this.myFixedKey7.Caption = "7";
            this.myFixedKey7.id = 0;
            this.myFixedKey7.Image = null;
            this.myFixedKey7.ImeMode = ImeMode.NoControl;
            this.myFixedKey7.Location = new Point(6, 0x4e);
            this.myFixedKey7.Name = "myFixedKey7";
            this.myFixedKey7.Size = new Size(30, 30);
            this.myFixedKey7.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKey7.TabIndex = 0x12;
            this.myFixedKey7.TabStop = false;
            this.myFixedKey8.Anchor = AnchorStyles.None;
            this.myFixedKey8.Caption = "8";
            this.myFixedKey8.id = 0;
            this.myFixedKey8.Image = null;
            this.myFixedKey8.Location = new Point(0x2a, 0x4e);
            this.myFixedKey8.Name = "myFixedKey8";
            this.myFixedKey8.Size = new Size(30, 30);
            this.myFixedKey8.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKey8.TabIndex = 0x13;
            this.myFixedKey8.TabStop = false;
            this.myFixedKey9.Anchor = AnchorStyles.None;
            this.myFixedKey9.Caption = "9";
            this.myFixedKey9.id = 0;
            this.myFixedKey9.Image = null;
            this.myFixedKey9.Location = new Point(0x4e, 0x4e);
            this.myFixedKey9.Name = "myFixedKey9";
            this.myFixedKey9.Size = new Size(30, 30);
            this.myFixedKey9.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKey9.TabIndex = 20;
            this.myFixedKey9.TabStop = false;
            this.myFixedKeyStar.Anchor = AnchorStyles.None;
            this.myFixedKeyStar.Caption = "";
            this.myFixedKeyStar.Font = new System.Drawing.Font("Microsoft Sans Serif", 14f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.myFixedKeyStar.id = 0;
            this.myFixedKeyStar.Image = ((Bitmap)(resources.GetObject("myFixedKeyStar.Image")));
            this.myFixedKeyStar.Location = new Point(6, 0x72);
            this.myFixedKeyStar.Name = "myFixedKeyStar";
            this.myFixedKeyStar.Size = new Size(30, 30);
            this.myFixedKeyStar.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKeyStar.TabIndex = 0x15;
            this.myFixedKeyStar.TabStop = false;
            this.myFixedKey0.Anchor = AnchorStyles.None;
            this.myFixedKey0.Caption = "0";
            this.myFixedKey0.id = 0;
            this.myFixedKey0.Image = null;
            this.myFixedKey0.Location = new Point(0x2a, 0x72);
            this.myFixedKey0.Name = "myFixedKey0";
            this.myFixedKey0.Size = new Size(30, 30);
            this.myFixedKey0.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKey0.TabIndex = 0x16;
            this.myFixedKey0.TabStop = false;
            this.myFixedKeyHash.Anchor = AnchorStyles.None;
            this.myFixedKeyHash.Caption = "#";
            this.myFixedKeyHash.id = 0;
            this.myFixedKeyHash.Image = null;
            this.myFixedKeyHash.Location = new Point(0x4e, 0x72);
            this.myFixedKeyHash.Name = "myFixedKeyHash";
            this.myFixedKeyHash.Size = new Size(30, 30);
            this.myFixedKeyHash.State = Elderix.Suite.GuiLib.ANumberKey.ButtonState.NORMAL;
            this.myFixedKeyHash.TabIndex = 0x17;
            this.myFixedKeyHash.TabStop = false;
            this.myMainPanel.Controls.Add(this.myFlowLayoutPanel);
            this.myMainPanel.Dock = DockStyle.Fill;
            this.myMainPanel.Location = new Point(1, 20);
            this.myMainPanel.Name = "myMainPanel";
            this.myMainPanel.Size = new Size(0x79, 0xb2);
            this.myMainPanel.TabIndex = 4;
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ShowIcon = false; // before ClientSize: Mono sizes the client without the frame this style adds
            this.ClientSize = new Size(0x7b, 220);
            base.Controls.Add(this.myMainPanel);
            base.DoNotClose = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Dialpad";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Sticky = true;
            this.Text = "Dialpad";
            this.Load += new EventHandler(this.onLoad);
            base.Controls.SetChildIndex(this.myMainPanel, 0);
            this.myFlowLayoutPanel.ResumeLayout(false);
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            base.ResumeLayout(false);
        }

        private void onLoad(object sender, EventArgs e)
        {
            FormUtil.loadAndApplySettings(this, FormUtil.OPACITY | FormUtil.LOCATION);
        }

        /// <summary>Property On</summary>
        public bool On
        {
            // True after the user opens the form and false after the user closes it, through the
            // two overrides below; outside code may also set it.
            get
            {
                return this.myOn;
            }
            set
            {
                this.myOn = value;
            }
        }

        protected override void FormOpenedByUser()
        {
            this.On = true;
        }

        protected override void FormClosedByUser()
        {
            this.On = false;
        }

        #region Fields

        private NumberKey myFixedKey1;
        private NumberKey myFixedKey2;
        private NumberKey myFixedKey3;
        private NumberKey myFixedKey4;
        private NumberKey myFixedKey5;
        private NumberKey myFixedKey6;
        private NumberKey myFixedKey7;
        private NumberKey myFixedKey8;
        private NumberKey myFixedKey9;
        private NumberKey myFixedKeyStar;
        private NumberKey myFixedKey0;
        private NumberKey myFixedKeyHash;
        private FlowLayoutPanel myFlowLayoutPanel;
        private FlowLayoutPanel myMainPanel;
        private IContainer components;
        private bool myOn;

        #endregion
    }
}
