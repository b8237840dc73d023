/*
 * Applies the same mouse-to-key-action logic as CursorKey, driven by onFlexKeyEvent, and adds a
 * caption and an optional tick image taken from the menu data that App.GarlaviaMMI publishes.
 * onMenuChanged forwards each menu update with BeginInvoke, so updateMenu runs later on the
 * control's own thread. Both subscriptions are made in the constructor and removed in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Elderix.Suite.GuiLib;

namespace Ui
{
  class FlexKey: AFlexKey
  {
    public FlexKey()
    {
      try
      {
        InitializeComponent();

        this.keyInfo = new App.KeyInfo(0, false, false, false, false, false);
        this.mouseDown = false;

        // Forcing handle creation here lets the BeginInvoke in onMenuChanged work even before the
        // key is first shown, because BeginInvoke needs a handle.
        IntPtr h = Handle;

        // The singleton holds this control through both handlers until Dispose removes them.
        App.GarlaviaMMI.getInstance().onFlexKeyEvent += new App.GarlaviaMMI.KeyHandler(onKeyActivationChanged);
        App.GarlaviaMMI.getInstance().onMenuEvent += new App.GarlaviaMMI.MenuHandler(onMenuChanged);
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
    /// Only the KeyInfo with this key's id is taken; the others are meant for other keys listening
    /// to the same event.
    /// </summary>
    protected void onKeyActivationChanged(App.KeyInfo keyInfo)
    {
      if (keyInfo.keyId == id)
      {
        this.keyInfo = keyInfo;

        prepareTimer(ref timerLong, keyInfo.longClickWanted, TimeoutLong, new EventHandler(timerLong_Tick));
        prepareTimer(ref timerDouble, keyInfo.doubleClickWanted, TimeoutDouble, new EventHandler(timerDouble_Tick));
        prepareTimer(ref timerRepeatStart, keyInfo.repeatWanted, TimeoutRepeatStart, new EventHandler(timerRepeatStart_Tick));
        // Repeat needs both timers: timerRepeatStart waits 1200 ms, then timerRepeat fires every
        // 300 ms. Both exist exactly when repeatWanted is set.
        prepareTimer(ref timerRepeat, keyInfo.repeatWanted, TimeoutRepeat, new EventHandler(timerRepeat_Tick));
      }
    }


    /// <summary>
    /// Returns at once. updateMenu runs later from the control's message loop, so a caption change
    /// can trail the event.
    /// </summary>
    private void onMenuChanged(App.MenuInfo[] menuInfo)
    {
      this.BeginInvoke(new UpdateMenuDelegate(updateMenu), new object[] { (object)menuInfo });
    }


    /// <summary>
    /// Scans the array for this key's id. Only the first match is applied because of the break, and
    /// with no match the caption and image stay as they were.
    /// </summary>
    private void updateMenu(App.MenuInfo[] menuInfo)
    {
      for (int i = 0; i < menuInfo.Length; ++i)
      {
        App.MenuInfo info = menuInfo[i];

        if (info.keyId == id)
        {
          base.Caption = info.text;

          if (info.symbolId == 24 /* tick */)
          {
            // The image is read from the Ui.Images resources on every matching update rather than
            // cached.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Ui.Images", System.Reflection.Assembly.GetExecutingAssembly());
            Bitmap image = (Bitmap)resources.GetObject("tick");

            base.Image = image;
          }
          else
          {
            // Any other symbol id clears a tick shown earlier.
            base.Image = null;
          }

          break;
        }
      }
    }


    /// <summary>
    /// Removing before adding works because delegates for the same method and instance compare
    /// equal, so calling this on every activation update never stacks handlers.
    /// </summary>
    private void prepareTimer(ref Timer timer, [MarshalAs(UnmanagedType.U1)]bool enable, int timeout, EventHandler handler)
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
      // FlexKey
      // 
      this.Size = new System.Drawing.Size(71, 23);
      this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
      this.Text = "";
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Key_MouseDown);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Key_MouseUp);
      this.ResumeLayout(false);
    }

    #endregion


    #region Event handling

    /// <summary>
    /// These are intervals in milliseconds, as WinForms Timer.Interval takes them: the long-click
    /// hold, the double-click window, the repeat start delay and the repeat period.
    /// </summary>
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


    private void Key_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.eLongClicked);
      }
      else if (e.Button == MouseButtons.Left)
      {
        // mouseDown lets timerDouble_Tick know whether the key is still held when the double-click
        // window closes.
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
            timerRepeatStart.Start();
          }
        }
        else
        {
          if (keyInfo.doubleClickWanted)
          {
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

          // With long click alone, timerLong runs from the press, and releasing before it fires
          // turns the press into eClicked in Key_MouseUp.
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


    private void timerLong_Tick(object sender, EventArgs e)
    {
      App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.eLongClicked);

      timerLong.Stop();

      if (keyInfo.repeatWanted)
      {
        timerRepeat.Start();
      }
    }


    private void timerDouble_Tick(object sender, EventArgs e)
    {
      if (timerLong == null || !timerLong.Enabled)
      {
        App.GarlaviaMMI.getInstance().executeKey(id, App.GarlaviaMMI.KeyActionType.eClicked);

        // For example, with double click and repeat wanted and the key held, eClicked comes at 375
        // ms, the repeat delay ends at 1575 ms and the first eRepeated comes at 1875 ms.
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
          // Removal works with a new delegate because it compares equal to the one added in the
          // constructor.
          App.GarlaviaMMI.getInstance().onFlexKeyEvent -= new App.GarlaviaMMI.KeyHandler(onKeyActivationChanged);
          App.GarlaviaMMI.getInstance().onMenuEvent -= new App.GarlaviaMMI.MenuHandler(onMenuChanged);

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
