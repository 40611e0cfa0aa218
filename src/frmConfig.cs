/*
 * Copies Program's static settings into eight controls when the window loads, then on any later
 * change copies all eight back. Program, not this form, holds the values, so other code sees a
 * change once this handler returns.
 */
using System;
using System.Windows.Forms;

namespace ZoomLens
{
    /// <summary>
    /// The settings window: shows the settings that the running lens reads on each tick and
    /// writes each change to Program at once. Closing it ends the program.
    /// </summary>
    public class frmConfig : Form
    {
        private System.Windows.Forms.Label lblRefreshSpeed;
        /// <summary>
        /// Each up-down spans the whole int range, so any int setting can load without the Value
        /// setter throwing, and the casts back to int cannot overflow.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudRefreshSpeed;
        private System.Windows.Forms.Label lblFadeDistance;
        private System.Windows.Forms.NumericUpDown nudFadeDistance;
        private System.Windows.Forms.Label lblMaxOpacity;
        private System.Windows.Forms.NumericUpDown nudMaxOpacity;
        private System.Windows.Forms.Label lblZoomLevel;
        private System.Windows.Forms.NumericUpDown nudZoomLevel;
        private System.Windows.Forms.CheckBox chkSlowUpdatesEnabled;
        private System.Windows.Forms.CheckBox chkFadeEnabled;
        private System.Windows.Forms.CheckBox chkHotCornerEnabled;
        private System.Windows.Forms.CheckBox chkScrollLockHoldEnabled;

        /// <summary>
        /// Set once the controls show Program's values, so that loading them writes nothing back.
        /// They load when the window is shown: frmMagnifier creates it in a static field, which
        /// may come before Main has read the settings.
        /// </summary>
        private bool loaded;

