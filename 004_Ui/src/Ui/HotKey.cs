using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Common;
using System.Runtime.CompilerServices;
using NLog;
using System.Collections.Generic;

namespace Ui
{
	/// Class to manage Global Application Hotkeys
	public class HotKey : NativeWindow, IDisposable
	{
		
		/// Encapsulates a signature for handling HotKey events.
		public delegate void HotKeyHandler(int action);
		/// Occurs when the hotkey is pressed
		public event HotKeyHandler onHotkey;
		
		/// <summary>
		/// Action ids currently registered with Windows, kept so unregisterKeys can release each
		/// one.
		/// </summary>
		private List<int> myKeys;
		
		/// Fires the onPressed.  This method is called when the user
		/// presses the defined hotkey
		protected void  raise_onHotkey(int value0)
		{
			HotKeyHandler handler = this.onHotkey;
			if (handler != null)
				handler(value0);
		}
		
		/// Defines which modifier keys are pressed during the hotkey combination.
		/// The integer values will be OR'd together when registering the Hotkey
		public enum Modifiers
		{
			/// Alt key
			MOD_ALT = 0x1, 
			/// Ctrl key
			MOD_CONTROL = 0x2, 
			/// Shift key
			MOD_SHIFT = 0x4, 
			/// Window key
			MOD_WIN = 0x8
		}
		
		/// Defines which key is being fired.  Multiple Actions for a single
		/// key can be registered by using unique constant integer values
		public enum Actions
		{
			RED, 
			GREEN, 
			COPY_PASTE
		}
		
		/// <summary>
		/// Stored hotkey and dialing settings; a key value of Keys.None means unassigned and
		/// registerKey ignores it.
		/// </summary>
		public class HotKeyData
		{
			public int copyPaste;
			public int redKey;
			public int greenKey;
			public bool autodialPaste;
			public bool identifyExternal;
			public int externalLength;
			public string externalPrefix;
			
			
			public HotKeyData()
			{
				copyPaste = 0;
				greenKey = 0;
				redKey = 0;
			}
			
			public static string getSubkey()
			{
				return Properties.UI_KEY + "\\Hotkeys";
			}
			
			public void  load()
			{
				// Each value is read from the Hotkeys subkey with its default used when absent: no
				// keys, both flags off, length 7, prefix "0".
				copyPaste = Properties.getProperty(HotKeyData.getSubkey(), "CopyPaste", (int) (Keys.None)).toInt();
				greenKey = Properties.getProperty(HotKeyData.getSubkey(), "GreenKey", (int) (Keys.None)).toInt();
				redKey = Properties.getProperty(HotKeyData.getSubkey(), "RedKey", (int) (Keys.None)).toInt();
				autodialPaste = Properties.getProperty(HotKeyData.getSubkey(), "AutodialPaste", false).toBool();
				identifyExternal = Properties.getProperty(HotKeyData.getSubkey(), "IdentifyExternal", false).toBool();
				externalLength = Properties.getProperty(HotKeyData.getSubkey(), "ExternalLength", 7).toInt();
				externalPrefix = Properties.getProperty(HotKeyData.getSubkey(), "ExternalPrefix", "0").toString();
			}
			public void  save()
			{
				Properties.setProperty(HotKeyData.getSubkey(), "CopyPaste", copyPaste);
				Properties.setProperty(HotKeyData.getSubkey(), "GreenKey", greenKey);
				Properties.setProperty(HotKeyData.getSubkey(), "RedKey", redKey);
				Properties.setProperty(HotKeyData.getSubkey(), "AutodialPaste", autodialPaste);
				Properties.setProperty(HotKeyData.getSubkey(), "IdentifyExternal", identifyExternal);
				Properties.setProperty(HotKeyData.getSubkey(), "ExternalLength", externalLength);
				Properties.setProperty(HotKeyData.getSubkey(), "ExternalPrefix", externalPrefix);
			}
		}
		/// <summary>
		/// Same value as the stored default for ExternalLength.
		/// </summary>
		public static int DEFAULT_LENGTH = 7;
		
		/// Constructor.  Passes the handle of the parent control to the
		/// base class.
		public HotKey()
		{
			CreateParams cp = new CreateParams();
			cp.Style = cp.Style | ~0x10000000;
			// -3 is HWND_MESSAGE, making this a message-only window that can receive WM_HOTKEY
			// without being shown.
			System.IntPtr messageParent = new System.IntPtr(- 3);
			// Mono's X11 driver knows no message-only parent: there a plain hidden window, which needs a caption.
			if (Environment.OSVersion.Platform == PlatformID.Win32NT) cp.Parent = messageParent; else cp.Caption = "";
			this.CreateHandle(cp);
			myKeys = new List<int>();
		}
		
		/// Destructor.  Unregisters the hotkey.
		private void  cleanup()
		{
			// Unregisters while Handle is still valid, then releases the handle.
			unregisterKeys();
			ReleaseHandle();
			List<int> keys = this.myKeys;
			if (keys is IDisposable)
				((IDisposable) keys).Dispose();
		}
		
		/// Registers a global hotkey with Windows.
		/// <param name="shortcut">The key that will be pressed in combination with the modifiers</param>
		/// <param name="action">The action reported when the combination is pressed</param>
		public void  registerKey(System.Windows.Forms.Keys shortcut, Actions action)
		{
			
			// Unassigned shortcuts are skipped without touching myKeys.
			if (shortcut == System.Windows.Forms.Keys.None)
				return ;
			
			int modifiers = 0;
			if ((shortcut & System.Windows.Forms.Keys.Alt) != 0)
			{
				modifiers = (int) Modifiers.MOD_ALT;
			}
			if ((shortcut & System.Windows.Forms.Keys.Shift) != 0)
			{
				modifiers += (int) Modifiers.MOD_SHIFT;
			}
			if ((shortcut & System.Windows.Forms.Keys.Control) != 0)
			{
				modifiers += (int) Modifiers.MOD_CONTROL;
			}
			// The action number doubles as the Win32 hotkey id, so it must be unique per
			// registration; WndProc reports it back as the action.
			myKeys.Add((int) (action));
			// Masking off the modifier flags (one or more) leaves the virtual key code passed to
			// Windows.
			Module1.RegisterHotKey(this.Handle, (int) (action), modifiers, (int) (shortcut & System.Windows.Forms.Keys.KeyCode));
		}
		
		/// Unregisters all previously registered hotkeys
		public void  unregisterKeys()
		{
			System.Collections.Generic.List<int>.Enumerator keyEnumerator = myKeys.GetEnumerator();
			
			// Nothing to release when no key was registered.
			if (myKeys.Count == 0)
				return ;
			
			while (keyEnumerator.MoveNext())
				Module1.UnregisterHotKey(Handle, keyEnumerator.Current);
			
			// Cleared so a later unregister does not free the same ids twice.
			myKeys.Clear();
		}
		
		/// Listens for WM_HOTKEY events which is fired when the user
		/// presses the registered key combination.
		protected override void  WndProc(ref Message m)
		{
			
			// Every message other than WM_HOTKEY goes to default handling.
			if (m.Msg != Win32Imports.Win32.WM.WM_HOTKEY)
			{
				base.WndProc(ref m);
				return ;
			}
			// For WM_HOTKEY, WParam holds the id given at registration, which is the Actions
			// value.
			IntPtr vkey = m.WParam;
			raise_onHotkey((int) (vkey));
		}
		
		protected virtual void  Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
				cleanup();
		}
		
		public void  Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
