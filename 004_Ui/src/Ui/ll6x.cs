/*
 * Passes key-down and mouse-wheel messages to the shared special-key handler, but only while the
 * main window or the dkbm view is active. It also exports the current settings as a .reg file
 * built from several registry sections, each read with its own default. A splash form runs on its
 * own STA thread; static fields carry state between the thread that starts it and the splash
 * thread. The splash closes itself after five seconds, and waitExit gives it that long to finish.
 * A helper turns a bitmap's alpha channel into a Region.
 */
using System.Drawing;
using System.Windows.Forms;
using Common;
using System;
using NLog;
using Elderix.Suite.GuiLib;

namespace Ui
{

	/// <summary>
	/// As an IMessageFilter, returning true from PreFilterMessage keeps the message from being
	/// dispatched to its target control.
	/// </summary>
	public class MessageFilter : System.Windows.Forms.IMessageFilter
	{
		public MessageFilter()
		{
		}

		/// <summary>
		/// Does nothing until Main exists. After that, whatever handleSpecialKeys returns decides
		/// whether the message is swallowed, and every other message gets false.
		/// </summary>
		public virtual bool PreFilterMessage(ref Message m)
		{
			if(Main.isCreated())
			{
				// Main mode handles both key-down and wheel messages; dkbm mode handles key-down
				// only.
				if(Main.getInstance().isMainActive())
				{
					int msg = m.Msg;

					if(msg == Win32Imports.Win32.WM.WM_KEYDOWN)
					{
						// The low 16 bits of WParam hold the virtual key
						// code, which maps directly onto Keys.
						return KeyboardHandler.handleSpecialKeys((Keys)((int)m.WParam & 0xffff));
					}
					else if(msg == Win32Imports.Win32.WM.WM_MOUSEWHEEL)
					{
                        IntPtr wp = m.WParam;
                        // WM_MOUSEWHEEL keeps the signed wheel delta in the high 16 bits of
                        // WParam, so the low 32 bits read as an int have the same sign as the
                        // delta. For example, +120 gives 0x0078xxxx, which is positive and maps to
                        // Up; -120 gives 0xFF88xxxx, which is negative and maps to Down. unchecked
                        // keeps the cast from throwing on 64-bit pointers.
                        if (unchecked((int)wp.ToInt64()) > 0) 
						{
							return KeyboardHandler.handleSpecialKeys(Keys.Up);
						}
						else
						{
							return KeyboardHandler.handleSpecialKeys(Keys.Down);
						}
					}

				}
				else if(Main.getInstance().isDkbmActive())
				{
					// In dkbm mode wheel messages pass through untouched.
					if(m.Msg == Win32Imports.Win32.WM.WM_KEYDOWN)
					{
						return KeyboardHandler.handleSpecialKeys((Keys)((int)m.WParam & 0xffff));
					}
				}
			}

			return false;
		}
	}
	/// <summary>
	/// Static-only builder for a .reg text file; the private constructor stops instances being
	/// made.
	/// </summary>
	internal class SettingsBackup
	{
		private SettingsBackup()
		{
		}

		/// <summary>
		/// Writes eight lowercase hex digits after "dword:": 255 becomes "dword:000000ff". A
		/// negative int cast to uint keeps its two's-complement bits, so -1 becomes
		/// "dword:ffffffff".
		/// </summary>
		private static string getDWord(System.UInt32 integer)
		{
			System.UInt32 i = System.Convert.ToUInt32(integer);
			return DWORD + i.ToString("x8");
		}


		/// <summary>
		/// Writes binary form with a comma only between bytes: {0x0a, 0xff} gives "key"=hex:0a,ff.
		/// An empty array leaves nothing after "hex:".
		/// </summary>
		private static string getAttributeStr(string key, byte[] bytes)
		{
			string s = "\"" + key + "\"=hex:";

			for(int i = 0; i < bytes.Length; i++)
			{
				if(i > 0)
				{
					s += ",";
				}

				s += ((Byte)bytes[i]).ToString("x2");
			}
			return s + EOL;
		}

