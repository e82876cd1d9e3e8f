/*
 * Stand-in for Windows' user32.dll on an X display. It is built into libuser32.so, which Mono
 * loads for DllImport("user32.dll") when this folder is on LD_LIBRARY_PATH, and holds only the
 * functions that Maximizer declares, working on the display named in $DISPLAY.
 */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/keysym.h>
#include <poll.h>
#include <pthread.h>

#define WM_HOTKEY 0x0312
#define MOD_ALT 0x0001
#define MOD_CONTROL 0x0002
#define MOD_SHIFT 0x0004
#define MAX_HOTKEYS 64

typedef struct { int left, top, right, bottom; } RECT;

typedef struct {
    Window hwnd;
    int id;
    KeyCode keycode;
    unsigned int modifiers;
} Hotkey;

static Display *display;
static pthread_t listener;
static Hotkey hotkeys[MAX_HOTKEYS];
static int hotkeyCount;
static int grabFailed;
/* A grab also holds with Caps Lock and Num Lock (Mod2) on. */
static const unsigned int lockMasks[] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };

static void postHotkeys(Atom postAtom, XKeyEvent *key);

static int onGrabError(Display *d, XErrorEvent *e)
{
    grabFailed = 1;
    return 0;
}

/* Waits for the grabbed keys and posts WM_HOTKEY to the window that registered each one, in
 * the form Mono's Windows Forms reads as a posted message. The display lock also guards the
 * hotkey table, and events are read only under it, so a grab's error reaches RegisterHotKey. */
static void *listenForHotkeys(void *unused)
{
    Atom postAtom = XInternAtom(display, "_SWF_PostMessageAtom", False);
    struct pollfd connection = { ConnectionNumber(display), POLLIN, 0 };
    XEvent event;
    for (;;) {
        poll(&connection, 1, 100);
        XLockDisplay(display);
        while (XPending(display)) {
            XNextEvent(display, &event);
            if (event.type == KeyPress)
                postHotkeys(postAtom, &event.xkey);
        }
        XUnlockDisplay(display);
    }
    return NULL;
}

static void postHotkeys(Atom postAtom, XKeyEvent *key)
{
    unsigned int state = key->state & (ShiftMask | ControlMask | Mod1Mask);
    for (int i = 0; i < hotkeyCount; i++) {
        if (hotkeys[i].keycode != key->keycode || hotkeys[i].modifiers != state)
            continue;
        XEvent message = { 0 };
        message.xclient.type = ClientMessage;
        message.xclient.window = hotkeys[i].hwnd;
        message.xclient.message_type = postAtom;
        message.xclient.format = 32;
        message.xclient.data.l[0] = hotkeys[i].hwnd;
        message.xclient.data.l[1] = WM_HOTKEY;
        message.xclient.data.l[2] = hotkeys[i].id;
        message.xclient.data.l[3] = 0;
        XSendEvent(display, hotkeys[i].hwnd, False, NoEventMask, &message);
        XFlush(display);
    }
}

static Display *openDisplay(void)
{
    if (display == NULL) {
        XInitThreads();
        display = XOpenDisplay(NULL);
    }
    return display;
}

static KeySym keysymOf(unsigned int vk)
{
    if (vk >= 'A' && vk <= 'Z')
        return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9')
        return XK_0 + (vk - '0');
    if (vk >= 0x70 && vk <= 0x87) /* VK_F1 to VK_F24 */
        return XK_F1 + (vk - 0x70);
    return NoSymbol;
}

int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    KeySym keysym = keysymOf(vk);
    if (openDisplay() == NULL || keysym == NoSymbol || hotkeyCount == MAX_HOTKEYS)
        return 0;
    Hotkey hotkey;
    hotkey.hwnd = (Window)hWnd;
    hotkey.id = id;
    hotkey.keycode = XKeysymToKeycode(display, keysym);
    hotkey.modifiers = ((fsModifiers & MOD_ALT) ? Mod1Mask : 0) | ((fsModifiers & MOD_CONTROL) ? ControlMask : 0) | ((fsModifiers & MOD_SHIFT) ? ShiftMask : 0);
    if (hotkey.keycode == 0)
        return 0;

    XLockDisplay(display);
    /* A key that another client already grabbed fails as on Windows, instead of ending the
     * program through the default error handler. */
    grabFailed = 0;
    XErrorHandler previous = XSetErrorHandler(onGrabError);
    for (int i = 0; i < 4; i++)
        XGrabKey(display, hotkey.keycode, hotkey.modifiers | lockMasks[i], DefaultRootWindow(display), False, GrabModeAsync, GrabModeAsync);
    XSync(display, False);
    XSetErrorHandler(previous);
    if (!grabFailed)
        hotkeys[hotkeyCount++] = hotkey;
    if (!grabFailed && listener == 0)
        pthread_create(&listener, NULL, listenForHotkeys, NULL);
    XUnlockDisplay(display);
    return !grabFailed;
}

