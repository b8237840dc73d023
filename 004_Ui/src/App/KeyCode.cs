using Ui;

namespace App
{
    /// <summary>
    /// The key ids Media and VolumeControl send to GarlaviaMMI (the same ids as Ui.KeyCodes).
    /// </summary>
    class KeyCode
    {
        public const int KEY_0 = KeyCodes.NUMBER_KEY_0, KEY_1 = KeyCodes.NUMBER_KEY_1, KEY_2 = KeyCodes.NUMBER_KEY_2;
        public const int KEY_3 = KeyCodes.NUMBER_KEY_3, KEY_4 = KeyCodes.NUMBER_KEY_4, KEY_5 = KeyCodes.NUMBER_KEY_5;
        public const int KEY_6 = KeyCodes.NUMBER_KEY_6, KEY_7 = KeyCodes.NUMBER_KEY_7, KEY_8 = KeyCodes.NUMBER_KEY_8;
        public const int KEY_9 = KeyCodes.NUMBER_KEY_9, HASH = KeyCodes.NUMBER_KEY_HASH, STAR = KeyCodes.NUMBER_KEY_STAR;
        public const int UP = KeyCodes.CURSOR_KEY_UP, RIGHT = KeyCodes.CURSOR_KEY_RIGHT, DOWN = KeyCodes.CURSOR_KEY_DOWN;
        public const int KEY_SPEAKER = 205;
    }
}
