namespace Ui
{
    using NLog;
    using System.Windows.Forms;

    internal class KeyboardHandler
    {
        private KeyboardHandler()
        {
        }

        public static void keyPressed(object __unnamed000, KeyPressEventArgs e)
        {
            byte num2;
            int keyChar = e.KeyChar;
            LogManager.GetCurrentClassLogger().Trace("char= " + e.KeyChar + " " + keyChar);
            // Characters above U+00FF, such as U+0141, are dropped before the cast to byte. Only
            // printable ASCII 0x20-0x7E and 0x80-0xFE pass.
            if ((keyChar <= 0xff) && (((0x20 <= (num2 = (byte)e.KeyChar)) && (num2 <= 0x7e)) || ((0x80 <= num2) && (num2 <= 0xfe))))
            {
                App.GarlaviaMMI.getInstance().handleKeyboardChar((sbyte)num2);
            }
        }

        public static void keyEvent(object sender, KeyEventArgs e)
        {
            e.Handled = handleSpecialKeys(e.KeyCode);
        }

        /// <summary>
        /// Cursor keys, Enter (KBD_ENTER_KEY 209), Backspace (clear) and, when enabled in the
        /// settings, Escape (red key) go to the phone as keys; true when the key was one of them.
        /// </summary>
        public static bool handleSpecialKeys(Keys key)
        {
            int keyId;
            switch (key)
            {
                case Keys.Up: keyId = KeyCodes.CURSOR_KEY_UP; break;
                case Keys.Down: keyId = KeyCodes.CURSOR_KEY_DOWN; break;
                case Keys.Left: keyId = KeyCodes.CURSOR_KEY_LEFT; break;
                case Keys.Right: keyId = KeyCodes.CURSOR_KEY_RIGHT; break;
                case Keys.Enter: keyId = 209; break;
                case Keys.Back: keyId = KeyCodes.NUMBER_KEY_CLEAR; break;
                case Keys.Escape:
                    if (!Common.Properties.getProperty(Common.Properties.UI_KEY, SettingsKeys.EscapeEnabled, SettingsKeys.EscapeEnabled_Default).toBool())
                        return false;
                    keyId = KeyCodes.FIXED_KEY_RED;
                    break;
                default: return false;
            }
            App.GarlaviaMMI.getInstance().executeKey(keyId);
            return true;
        }
    }
}
