/*
 * A modal audio settings dialog that shows the stored media settings and writes the user's changes
 * back. The constructor builds the controls, localizes their text and sets the two device icons.
 * The caller then runs init, which loads a MediaInfo and fills the device lists, feature
 * checkboxes and volume sliders from it. Every change to a control enables Apply. Apply, or Ok
 * while Apply is enabled, runs apply, which saves the same MediaInfo and pushes the volumes to the
 * Media singleton, so init must run before either button is used.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using Elderix.Suite.GuiLib;
using NLog;

namespace Ui
{
    public class AAudioSettings : ASuiteForm
    {
        /// <summary>
        /// Set only by init and read and written by apply, so it stays null until init has run.
        /// </summary>
        App.MediaInfo myMediaInfo;
        private Elderix.Suite.GuiLib.AGroupBox myVoiceOutGroupbox;
        private System.Windows.Forms.FlowLayoutPanel myVoiceLayoutPanel;
        private System.Windows.Forms.PictureBox myVoiceInPicturebox;
        private Elderix.Suite.GuiLib.ACueComboBox myVoiceInComboBox;
        private System.Windows.Forms.PictureBox myVoiceOutPicturebox;
        private Elderix.Suite.GuiLib.ACueComboBox myVoiceOutComboBox;
        private Elderix.Suite.GuiLib.AGroupBox myVoiceAdvancedGroupbox;
        private System.Windows.Forms.FlowLayoutPanel myVoiceAdvancedLayoutPanel;
        private Elderix.Suite.GuiLib.ACheckBox myAgcCheckbox;
        private Elderix.Suite.GuiLib.ACheckBox myAecCheckbox;
        private Elderix.Suite.GuiLib.ACheckBox myNrCheckbox;
        private Elderix.Suite.GuiLib.ACheckBox myPassbandCheckbox;
        private Elderix.Suite.GuiLib.ACheckBox myDirectSoundCheckbox;
        private Elderix.Suite.GuiLib.ACheckBox myVadCheckbox;
        private System.Windows.Forms.FlowLayoutPanel myButtonPanel;
        private Elderix.Suite.GuiLib.AButton myApplyButton;
        private Elderix.Suite.GuiLib.AButton myCancelButton;
        private Elderix.Suite.GuiLib.AButton myOkButton;
        private Elderix.Suite.GuiLib.ATrackBar myInputVolumeTrackBar;
        private Elderix.Suite.GuiLib.ATrackBar myOutputVolumeTrackBar;
        private Elderix.Suite.GuiLib.AGroupBox myInputGroupBox;
        private Elderix.Suite.GuiLib.AGroupBox myOutputGroupBox;
        private System.ComponentModel.Container components = null;
 
        public AAudioSettings() : base(FormManager.getInstance().getFormManager())
        {
            this.InitializeComponent();

            // Globalization
            this.globalizeText();

            // Set Icons
            ResourceManager res_man = new ResourceManager("Ui.Images", Assembly.GetExecutingAssembly());

            // Takes the 32 by 32 image from the resource icon and converts it to a bitmap, because
            // the PictureBox shows an Image rather than an Icon.
            Icon icon = new Icon((Icon)(res_man.GetObject("mic")), 32, 32);
            this.myVoiceInPicturebox.Image = icon.ToBitmap();

            icon = new Icon((Icon)(res_man.GetObject("spkr")), 32, 32);
            this.myVoiceOutPicturebox.Image = icon.ToBitmap();
        }

        /// <summary>
        /// Builds a new MediaInfo on every call, so calling it again discards unsaved edits and
        /// reloads from storage. Its value assignments also fire the change handlers that enable
        /// Apply.
        /// </summary>
        public void init()
        {
            this.myMediaInfo = new App.MediaInfo();
            this.myMediaInfo.load();

            // Input Device
            this.myVoiceInComboBox.Items.Clear();
            this.myVoiceInComboBox.Items.AddRange(this.myMediaInfo.getInputDevices());
            // FindString picks the first item whose text starts with the stored name and returns
            // -1 when none does. With -1 the combo box has no selection, and apply then keeps the
            // stored device.
            this.myVoiceInComboBox.SelectedIndex = this.myVoiceInComboBox.FindString(this.myMediaInfo.inputDevice);

            // Output Device
            this.myVoiceOutComboBox.Items.Clear();
            this.myVoiceOutComboBox.Items.AddRange(this.myMediaInfo.getOutputDevices());
            this.myVoiceOutComboBox.SelectedIndex = this.myVoiceOutComboBox.FindString(this.myMediaInfo.outputDevice);
            
            // Advanced Settings
            this.myAgcCheckbox.Checked = this.myMediaInfo.useAgc;
            this.myAecCheckbox.Checked = this.myMediaInfo.useAec;
            this.myNrCheckbox.Checked = this.myMediaInfo.useNr;
            this.myPassbandCheckbox.Checked = this.myMediaInfo.usePassband;
            this.myVadCheckbox.Checked = this.myMediaInfo.useVad;
            this.myDirectSoundCheckbox.Checked = this.myMediaInfo.useDirectSound;

            // Current Levels
            myInputVolumeTrackBar.Value = App.Media.getInstance().getInputVolume() / 6500;
            // Integer division maps the device volume to a slider step, and apply multiplies by
            // the same 6500. For example, 32500 becomes step 5 and comes back as 32500, but 40000
            // becomes 6 and is written back as 39000.
            myOutputVolumeTrackBar.Value = App.Media.getInstance().getOutputVolume() / 6500;
        }
        /// <summary>
        /// Called only from Dispose(true), and it disposes the container only when one exists.
        /// </summary>
        private void disposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Copies every control into myMediaInfo, persists it with save, and then calls updateData
        /// on the Media singleton. Volumes are not stored in MediaInfo; they go straight to Media
        /// after that.
        /// </summary>
        private void apply()
        {            
            this.myMediaInfo.useAgc = this.myAgcCheckbox.Checked;
            this.myMediaInfo.useAec = this.myAecCheckbox.Checked;
            this.myMediaInfo.useNr = this.myNrCheckbox.Checked;
            this.myMediaInfo.usePassband = this.myPassbandCheckbox.Checked;
            this.myMediaInfo.useVad = this.myVadCheckbox.Checked;
            this.myMediaInfo.useDirectSound = this.myDirectSoundCheckbox.Checked;

            // A negative index means nothing is selected, for example when the stored device was
            // missing from the list, so the stored device name is kept.
            if (this.myVoiceInComboBox.SelectedIndex >= 0)
            {
                this.myMediaInfo.inputDevice = (string)this.myVoiceInComboBox.Items[this.myVoiceInComboBox.SelectedIndex];
            }

            if (this.myVoiceOutComboBox.SelectedIndex >= 0) 
            {
                this.myMediaInfo.outputDevice = (string)this.myVoiceOutComboBox.Items[this.myVoiceOutComboBox.SelectedIndex];
            }

            this.myMediaInfo.save();
            App.Media.getInstance().updateData();

            // Set Audio Volume
            App.Media.getInstance().setInputVolume(this.myInputVolumeTrackBar.Value * 6500);
            // Inverse of the scaling in init: slider step 5 becomes 32500.
            App.Media.getInstance().setOutputVolume(this.myOutputVolumeTrackBar.Value * 6500);
        }

        private void globalizeText()
        {
            // The title joins the client name and the localized tab name with " - ".
            this.Text = MileTraContext.getClient() + " - " + Language.getInstance().getString("Settings.Tabs.Audio.Name");

            // Voice
            this.myVoiceOutGroupbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Groupbox.VoiceOut");
            this.myInputGroupBox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Label.InputDevice");
            this.myOutputGroupBox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Label.OutputDevice");

            // Advanced
            this.myVoiceAdvancedGroupbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Groupbox.Advanced");
            this.myAgcCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Agc");
            this.myAecCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Aec");
            this.myNrCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Nr");
            this.myPassbandCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Passband");
            this.myVadCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Vad");
            this.myDirectSoundCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.DirectSound");
        }

        /// <summary>
        /// Handles a language change. When called off the UI thread, it queues itself on the UI
        /// thread with BeginInvoke and returns, then re-reads all texts and repaints.
        /// </summary>
        private void onLanguage()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(onLanguage));
            }
            else
            {
                this.globalizeText();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Input and output each pair an icon with a combo box stacked over a slider, inside group
        /// boxes stacked top-down. Every combo box, slider and checkbox sends its change event to
        /// onActivateApply, and Apply starts disabled. The button panel flows right to left, so
        /// Apply sits at the right and Ok at the left.
        /// </summary>
        private void InitializeComponent()
        {
            // Required method for Designer support - do not modify 
            // the contents of this method with the code editor.
            System.Windows.Forms.FlowLayoutPanel inputLayoutPanel;
            System.Windows.Forms.FlowLayoutPanel inputControlPanel;
            System.Windows.Forms.FlowLayoutPanel outputLayoutPanel;
            System.Windows.Forms.FlowLayoutPanel outputControlPanel;

            this.myVoiceInPicturebox = new System.Windows.Forms.PictureBox();
            this.myVoiceInComboBox = new Elderix.Suite.GuiLib.ACueComboBox();
            this.myInputVolumeTrackBar = new Elderix.Suite.GuiLib.ATrackBar();
            this.myVoiceOutPicturebox = new System.Windows.Forms.PictureBox();
            this.myVoiceOutComboBox = new Elderix.Suite.GuiLib.ACueComboBox();
            this.myOutputVolumeTrackBar = new Elderix.Suite.GuiLib.ATrackBar();
            this.myVoiceOutGroupbox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myVoiceLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myInputGroupBox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myOutputGroupBox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myVoiceAdvancedGroupbox = new Elderix.Suite.GuiLib.AGroupBox();
            this.myVoiceAdvancedLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myAgcCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myAecCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myNrCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myPassbandCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myVadCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myDirectSoundCheckbox = new Elderix.Suite.GuiLib.ACheckBox();
            this.myButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myApplyButton = new Elderix.Suite.GuiLib.AButton();
            this.myCancelButton = new Elderix.Suite.GuiLib.AButton();
            this.myOkButton = new Elderix.Suite.GuiLib.AButton();
            inputLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            inputControlPanel = new System.Windows.Forms.FlowLayoutPanel();
            outputLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            outputControlPanel = new System.Windows.Forms.FlowLayoutPanel();
            inputLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceInPicturebox)).BeginInit();
            inputControlPanel.SuspendLayout();
            outputLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceOutPicturebox)).BeginInit();
            outputControlPanel.SuspendLayout();
            ((System.Windows.Forms.Control)(this.myVoiceOutGroupbox)).SuspendLayout();
            this.myVoiceLayoutPanel.SuspendLayout();
            ((System.Windows.Forms.Control)(this.myInputGroupBox)).SuspendLayout();
            ((System.Windows.Forms.Control)(this.myOutputGroupBox)).SuspendLayout();
            ((System.Windows.Forms.Control)(this.myVoiceAdvancedGroupbox)).SuspendLayout();
            this.myVoiceAdvancedLayoutPanel.SuspendLayout();
            this.myButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // inputLayoutPanel
            // 
            inputLayoutPanel.AutoSize = true;
            inputLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            inputLayoutPanel.Controls.Add((System.Windows.Forms.Control)this.myVoiceInPicturebox);
            inputLayoutPanel.Controls.Add((System.Windows.Forms.Control)inputControlPanel);
            inputLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            inputLayoutPanel.Location = new System.Drawing.Point(3, 16);
            inputLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            inputLayoutPanel.Name = "inputLayoutPanel";
            inputLayoutPanel.Size = new System.Drawing.Size(312, 70);
            inputLayoutPanel.TabIndex = 0;
            // 
            // myVoiceInPicturebox
            // 
            this.myVoiceInPicturebox.Location = new System.Drawing.Point(3, 3);
            this.myVoiceInPicturebox.Name = "myVoiceInPicturebox";
            this.myVoiceInPicturebox.Size = new System.Drawing.Size(32, 32);
            this.myVoiceInPicturebox.TabIndex = 3;
            this.myVoiceInPicturebox.TabStop = false;
            // 
            // inputControlPanel
            // 
            inputControlPanel.AutoSize = true;
            inputControlPanel.Controls.Add((System.Windows.Forms.Control)this.myVoiceInComboBox);
            inputControlPanel.Controls.Add((System.Windows.Forms.Control)this.myInputVolumeTrackBar);
            inputControlPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            inputControlPanel.Location = new System.Drawing.Point(41, 3);
            inputControlPanel.Name = "inputControlPanel";
            inputControlPanel.Size = new System.Drawing.Size(267, 64);
            inputControlPanel.TabIndex = 2;
            // 
            // myVoiceInComboBox
            // 
            this.myVoiceInComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myVoiceInComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myVoiceInComboBox.FormattingEnabled = true;
            this.myVoiceInComboBox.Location = new System.Drawing.Point(3, 8);
            this.myVoiceInComboBox.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myVoiceInComboBox.Name = "myVoiceInComboBox";
            this.myVoiceInComboBox.Size = new System.Drawing.Size(261, 22);
            this.myVoiceInComboBox.TabIndex = 0;
            this.myVoiceInComboBox.SelectedIndexChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myInputVolumeTrackBar
            // 
            this.myInputVolumeTrackBar.AutoSize = false;
            this.myInputVolumeTrackBar.Location = new System.Drawing.Point(3, 36);
            this.myInputVolumeTrackBar.Name = "myInputVolumeTrackBar";
            this.myInputVolumeTrackBar.Size = new System.Drawing.Size(261, 25);
            this.myInputVolumeTrackBar.TabIndex = 1;
            this.myInputVolumeTrackBar.TabStop = true;
            this.myInputVolumeTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.myInputVolumeTrackBar.ValueChanged += new System.EventHandler(this.onActivateApply);
            // 
            // outputLayoutPanel
            // 
            outputLayoutPanel.AutoSize = true;
            outputLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            outputLayoutPanel.Controls.Add((System.Windows.Forms.Control)this.myVoiceOutPicturebox);
            outputLayoutPanel.Controls.Add((System.Windows.Forms.Control)outputControlPanel);
            outputLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            outputLayoutPanel.Location = new System.Drawing.Point(3, 16);
            outputLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            outputLayoutPanel.Name = "outputLayoutPanel";
            outputLayoutPanel.Size = new System.Drawing.Size(312, 70);
            outputLayoutPanel.TabIndex = 1;
            // 
            // myVoiceOutPicturebox
            // 
            this.myVoiceOutPicturebox.Location = new System.Drawing.Point(3, 3);
            this.myVoiceOutPicturebox.Name = "myVoiceOutPicturebox";
            this.myVoiceOutPicturebox.Size = new System.Drawing.Size(32, 32);
            this.myVoiceOutPicturebox.TabIndex = 3;
            this.myVoiceOutPicturebox.TabStop = false;
            // 
            // outputControlPanel
            // 
            outputControlPanel.AutoSize = true;
            outputControlPanel.Controls.Add((System.Windows.Forms.Control)this.myVoiceOutComboBox);
            outputControlPanel.Controls.Add((System.Windows.Forms.Control)this.myOutputVolumeTrackBar);
            outputControlPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            outputControlPanel.Location = new System.Drawing.Point(41, 3);
            outputControlPanel.Name = "outputControlPanel";
            outputControlPanel.Size = new System.Drawing.Size(267, 64);
            outputControlPanel.TabIndex = 2;
            // 
            // myVoiceOutComboBox
            // 
            this.myVoiceOutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myVoiceOutComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myVoiceOutComboBox.FormattingEnabled = true;
            this.myVoiceOutComboBox.Location = new System.Drawing.Point(3, 8);
            this.myVoiceOutComboBox.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myVoiceOutComboBox.Name = "myVoiceOutComboBox";
            this.myVoiceOutComboBox.Size = new System.Drawing.Size(261, 22);
            this.myVoiceOutComboBox.TabIndex = 0;
            this.myVoiceOutComboBox.SelectedIndexChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myOutputVolumeTrackBar
            // 
            this.myOutputVolumeTrackBar.AutoSize = false;
            this.myOutputVolumeTrackBar.Location = new System.Drawing.Point(3, 36);
            this.myOutputVolumeTrackBar.Name = "myOutputVolumeTrackBar";
            this.myOutputVolumeTrackBar.Size = new System.Drawing.Size(261, 25);
            this.myOutputVolumeTrackBar.TabIndex = 1;
            this.myOutputVolumeTrackBar.TabStop = true;
            this.myOutputVolumeTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.myOutputVolumeTrackBar.ValueChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myVoiceOutGroupbox
            // 
            this.myVoiceOutGroupbox.AutoSize = true;
            this.myVoiceOutGroupbox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myVoiceOutGroupbox.Controls.Add((System.Windows.Forms.Control)this.myVoiceLayoutPanel);
            this.myVoiceOutGroupbox.Location = new System.Drawing.Point(5, 21);
            this.myVoiceOutGroupbox.Name = "myVoiceOutGroupbox";
            this.myVoiceOutGroupbox.Size = new System.Drawing.Size(334, 403);
            this.myVoiceOutGroupbox.TabIndex = 0;
            this.myVoiceOutGroupbox.TabStop = false;
            this.myVoiceOutGroupbox.Text = "Voice";
            // 
            // myVoiceLayoutPanel
            // 
            this.myVoiceLayoutPanel.AutoSize = true;
            this.myVoiceLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myVoiceLayoutPanel.Controls.Add((System.Windows.Forms.Control)this.myInputGroupBox);
            this.myVoiceLayoutPanel.Controls.Add((System.Windows.Forms.Control)this.myOutputGroupBox);
            this.myVoiceLayoutPanel.Controls.Add((System.Windows.Forms.Control)this.myVoiceAdvancedGroupbox);
            this.myVoiceLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myVoiceLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.myVoiceLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.myVoiceLayoutPanel.Name = "myVoiceLayoutPanel";
            this.myVoiceLayoutPanel.Padding = new System.Windows.Forms.Padding(2);
            this.myVoiceLayoutPanel.Size = new System.Drawing.Size(328, 384);
            this.myVoiceLayoutPanel.TabIndex = 0;
            this.myVoiceLayoutPanel.WrapContents = false;
            // 
            // myInputGroupBox
            // 
            this.myInputGroupBox.Controls.Add((System.Windows.Forms.Control)inputLayoutPanel);
            this.myInputGroupBox.Location = new System.Drawing.Point(5, 5);
            this.myInputGroupBox.Name = "myInputGroupBox";
            this.myInputGroupBox.Size = new System.Drawing.Size(318, 89);
            this.myInputGroupBox.TabIndex = 2;
            this.myInputGroupBox.TabStop = false;
            this.myInputGroupBox.Text = "Input  device";
            // 
            // myOutputGroupBox
            // 
            this.myOutputGroupBox.Controls.Add((System.Windows.Forms.Control)outputLayoutPanel);
            this.myOutputGroupBox.Location = new System.Drawing.Point(5, 100);
            this.myOutputGroupBox.Name = "myOutputGroupBox";
            this.myOutputGroupBox.Size = new System.Drawing.Size(318, 89);
            this.myOutputGroupBox.TabIndex = 3;
            this.myOutputGroupBox.TabStop = false;
            this.myOutputGroupBox.Text = "Output device";
            // 
            // myVoiceAdvancedGroupbox
            // 
            this.myVoiceAdvancedGroupbox.Controls.Add((System.Windows.Forms.Control)this.myVoiceAdvancedLayoutPanel);
            this.myVoiceAdvancedGroupbox.Location = new System.Drawing.Point(5, 202);
            this.myVoiceAdvancedGroupbox.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.myVoiceAdvancedGroupbox.Name = "myVoiceAdvancedGroupbox";
            this.myVoiceAdvancedGroupbox.Size = new System.Drawing.Size(318, 177);
            this.myVoiceAdvancedGroupbox.TabIndex = 2;
            this.myVoiceAdvancedGroupbox.TabStop = false;
            this.myVoiceAdvancedGroupbox.Text = "Advanced";
            // 
            // myVoiceAdvancedLayoutPanel
            // 
            this.myVoiceAdvancedLayoutPanel.Controls.Add((System.Windows.Forms.Control)this.myAgcCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add((System.Windows.Forms.Control)this.myAecCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add((System.Windows.Forms.Control)this.myNrCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add((System.Windows.Forms.Control)this.myPassbandCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add((System.Windows.Forms.Control)this.myVadCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add((System.Windows.Forms.Control)this.myDirectSoundCheckbox);
            this.myVoiceAdvancedLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myVoiceAdvancedLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.myVoiceAdvancedLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.myVoiceAdvancedLayoutPanel.Name = "myVoiceAdvancedLayoutPanel";
            this.myVoiceAdvancedLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.myVoiceAdvancedLayoutPanel.Size = new System.Drawing.Size(312, 158);
            this.myVoiceAdvancedLayoutPanel.TabIndex = 0;
            // 
            // myAgcCheckbox
            // 
            this.myAgcCheckbox.AutoSize = true;
            this.myAgcCheckbox.Location = new System.Drawing.Point(8, 8);
            this.myAgcCheckbox.Name = "myAgcCheckbox";
            this.myAgcCheckbox.Size = new System.Drawing.Size(133, 18);
            this.myAgcCheckbox.TabIndex = 0;
            this.myAgcCheckbox.Text = "Automatic gain control";
            this.myAgcCheckbox.UseVisualStyleBackColor = true;
            this.myAgcCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myAecCheckbox
            // 
            this.myAecCheckbox.AutoSize = true;
            this.myAecCheckbox.Location = new System.Drawing.Point(8, 32);
            this.myAecCheckbox.Name = "myAecCheckbox";
            this.myAecCheckbox.Size = new System.Drawing.Size(161, 18);
            this.myAecCheckbox.TabIndex = 1;
            this.myAecCheckbox.Text = "Automatic echo cancellation";
            this.myAecCheckbox.UseVisualStyleBackColor = true;
            this.myAecCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myNrCheckbox
            // 
            this.myNrCheckbox.AutoSize = true;
            this.myNrCheckbox.Location = new System.Drawing.Point(8, 56);
            this.myNrCheckbox.Name = "myNrCheckbox";
            this.myNrCheckbox.Size = new System.Drawing.Size(101, 18);
            this.myNrCheckbox.TabIndex = 2;
            this.myNrCheckbox.Text = "Noise reduction";
            this.myNrCheckbox.UseVisualStyleBackColor = true;
            this.myNrCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myPassbandCheckbox
            // 
            this.myPassbandCheckbox.AutoSize = true;
            this.myPassbandCheckbox.Location = new System.Drawing.Point(8, 80);
            this.myPassbandCheckbox.Name = "myPassbandCheckbox";
            this.myPassbandCheckbox.Size = new System.Drawing.Size(98, 18);
            this.myPassbandCheckbox.TabIndex = 3;
            this.myPassbandCheckbox.Text = "Passband filter";
            this.myPassbandCheckbox.UseVisualStyleBackColor = true;
            this.myPassbandCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myVadCheckbox
            // 
            this.myVadCheckbox.AutoSize = true;
            this.myVadCheckbox.Location = new System.Drawing.Point(8, 104);
            this.myVadCheckbox.Name = "myVadCheckbox";
            this.myVadCheckbox.Size = new System.Drawing.Size(137, 18);
            this.myVadCheckbox.TabIndex = 4;
            this.myVadCheckbox.Text = "Voice activity detection";
            this.myVadCheckbox.UseVisualStyleBackColor = true;
            this.myVadCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myDirectSoundCheckbox
            // 
            this.myDirectSoundCheckbox.AutoSize = true;
            this.myDirectSoundCheckbox.Location = new System.Drawing.Point(8, 128);
            this.myDirectSoundCheckbox.Name = "myDirectSoundCheckbox";
            this.myDirectSoundCheckbox.Size = new System.Drawing.Size(87, 18);
            this.myDirectSoundCheckbox.TabIndex = 5;
            this.myDirectSoundCheckbox.Text = "Direct sound";
            this.myDirectSoundCheckbox.UseVisualStyleBackColor = true;
            this.myDirectSoundCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);
            // 
            // myButtonPanel
            // 
            this.myButtonPanel.AutoSize = true;
            this.myButtonPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myButtonPanel.Controls.Add((System.Windows.Forms.Control)this.myApplyButton);
            this.myButtonPanel.Controls.Add((System.Windows.Forms.Control)this.myCancelButton);
            this.myButtonPanel.Controls.Add((System.Windows.Forms.Control)this.myOkButton);
            this.myButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.myButtonPanel.Location = new System.Drawing.Point(93, 427);
            this.myButtonPanel.Name = "myButtonPanel";
            this.myButtonPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.myButtonPanel.Size = new System.Drawing.Size(243, 34);
            this.myButtonPanel.TabIndex = 1;
            // 
            // myApplyButton
            // 
            this.myApplyButton.Enabled = false;
            this.myApplyButton.Location = new System.Drawing.Point(165, 8);
            this.myApplyButton.Name = "myApplyButton";
            this.myApplyButton.Size = new System.Drawing.Size(75, 23);
            this.myApplyButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myApplyButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myApplyButton.TabIndex = 2;
            this.myApplyButton.Text = "Apply";
            this.myApplyButton.UseVisualStyleBackColor = true;
            this.myApplyButton.Click += new System.EventHandler(this.onApply);
            // 
            // myCancelButton
            // 
            this.myCancelButton.Location = new System.Drawing.Point(84, 8);
            this.myCancelButton.Name = "myCancelButton";
            this.myCancelButton.Size = new System.Drawing.Size(75, 23);
            this.myCancelButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myCancelButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myCancelButton.TabIndex = 1;
            this.myCancelButton.Text = "Cancel";
            this.myCancelButton.UseVisualStyleBackColor = true;
            this.myCancelButton.Click += new System.EventHandler(this.onCancel);
            // 
            // myOkButton
            // 
            this.myOkButton.Location = new System.Drawing.Point(3, 8);
            this.myOkButton.Name = "myOkButton";
            this.myOkButton.Size = new System.Drawing.Size(75, 23);
            this.myOkButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
            this.myOkButton.StringAlignment = System.Drawing.StringAlignment.Center;
            this.myOkButton.TabIndex = 0;
            this.myOkButton.Text = "Ok";
            this.myOkButton.UseVisualStyleBackColor = true;
            this.myOkButton.Click += new System.EventHandler(this.onOk);
            // 
            // AAudioSettings
            // 
            this.AcceptButton = this.myOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 480);
            this.Controls.Add((System.Windows.Forms.Control)this.myVoiceOutGroupbox);
            this.Controls.Add((System.Windows.Forms.Control)this.myButtonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AAudioSettings";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.onLoad);
            this.Controls.SetChildIndex((System.Windows.Forms.Control)this.myVoiceOutGroupbox, 0);
            this.Controls.SetChildIndex((System.Windows.Forms.Control)this.myButtonPanel, 0); // in front: Mono's fonts make the group box reach it
            inputLayoutPanel.ResumeLayout(false);
            inputLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceInPicturebox)).EndInit();
            inputControlPanel.ResumeLayout(false);
            outputLayoutPanel.ResumeLayout(false);
            outputLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceOutPicturebox)).EndInit();
            outputControlPanel.ResumeLayout(false);
            ((System.Windows.Forms.Control)(this.myVoiceOutGroupbox)).ResumeLayout(false);
            ((System.Windows.Forms.Control)(this.myVoiceOutGroupbox)).PerformLayout();
            this.myVoiceLayoutPanel.ResumeLayout(false);
            ((System.Windows.Forms.Control)(this.myInputGroupBox)).ResumeLayout(false);
            ((System.Windows.Forms.Control)(this.myInputGroupBox)).PerformLayout();
            ((System.Windows.Forms.Control)(this.myOutputGroupBox)).ResumeLayout(false);
            ((System.Windows.Forms.Control)(this.myOutputGroupBox)).PerformLayout();
            ((System.Windows.Forms.Control)(this.myVoiceAdvancedGroupbox)).ResumeLayout(false);
            this.myVoiceAdvancedLayoutPanel.ResumeLayout(false);
            this.myVoiceAdvancedLayoutPanel.PerformLayout();
            this.myButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// An enabled Apply button marks changes that are not yet applied. If Apply was already
        /// pressed, Ok only closes.
        /// </summary>
        private void onOk(object sender, EventArgs e)
        {
            if (this.myApplyButton.Enabled)
            {
                this.apply();
            }
            this.Close();
        }

        private void onCancel(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Disabling Apply afterwards keeps Ok from applying the same settings twice.
        /// </summary>
        private void onApply(object sender, EventArgs e)
        {
            this.apply();
            this.myApplyButton.Enabled = false;
        }

        private void onActivateApply(object sender, EventArgs e)
        {
            this.myApplyButton.Enabled = true;
        }

        /// <summary>
        /// Brings the dialog to the front and keeps it on top. It then disables Apply again,
        /// because init's value assignments fire change events that enable it.
        /// </summary>
        private void onLoad(object sender, EventArgs e)
        {                        
            Module1.SetForegroundWindow(this.Handle);
            this.TopLevel = true;
            this.TopMost = true;

            this.myApplyButton.Enabled = false;
        }

        // Engages corrupted-state exception handling (AccessViolationException etc.)
        // while the form is being disposed.
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(
            [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing
        )
        {
            // The finally block makes sure the base form is disposed even if disposing the
            // container throws.
            if (disposing == true) {
                try {
                    this.disposeComponents();
                } finally {
                    base.Dispose(true);
                }
            } else {
            base.Dispose(false);
            }
        }
    }
}
