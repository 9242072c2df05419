namespace Peltetec.FTIR.FTIRPresentation
{
    partial class AdjustStageMovementSensitivityDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelAdjustSensitivityButton = new System.Windows.Forms.Button();
            this.XySensitivityLabel = new System.Windows.Forms.Label();
            this.XySensitivityUpDown = new System.Windows.Forms.NumericUpDown();
            this.ZSensitivityUpDown = new System.Windows.Forms.NumericUpDown();
            this.ZsensitivityLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.XySensitivityUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZSensitivityUpDown)).BeginInit();
            this.SuspendLayout();
            //
            // OkButton
            //
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(29, 84);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 0;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            //
            // CancelAdjustSensitivityButton
            //
            this.CancelAdjustSensitivityButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelAdjustSensitivityButton.Location = new System.Drawing.Point(126, 84);
            this.CancelAdjustSensitivityButton.Name = "CancelAdjustSensitivityButton";
            this.CancelAdjustSensitivityButton.Size = new System.Drawing.Size(75, 23);
            this.CancelAdjustSensitivityButton.TabIndex = 1;
            this.CancelAdjustSensitivityButton.Text = "Cancel";
            this.CancelAdjustSensitivityButton.UseVisualStyleBackColor = true;
            //
            // XySensitivityLabel
            //
            this.XySensitivityLabel.AutoSize = true;
            this.XySensitivityLabel.Location = new System.Drawing.Point(26, 24);
            this.XySensitivityLabel.Name = "XySensitivityLabel";
            this.XySensitivityLabel.Size = new System.Drawing.Size(77, 13);
            this.XySensitivityLabel.TabIndex = 2;
            this.XySensitivityLabel.Text = "X, Y Sensitivity";
            //
            // XySensitivityUpDown
            //
            this.XySensitivityUpDown.Location = new System.Drawing.Point(126, 22);
            this.XySensitivityUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.XySensitivityUpDown.Name = "XySensitivityUpDown";
            this.XySensitivityUpDown.Size = new System.Drawing.Size(77, 20);
            this.XySensitivityUpDown.TabIndex = 3;
            this.XySensitivityUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // ZSensitivityUpDown
            //
            this.ZSensitivityUpDown.Location = new System.Drawing.Point(126, 48);
            this.ZSensitivityUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.ZSensitivityUpDown.Name = "ZSensitivityUpDown";
            this.ZSensitivityUpDown.Size = new System.Drawing.Size(77, 20);
            this.ZSensitivityUpDown.TabIndex = 5;
            this.ZSensitivityUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // ZsensitivityLabel
            //
            this.ZsensitivityLabel.AutoSize = true;
            this.ZsensitivityLabel.Location = new System.Drawing.Point(26, 50);
            this.ZsensitivityLabel.Name = "ZsensitivityLabel";
            this.ZsensitivityLabel.Size = new System.Drawing.Size(64, 13);
            this.ZsensitivityLabel.TabIndex = 4;
            this.ZsensitivityLabel.Text = "Z Sensitivity";
            //
            // AdjustStageMovementSensitivityDialog
            //
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 128);
            this.ControlBox = false;
            this.Controls.Add(this.ZSensitivityUpDown);
            this.Controls.Add(this.ZsensitivityLabel);
            this.Controls.Add(this.XySensitivityUpDown);
            this.Controls.Add(this.XySensitivityLabel);
            this.Controls.Add(this.CancelAdjustSensitivityButton);
            this.Controls.Add(this.OkButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdjustStageMovementSensitivityDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Adjust Stage Sensitivity";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.XySensitivityUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZSensitivityUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button CancelAdjustSensitivityButton;
        private System.Windows.Forms.Label XySensitivityLabel;
        private System.Windows.Forms.NumericUpDown XySensitivityUpDown;
        private System.Windows.Forms.NumericUpDown ZSensitivityUpDown;
        private System.Windows.Forms.Label ZsensitivityLabel;
    }
}