int UnregisterHotKey(void *hWnd, int id)
{
    if (openDisplay() == NULL)
        return 0;
    int found = 0;
    XLockDisplay(display);
    for (int i = 0; i < hotkeyCount; i++) {
        if (hotkeys[i].hwnd != (Window)hWnd || hotkeys[i].id != id)
            continue;
        for (int l = 0; l < 4; l++)
            XUngrabKey(display, hotkeys[i].keycode, hotkeys[i].modifiers | lockMasks[l], DefaultRootWindow(display));
        XFlush(display);
        hotkeys[i] = hotkeys[--hotkeyCount];
        found = 1;
        break;
    }
    XUnlockDisplay(display);
    return found;
}

/* The top-level window the user works in: the window manager's active window when one runs,
 * else the child of the root that holds the input focus. */
void *GetForegroundWindow(void)
{
    if (openDisplay() == NULL)
        return NULL;
    Window root = DefaultRootWindow(display);
    Atom type;
    int format;
    unsigned long count, after;
    unsigned char *data = NULL;
    Window active = None;
    if (XGetWindowProperty(display, root, XInternAtom(display, "_NET_ACTIVE_WINDOW", False), 0, 1, False, XA_WINDOW,
                           &type, &format, &count, &after, &data) == Success && data != NULL) {
        if (count == 1)
            active = *(Window *)data;
        XFree(data);
    }
    if (active != None)
        return (void *)active;

    int revert;
    XGetInputFocus(display, &active, &revert);
    if (active == None || active == PointerRoot)
        return NULL;
    for (;;) {
        Window parent, rootReturn, *children;
        unsigned int childCount;
        if (!XQueryTree(display, active, &rootReturn, &parent, &children, &childCount))
            return NULL;
        if (children != NULL)
            XFree(children);
        if (active == root)
            return NULL;
        if (parent == root)
            return (void *)active;
        active = parent;
    }
}

/* The frame around a window: the window manager's _NET_FRAME_EXTENTS (left, right, top, bottom)
 * when it sets them, else the window's own border. */
static void frameOf(Window window, XWindowAttributes *attributes, long frame[4])
{
    Atom type;
    int format;
    unsigned long count, after;
    unsigned char *data = NULL;
    for (int i = 0; i < 4; i++)
        frame[i] = attributes->border_width;
    if (XGetWindowProperty(display, window, XInternAtom(display, "_NET_FRAME_EXTENTS", False), 0, 4, False, XA_CARDINAL,
                           &type, &format, &count, &after, &data) == Success && data != NULL) {
        for (int i = 0; i < 4 && count == 4; i++)
            frame[i] = ((long *)data)[i];
        XFree(data);
    }
}

/* Both take the window's outer rectangle on the root, its frame included, as Windows does. */
int GetWindowRect(void *hWnd, RECT *rect)
{
    XWindowAttributes attributes;
    Window child;
    int x, y;
    long frame[4];
    if (openDisplay() == NULL || hWnd == NULL || !XGetWindowAttributes(display, (Window)hWnd, &attributes))
        return 0;
    frameOf((Window)hWnd, &attributes, frame);
    XTranslateCoordinates(display, (Window)hWnd, attributes.root, 0, 0, &x, &y, &child);
    rect->left = x - frame[0];
    rect->top = y - frame[2];
    rect->right = x + attributes.width + frame[1];
    rect->bottom = y + attributes.height + frame[3];
    return 1;
}

/* A window manager places the frame's corner at x, y; without one the border's corner goes there. */
int SetWindowPos(void *hWnd, void *hWndInsertAfter, int x, int y, int cx, int cy, unsigned int uFlags)
{
    XWindowAttributes attributes;
    long frame[4];
    if (openDisplay() == NULL || hWnd == NULL || !XGetWindowAttributes(display, (Window)hWnd, &attributes))
        return 0;
    frameOf((Window)hWnd, &attributes, frame);
    XMoveResizeWindow(display, (Window)hWnd, x, y, cx - frame[0] - frame[1], cy - frame[2] - frame[3]);
    XRaiseWindow(display, (Window)hWnd);
    XFlush(display);
    return 1;
}
