/* Stand-in for the main program that Form1 queries and commands; the real one is a host program
 * that is not rebuilt here. It owns an unmapped X window, answers the handle request and the
 * queries, each the registered message with the code as WParam, with broadcasts (WParam the
 * code + 1, LParam the value) through user32.c,
 * and keeps its state from the WM_COPYDATA commands it receives, each printed on stdout:
 * start, start <file name>, pause, stop, parameter|weighparameter|eventdata <index>,<value>. */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

int RegisterWindowMessageA(const char *name);
int PostMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam);

struct entry { long index, value; };
struct table { struct entry *e; size_t n; };

static struct table tables[3]; /* parameters, weigh parameters, event data */
static long daqState = 1, daqMode = 1, commandRunning = 1;
static int messageID;

static void set(struct table *t, long index, long value)
{
    for (size_t i = 0; i < t->n; i++)
        if (t->e[i].index == index)
        {
            t->e[i].value = value;
            return;
        }
    t->e = realloc(t->e, (t->n + 1) * sizeof *t->e);
    t->e[t->n++] = (struct entry){ index, value };
}

static long get(struct table *t, long index)
{
    for (size_t i = 0; i < t->n; i++)
        if (t->e[i].index == index)
            return t->e[i].value;
    return -1;
}

static void command(const char *c)
{
    long index, value;
    printf("%s\n", c);
    if (!strcmp(c, "start"))
        daqState = 3, daqMode = 2;
    else if (!strncmp(c, "start ", 6) && c[6])
        daqState = 3, daqMode = 3;
    else if (!strcmp(c, "pause"))
        daqState = 2;
    else if (!strcmp(c, "stop"))
        daqState = 1;
    else if (sscanf(c, "parameter %ld,%ld", &index, &value) == 2)
        set(&tables[0], index, value);
    else if (sscanf(c, "weighparameter %ld,%ld", &index, &value) == 2)
        set(&tables[1], index, value);
    else if (sscanf(c, "eventdata %ld,%ld", &index, &value) == 2)
        set(&tables[2], index, value);
    else
        return;
    commandRunning = 3;
}

static void reply(long code, long value)
{
    PostMessage(0xffff, messageID, code, value);
}

static int ignore(Display *d, XErrorEvent *e)
{
    return 0;
}

int main(void)
{
    Display *d = XOpenDisplay(NULL);
    if (!d)
    {
        fprintf(stderr, "mainprogram: no X display\n");
        return 1;
    }
    XSetErrorHandler(ignore);
    setvbuf(stdout, NULL, _IOLBF, 0);
    Window w = XCreateSimpleWindow(d, DefaultRootWindow(d), 0, 0, 1, 1, 0, 0, 0);
    Atom postAtom = XInternAtom(d, "_SWF_PostMessageAtom", False);
    Atom copyAtom = XInternAtom(d, "_COPYDATA", False);
    messageID = RegisterWindowMessageA("CoboldPC Message");
    for (;;)
    {
        XEvent e;
        XNextEvent(d, &e);
        if (e.type != ClientMessage || e.xclient.message_type != postAtom)
            continue;
        long msg = e.xclient.data.l[1], wParam = e.xclient.data.l[2], lParam = e.xclient.data.l[3];
        if (msg == messageID)
        {
            if (wParam == 1025)
                reply(1026, (long)w);
            else if (wParam == 1027)
                reply(1028, daqState);
            else if (wParam == 1029)
                reply(1030, daqMode);
            else if (wParam == 1031)
                reply(1032, commandRunning);
            else if (wParam == 1034 || wParam == 1036 || wParam == 1038)
                reply(wParam + 1, get(&tables[(wParam - 1034) / 2], lParam));
        }
        else if (msg == 74 && lParam == 1033)
        {
            Atom type;
            int format;
            unsigned long n, after;
            unsigned char *text = NULL;
            if (XGetWindowProperty(d, w, copyAtom, 0, 1 << 20, False, XA_STRING, &type, &format,
                                   &n, &after, &text) == Success && text)
            {
                command((char *)text);
                XFree(text);
            }
        }
    }
}
