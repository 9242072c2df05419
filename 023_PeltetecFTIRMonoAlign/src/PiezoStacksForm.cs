/*
 * Displays and edits three piezo stack values, A, B and R, on the spectrometer passed to the
 * constructor. Each button sends values or a command, then UpdateFlashAndCurrentPiezos reads a
 * fresh INSTRUMENT_STATUS into mStatus and copies its live values, stored flash values and
 * voltages into the controls. The spinners are compared against that snapshot to enable the send
 * button only while the user's values differ from the instrument's. Failures while reading or
 * writing show a message box and rethrow.
 */
using System;
using System.Windows.Forms;
using Interop.VORTEXHARDWARELib;
using NLog;

namespace Peltetec.FTIR.MonoAlign
{
    public class PiezoStacksForm : System.Windows.Forms.Form
    {
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private HardwareConfigClass LocalSpectrometer;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NumericUpDown nedtPiezoA;
        private System.Windows.Forms.NumericUpDown nedtPiezoB;
        private System.Windows.Forms.NumericUpDown nedtPiezoR;
        private System.Windows.Forms.Button btnRecallPiezoStacks;
        private System.Windows.Forms.Button btnSavePiezoStacks;
        private System.Windows.Forms.Button btnSetToMidScale;
        private System.Windows.Forms.TextBox txtboxPZFA;
        private System.Windows.Forms.TextBox txtboxPZFB;
        private System.Windows.Forms.TextBox txtboxPZFR;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblPZFA;
        private System.Windows.Forms.Label lblPZFB;
        private System.Windows.Forms.Label lblPZFR;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lblpzA;
        private System.Windows.Forms.Label lblpzB;
        private System.Windows.Forms.Label lblpzR;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnSendPiezoValuesToInst;

        /// <summary>
        /// Snapshot from the last GetStatus call; the refresh methods and AnyStackValueChanged read
        /// it, so every command that changes the piezos is followed by a refresh.
        /// </summary>
        private INSTRUMENT_STATUS mStatus;

        /// <summary>
        /// InitializeComponent runs before the null check, so a null argument throws
        /// ArgumentNullException after the controls already exist.
        /// </summary>
        public PiezoStacksForm(HardwareConfigClass aSpectrometer)
        {
            InitializeComponent();

            if (aSpectrometer != null)
            {
                LocalSpectrometer = aSpectrometer;
                InstrumentStatus.InitializeInstrumentStatus(LocalSpectrometer);
                return;
            }
            else
                throw new ArgumentNullException();
        }

        /// <summary>
        /// Asks the instrument for its default piezo values, then rereads them, since the form has
        /// no other way to learn what they are.
        /// </summary>
        private void btnSetToMidScale_Click(object sender, EventArgs e)
        {
            LocalSpectrometer.SetDefaultPiezos();
            UpdateFlashAndCurrentPiezos();
        }

        private void btnSavePiezoStacks_Click(object sender, EventArgs e)
        {
            SetPiezoValues(true);
            UpdateFlashAndCurrentPiezos();
        }

        /// <summary>
        /// GetLatestStatus must run first because the three following steps only copy from mStatus;
        /// if it throws, no control is updated.
        /// </summary>
        private void UpdateFlashAndCurrentPiezos()
        {
            GetLatestStatus();
            GetLatestCurrentPiezos();
            GetLatestFlashPiezo();
            GetPiezoVolts();
        }


        private void btnRecallPiezoStacks_Click(object sender, EventArgs e)
        {
            LocalSpectrometer.VortexHardwareCmd(VORTEXHARDWARECMDS.VHC_RECALLPIEZOSFROMFLASH);
            UpdateFlashAndCurrentPiezos();
        }

        /// <summary>
        /// mStatus is replaced only after GetStatus succeeds, so a failed read leaves the previous
        /// snapshot in place before the exception propagates.
        /// </summary>
        private void GetLatestStatus()
        {
            try
            {
                INSTRUMENT_STATUS status = new INSTRUMENT_STATUS();
                this.LocalSpectrometer.GetStatus(ref status);
                mStatus = status;
            }
            catch
            {
                MessageBox.Show("Failed to get peizo values from spectrometer.", "Spectrometer Read Failed");
                throw;
            }
        }