		/// <summary>
		/// Backslashes are doubled before quotes are escaped; in the other order, the backslash
		/// added in front of each quote would be doubled as well. a"b\c becomes "a\"b\\c", and null
		/// is written as "".
		/// </summary>
		private static string getAttributeStr(string key, string value)
		{
			string s = "\"" + key + "\"=";
			string q = "\"";
			string escaped = (value ?? "").Replace(BS, BS + BS).Replace(q, BS + q);
			s += q + escaped + q;
			return s + EOL;
		}

		/// <summary>
		/// Booleans are written as quoted strings "True" or "False", not as dwords.
		/// </summary>
		private static string getAttributeStr(string key, bool value)
		{
			string s = "\"" + key + "\"=";

			if(value)
			{
				s += "\"" + TRUE_STR + "\"";
			}
			else
			{
				s += "\"" + FALSE_STR + "\"";
			}

			return s + EOL;
		}

		/// <summary>
		/// Integers go out as dwords through getDWord.
		/// </summary>
		private static string getAttributeStr(string key, int value)
		{
			string s = "\"" + key + "\"=";
			s += getDWord((uint)value) + EOL;
			return s;
		}

		/// <summary>
		/// Starts with the regedit header line. Each section opens with [HKEY_CURRENT_USER\key] and
		/// ends with a blank line, and each value is read through Properties with the default given
		/// here.
		/// </summary>
		private static string getSettingsString()
		{
			string s = "Windows Registry Editor Version 5.00" + EOL + EOL;

			//write out main settings

			s += HKCU + Properties.ROOT_KEY + "]" + EOL;

			// The root section is written as a header with no values.
			s += EOL; //blank line

			//write out app settings

			s += HKCU + Properties.APP_KEY + "]" + EOL;

			s += getAttributeStr("AutoDetectIP", Properties.getProperty(Properties.APP_KEY, "AutoDetectIP", false).toBool());

			s += EOL; //blank line

			// Holds the current profile index, then one set of values for each profile. Each key
			// name ends in _index, so profile 2's name is written under PROFILE_NAME + "_2".
			s += HKCU + Properties.APP_KEY + App.LoginInfo.PRIVATESUB_KEY + "]" + EOL;

			s += getAttributeStr(App.LoginInfo.CURRENT_PROFILE, App.LoginInfo.getCurrentProfileIndex());

			string[] profiles = App.LoginInfo.getAllProfileNames();

			for(int i = 0; i < profiles.Length; i++)
			{
				// A fresh LoginInfo loaded by index, so no values carry over from the previous
				// profile. The getAttributeStr overload used for each value is chosen by that
				// field's type.
				App.LoginInfo info = new App.LoginInfo();

				info.load(i);

				string index = "_" + i;

				s += getAttributeStr(App.LoginInfo.PROFILE_NAME + index, info.profileName);
				s += getAttributeStr(App.LoginInfo.STORE_CREDENTIALS_KEY + index, info.storeThem);
				s += getAttributeStr(App.LoginInfo.PHONE_SIP_PORT_KEY + index, info.PhoneSipPort);
				s += getAttributeStr(App.LoginInfo.RTP_PORT_KEY + index, info.RtpPort);
				s += getAttributeStr(App.LoginInfo.USE_RPORT_KEY + index, info.UseRport);
				s += getAttributeStr(App.LoginInfo.USE_DEFAULTPORTS_KEY + index, info.UseDefaultPorts);
				s += getAttributeStr(App.LoginInfo.LOW_BANDWIDTH_KEY + index, info.lowBandwidth);
				s += getAttributeStr(App.LoginInfo.ALAW_KEY + index, info.aLaw);
				s += getAttributeStr(App.LoginInfo.NIC_INDEX_KEY + index, info.nicIndex);
				s += getAttributeStr(App.LoginInfo.PBX_ADDRESS_KEY + index, info.getPbxAddress());
				s += getAttributeStr(App.LoginInfo.USE_SECURECONNECTION_KEY + index, info.useSecureConnection);
				s += getAttributeStr(App.LoginInfo.FTP_SERVER_KEY + index, info.ftpServer);
				s += getAttributeStr(App.LoginInfo.FTP_USEPBX_KEY + index, info.ftpUsePbx);
				s += getAttributeStr(App.LoginInfo.FTP_USERNAME_KEY + index, info.ftpUsername);
				s += getAttributeStr(App.LoginInfo.FTP_PASSWORD_CLEARTEXT_KEY + index, info.ftpPassword);
				s += getAttributeStr(App.LoginInfo.TRANSPORT_PROTOCOL_KEY + index, info.transportProtocol);
				s += getAttributeStr(App.LoginInfo.TRUSTED_CERTIFICATES_KEY + index, info.trustedCertificates);
				s += getAttributeStr(App.LoginInfo.PBX_SIP_PORT_KEY + index, info.PbxSipPort);
				s += getAttributeStr(App.LoginInfo.USE_DEFAULT_PBX_SIP_PORT_KEY + index, info.useDefaultPbxSipPort);
			}

			s += EOL; //blank line

			//write out settings from the media section

			s += HKCU + Properties.MEDIA_KEY + "]" + EOL;

			s += getAttributeStr("UseAgc", Properties.getProperty(Properties.MEDIA_KEY, "UseAgc", false).toBool());
			s += getAttributeStr("UseAec", Properties.getProperty(Properties.MEDIA_KEY, "UseAec", true).toBool());
			s += getAttributeStr("UseNr", Properties.getProperty(Properties.MEDIA_KEY, "UseNr", false).toBool());
			s += getAttributeStr("UsePassband", Properties.getProperty(Properties.MEDIA_KEY, "UsePassband", true).toBool());
			s += getAttributeStr("UseVad", Properties.getProperty(Properties.MEDIA_KEY, "UseVad", false).toBool());
			s += getAttributeStr("UseDirectSound", Properties.getProperty(Properties.MEDIA_KEY, "UseDirectSound", true).toBool());

			s += getAttributeStr("InputDevice", Properties.getProperty(Properties.MEDIA_KEY, "InputDevice", "").toString());
			s += getAttributeStr("OutputDevice", Properties.getProperty(Properties.MEDIA_KEY, "OutputDevice", "").toString());
			s += getAttributeStr("RingDevice", Properties.getProperty(Properties.MEDIA_KEY, "RingDevice", "").toString());

			s += getAttributeStr("RingFileName", Properties.getProperty(Properties.MEDIA_KEY, "RingFileName", "").toString());
			s += getAttributeStr("UseFileRingtone", Properties.getProperty(Properties.MEDIA_KEY, "UseFileRingtone", false).toBool());
			s += getAttributeStr("DisableRinger", Properties.getProperty(Properties.MEDIA_KEY, "DisableRinger", false).toBool());

			s += getAttributeStr("ToneCorrection", Properties.getProperty(Properties.MEDIA_KEY, "ToneCorrection", 0).toInt()); //v370 - first generation key had no leading 0s
			// Writes the two-digit keys ToneCorrection01 to ToneCorrection47 (i = 1 gives "01", i
			// = 47 gives "47"). The unpadded ToneCorrection key is written separately on the line
			// above.
			for (int i = 1; i < 48; i++)
			{
				s += getAttributeStr("ToneCorrection" + i.ToString("D2"), Properties.getProperty(Properties.MEDIA_KEY, "ToneCorrection" + i.ToString("D2"), 0).toInt());
			}

			s += getAttributeStr("UserDuckingPreference", Properties.getProperty(Properties.MEDIA_KEY, "UserDuckingPreference", 0).toInt());
			s += getAttributeStr("RecordEnabled", Properties.getProperty(Properties.MEDIA_KEY, "RecordEnabled", false).toBool());
            
            s += EOL; //blank line

			//write out ui settings

			s += HKCU + Properties.UI_KEY + "]" + EOL;

			s += getAttributeStr(SettingsKeys.SplashEnabled, Properties.getProperty(Properties.UI_KEY, SettingsKeys.SplashEnabled, SettingsKeys.SplashEnabled_Default).toBool());
			s += getAttributeStr(SettingsKeys.CloseToSysTray, Properties.getProperty(Properties.UI_KEY, SettingsKeys.CloseToSysTray, SettingsKeys.CloseToSysTray_Default).toBool());
			s += getAttributeStr(SettingsKeys.TooltipsEnabled, Properties.getProperty(Properties.UI_KEY, SettingsKeys.TooltipsEnabled, SettingsKeys.TooltipsEnabled_Default).toBool());
			s += getAttributeStr(SettingsKeys.PopDown, Properties.getProperty(Properties.UI_KEY, SettingsKeys.PopDown, SettingsKeys.PopDown_Default).toBool());
			s += getAttributeStr(SettingsKeys.ExitConfirmation, Properties.getProperty(Properties.UI_KEY, SettingsKeys.ExitConfirmation, SettingsKeys.ExitConfirmation_Default).toBool());
			s += getAttributeStr(SettingsKeys.WindowOpacity, Properties.getProperty(Properties.UI_KEY, SettingsKeys.WindowOpacity, SettingsKeys.WindowOpacity_Default).toInt());
            s += getAttributeStr(SettingsKeys.AutoRaise, Properties.getProperty(Properties.UI_KEY, SettingsKeys.AutoRaise, SettingsKeys.AutoRaise_Default).toBool());
            s += getAttributeStr(SettingsKeys.StartMinimised, Properties.getProperty(Properties.UI_KEY, SettingsKeys.StartMinimised, SettingsKeys.StartMinimised_Default).toBool());
            s += getAttributeStr(SettingsKeys.EscapeEnabled, Properties.getProperty(Properties.UI_KEY, SettingsKeys.EscapeEnabled, SettingsKeys.EscapeEnabled_Default).toBool());
            s += getAttributeStr("ShowExtendedKeys", Properties.getProperty(Properties.UI_KEY, "ShowExtendedKeys", false).toBool());
			s += getAttributeStr("DialpadOn", Properties.getProperty(Properties.UI_KEY, "DialpadOn", false).toBool());
			s += getAttributeStr("DkbmOn", Properties.getProperty(Properties.UI_KEY, "DkbmOn", false).toBool());
			s += getAttributeStr("CallRecordingOn", Properties.getProperty(Properties.UI_KEY, "CallRecordingOn", false).toBool());
			s += getAttributeStr("SatMacAddress", Properties.getProperty(Properties.UI_KEY, "SatMacAddress", "").toString());
			s += getAttributeStr(SettingsKeys.SysTraySingleClick, Properties.getProperty(Properties.UI_KEY, SettingsKeys.SysTraySingleClick, SettingsKeys.SysTraySingleClick_Default).toBool());
            // Derived rather than read directly: true when the autorun key holds a non-empty
            // AutoRunApp value, which is read with the DoNotCreateKey behaviour. The result is
            // stored under the UI section as UiAutoRun.
            s += getAttributeStr(SettingsKeys.UiAutoRun, Properties.getProperty(Properties.AUTORUN_KEY, SettingsKeys.AutoRunApp, "", Common.Properties.ReadBehaviour.DoNotCreateKey).toString().Length != 0 ? true : false);

			s += EOL; //blank line

			//write out hot key and soft key settings

			s += HKCU + HotKey.HotKeyData.getSubkey() + "]" + EOL;
			// Hot key codes are stored as ints and default to Keys.None, which is 0.
			s += getAttributeStr("CopyPaste", Common.Properties.getProperty(HotKey.HotKeyData.getSubkey(), "CopyPaste", Convert.ToInt32(Keys.None)).toInt()); 
			s += getAttributeStr("GreenKey", Common.Properties.getProperty(HotKey.HotKeyData.getSubkey(), "GreenKey", Convert.ToInt32(Keys.None)).toInt());
			s += getAttributeStr("RedKey", Common.Properties.getProperty(HotKey.HotKeyData.getSubkey(), "RedKey", Convert.ToInt32(Keys.None)).toInt());
			s += getAttributeStr("AutodialPaste", Common.Properties.getProperty(HotKey.HotKeyData.getSubkey(), "AutodialPaste", false).toBool());
            s += getAttributeStr("IdentifyExternal", Common.Properties.getProperty(HotKey.HotKeyData.getSubkey(), "IdentifyExternal", false).toBool()); 
			s += getAttributeStr("ExternalLength", Common.Properties.getProperty(HotKey.HotKeyData.getSubkey(), "ExternalLength", 7).toInt());
			s += getAttributeStr("ExternalPrefix", Common.Properties.getProperty(HotKey.HotKeyData.getSubkey(), "ExternalPrefix", "0").toString());

			s += EOL; //blank line

			return s;
		}

