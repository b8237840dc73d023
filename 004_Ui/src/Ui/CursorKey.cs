/*
 * Turns mouse presses on one on-screen key into key actions sent to the App.GarlaviaMMI singleton.
 * onFixedKeyEvent delivers, per key id, which actions are wanted, and onKeyActivationChanged
 * stores that KeyInfo and creates or drops four timers to match. Key_MouseDown, Key_MouseUp and
 * the timer ticks share keyInfo, mouseDown and those timers to tell a click from a double click, a
 * long click and held-key repeats. Until a matching KeyInfo arrives all flags are false, so a left
 * press sends only eClicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Elderix.Suite.GuiLib;

namespace Ui
{
  class CursorKey: ACursorKey
  {
    public CursorKey()
    {
      try
      {
        InitializeComponent();

        this.keyInfo = new App.KeyInfo(0, false, false, false, false, false);
        this.mouseDown = false;

        // Reading Handle forces the window handle to be created now rather than when the control
        // is first shown.
        IntPtr h = Handle;
        App.GarlaviaMMI.getInstance().onFixedKeyEvent += new App.GarlaviaMMI.KeyHandler(onKeyActivationChanged);
      }
      catch (Exception)
      {
        // Clean up partially initialized components
        base.Dispose(true);
        throw;
      }
    }


    public int id
    {
      get { return keyInfo.keyId; }
      set { keyInfo.keyId = value; }
    }


    /// <summary>
    /// The parameter shadows the field. For this key's id the whole KeyInfo is replaced and the
    /// timers are set up again, so a flag switched off also stops and drops its timer, even during
    /// a press.
    /// </summary>
    protected void onKeyActivationChanged(App.KeyInfo keyInfo)
    {
      if (keyInfo.keyId == id)
      {
        this.keyInfo = keyInfo;

        prepareTimer(ref timerLong, keyInfo.longClickWanted, TimeoutLong, new EventHandler(timerLong_Tick));
        prepareTimer(ref timerDouble, keyInfo.doubleClickWanted, TimeoutDouble, new EventHandler(timerDouble_Tick));
        prepareTimer(ref timerRepeatStart, keyInfo.repeatWanted, TimeoutRepeatStart, new EventHandler(timerRepeatStart_Tick));
        prepareTimer(ref timerRepeat, keyInfo.repeatWanted, TimeoutRepeat, new EventHandler(timerRepeat_Tick));
      }
    }


    /// <summary>
    /// When enabled, this creates the timer if needed and sets its interval, and removes the
    /// handler before adding it so repeated updates attach it only once. When disabled, it stops
    /// the timer and nulls the field.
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


    #region Designer created code

    private System.ComponentModel.Container components;

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // CursorKey
      // 
      this.Size = new System.Drawing.Size(44, 36);
      this.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Key_MouseDown);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Key_MouseUp);
      this.ResumeLayout(false);
    }

    #endregion


    #region Event handling

    private const int TimeoutLong = 2120;
    private const int TimeoutDouble = 375;
    private const int TimeoutRepeatStart = 1200;
    private const int TimeoutRepeat = 300;

    private Timer timerLong;
    private Timer timerDouble;
    private Timer timerRepeat;
    private Timer timerRepeatStart;
    private App.KeyInfo keyInfo;
    private bool mouseDown;


    /// <summary>
    /// A right press sends eLongClicked at once. A left press sends ePressed if wanted, then sends
    /// eClicked straight away when neither double nor long click is wanted; otherwise it arms
    /// timerDouble (375 ms) and/or timerLong (2120 ms), and the outcome is decided later.
    /// </summary>
    private void Key_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.eLongClicked);
      }
      else if (e.Button == MouseButtons.Left)
      {
        mouseDown = true;

        if (keyInfo.pressedWanted)
        {
          App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.ePressed);
        }

        if (!keyInfo.doubleClickWanted && !keyInfo.longClickWanted)
        {
          App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.eClicked);

          if (keyInfo.repeatWanted)
          {
            // With repeat, the first eRepeated comes at 1200 + 300 = 1500 ms after the press, then
            // every 300 ms until release.
            timerRepeatStart.Start();
          }
        }
        else
        {
          if (keyInfo.doubleClickWanted)
          {
            // A second press within 375 ms of the first sends eDoubleClicked and returns, so
            // timerLong is not restarted.
            if (timerDouble.Enabled)
            {
              timerDouble.Stop();
              App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.eDoubleClicked);
              return;
            }
            else
            {
              timerDouble.Start();
            }
          }

          if (keyInfo.longClickWanted)
          {
            timerLong.Start();
          }
        }
      }
    }


    private void Key_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        mouseDown = false;

        if (keyInfo.releasedWanted)
        {
          App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.eReleased);
        }

        if (timerRepeatStart != null) timerRepeatStart.Stop();
        if (timerRepeat != null) timerRepeat.Stop();

        // A timerLong that is still running means the press was shorter than 2120 ms. It is
        // cancelled and eClicked is sent here, unless timerDouble still runs, in which case
        // timerDouble_Tick sends the click.
        if (timerLong != null && timerLong.Enabled)
        {
          timerLong.Stop();

          if (timerDouble == null || !timerDouble.Enabled)
          {
            App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.eClicked);
          }
        }
      }
    }


    /// <summary>
    /// Sends eLongClicked once per press. Repeats then start through timerRepeat directly, skipping
    /// the 1200 ms start delay.
    /// </summary>
    private void timerLong_Tick(object sender, EventArgs e)
    {
      App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.eLongClicked);

      timerLong.Stop();

      if (keyInfo.repeatWanted)
      {
        timerRepeat.Start();
      }
    }


    /// <summary>
    /// The double-click window closed without a second press. A running timerLong means the key is
    /// still held, so the long-click path decides instead of eClicked being sent here.
    /// </summary>
    private void timerDouble_Tick(object sender, EventArgs e)
    {
      if (timerLong == null || !timerLong.Enabled)
      {
        App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.eClicked);

        if (mouseDown && keyInfo.repeatWanted)
        {
          timerRepeatStart.Start();
        }
      }

      timerDouble.Stop();
    }


    private void timerRepeat_Tick(object sender, EventArgs e)
    {
      App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.eRepeated);
    }


    private void timerRepeatStart_Tick(object sender, EventArgs e)
    {
      timerRepeatStart.Stop();
      timerRepeat.Start();
    }

    #endregion


    #region Disposal

    // Override Dispose to clean up the container.
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
    {
      if (disposing)
      {
        try
        {
          App.GarlaviaMMI.getInstance().onFixedKeyEvent -= new App.GarlaviaMMI.KeyHandler(onKeyActivationChanged);

          if (components != null)
          {
            components.Dispose();
          }
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }


    #endregion
  }
}
