using System.Drawing;
using System.Windows.Forms;
using System;

namespace Elderix.Suite.GuiLib
{
	/// <summary>
	/// Constructs a display box for the phone functionality.
	/// </summary>
	[System.ComponentModel.DesignerCategory("ABaseDisplayBox")]
	public class APhoneDisplayBox : ABaseDisplayBox
	{
		#region Events
		/// <summary>
		/// Fired when the Enter key has been pressed.
		/// </summary>
		public event System.EventHandler	EnterPressed;
		/// <summary>
		/// Fired when the Escape key was pressed.
		/// </summary>
		public event System.EventHandler	EscapePressed;
		/// <summary>
		/// Fired when the main link has been clicked.
		/// </summary>
		public event System.EventHandler	MainLinkClicked;
		/// <summary>
		/// Fired when the add link has been clicked.
		/// </summary>
		public event System.EventHandler	AddLinkClicked;
		/// <summary>
		/// Fired when the mode has been set.
		/// </summary>
		public event System.EventHandler	ModeChanged;
		/// <summary>
		/// Fired when the InputText has been changed.
		/// </summary>
		public event System.EventHandler	InputTextChanged;
		/// <summary>
		/// Fired when the input text has been changed.
		/// </summary>
		/// <remarks>
		/// Will not be fired when the input text has also been changed by the hotlist.
		/// </remarks>
		public event System.EventHandler	InputAlphaTextChanged;
		/// <summary>
		/// Fired when a key has been pressed inside the input box.
		/// </summary>
		public event KeyPressEventHandler	KeyPressed;
		/// <summary>
		/// Fired when the hotlist is shown.
		/// </summary>
		public event EventHandler			HotlistShown;
		/// <summary>
		/// Fired when the hotlist has just been hidden.
		/// </summary>
		public event EventHandler			HotlistHidden;
		/// <summary>
		/// Fired when the hotlist item is selected.
		/// </summary>
		public event System.EventHandler	HotlistItemSelected;
		/// <summary>
		/// Fired when a picture has been clicked.
		/// </summary>
		public event PictureClickedEventHandler PictureClicked;
		/// <summary>
		/// Fired when a mouse down event happened inside the inputbox.
		/// </summary>
		public event MouseEventHandler CallerLabelMouseDown;
		/// <summary>
		/// Fired when a mouse move event happened inside the inputbox.
		/// </summary>
		public event MouseEventHandler CallerLabelMouseMove;
		/// <summary>
		/// Fired when a mouse up event happened inside the inputbox.
		/// </summary>
		public event MouseEventHandler CallerLabelMouseUp;
		#endregion Events

		#region Properties

		/// <summary>
		/// Font to be used in the display.
		/// </summary>
		public override System.Drawing.Font Font
		{
			set
			{
				// Child controls are created only in InitControls, so the null check covers the
				// base constructor setting Font before they exist.
				base.Font = value;
				if (m_txtNumber != null)
				{
					m_txtNumber.Font = value;
					m_lblNumber.Font = value;
					m_lblText.Font = value;
				}
			}
			get
			{
				return base.Font;
			}
		}

		/// <summary>
		/// BackColor to be used in the display.
		/// </summary>
		public override Color BackColor
		{
			set
			{
				base.BackColor = value;
				// Checking only m_txtNumber assumes all four children are created together in
				// InitControls.
				if (m_txtNumber != null)
				{
					m_txtNumber.BackColor	= value;
					m_lblNumber.BackColor	= value;
					m_lblText.BackColor		= value;
					m_lblAddInfo.BackColor	= value;
				}
			}
			get
			{
				return base.BackColor;
			}
		}

		/// <summary>
		/// Color of the main text.
		/// </summary>
		public override Color ForeColor
		{
			set
			{
				base.ForeColor = value;
				if (m_txtNumber != null)
				{
					m_txtNumber.ForeColor	= value;
					m_lblNumber.ForeColor	= value;
					m_lblText.ForeColor		= value;
				}
			}
			get
			{
				return base.ForeColor;
			}
		}
		/// <summary>
		/// Color of the additional info text.
		/// </summary>
		public Color AddInfoForeColor
		{
			set
			{
				// This also sets the control's own ForeColor, so it recolours the number, text and
				// input box, not only the additional info line.
				base.ForeColor = value;
				if (m_lblAddInfo != null)
				{
					m_lblAddInfo.ForeColor	= value;
				}
			}
		}
 
