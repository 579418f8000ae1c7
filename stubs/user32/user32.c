/* Stand-in for the Windows user32.dll window functions the project calls through P/Invoke,
   working on the X11 display given by DISPLAY (e.g. Xvfb). A window "belongs" to a thread when
   its _NET_WM_PID is that thread's process and the thread is the process's main thread.
   EnumThreadWindows walks the top-level windows, GetWindowText reads WM_NAME, and
   SendMessage(WM_SYSCOMMAND, SC_CLOSE) sends WM_DELETE_WINDOW, as a window manager's close
   button does. Other messages are not delivered (returns 0). */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <stdio.h>
#include <string.h>

typedef int (*EnumThreadProc)(void *hwnd, void *lParam);

#define WM_SYSCOMMAND 0x0112
#define SC_CLOSE 0xF060

static Display *dpy(void)
{
    static Display *d;
    if (!d) d = XOpenDisplay(NULL);
    return d;
}

static int tgid_of(int tid)
{
    char path[64], line[128];
    int tgid = -1;
    snprintf(path, sizeof path, "/proc/%d/status", tid);
    FILE *f = fopen(path, "r");
    if (!f) return -1;
    while (fgets(line, sizeof line, f))
        if (sscanf(line, "Tgid: %d", &tgid) == 1) break;
    fclose(f);
    return tgid;
}

static long window_pid(Display *d, Window w)
{
    Atom type; int fmt; unsigned long n, after; unsigned char *data = NULL; long pid = -1;
    Atom a = XInternAtom(d, "_NET_WM_PID", False);
    if (XGetWindowProperty(d, w, a, 0, 1, False, XA_CARDINAL, &type, &fmt, &n, &after, &data) == Success && data) {
        if (n == 1) pid = (long)*(unsigned long *)data;
        XFree(data);
    }
    return pid;
}

int EnumThreadWindows(int threadId, EnumThreadProc proc, void *lParam)
{
    Display *d = dpy();
    Window root, parent, *kids = NULL;
    unsigned int n, i;
    if (!d || tgid_of(threadId) != threadId) return 0;
    if (!XQueryTree(d, DefaultRootWindow(d), &root, &parent, &kids, &n)) return 0;
    for (i = 0; i < n; i++)
        if (window_pid(d, kids[i]) == threadId && !proc((void *)kids[i], lParam)) break;
    if (kids) XFree(kids);
    return 1;
}

int GetWindowText(void *hwnd, char *text, int max)
{
    Display *d = dpy();
    char *name = NULL;
    if (max <= 0) return 0;
    text[0] = 0;
    if (!d || !XFetchName(d, (Window)hwnd, &name) || !name) return 0;
    strncpy(text, name, max - 1);
    text[max - 1] = 0;
    XFree(name);
    return (int)strlen(text);
}

int SendMessage(void *hwnd, int msg, int wParam, int lParam)
{
    Display *d = dpy();
    XEvent ev;
    if (!d || msg != WM_SYSCOMMAND || wParam != SC_CLOSE) return 0;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.window = (Window)hwnd;
    ev.xclient.message_type = XInternAtom(d, "WM_PROTOCOLS", False);
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = XInternAtom(d, "WM_DELETE_WINDOW", False);
    ev.xclient.data.l[1] = CurrentTime;
    XSendEvent(d, (Window)hwnd, False, NoEventMask, &ev);
    XFlush(d);
    return 0;
}
