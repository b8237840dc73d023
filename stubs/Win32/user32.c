/* Stands in for user32.dll (Windows) under Mono on Linux: the entry points the program and its
   control library call. A window handle from Mono's WinForms is the X id of the control's client
   window, whose parent is the control's whole window; the X work goes through a display of its own. */
#include <pthread.h>
#include <stdint.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>

typedef struct { int x, y; } POINT;
int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, void **graphics);
int GdipDeleteGraphics(void *graphics);

static Display *dpy(void)
{
	static Display *d;
	return d ? d : (d = XOpenDisplay(NULL));
}

static Window whole(Display *d, Window w)
{
	Window root, parent, *kids;
	unsigned n;
	if (!XQueryTree(d, w, &root, &parent, &kids, &n))
		return w;
	if (kids)
		XFree(kids);
	return parent == root ? w : parent;
}

int GetSystemMetrics(int index)
{
	Display *d = dpy();
	if (!d)
		return 0;
	if (index == 78) /* SM_CXVIRTUALSCREEN */
		return DisplayWidth(d, DefaultScreen(d));
	return index == 17 ? DisplayHeight(d, DefaultScreen(d)) : 0; /* SM_CYFULLSCREEN */
}

/* Hot keys: a key combination belongs to one registration at a time. It is grabbed on the X root window
   by a display of its own, whose thread posts WM_HOTKEY to the registered window as Mono's WinForms
   posts a message to itself (a _SWF_PostMessageAtom client message). */
static struct { void *hwnd; int id, mods, vk; } keys[64];
static int nkeys;
static Display *hk;

static unsigned xmods(int mods)
{
	return (mods & 1 ? Mod1Mask : 0) | (mods & 2 ? ControlMask : 0) | (mods & 4 ? ShiftMask : 0) | (mods & 8 ? Mod4Mask : 0);
}

static int xcode(int vk)
{
	KeySym sym = vk >= 'A' && vk <= 'Z' ? XK_a + vk - 'A' : vk >= '0' && vk <= '9' ? XK_0 + vk - '0'
		: vk >= 0x70 && vk <= 0x87 ? XK_F1 + vk - 0x70 : vk >= 0x60 && vk <= 0x69 ? XK_KP_0 + vk - 0x60 : vk == 0x20 ? XK_space : NoSymbol;
	return sym == NoSymbol ? 0 : XKeysymToKeycode(hk, sym);
}

/* The grab also holds with Caps Lock and Num Lock on. */
static void grab(int i, int on)
{
	int code = xcode(keys[i].vk);
	for (unsigned lock = 0; code && lock < 4; lock++) {
		unsigned m = xmods(keys[i].mods) | (lock & 1 ? LockMask : 0) | (lock & 2 ? Mod2Mask : 0);
		if (on)
			XGrabKey(hk, code, m, DefaultRootWindow(hk), False, GrabModeAsync, GrabModeAsync);
		else
			XUngrabKey(hk, code, m, DefaultRootWindow(hk));
	}
	XFlush(hk);
}

static void *hotkeys(void *unused)
{
	XEvent e;
	for (;;) {
		XNextEvent(hk, &e);
		if (e.type != KeyPress)
			continue;
		for (int i = 0; i < nkeys; i++)
			if (xcode(keys[i].vk) == (int)e.xkey.keycode && xmods(keys[i].mods) == (e.xkey.state & (Mod1Mask | ControlMask | ShiftMask | Mod4Mask))) {
				XClientMessageEvent m = { ClientMessage };
				m.window = (Window)keys[i].hwnd, m.format = 32;
				m.message_type = XInternAtom(hk, "_SWF_PostMessageAtom", False);
				m.data.l[0] = (long)keys[i].hwnd, m.data.l[1] = 0x312, m.data.l[2] = keys[i].id;
				m.data.l[3] = (long)keys[i].vk << 16 | keys[i].mods;
				XSendEvent(hk, m.window, False, 0, (XEvent *)&m);
				XFlush(hk);
			}
	}
	return 0;
}

