using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZoomLens
{
    /// <summary>
    /// Fills the lens form with the Magnification API's magnifier control and points it at the
    /// screen around the pointer. Its timer and the form's Disposed event keep it alive.
    /// </summary>
    public class Magnifier
    {
        private Form form;
        private IntPtr hwndMag;
        private Timer tmrMagnify = new Timer();

        public Magnifier(Form form)
        {
            this.form = form;
            form.ClientSize = Program.FullScreen ? Screen.PrimaryScreen.Bounds.Size : new Size(Program.Width, Program.Height);

            NativeMethods.MagInitialize();
            int style = (int)(CommonWindowStyles.WS_CHILDWINDOW | CommonWindowStyles.WS_VISIBLE) | (int)MagnifierStyle.MS_SHOWMAGNIFIEDCURSOR;
            hwndMag = NativeMethods.CreateWindowEx(0, "Magnifier", "MagnifierWindow", style, 0, 0,
                form.ClientSize.Width, form.ClientSize.Height, form.Handle, IntPtr.Zero,
                Marshal.GetHINSTANCE(typeof(Magnifier).Module), IntPtr.Zero);

            // Leaves the lens itself out of the magnified image.
            NativeMethods.MagSetWindowFilterList(hwndMag, FilterMode.MW_FILTERMODE_EXCLUDE, 1, new IntPtr[] { form.Handle });

            tmrMagnify.Interval = Program.RefreshSpeed;
            tmrMagnify.Tick += new EventHandler(tmrMagnify_Tick);
            tmrMagnify.Enabled = true;
            // A closed lens is disposed, also where Application.Exit raises no FormClosed (Mono).
            form.Disposed += new EventHandler(form_Disposed);
        }

        private void tmrMagnify_Tick(object sender, EventArgs e)
        {
            // ZoomLevel is in tenths, read each tick so that the settings window changes it at once.
            float magnification = Program.ZoomLevel / 10f;
            Transformation transform = new Transformation(magnification);
            NativeMethods.MagSetWindowTransform(hwndMag, ref transform);

            // The source is the control's size shrunk by the magnification, centred on the
            // pointer and moved back inside the primary screen where it would leave it.
            int width = (int)(form.ClientSize.Width / magnification);
            int height = (int)(form.ClientSize.Height / magnification);
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            int left = Math.Max(screen.Left, Math.Min(Cursor.Position.X - width / 2, screen.Right - width));
            int top = Math.Max(screen.Top, Math.Min(Cursor.Position.Y - height / 2, screen.Bottom - height));
            NativeMethods.MagSetWindowSource(hwndMag, new RECT(left, top, left + width, top + height));
            NativeMethods.InvalidateRect(hwndMag, IntPtr.Zero, true);

            tmrMagnify.Interval = Program.RefreshSpeed;
        }

        private void form_Disposed(object sender, EventArgs e)
        {
            tmrMagnify.Dispose();
            NativeMethods.MagUninitialize();
        }
    }
}
