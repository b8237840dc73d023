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
            // Casting to byte keeps only the low 8 bits, so for example U+0141 becomes 0x41. Only
            // printable ASCII 0x20-0x7E and 0x80-0xFE pass.
            if (((0x20 <= (num2 = (byte)e.KeyChar)) && (num2 <= 0x7e)) || ((0x80 <= num2) && (num2 <= 0xfe)))
            {
                App.GarlaviaMMI.getInstance().handleKeyboardChar((sbyte)num2);
            }
        }
    }
}
