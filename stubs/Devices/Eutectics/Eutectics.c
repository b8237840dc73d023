/* Stands in for the Eutectics handset DLL (Eutectics.dll): the handset of USB vendor 0E7D is connected when
   MILETRA_STUB_DEVICES names it; its hook state is kept. SetHookState (the stand-in's own entry, for a run
   or a test) changes it and posts the registered message to the registered window, as Mono's X11 driver
   takes a posted message: a client message of type _SWF_PostMessageAtom (window, message, wParam, lParam). */
#define _GNU_SOURCE
#include <X11/Xlib.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static Window window;
static int message, hook, running;

int StartThread(void) { return running = 1; }
int StopThread(void) { running = 0; return 1; }
int StopAndExitThread(void) { running = 0; return 1; }
int DeviceConnected(void) { return getenv("MILETRA_STUB_DEVICES") && strcasestr(getenv("MILETRA_STUB_DEVICES"), "0E7D"); }
int GetDevicePath(char *path, int size) { return snprintf(path, size, "Eutectics handset (USB 0E7D)") > 0; }
int GetHookState(void) { return hook; }
int RegisterHookMessage(Window w, int m) { window = w; message = m; return 1; }
int UnRegisterHookMessage(Window w) { window = 0; return 1; }

int SetHookState(int offHook)
{
	Display *d;
	XEvent e;
	hook = offHook;
	if (!running || !window || !(d = XOpenDisplay(NULL)))
		return 0;
	memset(&e, 0, sizeof e);
	e.xclient.type = ClientMessage;
	e.xclient.window = window;
	e.xclient.format = 32;
	e.xclient.message_type = XInternAtom(d, "_SWF_PostMessageAtom", False);
	e.xclient.data.l[0] = window;
	e.xclient.data.l[1] = message;
	XSendEvent(d, window, False, 0, &e);
	XCloseDisplay(d);
	return 1;
}