		/// <summary>
		/// Inputs are allowed and the user can dive into input mode.
		/// </summary>
		public bool InputAllowed
		{
			get { return m_inputAllowed; }
			set { m_inputAllowed = value; }
		}

		/// <summary>
		/// In input mode only numerical inputs are allowed.
		/// </summary>
		public bool InputNumericOnly
		{
			get { return m_numericOnly; }
			set 
			{  
				m_numericOnly		= value; 
				// m_txtNumber is created in InitControls, so setting this before the controls
				// exist throws a NullReferenceException.
				m_txtNumber.NumericOnly = value;
			}
		}

		/// <summary>
		/// Flag to indicate that output text is a clickable link.
		/// </summary>
		public bool IsLink
		{
			set 
			{  
				m_isLink = value; 
				if (m_isLink)
				{
					m_lblNumber.Cursor = Cursors.Hand;
					m_lblText.Cursor = Cursors.Hand;
					// Setting ForeColor here goes through the override, which recolours the input
					// box and both output labels as well.
					this.ForeColor = Color.Blue;
				}
				else
				{
					m_lblNumber.Cursor = Cursors.Default;
					m_lblText.Cursor = Cursors.Default;
					this.ForeColor = Color.Black;
				}
			}
			get 
			{ return m_isLink; }
		}

		/// <summary>
		/// Flag to indicate that additional text is a clickable link.
		/// </summary>
		public bool AddInfoIsLink
		{
			set 
			{  
				m_addInfoIsLink = value; 
				if (m_addInfoIsLink)
				{
					m_lblAddInfo.Cursor = Cursors.Hand;
					// AddInfoForeColor writes the base ForeColor too, so toggling this also
					// changes the main text colour.
					this.AddInfoForeColor = Color.Blue;
				}
				else
				{
					m_lblAddInfo.Cursor = Cursors.Default;
					this.AddInfoForeColor = Color.Black;
				}
			}
			get { return m_addInfoIsLink; }
		}

		/// <summary>
		/// Selected Hotlist item.
		/// </summary>
		/// <remarks>
		/// Can also be used for setting & deselecting the selected Hotlist item.
		/// Note that when you set an item, the hotlist is updated and an 
		/// HotlistSelected event will NOT be fired.
		/// </remarks>
		public IHotlistItem SelectedItem
		{
			set { m_txtNumber.SelectedItem = value; }
			get { return m_txtNumber.SelectedItem; }
		}
		/// <summary>
		/// Shows whether an item is selected or not.
		/// </summary>
		public bool IsItemSelected
		{
			get { return m_txtNumber.IsItemSelected; }
		}

		/// <summary>
		/// Input text.
		/// </summary>
		public string InputText
		{
			get { return m_txtNumber.Text; }
			set { m_txtNumber.Text = value;}
		}

		/// <summary>
		/// Mode of the control.
		/// </summary>
		public ATextBoxMode Mode
		{
			set {
				this.SetMode(value);
			}
			get { return m_mode; }
		}

		/// <summary>
		/// The picture controls.
		/// </summary>
		public ADispPictureBox[] Pictures
		{
			get	{ return m_pict; }
		}
		#endregion Properties

		#region Private variables

		/// <summary>
		/// Icons start 8 px from the left and step PictSize + PictSpace = 17 px, so icon 2 sits at
		/// x = 8 + 34 = 42.
		/// </summary>
		private const int LeftOffsetPict = 8;
		private const int TopOffsetPict = 3;
		private const int PictSize = 12;
		private const int PictSpace = 5;
		private const int LeftOffsetInput = 3;
		private const int RightOffsetInput = 3;
		private const int LeftOffsetOutput = 3;
		private const int RightOffsetOutput = 3;
		private const int TopOffsetInput = 30;
		private const int TopOffsetOutput = 15;
		private const int BottomOffset = 1;
		private const int PercentNumberOut = 39;
		/// <summary>
		/// The two output rows split the panel 39 % (number) to 61 % (text); the third row is sized
		/// separately.
		/// </summary>
		private const int PercentTextOut = 100 - PercentNumberOut;

