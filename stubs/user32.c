/* Stand-in for Windows' user32.dll, built into libuser32.so, which Mono loads in its place on
   machines without Windows. It holds only the calls that ZoomLens makes: each succeeds and
   reports its arguments (report.h); no window is made or changed. */
#include "report.h"

int GetWindowLong(void *hwnd, int index)
{
    REPORT("GetWindowLong(%p, %d)", hwnd, index);
    return 0;
}

int SetWindowLong(void *hwnd, int index, int newStyle)
{
    REPORT("SetWindowLong(%p, %d, 0x%x)", hwnd, index, newStyle);
    return 0;
}

/* Returns a new non-zero handle on each call. */
void *CreateWindowEx(int exStyle, const char *className, const char *windowName, int style,
                     int x, int y, int width, int height,
                     void *parent, void *menu, void *instance, void *param)
{
    static long handles = 0x1000;
    REPORT("CreateWindowEx(0x%x, %s, %s, 0x%x, %d, %d, %d, %d, %p)",
           exStyle, className, windowName, style, x, y, width, height, parent);
    return (void *)++handles;
}

int InvalidateRect(void *hwnd, const void *rect, int erase)
{
    REPORT("InvalidateRect(%p, %p, %d)", hwnd, rect, erase);
    return 1;
}