        public frmConfig()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblRefreshSpeed = new System.Windows.Forms.Label();
            this.nudRefreshSpeed = new System.Windows.Forms.NumericUpDown();
            this.lblFadeDistance = new System.Windows.Forms.Label();
            this.nudFadeDistance = new System.Windows.Forms.NumericUpDown();
            this.lblMaxOpacity = new System.Windows.Forms.Label();
            this.nudMaxOpacity = new System.Windows.Forms.NumericUpDown();
            this.lblZoomLevel = new System.Windows.Forms.Label();
            this.nudZoomLevel = new System.Windows.Forms.NumericUpDown();
            this.chkSlowUpdatesEnabled = new System.Windows.Forms.CheckBox();
            this.chkFadeEnabled = new System.Windows.Forms.CheckBox();
            this.chkHotCornerEnabled = new System.Windows.Forms.CheckBox();
            this.chkScrollLockHoldEnabled = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblRefreshSpeed
            // 
            this.lblRefreshSpeed.AutoSize = true;
            this.lblRefreshSpeed.Location = new System.Drawing.Point(12, 14);
            this.lblRefreshSpeed.Name = "lblRefreshSpeed";
            this.lblRefreshSpeed.Text = "Refresh speed (ms)";
            // 
            // nudRefreshSpeed
            // 
            this.nudRefreshSpeed.Location = new System.Drawing.Point(170, 12);
            this.nudRefreshSpeed.Maximum = int.MaxValue;
            this.nudRefreshSpeed.Minimum = int.MinValue;
            this.nudRefreshSpeed.Name = "nudRefreshSpeed";
            this.nudRefreshSpeed.Size = new System.Drawing.Size(90, 20);
            this.nudRefreshSpeed.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // lblFadeDistance
            // 
            this.lblFadeDistance.AutoSize = true;
            this.lblFadeDistance.Location = new System.Drawing.Point(12, 42);
            this.lblFadeDistance.Name = "lblFadeDistance";
            this.lblFadeDistance.Text = "Fade distance (pixels)";
            // 
            // nudFadeDistance
            // 
            this.nudFadeDistance.Location = new System.Drawing.Point(170, 40);
            this.nudFadeDistance.Maximum = int.MaxValue;
            this.nudFadeDistance.Minimum = int.MinValue;
            this.nudFadeDistance.Name = "nudFadeDistance";
            this.nudFadeDistance.Size = new System.Drawing.Size(90, 20);
            this.nudFadeDistance.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // lblMaxOpacity
            // 
            this.lblMaxOpacity.AutoSize = true;
            this.lblMaxOpacity.Location = new System.Drawing.Point(12, 70);
            this.lblMaxOpacity.Name = "lblMaxOpacity";
            this.lblMaxOpacity.Text = "Maximum opacity (%)";
            // 
            // nudMaxOpacity
            // 
            this.nudMaxOpacity.Location = new System.Drawing.Point(170, 68);
            this.nudMaxOpacity.Maximum = int.MaxValue;
            this.nudMaxOpacity.Minimum = int.MinValue;
            this.nudMaxOpacity.Name = "nudMaxOpacity";
            this.nudMaxOpacity.Size = new System.Drawing.Size(90, 20);
            this.nudMaxOpacity.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // lblZoomLevel
            // 
            this.lblZoomLevel.AutoSize = true;
            this.lblZoomLevel.Location = new System.Drawing.Point(12, 98);
            this.lblZoomLevel.Name = "lblZoomLevel";
            this.lblZoomLevel.Text = "Zoom level (tenths)";
            // 
            // nudZoomLevel
            // 
            this.nudZoomLevel.Location = new System.Drawing.Point(170, 96);
            this.nudZoomLevel.Maximum = int.MaxValue;
            this.nudZoomLevel.Minimum = int.MinValue;
            this.nudZoomLevel.Name = "nudZoomLevel";
            this.nudZoomLevel.Size = new System.Drawing.Size(90, 20);
            this.nudZoomLevel.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // chkSlowUpdatesEnabled
            // 
            this.chkSlowUpdatesEnabled.AutoSize = true;
            this.chkSlowUpdatesEnabled.Location = new System.Drawing.Point(12, 124);
            this.chkSlowUpdatesEnabled.Name = "chkSlowUpdatesEnabled";
            this.chkSlowUpdatesEnabled.Text = "Slow updates";
            this.chkSlowUpdatesEnabled.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // chkFadeEnabled
            // 
            this.chkFadeEnabled.AutoSize = true;
            this.chkFadeEnabled.Location = new System.Drawing.Point(12, 148);
            this.chkFadeEnabled.Name = "chkFadeEnabled";
            this.chkFadeEnabled.Text = "Fade on jumps";
            this.chkFadeEnabled.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // chkHotCornerEnabled
            // 
            this.chkHotCornerEnabled.AutoSize = true;
            this.chkHotCornerEnabled.Location = new System.Drawing.Point(12, 172);
            this.chkHotCornerEnabled.Name = "chkHotCornerEnabled";
            this.chkHotCornerEnabled.Text = "Hot corner (top-left pixel)";
            this.chkHotCornerEnabled.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // chkScrollLockHoldEnabled
            // 
            this.chkScrollLockHoldEnabled.AutoSize = true;
            this.chkScrollLockHoldEnabled.Location = new System.Drawing.Point(12, 196);
            this.chkScrollLockHoldEnabled.Name = "chkScrollLockHoldEnabled";
            this.chkScrollLockHoldEnabled.Text = "Hold while Scroll Lock is on";
            this.chkScrollLockHoldEnabled.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // frmConfig
            // 
            this.ClientSize = new System.Drawing.Size(272, 228);
            this.Controls.Add(this.lblRefreshSpeed);
            this.Controls.Add(this.nudRefreshSpeed);
            this.Controls.Add(this.lblFadeDistance);
            this.Controls.Add(this.nudFadeDistance);
            this.Controls.Add(this.lblMaxOpacity);
            this.Controls.Add(this.nudMaxOpacity);
            this.Controls.Add(this.lblZoomLevel);
            this.Controls.Add(this.nudZoomLevel);
            this.Controls.Add(this.chkSlowUpdatesEnabled);
            this.Controls.Add(this.chkFadeEnabled);
            this.Controls.Add(this.chkHotCornerEnabled);
            this.Controls.Add(this.chkScrollLockHoldEnabled);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmConfig";
            this.Text = "ZoomLens Settings";
            this.Load += new System.EventHandler(this.frmConfig_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmConfig_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void frmConfig_Load(object sender, EventArgs e)
        {
            // Each assignment here raises ValueChanged or CheckedChanged, and Setting_Changed
            // returns at once until loaded is set. If loaded were set first, the first assignment
            // would write the other controls' defaults (0 and false) over Program's values.
            nudRefreshSpeed.Value = Program.RefreshSpeed;
            nudFadeDistance.Value = Program.FadeDistance;
            nudMaxOpacity.Value = Program.MaxOpacity;
            nudZoomLevel.Value = Program.ZoomLevel;
            chkSlowUpdatesEnabled.Checked = Program.SlowUpdatesEnabled;
            chkFadeEnabled.Checked = Program.FadeEnabled;
            chkHotCornerEnabled.Checked = Program.HotCornerEnabled;
            chkScrollLockHoldEnabled.Checked = Program.ScrollLockHoldEnabled;
            loaded = true;
        }

        /// <summary>
        /// Every change rewrites all eight settings, not only the one that changed. For example,
        /// ticking Fade on jumps also writes the zoom level the control shows.
        /// </summary>
        private void Setting_Changed(object sender, EventArgs e)
        {
            if (!loaded)
                return;
            Program.RefreshSpeed = (int)nudRefreshSpeed.Value;
            Program.FadeDistance = (int)nudFadeDistance.Value;
            Program.MaxOpacity = (int)nudMaxOpacity.Value;
            Program.ZoomLevel = (int)nudZoomLevel.Value;
            Program.SlowUpdatesEnabled = chkSlowUpdatesEnabled.Checked;
            Program.FadeEnabled = chkFadeEnabled.Checked;
            Program.HotCornerEnabled = chkHotCornerEnabled.Checked;
            Program.ScrollLockHoldEnabled = chkScrollLockHoldEnabled.Checked;
        }

        private void frmConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Application.Exit closes every open form, not just this one.
            Application.Exit();
        }
    }
}
