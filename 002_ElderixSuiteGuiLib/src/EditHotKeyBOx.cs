using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
	/// <summary>
	/// HotKey editing box.
	/// </summary>
	/// <remarks>
	/// - Public overloaded method to make text from modifiers and hotkey.
	/// - Key capture for hot keys.
	/// - Filtered keys and key combinations.
	/// - HotKey property for hot key code.
	/// - Identifies if changed
	/// </remarks>
	[System.ComponentModel.DesignerCategory("TextBox")]
	public class EditHotKeyBox :
	    TextBox
	{
		/// <summary>
		/// ModifierUsageType.
		/// </summary>
		public enum ModifierUsageType : int
		{
			/// <summary>
			/// Modifier with Key is mandatory
			/// </summary>
			Mandatory = 0,


			/// <summary>
			/// Modifier with Key is optional
			/// </summary>
			Optional = 1,

			/// <summary>
			/// Modifier is disabled, i.e. single Key-only presses possible
			/// </summary>
			NotAvail = 2
		}


		/// <summary>
		/// WM_SYSKEYDOWN/WM_SYSKEYUP arrive instead of the plain messages while Alt is held, so
		/// both pairs must be handled to capture Alt combinations.
		/// </summary>
		private const int WmKeydown = 0x0100;
		private const int WmKeyup = 0x0101;
		private const int WmChar = 0x0102;
		private const int WmSyskeydown = 0x0104;
		private const int WmSyskeyup = 0x0105;


		/// <summary>
		/// HotkeyChanged event - occurs when the hot key has changed
		/// </summary>
		public event EventHandler HotkeyChanged;


		/// <summary>
		/// Gets or sets the usage of modifiers
		/// </summary>
		public ModifierUsageType ModifierUsage
		{
			// Unset, this is Mandatory (0).
			get { return m_modifierUsage; }
			set
			{
				m_modifierUsage = value;
			}
		}


		/// <summary>
		/// List of keys which are not allowed
		/// </summary>
		private Keys[] m_filteredKeys =
		{
			Keys.Capital,
			Keys.ControlKey,
			Keys.Return,
			Keys.LControlKey,
			Keys.LMenu,
			Keys.LShiftKey,
			Keys.LWin,
			Keys.Menu,
			Keys.NumLock,
			Keys.Snapshot,
			Keys.RControlKey,
			Keys.Return,
			Keys.RMenu,
			Keys.RShiftKey,
			Keys.RWin,
			Keys.Scroll,
			Keys.ShiftKey
		};


		/// <summary>
		/// List of hot keys which are not allowed
		/// </summary>
		private Keys[] m_filteredHotkeys =
		{
			//1-button mouse
			Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Control,


			//Window resize, move
			Keys.Space | Keys.Alt,


			//Cut & Paste
			Keys.LButton | Keys.Back | Keys.Alt,


			//Close the window
			Keys.F4 | Keys.Alt,


			//Close the window
			Keys.F4 | Keys.Control,


			//Cut & Paste
			Keys.LButton | Keys.Back | Keys.Shift
		};


		/// <summary>
		/// Keycodes
		/// </summary>
		private List<Keys> m_keys = new List<Keys>();

		/// <summary>
		/// indicates if all keys are released
		/// </summary>
		private bool m_allReleased = true;


		/// <summary>
		/// Constructor
		/// </summary>
		public EditHotKeyBox() {}


		#region Public Properties

		/// <summary>
		/// Gets or sets hot key code
		/// </summary>
		public Keys Hotkey
		{
			get { return m_hotkey; }
			set
			{
				// The value goes through the same filter as typed input, and becomes the original,
				// so assigning never raises HotkeyChanged.
				m_hotkey = CheckHotkey(value);
				m_origHotkey = m_hotkey;
				Text = MakeText(m_hotkey);
			}
		}


		/// <summary>
		/// Gets or sets list of control keys which are not allowed
		/// </summary>
		public Keys[] FilteredKeys
		{
			get { return m_filteredKeys; }
			set { m_filteredKeys = value; }
		}
		#endregion


		#region Private Members

		/// <summary>
		/// Original hot key
		/// </summary>
		private Keys m_origHotkey;

		/// <summary>
		/// Current hot key
		/// </summary>
		private Keys m_hotkey;


		/// <summary>
		/// Filtered modifiers
		/// </summary>
		private Keys m_modifiers;

		/// <summary>
		/// Filtered modifier usage
		/// </summary>
		private ModifierUsageType m_modifierUsage;
		#endregion

		#region Protected and Private Methods

		#region Events handling

		/// <summary>
		/// Called to generate the special string (text) to represent it in the form.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();


			Text = MakeText(m_hotkey);
		}


		/// <summary>
		/// Called when the form control got focus.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);


			// Gaining focus starts a fresh capture; keys held from before no longer count as
			// pressed.
			m_keys.Clear();
			m_modifiers = Keys.None;
			m_allReleased = true;
		}


		/// <summary>
		/// Called when the form control lost focus.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnLostFocus(EventArgs e)
		{
			// Leaving re-filters the hot key and rebuilds the text from it, replacing any partial
			// combination still shown.
			base.OnLostFocus(e);


			//Check hotkey
			m_hotkey = CheckHotkey(m_hotkey);


			//Ensure that alpahabetic keys are coded correctly
			Text = MakeText(m_hotkey);
		}


		/// <summary>
		/// Handles key down events from Windows.
		/// </summary>
		/// <param name="data">The key event message to handle</param>
		private void OnKeyDown(Keys data)
		{
			//Clear hotkeys after one key combination has been released
			if(m_allReleased)
				m_hotkey = Keys.None;

			//Add key to keys list, if not already there
			if(!m_keys.Contains(data))
			{
				// Auto-repeat sends repeated key-down messages; the Contains check keeps one entry
				// per held key.
				m_keys.Add(data);
				m_allReleased = false;
			}

			//If a modifier key, set meta key
			switch(data)
			{
				// Menu is the Alt key's code. Held modifiers become flag bits, e.g. Ctrl then A
				// gives Control and the text "Control + A".
				case Keys.Menu:
					m_modifiers |= Keys.Alt;
					break;
				case Keys.ControlKey:
					m_modifiers |= Keys.Control;
					break;
				case Keys.ShiftKey:
					m_modifiers |= Keys.Shift;
					break;
				default:
					break;
			}


			//Filter and make the visible text
			var key = data;
			// Filtering works on copies, so m_modifiers is kept. With only Ctrl held, ControlKey
			// is a filtered key, so the text shows "Control + ".
			var modif = m_modifiers;
			FilterKey(ref modif, ref key);
			Text = MakeText(modif, key);
		}


		/// <summary>
		/// Handles key up events from Windows.
		/// </summary>
		/// <param name="data">The key event message to handle</param>
		private void OnKeyUp(Keys data)
		{
			if(m_keys.Contains(data))
			{
				// Only releasing the last held key ends the combination; the next key down then
				// clears m_hotkey.
				m_keys.Remove(data);

				//Check if all keys have been released
				if(m_keys.Count == 0) m_allReleased = true;
			}

			//If a modifier key, reset meta key
			switch(data)
			{
				case Keys.Menu:
					// If the modifier is released before the key, the key is filtered without it;
					// under Mandatory a bare letter then becomes None.
					m_modifiers &= ~Keys.Alt;
					break;
				case Keys.ControlKey:
					m_modifiers &= ~Keys.Control;
					break;
				case Keys.ShiftKey:
					m_modifiers &= ~Keys.Shift;
					break;
				default:
					break;
			}

			//Filter and make the visible text
			var key = data;
			var modif = m_modifiers;
			FilterKey(ref modif, ref key);


			//If key is not clear and there was a valid key when keys were pressed
			if(key != Keys.None)
			{
				Text = MakeText(modif, key);

				// The hot key is committed on key release, using the modifiers still held at that
				// moment.
				m_hotkey = modif | key;


				//Generate event if hot key has changed and not cleared
				if(m_hotkey != m_origHotkey)
					if(HotkeyChanged != null)
					{
						HotkeyChanged(this, EventArgs.Empty);
						// m_origHotkey only advances when the event is actually raised; with no
						// subscriber it keeps its previous value.
						m_origHotkey = m_hotkey;
					}
			}
			else if(m_hotkey == Keys.None)
			{
				// Nothing valid was captured, e.g. Ctrl pressed and released alone: the text is
				// cleared and a change to None is reported.
				Text = MakeText(modif, key);

				//Generate event if hot key has changed and was cleared
				if(m_hotkey != m_origHotkey)
					if(HotkeyChanged != null)
					{
						HotkeyChanged(this, EventArgs.Empty);
						m_origHotkey = m_hotkey;
					}
			}
		}


		/// <summary>
		/// Called when a message is sent to this control.
		/// </summary>
		/// <param name="m">A message to this control</param>
		protected override void WndProc(ref Message m)
		{
			//Handle key down events and forward them to the method.
			if((m.Msg == WmKeydown) || (m.Msg == WmSyskeydown))
			{
				// Key messages are consumed here and never reach the TextBox, so typing does not
				// edit the text. WParam carries only the key code, hence modifiers are tracked in
				// m_modifiers.
				OnKeyDown((Keys)(int)m.WParam);
				return;
			}

			//Handle key up events and forward them to the method.
			if((m.Msg == WmKeyup) || (m.Msg == WmSyskeyup))
			{
				OnKeyUp((Keys)(int)m.WParam);
				return;
			}

			//Ignore char events.
			if(m.Msg == WmChar) return;


			//Let the base process the message.
			base.WndProc(ref m);
		}
		#endregion

		#region Internal GUI process

		/// <summary>
		/// Puts holder and key together in the visible text.
		/// </summary>
		/// <param name="key">The key pressed after the modifiers</param>
		/// <param name="modif">The modifiers (ctrl, alt, etc)</param>
		/// <returns>A string that represents the final string</returns>
		public static string MakeText(Keys modif, Keys key)
		{
			var s = "";

			//Add the modifiers
			if((modif & Keys.Control) != 0) s += Keys.Control + " + ";
			// Modifier order is always Control, Alt, Shift, regardless of press order.
			if((modif & Keys.Alt) != 0) s += Keys.Alt + " + ";
			if((modif & Keys.Shift) != 0) s += Keys.Shift + " + ";

			//Add the key only if it's set
			if(key != 0) s += ConvertKey(key);

			//If key and modifier is not set, it's cleared
			if((modif == 0) && (key == 0)) s = "";

			return (s);
		}


		/// <summary>
		/// Puts hotKey in visible form.
		/// </summary>
		/// <param name="hotKey">Hot key of interest</param>
		/// <returns>String that represents the visible form identical to MakeText(Keys,Keys)</returns>
		private String MakeText(Keys hotKey)
		{
			//remove modifiers from Hotkey to get key
			var modif = hotKey & ~Keys.KeyCode;
			var key = hotKey & Keys.KeyCode;

			return MakeText(modif, key);
		}
		#endregion

		#region Key checks and conversions

		/// <summary>
		/// Routine to filter the allowed character combinations.
		/// </summary>
		/// <param name="modif">The modifier to filter</param>
		/// <param name="key">The key to filter</param>
		private void FilterKey(ref Keys modif, ref Keys key)
		{
			// NotAvail drops all modifiers. Mandatory rejects a bare key unless it is F1 to F12.
			// Optional accepts either.
			if(m_modifierUsage == ModifierUsageType.NotAvail) modif = Keys.None;

			if(m_modifierUsage == ModifierUsageType.Mandatory)
				if(modif == Keys.None)
					if((key < Keys.F1) || (key > Keys.F12)) key = Keys.None;

			//Suppress filtered keys
			foreach(var k in m_filteredKeys)
				if(k == key)
				{
					// A filtered key keeps its modifiers and skips the combination check.
					key = Keys.None;

					return;
				}

			//Suppress filtered hotkeys
			foreach(var k in m_filteredHotkeys)
				if(k == (modif | key))
				{
					// Only an exact match of the whole combination clears both parts.
					modif = Keys.None;
					key = Keys.None;
					return;
				}
		}


		/// <summary>
		/// Maps unfiltered, but not handled key to textual representation
		/// </summary>
		/// <param name="key">Key to be represented</param>
		/// <returns>Result of conversion</returns>
		public static String ConvertKey(Keys key)
		{
			// F1 to F12 and NumPad0 to NumPad9 are contiguous ranges, shown by their enum names.
			if((key >= Keys.F1) && (key <= Keys.F12)) return key.ToString();
			if((key >= Keys.NumPad0) && (key <= Keys.NumPad9)) return key.ToString();
			switch(key)
			{
				case Keys.None:
				case Keys.End:
				case Keys.Escape:
				case Keys.Home:
				case Keys.Insert:
				case Keys.Space:
				case Keys.Tab:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Delete:
				case Keys.Back: return key.ToString();
				default: break;
			}


			// These share their values with PageUp, PageDown and Enter, so the displayed name is
			// set explicitly.
			if(key == Keys.Prior) return "PageUp";
			if(key == Keys.Next) return "PageDown";
			if(key == Keys.Return) return "Enter";

			// Keys.A to Z and D0 to D9 equal their character codes, e.g. Keys.A (65) gives "A".
			return ((char)key).ToString();
		}


		/// <summary>
		/// Filters invalid characters from a hotkey combination.
		/// </summary>
		/// <param name="hotkey">The hotkey to filter</param>
		/// <returns>Filtered hot key</returns>
		private Keys CheckHotkey(Keys hotkey)
		{
			//Extract modifiers and key and filter
			var modif = hotkey & Keys.Modifiers;
			var key = hotkey & Keys.KeyCode;

			FilterKey(ref modif, ref key);

			//Reconstruct filtered hot key
			return modif | key;
		}
		#endregion


		/// <summary>
		/// Releases the resources used by the control.
		/// </summary>
		/// <param name="disposing">True to release managed resources</param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		#endregion
	}
}