		private bool	m_inputAllowed			= false;
		private bool	m_numericOnly			= false;
		private bool	m_isLink				= false;
		private bool	m_addInfoIsLink			= false;

		private APhoneTextBox			m_txtNumber;
		private Label					m_lblNumber;
		private Label					m_lblText;
		private Label					m_lblAddInfo;
		private TableLayoutPanel		m_panelOutput;

		private ATextBoxMode m_mode = ATextBoxMode.Output;
		/// <summary>
		/// One picture box per PictureType value below None, so None works as the count and each
		/// box's index equals its type.
		/// </summary>
		ADispPictureBox[]	m_pict = new ADispPictureBox[(int) PictureType.None];
		ToolTip				m_toolTipPict = new ToolTip();

		#endregion Private variables

		#region Constructor & Destructor
		/// <summary>
		/// Creates a new APhoneDisplayBox instance.
		/// </summary>
		public APhoneDisplayBox()
		{
			// Starting in Input means the first SetMode(Output) counts as a change and does hide
			// the input box and show the output panel.
			m_mode = ATextBoxMode.Input;
		}
		#endregion Constructor & Destructor

		#region Methods
		/// <summary>
		/// Inits the controls.
		/// </summary>
		protected override void InitControls()
		{
			base.InitControls();
			this.AllowDrop = true;
			this.DoubleBuffered = true;

			// The extra height of the AFoxKey bitmap is added below the display bounds.
			this.Size = new System.Drawing.Size(this.DisplayBounds.Width, this.DisplayBounds.Height + AFoxKey.bmpFoxCenter.Height);

			m_txtNumber		= new APhoneTextBox();
			m_lblText		= new System.Windows.Forms.Label();
			m_lblNumber		= new System.Windows.Forms.Label();
			m_lblAddInfo	= new System.Windows.Forms.Label();
			m_panelOutput	= new System.Windows.Forms.TableLayoutPanel();

			this.SuspendLayout();

			// Inputbox - at the bottom so inputbox is painted before outputbox
			m_txtNumber.Location = new System.Drawing.Point(
				APhoneDisplayBox.LeftOffsetInput, 
				APhoneDisplayBox.TopOffsetInput);
			// One pixel taller than the font, so a full line of input fits.
			m_txtNumber.Size = new System.Drawing.Size(
				this.DisplayBounds.Width - LeftOffsetInput - RightOffsetInput, 
				Font.Height + 1);
			m_txtNumber.Text = "";
			m_txtNumber.BackColor = Color.FromArgb(244, 244, 244);
			m_txtNumber.EnterPressed		+= new System.EventHandler(this.m_txtNumber_EnterPressed);
			m_txtNumber.EscapePressed		+= new System.EventHandler(this.m_txtNumber_EscapePressed);
			m_txtNumber.KeyPress			+= new KeyPressEventHandler(m_txtNumber_KeyPress);
			m_txtNumber.InputAlphaTextChanged += new System.EventHandler(this.m_txtNumber_InputAlphaTextChanged);
			m_txtNumber.HotlistShown		+= new System.EventHandler(this.m_txtNumber_HotlistShown);
			m_txtNumber.HotlistHidden		+= new System.EventHandler(this.m_txtNumber_HotlistHidden);
			m_txtNumber.HotlistItemSelected	+= new System.EventHandler(this.m_txtNumber_HotlistItemSelected);
			m_txtNumber.TextChanged			+= new System.EventHandler(this.m_txtNumber_TextChanged);
			m_txtNumber.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// 3 areas: number, text and additional info
			m_panelOutput.BackColor		= System.Drawing.Color.Transparent;
			m_panelOutput.Location		= new System.Drawing.Point(
				LeftOffsetOutput, 
				TopOffsetOutput);
			m_panelOutput.Size			= new System.Drawing.Size(
				this.DisplayBounds.Width - LeftOffsetOutput - RightOffsetOutput, 
				this.DisplayBounds.Height - TopOffsetOutput- BottomOffset);
			m_panelOutput.Margin = new System.Windows.Forms.Padding(0);
			m_panelOutput.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			m_panelOutput.RowCount		= 3;
			m_panelOutput.ColumnCount		= 1;
			m_panelOutput.RowStyles		.Add(new RowStyle(SizeType.Percent, PercentNumberOut));
			m_panelOutput.RowStyles		.Add(new RowStyle(SizeType.Percent, PercentTextOut));
			// The add-info row starts with zero height and only grows when SetOutputText receives
			// non-empty additional info.
			m_panelOutput.RowStyles		.Add(new RowStyle(SizeType.Absolute, 0));
			m_panelOutput.ColumnStyles	.Add (new ColumnStyle (SizeType.Percent, 100));

			// OutputText
			m_lblNumber.AutoSize = false;
			m_lblNumber.Text = "";
			m_lblNumber.BackColor = System.Drawing.Color.Transparent;
			m_lblNumber.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			m_lblNumber.Click += new System.EventHandler(this.m_lblText_Click);
			m_lblNumber.DoubleClick += new System.EventHandler(this.m_lblText_DoubleClick);
			m_lblNumber.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_lblNumber.MouseDown += new MouseEventHandler(this.OnCallerLabelsMouseDown);
			m_lblNumber.MouseMove += new MouseEventHandler(this.OnCallerLabelsMouseMove);
			m_lblNumber.MouseUp += new MouseEventHandler(this.OnCallerLabelMouseUp);
			m_lblNumber.Margin = new System.Windows.Forms.Padding(0);
			
			// AdditionalInfoText
			m_lblAddInfo.AutoSize = true;
			m_lblAddInfo.Font = new Font("Arial", 11, FontStyle.Bold, GraphicsUnit.Pixel);
			m_lblAddInfo.Text = "";
			m_lblAddInfo.BackColor = System.Drawing.Color.Transparent;
			m_lblAddInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			m_lblAddInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_lblAddInfo.ForeColor = System.Drawing.Color.Black;
			m_lblAddInfo.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
			m_lblAddInfo.Click += new System.EventHandler(this.m_lblAddInfo_Click);

			// OutputText
			m_lblText.AutoSize = false;
			m_lblText.Text = "";
			m_lblText.BackColor = System.Drawing.Color.Transparent;
			m_lblText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			m_lblText.Click += new System.EventHandler(this.m_lblText_Click);
			m_lblText.DoubleClick += new System.EventHandler(this.m_lblText_DoubleClick);
			m_lblText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_lblText.MouseDown += new MouseEventHandler(this.OnCallerLabelsMouseDown);
			m_lblText.MouseMove += new MouseEventHandler(this.OnCallerLabelsMouseMove);
			m_lblText.MouseUp += new MouseEventHandler(this.OnCallerLabelMouseUp);
			m_lblText.Margin = new System.Windows.Forms.Padding(0);

			// Picture boxes
			for (int i=0; i<m_pict.Length; i++)
			{
				this.m_pict[i] = new ADispPictureBox();
				this.m_pict[i].Location = new System.Drawing.Point(
					LeftOffsetPict + PictSize * i + PictSpace * i,
					TopOffsetPict);
				// The Tag holds the PictureType, and the click handler casts it back to report
				// which icon was pressed.
				this.m_pict[i].Tag = (PictureType) i;
				this.m_pict[i].Click += new System.EventHandler(this.ADisplayBox_Click);
				Controls.Add(m_pict[i]);
			}
			// Handsfree and headset icons only show state; the click handler ignores them even
			// when they have an image.
			m_pict[ (int) PictureType.Handfree].Clickable = false;
			m_pict[ (int) PictureType.Headset].Clickable = false;
			m_toolTipPict.Active = true;
			m_toolTipPict.AutoPopDelay = 5000;
			m_toolTipPict.BackColor = ASDesign.ColorBackForm;
			m_toolTipPict.InitialDelay = 300;
			m_toolTipPict.IsBalloon = true;
			m_toolTipPict.ReshowDelay = 100;
			m_toolTipPict.ShowAlways = true;
			m_toolTipPict.UseAnimation = false;
			m_toolTipPict.UseFading = false;

			m_panelOutput.Controls.Add (m_lblNumber, 0, 0);
			m_panelOutput.Controls.Add (m_lblText, 0, 1);
			m_panelOutput.Controls.Add (m_lblAddInfo, 0, 2);

			this.Controls.Add(m_panelOutput);
			// Added after the output panel, so the two controls sit at different z-order positions
			// when they overlap.
			this.Controls.Add(m_txtNumber);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Get the text of the input box.
		/// </summary>
		/// <returns>
		/// Text of the input box.
		/// </returns>
		public string GetInputText()
		{
			if(InvokeRequired)
			{
				// Marshals to the UI thread and blocks until the text has been read there.
				return (string)Invoke(new GetTextDelegate(GetInputText));
			}
			else
			{
				return m_txtNumber.Text;
			}
		}

		/// <summary>
		/// Set the text of the input box.
		/// </summary>
		/// <param name="line">
		/// Line to set.
		/// </param>
		public void SetInputText(string line)
		{ 
			if (this.InvokeRequired)
			{
				// Exceptions from the cross-thread call are swallowed, so a caller on another
				// thread never learns whether the text was set.
				try { this.Invoke(new SetInTextDelegate(SetInputText), new object[] {line}); }
				catch { }	// ignore exception!
				return;
			}
			// Switching to Input clears the box first, so the text assigned next replaces any
			// earlier input.
			SetMode(ATextBoxMode.Input);
			m_txtNumber.Text = line; 
			// Puts the caret after the text. A null line throws here.
			m_txtNumber.SelectionStart = line.Length;
		}
		/// <summary>
		/// Sets the text of the output box.
		/// </summary>
		/// <param name="number">Numerical text.</param>
		/// <param name="text">Normal text - multiline.</param>
		/// <param name="addInfo">Additional infp - single line.</param>
		/// <param name="isLink">Flags to indicate a clickable link.</param>
		/// <param name="addInfoIsLink">Flags to indicate an add link.</param>
		public delegate void SetOutTextDelegate(string number, string[] text, 
			string addInfo, bool isLink, bool addInfoIsLink);
		/// <summary>
		/// Sets the text of the output box.
		/// </summary>
		/// <param name="number">Numeric text.</param>
		/// <param name="text">Normal text - multiline.</param>
		/// <param name="addInfo">Additional info.</param>
		/// <param name="isLink">Flags to indicate a clickable link.</param>
		/// <param name="addInfoIsLink">Flags to indicate an add link.</param>
		public void SetOutputText(string number, string[] text, string addInfo,
			bool isLink, bool addInfoIsLink)
		{
			if (this.InvokeRequired)
			{
				try { this.Invoke(new SetOutTextDelegate(SetOutputText), 
						  new object [] { number, text, addInfo, isLink, addInfoIsLink}); }
				catch { }
				// ignore exception !
				return;
			}

			SetMode(ATextBoxMode.Output);
			IsLink = isLink;
			AddInfoIsLink = addInfoIsLink;
			// A number with no text moves into the larger text row and leaves the number row
			// empty.
			if (number != null && number.Length > 0 &&
				(text == null || text.Length==0 || text[0].Length==0))
			{
				m_lblNumber.Text = "";
				m_lblText.Text = number;
			}
			else
			{
				if (number != null)
				{
					m_lblNumber.Text = number;
				}
				else
				{
					m_lblNumber.Text = "";
				}
				m_lblText.Text = "";
				if (text != null && text.Length > 0)
				{
					m_lblText.Text = text[0];
					for (int i=1; i<text.Length; i++)
					{
						// Empty lines after the first are skipped and do not count toward the
						// height limit.
						if (text[i].Length > 0)
						{
							m_lblText.Text += "\n" + text[i];
							// Stops once the next line would overflow the label. For example, with
							// Font.Height 13 and a 50 px label, i = 2 gives 4 × 14 = 56 > 50, so
							// the text stops after the line just added.
							if ((i+2) * (Font.Height+1) > m_lblText.Height)
							{
								break;
							}
						}
					}
				}
			}
			// A null addInfo leaves the current additional info row unchanged; an empty string
			// collapses it.
			if (addInfo != null)
			{
				if (addInfo.Length == 0)
				{
					m_panelOutput.RowStyles[2].SizeType = SizeType.Absolute;
					m_panelOutput.RowStyles[2].Height = 0;
					m_lblAddInfo.Text = "";
				}
				else
				{
					m_panelOutput.RowStyles[2].SizeType = SizeType.AutoSize;
					m_lblAddInfo.Text = addInfo;
				}
			}
		}
		/// <summary>
		/// Sets the mode of the output box.
		/// </summary>
		/// <param name="mode">Mode to be set.</param>
		public void SetMode(ATextBoxMode mode)
		{
			if (this.InvokeRequired)
			{
				try { this.Invoke(new SetModeDelegate(SetMode), new object[] {mode}); }
				catch {}
				// ignore exception !
				return;
			}
			if (mode != m_mode)
			{
				m_mode = mode;
				// Reset and the event below run only on a real change, so setting the current mode
				// again does not clear the input or fire ModeChanged.
				m_txtNumber.Reset();
				if (mode == ATextBoxMode.Input)
				{
					m_txtNumber.Text = "";
					m_txtNumber.Visible = true;
					m_panelOutput.Visible = false;
					m_lblNumber.Text = "";
					m_lblText.Text = "";
					m_lblAddInfo.Text = "";
					m_txtNumber.HotlistActive = true;
					IsLink = false;
					AddInfoIsLink = false;
					m_txtNumber.Focus();
				}
				else
				{
					m_txtNumber.Text = "";
					m_txtNumber.Visible = false;
					m_panelOutput.Visible = true;
					m_txtNumber.HotlistActive = false;
					// Focus moves to the display box so its OnKeyPress can catch typing and switch
					// back to input.
					this.Focus();
				}
				if (ModeChanged != null)
				{
					ModeChanged(this, new System.EventArgs());
				}
			}
		}

		/// <summary>
		/// Updates the items within the hotlist.
		/// </summary>
		/// <param name="items">Items to be set.</param>
		/// <param name="sorted">Items are sorted by their string representation when true.</param>
		public void SetHotlistItems(IHotlistItem[] items, bool sorted)
		{
			if (this.InvokeRequired)
			{
				// Unlike the other setters, this is posted without waiting and without catching
				// exceptions.
				this.BeginInvoke(new SetHotlistItemsDelegate(SetHotlistItems), new object[] {items, sorted});
				return;
			}
			m_txtNumber.SetHotlistItems(items, sorted);
		}

		/// <summary>
		/// Immediately shows the action hotlist.
		/// </summary>
		public void ShowHotlist()
		{
			m_txtNumber.ShowHotlist();
		}

		/// <summary>
		/// Whether to show the phone handset in use.
		/// </summary>
		/// <param name="pictType">Picture to state.</param>
		/// <param name="bmp">Picture to be set or null for removal.</param>
		/// <param name="toolTip">Tool tip to be shown on mouse over.</param>
		public void SetPictureState(PictureType pictType, Bitmap bmp, string toolTip)
		{
			// pictType must be below PictureType.None, or the array index throws.
			if (this.InvokeRequired)
			{
				try { this.Invoke(
						  new SetPictureHandler(SetPictureState), 
						  new object[] { pictType, bmp, toolTip }); 
				}
				catch {}
				// ignore exception !
				return;
			}
			if (bmp != null)
			{
				this.m_pict[(int) pictType].Image = bmp;
				this.m_pict[(int) pictType].Cursor = Cursors.Hand;
				// A null or empty tooltip leaves any previous tooltip on that icon in place.
				if (toolTip != null && toolTip.Length > 0)
				{
					m_toolTipPict.SetToolTip(m_pict[(int) pictType], toolTip);
				}
			}
			else
			{
				this.m_pict[(int) pictType].Image = null;
				this.m_pict[(int) pictType].Cursor = Cursors.Default;
				// The empty string clears the tooltip for this icon.
				m_toolTipPict.SetToolTip(m_pict[(int) pictType], "");
			}
		}
		#endregion Methods

		#region Event handling forwards

		/// <summary>
		/// Fired when the mouse button was released
		/// </summary>
		private void OnCallerLabelMouseUp(object sender, MouseEventArgs e)
		{
			if (this.CallerLabelMouseUp != null)
			{
				this.CallerLabelMouseUp(sender, e);
			}
		}

		/// <summary>
		/// Fired when the mouse button was pressed
		/// </summary>
		private void OnCallerLabelsMouseDown(object sender, MouseEventArgs e)
		{
			if (this.CallerLabelMouseDown != null)
			{
				this.CallerLabelMouseDown(sender, e);
			}
		}

		/// <summary>
		/// Fired when the mouse was moved
		/// </summary>
		private void OnCallerLabelsMouseMove(object sender, MouseEventArgs e)
		{
			if (this.CallerLabelMouseMove != null)
			{
				this.CallerLabelMouseMove(sender, e);
			}
		}
		#endregion

		#region Eventhandling Overrides

		/// <summary>
		/// Overridden method to rearrange the components when resizing/Repainting is been requested.
		/// </summary>
		protected override void MyOnResizeRepaint()
		{
			m_panelOutput.Size = new System.Drawing.Size(
				this.DisplayBounds.Width - LeftOffsetOutput - RightOffsetOutput, 
				this.DisplayBounds.Height - TopOffsetOutput- BottomOffset);
		}

		/// <summary>
		/// On key press.
		/// </summary>
		/// <param name="e">Key pressed.</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			char	c = e.KeyChar;
			string allowed = "+#*";

			if (m_mode == ATextBoxMode.Output 
				&& this.m_inputAllowed)
			{
				// Letters, digits and + # * start dialing; other keys fall through to the base
				// handler with the control still in Output mode.
				if (char.IsLetterOrDigit(c) || allowed.Contains(c.ToString()))
				{
					SetMode(ATextBoxMode.Input);
					e.Handled = true;
					// The typed character becomes the first character of input, and e.Handled
					// stops it from being processed a second time.
					m_txtNumber.Text = c.ToString();
					m_txtNumber.SelectionStart = m_txtNumber.Text.Length;

					// invokekeypress/textchanged are needed so the hotlist is
					// properly updated and handled.
					m_txtNumber.InvokeKeyPress(new KeyPressEventArgs(c));
					m_txtNumber.InvokeTextChanged(new EventArgs());
				}
			}
			base.OnKeyPress (e);
		}
		#endregion