		/// <summary>
		/// Returns true only when the user confirms a non-empty file name and the write completes.
		/// Cancelling returns false without a message; any exception is logged, shown in an error
		/// box, and also gives false.
		/// </summary>
		public static bool makeRegFile()
		{
			bool success = false;

			try
			{
				System.Windows.Forms.SaveFileDialog fdlg = new System.Windows.Forms.SaveFileDialog();

				fdlg.Filter = "Registry|*.reg";
				fdlg.Title = "Save a registry file";

				//default to My Documents folder
				fdlg.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

				if(fdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK
					&& fdlg.FileName.Length > 0)
				{
					// Overwrites any existing file (append is false). Encoding.Unicode writes
					// UTF-16 with a byte-order mark, which is the encoding regedit expects after a
					// "Version 5.00" header.
					System.IO.StreamWriter sw = new System.IO.StreamWriter(fdlg.FileName, false, System.Text.Encoding.Unicode);
					sw.Write(getSettingsString());
					sw.Close();
					LogManager.GetCurrentClassLogger().Debug("Make registry file successful");
					success = true;
				}
			}
			catch(Exception e)
			{
				LogManager.GetCurrentClassLogger().Debug("Make registry file failed: " + e.ToString());
				System.Windows.Forms.MessageBox.Show("File error occured", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}

			return success;
		}

		/// <summary>
		/// Each section header gets its opening bracket here; the caller appends the key path and
		/// the closing bracket.
		/// </summary>
		private static string HKCU = "[HKEY_CURRENT_USER\\";
		private static string EOL = "\r\n";
		private static string BS = "\\";
		private static string TRUE_STR = "True";
		private static string FALSE_STR = "False";
		private static string DWORD = "dword:";
	}
	public class Splash : System.Windows.Forms.Form
	{
		/// <summary>
		/// ourSplash being null is what lets showSplash start a thread. It is set on the splash
		/// thread only when the splash is enabled, so while it is disabled each call to showSplash
		/// starts a new thread.
		/// </summary>
		private static System.Threading.Thread ourThread = null;
		private static Splash ourSplash = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Both strings are captured on the calling thread before the splash thread starts; the
		/// constructor reads them from there.
		/// </summary>
		private static string ourProductName;
		private static string ourCopyrightText;
		private Elderix.Suite.GuiLib.RichTextBoxEx myCopyrightTextBox;
		private Elderix.Suite.GuiLib.RichTextBoxEx myProdutNameTextBox;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Runs on the splash thread. If the splash is disabled the method returns at once and the
		/// thread ends; otherwise ShowDialog runs a modal loop on this thread until Close.
		/// </summary>
		private static void showForm()
		{

			if(Properties.getProperty(Properties.UI_KEY, SettingsKeys.SplashEnabled, SettingsKeys.SplashEnabled_Default).toBool())
			{
				ourSplash = new Splash();

				// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
				// timerHandler has to marshal back to the form's thread.
				System.Timers.Timer timer = new System.Timers.Timer();

				timer.Interval = 5000;
				timer.Elapsed += new System.Timers.ElapsedEventHandler(ourSplash.timerHandler);
				timer.Start();

				ourSplash.ShowDialog();
			}
		}

