/*
 * Hooks an existing window's message stream through NativeWindow and paints a 15x15 menu button at
 * (5,2) in window coordinates. WndProc moves the button between normal, hover and pushed states
 * based on incoming messages and the pointer position, and repaints after the default handling of
 * paint-related messages so the button stays on top. A press and release on the button calls
 * IShowMenu.onShowMenu. Dispose releases the hooked handle.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ui
{

  public partial class MenuButton : NativeWindow, IDisposable
  {
    /// <summary>
    /// Attaches to the given handle at once, so WndProc receives that window's messages from this
    /// point on; the three state images come from the "Ui.Images" resources.
    /// </summary>
    public MenuButton(System.IntPtr handle, IShowMenu showMenu)
    {
      this.myState = State.NORMAL;
      AssignHandle(handle);
      var resourceManager = new System.Resources.ResourceManager("Ui.Images", System.Reflection.Assembly.GetExecutingAssembly());
      this.myMenuNormal   = (Bitmap)resourceManager.GetObject("menu");
      this.myMenuHover    = (Bitmap)resourceManager.GetObject("menu_hover");
      this.myMenuPushed   = (Bitmap)resourceManager.GetObject("menu_pressed");
      this.myShowMenu     = showMenu;
    }

    private void releaseWindowHandle()
    {
      base.ReleaseHandle();
    }

    protected override void WndProc(ref Message m)
    {
      switch (m.Msg)
      {
        // Default handling runs first; the button is redrawn only when the state actually changes
        // between normal and hover.
        case 132:
          {
            base.WndProc(ref m);
            if (pointInButton(ref m))
            {
              if (this.myState == State.NORMAL)
              {
                this.myState = State.HOVER;
                IntPtr hWnd = m.HWnd;
                this.drawButton(hWnd);
              }
            }
            else
            {
              if (this.myState != State.NORMAL)
              {
                this.myState = State.NORMAL;
                IntPtr hWnd2 = m.HWnd;
                this.drawButton(hWnd2);
              }
            }
            break;
          }
        // The button is drawn after the default handling so it is not painted over.
        case 133:
        case 134:
          {
            base.WndProc(ref m);
            IntPtr hWnd3 = m.HWnd;
            this.drawButton(hWnd3);
            break;
          }
        // A press on the button is consumed without default handling and marks the button pushed;
        // presses elsewhere pass through.
        case 161:
          {
            if (pointInButton(ref m))
            {
              this.myState = State.PUSHED;
              IntPtr hWnd4 = m.HWnd;
              this.drawButton(hWnd4);
            }
            else
            {
              base.WndProc(ref m);
            }
            break;
          }
        // Only a release that follows a press on the button opens the menu; the state then resets
        // to normal and is redrawn.
        case 162:
          {
            if (this.myState == State.PUSHED)
            {
              this.myShowMenu.onShowMenu();
              this.myState = State.NORMAL;
              IntPtr hWnd5 = m.HWnd;
              this.drawButton(hWnd5);
            }
            else
            {
              base.WndProc(ref m);
            }
            break;
          }
        case 164:
        case 165:
        case 278:
        case 279:
        case 529:
        case 530:
          {
            base.WndProc(ref m);
            IntPtr hWnd6 = m.HWnd;
            this.drawButton(hWnd6);
            break;
          }
        // While the button is pushed, this message is swallowed entirely; otherwise a hover that
        // has left the button returns to normal.
        case 512:
          {
            if (this.myState != State.PUSHED)
            {
              base.WndProc(ref m);
              if (this.myState == State.HOVER && !pointInButton(ref m))
              {
                this.myState = State.NORMAL;
                IntPtr hWnd7 = m.HWnd;
                this.drawButton(hWnd7);
              }
            }
            break;
          }
        default:
          base.WndProc(ref m);
          break;
      }
    }

    /// <summary>
    /// True when the screen point in the message's lParam lies on the button, the 15x15 square at
    /// (5,2) of the window.
    /// </summary>
    private bool pointInButton(ref Message m)
    {
      Control window = Control.FromHandle(m.HWnd);
      long lParam = m.LParam.ToInt64();
      // Casting each 16-bit half to short keeps negative coordinates; for example, an lParam of
      // 0x0014FFF6 gives x = -10, y = 20.
      Point point = new Point((short)lParam, (short)(lParam >> 16));
      return window != null && new Rectangle(window.Left + 5, window.Top + 2, 15, 15).Contains(point);
    }

    public void drawButton(IntPtr hWnd)
    {
      // The Graphics object is disposed before the device context is released, because it draws
      // through that context.
      IntPtr dc = Module1.GetWindowDC(hWnd);
      Graphics graphics = Graphics.FromHdc(dc);
      switch (this.myState)
      {
        case State.NORMAL:
          {
            Rectangle rect = new Rectangle(5, 2, 15, 15);
            graphics.DrawImage(this.myMenuNormal, rect);
            break;
          }
        case State.HOVER:
          {
            Rectangle rect2 = new Rectangle(5, 2, 15, 15);
            graphics.DrawImage(this.myMenuHover, rect2);
            break;
          }
        case State.PUSHED:
          {
            Rectangle rect3 = new Rectangle(5, 2, 15, 15);
            graphics.DrawImage(this.myMenuPushed, rect3);
            break;
          }
      }
      graphics.Dispose();
      Module1.ReleaseDC(hWnd, dc);
    }

    /// <summary>
    /// Releasing the handle stops routing the window's messages through this object; nothing is
    /// done when disposing is false.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        this.releaseWindowHandle();
        return;
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    private State myState;
    private Bitmap myMenuNormal;
    private Bitmap myMenuHover;
    private Bitmap myMenuPushed;
    private IShowMenu myShowMenu;

    /// <summary>
    /// NORMAL is the resting state, HOVER means the pointer is over the button, and PUSHED lasts
    /// from a press on the button until the next release.
    /// </summary>
    private enum State
    {
      NORMAL,
      HOVER,
      PUSHED
    }
  }
}
