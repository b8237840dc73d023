/*
 * Turns mouse presses on one key button into GarlaviaMMI.executeKey calls carrying the key's id
 * and a code, so a click, a double click, a long hold and auto-repeat each send their own code. An
 * onFixedKeyEvent with this key's id replaces keyInfo and creates, reconfigures or drops four
 * timers by its flags. The mouse handlers start and stop the timers, and the timer ticks decide
 * which code to send once a timeout passes.
 */
namespace Ui
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Elderix.Suite.GuiLib;

    internal class FixedKey : AFixedButton
    {
        /// <summary>
        /// The id is stored in keyInfo. An accepted event replaces keyInfo with one carrying the
        /// same id, so the id survives the swap.
        /// </summary>
        public int id
        {
            get
            {
                return this.keyInfo.keyId;
            }
            set
            {
                this.keyInfo.keyId = value;
            }
        }

        public FixedKey()
        {
            try
            {
                this.InitializeComponent();
                this.keyInfo = new App.KeyInfo(0, false, false, false, false, false);
                this.mouseDown = false;
                IntPtr handle = base.Handle;
                // The singleton references this key through the handler until Dispose removes it.
                App.GarlaviaMMI.getInstance().onFixedKeyEvent += new App.GarlaviaMMI.KeyHandler(this.onKeyActivationChanged);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    App.GarlaviaMMI.getInstance().onFixedKeyEvent -= new App.GarlaviaMMI.KeyHandler(this.onKeyActivationChanged);
                    IContainer container = this.components;
                    if (container != null)
                    {
                        container.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// After a matching event, timerLong exists only when longClickWanted is set, timerDouble
        /// only when doubleClickWanted is set, and both repeat timers only when repeatWanted is
        /// set. The mouse and tick handlers rely on this when they call Start without a null check.
        /// </summary>
        protected void onKeyActivationChanged(App.KeyInfo keyInfo)
        {
            if (keyInfo.keyId == this.id)
            {
                this.keyInfo = keyInfo;
                // Timers are set up again on every matching event so they follow the latest keyInfo.
                // Timeouts in milliseconds: long 2120, double 375, repeat start 1200, repeat
                // period 300.
                this.prepareTimer(ref this.timerLong, keyInfo.longClickWanted, 0x848, new EventHandler(this.timerLong_Tick));
                this.prepareTimer(ref this.timerDouble, keyInfo.doubleClickWanted, 0x177, new EventHandler(this.timerDouble_Tick));
                this.prepareTimer(ref this.timerRepeatStart, keyInfo.repeatWanted, 0x4b0, new EventHandler(this.timerRepeatStart_Tick));
                this.prepareTimer(ref this.timerRepeat, keyInfo.repeatWanted, 300, new EventHandler(this.timerRepeat_Tick));
            }
        }

        /// <summary>
        /// Creates the timer on first use and reuses it afterwards. It sets the interval and
        /// handler but never starts the timer. When disabled, the timer is stopped and the field is
        /// nulled through the ref, which is what the null checks in Key_MouseUp and
        /// timerDouble_Tick test.
        /// </summary>
        private void prepareTimer(ref Timer timer, [MarshalAs(UnmanagedType.U1)] bool enable, int timeout, EventHandler handler)
        {
            if (enable)
            {
                if (timer == null)
                {
                    timer = new Timer();
                }
                timer.Interval = timeout;
                // The handler is removed before being added, so it is attached only once.
                timer.Tick -= handler;
                timer.Tick += handler;
            }
            else
            {
                if (timer != null)
                {
                    timer.Stop();
                    timer = null;
                }
            }
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.Size = new System.Drawing.Size(0x2c, 0x24);
            this.Anchor = AnchorStyles.None;
            base.Margin = new Padding(3, 3, 3, 3);
            this.MouseDown += new MouseEventHandler(this.Key_MouseDown);
            this.MouseUp += new MouseEventHandler(this.Key_MouseUp);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// A right press sends 3 at once, the same code a long hold sends. A left press sends 5
        /// when pressedWanted is set. It then sends 1 at once if neither double nor long click is
        /// wanted; otherwise the timers decide.
        /// </summary>
        private void Key_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                App.GarlaviaMMI.getInstance().executeKey(this.id, 3);
            }
            else if (e.Button == MouseButtons.Left)
            {
                this.mouseDown = true;
                if (this.keyInfo.pressedWanted)
                {
                    App.GarlaviaMMI.getInstance().executeKey(this.id, 5);
                }
                if (!(this.keyInfo.doubleClickWanted || this.keyInfo.longClickWanted))
                {
                    App.GarlaviaMMI.getInstance().executeKey(this.id, 1);
                    if (this.keyInfo.repeatWanted)
                    {
                        this.timerRepeatStart.Start();
                    }
                }
                else
                {
                    if (this.keyInfo.doubleClickWanted)
                    {
                        // A second press within 375 ms sends 2 and returns, so no long timer is
                        // started for that press.
                        if (this.timerDouble.Enabled)
                        {
                            this.timerDouble.Stop();
                            App.GarlaviaMMI.getInstance().executeKey(this.id, 2);
                            return;
                        }
                        this.timerDouble.Start();
                    }
                    if (this.keyInfo.longClickWanted)
                    {
                        this.timerLong.Start();
                    }
                }
            }
        }

        private void Key_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.mouseDown = false;
                if (this.keyInfo.releasedWanted)
                {
                    App.GarlaviaMMI.getInstance().executeKey(this.id, 6);
                }
                if (this.timerRepeatStart != null)
                {
                    this.timerRepeatStart.Stop();
                }
                if (this.timerRepeat != null)
                {
                    this.timerRepeat.Stop();
                }
                // A release before 2120 ms counts as a click. It sends 1 here unless timerDouble
                // is still waiting. Example with both flags set: the user presses, releases at 200
                // ms and nothing is sent; at 375 ms timerDouble_Tick finds timerLong stopped and
                // sends 1.
                if ((this.timerLong != null) && this.timerLong.Enabled)
                {
                    this.timerLong.Stop();
                    if ((this.timerDouble == null) || !this.timerDouble.Enabled)
                    {
                        App.GarlaviaMMI.getInstance().executeKey(this.id, 1);
                    }
                }
            }
        }

        private void timerDouble_Tick(object sender, EventArgs e)
        {
            // While timerLong runs the button is still held, so timerLong_Tick or Key_MouseUp
            // decides what to send.
            if ((this.timerLong == null) || !this.timerLong.Enabled)
            {
                App.GarlaviaMMI.getInstance().executeKey(this.id, 1);
                // Auto-repeat begins only if the button is still held when the 375 ms pass.
                if (this.mouseDown && this.keyInfo.repeatWanted)
                {
                    this.timerRepeatStart.Start();
                }
            }
            this.timerDouble.Stop();
        }

        /// <summary>
        /// After 2120 ms of holding this sends 3 and starts the 300 ms repeat at once, without the
        /// 1200 ms start delay.
        /// </summary>
        private void timerLong_Tick(object sender, EventArgs e)
        {
            App.GarlaviaMMI.getInstance().executeKey(this.id, 3);
            this.timerLong.Stop();
            if (this.keyInfo.repeatWanted)
            {
                this.timerRepeat.Start();
            }
        }

        private void timerRepeat_Tick(object sender, EventArgs e)
        {
            App.GarlaviaMMI.getInstance().executeKey(this.id, 4);
        }

        /// <summary>
        /// The 1200 ms start delay has passed, so repeating moves to the 300 ms timer until
        /// Key_MouseUp stops it.
        /// </summary>
        private void timerRepeatStart_Tick(object sender, EventArgs e)
        {
            this.timerRepeatStart.Stop();
            this.timerRepeat.Start();
        }

        #region Fields
        private App.KeyInfo keyInfo;
        private bool mouseDown;
        private const int TimeoutLong = 0x848;
        private const int TimeoutDouble = 0x177;
        private const int TimeoutRepeatStart = 0x4b0;
        private const int TimeoutRepeat = 300;
        private Timer timerLong;
        private Timer timerDouble;
        private Timer timerRepeat;
        private Timer timerRepeatStart;
        private IContainer components;
        #endregion
    }
}