		#region Forwards/Backwards Events

		/// <summary>
		/// Inbetween Sender & Client.
		/// </summary>
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Event object.</param>
		private void m_txtNumber_EscapePressed(object sender, System.EventArgs e)
		{
			// The mode is switched before the host is told, so handlers of EscapePressed see the
			// control in Output mode.
			this.SetMode(ATextBoxMode.Output);
			if (EscapePressed != null)
			{
				EscapePressed(sender, e);
			}
		}

		/// <summary>
		/// Inbetween Sender & Client.
		/// </summary>
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Event object.</param>
		private void m_txtNumber_EnterPressed(object sender, System.EventArgs e)
		{
			if (EnterPressed != null)
			{
				EnterPressed(sender, e);
			}
		}

		/// <summary>
		/// Inbetween Sender & Client.
		/// </summary>
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Event object.</param>
		private void m_txtNumber_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (KeyPressed != null)
			{
				KeyPressed(sender, e);
			}
		}

		/// <summary>
		/// Inbetween Sender & Client.
		/// </summary>
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Event object.</param>
		private void m_txtNumber_TextChanged(object sender, System.EventArgs e)
		{
			if (InputTextChanged != null)
			{
				this.InputTextChanged(sender, e);
			}
		}

		/// <summary>
		/// Inbetween Sender & Client.
		/// </summary>
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Event object.</param>
		private void m_txtNumber_InputAlphaTextChanged(object sender, System.EventArgs e)
		{
			if (InputAlphaTextChanged != null)
			{
				this.InputAlphaTextChanged(sender, e);
			}
		}

