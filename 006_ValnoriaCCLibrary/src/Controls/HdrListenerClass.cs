/*
 * Hooks an existing native window, given by its handle, so that after the window handles each
 * paint message the HeaderPaint event fires with the owning control as sender, letting subscribers
 * draw over it. Subscription uses the same compare-and-swap loop as AlertMessages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Valnoria.CCLibrary.Controls
{
  public class HdrListenerClass : System.Windows.Forms.NativeWindow
  {
    private const int WM_PAINT = 0x000F;

    private EventHandler HeaderPaintEvent;
    public event EventHandler HeaderPaint
    {
      add
      {
        EventHandler oldEventHandler;
        EventHandler currentEventHandler = this.HeaderPaintEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          EventHandler newEventHandler =
            (EventHandler)System.Delegate.Combine(oldEventHandler, value);
          currentEventHandler =
            System.Threading.Interlocked.CompareExchange(ref this.HeaderPaintEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
      remove
      {
        EventHandler oldEventHandler;
        EventHandler currentEventHandler = this.HeaderPaintEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          EventHandler newEventHandler =
            (EventHandler)System.Delegate.Remove(oldEventHandler, value);
          currentEventHandler =
            System.Threading.Interlocked.CompareExchange(ref this.HeaderPaintEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
    }

    /// <summary>
    /// The control reported as sender to HeaderPaint handlers; it is stored as given and is not
    /// used to find the window.
    /// </summary>
    private Control CtrlValue;
    // constructor
    public HdrListenerClass(Control Ctrl, IntPtr HeaderHandle)
    {
      // AssignHandle routes the window's messages through the WndProc below.
      AssignHandle(HeaderHandle);
      CtrlValue = Ctrl;
    }

    // listen to the messages
    protected override void WndProc(ref Message m)
    {
      // let the base class process the message first
      base.WndProc(ref m);
      // look for message we need

      if (m.Msg == WM_PAINT && HeaderPaintEvent != null)
      {

        // Because the base call has already run, the window has painted itself by the time
        // handlers run; a new EventArgs is created on every paint.
        this.HeaderPaintEvent(CtrlValue, new EventArgs());
      }
    }
  }
}
