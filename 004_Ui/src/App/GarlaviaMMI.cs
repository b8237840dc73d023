/*
 * Wraps an internal state machine in a named worker thread (AamThread) and exposes it through one
 * shared instance from getInstance. Public methods such as executeKey, handleKeyboardChar,
 * handleTmModel, selectDisplayLine, setDKBMPage, setLanguage and setSrtpActive wrap their
 * arguments in small signal objects and pass them to sendSignal instead of acting directly. Output
 * goes the other way: fire methods, guarded by assertThread, hand menus, keys, display, LEDs,
 * ring, cursor and similar updates to subscribers of the matching events. init and shutdown add
 * and remove the Media event subscriptions, while start, stop and restart control the thread,
 * whose initInThread, shutdownInThread and timerHandler overrides call into Module1.
 */
using System;
using NLog;
using Common;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace App
{
    /// <summary>
    /// This class implements the livecycle of the internal statemachine using signals
    /// <p>The statemachine can run in a separate thread using the method start().<br>
    /// The signals are handled outside the actual thread for an immediate response.
    /// </p>
    /// </summary>
    unsafe partial class GarlaviaMMI : AamThread
    {
        /// <summary>
        /// Passes the thread name to AamThread and clears the unmarshalling-problem flag;
        /// getInstance builds its shared object through this constructor.
        /// </summary>
        public GarlaviaMMI() : base("GarlaviaMMI")
        {
            myTmProblemFired = false;
        }

        /// <summary>
        /// Builds the instance on the first call and returns that same object on every later call,
        /// so all callers share one thread and one set of event subscribers.
        /// </summary>
        public static GarlaviaMMI getInstance()
        {
            if (ourInstance == null)
                ourInstance = new GarlaviaMMI();
            return ourInstance;
        }

        /// <summary>
        /// Signal for timer object.
        /// </summary>
        public class TimerSignalWrapper
        {
            /// <summary>
            /// Holds the message that timerHandler passes on when the timer fires; timerHandler
            /// sets the pointer back to null after passing it, so a wrapper passes its message at
            /// most once.
            /// </summary>
            public TimerSignalWrapper(AmaMessage* messageP)
            {
                myMessageP = messageP;
            }

            /// <summary>
            /// Pointer to the message that should be send after the timer fired.
            /// </summary>
            public AmaMessage* myMessageP;
        }

        /// <summary>
        /// Initialization function
        /// Simple implicit operation.
        /// </summary>
        public void init()
        {
            // In silent mode the hook and speaker events of Media are not subscribed, so only mute
            // changes reach this object; shutdown checks the same flag, so the mode should not
            // change between init and shutdown.
            if (!MileTraContext.getSilentMode())
            { 
                Media.getInstance().onHookEvent += new Media.HookHandler(onHook);
                Media.getInstance().onSpeakerEvent += new Media.SpeakerHandler(handleSpeaker);
            }
            // Mute is subscribed in every mode, so onMute can send its key signal even when silent
            // mode is on.
            Media.getInstance().onMuteEvent += new Media.MuteHandler(onMute);
            ourLogger.Info("GarlaviaMMI: subscribe for events");
        }

        public void start()
        {
            // Starts the worker thread from AamThread; init and start are separate calls, and init
            // does not start the thread.
            startThread();
          
        }

        public void stop()
        {
            stopThread();
        }

        /// <summary>
        /// Stops this object's thread, then starts the thread of the instance returned by
        /// getInstance, which is this object whenever it was obtained through getInstance.
        /// </summary>
        public void restart()
        {
            stopThread();
            getInstance().startThread();
        }

        /// <summary>
        /// Shutdown method.
        /// To be done when the signals are not used anymore.
        /// </summary>
        public void shutdown()
        {
            // The thread is stopped first and the Media subscriptions are removed afterwards, in
            // the reverse order of init followed by start.
            stopThread();
            if (!MileTraContext.getSilentMode())
            { 
                // Delegates compare equal by target and method, so removing a freshly built
                // delegate removes the one added in init; removing a delegate that was never added
                // leaves the event unchanged.
                Media.getInstance().onHookEvent -= new Media.HookHandler(onHook);
                Media.getInstance().onSpeakerEvent -= new Media.SpeakerHandler(handleSpeaker);
            }
            Media.getInstance().onMuteEvent -= new Media.MuteHandler(onMute);
            ourLogger.Info("GarlaviaMMI: unsubscribe from events");
        }

        /// <summary>
        /// Shared NLog logger for this class, used for the subscribe and unsubscribe messages.
        /// </summary>
        private static NLog.Logger ourLogger = NLog.LogManager.GetCurrentClassLogger();

        #region signals

        /// <summary>
        /// Signal that the state machine should execute a key activation.
        /// Called by environment to indicate that a key shall be executed.
        /// Environment shall make sure that the execution is not rejected here.
        /// <p>This is used in the execution environment to send a key activation to the mmi component.
        /// The mmi component will execute the signal part in the key overflow handler of the repository.</p>
        /// </summary>
        private class KeyExecution
        {
            /// <summary>
            /// The three values are kept as int here and narrowed to ushort only when
            /// _handleKeyExecution passes them to Module1.ljc.
            /// </summary>
            public KeyExecution(int keyId, int activation, int modifier)
            {
                this.keyId = keyId;
                this.activation = activation;
                this.modifier = modifier;
            }
            public int keyId;
            public int activation;
            public int modifier;
        }

        /// <summary>
        /// Full form; the shorter overloads below fill in modifier 0 and, for the one-argument
        /// form, activation 1.
        /// </summary>
        public void executeKey(int keyId, int activation, int modifier)
        {
            this.sendSignal(new KeyExecution(keyId, activation, modifier));
        }
        public void executeKey(int keyId, int activation)
        {
            this.sendSignal(new KeyExecution(keyId, activation, 0));
        }
        public void executeKey(int keyId)
        {
            // Equivalent to executeKey(keyId, 1, 0), the same values onHook and onMute use.
            this.sendSignal(new KeyExecution(keyId, 1, 0));
        }

        private class CharHandling
        {
            /// <summary>
            /// Carries one signed byte from handleKeyboardChar, with no conversion to a .NET char.
            /// </summary>
            public CharHandling(sbyte c)
            {
                this.character = c;
            }
            public sbyte character;
        }

        public void handleKeyboardChar(sbyte c)
        {
            this.sendSignal(new CharHandling(c));
        }

        private partial class TmModelHandling : IDisposable
        {
            /// <summary>
            /// Pointer and byte count taken from handleTmModel; this class stores the raw pointer,
            /// so the memory behind it must stay valid as long as the signal may read it.
            /// </summary>
            public unsafe byte* charArray;
            public int length;

            /// <summary>
            /// On the .NET Framework this attribute lets the method catch corrupted-state
            /// exceptions such as access violations; in this class the method body is empty, so
            /// disposing does nothing to charArray.
            /// </summary>
            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            }

            /// <summary>
            /// Standard dispose pattern: calls the virtual overload with true and then removes the
            /// object from the finalization queue.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Sends the pointer and length as given, without checking either value; a null pointer or
        /// a zero length reaches the signal unchanged.
        /// </summary>
        public unsafe void handleTmModel(byte* contentP, int length)
        {
            this.sendSignal(new TmModelHandling(contentP, length));
        }

        private class LineSelection
        {
            /// <summary>
            /// Index of the display line to select, passed through unchecked, so negative or
            /// out-of-range values are not rejected here.
            /// </summary>
            public LineSelection(int lineIdx)
            {
                this.lineIdx = lineIdx;
            }
            public int lineIdx;
        }

        public  void selectDisplayLine(int lineIdx)
        {
            this.sendSignal(new LineSelection(lineIdx));
        }

        private class DkbmPage
        {
            /// <summary>
            /// Page number for setDKBMPage, stored without range checks.
            /// </summary>
            public DkbmPage(int page)
            {
                this.page = page;
            }
            public int page;
        }

        public void setDKBMPage(int page)
        {
            this.sendSignal(new DkbmPage(page));
        }

        private class Language
        {
            /// <summary>
            /// Language value for setLanguage; this class reports language changes to subscribers
            /// only through raise_onLanguageEvent.
            /// </summary>
            public Language(int language)
            {
                this.language = language;
            }
            public int language;
        }

        public void setLanguage(int language)
        {
            this.sendSignal(new Language(language));
        }

        private class SrtpActive
        {
            /// <summary>
            /// The U1 attribute marshals the bool as one byte when this is called from native code.
            /// </summary>
            public SrtpActive([MarshalAs(UnmanagedType.U1)] bool _active)
            {
                this.active = _active;
            }
            public bool active;
        }

        /// <summary>
        /// Wraps the flag in an SrtpActive signal; the flag is not checked or changed here.
        /// </summary>
        public void setSrtpActive([MarshalAs(UnmanagedType.U1)] bool srtpActive)
        {
            this.sendSignal(new SrtpActive(srtpActive));
        }

        #endregion signals

        #region implicit operations

        /// <summary>
        /// Fires a menu event.
        /// <p>Can be used when a menu is ready.</p>
        /// </summary>
        public void fireMenus(MenuInfo[] menuArray)
        {
            // assertThread comes first, so this output is delivered only from the object's own
            // thread, where the state machine runs.
            this.assertThread();
            // The handler is copied to a local first, so an unsubscribe on another thread that
            // sets the field to null between the check and the call cannot cause a null call.
            MenuHandler handler = this.myMenuHandler;

            if (handler != null)
                handler(menuArray);
        }

        /// <summary>
        /// Custom accessors replace the compiler's default event storage so the delegate lives in
        /// myMenuHandler, which fireMenus and raise_onMenuEvent read directly.
        /// </summary>
        public event MenuHandler onMenuEvent
        {
            // Synchronized on an instance method locks this object, so concurrent adds and removes
            // on any of these events are serialized and none is lost.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine builds a new invocation list and does not change the old one,
                // so a local copy taken by a fire method keeps working while this runs.
                this.myMenuHandler = (MenuHandler)System.Delegate.Combine(this.myMenuHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove returns null once the last handler is removed, which is why
                // every caller checks the field for null before calling it.
                this.myMenuHandler = (MenuHandler)System.Delegate.Remove(this.myMenuHandler, (System.Delegate)value);
            }
        }

        /// <summary>
        /// Same delivery as fireMenus but without assertThread, so a derived class can raise the
        /// event from any thread.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onMenuEvent(MenuInfo[] value0)
        {
            MenuHandler handler = this.myMenuHandler;

            if (handler != null)
                handler(value0);
        }

        /// <summary>
        /// Fires a fixed key event.
        /// <p>Can be used when a fixed key has to be sent.</p>
        /// </summary>
        public void fireFixedKey(int keyId, [MarshalAs(UnmanagedType.U1)] bool longClickWanted, [MarshalAs(UnmanagedType.U1)] bool doubleClickWanted, [MarshalAs(UnmanagedType.U1)] bool repeatWanted, [MarshalAs(UnmanagedType.U1)] bool pressedWanted, [MarshalAs(UnmanagedType.U1)] bool releasedWanted)
        {
            this.assertThread();
            // The five flags are packed into a KeyInfo in the order they arrive; swapping two bool
            // arguments at a call site does not cause a compile error.
            KeyInfo keyInfo = new KeyInfo(keyId, longClickWanted, doubleClickWanted, repeatWanted, pressedWanted, releasedWanted);
            KeyHandler handler = this.myFixedKeyHandler;

            if (handler != null)
                handler(keyInfo);
        }

        public event KeyHandler onFixedKeyEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myFixedKeyHandler = (KeyHandler)System.Delegate.Combine(this.myFixedKeyHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myFixedKeyHandler = (KeyHandler)System.Delegate.Remove(this.myFixedKeyHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onFixedKeyEvent(KeyInfo value0)
        {
            KeyHandler handler = this.myFixedKeyHandler;

            if (handler != null)
                handler(value0);
        }

        /// <summary>
        /// Fires a flex key event.
        /// <p>Can be used when a flex key has to be sent.</p>
        /// </summary>
        public void fireFlexKey(int keyId, [MarshalAs(UnmanagedType.U1)] bool longClickWanted, [MarshalAs(UnmanagedType.U1)] bool doubleClickWanted, [MarshalAs(UnmanagedType.U1)] bool repeatWanted, [MarshalAs(UnmanagedType.U1)] bool pressedWanted, [MarshalAs(UnmanagedType.U1)] bool releasedWanted)
        {
            // Same thread check and KeyInfo packing as fireFixedKey, but delivered to flex-key
            // subscribers instead.
            this.assertThread();
            KeyInfo keyInfo = new KeyInfo(keyId, longClickWanted, doubleClickWanted, repeatWanted, pressedWanted, releasedWanted);
            KeyHandler handler = this.myFlexKeyHandler;

            if (handler != null)
                handler(keyInfo);
        }

        public event KeyHandler onFlexKeyEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myFlexKeyHandler = (KeyHandler)System.Delegate.Combine(this.myFlexKeyHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myFlexKeyHandler = (KeyHandler)System.Delegate.Remove(this.myFlexKeyHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onFlexKeyEvent(KeyInfo value0)
        {
            KeyHandler handler = this.myFlexKeyHandler;

            if (handler != null)
                handler(value0);
        }

        /// <summary>
        /// Fires a display event.
        /// <p>Can be used when a display is ready.</p>
        /// </summary>
        public void fireDisplay()
        {
            // Display subscribers get no arguments; they are only told that new display content is
            // ready.
            this.assertThread();
            DisplayHandler handler = this.myDisplayHandler;

            if (handler != null)
                handler();
        }

        public event DisplayHandler onDisplayEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myDisplayHandler = (DisplayHandler)System.Delegate.Combine(this.myDisplayHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myDisplayHandler = (DisplayHandler)System.Delegate.Remove(this.myDisplayHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onDisplayEvent()
        {
            DisplayHandler handler = this.myDisplayHandler;

            if (handler != null)
                handler();
        }

        /// <summary>
        /// Fires that a dmbm has changed.
        /// <p>Can be used when a dkbm display shall be send.</p>
        /// </summary>
        public unsafe void fireDkbm(int keyId, int symbolId, sbyte* text)
        {
            this.assertThread();
            // new string(sbyte*) reads bytes up to the first zero byte and decodes them with the
            // system code page, so text must be zero-terminated or the read runs past the buffer.
            DkbmDisplayInfo dkbmDisplayInfo = new DkbmDisplayInfo(keyId, symbolId, new string(text));
            DkbmHandler handler = this.myDkbmHandler;

            if (handler != null)
                handler(dkbmDisplayInfo);
        }

        public event DkbmHandler onDkbmEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myDkbmHandler = (DkbmHandler)System.Delegate.Combine(this.myDkbmHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myDkbmHandler = (DkbmHandler)System.Delegate.Remove(this.myDkbmHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onDkbmEvent(DkbmDisplayInfo value0)
        {
            DkbmHandler handler = this.myDkbmHandler;

            if (handler != null)
                handler(value0);
        }

        /// <summary>
        /// Fires a led event.
        /// <p>Can be used when a led shall be modified.</p>
        /// </summary>
        public void fireLed(LedInfo ledInfo)
        {
            // Passes the caller's LedInfo object to subscribers as given, without copying it.
            this.assertThread();
            LedHandler handler = this.myLedHandler;

            if (handler != null)
                handler(ledInfo);
        }

        public event LedHandler onLedEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myLedHandler = (LedHandler)System.Delegate.Combine(this.myLedHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myLedHandler = (LedHandler)System.Delegate.Remove(this.myLedHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onLedEvent(LedInfo value0)
        {
            LedHandler handler = this.myLedHandler;

            if (handler != null)
                handler(value0);
        }

        /// <summary>
        /// Subscription point for unmarshalling problems; the delegate lives in myTmProblemHandler
        /// and is called by raise_onTmUnmarshallingProblem, which has no thread check.
        /// </summary>
        public event TmUnmarshallingProblemHandler onTmUnmarshallingProblem
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myTmProblemHandler = (TmUnmarshallingProblemHandler)System.Delegate.Combine(this.myTmProblemHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myTmProblemHandler = (TmUnmarshallingProblemHandler)System.Delegate.Remove(this.myTmProblemHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onTmUnmarshallingProblem()
        {
            TmUnmarshallingProblemHandler handler = this.myTmProblemHandler;

            if (handler != null)
                handler();
        }

        /// <summary>
        /// Reports ring on or off; true and false both go to the same subscribers, who must tell
        /// them apart by the argument.
        /// </summary>
        public void fireRing([MarshalAs(UnmanagedType.U1)] bool on)
        {
            this.assertThread();
            RingHandler handler = this.myRingHandler;

            if (handler != null)
                handler(on);
        }

        public event RingHandler onRingEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myRingHandler = (RingHandler)System.Delegate.Combine(this.myRingHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myRingHandler = (RingHandler)System.Delegate.Remove(this.myRingHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onRingEvent([MarshalAs(UnmanagedType.U1)] bool value0)
        {
            RingHandler handler = this.myRingHandler;

            if (handler != null)
                handler(value0);
        }

        /// <summary>
        /// Same pattern as fireRing, with the flag delivered to message subscribers.
        /// </summary>
        public void fireMessage([MarshalAs(UnmanagedType.U1)] bool on)
        {
            this.assertThread();
            MessageHandler handler = this.myMessageHandler;

            if (handler != null)
                handler(on);
        }

        public event MessageHandler onMessageEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myMessageHandler = (MessageHandler)System.Delegate.Combine(this.myMessageHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myMessageHandler = (MessageHandler)System.Delegate.Remove(this.myMessageHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onMessageEvent([MarshalAs(UnmanagedType.U1)] bool value0)
        {
            MessageHandler handler = this.myMessageHandler;

            if (handler != null)
                handler(value0);
        }

        /// <summary>
        /// Language subscribers are called through raise_onLanguageEvent; this class has no
        /// fireLanguage method.
        /// </summary>
        public event LanguageHandler onLanguageEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myLanguageHandler = (LanguageHandler)System.Delegate.Combine(this.myLanguageHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myLanguageHandler = (LanguageHandler)System.Delegate.Remove(this.myLanguageHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onLanguageEvent(int value0)
        {
            LanguageHandler handler = this.myLanguageHandler;

            if (handler != null)
                handler(value0);
        }

        /// <summary>
        /// Sends the mute state outward to subscribers of this class; it is separate from the Media
        /// mute event that init subscribes to onMute.
        /// </summary>
        public void fireMute([MarshalAs(UnmanagedType.U1)] bool mute)
        {
            this.assertThread();
            MuteHandler handler = this.myMuteHandler;

            if (handler != null)
                handler(mute);
        }

        public event MuteHandler onMuteEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myMuteHandler = (MuteHandler)System.Delegate.Combine(this.myMuteHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myMuteHandler = (MuteHandler)System.Delegate.Remove(this.myMuteHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onMuteEvent([MarshalAs(UnmanagedType.U1)] bool value0)
        {
            MuteHandler handler = this.myMuteHandler;

            if (handler != null)
                handler(value0);
        }

        /// <summary>
        /// Coordinates and the visibility flag go to subscribers unchanged, with no range check on
        /// x or y.
        /// </summary>
        public void fireCursor(int x, int y, [MarshalAs(UnmanagedType.U1)] bool shown)
        {
            this.assertThread();
            CursorHandler handler = this.myCursorHandler;

            if (handler != null)
                handler(x, y, shown);
        }

        public event CursorHandler onCursorEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myCursorHandler = (CursorHandler)System.Delegate.Combine(this.myCursorHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myCursorHandler = (CursorHandler)System.Delegate.Remove(this.myCursorHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onCursorEvent(int value0, int value1, [MarshalAs(UnmanagedType.U1)] bool value2)
        {
            CursorHandler handler = this.myCursorHandler;

            if (handler != null)
                handler(value0, value1, value2);
        }

        /// <summary>
        /// Unlike the other fire methods shown, this one does not call assertThread before reading
        /// the handler.
        /// </summary>
        public void fireAudioState([MarshalAs(UnmanagedType.U1)] bool on)
        {
            AudioStateHandler handler = this.myAudioStateHandler;

            if (handler != null)
                handler(on);
        }

        public event AudioStateHandler onAudioStateEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.myAudioStateHandler = (AudioStateHandler)System.Delegate.Combine(this.myAudioStateHandler, (System.Delegate)value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.myAudioStateHandler = (AudioStateHandler)System.Delegate.Remove(this.myAudioStateHandler, (System.Delegate)value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_onAudioStateEvent([MarshalAs(UnmanagedType.U1)] bool value0)
        {
            AudioStateHandler handler = this.myAudioStateHandler;

            if (handler != null)
                handler(value0);
        }
        #endregion implicit operations

        #region state machine interface
        /// <summary>
        /// Override called by AamThread when a timer fires; the signal stored with the timer is
        /// expected to be a TimerSignalWrapper, and the cast throws InvalidCastException for any
        /// other type.
        /// </summary>
        protected override void timerHandler(AamTimerId timerId)
        {
            assertThread();

            // The wrapper stays with the timer id, so clearing its pointer below also affects any
            // later firing that returns the same wrapper.
            TimerSignalWrapper timerSignalWrapper = (TimerSignalWrapper)timerId.getSignal();
            AmaMessage *pM = timerSignalWrapper.myMessageP;
            // A null pointer means the message was already passed on or never set, so the timer
            // firing does nothing.
            if (pM != null)
            {
                // The message goes to Module1.ljb together with the value returned by
                // Module1.lin(), the same value passed to Module1.ljc for key signals.
                Module1.ljb(Module1.lin(), pM);

                // Clearing the pointer right after the hand-off ensures the same message is never
                // passed to ljb twice.
                timerSignalWrapper.myMessageP = null;
            }
        }

        /// <summary>
        /// Runs on the worker thread; it makes eight calls, each passing one Module1 getter's
        /// result to another Module1 function, and the order is kept as written.
        /// </summary>
        protected override void initInThread()
        {
            Module1.hno(Module1.hnk());
            Module1.hoz(Module1.hov());
            Module1.hpl(Module1.hph());
            Module1.hpx(Module1.hpw());
            Module1.hmd(Module1.hlz());
            Module1.hug(Module1.huc());
            // Module1.lin() is passed to two functions here, but shutdownInThread makes only one
            // call with it.
            Module1.lio(Module1.lin());
            Module1.lip(Module1.lin());
        }

        /// <summary>
        /// Makes seven calls over the same seven getters, in the same order as initInThread.
        /// </summary>
        protected override void shutdownInThread()
        {
            Module1.hnp(Module1.hnk());
            Module1.hpa(Module1.hov());
            Module1.hpm(Module1.hph());
            Module1.hpy(Module1.hpw());
            Module1.hme(Module1.hlz());
            Module1.huh(Module1.huc());
            Module1.liq(Module1.lin());

        }

        /// <summary>
        /// Forwards a key signal to Module1.ljc, remapping the key id first when Module1.fsj
        /// accepts it.
        /// </summary>
        private void _handleKeyExecution(KeyExecution ke)
        {
            // The remap changes ke.keyId on the signal object itself. Example: 1001 gives (0 % 15)
            // + 1000 = 1000; 1020 gives (19 % 15) + 1000 = 1004; 1016 wraps to 1000; for 1000, C#
            // gives -1 % 15 = -1, so the result is 999.
            if (Module1.fsj((ushort)ke.keyId))
                ke.keyId = ((ke.keyId - 1001) % 15 + 1000);

            // Each int is cast to ushort, which in an unchecked context keeps the low 16 bits: a
            // modifier of 65537 arrives as 1, and -1 arrives as 65535.
            Module1.ljc(Module1.lin(), (ushort)ke.keyId, (ushort)ke.activation, (ushort)ke.modifier);
        }

        #endregion state machine interface

        /// <summary>
        /// The hook state argument is ignored; on-hook and off-hook both send key 205 with
        /// activation 1 and modifier 0, the same signal handleSpeaker sends.
        /// </summary>
        public void onHook ([MarshalAs(UnmanagedType.U1)] bool onHook)
        {
            this.sendSignal(new KeyExecution(205, 1, 0));
        }

        /// <summary>
        /// Sends the same fixed key signal as onHook, so the state machine cannot tell a speaker
        /// event from a hook change.
        /// </summary>
        public void handleSpeaker ()
        {
            this.sendSignal(new KeyExecution(205, 1, 0));
        }

        /// <summary>
        /// The mute flag is ignored; every mute change from Media sends key 204 with activation 1,
        /// so muting and unmuting look the same to the state machine.
        /// </summary>
        public void onMute ([MarshalAs(UnmanagedType.U1)] bool mute)
        {
            this.sendSignal(new KeyExecution(204, 1, 0));
        }

        #region "Internal data"


        /// <summary>
        /// Created by the first call to getInstance and kept for the rest of the process; restart
        /// also uses it.
        /// </summary>
        private static GarlaviaMMI ourInstance = null;

        private bool myTmProblemFired;

        #endregion "Internal data"

        /// <summary>
        /// Backing field for onMenuEvent; it is null while the event has no subscribers, and the
        /// event accessors replace it under a lock on this object.
        /// </summary>
        private MenuHandler myMenuHandler;

        private KeyHandler myFixedKeyHandler;

        private KeyHandler myFlexKeyHandler;

        private DisplayHandler myDisplayHandler;

        private DkbmHandler myDkbmHandler;

        private LedHandler myLedHandler;

        /// <summary>
        /// Backing field for onTmUnmarshallingProblem, read only by raise_onTmUnmarshallingProblem.
        /// </summary>
        private TmUnmarshallingProblemHandler myTmProblemHandler;

        private RingHandler myRingHandler;

        private MessageHandler myMessageHandler;

        private LanguageHandler myLanguageHandler;

        private MuteHandler myMuteHandler;

        private CursorHandler myCursorHandler;

        private AudioStateHandler myAudioStateHandler;

        /// <summary>
        /// Delegate types for the events above; subscribers must match these signatures.
        /// </summary>
        public delegate void MenuHandler(MenuInfo[] menuInfo);

        public delegate void KeyHandler(KeyInfo keyInfo);

        public delegate void DisplayHandler();

        public delegate void DkbmHandler(DkbmDisplayInfo dkbmDisplayInfo);

        public delegate void LedHandler(LedInfo ledInfo);

        public delegate void TmUnmarshallingProblemHandler();

        /// <summary>
        /// The U1 attribute on the bool parameters here and in the delegates below makes them
        /// marshal as one byte when the delegate is passed to native code.
        /// </summary>
        public delegate void RingHandler([MarshalAs(UnmanagedType.U1)] bool on);

        public delegate void MessageHandler([MarshalAs(UnmanagedType.U1)] bool on);

        public delegate void LanguageHandler(int language);

        public delegate void MuteHandler([MarshalAs(UnmanagedType.U1)] bool mute);

        public delegate void CursorHandler(int x, int y, [MarshalAs(UnmanagedType.U1)] bool shown);

        public delegate void AudioStateHandler([MarshalAs(UnmanagedType.U1)] bool on);
    }
}
