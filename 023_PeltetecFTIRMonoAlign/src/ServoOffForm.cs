/*
 * Dialog that cuts power to the alignment servo as soon as it loads and stays up until the
 * operator closes it, returning OK.
 */
using System;
using System.Windows.Forms;
using Interop.VORTEXHARDWARELib;

namespace Peltetec.FTIR.MonoAlign
{
    /// <summary>
    /// Turns the alignment servo off when shown and stays open while the optics are worked on;
    /// the main form polls again once it is closed. Dynamic align On turns the servo back on.
    /// </summary>
    public class ServoOffForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Not disposed here; Dispose releases only the designer components.
        /// </summary>
        private HardwareConfigClass LocalSpectrometer;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblServoOff;
        private System.Windows.Forms.Button btnClose;

        public ServoOffForm(HardwareConfigClass aSpectrometer)
        {
            InitializeComponent();
            LocalSpectrometer = aSpectrometer;
        }

        /// <summary>
        /// Runs when the form is first shown, not in the constructor, so building the form leaves
        /// the hardware alone; if the command throws, a message box reports it and the form still
        /// opens.
        /// </summary>
        private void ServoOffForm_Load(object sender, EventArgs e)
        {
            try
            {
                LocalSpectrometer.VortexHardwareCmd(VORTEXHARDWARECMDS.VORTEXHARDWARECMDS_POWER_OFF);
            }
            catch
            {
                MessageBox.Show("Failed to turn the servo off.", "Spectrometer set Failed");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServoOffForm));
            this.lblServoOff = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblServoOff
            // 
            resources.ApplyResources(this.lblServoOff, "lblServoOff");
            this.lblServoOff.Name = "lblServoOff";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // ServoOffForm
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblServoOff);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServoOffForm";
            this.Load += new System.EventHandler(this.ServoOffForm_Load);
            this.ResumeLayout(false);
        }
    }
}
