/*
 * Shows a dialog for picking the audio input and output devices, their volumes and six processing
 * options. init loads stored settings into a fresh App.MediaInfo, fills the device lists and
 * checkboxes from it, and reads the current volumes from the App.Media singleton. Any change to a
 * combo box, track bar or checkbox enables Apply. Apply, or Ok while Apply is enabled, copies the
 * controls back into MediaInfo, saves it, calls updateData and writes volumes that differ. Cancel
 * closes without writing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Ui
{
    public class AudioSettings : Form
    {
        /// <summary>
        /// Null until init creates and loads it. apply reads and writes through it, so init must
        /// run before Apply or Ok can write.
        /// </summary>
        private App.MediaInfo myMediaInfo = null;

        private GroupBox myVoiceOutGroupbox;
        private FlowLayoutPanel myVoiceLayoutPanel;
        private FlowLayoutPanel myButtonPanel;
        private PictureBox myVoiceInPicturebox;
        private ComboBox myVoiceInComboBox;
        private PictureBox myVoiceOutPicturebox;
        private ComboBox myVoiceOutComboBox;
        private GroupBox myVoiceAdvancedGroupbox;
        private FlowLayoutPanel myVoiceAdvancedLayoutPanel;
        private CheckBox myAgcCheckbox;
        private CheckBox myAecCheckbox;
        private CheckBox myNrCheckbox;
        private CheckBox myPassbandCheckbox;
        private CheckBox myDirectSoundCheckbox;
        private CheckBox myVadCheckbox;
        private Button myApplyButton;
        private Button myCancelButton;
        private Button myOkButton;
        private TrackBar myInputVolumeTrackBar;
        private TrackBar myOutputVolumeTrackBar;
        private GroupBox myInputGroupBox;
        private GroupBox myOutputGroupBox;
        private System.ComponentModel.Container components = null;

        public AudioSettings()
        {
            // InitializeComponent must run first, because globalizeText and the image assignments
            // below write to controls it creates.
            InitializeComponent();
            {
                globalizeText();

                // Both icons come from the "Ui.Images" resource of this assembly. Each is
                // requested at 32 by 32 to match its picture box and is converted to a bitmap for
                // display.
                ResourceManager resourceManager = new ResourceManager("Ui.Images", Assembly.GetExecutingAssembly());
                Icon icons = new Icon((Icon)resourceManager.GetObject("mic"), 32, 32);
                myVoiceInPicturebox.Image = icons.ToBitmap();

                Icon icont = new Icon((Icon)resourceManager.GetObject("spkr"), 32, 32);
                myVoiceOutPicturebox.Image = icont.ToBitmap();
            }
        }

        public void init()
        {
            myMediaInfo = new App.MediaInfo();
            myMediaInfo.load();

            myVoiceInComboBox.Items.Clear();
            myVoiceInComboBox.Items.AddRange(myMediaInfo.getInputDevices());
            // FindString matches the start of an item, ignoring case, and returns -1 when nothing
            // matches. That leaves no row selected, so apply keeps the stored device name.
            myVoiceInComboBox.SelectedIndex = myVoiceInComboBox.FindString(myMediaInfo.inputDevice);

            myVoiceOutComboBox.Items.Clear();
            myVoiceOutComboBox.Items.AddRange(myMediaInfo.getOutputDevices());
            myVoiceOutComboBox.SelectedIndex = myVoiceOutComboBox.FindString(myMediaInfo.outputDevice);

            myAgcCheckbox.Checked = myMediaInfo.useAgc;
            myAecCheckbox.Checked = myMediaInfo.useAec;
            myNrCheckbox.Checked = myMediaInfo.useNr;
            myPassbandCheckbox.Checked = myMediaInfo.usePassband;
            myVadCheckbox.Checked = myMediaInfo.useVad;
            myDirectSoundCheckbox.Checked = myMediaInfo.useDirectSound;

            // Integer division maps the engine value onto the track bar's default 0 to 10 range.
            // For example, 40000 / 6500 gives 6 and drops the remainder of 1000.
            myInputVolumeTrackBar.Value = App.Media.getInstance().getInputVolume() / 6500;
            myOutputVolumeTrackBar.Value = App.Media.getInstance().getOutputVolume() / 6500;
        }

        protected override void Dispose(bool disposing)
        {
            // With managed disposal, the component container is released first, and finally runs
            // base disposal even if that throws. The finalizer path only calls the base.
            if (disposing)
            {
                try
                {
                    disposeComponents();
                }
                finally
                {
                    base.Dispose(disposing);
                }
                return;
            }

            base.Dispose(false);
        }

        private void disposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle &= ~0x00040000;
                createParams.ExStyle |= 0x00000080;
                return createParams;
            }
        }

        /// <summary>
        /// Devices are copied only when a row is selected, so an index of -1 keeps the earlier
        /// names. The settings are saved before updateData is called on the media singleton, and
        /// the volumes are compared and written after that.
        /// </summary>
        private void apply()
        {
            myMediaInfo.useAgc = myAgcCheckbox.Checked;
            myMediaInfo.useAec = myAecCheckbox.Checked;
            myMediaInfo.useNr = myNrCheckbox.Checked;
            myMediaInfo.usePassband = myPassbandCheckbox.Checked;
            myMediaInfo.useVad = myVadCheckbox.Checked;
            myMediaInfo.useDirectSound = myDirectSoundCheckbox.Checked;

            if (myVoiceInComboBox.SelectedIndex >= 0)
            {
                myMediaInfo.inputDevice = (string)myVoiceInComboBox.Items[myVoiceInComboBox.SelectedIndex];
            }

            if (myVoiceOutComboBox.SelectedIndex >= 0)
            {
                myMediaInfo.outputDevice = (string)myVoiceOutComboBox.Items[myVoiceOutComboBox.SelectedIndex];
            }

            myMediaInfo.save();
            App.Media.getInstance().updateData();

            // This multiplies back to the engine scale, so 10 gives 65000. A volume is written
            // only when its track bar no longer matches the engine, so an untouched volume keeps
            // any remainder dropped in init.
            if (myInputVolumeTrackBar.Value != App.Media.getInstance().getInputVolume() / 6500)
            {
                App.Media.getInstance().setInputVolume(myInputVolumeTrackBar.Value * 6500);
            }
            if (myOutputVolumeTrackBar.Value != App.Media.getInstance().getOutputVolume() / 6500)
            {
                App.Media.getInstance().setOutputVolume(myOutputVolumeTrackBar.Value * 6500);
            }
        }

        private void globalizeText()
        {
            // The title joins the client name from MileTraContext with the localized tab name.
            Text = MileTraContext.getClient() + " - " + Language.getInstance().getString("Settings.Tabs.Audio.Name");

            myVoiceOutGroupbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Groupbox.VoiceOut");
            myInputGroupBox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Label.InputDevice");
            myOutputGroupBox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Label.OutputDevice");
            myVoiceAdvancedGroupbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Groupbox.Advanced");

            myAgcCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Agc");
            myAecCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Aec");
            myNrCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Nr");
            myPassbandCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Passband");
            myVadCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.Vad");
            myDirectSoundCheckbox.Text = Language.getInstance().getString("Settings.Tabs.Audio.Checkbox.DirectSound");
        }

        private void onLanguage()
        {
            // When called off the UI thread, BeginInvoke queues this same method onto the form's
            // thread and returns without waiting. The queued call then passes this check.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(onLanguage));
                return;
            }

            globalizeText();
            Invalidate();
        }

        /// <summary>
        /// Builds the control tree. The voice group box holds a top-down panel with the input,
        /// output and advanced group boxes, and each device box holds an icon plus a panel with a
        /// combo box and a track bar. Every combo box, track bar and checkbox change goes to
        /// onActivateApply, the three buttons go to onOk, onCancel and onApply, and Load goes to
        /// onLoad. Apply starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.myVoiceOutGroupbox = new System.Windows.Forms.GroupBox();
            this.myVoiceLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();

            FlowLayoutPanel inputLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myVoiceInPicturebox = new System.Windows.Forms.PictureBox();
            FlowLayoutPanel inputControlPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myVoiceInComboBox = new System.Windows.Forms.ComboBox();
            this.myInputVolumeTrackBar = new System.Windows.Forms.TrackBar();

            FlowLayoutPanel outputLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myVoiceOutPicturebox = new System.Windows.Forms.PictureBox();
            FlowLayoutPanel outputControlPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myVoiceOutComboBox = new System.Windows.Forms.ComboBox();
            this.myOutputVolumeTrackBar = new System.Windows.Forms.TrackBar();

            this.myInputGroupBox = new System.Windows.Forms.GroupBox();
            this.myOutputGroupBox = new System.Windows.Forms.GroupBox();
            this.myVoiceAdvancedGroupbox = new System.Windows.Forms.GroupBox();
            this.myVoiceAdvancedLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myAgcCheckbox = new System.Windows.Forms.CheckBox();
            this.myAecCheckbox = new System.Windows.Forms.CheckBox();
            this.myNrCheckbox = new System.Windows.Forms.CheckBox();
            this.myPassbandCheckbox = new System.Windows.Forms.CheckBox();
            this.myVadCheckbox = new System.Windows.Forms.CheckBox();
            this.myDirectSoundCheckbox = new System.Windows.Forms.CheckBox();
            this.myButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myApplyButton = new System.Windows.Forms.Button();
            this.myCancelButton = new System.Windows.Forms.Button();
            this.myOkButton = new System.Windows.Forms.Button();

            inputLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceInPicturebox)).BeginInit();
            inputControlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myInputVolumeTrackBar)).BeginInit();
            outputLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceOutPicturebox)).BeginInit();
            outputControlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myOutputVolumeTrackBar)).BeginInit();
            this.myVoiceOutGroupbox.SuspendLayout();
            this.myVoiceLayoutPanel.SuspendLayout();
            this.myInputGroupBox.SuspendLayout();
            this.myOutputGroupBox.SuspendLayout();
            this.myVoiceAdvancedGroupbox.SuspendLayout();
            this.myVoiceAdvancedLayoutPanel.SuspendLayout();
            this.myButtonPanel.SuspendLayout();
            this.SuspendLayout();

            inputLayoutPanel.AutoSize = true;
            inputLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;

            inputLayoutPanel.Controls.Add(myVoiceInPicturebox);
            inputLayoutPanel.Controls.Add(inputControlPanel);
            inputLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            inputLayoutPanel.Location = new System.Drawing.Point(3, 16);
            inputLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            inputLayoutPanel.Name = "inputLayoutPanel";
            inputLayoutPanel.Size = new System.Drawing.Size(312, 70);
            inputLayoutPanel.TabIndex = 0;

            this.myVoiceInPicturebox.Location = new System.Drawing.Point(3, 3);
            this.myVoiceInPicturebox.Name = "myVoiceInPicturebox";
            this.myVoiceInPicturebox.Size = new System.Drawing.Size(32, 32);
            this.myVoiceInPicturebox.TabIndex = 3;
            this.myVoiceInPicturebox.TabStop = false;

            inputControlPanel.AutoSize = true;
            inputControlPanel.Controls.Add(myVoiceInComboBox);
            inputControlPanel.Controls.Add(myInputVolumeTrackBar);
            inputControlPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            inputControlPanel.Location = new System.Drawing.Point(41, 3);
            inputControlPanel.Name = "inputControlPanel";
            inputControlPanel.Size = new System.Drawing.Size(267, 63);
            inputControlPanel.TabIndex = 2;

            this.myVoiceInComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myVoiceInComboBox.FormattingEnabled = true;
            this.myVoiceInComboBox.Location = new System.Drawing.Point(3, 8);
            this.myVoiceInComboBox.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myVoiceInComboBox.Name = "myVoiceInComboBox";
            this.myVoiceInComboBox.Size = new System.Drawing.Size(261, 21);
            this.myVoiceInComboBox.TabIndex = 0;
            this.myVoiceInComboBox.SelectedIndexChanged += new System.EventHandler(this.onActivateApply);

            this.myInputVolumeTrackBar.AutoSize = false;
            this.myInputVolumeTrackBar.Location = new System.Drawing.Point(3, 35);
            this.myInputVolumeTrackBar.Name = "myInputVolumeTrackBar";
            this.myInputVolumeTrackBar.Size = new System.Drawing.Size(261, 25);
            this.myInputVolumeTrackBar.TabIndex = 1;
            this.myInputVolumeTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.myInputVolumeTrackBar.ValueChanged += new System.EventHandler(this.onActivateApply);

            outputLayoutPanel.AutoSize = true;
            outputLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;

            outputLayoutPanel.Controls.Add(myVoiceOutPicturebox);
            outputLayoutPanel.Controls.Add(outputControlPanel);
            outputLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            outputLayoutPanel.Location = new System.Drawing.Point(3, 16);
            outputLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            outputLayoutPanel.Name = "outputLayoutPanel";
            outputLayoutPanel.Size = new System.Drawing.Size(312, 70);
            outputLayoutPanel.TabIndex = 1;

            this.myVoiceOutPicturebox.Location = new System.Drawing.Point(3, 3);
            this.myVoiceOutPicturebox.Name = "myVoiceOutPicturebox";
            this.myVoiceOutPicturebox.Size = new System.Drawing.Size(32, 32);
            this.myVoiceOutPicturebox.TabIndex = 3;
            this.myVoiceOutPicturebox.TabStop = false;

            outputControlPanel.AutoSize = true;
            outputControlPanel.Controls.Add(myVoiceOutComboBox);
            outputControlPanel.Controls.Add(myOutputVolumeTrackBar);
            outputControlPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            outputControlPanel.Location = new System.Drawing.Point(41, 3);
            outputControlPanel.Name = "outputControlPanel";
            outputControlPanel.Size = new System.Drawing.Size(267, 63);
            outputControlPanel.TabIndex = 2;

            this.myVoiceOutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myVoiceOutComboBox.FormattingEnabled = true;
            this.myVoiceOutComboBox.Location = new System.Drawing.Point(3, 8);
            this.myVoiceOutComboBox.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.myVoiceOutComboBox.Name = "myVoiceOutComboBox";
            this.myVoiceOutComboBox.Size = new System.Drawing.Size(261, 21);
            this.myVoiceOutComboBox.TabIndex = 0;
            this.myVoiceOutComboBox.SelectedIndexChanged += new System.EventHandler(this.onActivateApply);

            this.myOutputVolumeTrackBar.AutoSize = false;
            this.myOutputVolumeTrackBar.Location = new System.Drawing.Point(3, 35);
            this.myOutputVolumeTrackBar.Name = "myOutputVolumeTrackBar";
            this.myOutputVolumeTrackBar.Size = new System.Drawing.Size(261, 25);
            this.myOutputVolumeTrackBar.TabIndex = 1;
            this.myOutputVolumeTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.myOutputVolumeTrackBar.ValueChanged += new System.EventHandler(this.onActivateApply);

            this.myVoiceOutGroupbox.AutoSize = true;
            this.myVoiceOutGroupbox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myVoiceOutGroupbox.Controls.Add(myVoiceLayoutPanel);
            this.myVoiceOutGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.myVoiceOutGroupbox.Location = new System.Drawing.Point(2, 2);
            this.myVoiceOutGroupbox.Name = "myVoiceOutGroupbox";
            this.myVoiceOutGroupbox.Size = new System.Drawing.Size(333, 403);
            this.myVoiceOutGroupbox.TabIndex = 0;
            this.myVoiceOutGroupbox.TabStop = false;
            this.myVoiceOutGroupbox.Text = "Voice";

            this.myVoiceLayoutPanel.AutoSize = true;
            this.myVoiceLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myVoiceLayoutPanel.Controls.Add(myInputGroupBox);
            this.myVoiceLayoutPanel.Controls.Add(myOutputGroupBox);
            this.myVoiceLayoutPanel.Controls.Add(myVoiceAdvancedGroupbox);
            this.myVoiceLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myVoiceLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.myVoiceLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.myVoiceLayoutPanel.Name = "myVoiceLayoutPanel";
            this.myVoiceLayoutPanel.Padding = new System.Windows.Forms.Padding(2);
            this.myVoiceLayoutPanel.Size = new System.Drawing.Size(327, 384);
            this.myVoiceLayoutPanel.TabIndex = 0;
            this.myVoiceLayoutPanel.WrapContents = false;

            this.myInputGroupBox.Controls.Add(inputLayoutPanel);
            this.myInputGroupBox.Location = new System.Drawing.Point(5, 5);
            this.myInputGroupBox.Name = "myInputGroupBox";
            this.myInputGroupBox.Size = new System.Drawing.Size(318, 89);
            this.myInputGroupBox.TabIndex = 2;
            this.myInputGroupBox.TabStop = false;
            this.myInputGroupBox.Text = "Input  device";

            this.myOutputGroupBox.Controls.Add(outputLayoutPanel);
            this.myOutputGroupBox.Location = new System.Drawing.Point(5, 100);
            this.myOutputGroupBox.Name = "myOutputGroupBox";
            this.myOutputGroupBox.Size = new System.Drawing.Size(318, 89);
            this.myOutputGroupBox.TabIndex = 3;
            this.myOutputGroupBox.TabStop = false;
            this.myOutputGroupBox.Text = "Output device";

            this.myVoiceAdvancedGroupbox.Controls.Add(myVoiceAdvancedLayoutPanel);
            this.myVoiceAdvancedGroupbox.Location = new System.Drawing.Point(5, 202);
            this.myVoiceAdvancedGroupbox.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.myVoiceAdvancedGroupbox.Name = "myVoiceAdvancedGroupbox";
            this.myVoiceAdvancedGroupbox.Size = new System.Drawing.Size(318, 177);
            this.myVoiceAdvancedGroupbox.TabIndex = 2;
            this.myVoiceAdvancedGroupbox.TabStop = false;
            this.myVoiceAdvancedGroupbox.Text = "Advanced";

            this.myVoiceAdvancedLayoutPanel.Controls.Add(myAgcCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add(myAecCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add(myNrCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add(myPassbandCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add(myVadCheckbox);
            this.myVoiceAdvancedLayoutPanel.Controls.Add(myDirectSoundCheckbox);
            this.myVoiceAdvancedLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myVoiceAdvancedLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.myVoiceAdvancedLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.myVoiceAdvancedLayoutPanel.Name = "myVoiceAdvancedLayoutPanel";
            this.myVoiceAdvancedLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.myVoiceAdvancedLayoutPanel.Size = new System.Drawing.Size(312, 158);
            this.myVoiceAdvancedLayoutPanel.TabIndex = 0;

            this.myAgcCheckbox.AutoSize = true;
            this.myAgcCheckbox.Location = new System.Drawing.Point(8, 8);
            this.myAgcCheckbox.Name = "myAgcCheckbox";
            this.myAgcCheckbox.Size = new System.Drawing.Size(131, 17);
            this.myAgcCheckbox.TabIndex = 0;
            this.myAgcCheckbox.Text = "Automatic gain control";
            this.myAgcCheckbox.UseVisualStyleBackColor = true;
            this.myAgcCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);

            this.myAecCheckbox.AutoSize = true;
            this.myAecCheckbox.Location = new System.Drawing.Point(8, 31);
            this.myAecCheckbox.Name = "myAecCheckbox";
            this.myAecCheckbox.Size = new System.Drawing.Size(160, 17);
            this.myAecCheckbox.TabIndex = 1;
            this.myAecCheckbox.Text = "Automatic echo cancellation";
            this.myAecCheckbox.UseVisualStyleBackColor = true;
            this.myAecCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);

            this.myNrCheckbox.AutoSize = true;
            this.myNrCheckbox.Location = new System.Drawing.Point(8, 54);
            this.myNrCheckbox.Name = "myNrCheckbox";
            this.myNrCheckbox.Size = new System.Drawing.Size(100, 17);
            this.myNrCheckbox.TabIndex = 2;
            this.myNrCheckbox.Text = "Noise reduction";
            this.myNrCheckbox.UseVisualStyleBackColor = true;
            this.myNrCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);

            this.myPassbandCheckbox.AutoSize = true;
            this.myPassbandCheckbox.Location = new System.Drawing.Point(8, 77);
            this.myPassbandCheckbox.Name = "myPassbandCheckbox";
            this.myPassbandCheckbox.Size = new System.Drawing.Size(95, 17);
            this.myPassbandCheckbox.TabIndex = 3;
            this.myPassbandCheckbox.Text = "Passband filter";
            this.myPassbandCheckbox.UseVisualStyleBackColor = true;
            this.myPassbandCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);

            this.myVadCheckbox.AutoSize = true;
            this.myVadCheckbox.Location = new System.Drawing.Point(8, 100);
            this.myVadCheckbox.Name = "myVadCheckbox";
            this.myVadCheckbox.Size = new System.Drawing.Size(136, 17);
            this.myVadCheckbox.TabIndex = 4;
            this.myVadCheckbox.Text = "Voice activity detection";
            this.myVadCheckbox.UseVisualStyleBackColor = true;
            this.myVadCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);

            this.myDirectSoundCheckbox.AutoSize = true;
            this.myDirectSoundCheckbox.Location = new System.Drawing.Point(8, 123);
            this.myDirectSoundCheckbox.Name = "myDirectSoundCheckbox";
            this.myDirectSoundCheckbox.Size = new System.Drawing.Size(86, 17);
            this.myDirectSoundCheckbox.TabIndex = 5;
            this.myDirectSoundCheckbox.Text = "Direct sound";
            this.myDirectSoundCheckbox.UseVisualStyleBackColor = true;
            this.myDirectSoundCheckbox.CheckedChanged += new System.EventHandler(this.onActivateApply);

            this.myButtonPanel.AutoSize = true;
            this.myButtonPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myButtonPanel.Controls.Add(myApplyButton);
            this.myButtonPanel.Controls.Add(myCancelButton);
            this.myButtonPanel.Controls.Add(myOkButton);
            this.myButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.myButtonPanel.Location = new System.Drawing.Point(2, 405);
            this.myButtonPanel.Name = "myButtonPanel";
            this.myButtonPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.myButtonPanel.Size = new System.Drawing.Size(333, 34);
            this.myButtonPanel.TabIndex = 1;

            this.myApplyButton.Enabled = false;
            this.myApplyButton.Location = new System.Drawing.Point(255, 8);
            this.myApplyButton.Name = "myApplyButton";
            this.myApplyButton.Size = new System.Drawing.Size(75, 23);
            this.myApplyButton.TabIndex = 2;
            this.myApplyButton.Text = "Apply";
            this.myApplyButton.UseVisualStyleBackColor = true;
            this.myApplyButton.Click += new System.EventHandler(this.onApply);

            this.myCancelButton.Location = new System.Drawing.Point(174, 8);
            this.myCancelButton.Name = "myCancelButton";
            this.myCancelButton.Size = new System.Drawing.Size(75, 23);
            this.myCancelButton.TabIndex = 1;
            this.myCancelButton.Text = "Cancel";
            this.myCancelButton.UseVisualStyleBackColor = true;
            this.myCancelButton.Click += new System.EventHandler(this.onCancel);

            this.myOkButton.Location = new System.Drawing.Point(93, 8);
            this.myOkButton.Name = "myOkButton";
            this.myOkButton.Size = new System.Drawing.Size(75, 23);
            this.myOkButton.TabIndex = 0;
            this.myOkButton.Text = "Ok";
            this.myOkButton.UseVisualStyleBackColor = true;
            this.myOkButton.Click += new System.EventHandler(this.onOk);

            this.AcceptButton = this.myOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 441);
            this.AutoSize = true;
            this.Controls.Add(myVoiceOutGroupbox);
            this.Controls.Add(myButtonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AudioSettings";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.onLoad);

            inputLayoutPanel.ResumeLayout(false);
            inputLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceInPicturebox)).EndInit();
            inputControlPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myInputVolumeTrackBar)).EndInit();
            outputLayoutPanel.ResumeLayout(false);
            outputLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myVoiceOutPicturebox)).EndInit();
            outputControlPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myOutputVolumeTrackBar)).EndInit();
            this.myVoiceOutGroupbox.ResumeLayout(false);
            this.myVoiceOutGroupbox.PerformLayout();
            this.myVoiceLayoutPanel.ResumeLayout(false);
            this.myInputGroupBox.ResumeLayout(false);
            this.myInputGroupBox.PerformLayout();
            this.myOutputGroupBox.ResumeLayout(false);
            this.myOutputGroupBox.PerformLayout();
            this.myVoiceAdvancedGroupbox.ResumeLayout(false);
            this.myVoiceAdvancedLayoutPanel.ResumeLayout(false);
            this.myVoiceAdvancedLayoutPanel.PerformLayout();
            this.myButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Settings are written only when Apply is enabled, meaning a control changed since load or
        /// since the last apply. The form closes either way.
        /// </summary>
        private void onOk(object sender, System.EventArgs e)
        {
            if (myApplyButton.Enabled)
            {
                apply();
            }
            Close();
        }

        private void onCancel(object sender, System.EventArgs e)
        {
            Close();
        }

        private void onApply(object sender, System.EventArgs e)
        {
            apply();
            // Disabling Apply after writing means a following Ok closes without writing the same
            // settings again.
            myApplyButton.Enabled = false;
        }

        private void onActivateApply(object sender, System.EventArgs e)
        {
            myApplyButton.Enabled = true;
        }

        /// <summary>
        /// Setting the controls in init raises their change events, which enable Apply. When init
        /// runs before the form loads, disabling Apply here keeps it off until the user changes
        /// something. The window is also brought to the foreground and kept above other windows.
        /// </summary>
        private void onLoad(object sender, System.EventArgs e)
        {
            Module1.SetForegroundWindow(Handle);

            TopLevel = true;
            TopMost = true;
            myApplyButton.Enabled = false;
        }
    }
}