int RegisterHotKey(void *hwnd, int id, int mods, int vk)
{
	for (int i = 0; i < nkeys; i++)
		if (keys[i].mods == mods && keys[i].vk == vk)
			return 0;
	if (nkeys == 64)
		return 0;
	if (!hk && (hk = XOpenDisplay(NULL))) {
		pthread_t thread;
		pthread_create(&thread, 0, hotkeys, 0);
	}
	keys[nkeys].hwnd = hwnd, keys[nkeys].id = id, keys[nkeys].mods = mods, keys[nkeys].vk = vk;
	if (hk)
		grab(nkeys, 1);
	nkeys++;
	return 1;
}

int UnregisterHotKey(void *hwnd, int id)
{
	for (int i = 0; i < nkeys; i++)
		if (keys[i].hwnd == hwnd && keys[i].id == id) {
			if (hk)
				grab(i, 0);
			keys[i] = keys[--nkeys];
			return 1;
		}
	return 0;
}

/* The caret: one owner window, a size, a position, and a hide count (it starts hidden). */
static struct { void *hwnd; int width, height, x, y, hidden; } caret;

int CreateCaret(void *hwnd, void *bitmap, int width, int height)
{
	caret.hwnd = hwnd, caret.width = width, caret.height = height;
	caret.x = caret.y = 0, caret.hidden = 1;
	return 1;
}

int ShowCaret(void *hwnd)
{
	if (!caret.hwnd || hwnd != caret.hwnd)
		return 0;
	if (caret.hidden)
		caret.hidden--;
	return 1;
}

int HideCaret(void *hwnd)
{
	if (!caret.hwnd || hwnd != caret.hwnd)
		return 0;
	caret.hidden++;
	return 1;
}

int SetCaretPos(int x, int y)
{
	if (!caret.hwnd)
		return 0;
	caret.x = x, caret.y = y;
	return 1;
}

/* A key press or release (flag 2) sent to the window that has the keyboard focus; Control
   (0x11) held by an earlier press goes with the later keys. */
void keybd_event(unsigned char vk, unsigned char scan, unsigned flags, void *extra)
{
	static unsigned held;
	Display *d = dpy();
	XKeyEvent e = { 0 };
	int revert;
	unsigned mask = vk == 0x11 ? ControlMask : 0;
	if (!d)
		return;
	XGetInputFocus(d, &e.window, &revert);
	e.type = flags & 2 ? KeyRelease : KeyPress;
	e.display = d, e.root = DefaultRootWindow(d), e.same_screen = True, e.state = held;
	e.keycode = XKeysymToKeycode(d, vk == 0x11 ? XK_Control_L : vk | 0x20);
	held = flags & 2 ? held & ~mask : held | mask;
	if (e.window != None && e.window != PointerRoot)
		XSendEvent(d, e.window, True, KeyPressMask | KeyReleaseMask, (XEvent *)&e);
	XFlush(d);
}

int SetForegroundWindow(Window hwnd)
{
	Display *d = dpy();
	XWindowAttributes a;
	if (!d || !XGetWindowAttributes(d, hwnd, &a) || a.map_state != IsViewable)
		return 0;
	XRaiseWindow(d, whole(d, hwnd));
	XSetInputFocus(d, hwnd, RevertToParent, CurrentTime);
	XFlush(d);
	return 1;
}

/* Mono's embedding API, exported by the mono executable that loads this library. */
void *mono_image_loaded(const char *name);
void *mono_class_from_name(void *image, const char *name_space, const char *name);
void *mono_class_get_method_from_name(void *klass, const char *name, int param_count);
void *mono_runtime_invoke(void *method, void *obj, void **params, void **exc);

