/*
 * Plain data holders for the user interface: key registrations that say which key events are
 * wanted, menu and display entries that pair an id with a symbol and text, and LED states with id,
 * pattern and colour. None of these types does anything beyond storing its constructor arguments.
 */
namespace App
{
    using System.Runtime.InteropServices;

    public class KeyInfo
    {
        public int keyId;
        public bool longClickWanted;
        public bool doubleClickWanted;
        public bool repeatWanted;
        public bool pressedWanted;
        public bool releasedWanted;

        /// <summary>
        /// The U1 attributes marshal each flag as a one-byte boolean when this constructor is
        /// reached through interop, instead of the default four-byte Win32 BOOL.
        /// </summary>
        public KeyInfo(int keyId, [MarshalAs(UnmanagedType.U1)] bool longClickWanted, [MarshalAs(UnmanagedType.U1)] bool doubleClickWanted, [MarshalAs(UnmanagedType.U1)] bool repeatWanted, [MarshalAs(UnmanagedType.U1)] bool pressedWanted, [MarshalAs(UnmanagedType.U1)] bool releasedWanted)
        {
            this.keyId = keyId;
            this.longClickWanted = longClickWanted;
            this.doubleClickWanted = doubleClickWanted;
            this.repeatWanted = repeatWanted;
            this.pressedWanted = pressedWanted;
            this.releasedWanted = releasedWanted;
        }
    }

    internal class MenuInfo
    {
        public int keyId;
        public int symbolId;
        public string text;
    }

    public class DkbmDisplayInfo
    {
        public int id;
        public int symbolId;
        public string text;

        public DkbmDisplayInfo(int id, int symbolId, string text)
        {
            this.id = id;
            this.symbolId = symbolId;
            this.text = text;
        }
    }

    public class LedInfo
    {
        public ushort ledId;
        public ushort ledPattern;
        public ColorEnu color;

        public LedInfo(ushort id, ushort pattern, ColorEnu col)
        {
            this.ledId = id;
            this.ledPattern = pattern;
            this.color = col;
        }

        /// <summary>
        /// The LED ids the program itself looks at: the absence key's LED has the key's id.
        /// </summary>
        public enum Led
        {
            ABSENCE = 206
        }

        /// <summary>
        /// ColorOff comes first, so a ColorEnu field left at its default value of 0 reads as
        /// ColorOff.
        /// </summary>
        public enum ColorEnu
        {
            ColorOff,
            Red,
            Green,
            Orange
        }
    }
}
