namespace System.Windows.Forms {
	/// <summary>
	/// This extends native Windows.Forms.Form to support the CS_DROPSHADOW Windows XP styled form class.
	/// <para>
	/// It also addes properties for the Form object to detect the current operating system.
	/// </para>
	/// </summary>
	/// <remark>
	/// Property DropShadowSupported, IsWindowsXPOrAbove
	/// <para>
	/// As called by CreateParams property.
	/// </para>
	/// </remark>
	/// <example>
	/// <code>
	/// DropShadowForm f = new DropShadowForm();
	/// f.Show();
	/// </code>
	/// </example>
	/// 
	public class DropShadowForm : Form {
		
		/// <summary>
		/// Class style flag that asks Windows to draw a shadow under the window.
		/// </summary>
		private static int CS_DROPSHADOW = 0x20000;
		
		private void InitializeComponent() {
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(292, 266);
            Name = "";
            WindowState = System.Windows.Forms.FormWindowState.Minimized;
		}
		
		/// <summary>
		/// Derived from Form.
		/// <para>
		/// At effect only upon creation.
		/// </para>
		/// </summary>
		protected override CreateParams CreateParams {
			// Windows reads CreateParams only when the handle is created, so the shadow style
			// cannot be changed on a form that already exists.
			get {
				CreateParams cparams = base.CreateParams;
				if ( DropShadowSupported ) {
					cparams.ClassStyle |= CS_DROPSHADOW;
				}
				return cparams;
			}
		}
		
		/// <summary>
		/// Query for CS_DROPSHADOW support
		/// <para>
		/// Return    True,    if windows added dropshadow support (WinXP, Vista etc).
		/// </para>
		/// <para>
		///           False,    no dropshadow support (before WinXP).
		/// </para>
		/// </summary>
		public static bool DropShadowSupported {
			get { return IsWindowsXPOrAbove; }
		}
		
		/// <summary>
		/// Query for Windows XP or above support.
		/// <para>
		/// True,    if os is WinXp or above
		/// </para>
		/// <para>
		/// False,    if os is before WinXp
		/// </para>
		/// </summary>
		public static bool IsWindowsXPOrAbove {
			get {
				// True on NT-family systems at version 5.1 or later. Version 5.0 gives false, and
				// 6.x gives true.
				bool isWinXpOverride = System.Environment.OSVersion.Platform == System.PlatformID.Win32NT &&
					     System.Environment.OSVersion.Version.CompareTo(new Version(5,1,0,0)) >= 0;
				return isWinXpOverride;
			}
		}

	}
}