/* Shows (any command but SW_HIDE, 0) or hides the window; gives whether it was visible. On Windows the
   window gets WM_SHOWWINDOW, on which WinForms sets the form's Visible; Mono's X11 driver draws only the
   windows it mapped itself, so the form's Control.Visible is set here (Mono maps it without activating it). */
int ShowWindow(Window hwnd, int cmd)
{
	Display *d = dpy();
	XWindowAttributes a;
	void *control = mono_class_from_name(mono_image_loaded("System.Windows.Forms"), "System.Windows.Forms", "Control");
	void *form, *arg = &hwnd;
	char on = cmd != 0;
	if (!d || !XGetWindowAttributes(d, whole(d, hwnd), &a))
		return 0;
	form = mono_runtime_invoke(mono_class_get_method_from_name(control, "FromHandle", 1), NULL, &arg, NULL);
	arg = &on;
	mono_runtime_invoke(mono_class_get_method_from_name(control, "set_Visible", 1), form, &arg, NULL);
	return a.map_state != IsUnmapped;
}

/* Shows the window, or hides it with AW_HIDE (0x10000), at once: no animation is drawn. */
int AnimateWindow(Window hwnd, int time, int flags)
{
	ShowWindow(hwnd, !(flags & 0x10000));
	return 1;
}

/* Only the z-order part the callers use: HWND_TOPMOST (-1) raises the window. */
int SetWindowPos(Window hwnd, intptr_t after, int x, int y, int cx, int cy, int flags)
{
	Display *d = dpy();
	if (!d)
		return 0;
	if (after == -1)
		XRaiseWindow(d, whole(d, hwnd));
	XFlush(d);
	return 1;
}

/* The deepest mapped window under the screen point. */
Window WindowFromPoint(POINT p)
{
	Display *d = dpy();
	Window root, w, child;
	int x, y;
	if (!d)
		return 0;
	for (root = w = DefaultRootWindow(d); XTranslateCoordinates(d, root, w, p.x, p.y, &x, &y, &child) && child; )
		w = child;
	return w;
}

/* A window DC is a GDI+ graphics of libgdiplus (what Mono's Graphics.FromHdc takes) over the
   handle's own window: drawing on the whole window would stay hidden under it. */
void *GetWindowDC(Window hwnd)
{
	Display *d = dpy();
	void *g = NULL;
	if (d && GdipCreateFromXDrawable_linux(hwnd, d, &g))
		g = NULL;
	return g;
}

int ReleaseDC(Window hwnd, void *hdc)
{
	if (!hdc)
		return 0;
	GdipDeleteGraphics(hdc);
	XFlush(dpy());
	return 1;
}

/* The message goes to the window's own procedure through Mono's WinForms (XplatUI.SendMessage), which
   calls it at once on the window's thread or hands it over to that thread and waits; gives its result. */
void *mono_object_unbox(void *obj);
intptr_t SendMessage(Window hwnd, unsigned msg, intptr_t wparam, intptr_t lparam)
{
	void *xplatui = mono_class_from_name(mono_image_loaded("System.Windows.Forms"), "System.Windows.Forms", "XplatUI");
	void *args[] = { &hwnd, &msg, &wparam, &lparam }, *exc = NULL, *result;
	result = mono_runtime_invoke(mono_class_get_method_from_name(xplatui, "SendMessage", 4), NULL, args, &exc);
	return result && !exc ? *(intptr_t *)mono_object_unbox(result) : 0;
}
int PostMessage(Window hwnd, unsigned msg, uintptr_t wparam, uintptr_t lparam) { return 0; }

/* A hook is remembered by its procedure; X gives no input of other programs to call it with. */
void *SetWindowsHookEx(int type, void *proc, void *module, int thread) { return proc; }
int UnhookWindowsHookEx(void *hook) { return hook != NULL; }
intptr_t CallNextHookEx(void *hook, int code, intptr_t wparam, intptr_t lparam) { return 0; }
