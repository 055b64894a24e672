/* Stand-in for Windows' user32.dll and Shcore.dll under Mono: only the three functions the
 * programs call. Built into libuser32.so and libShcore.so; the DPI comes from the X display. */
#include <stdlib.h>
#include <X11/Xlib.h>
#include <X11/Xresource.h>

typedef struct { int x, y; } POINT;

int SetProcessDPIAware(void)
{
    return 1;
}

void *MonitorFromPoint(POINT pt, unsigned int dwFlags)
{
    return (void *)1;
}

/* The DPI of the X screen from its size in pixels and in millimetres, rounded to whole dots.
 * The effective DPI (type 0) is the user's scaling setting, Xft.dpi, where one is set. */
void *GetDpiForMonitor(void *hmonitor, int dpiType, unsigned int *dpiX, unsigned int *dpiY)
{
    Display *dpy = XOpenDisplay(NULL);
    int s = DefaultScreen(dpy);
    char *resources = XResourceManagerString(dpy), *type;
    XrmValue value;
    *dpiX = (unsigned int)(DisplayWidth(dpy, s) * 25.4 / DisplayWidthMM(dpy, s) + 0.5);
    *dpiY = (unsigned int)(DisplayHeight(dpy, s) * 25.4 / DisplayHeightMM(dpy, s) + 0.5);
    if (dpiType == 0 && resources) {
        XrmDatabase db;
        XrmInitialize();
        db = XrmGetStringDatabase(resources);
        if (XrmGetResource(db, "Xft.dpi", "Xft.Dpi", &type, &value))
            *dpiX = *dpiY = (unsigned int)(atof(value.addr) + 0.5);
        XrmDestroyDatabase(db);
    }
    XCloseDisplay(dpy);
    return 0;
}
