/*
 * Shows the shared Lcd image in a control. When App.GarlaviaMMI fires its display event the panel
 * invalidates itself, and OnPaint then draws the image while holding the Lcd lock.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ui
{
  public class LcdPanel : Elderix.Suite.GuiLib.ABaseDisplayBox
  {
    public LcdPanel()
    {
      try
      {
        // This call is required by the Windows Form Designer.
        InitializeComponent();

        // With UserPaint and AllPaintingInWmPaint the control paints itself and erases its
        // background within WM_PAINT, which avoids a separate erase step.
        this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
        this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);

        App.GarlaviaMMI.getInstance().onDisplayEvent += new App.GarlaviaMMI.DisplayHandler(onDisplay);
      }
      catch (Exception)
      {
        // Clean up partially initialized components
        base.Dispose(true);
        throw;
      }
    }


    #region Display stuff

    protected override void OnPaint(PaintEventArgs e)
    {
      try
      {
        // Holding the Lcd lock stops commit from redrawing the bitmap while it is being copied to
        // the screen.
        Lcd.getInstance().applyLock();
        {
          base.OnPaint(e);

          Bitmap bitmap = Lcd.getInstance().getImage();

          // The image is drawn 2 pixels in from the panel's top-left corner.
          Point position = new Point(2, 2);
          e.Graphics.DrawImage(bitmap, position);
        }
      }
      finally
      {
        Lcd.getInstance().releaseLock();
      }
    }


    protected override void OnPaintBackground(PaintEventArgs e)
    {
      base.OnPaintBackground(e);
    }


    /// <summary>
    /// The display event can arrive off the UI thread. In that case the call is posted again with
    /// BeginInvoke, and Invalidate then schedules OnPaint.
    /// </summary>
    private void onDisplay()
    {
      if (InvokeRequired)
      {
        BeginInvoke(new MethodInvoker(onDisplay));
      }
      else
      {
        Invalidate();
      }
    }

    #endregion


    #region Designer created code

    private System.ComponentModel.Container components;

    private void InitializeComponent()
    {
    }

  #endregion
    
#region Cleanup

    // Override Dispose to clean up the container.
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool disposing)
    {
      if (disposing)
      {
        try
        {
          App.GarlaviaMMI.getInstance().onDisplayEvent -= new App.GarlaviaMMI.DisplayHandler(onDisplay);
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
