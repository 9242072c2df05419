namespace Peltetec.FTIR.PerformanceValidationTest
{
    partial class FactoryPromptDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbOperatorName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboInstrumentModel;
        private System.Windows.Forms.TextBox tbInstrumentSerialNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboTestStation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboMainsPower;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cboMicroscopeModel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.MaskedTextBox tbMicroscopeSerialNumber;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer GetSerialNumberTimer;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do no modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FactoryPromptDlg));
            this.label1 = new System.Windows.Forms.Label();
            this.tbOperatorName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboInstrumentModel = new System.Windows.Forms.ComboBox();
            this.tbInstrumentSerialNumber = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboTestStation = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cboMainsPower = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cboMicroscopeModel = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbMicroscopeSerialNumber = new System.Windows.Forms.MaskedTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.GetSerialNumberTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbOperatorName
            // 
            this.tbOperatorName.AcceptsReturn = true;
            resources.ApplyResources(this.tbOperatorName, "tbOperatorName");
            this.tbOperatorName.Name = "tbOperatorName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cboInstrumentModel
            // 
            this.cboInstrumentModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboInstrumentModel.FormattingEnabled = true;
            this.cboInstrumentModel.Items.AddRange(new object[] {
            resources.GetString("cboInstrumentModel.Items"),
            resources.GetString("cboInstrumentModel.Items1"),
            resources.GetString("cboInstrumentModel.Items2"),
            resources.GetString("cboInstrumentModel.Items3")});
            resources.ApplyResources(this.cboInstrumentModel, "cboInstrumentModel");
            this.cboInstrumentModel.Name = "cboInstrumentModel";
            // 
            // tbInstrumentSerialNumber
            // 
            this.tbInstrumentSerialNumber.AcceptsReturn = true;
            resources.ApplyResources(this.tbInstrumentSerialNumber, "tbInstrumentSerialNumber");
            this.tbInstrumentSerialNumber.Name = "tbInstrumentSerialNumber";
            this.tbInstrumentSerialNumber.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cboTestStation
            // 
            this.cboTestStation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTestStation.FormattingEnabled = true;
            this.cboTestStation.Items.AddRange(new object[] {
            resources.GetString("cboTestStation.Items"),
            resources.GetString("cboTestStation.Items1")});
            resources.ApplyResources(this.cboTestStation, "cboTestStation");
            this.cboTestStation.Name = "cboTestStation";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cboMainsPower
            // 
            this.cboMainsPower.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMainsPower.FormattingEnabled = true;
            this.cboMainsPower.Items.AddRange(new object[] {
            resources.GetString("cboMainsPower.Items"),
            resources.GetString("cboMainsPower.Items1")});
            resources.ApplyResources(this.cboMainsPower, "cboMainsPower");
            this.cboMainsPower.Name = "cboMainsPower";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // cboMicroscopeModel
            // 
            this.cboMicroscopeModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMicroscopeModel.FormattingEnabled = true;
            this.cboMicroscopeModel.Items.AddRange(new object[] {
            resources.GetString("cboMicroscopeModel.Items"),
            resources.GetString("cboMicroscopeModel.Items1"),
            resources.GetString("cboMicroscopeModel.Items2")});
            resources.ApplyResources(this.cboMicroscopeModel, "cboMicroscopeModel");
            this.cboMicroscopeModel.Name = "cboMicroscopeModel";
            this.cboMicroscopeModel.SelectedIndexChanged += new System.EventHandler(this.cboMicroscopeModel_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // tbMicroscopeSerialNumber
            // 
            this.tbMicroscopeSerialNumber.BeepOnError = true;
            resources.ApplyResources(this.tbMicroscopeSerialNumber, "tbMicroscopeSerialNumber");
            this.tbMicroscopeSerialNumber.Name = "tbMicroscopeSerialNumber";
            this.tbMicroscopeSerialNumber.Validated += new System.EventHandler(this.tbMicroscopeSerialNumber_Validated);
            this.tbMicroscopeSerialNumber.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.tbMicroscopeSerialNumber_MaskInputRejected);
            // 
            // GetSerialNumberTimer
            // 
            this.GetSerialNumberTimer.Interval = 1000;
            this.GetSerialNumberTimer.Tick += new System.EventHandler(this.GetSerialNumberTimer_Tick);
            // 
            // FactoryPromptDlg
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tbMicroscopeSerialNumber);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cboMicroscopeModel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cboMainsPower);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cboTestStation);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbInstrumentSerialNumber);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboInstrumentModel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbOperatorName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FactoryPromptDlg";
            this.Shown += new System.EventHandler(this.FactoryPromptDlg_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FactoryPromptDlg_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
