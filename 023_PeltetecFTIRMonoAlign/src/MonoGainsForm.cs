/*
 * Displays and edits the three mono gain channels, A, B and R, of the spectrometer passed to the
 * constructor. Each button sends a command or new gains, then UpdateFlashAndCurrentGains reads a
 * fresh INSTRUMENT_STATUS into mStatus and copies its live, flash and actual-gain fields into the
 * controls. Change detection compares the spinners against that same snapshot, so the send button
 * is enabled only while edited values differ from what the instrument last reported. Read or write
 * failures show a message box and rethrow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Interop.VORTEXHARDWARELib;

namespace Peltetec.FTIR.MonoAlign
{
    public class MonoGainsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Last status read from the instrument; both the displayed values and AnyGainValueChanged
        /// compare against it, so it is refreshed after every command that alters the gains.
        /// </summary>
        private INSTRUMENT_STATUS mStatus;
        private HardwareConfigClass LocalSpectrometer;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblgR;
        private System.Windows.Forms.Label lblgB;
        private System.Windows.Forms.Label lblgA;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtboxGFR;
        private System.Windows.Forms.TextBox txtboxGFB;
        private System.Windows.Forms.TextBox txtboxGFA;
        private System.Windows.Forms.Button btnRecallGain;
        private System.Windows.Forms.Button btnSaveGain;
        private System.Windows.Forms.Button btnSetGainsEqual;
        private System.Windows.Forms.Label labelR;
        private System.Windows.Forms.Label labelB;
        private System.Windows.Forms.Label labelA;
        private System.Windows.Forms.NumericUpDown nedtGainB;
        private System.Windows.Forms.NumericUpDown nedtGainA;
        private System.Windows.Forms.NumericUpDown nedtGainR;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSendMonoGainValuesToInst;

        /// <summary>
        /// The controls are built before the null check, so a null spectrometer throws
        /// ArgumentNullException only after InitializeComponent has run.
        /// </summary>
        public MonoGainsForm(HardwareConfigClass spectrometer)
        {
            InitializeComponent();

            if (spectrometer != null)
            {
                LocalSpectrometer = spectrometer;
                InstrumentStatus.InitializeInstrumentStatus(LocalSpectrometer);
                return;
            }
            else
                throw new ArgumentNullException();
        }

        /// <summary>
        /// Reads into a local struct and assigns mStatus only on success, so a failed read keeps
        /// the previous snapshot; the rethrow stops the caller before it repaints controls.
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
                MessageBox.Show("Failed to get Mono gain values from spectrometer.", "Spectrometer Read Failed");
                throw;
            }
        }

        /// <summary>
        /// The status read must come first because the three display steps only copy fields out of
        /// mStatus; writing the spinners raises ValueChanged, which then compares against the new
        /// snapshot.
        /// </summary>
        private void UpdateFlashAndCurrentGains()
        {
            GetLatestStatus();
            GetLatestCurrentGain();
            GetLatestFlashGain();
            GetGainsVolts();
        }

        private void GetGainsVolts()
        {
            lblgA.Text = mStatus.MonoActualGainA.ToString(InstrumentStatus.GetNumberOfDecimalsToDisplay());
            lblgB.Text = mStatus.MonoActualGainB.ToString(InstrumentStatus.GetNumberOfDecimalsToDisplay());
            lblgR.Text = mStatus.MonoActualGainR.ToString(InstrumentStatus.GetNumberOfDecimalsToDisplay());
        }

        private void GetLatestFlashGain()
        {
            txtboxGFA.Text = mStatus.FlashMonoGainA.ToString();
            txtboxGFB.Text = mStatus.FlashMonoGainB.ToString();
            txtboxGFR.Text = mStatus.FlashMonoGainR.ToString();
        }

        /// <summary>
        /// NumericUpDown.Value throws ArgumentOutOfRangeException outside the spinner's range,
        /// whose maximum is 255 here, so a larger reported gain aborts the refresh at this point.
        /// </summary>
        private void GetLatestCurrentGain()
        {
            nedtGainA.Value = mStatus.MonoGainA;
            nedtGainB.Value = mStatus.MonoGainB;
            nedtGainR.Value = mStatus.MonoGainR;
        }

        private void btnSaveGain_Click(object sender, EventArgs e)
        {
            SetGainValues(true);
            UpdateFlashAndCurrentGains();
        }

        private void btnRecallGain_Click(object sender, EventArgs e)
        {
            LocalSpectrometer.VortexHardwareCmd(VORTEXHARDWARECMDS.VHC_RECALLMONOGAINSFROMFLASH);
            UpdateFlashAndCurrentGains();
        }

        private void btnSetGainsEqual_Click(object sender, EventArgs e)
        {
            LocalSpectrometer.SetMonoGainsEqual();
            UpdateFlashAndCurrentGains();
        }

        /// <summary>
        /// The spinners' maximum of 255 keeps each converted value inside uint; with ToFlash set,
        /// the save command is issued only after SetMonoGains has returned, and a failure in either
        /// call is reported and rethrown.
        /// </summary>
        private void SetGainValues(bool ToFlash)
        {
            try
            {
                uint gaina = Convert.ToUInt32(nedtGainA.Value);
                uint gainb = Convert.ToUInt32(nedtGainB.Value);
                uint gainr = Convert.ToUInt32(nedtGainR.Value);
                LocalSpectrometer.SetMonoGains(gaina, gainb, gainr);

                if (ToFlash)
                {
                    LocalSpectrometer.VortexHardwareCmd(VORTEXHARDWARECMDS.VHC_SAVEMONOGAINSTOFLASH);
                }
            }
            catch
            {
                MessageBox.Show("Failed to set Gain values in spectrometer.", "Spectrometer set Failed");
                throw;
            }
        }

        /// <summary>
        /// After the first refresh the spinners match mStatus, so the send button starts disabled.
        /// </summary>
        private void MonoGainsForm_Load(object sender, EventArgs e)
        {
            UpdateFlashAndCurrentGains();
            EnableSendMonoValuesToInstrumentButton(false);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void EnableSendMonoValuesToInstrumentButton(bool Enable)
        {
            btnSendMonoGainValuesToInst.Enabled = Enable;
        }

        /// <summary>
        /// Sends the edited gains without saving them, then rereads the instrument so spinners and
        /// snapshot agree before the button is disabled.
        /// </summary>
        private void btnSendGainValuesToInst_Click(object sender, EventArgs e)
        {
            SetGainValues(false);
            UpdateFlashAndCurrentGains();
            EnableSendMonoValuesToInstrumentButton(false);
        }

        /// <summary>
        /// Stops at the first channel that differs; with a snapshot of A=10, B=20, R=30 and spinner
        /// B set to 21 it returns true, and setting B back to 20 returns false.
        /// </summary>
        private bool AnyGainValueChanged()
        {
            bool changed = false;
            if (nedtGainA.Value != mStatus.MonoGainA)
                changed = true;
            else if (nedtGainB.Value != mStatus.MonoGainB)
                changed = true;
            else if (nedtGainR.Value != mStatus.MonoGainR)
                changed = true;
            return changed;
        }

        private void nedtGain_ValueChanged(object sender, EventArgs e)
        {
            EnableSendMonoValuesToInstrumentButton(AnyGainValueChanged());
        }

        /// <summary>
        /// Repeats the ValueChanged comparison when a key is released in any gain spinner.
        /// </summary>
        private void nedt_KeyUp(object sender, KeyEventArgs e)
        {
            EnableSendMonoValuesToInstrumentButton(AnyGainValueChanged());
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
        /// Each gain spinner is capped at 255 and wired to both change handlers; the three flash
        /// text boxes are read-only and skipped by Tab, so they only show what the refresh writes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonoGainsForm));
            this.lblgR = new System.Windows.Forms.Label();
            this.lblgB = new System.Windows.Forms.Label();
            this.lblgA = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtboxGFR = new System.Windows.Forms.TextBox();
            this.txtboxGFB = new System.Windows.Forms.TextBox();
            this.txtboxGFA = new System.Windows.Forms.TextBox();
            this.btnRecallGain = new System.Windows.Forms.Button();
            this.btnSaveGain = new System.Windows.Forms.Button();
            this.btnSetGainsEqual = new System.Windows.Forms.Button();
            this.labelR = new System.Windows.Forms.Label();
            this.labelB = new System.Windows.Forms.Label();
            this.labelA = new System.Windows.Forms.Label();
            this.nedtGainB = new System.Windows.Forms.NumericUpDown();
            this.nedtGainA = new System.Windows.Forms.NumericUpDown();
            this.nedtGainR = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSendMonoGainValuesToInst = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nedtGainB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nedtGainA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nedtGainR)).BeginInit();
            this.SuspendLayout();
            // 
            // lblgR
            // 
            resources.ApplyResources(this.lblgR, "lblgR");
            this.lblgR.Name = "lblgR";
            // 
            // lblgB
            // 
            resources.ApplyResources(this.lblgB, "lblgB");
            this.lblgB.Name = "lblgB";
            // 
            // lblgA
            // 
            resources.ApplyResources(this.lblgA, "lblgA");
            this.lblgA.Name = "lblgA";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtboxGFR
            // 
            resources.ApplyResources(this.txtboxGFR, "txtboxGFR");
            this.txtboxGFR.Name = "txtboxGFR";
            this.txtboxGFR.ReadOnly = true;
            this.txtboxGFR.TabStop = false;
            // 
            // txtboxGFB
            // 
            resources.ApplyResources(this.txtboxGFB, "txtboxGFB");
            this.txtboxGFB.Name = "txtboxGFB";
            this.txtboxGFB.ReadOnly = true;
            this.txtboxGFB.TabStop = false;
            // 
            // txtboxGFA
            // 
            resources.ApplyResources(this.txtboxGFA, "txtboxGFA");
            this.txtboxGFA.Name = "txtboxGFA";
            this.txtboxGFA.ReadOnly = true;
            this.txtboxGFA.TabStop = false;
            // 
            // btnRecallGain
            // 
            resources.ApplyResources(this.btnRecallGain, "btnRecallGain");
            this.btnRecallGain.Name = "btnRecallGain";
            this.btnRecallGain.UseVisualStyleBackColor = true;
            this.btnRecallGain.Click += new System.EventHandler(this.btnRecallGain_Click);
            // 
            // btnSaveGain
            // 
            resources.ApplyResources(this.btnSaveGain, "btnSaveGain");
            this.btnSaveGain.Name = "btnSaveGain";
            this.btnSaveGain.UseVisualStyleBackColor = true;
            this.btnSaveGain.Click += new System.EventHandler(this.btnSaveGain_Click);
            // 
            // btnSetGainsEqual
            // 
            resources.ApplyResources(this.btnSetGainsEqual, "btnSetGainsEqual");
            this.btnSetGainsEqual.Name = "btnSetGainsEqual";
            this.btnSetGainsEqual.UseVisualStyleBackColor = true;
            this.btnSetGainsEqual.Click += new System.EventHandler(this.btnSetGainsEqual_Click);
            // 
            // labelR
            // 
            resources.ApplyResources(this.labelR, "labelR");
            this.labelR.Name = "labelR";
            // 
            // labelB
            // 
            resources.ApplyResources(this.labelB, "labelB");
            this.labelB.Name = "labelB";
            // 
            // labelA
            // 
            resources.ApplyResources(this.labelA, "labelA");
            this.labelA.Name = "labelA";
            // 
            // nedtGainB
            // 
            resources.ApplyResources(this.nedtGainB, "nedtGainB");
            this.nedtGainB.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nedtGainB.Name = "nedtGainB";
            this.nedtGainB.ValueChanged += new System.EventHandler(this.nedtGain_ValueChanged);
            this.nedtGainB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nedt_KeyUp);
            // 
            // nedtGainA
            // 
            resources.ApplyResources(this.nedtGainA, "nedtGainA");
            this.nedtGainA.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nedtGainA.Name = "nedtGainA";
            this.nedtGainA.ValueChanged += new System.EventHandler(this.nedtGain_ValueChanged);
            this.nedtGainA.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nedt_KeyUp);
            // 
            // nedtGainR
            // 
            resources.ApplyResources(this.nedtGainR, "nedtGainR");
            this.nedtGainR.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nedtGainR.Name = "nedtGainR";
            this.nedtGainR.ValueChanged += new System.EventHandler(this.nedtGain_ValueChanged);
            this.nedtGainR.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nedt_KeyUp);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnSendMonoGainValuesToInst
            // 
            resources.ApplyResources(this.btnSendMonoGainValuesToInst, "btnSendMonoGainValuesToInst");
            this.btnSendMonoGainValuesToInst.Name = "btnSendMonoGainValuesToInst";
            this.btnSendMonoGainValuesToInst.UseVisualStyleBackColor = true;
            this.btnSendMonoGainValuesToInst.Click += new System.EventHandler(this.btnSendGainValuesToInst_Click);
            // 
            // MonoGainsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSendMonoGainValuesToInst);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nedtGainR);
            this.Controls.Add(this.lblgR);
            this.Controls.Add(this.lblgB);
            this.Controls.Add(this.lblgA);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtboxGFR);
            this.Controls.Add(this.txtboxGFB);
            this.Controls.Add(this.txtboxGFA);
            this.Controls.Add(this.btnRecallGain);
            this.Controls.Add(this.btnSaveGain);
            this.Controls.Add(this.btnSetGainsEqual);
            this.Controls.Add(this.labelR);
            this.Controls.Add(this.labelB);
            this.Controls.Add(this.labelA);
            this.Controls.Add(this.nedtGainB);
            this.Controls.Add(this.nedtGainA);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MonoGainsForm";
            this.Load += new System.EventHandler(this.MonoGainsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nedtGainB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nedtGainA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nedtGainR)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
