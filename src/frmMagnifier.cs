/*
 * A topmost, click-through, semi-transparent window that stays centred on the mouse cursor, with a
 * Magnifier built on it in the constructor. A fast timer polls the cursor, toggles visibility when
 * the cursor hits the top-left corner, and moves the window, dimming it after large jumps. A
 * second timer raises opacity again while the cursor rests. Both read settings from static Program
 * members on every tick, so changes apply live.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZoomLens
{
    /// <summary>
    /// Summary description for frmMagnifier.
    /// </summary>
    public class frmMagnifier : Form
    {
        public int BorderWidth { get; set; }

        /// <summary>
        /// Static, so one instance is shared by every frmMagnifier, and each constructor shows it.
        /// </summary>
        private static Form configForm = new frmConfig();

        public const int WS_EX_TRANSPARENT = 0x20;
        public const int GWL_EXSTYLE = (-20);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

        /// <summary>
        /// Starting at -1 means the first tick never matches the cursor position and always runs.
        /// </summary>
        public int old_x = -1, old_y = -1;
        public bool MagnifierON;
        public bool NotInCorner;
        private System.Windows.Forms.Timer tmrUpdate;
        private System.Windows.Forms.Timer tmrUnFade;
        private int original_style;
        
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public frmMagnifier()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            new Magnifier(this);

            NotInCorner = true;
            MagnifierON = true;

            configForm.Show();
    
        }

        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrUpdate = new System.Windows.Forms.Timer(this.components);
            this.tmrUnFade = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrUpdate
            // 
            this.tmrUpdate.Enabled = true;
            this.tmrUpdate.Interval = 10;
            this.tmrUpdate.Tag = "0";
            this.tmrUpdate.Tick += new System.EventHandler(this.tmrUpdate_Tick);
            // 
            // tmrUnFade
            // 
            this.tmrUnFade.Enabled = true;
            this.tmrUnFade.Interval = 5;
            this.tmrUnFade.Tick += new System.EventHandler(this.tmrUnFade_Tick);
            // 
            // frmMagnifier
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Indigo;
            this.ClientSize = new System.Drawing.Size(609, 360);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmMagnifier";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.Fuchsia;
            this.Load += new System.EventHandler(this.frmMagnifier_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void frmMagnifier_Load(object sender, EventArgs e)
        {
            Opacity = 0.5;
            IntPtr hwnd = this.Handle;
            // The original style is kept and WS_EX_TRANSPARENT is added, so mouse clicks pass
            // through to the windows beneath.
            original_style = GetWindowLong(hwnd, GWL_EXSTYLE);

            SetWindowLong(hwnd, GWL_EXSTYLE, original_style | WS_EX_TRANSPARENT);
        }

        private void tmrUpdate_Tick(object sender, EventArgs e)
        {            
            int MyX = Cursor.Position.X;
            int MyY = Cursor.Position.Y;
            // With no movement the whole tick is skipped, including the corner toggle and the
            // fade.
            if (MyX == old_x && MyY == old_y)
                return;

            if (MyX > 0 || MyY > 0)
                NotInCorner = true;

            // NotInCorner latches, so each visit to (0,0) toggles only once; the cursor must leave
            // the corner before it can toggle again.
            if(MyX == 0 && MyY == 0 && NotInCorner && Program.HotCornerEnabled)
            {
                MagnifierON = !MagnifierON;
                NotInCorner = false;
            }

            if (MagnifierON)
                Show();
            else
                Hide();
            
            // Tag counts ticks. With slow updates on, ticks 1 to 9 return here. Tick 10 pins Tag
            // at "10", so every later tick reaches 11 and passes.
            tmrUpdate.Tag = Convert.ToInt32(tmrUpdate.Tag.ToString()) + 1;
            if (Convert.ToInt32(tmrUpdate.Tag.ToString()) < 10 && Program.SlowUpdatesEnabled)
                return;
            tmrUpdate.Tag = "10";
            
            // Scroll Lock freezes the window in place. old_x and old_y stay stale, so later ticks
            // keep running.
            if(Control.IsKeyLocked(Keys.Scroll) && Program.ScrollLockHoldEnabled)
                return;

            Left = MyX - Width / 2;
            Top = MyY - Height / 2;
            
            if (Program.FadeEnabled)
            {
                // The distance is measured from the last applied position. For example, with
                // FadeDistance 50, moving from x=100 to 200 drops opacity to 0.1.
                if((Math.Abs(old_x - MyX)  > Program.FadeDistance) || (Math.Abs(old_y - MyY) > Program.FadeDistance))
                {
                    Opacity = 0.1;
                    tmrUnFade.Enabled = true;
                }
            }
            
            old_x = MyX;
            old_y = MyY;

            tmrUpdate.Interval = Program.RefreshSpeed;
            tmrUpdate.Enabled = true;
        }

        private void tmrUnFade_Tick(object sender, EventArgs e)
        {
            
            int MyX = Cursor.Position.X;
            int MyY = Cursor.Position.Y;
            double OP = 0;
            int MyMax = Program.MaxOpacity;
            // Clamps the ceiling to 0..99 percent.
            if (MyMax > 99)
                MyMax = 99;
            if (MyMax < 0)
                MyMax = 0;
            
            if ((MyX == old_x) && (MyY == old_y))
            {
                // Adds 5 percentage points per tick, so 0.1 becomes 0.15, and so on up to MyMax.
                OP = Opacity * 100 + 5;
                if(OP > MyMax)
                    OP = MyMax;
                Opacity = OP / 100.0;
            }
            // This timer is re-enabled on every tick, so it keeps running.
            this.tmrUnFade.Enabled = true;
        }

        
    }
}
