namespace Ui
{
    /// <summary>
    /// Key ids the terminal model knows (dial keys are their characters, navigation keys 500..503,
    /// soft keys from 300, fixed keys from 200; 204 mute, 205 speaker, 209 enter) and the Windows virtual keys Main sends.
    /// </summary>
    class KeyCodes
    {
        public const int NUMBER_KEY_0 = '0', NUMBER_KEY_1 = '1', NUMBER_KEY_2 = '2', NUMBER_KEY_3 = '3', NUMBER_KEY_4 = '4';
        public const int NUMBER_KEY_5 = '5', NUMBER_KEY_6 = '6', NUMBER_KEY_7 = '7', NUMBER_KEY_8 = '8', NUMBER_KEY_9 = '9';
        public const int NUMBER_KEY_STAR = '*', NUMBER_KEY_HASH = '#', NUMBER_KEY_CLEAR = 8;
        public const int FIXED_KEY_GREEN = 200, FIXED_KEY_RED = 201, FIXED_KEY_CONTACTS = 202, FIXED_KEY_JOURNAL = 203;
        public const int FIXED_KEY_MUTE = 204, FIXED_KEY_ABSENCE = 206;
        public const int FOXKEY_1 = 300, FOXKEY_2 = 301, FOXKEY_3 = 302, FOXKEY_ARROW = 303;
        public const int CURSOR_KEY_UP = 500, CURSOR_KEY_DOWN = 501, CURSOR_KEY_LEFT = 502, CURSOR_KEY_RIGHT = 503;
        public const int VK_CONTROL = 0x11, VK_C = 0x43;
    }
}
