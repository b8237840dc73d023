using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
	/// <summary>
	/// Simple input line with a hotlist feature.
	/// </summary>
	public class APhoneTextBox : ATextBoxWithHotlist
	{
		bool	m_numericOnly = false;
		/// <summary>
		/// Restrict the input to numeric characters.
		/// Hotlist is deactivated when set to true.
		/// </summary>
		public bool NumericOnly
		{
			get { return m_numericOnly; }
			set 
			{ 
				m_numericOnly = value; 
				if (m_numericOnly)
				{
					// Numeric-only input turns the hotlist off. Clearing the flag does not turn it
					// back on, and SetMode(Input) turns the hotlist on again.
					HotlistActive = false;
				}
			}
		}

		/// <summary>
		/// Fired when the Enter key has been pressed.
		/// </summary>
		public event System.EventHandler	EnterPressed;
		/// <summary>
		/// Fired when the Escape key was pressed.
		/// </summary>
		public event System.EventHandler	EscapePressed;
		
		#region Constructor & Destructor
		public APhoneTextBox()
		{
			SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			this.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.HideSelection = false;
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
		}
		#endregion Constructor & Destructor

		#region Overrides
		/// <summary>
		/// OnKeyPress
		/// </summary>
		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			string allowed = "+#*";
			if (m_numericOnly)
			{
				// Everything except digits, Backspace and + # * is dropped, including other
				// control characters.
				if (!(char.IsDigit(e.KeyChar) || e.KeyChar == '\b' || allowed.Contains(e.KeyChar.ToString())))
				{
					e.Handled = true;
				}
			}
			base.OnKeyPress (e);
		}
		#endregion Overrides

		#region Event handling
		/// <summary>
		/// feed the KeyPress handler of the base class
		/// </summary>
		/// <remarks>
		/// Nevertheless, OnKeyPress got never activated but OnKeyup.
		/// </remarks>
		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyUp (e);
			// Enter and Escape are handled on key-up, after the base class has had a chance to
			// mark the key handled, which suppresses them.
			if(!e.Handled )
			{
				if( e.KeyCode == System.Windows.Forms.Keys.Return)
				{
					if (EnterPressed != null)
					{
						this.EnterPressed(this, new System.EventArgs());
					}
					e.SuppressKeyPress = true;
					e.Handled = true;
				}
				else if( e.KeyCode == System.Windows.Forms.Keys.Escape)
				{
					if (EscapePressed != null)
					{
						this.EscapePressed(this, new System.EventArgs());
					}
					e.SuppressKeyPress = true;
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Invokes the base class method.
		/// </summary>
		/// <param name="e">Event args.</param>
		public void InvokeKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			// Calls the base handler directly so the hotlist sees the key without the numeric-only
			// filter.
			base.OnKeyPress(e);
		}
		/// <summary>
		/// Invokes the base class method.
		/// </summary>
		/// <param name="e">Event args.</param>
		public void InvokeTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
		}
		#endregion Event handling
	}
}
