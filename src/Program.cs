/*
 * Loads eleven display and behaviour settings from the executable's appSettings into Program's
 * static properties, then starts the Windows Forms message loop with the magnifier form. Each
 * setting is read in its own try block, so one missing or malformed entry falls back to its own
 * default without touching the others. All properties are set before the form is built, so code
 * run from the form sees loaded or default values rather than type defaults.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;

namespace ZoomLens
{
    static class Program
    {
        public static int RefreshSpeed { get; set; }

        public static bool SlowUpdatesEnabled { get; set; }

        public static bool FadeEnabled { get; set; }

        public static int FadeDistance { get; set; }

        public static bool FullScreen { get; set; }

        public static int MaxOpacity { get; set; }

        public static int ZoomLevel { get; set; }

        public static int Height { get; set; }

        public static int Width { get; set; }

        public static bool HotCornerEnabled { get; set; }

        public static bool ScrollLockHoldEnabled { get; set; }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // First, read settings from App.Config
            Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);

            try
            {
                // A missing key makes the indexer return null, so reading Value throws; an empty
                // or non-numeric value makes Convert throw FormatException; the bare catch turns
                // either case into the default below.
                RefreshSpeed = Convert.ToInt32(config.AppSettings.Settings["RefreshSpeed"].Value);
            }
            catch
            {
                RefreshSpeed = 10;
            }

            try
            {
                // Convert.ToBoolean accepts only "True" or "False" in any letter case, so a value
                // such as "1" or "yes" throws and leaves the default false.
                SlowUpdatesEnabled = Convert.ToBoolean(config.AppSettings.Settings["SlowUpdatesEnabled"].Value);
            }
            catch
            {
                SlowUpdatesEnabled = false;
            }

            try
            {
                FadeEnabled = Convert.ToBoolean(config.AppSettings.Settings["FadeEnabled"].Value);
            }
            catch
            {
                FadeEnabled = true;
            }

            try
            {
                FadeDistance = Convert.ToInt32(config.AppSettings.Settings["FadeDistance"].Value);
            }
            catch
            {
                FadeDistance = 15;
            }

            try
            {
                FullScreen = Convert.ToBoolean(config.AppSettings.Settings["FullScreen"].Value);
            }
            catch
            {
                FullScreen = false;
            }

            try
            {
                // A value too large for Int32, such as "5000000000", throws OverflowException and
                // also falls back to the default 100.
                MaxOpacity = Convert.ToInt32(config.AppSettings.Settings["MaxOpacity"].Value);
            }
            catch
            {
                MaxOpacity = 100;
            }

            try
            {
                ZoomLevel = Convert.ToInt32(config.AppSettings.Settings["ZoomLevel"].Value);
            }
            catch
            {
                ZoomLevel = 20;
            }

            try
            {
                Height = Convert.ToInt32(config.AppSettings.Settings["Height"].Value);
            }
            catch
            {
                Height = 256;
            }

            try
            {
                Width = Convert.ToInt32(config.AppSettings.Settings["Width"].Value);
            }
            catch
            {
                Width = 512;
            }

            try
            {
                HotCornerEnabled = Convert.ToBoolean(config.AppSettings.Settings["HotCornerEnabled"].Value);
            }
            catch
            {
                HotCornerEnabled = true;
            }

            try
            {
                ScrollLockHoldEnabled = Convert.ToBoolean(config.AppSettings.Settings["ScrollLockHoldEnabled"].Value);
            }
            catch
            {
                ScrollLockHoldEnabled = false;
            }

            // Both calls must come before the first window is created, because
            // SetCompatibleTextRenderingDefault throws InvalidOperationException once any window
            // exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Run pumps messages on this STA thread until the magnifier form closes, so Main
            // returns only then.
            Application.Run(new frmMagnifier());
        }
    }
}
