/*
 * Keeps one shared 238×96 display image that is built from registered windows and read by the
 * painting code. Windows and symbols are registered into lists and looked up by id. commit draws
 * every visible window bottom-aligned into the image, turns pure white pixels transparent and then
 * asks App.GarlaviaMMI to fire its display event. One static lock guards the lists and the image,
 * and applyLock and releaseLock expose it so readers such as LcdPanel can hold it while using the
 * image.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Ui
{
  class Lcd: IDisposable
  {
    public static int BITMAP_WIDTH = 238;
    public static int BITMAP_HEIGHT = 96;

    private static Lcd ourInstance = null;

    private class Symbol
    {
      public int id;
      public Bitmap bitmap;
    }


    private Lcd()
    {
      myWindows = new System.Collections.ArrayList();
      mySymbols = new System.Collections.ArrayList();

      myBitmap = new Bitmap(BITMAP_WIDTH, BITMAP_HEIGHT, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
      myGraphics = Graphics.FromImage(myBitmap);
    }


    private System.Collections.ArrayList myWindows;
    private System.Collections.ArrayList mySymbols;
    private Bitmap myBitmap;
    private Graphics myGraphics;
    private static Object ourLock = new Object();



    #region Singleton

    /// <summary>
    /// This runs after all static field initializers, so BITMAP_WIDTH, BITMAP_HEIGHT and ourLock
    /// are already set when the Lcd constructor uses them.
    /// </summary>
    static Lcd()
    {
      ourInstance = new Lcd();
    }


    public static Lcd getInstance()
    {
      if (null == ourInstance)
      {
        ourInstance = new Lcd();
      }

      return ourInstance;
    }

    #endregion


    #region Windows

    /// <summary>
    /// Windows are kept in the order they are added, which is also the order commit draws them, so
    /// later windows cover earlier ones where they overlap.
    /// </summary>
    public void addWindow(Window window)
    {
      lock (ourLock)
      {
        myWindows.Add(window);
      }
    }


    /// <summary>
    /// This is a linear search, so with duplicate ids the first one added wins. An unknown id
    /// yields a new Window that is not added to the list, so changes to it never reach the display.
    /// </summary>
    public Window getWindow(int id)
    {
      lock (ourLock)
      {
        for (int i = 0; i < myWindows.Count; ++i)
        {
          Window window = (Window)myWindows[i];
          if (window.getId() == id)
          {
            return (Window)myWindows[i];
          }
        }

        return new Window();
      }
    }

    #endregion


    #region Symbols


    /// <summary>
    /// Stores the id and bitmap. For the ids listed in the switch, the bitmap passed in is replaced
    /// by the named image from the Ui.Symbols resources, and any other id keeps the caller's
    /// bitmap. Every call appends a new entry, even for an id already present.
    /// </summary>
    public void addSymbol(int id, Bitmap symbol)
    {
      lock (ourLock)
      {
        Lcd.Symbol obj = new Lcd.Symbol();
        obj.id = id;
        obj.bitmap = symbol;

        // Custom symbols 
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Ui.Symbols", System.Reflection.Assembly.GetExecutingAssembly());

        switch (id)
        {
          case 2: obj.bitmap = (Bitmap)resources.GetObject("cf"); break;
          case 3: obj.bitmap = (Bitmap)resources.GetObject("cfnr"); break;
          case 4: obj.bitmap = (Bitmap)resources.GetObject("ringoff"); break;
          case 5: obj.bitmap = (Bitmap)resources.GetObject("singlering"); break;
          case 6: obj.bitmap = (Bitmap)resources.GetObject("msg"); break;
          case 7: obj.bitmap = (Bitmap)resources.GetObject("msg_read"); break;
          case 8: obj.bitmap = (Bitmap)resources.GetObject("unanswered_call"); break;
          case 9: obj.bitmap = (Bitmap)resources.GetObject("park"); break;
          case 11: obj.bitmap = (Bitmap)resources.GetObject("speaker"); break;
          case 12: obj.bitmap = (Bitmap)resources.GetObject("mic"); break;
          case 13: obj.bitmap = (Bitmap)resources.GetObject("muted"); break;
          case 17: obj.bitmap = (Bitmap)resources.GetObject("locked"); break;
          case 20: obj.bitmap = (Bitmap)resources.GetObject("msg"); break;
          case 21: obj.bitmap = (Bitmap)resources.GetObject("incoming_call"); break;
          case 22: obj.bitmap = (Bitmap)resources.GetObject("unanswered_call"); break;
          case 23: obj.bitmap = (Bitmap)resources.GetObject("outgoing_call"); break;
          case 24: obj.bitmap = (Bitmap)resources.GetObject("tick"); break;
          case 25: obj.bitmap = (Bitmap)resources.GetObject("search"); break;
          case 26: obj.bitmap = (Bitmap)resources.GetObject("empty"); break;
          case 28: obj.bitmap = (Bitmap)resources.GetObject("arrow_right"); break;
          case 29: obj.bitmap = (Bitmap)resources.GetObject("voicemail"); break;
          case 30: obj.bitmap = (Bitmap)resources.GetObject("voicemail_new"); break;
          case 45: obj.bitmap = (Bitmap)resources.GetObject("voicemail_fwd_new"); break;
          case 46: obj.bitmap = (Bitmap)resources.GetObject("voicemail_fwd_read"); break;
          case 47: obj.bitmap = (Bitmap)resources.GetObject("call_recoding"); break;
          case 50: obj.bitmap = (Bitmap)resources.GetObject("business"); break;
          case 51: obj.bitmap = (Bitmap)resources.GetObject("private"); break;
          case 52: obj.bitmap = (Bitmap)resources.GetObject("mobile"); break;
          case 53: obj.bitmap = (Bitmap)resources.GetObject("name"); break;
          case 56: obj.bitmap = (Bitmap)resources.GetObject("not_available"); break;
          case 57: obj.bitmap = (Bitmap)resources.GetObject("absent"); break;
          case 58: obj.bitmap = (Bitmap)resources.GetObject("meeting"); break;
          case 59: obj.bitmap = (Bitmap)resources.GetObject("busy"); break;
          case 60: obj.bitmap = (Bitmap)resources.GetObject("available"); break;
        }

        mySymbols.Add(obj);
      }
    }


    public Bitmap getSymbol(int id)
    {
      lock (ourLock)
      {
        for (int i = 0; i < mySymbols.Count; ++i)
        {
          Lcd.Symbol obj = (Lcd.Symbol)mySymbols[i];
          if (obj.id == id)
          {
            return (Bitmap)obj.bitmap;
          }
        }

        return null;
      }
    }

    #endregion


    #region Render functionality

    public void commit()
    {
      lock (ourLock)
      {
        // Draw bitmaps
        myGraphics.Clear(Color.Transparent);
        foreach (Window window in myWindows)
        {
          if (window.Visible)
          {
            // Get bitmap
            Bitmap bitmap = window.getBitmap();

            // Windows are aligned to the bottom-left corner: a window bitmap 40 pixels high is
            // drawn at y = 96 − 40 = 56.
            Point location = new Point(0, myBitmap.Height - bitmap.Height);
            myGraphics.DrawImage(bitmap, location);
          }
        }

        // Make white pixel transparent
        Rectangle rect = new Rectangle(0, 0, myBitmap.Width, myBitmap.Height);
        System.Drawing.Imaging.BitmapData bitmapData = myBitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, myBitmap.PixelFormat);

        for (int row = 0; row < bitmapData.Height; ++row)
        {
          IntPtr pbase = bitmapData.Scan0;
          int offset = bitmapData.Stride * row;

          unsafe
          {
            byte* ptr = (byte*)pbase.ToPointer() + offset;
            for (int col = 0; col < bitmapData.Width; ++col, ptr+=4)
            {
              // In Format32bppArgb memory each pixel takes four bytes, stored as blue, green, red
              // and alpha, which is why the pointer moves by 4.
              byte b = *(ptr + 0);
              byte g = *(ptr + 1);
              byte r = *(ptr + 2);

              // Only exact white (255, 255, 255) is changed: its alpha is set to 0 so whatever
              // lies behind the image shows through, and all other pixels keep their alpha.
              if (r == 255 && g == 255 && b == 255)
              {
                *(ptr + 0) = (byte)255;
                *(ptr + 1) = (byte)255;
                *(ptr + 2) = (byte)255;
                *(ptr + 3) = 0;
              }
            }
          }
        }

        myBitmap.UnlockBits(bitmapData);

        // Trigger display
        App.GarlaviaMMI.getInstance().fireDisplay();
      }
    }


    /// <summary>
    /// Returns the shared bitmap itself. The lock covers only the return, so callers must hold
    /// applyLock while reading the bitmap, as LcdPanel.OnPaint does.
    /// </summary>
    public Bitmap getImage()
    {
      lock(ourLock)
      {
        return myBitmap;
      }
    }

    #endregion


    #region IDisposable Members

    /// <summary>
    /// Enters ourLock directly, so each call must be paired with releaseLock on the same thread.
    /// Because Monitor locks are reentrant, commit can still run on the thread that holds it.
    /// </summary>
    public void applyLock()
    {
      System.Threading.Monitor.Enter(ourLock);
    }


    public void releaseLock()
    {
      System.Threading.Monitor.Exit(ourLock);
    }


    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    // This code added to correctly implement the disposable pattern.
    public void Dispose()
    {
      // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