		/// <summary>
		/// Inbetween Sender & Client.
		/// </summary>
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Event object.</param>
		private void m_lblText_Click(object sender, System.EventArgs e)
		{
			// Clicks count only in Output mode and only while the text is marked as a link.
			if (m_mode == ATextBoxMode.Output)
			{
				if (m_isLink)
				{
					if (MainLinkClicked != null)
					{
						MainLinkClicked(this, e);
					}
				}
			}
		}

		/// <summary>
		/// Inbetween Sender & Client.
		/// </summary>
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Event object.</param>
		private void m_lblAddInfo_Click(object sender, System.EventArgs e)
		{
			if (m_mode == ATextBoxMode.Output)
			{
				if (m_addInfoIsLink)
				{
					if (AddLinkClicked != null)
					{
						AddLinkClicked(this, e);
					}
				}
			}
		}

		/// <summary>
		/// On double click in the apparent main text.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void m_lblText_DoubleClick(object sender, System.EventArgs e)
		{
			if (m_mode == ATextBoxMode.Output)	// just to make sure
			{
				this.SetMode(ATextBoxMode.Input);
			}
		}

		/// Inbetween Sender & Client.
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Event object.</param>
		private void m_txtNumber_HotlistShown(object sender, System.EventArgs e)
		{
			if (HotlistShown != null)
			{
				HotlistShown(this, e);
			}
		}