        /// <summary>
        /// The Value setter throws ArgumentOutOfRangeException outside -128 to 127, so an
        /// out-of-range reported value aborts the refresh before flash values and voltages are
        /// shown.
        /// </summary>
        private void GetLatestCurrentPiezos()
        {
            nedtPiezoA.Value = mStatus.PiezoA;
            nedtPiezoB.Value = mStatus.PiezoB;
            nedtPiezoR.Value = mStatus.PiezoR;
        }


        /// <summary>
        /// Convert.ToInt32 turns the spinner decimals, bounded to -128..127, into the ints
        /// SetPiezos takes; the flash save is sent only after SetPiezos returns, so it follows the
        /// values just set.
        /// </summary>
        private void SetPiezoValues(bool ToFlash)
        {
            try
            {
                int piezoA = Convert.ToInt32(nedtPiezoA.Value);
                int piezoB = Convert.ToInt32(nedtPiezoB.Value);
                int piezoR = Convert.ToInt32(nedtPiezoR.Value);
                LocalSpectrometer.SetPiezos(piezoA, piezoB, piezoR);
                if (ToFlash)
                {
                    LocalSpectrometer.VortexHardwareCmd(VORTEXHARDWARECMDS.VHC_SAVEPIEZOSTOFLASH);
                }
            }
            catch
            {
                MessageBox.Show("Failed to set peizo values in spectrometer.", "Spectrometer set Failed");
                throw;
            }
        }


        /// <summary>
        /// Takes nothing from the instrument directly; it formats the flash fields already held in
        /// mStatus, and any exception is reported and rethrown.
        /// </summary>
        private void GetLatestFlashPiezo()
        {
            try
            {
                txtboxPZFA.Text = mStatus.FlashPiezoA.ToString();
                txtboxPZFB.Text = mStatus.FlashPiezoB.ToString();
                txtboxPZFR.Text = mStatus.FlashPiezoR.ToString();
            }
            catch
            {
                MessageBox.Show("Failed to get flash peizo values from spectrometer.", "Spectrometer Read Failed");
                throw;
            }
        }

        /// <summary>
        /// After the first refresh the spinners equal the snapshot, so sending is disabled until
        /// the user edits a value.
        /// </summary>
        private void PiezoStacksForm_Load(object sender, EventArgs e)
        {
            UpdateFlashAndCurrentPiezos();
            btnSendPiezoValuesToInst.Enabled = false;
        }

