/* Stand-in for Windows' Magnification.dll, built into libMagnification.so, which Mono loads in
   its place on machines without Windows. It holds only the calls that ZoomLens makes: each
   succeeds and reports its arguments (report.h); nothing is drawn. */
#include "report.h"

typedef struct { int left, top, right, bottom; } RECT;

int MagInitialize(void)
{
    REPORT("MagInitialize()");
    return 1;
}

int MagUninitialize(void)
{
    REPORT("MagUninitialize()");
    return 1;
}

/* The transform is a 3x3 matrix of floats, row by row. */
int MagSetWindowTransform(void *hwnd, const float *m)
{
    REPORT("MagSetWindowTransform(%p, {%g, %g, %g; %g, %g, %g; %g, %g, %g})",
           hwnd, m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7], m[8]);
    return 1;
}

int MagSetWindowSource(void *hwnd, RECT rect)
{
    REPORT("MagSetWindowSource(%p, {%d, %d, %d, %d})",
           hwnd, rect.left, rect.top, rect.right, rect.bottom);
    return 1;
}

int MagSetWindowFilterList(void *hwnd, int mode, int count, void **list)
{
    REPORT("MagSetWindowFilterList(%p, %d, %d, %p)", hwnd, mode, count, count > 0 ? list[0] : NULL);
    return 1;
}