		/// Inbetween Sender & Client.
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Event object.</param>
		private void m_txtNumber_HotlistHidden(object sender, System.EventArgs e)
		{
			if (HotlistHidden != null)
			{
				this.HotlistHidden(this, e);
			}
		}

		/// Inbetween Sender & Client.
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Event object.</param>
		private void m_txtNumber_HotlistItemSelected(object sender, System.EventArgs e)
		{
			if (HotlistItemSelected != null)
			{
				this.HotlistItemSelected(this, e);
			}
		}
		#endregion

		#region Picture box event handling
		private void ADisplayBox_Click(object sender, System.EventArgs e)
		{
			ADispPictureBox	pict = sender as ADispPictureBox;
			if (pict != null && pict.Clickable && pict.Image != null)
			{
				// Tag is set to the PictureType in InitControls, so this cast holds for the boxes
				// created there.
				PictureType type = (PictureType) pict.Tag;
				if (PictureClicked != null)
				{
					this.PictureClicked(this, new PictureClickEventArgs(type));
				}
			}
		}
		#endregion Picture box event handling

		/// <summary>
		/// Hepler class to show the Picture with better position using double buffer Painting & right boundary
		/// </summary>
		public class ADispPictureBox : PictureBox
		{
			private bool m_clickable = true;
	
			public bool Clickable 
			{
				set {m_clickable = value;}
				get {return m_clickable;}
			}
  
            
			/// <summary>
			/// Constructor
			/// </summary>
			public ADispPictureBox() : base()
			{
				this.BackColor = System.Drawing.Color.Transparent;
				this.BorderStyle = BorderStyle.None;
				// Matches the PictSize spacing used to place the icons in a row.
				this.Size = new System.Drawing.Size(APhoneDisplayBox.PictSize, APhoneDisplayBox.PictSize);
				this.SizeMode = PictureBoxSizeMode.Normal;
			}
		}
	}

	/// <summary>
	/// Event args for clicking on a picture.
	/// </summary>
	public class PictureClickEventArgs : System.EventArgs
	{
		private PictureType	m_pictType;

		/// <summary>
		/// Type of the picture.
		/// </summary>
		public PictureType PictureType
		{
			get { return m_pictType; }
		}

		/// <summary>
		/// Constructs a new PictureClickEventArgs instance.
		/// </summary>
		/// <param name="type">Type of the picture.</param>
		public PictureClickEventArgs(PictureType type)
		{
			m_pictType = type;
		}
	}
}