        private void GetPiezoVolts()
        {
            lblpzA.Text = mStatus.PiezoAVoltage.ToString();
            lblpzB.Text = mStatus.PiezoBVoltage.ToString();
            lblpzR.Text = mStatus.PiezoRVoltage.ToString();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Sends values without saving them to flash, rereads so spinners and snapshot agree, then
        /// disables the button again.
        /// </summary>
        private void SendPiezoValuesToInstrument_Click(object sender, EventArgs e)
        {
            SetPiezoValues(false);
            UpdateFlashAndCurrentPiezos();
            EnableSendPiezoValuesToInstrumentButton(false);
        }

        private void EnableSendPiezoValuesToInstrumentButton(bool Enable)
        {
            btnSendPiezoValuesToInst.Enabled = Enable;
        }

        /// <summary>
        /// Stops at the first mismatch; with a snapshot of A=0, B=-5, R=12 and spinner R typed as
        /// 13 it returns true, and returning R to 12 gives false.
        /// </summary>
        private bool AnyStackValueChanged()
        {
            bool changed = false;
            if (nedtPiezoA.Value != mStatus.PiezoA)
                changed = true;
            else if (nedtPiezoB.Value != mStatus.PiezoB)
                changed = true;
            else if (nedtPiezoR.Value != mStatus.PiezoR)
                changed = true;
            return changed;
        }

        private void nedtPiezo_ValueChanged(object sender, EventArgs e)
        {
            EnableSendPiezoValuesToInstrumentButton(AnyStackValueChanged());
        }

        /// <summary>
        /// Repeats the ValueChanged comparison whenever a key is released in one of the piezo
        /// spinners.
        /// </summary>
        private void nedt_KeyUp(object sender, KeyEventArgs e)
        {
            EnableSendPiezoValuesToInstrumentButton(AnyStackValueChanged());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The decimal bit arrays give each piezo spinner a maximum of 127 and, because the fourth
        /// element sets the decimal sign bit, a minimum of -128; all three spinners share both
        /// change handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PiezoStacksForm));
            this.nedtPiezoA = new System.Windows.Forms.NumericUpDown();
            this.nedtPiezoB = new System.Windows.Forms.NumericUpDown();
            this.nedtPiezoR = new System.Windows.Forms.NumericUpDown();
            this.btnRecallPiezoStacks = new System.Windows.Forms.Button();
            this.btnSavePiezoStacks = new System.Windows.Forms.Button();
            this.btnSetToMidScale = new System.Windows.Forms.Button();
            this.txtboxPZFA = new System.Windows.Forms.TextBox();
            this.txtboxPZFB = new System.Windows.Forms.TextBox();
            this.txtboxPZFR = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblPZFA = new System.Windows.Forms.Label();
            this.lblPZFB = new System.Windows.Forms.Label();
            this.lblPZFR = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.lblpzA = new System.Windows.Forms.Label();
            this.lblpzB = new System.Windows.Forms.Label();
            this.lblpzR = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnSendPiezoValuesToInst = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nedtPiezoA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nedtPiezoB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nedtPiezoR)).BeginInit();
            this.SuspendLayout();
            // 
            // nedtPiezoA
            // 
            resources.ApplyResources(this.nedtPiezoA, "nedtPiezoA");
            this.nedtPiezoA.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.nedtPiezoA.Minimum = new decimal(new int[] {
            128,
            0,
            0,
            -2147483648});
            this.nedtPiezoA.Name = "nedtPiezoA";
            this.nedtPiezoA.ValueChanged += new System.EventHandler(this.nedtPiezo_ValueChanged);
            this.nedtPiezoA.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nedt_KeyUp);
            // 
            // nedtPiezoB
            // 
            resources.ApplyResources(this.nedtPiezoB, "nedtPiezoB");
            this.nedtPiezoB.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.nedtPiezoB.Minimum = new decimal(new int[] {
            128,
            0,
            0,
            -2147483648});
            this.nedtPiezoB.Name = "nedtPiezoB";
            this.nedtPiezoB.ValueChanged += new System.EventHandler(this.nedtPiezo_ValueChanged);
            this.nedtPiezoB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nedt_KeyUp);
            // 
            // nedtPiezoR
            // 
            resources.ApplyResources(this.nedtPiezoR, "nedtPiezoR");
            this.nedtPiezoR.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.nedtPiezoR.Minimum = new decimal(new int[] {
            128,
            0,
            0,
            -2147483648});
            this.nedtPiezoR.Name = "nedtPiezoR";
            this.nedtPiezoR.ValueChanged += new System.EventHandler(this.nedtPiezo_ValueChanged);
            this.nedtPiezoR.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nedt_KeyUp);
            // 
            // btnRecallPiezoStacks
            // 
            resources.ApplyResources(this.btnRecallPiezoStacks, "btnRecallPiezoStacks");
            this.btnRecallPiezoStacks.Name = "btnRecallPiezoStacks";
            this.btnRecallPiezoStacks.UseVisualStyleBackColor = true;
            this.btnRecallPiezoStacks.Click += new System.EventHandler(this.btnRecallPiezoStacks_Click);
            // 
            // btnSavePiezoStacks
            // 
            resources.ApplyResources(this.btnSavePiezoStacks, "btnSavePiezoStacks");
            this.btnSavePiezoStacks.Name = "btnSavePiezoStacks";
            this.btnSavePiezoStacks.UseVisualStyleBackColor = true;
            this.btnSavePiezoStacks.Click += new System.EventHandler(this.btnSavePiezoStacks_Click);
            // 
            // btnSetToMidScale
            // 
            resources.ApplyResources(this.btnSetToMidScale, "btnSetToMidScale");
            this.btnSetToMidScale.Name = "btnSetToMidScale";
            this.btnSetToMidScale.UseVisualStyleBackColor = true;
            this.btnSetToMidScale.Click += new System.EventHandler(this.btnSetToMidScale_Click);
            // 
            // txtboxPZFA
            // 
            resources.ApplyResources(this.txtboxPZFA, "txtboxPZFA");
            this.txtboxPZFA.Name = "txtboxPZFA";
            this.txtboxPZFA.ReadOnly = true;
            this.txtboxPZFA.TabStop = false;
            // 
            // txtboxPZFB
            // 
            resources.ApplyResources(this.txtboxPZFB, "txtboxPZFB");
            this.txtboxPZFB.Name = "txtboxPZFB";
            this.txtboxPZFB.ReadOnly = true;
            this.txtboxPZFB.TabStop = false;
            // 
            // txtboxPZFR
            // 
            resources.ApplyResources(this.txtboxPZFR, "txtboxPZFR");
            this.txtboxPZFR.Name = "txtboxPZFR";
            this.txtboxPZFR.ReadOnly = true;
            this.txtboxPZFR.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblPZFA
            // 
            resources.ApplyResources(this.lblPZFA, "lblPZFA");
            this.lblPZFA.Name = "lblPZFA";
            // 
            // lblPZFB
            // 
            resources.ApplyResources(this.lblPZFB, "lblPZFB");
            this.lblPZFB.Name = "lblPZFB";
            // 
            // lblPZFR
            // 
            resources.ApplyResources(this.lblPZFR, "lblPZFR");
            this.lblPZFR.Name = "lblPZFR";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblpzA
            // 
            resources.ApplyResources(this.lblpzA, "lblpzA");
            this.lblpzA.Name = "lblpzA";
            // 
            // lblpzB
            // 
            resources.ApplyResources(this.lblpzB, "lblpzB");
            this.lblpzB.Name = "lblpzB";
            // 
            // lblpzR
            // 
            resources.ApplyResources(this.lblpzR, "lblpzR");
            this.lblpzR.Name = "lblpzR";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // btnSendPiezoValuesToInst
            // 
            resources.ApplyResources(this.btnSendPiezoValuesToInst, "btnSendPiezoValuesToInst");
            this.btnSendPiezoValuesToInst.Name = "btnSendPiezoValuesToInst";
            this.btnSendPiezoValuesToInst.UseVisualStyleBackColor = true;
            this.btnSendPiezoValuesToInst.Click += new System.EventHandler(this.SendPiezoValuesToInstrument_Click);
            // 
            // PiezoStacksForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSendPiezoValuesToInst);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblpzR);
            this.Controls.Add(this.lblpzB);
            this.Controls.Add(this.lblpzA);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblPZFR);
            this.Controls.Add(this.lblPZFB);
            this.Controls.Add(this.lblPZFA);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtboxPZFR);
            this.Controls.Add(this.txtboxPZFB);
            this.Controls.Add(this.txtboxPZFA);
            this.Controls.Add(this.btnRecallPiezoStacks);
            this.Controls.Add(this.btnSavePiezoStacks);
            this.Controls.Add(this.btnSetToMidScale);
            this.Controls.Add(this.nedtPiezoR);
            this.Controls.Add(this.nedtPiezoB);
            this.Controls.Add(this.nedtPiezoA);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PiezoStacksForm";
            this.Load += new System.EventHandler(this.PiezoStacksForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nedtPiezoA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nedtPiezoB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nedtPiezoR)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
