/* Stand-in for Windows' user32.dll, built into user32.dll.so: a small table of windows
   (handles 1 to 255) with parent, id and window procedure, and only the calls that are made. */
#include <stdint.h>

typedef int (*WNDPROC)(int hWnd, unsigned msg, unsigned wParam, intptr_t lParam);

static struct window { int parent; int id; WNDPROC proc; } windows[256];

static struct window *find(int hWnd)
{
    return hWnd > 0 && hWnd < 256 ? &windows[hWnd] : 0;
}

int SetParent(int hWnd, int hWndNewParent)
{
    struct window *w = find(hWnd);
    int old = w ? w->parent : 0;
    if (w) w->parent = hWndNewParent;
    return old;
}

/* GWLP_ID (-12) sets the control's id, GWLP_WNDPROC (-4) its window procedure. */
intptr_t SetWindowLongPtr(int hWnd, int nIndex, intptr_t dwNewLong)
{
    struct window *w = find(hWnd);
    intptr_t old = 0;
    if (w && nIndex == -12) { old = w->id; w->id = (int)dwNewLong; }
    if (w && nIndex == -4) { old = (intptr_t)w->proc; w->proc = (WNDPROC)dwNewLong; }
    return old;
}

int GetParent(int hWnd)
{
    struct window *w = find(hWnd);
    return w ? w->parent : 0;
}

int GetDlgCtrlID(int hWnd)
{
    struct window *w = find(hWnd);
    return w ? w->id : 0;
}

/* Calls the window's procedure and returns its answer; 0 for a window with none. */
int SendMessage(int hWnd, unsigned msg, unsigned wParam, intptr_t lParam)
{
    struct window *w = find(hWnd);
    return w && w->proc ? w->proc(hWnd, msg, wParam, lParam) : 0;
}
