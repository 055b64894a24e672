/* Stand-in for Windows' user32.dll and Shcore.dll under Mono: only the three functions the
 * programs call. Built into libuser32.so and libShcore.so; the DPI comes from the X display. */
#include <X11/Xlib.h>

typedef struct { int x, y; } POINT;

int SetProcessDPIAware(void)
{
    return 1;
}

void *MonitorFromPoint(POINT pt, unsigned int dwFlags)
{
    return (void *)1;
}

/* The DPI of the X screen from its size in pixels and in millimetres, rounded to whole dots. */
void *GetDpiForMonitor(void *hmonitor, int dpiType, unsigned int *dpiX, unsigned int *dpiY)
{
    Display *dpy = XOpenDisplay(NULL);
    int s = DefaultScreen(dpy);
    *dpiX = (unsigned int)(DisplayWidth(dpy, s) * 25.4 / DisplayWidthMM(dpy, s) + 0.5);
    *dpiY = (unsigned int)(DisplayHeight(dpy, s) * 25.4 / DisplayHeightMM(dpy, s) + 0.5);
    XCloseDisplay(dpy);
    return 0;
}
