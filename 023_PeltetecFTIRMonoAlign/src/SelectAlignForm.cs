/*
 * Dialog that lets the operator pick one of three alignment modes and a repeat count; the caller
 * shows it modally and, on OK, reads the mode through the three Checked methods and the count
 * through NumOfAligns.
 */
using System;
using System.Windows.Forms;

namespace Peltetec.FTIR.MonoAlign
{
    /// <summary>
    /// Asks which auto align to run (IR align, quick IR or laser align) and how many times.
    /// </summary>
    public class SelectAlignForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbxAlignMode;
        private System.Windows.Forms.RadioButton rbtnIRAlign;
        private System.Windows.Forms.RadioButton rbtnQuickIR;
        private System.Windows.Forms.RadioButton rbtnLaserAlign;
        private System.Windows.Forms.Label lblNumOfAligns;
        private System.Windows.Forms.NumericUpDown nedtNumOfAligns;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public SelectAlignForm()
        {
            InitializeComponent();
        }

        public int NumOfAligns
        {
            // The spin box is limited to 1 to 99 and starts at 1, so the decimal always converts
            // to an int in that range.
            get { return Convert.ToInt32(nedtNumOfAligns.Value); }
        }

        /// <summary>
        /// The three radio buttons share one group box, so only one is checked at a time; IR align
        /// starts checked.
        /// </summary>
        public bool SelectAlignIRAlignChecked()
        {
            return rbtnIRAlign.Checked;
        }

        public bool SelectAlignOuickIrChecked()
        {
            return rbtnQuickIR.Checked;
        }

        public bool SelectAlignLaserAlignChecked()
        {
            return rbtnLaserAlign.Checked;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectAlignForm));
            this.gbxAlignMode = new System.Windows.Forms.GroupBox();
            this.rbtnIRAlign = new System.Windows.Forms.RadioButton();
            this.rbtnQuickIR = new System.Windows.Forms.RadioButton();
            this.rbtnLaserAlign = new System.Windows.Forms.RadioButton();
            this.lblNumOfAligns = new System.Windows.Forms.Label();
            this.nedtNumOfAligns = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbxAlignMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nedtNumOfAligns)).BeginInit();
            this.SuspendLayout();
            // 
            // gbxAlignMode
            // 
            resources.ApplyResources(this.gbxAlignMode, "gbxAlignMode");
            this.gbxAlignMode.Controls.Add(this.rbtnIRAlign);
            this.gbxAlignMode.Controls.Add(this.rbtnQuickIR);
            this.gbxAlignMode.Controls.Add(this.rbtnLaserAlign);
            this.gbxAlignMode.Name = "gbxAlignMode";
            this.gbxAlignMode.TabStop = false;
            // 
            // rbtnIRAlign
            // 
            resources.ApplyResources(this.rbtnIRAlign, "rbtnIRAlign");
            this.rbtnIRAlign.Checked = true;
            this.rbtnIRAlign.Name = "rbtnIRAlign";
            this.rbtnIRAlign.TabStop = true;
            this.rbtnIRAlign.UseVisualStyleBackColor = true;
            // 
            // rbtnQuickIR
            // 
            resources.ApplyResources(this.rbtnQuickIR, "rbtnQuickIR");
            this.rbtnQuickIR.Name = "rbtnQuickIR";
            this.rbtnQuickIR.UseVisualStyleBackColor = true;
            // 
            // rbtnLaserAlign
            // 
            resources.ApplyResources(this.rbtnLaserAlign, "rbtnLaserAlign");
            this.rbtnLaserAlign.Name = "rbtnLaserAlign";
            this.rbtnLaserAlign.UseVisualStyleBackColor = true;
            // 
            // lblNumOfAligns
            // 
            resources.ApplyResources(this.lblNumOfAligns, "lblNumOfAligns");
            this.lblNumOfAligns.Name = "lblNumOfAligns";
            // 
            // nedtNumOfAligns
            // 
            resources.ApplyResources(this.nedtNumOfAligns, "nedtNumOfAligns");
            this.nedtNumOfAligns.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nedtNumOfAligns.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nedtNumOfAligns.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nedtNumOfAligns.Name = "nedtNumOfAligns";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SelectAlignForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxAlignMode);
            this.Controls.Add(this.lblNumOfAligns);
            this.Controls.Add(this.nedtNumOfAligns);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectAlignForm";
            this.gbxAlignMode.ResumeLayout(false);
            this.gbxAlignMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nedtNumOfAligns)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