		/// <summary>
		/// Called from the pool thread, InvokeRequired is true, so the handler re-posts itself
		/// through BeginInvoke with the same arguments. On the form's thread Close ends ShowDialog,
		/// and with it the splash thread.
		/// </summary>
		private void timerHandler(System.Object sender, System.Timers.ElapsedEventArgs e)
		{
			if(this.InvokeRequired)
			{
				object[] args = new object[2];
				args[0] = sender;
				args[1] = e;

				BeginInvoke(new TimerHandlerDelegate(timerHandler), args);
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// ok is set only after every step succeeds; if any step throws, the finally disposes the
		/// partly built form before the exception propagates.
		/// </summary>
		private Splash()
		{
			bool ok = false;

			try
			{
                NLog.LogManager.GetLogger("Main").Debug("Create splash");

				InitializeComponent();
				this.myProdutNameTextBox.Text = ourProductName;
				this.myCopyrightTextBox.Rtf = ourCopyrightText;

				// Must come after InitializeComponent, which sets TopMost to true.
				this.TopMost = false; //v300 never let this float above other windows

				ok = true;
			}
			finally
			{
				if(!ok)
				{
					base.Dispose(true);
				}
			}
		}

		private void disposeComponents()
		{
			if(components != null)
			{
				components.Dispose();
			}
		}

		/// <summary>
		/// Call this from the main thread, because the translated strings are read here rather than
		/// on the splash thread.
		/// </summary>
		public static void showSplash() 
		{
			if(null == ourSplash)
			{
				//capture translated strings

				//there can be a problem calling getString in the splash thread (if a language change has just happened),
				//so get the string now while we're still in the main thread
				ourProductName = Language.getInstance().getString("Splash.Textbox.ProductName");

				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append("{\\rtf1\\ansi");
				sb.Append(" \\pard \\qr ");
				sb.Append(Language.getInstance().getString("Splash.Textbox.Copyright"));
				sb.Append(" \\par");

				ourCopyrightText = sb.ToString();

				ourThread = new System.Threading.Thread(new System.Threading.ThreadStart(showForm));
				// WinForms needs an STA thread, and ApartmentState has to be set before Start.
				// Making it a background thread keeps it from holding the process open.
				ourThread.ApartmentState = System.Threading.ApartmentState.STA;
				ourThread.IsBackground = true;
				ourThread.Name = "Splashscreen";

				//ensure consistent culture across threads
				Language.getInstance().setThreadCulture(ourThread);
				
				ourThread.Start();
                NLog.LogManager.GetLogger("Main").Debug("Splash thread started");
			}
		}

		/// <summary>
		/// Blocks for up to five seconds, which matches the timer interval, and then returns
		/// whether or not the thread has ended. Exceptions are logged as warnings and not rethrown.
		/// Does nothing if no thread was started.
		/// </summary>
		public static void waitExit()
		{
			Exception ex = null;
			if(null != ourThread)
			{
				try
				{
                    NLog.LogManager.GetLogger("Main").Debug("Splash waitExit...");
					ourThread.Join(5000);  //wait for timer to trigger and splash to disappear
                    NLog.LogManager.GetLogger("Main").Debug("Splash waitExit... join complete");
				}
				catch(Exception e)
				{
					ex = e;
                    NLog.LogManager.GetLogger("Main").Warn("Exception in Splash waitExit=" + ex.ToString());
				}
			}
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Splash));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.myCopyrightTextBox = new Elderix.Suite.GuiLib.RichTextBoxEx();
			this.myProdutNameTextBox = new Elderix.Suite.GuiLib.RichTextBoxEx();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(30, 30);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(271, 73);
			this.pictureBox1.TabIndex = 104;
			this.pictureBox1.TabStop = false;
			// 
			// myCopyrightTextBox
			// 
			this.myCopyrightTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(50)))), ((int)(((byte)(95)))));
			this.myCopyrightTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.myCopyrightTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.myCopyrightTextBox.ForeColor = System.Drawing.Color.White;
			this.myCopyrightTextBox.Location = new System.Drawing.Point(9, 369);
			this.myCopyrightTextBox.Margin = new System.Windows.Forms.Padding(0);
			this.myCopyrightTextBox.MustHideCaret = true;
			this.myCopyrightTextBox.Name = "myCopyrightTextBox";
			this.myCopyrightTextBox.ReadOnly = true;
			this.myCopyrightTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.myCopyrightTextBox.Size = new System.Drawing.Size(582, 22);
			this.myCopyrightTextBox.TabIndex = 105;
			this.myCopyrightTextBox.TabStop = false;
			this.myCopyrightTextBox.Text = "© 2001-2023 Fabrikam Ltd";
			// 
			// myProdutNameTextBox
			// 
			this.myProdutNameTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(50)))), ((int)(((byte)(95)))));
			this.myProdutNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.myProdutNameTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.myProdutNameTextBox.ForeColor = System.Drawing.Color.White;
			this.myProdutNameTextBox.Location = new System.Drawing.Point(30, 106);
			this.myProdutNameTextBox.Margin = new System.Windows.Forms.Padding(0);
			this.myProdutNameTextBox.MustHideCaret = true;
			this.myProdutNameTextBox.Name = "myProdutNameTextBox";
			this.myProdutNameTextBox.ReadOnly = true;
			this.myProdutNameTextBox.Size = new System.Drawing.Size(293, 36);
			this.myProdutNameTextBox.TabIndex = 106;
			this.myProdutNameTextBox.TabStop = false;
			this.myProdutNameTextBox.Text = "TelviTec 2380 Softphone";
			// 
			// Splash
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(50)))), ((int)(((byte)(95)))));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.myProdutNameTextBox);
			this.Controls.Add(this.myCopyrightTextBox);
			this.Controls.Add(this.pictureBox1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Splash";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// On explicit disposal the components are released first, and the finally still runs
			// base disposal if that throws; the finalizer path only calls the base class.
			if(disposing)
			{
				try
				{
					this.disposeComponents();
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
	}
	internal class DrawingUtil
	{
		/// <summary>
		/// Scans each row and adds a one-pixel-high rectangle for every run of pixels whose alpha
		/// is above alphaLevel, or at most alphaLevel when reverse is set. A null bitmap returns
		/// new Region(), which is an infinite region.
		/// </summary>
		public static Region BitmapToRegion(Bitmap bitmap, int alphaLevel, bool reverse)
		{
			if(bitmap == null)
			{
				return new Region();
			}

			int height = bitmap.Height;
			int width = bitmap.Width;
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

			for(int i = 0; i < height; i++)
			{
				for(int j = 0; j < width; j++)
				{
					if((reverse && bitmap.GetPixel(j, i).A <= alphaLevel)
						|| (!reverse && bitmap.GetPixel(j, i).A > alphaLevel))
					{
						// Example with alphaLevel 128 and reverse false: a row with alphas
						// 0,255,255,0 starts a run at j=1, and the while loop stops at j=3, giving
						// the rectangle (1,i,2,1). The outer j++ then skips pixel 3, which already
						// failed the test.
						int tmp = j;

						if(reverse)
						{
							while(j < width && (bitmap.GetPixel(j, i).A <= alphaLevel))
							{
								j++;
							}
						}
						else
						{
							while(j < width && !(bitmap.GetPixel(j, i).A <= alphaLevel))
							{
								j++;
							}
						}
						System.Drawing.Rectangle rect = new System.Drawing.Rectangle(tmp, i, j - tmp, 1);
						path.AddRectangle(rect);
					}
				}
			}
			System.Drawing.Region reg = new Region(path);
			if (path != null)
				path.Dispose();
			path = null;

			return reg;
		}
	}
}
