using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share the pointer and the settings window, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZoomLens.Tests
{
    /// <summary>
    /// The jobs, through the program's own classes under Xvfb. Native calls go to the stand-ins in
    /// stubs/ (on LD_LIBRARY_PATH), whose lines on standard error tell what the built program did.
    /// </summary>
    public class ZoomLensTests
    {
        private static readonly FieldInfo ConfigField = typeof(frmMagnifier).GetField("configForm", BindingFlags.NonPublic | BindingFlags.Static);

        public ZoomLensTests()
        {
            // App.config's values, as Main would read them, but without fading.
            Program.RefreshSpeed = 10;
            Program.SlowUpdatesEnabled = false;
            Program.FadeEnabled = false;
            Program.FadeDistance = 15;
            Program.MaxOpacity = 100;
            Program.ZoomLevel = 20;
            Program.Height = 256;
            Program.Width = 512;
            Program.HotCornerEnabled = true;
            Program.ScrollLockHoldEnabled = false;
        }

        private static frmMagnifier NewLens()
        {
            frmMagnifier lens = new frmMagnifier();
            lens.Show();
            return lens;
        }

        /// <summary>
        /// Runs one tick of the form's timer through its handler.
        /// </summary>
        private static void Tick(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        private static void MoveAndTick(frmMagnifier lens, int x, int y)
        {
            Cursor.Position = new Point(x, y);
            Tick(lens, "tmrUpdate_Tick");
        }

        /// <summary>
        /// Starts the built program with these appSettings in its config file; for each step puts
        /// the pointer at its place and waits up to 20 s for a stand-in line that holds its text.
        /// </summary>
        private static void Run(string settings, params (int X, int Y, string Text)[] steps)
        {
            string exe = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "ZoomLens.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(exe));
            File.Copy(typeof(Program).Assembly.Location, exe);
            File.WriteAllText(exe + ".config", "<configuration><appSettings>" + settings + "</appSettings></configuration>");

            StringBuilder output = new StringBuilder();
            Func<string, bool> written = text => { lock (output) return output.ToString().Contains(text); };
            using (Process program = Process.Start(new ProcessStartInfo("mono", exe) { UseShellExecute = false, RedirectStandardError = true }))
            {
                program.ErrorDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
                program.BeginErrorReadLine();
                foreach (var step in steps)
                {
                    Cursor.Position = new Point(step.X, step.Y);
                    for (int wait = 0; wait < 200 && !written(step.Text); wait++)
                        Thread.Sleep(100);
                }
                program.Kill();
            }
            foreach (var step in steps)
                Assert.True(written(step.Text), "no stand-in line holds " + step.Text);
        }

        [Fact]
        public void StartReadsTheConfigFileAndMakesTheLensClickThrough()
        {
            // Width is not a number, so it falls back to 512.
            Run("<add key='Width' value='wide' /><add key='Height' value='200' />",
                (100, 100, "CreateWindowEx(0x0, Magnifier, MagnifierWindow, 0x50000001, 0, 0, 512, 200,"), (100, 100, ", -20, 0x20)"));
        }

        [Fact]
        public void MagnifierShowsTheScreenAroundThePointerWithinTheScreen()
        {
            // 300x200 at 3x shows 100x66 pixels of the 1280x1024 screen.
            Run("<add key='ZoomLevel' value='30' /><add key='Width' value='300' /><add key='Height' value='200' />",
                (640, 512, ", {3, 0, 0; 0, 3, 0; 0, 0, 1})"), (640, 512, ", {590, 479, 690, 545})"),
                (5, 5, ", {0, 0, 100, 66})"), (1275, 1020, ", {1180, 958, 1280, 1024})"));
        }

        [Fact]
        public void LensCentresOnThePointerAfterAMove()
        {
            frmMagnifier lens = NewLens();
            MoveAndTick(lens, 400, 300);

            Assert.Equal(new Point(400 - lens.Width / 2, 300 - lens.Height / 2), lens.Location);
        }

        [Fact]
        public void HotCornerTogglesOnlyOnEntry()
        {
            frmMagnifier lens = NewLens();
            MoveAndTick(lens, 0, 0);
            Assert.False(lens.Visible);

            // Still in the corner: no second toggle.
            lens.old_x = -1;
            MoveAndTick(lens, 0, 0);
            Assert.False(lens.Visible);

            MoveAndTick(lens, 50, 50);
            Assert.False(lens.Visible);
            MoveAndTick(lens, 0, 0);
            Assert.True(lens.Visible);
        }

        [Fact]
        public void JumpFadesAndRestRegainsUpToMaxOpacityKeptWithin0To99()
        {
            Program.FadeEnabled = true;
            Program.MaxOpacity = 150;
            frmMagnifier lens = NewLens();
            MoveAndTick(lens, 100, 100);
            Assert.Equal(0.1, lens.Opacity, 2);

            Tick(lens, "tmrUnFade_Tick");
            Assert.Equal(0.15, lens.Opacity, 2);
            for (int i = 0; i < 30; i++)
                Tick(lens, "tmrUnFade_Tick");
            Assert.Equal(0.99, lens.Opacity, 2);

            // A move within FadeDistance keeps the opacity.
            MoveAndTick(lens, 115, 85);
            Assert.Equal(0.99, lens.Opacity, 2);

            Program.MaxOpacity = -5;
            Tick(lens, "tmrUnFade_Tick");
            Assert.Equal(0, lens.Opacity, 2);
        }

        [Fact]
        public void SlowUpdatesHoldTheLensForTheFirstChanges()
        {
            Program.SlowUpdatesEnabled = true;
            frmMagnifier lens = NewLens();
            Point start = lens.Location;
            for (int x = 201; x < 210; x++)
                MoveAndTick(lens, x, 200);
            Assert.Equal(start, lens.Location);

            MoveAndTick(lens, 300, 200);
            Assert.Equal(300 - lens.Width / 2, lens.Left);
        }

        [Fact]
        public void ScrollLockHoldLetsTheLensMoveWhileScrollLockIsOff()
        {
            Program.ScrollLockHoldEnabled = true;
            frmMagnifier lens = NewLens();
            MoveAndTick(lens, 500, 400);

            Assert.Equal(500 - lens.Width / 2, lens.Left);
        }

        [Fact]
        public void SettingsWindowChangeReachesTheLensOnItsNextTick()
        {
            frmMagnifier lens = NewLens();
            Form config = (Form)ConfigField.GetValue(null);
            MoveAndTick(lens, 50, 50);

            ((CheckBox)config.Controls["chkHotCornerEnabled"]).Checked = false;
            MoveAndTick(lens, 0, 0);

            Assert.True(lens.Visible);
        }

        [Fact]
        public void ClosingTheSettingsWindowEndsTheProgram()
        {
            frmMagnifier lens = new frmMagnifier();
            Form config = (Form)ConfigField.GetValue(null);
            System.Windows.Forms.Timer fallback = new System.Windows.Forms.Timer { Interval = 5000, Enabled = true };
            fallback.Tick += delegate { fallback.Enabled = false; lens.Close(); };
            lens.Shown += delegate { config.Close(); };
            try
            {
                Application.Run(lens);
            }
            finally
            {
                // The closed window is disposed; later tests need one of their own.
                ConfigField.SetValue(null, new frmConfig());
            }

            Assert.True(fallback.Enabled, "the program still ran 5 s after its settings window closed");
        }
    }
}
