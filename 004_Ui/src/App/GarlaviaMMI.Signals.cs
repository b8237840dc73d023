namespace App
{
    unsafe partial class GarlaviaMMI
    {
        /// <summary>
        /// The activation codes of a key (1 click .. 6 release, as FixedKey sends them).
        /// </summary>
        public static class KeyActionType
        {
            public const int eClicked = 1, eDoubleClicked = 2, eLongClicked = 3, eRepeated = 4, ePressed = 5, eReleased = 6;
        }

        private partial class TmModelHandling
        {
            public TmModelHandling(byte* charArray, int length)
            {
                this.charArray = charArray;
                this.length = length;
            }
        }

        /// <summary>
        /// Runs each queued signal on the state machine thread: it goes to the terminal model. A TM model
        /// that changes the model's language raises onLanguageEvent with it.
        /// </summary>
        protected override void signalHandler(object signal)
        {
            if (signal is KeyExecution ke)
                _handleKeyExecution(ke);
            else if (signal is CharHandling ch)
                Module1.lkg(Module1.lin(), ch.character);
            else if (signal is TmModelHandling tm)
                using (tm)
                {
                    int language = Module1.lin()->language;
                    Module1.lje(Module1.lin(), tm.charArray, tm.length);
                    if (Module1.lin()->language != language)
                        raise_onLanguageEvent(Module1.lin()->language);
                }
            else if (signal is LineSelection ls)
                Module1.ljh(Module1.lin(), ls.lineIdx);
            else if (signal is DkbmPage dp)
                Module1.ljs(Module1.lin(), dp.page);
            else if (signal is Language l)
                Module1.ljl(Module1.lin(), l.language);
            else if (signal is SrtpActive sa)
                Module1.ljt(Module1.lin(), sa.active);
        }
    }
}
