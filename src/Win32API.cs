using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ZoomLens
{
    /// <summary>
    /// Common window styles
    /// </summary>
    [Description("Common window styles")]
    internal enum CommonWindowStyles : int
    {
        /// <summary>
        /// Overlapped window
        /// </summary>
        WS_TILED = 0x00000000,

        /// <summary>
        /// Initially minimized
        /// </summary>
        WS_ICONIC = 0x20000000,

        /// <summary>
        /// Thick frame that can be used to size the window
        /// </summary>
        WS_SIZEBOX = 0x00040000,

        /// <summary>
        /// Window with border, title bar, maximize box, minimize box, window menu box, and sizing border
        /// </summary>
        WS_OVERLAPPEDWINDOW = 0x00CF0000,

        /// <summary>
        /// Same as WS_OVERLAPPEDWINDOW
        /// </summary>
        WS_TILEDWINDOW = 0x00CF0000,

        /// <summary>
        /// Pop-up window with border and system menu, but no title or sizing border
        /// </summary>
        /// <remarks>
        /// To make the window visible, the WS_VISIBLE style must also be set.
        /// </remarks>
        WS_POPUPWINDOW = unchecked((int)0x80880000),

        /// <summary>
        /// Child window
        /// </summary>
        WS_CHILDWINDOW = 0x40000000,

        /// <summary>
        /// Initially visible
        /// </summary>
        WS_VISIBLE = 0x10000000
    }

    /// <summary>
    /// Common extended window styles
    /// </summary>
    [Description("Common extended window styles")]
    internal enum CommonExtendedWindowStyles : int
    {
        /// <summary>
        /// WS_EX_WINDOWEDGE | WS_EX_CLIENTEDGE (0x100 | 0x200), a window with a raised border and a
        /// sunken client edge.
        /// </summary>
        WS_EX_OVERLAPPEDWINDOW = 0x00000300,
        /// <summary>
        /// WS_EX_WINDOWEDGE | WS_EX_TOOLWINDOW | WS_EX_TOPMOST (0x100 | 0x80 | 0x8), a tool window
        /// kept above non-topmost windows.
        /// </summary>
        WS_EX_PALETTEWINDOW = 0x00000188
    }

    /// <summary>Used with the UpdateLayeredWindow function</summary>
    [Flags]
    internal enum LayeredWindowUpdateFlags : int
    {
        /// <summary>
        ///  Use crKey as the transparency color.
        /// </summary>
        ULW_COLORKEY = 0x00000001,

        /// <summary>
        ///  Use pblend as the blend function. If the display mode is 256 colors, this flag is ignored.
        /// </summary>
        ULW_ALPHA = 0x00000002,

        /// <summary>
        /// Draw without using the source.
        /// </summary>
        ULW_OPAQUE = 0x00000004
    }

    /// <summary>
    /// Layered window flags
    /// </summary>
    [Description("Layered window flags")]
    [Flags]
    internal enum LayeredWindowAttributeFlags : int
    {
        /// <summary>
        ///  Use crKey as the transparency color.
        /// </summary>
        LWA_COLORKEY = 0x00000001,

        /// <summary>
        ///  Use pblend as the blend function. If the display mode is 256 colors, this flag is ignored.
        /// </summary>
        LWA_ALPHA = 0x00000002
    }

    /// <summary>
    /// Styles of the Magnification API's magnifier control. Each value is a single bit, so styles
    /// can be OR-ed together even though the enum has no Flags attribute. These and the other
    /// values here go to native calls and must match the Windows headers exactly.
    /// </summary>
    internal enum MagnifierStyle : int
    {
        /// <summary>
        /// If you set this style, the magnifier control will display the system mouse cursor along with the rest of the screen contents. If you omit this style, the magnifier will not show the mouse cursor. 
        /// </summary>
        MS_SHOWMAGNIFIEDCURSOR = 0x0001,

        /// <summary>
        /// If you set this style, the magnifier will attempt to center the part of the screen around the mouse cursor. By default (that is, if you omit this style), the magnifier moves so that it adjusts to the current mouse or keyboard focus location. 
        /// </summary>
        MS_CLIPAROUNDCURSOR = 0x0002,

        /// <summary>
        /// If you set this style, the magnifier will invert all the colors displayed in it.
        /// </summary>
        MS_INVERTCOLORS = 0x0004
    }

    /// <summary>
    /// Modes for the magnifier's window filter list.
    /// </summary>
    internal enum FilterMode : int
    {
        /// <summary>
        /// Windows in the list are left out of the magnified image.
        /// </summary>
        MW_FILTERMODE_EXCLUDE = 0,
        /// <summary>
        /// Only windows in the list are shown in the magnified image.
        /// </summary>
        MW_FILTERMODE_INCLUDE = 1
    }

    /// <summary>
    /// Alpha format flags used by AlphaBlend functions
    /// </summary>
    [Flags]
    internal enum BlendOperations : byte
    {
        /// <summary>
        /// The source bitmap is opaque.
        /// </summary>
        AC_SRC_OVER = 0x00,

        /// <summary>
        /// The source bitmap has an alpha channel
        /// </summary>
        AC_SRC_ALPHA = 0x01
    }

    /// <summary>
    /// A rectangle by its edges, as Windows' RECT
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
        public int left, top, right, bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
    }

    /// <summary>
    /// The magnifier control's 3x3 transform matrix (MAGTRANSFORM), row by row
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Transformation
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public float[] v;

        /// <summary>
        /// Scales both axes by the given magnification.
        /// </summary>
        public Transformation(float magnification)
        {
            v = new float[] { magnification, 0, 0, 0, magnification, 0, 0, 0, 1 };
        }
    }

    /// <summary>
    /// Native calls of user32.dll and the Magnification API
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("Magnification.dll")]
        public static extern bool MagInitialize();

        [DllImport("Magnification.dll")]
        public static extern bool MagUninitialize();

        [DllImport("Magnification.dll")]
        public static extern bool MagSetWindowTransform(IntPtr hwnd, ref Transformation pTransform);

        [DllImport("Magnification.dll")]
        public static extern bool MagSetWindowSource(IntPtr hwnd, RECT rect);

        [DllImport("Magnification.dll")]
        public static extern bool MagSetWindowFilterList(IntPtr hwnd, FilterMode dwFilterMode, int count, IntPtr[] pHWND);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr CreateWindowEx(int dwExStyle, string lpClassName, string lpWindowName, int dwStyle,
            int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);

        [DllImport("user32.dll")]
        public static extern bool InvalidateRect(IntPtr hWnd, IntPtr lpRect, bool bErase);
    }
}
