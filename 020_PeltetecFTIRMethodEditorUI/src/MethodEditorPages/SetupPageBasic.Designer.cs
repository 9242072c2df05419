namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    partial class SetupPageBasic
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupPageBasic));
            this.useableRangeLabel = new System.Windows.Forms.Label();
            this.scansLabel = new System.Windows.Forms.Label();
            this.spectrumNameText = new System.Windows.Forms.TextBox();
            this.ScanRangeStartNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label22 = new System.Windows.Forms.Label();
            this.ScanRangeEndNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.scanRangeLabel = new System.Windows.Forms.Label();
            this.scanTypeLabel = new System.Windows.Forms.Label();
            this.resolutionCbo = new System.Windows.Forms.ComboBox();
            this.resolutionLabel = new System.Windows.Forms.Label();
            this.spectrumNameLabel = new System.Windows.Forms.Label();
            this.SampleScansNumberNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.BackGroundScansNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.bgspectrumNameText = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox10 = new System.Windows.Forms.PictureBox();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.accyInfo = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.ScanTypeComboBox = new System.Windows.Forms.ComboBox();
            this.pnlSpectrometerConfiguration = new System.Windows.Forms.Panel();
            this.groupOptions = new System.Windows.Forms.GroupBox();
            this.cbxNotifyDifferenceInAccessories = new System.Windows.Forms.CheckBox();
            this.cbxDisplayFilteredMethods = new System.Windows.Forms.CheckBox();
            this.AutoLoadMethodFromAccessory = new System.Windows.Forms.CheckBox();
            this.btnOptions = new System.Windows.Forms.Button();
            this.btnSetToCurrent = new System.Windows.Forms.Button();
            this.txbMethodAccessory = new System.Windows.Forms.TextBox();
            this.lblMethodAccessory = new System.Windows.Forms.Label();
            this.tbxCurrentAccessory = new System.Windows.Forms.TextBox();
            this.lblCurrentAccessory = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.headerTextControl2 = new HeaderTextControl();
            this.headerTextControl1 = new HeaderTextControl();
            ((System.ComponentModel.ISupportInitialize)(this.ScanRangeStartNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScanRangeEndNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SampleScansNumberNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackGroundScansNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accyInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.pnlSpectrometerConfiguration.SuspendLayout();
            this.groupOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // useableRangeLabel
            // 
            resources.ApplyResources(this.useableRangeLabel, "useableRangeLabel");
            this.useableRangeLabel.Name = "useableRangeLabel";
            this.useableRangeLabel.Click += new System.EventHandler(this.UseableRangeLabelClick);
            // 
            // scansLabel
            // 
            resources.ApplyResources(this.scansLabel, "scansLabel");
            this.scansLabel.Name = "scansLabel";
            // 
            // spectrumNameText
            // 
            resources.ApplyResources(this.spectrumNameText, "spectrumNameText");
            this.spectrumNameText.Name = "spectrumNameText";
            // 
            // ScanRangeStartNumericUpDown
            // 
            this.ScanRangeStartNumericUpDown.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            resources.ApplyResources(this.ScanRangeStartNumericUpDown, "ScanRangeStartNumericUpDown");
            this.ScanRangeStartNumericUpDown.Maximum = new decimal(new int[] {
            63200,
            0,
            0,
            0});
            this.ScanRangeStartNumericUpDown.Name = "ScanRangeStartNumericUpDown";
            this.ScanRangeStartNumericUpDown.Value = new decimal(new int[] {
            750,
            0,
            0,
            0});
            this.ScanRangeStartNumericUpDown.ValueChanged += new System.EventHandler(this.ScanRangeValueChanged);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // ScanRangeEndNumericUpDown
            // 
            this.ScanRangeEndNumericUpDown.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            resources.ApplyResources(this.ScanRangeEndNumericUpDown, "ScanRangeEndNumericUpDown");
            this.ScanRangeEndNumericUpDown.Maximum = new decimal(new int[] {
            63200,
            0,
            0,
            0});
            this.ScanRangeEndNumericUpDown.Name = "ScanRangeEndNumericUpDown";
            this.ScanRangeEndNumericUpDown.Value = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            this.ScanRangeEndNumericUpDown.ValueChanged += new System.EventHandler(this.ScanRangeValueChanged);
            // 
            // scanRangeLabel
            // 
            resources.ApplyResources(this.scanRangeLabel, "scanRangeLabel");
            this.scanRangeLabel.Name = "scanRangeLabel";
            // 
            // scanTypeLabel
            // 
            resources.ApplyResources(this.scanTypeLabel, "scanTypeLabel");
            this.scanTypeLabel.Name = "scanTypeLabel";
            // 
            // resolutionCbo
            // 
            this.resolutionCbo.DisplayMember = "0";
            this.resolutionCbo.FormattingEnabled = true;
            this.resolutionCbo.Items.AddRange(new object[] {
            resources.GetString("resolutionCbo.Items")});
            resources.ApplyResources(this.resolutionCbo, "resolutionCbo");
            this.resolutionCbo.Name = "resolutionCbo";
            this.resolutionCbo.Validating += new System.ComponentModel.CancelEventHandler(this.ResolutionCboValidating);
            this.resolutionCbo.SelectedIndexChanged += new System.EventHandler(this.ResolutionCboSelectedIndexChanged);
            // 
            // resolutionLabel
            // 
            resources.ApplyResources(this.resolutionLabel, "resolutionLabel");
            this.resolutionLabel.Name = "resolutionLabel";
            // 
            // spectrumNameLabel
            // 
            resources.ApplyResources(this.spectrumNameLabel, "spectrumNameLabel");
            this.spectrumNameLabel.Name = "spectrumNameLabel";
            // 
            // SampleScansNumberNumericUpDown
            // 
            this.SampleScansNumberNumericUpDown.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
            resources.ApplyResources(this.SampleScansNumberNumericUpDown, "SampleScansNumberNumericUpDown");
            this.SampleScansNumberNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.SampleScansNumberNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SampleScansNumberNumericUpDown.Name = "SampleScansNumberNumericUpDown";
            this.SampleScansNumberNumericUpDown.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.SampleScansNumberNumericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownSampleScansNumberValueChanged);
            // 
            // BackGroundScansNumericUpDown
            // 
            this.BackGroundScansNumericUpDown.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
            resources.ApplyResources(this.BackGroundScansNumericUpDown, "BackGroundScansNumericUpDown");
            this.BackGroundScansNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.BackGroundScansNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BackGroundScansNumericUpDown.Name = "BackGroundScansNumericUpDown";
            this.BackGroundScansNumericUpDown.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // bgspectrumNameText
            // 
            resources.ApplyResources(this.bgspectrumNameText, "bgspectrumNameText");
            this.bgspectrumNameText.Name = "bgspectrumNameText";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.BackColor = System.Drawing.SystemColors.Window;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.StripAmpersands = true;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "Press F1 for more assistance";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.ErrorImage = null;
            this.pictureBox2.InitialImage = null;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.ErrorImage = null;
            this.pictureBox3.InitialImage = null;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox3, resources.GetString("pictureBox3.ToolTip"));
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.ErrorImage = null;
            this.pictureBox4.InitialImage = null;
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox4, resources.GetString("pictureBox4.ToolTip"));
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.ErrorImage = null;
            this.pictureBox5.InitialImage = null;
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox5, resources.GetString("pictureBox5.ToolTip"));
            // 
            // pictureBox10
            // 
            this.pictureBox10.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox10, "pictureBox10");
            this.pictureBox10.ErrorImage = null;
            this.pictureBox10.InitialImage = null;
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox10, resources.GetString("pictureBox10.ToolTip"));
            // 
            // pictureBox9
            // 
            this.pictureBox9.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox9, "pictureBox9");
            this.pictureBox9.ErrorImage = null;
            this.pictureBox9.InitialImage = null;
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox9, resources.GetString("pictureBox9.ToolTip"));
            // 
            // pictureBox8
            // 
            this.pictureBox8.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox8, "pictureBox8");
            this.pictureBox8.ErrorImage = null;
            this.pictureBox8.InitialImage = null;
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox8, resources.GetString("pictureBox8.ToolTip"));
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.ErrorImage = null;
            this.pictureBox6.InitialImage = null;
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox6, resources.GetString("pictureBox6.ToolTip"));
            // 
            // accyInfo
            // 
            this.accyInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.accyInfo, "accyInfo");
            this.accyInfo.ErrorImage = null;
            this.accyInfo.InitialImage = null;
            this.accyInfo.Name = "accyInfo";
            this.accyInfo.TabStop = false;
            this.toolTip1.SetToolTip(this.accyInfo, resources.GetString("accyInfo.ToolTip"));
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox7, "pictureBox7");
            this.pictureBox7.ErrorImage = null;
            this.pictureBox7.InitialImage = null;
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox7, resources.GetString("pictureBox7.ToolTip"));
            this.pictureBox7.Click += new System.EventHandler(this.PictureBox7Click);
            // 
            // ScanTypeComboBox
            // 
            this.ScanTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ScanTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.ScanTypeComboBox, "ScanTypeComboBox");
            this.ScanTypeComboBox.Name = "ScanTypeComboBox";
            this.ScanTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ScanTypeComboBoxSelectedIndexChanged);
            // 
            // pnlSpectrometerConfiguration
            // 
            this.pnlSpectrometerConfiguration.Controls.Add(this.groupOptions);
            this.pnlSpectrometerConfiguration.Controls.Add(this.btnOptions);
            this.pnlSpectrometerConfiguration.Controls.Add(this.btnSetToCurrent);
            this.pnlSpectrometerConfiguration.Controls.Add(this.txbMethodAccessory);
            this.pnlSpectrometerConfiguration.Controls.Add(this.pictureBox6);
            this.pnlSpectrometerConfiguration.Controls.Add(this.lblMethodAccessory);
            this.pnlSpectrometerConfiguration.Controls.Add(this.tbxCurrentAccessory);
            this.pnlSpectrometerConfiguration.Controls.Add(this.accyInfo);
            this.pnlSpectrometerConfiguration.Controls.Add(this.lblCurrentAccessory);
            resources.ApplyResources(this.pnlSpectrometerConfiguration, "pnlSpectrometerConfiguration");
            this.pnlSpectrometerConfiguration.Name = "pnlSpectrometerConfiguration";
            // 
            // groupOptions
            // 
            this.groupOptions.Controls.Add(this.pictureBox10);
            this.groupOptions.Controls.Add(this.pictureBox9);
            this.groupOptions.Controls.Add(this.pictureBox8);
            this.groupOptions.Controls.Add(this.cbxNotifyDifferenceInAccessories);
            this.groupOptions.Controls.Add(this.cbxDisplayFilteredMethods);
            this.groupOptions.Controls.Add(this.AutoLoadMethodFromAccessory);
            resources.ApplyResources(this.groupOptions, "groupOptions");
            this.groupOptions.Name = "groupOptions";
            this.groupOptions.TabStop = false;
            // 
            // cbxNotifyDifferenceInAccessories
            // 
            resources.ApplyResources(this.cbxNotifyDifferenceInAccessories, "cbxNotifyDifferenceInAccessories");
            this.cbxNotifyDifferenceInAccessories.Name = "cbxNotifyDifferenceInAccessories";
            this.cbxNotifyDifferenceInAccessories.UseVisualStyleBackColor = true;
            // 
            // cbxDisplayFilteredMethods
            // 
            resources.ApplyResources(this.cbxDisplayFilteredMethods, "cbxDisplayFilteredMethods");
            this.cbxDisplayFilteredMethods.Name = "cbxDisplayFilteredMethods";
            this.cbxDisplayFilteredMethods.UseVisualStyleBackColor = true;
            this.cbxDisplayFilteredMethods.CheckedChanged += new System.EventHandler(this.CbxDisplayFilteredMethodsCheckedChanged);
            // 
            // AutoLoadMethodFromAccessory
            // 
            resources.ApplyResources(this.AutoLoadMethodFromAccessory, "AutoLoadMethodFromAccessory");
            this.AutoLoadMethodFromAccessory.Name = "AutoLoadMethodFromAccessory";
            this.AutoLoadMethodFromAccessory.UseVisualStyleBackColor = true;
            // 
            // btnOptions
            // 
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.UseVisualStyleBackColor = true;
            this.btnOptions.Click += new System.EventHandler(this.BtnOptionsClick);
            // 
            // btnSetToCurrent
            // 
            resources.ApplyResources(this.btnSetToCurrent, "btnSetToCurrent");
            this.btnSetToCurrent.Name = "btnSetToCurrent";
            this.btnSetToCurrent.UseVisualStyleBackColor = true;
            this.btnSetToCurrent.Click += new System.EventHandler(this.BtnSetToCurrentClick);
            // 
            // txbMethodAccessory
            // 
            this.txbMethodAccessory.AcceptsTab = true;
            resources.ApplyResources(this.txbMethodAccessory, "txbMethodAccessory");
            this.txbMethodAccessory.Name = "txbMethodAccessory";
            this.txbMethodAccessory.ReadOnly = true;
            this.txbMethodAccessory.TabStop = false;
            this.txbMethodAccessory.TextChanged += new System.EventHandler(this.TxAccessoryTextChanged);
            // 
            // lblMethodAccessory
            // 
            resources.ApplyResources(this.lblMethodAccessory, "lblMethodAccessory");
            this.lblMethodAccessory.Name = "lblMethodAccessory";
            // 
            // tbxCurrentAccessory
            // 
            this.tbxCurrentAccessory.AcceptsTab = true;
            resources.ApplyResources(this.tbxCurrentAccessory, "tbxCurrentAccessory");
            this.tbxCurrentAccessory.Name = "tbxCurrentAccessory";
            this.tbxCurrentAccessory.ReadOnly = true;
            this.tbxCurrentAccessory.TabStop = false;
            this.tbxCurrentAccessory.TextChanged += new System.EventHandler(this.TxAccessoryTextChanged);
            // 
            // lblCurrentAccessory
            // 
            resources.ApplyResources(this.lblCurrentAccessory, "lblCurrentAccessory");
            this.lblCurrentAccessory.Name = "lblCurrentAccessory";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // headerTextControl2
            // 
            resources.ApplyResources(this.headerTextControl2, "headerTextControl2");
            this.headerTextControl2.BackColor = System.Drawing.Color.Transparent;
            this.headerTextControl2.headerText = "";
            this.headerTextControl2.Name = "headerTextControl2";
            this.headerTextControl2.ShowUnderline = true;
            this.headerTextControl2.TabStop = false;
            // 
            // headerTextControl1
            // 
            resources.ApplyResources(this.headerTextControl1, "headerTextControl1");
            this.headerTextControl1.BackColor = System.Drawing.Color.Transparent;
            this.headerTextControl1.headerText = "";
            this.headerTextControl1.Name = "headerTextControl1";
            this.headerTextControl1.ShowUnderline = true;
            this.headerTextControl1.TabStop = false;
            // 
            // SetupPageBasic
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox7);
            this.Controls.Add(this.pnlSpectrometerConfiguration);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.ScanTypeComboBox);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.headerTextControl2);
            this.Controls.Add(this.bgspectrumNameText);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BackGroundScansNumericUpDown);
            this.Controls.Add(this.useableRangeLabel);
            this.Controls.Add(this.scansLabel);
            this.Controls.Add(this.spectrumNameText);
            this.Controls.Add(this.ScanRangeStartNumericUpDown);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.ScanRangeEndNumericUpDown);
            this.Controls.Add(this.scanRangeLabel);
            this.Controls.Add(this.scanTypeLabel);
            this.Controls.Add(this.resolutionCbo);
            this.Controls.Add(this.resolutionLabel);
            this.Controls.Add(this.spectrumNameLabel);
            this.Controls.Add(this.SampleScansNumberNumericUpDown);
            this.Controls.Add(this.headerTextControl1);
            this.Name = "SetupPageBasic";
            ((System.ComponentModel.ISupportInitialize)(this.ScanRangeStartNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScanRangeEndNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SampleScansNumberNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackGroundScansNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accyInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.pnlSpectrometerConfiguration.ResumeLayout(false);
            this.pnlSpectrometerConfiguration.PerformLayout();
            this.groupOptions.ResumeLayout(false);
            this.groupOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private HeaderTextControl headerTextControl1;
        private System.Windows.Forms.Label useableRangeLabel;
        private System.Windows.Forms.Label scansLabel;
        private System.Windows.Forms.TextBox spectrumNameText;
        private System.Windows.Forms.NumericUpDown ScanRangeStartNumericUpDown;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.NumericUpDown ScanRangeEndNumericUpDown;
        private System.Windows.Forms.Label scanRangeLabel;
        private System.Windows.Forms.Label scanTypeLabel;
        private System.Windows.Forms.ComboBox resolutionCbo;
        private System.Windows.Forms.Label resolutionLabel;
        private System.Windows.Forms.Label spectrumNameLabel;
        private System.Windows.Forms.NumericUpDown SampleScansNumberNumericUpDown;
        private System.Windows.Forms.NumericUpDown BackGroundScansNumericUpDown;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox bgspectrumNameText;
        private HeaderTextControl headerTextControl2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.ComboBox ScanTypeComboBox;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Panel pnlSpectrometerConfiguration;
        private System.Windows.Forms.GroupBox groupOptions;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.CheckBox cbxNotifyDifferenceInAccessories;
        private System.Windows.Forms.CheckBox cbxDisplayFilteredMethods;
        private System.Windows.Forms.CheckBox AutoLoadMethodFromAccessory;
        private System.Windows.Forms.Button btnOptions;
        private System.Windows.Forms.Button btnSetToCurrent;
        private System.Windows.Forms.TextBox txbMethodAccessory;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Label lblMethodAccessory;
        private System.Windows.Forms.TextBox tbxCurrentAccessory;
        private System.Windows.Forms.PictureBox accyInfo;
        private System.Windows.Forms.Label lblCurrentAccessory;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.PictureBox pictureBox7;
    }
}
