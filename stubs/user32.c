/* Stand-in for Windows' user32.dll and kernel32.dll, which Form1 calls and which Linux lacks.
 * Built twice from this file, as libuser32.so and libkernel32.so, where Mono looks for them.
 * Only the functions Form1 calls are here. A message goes to a window as Mono's Windows Forms
 * on X11 takes it: an X ClientMessage of type _SWF_PostMessageAtom, format 32, with
 * data.l = {handle, msg, wParam, lParam}, sent to the X window whose id is the handle. */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <stdint.h>
#include <stdlib.h>

#define HWND_BROADCAST 0xffff
#define WM_COPYDATA 74

typedef struct
{
    intptr_t dwData;
    uint32_t cbData;
    void *lpData;
} COPYDATASTRUCT;

static Display *display(void)
{
    static Display *dpy;
    if (!dpy)
        dpy = XOpenDisplay(NULL);
    return dpy;
}

static void post(Display *d, Window w, long msg, long wParam, long lParam)
{
    XEvent e = { 0 };
    e.xclient.type = ClientMessage;
    e.xclient.window = w;
    e.xclient.message_type = XInternAtom(d, "_SWF_PostMessageAtom", False);
    e.xclient.format = 32;
    e.xclient.data.l[0] = w;
    e.xclient.data.l[1] = msg;
    e.xclient.data.l[2] = wParam;
    e.xclient.data.l[3] = lParam;
    XSendEvent(d, w, False, 0, &e);
}

/* The same number for the same name in every process on the display. */
int RegisterWindowMessageA(const char *name)
{
    return 0xC000 + (int)XInternAtom(display(), name, False);
}

/* HWND_BROADCAST goes to every top-level window and to each of its children: a Form's handle
 * is the only child of its top-level window. */
int PostMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
    Display *d = display();
    if (hWnd == HWND_BROADCAST)
    {
        Window root, parent, *top, *kids;
        unsigned int ntop, nkids;
        if (XQueryTree(d, DefaultRootWindow(d), &root, &parent, &top, &ntop))
        {
            for (unsigned int i = 0; i < ntop; i++)
            {
                post(d, top[i], msg, wParam, lParam);
                if (XQueryTree(d, top[i], &root, &parent, &kids, &nkids))
                {
                    for (unsigned int j = 0; j < nkids; j++)
                        post(d, kids[j], msg, wParam, lParam);
                    if (kids)
                        XFree(kids);
                }
            }
            if (top)
                XFree(top);
        }
    }
    else
        post(d, hWnd, msg, wParam, lParam);
    XFlush(d);
    return 1;
}

int SendMessageW(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
    PostMessage(hWnd, msg, wParam, lParam);
    XSync(display(), False);
    return 0;
}

/* WM_COPYDATA crosses processes: the cbData bytes go into the _COPYDATA property of the target
 * window before the message, whose lParam then carries dwData. */
intptr_t SendMessage(intptr_t hWnd, int msg, intptr_t wParam, COPYDATASTRUCT *cds)
{
    Display *d = display();
    if (msg == WM_COPYDATA)
    {
        XChangeProperty(d, hWnd, XInternAtom(d, "_COPYDATA", False), XA_STRING, 8,
                        PropModeReplace, cds->lpData, cds->cbData);
        SendMessageW(hWnd, msg, wParam, cds->dwData);
    }
    return 0;
}

/* kernel32: LPTR is fixed, zero-filled memory. */
void *LocalAlloc(unsigned int flags, unsigned int size)
{
    return calloc(1, size);
}

void *LocalFree(void *p)
{
    free(p);
    return NULL;
}
