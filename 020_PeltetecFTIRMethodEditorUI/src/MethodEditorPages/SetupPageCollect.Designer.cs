namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    partial class SetupPageCollect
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupPageCollect));
            this.ElwnCheckBox = new System.Windows.Forms.CheckBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.scansToCoAddInfo = new System.Windows.Forms.PictureBox();
            this.ELWNLbl = new System.Windows.Forms.Label();
            this.ElwnNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.GainRangingRadiusLabel = new System.Windows.Forms.Label();
            this.GainRangingRadiusNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.DelayBeforeCollectNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.TriggerOutCheckBox = new System.Windows.Forms.CheckBox();
            this.EnableGainRanging = new System.Windows.Forms.CheckBox();
            this.InterferogramSymmetryGroupBox = new System.Windows.Forms.GroupBox();
            this.radioAsymmetric = new System.Windows.Forms.RadioButton();
            this.radioSymmetric = new System.Windows.Forms.RadioButton();
            this.SensitivityCbo = new System.Windows.Forms.ComboBox();
            this.sensitivityLabel = new System.Windows.Forms.Label();
            this.UDRCbo = new System.Windows.Forms.ComboBox();
            this.UDRLabel = new System.Windows.Forms.Label();
            this.filterCbo = new System.Windows.Forms.ComboBox();
            this.filterLabel = new System.Windows.Forms.Label();
            this.speedCbo = new System.Windows.Forms.ComboBox();
            this.speedLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SignalPathCbo = new System.Windows.Forms.ComboBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dualADCHint = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.GainRangePanel = new System.Windows.Forms.Panel();
            this.SpeedLabelCM = new System.Windows.Forms.Label();
            this.TriggergroupBox = new System.Windows.Forms.GroupBox();
            this.TriggerInRadioBtn = new System.Windows.Forms.RadioButton();
            this.TriggerBtnStartRadioBtn = new System.Windows.Forms.RadioButton();
            this.TriggerNoneRadioBtn = new System.Windows.Forms.RadioButton();
            this.DualADCCollect = new System.Windows.Forms.CheckBox();
            this.DatasetBrowseButton = new System.Windows.Forms.Button();
            this.DatasetFileTextBox = new System.Windows.Forms.TextBox();
            this.DataSetFileLabel = new System.Windows.Forms.Label();
            this.MultiImageRadioButton = new System.Windows.Forms.RadioButton();
            this.SingleImageRadioButton = new System.Windows.Forms.RadioButton();
            this.PixelAggregationSizeComboBox = new System.Windows.Forms.ComboBox();
            this.PixelAggregateLabel = new System.Windows.Forms.Label();
            this.SelectDatasetFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ScanFilePanel = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.YfilesUpDown = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.XfilesUpDown = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.YtilesUpDown = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.XtilesUpDown = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.ScanFileHeader = new HeaderTextControl();
            this.CollectSettingHeader = new HeaderTextControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scansToCoAddInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ElwnNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GainRangingRadiusNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DelayBeforeCollectNumericUpDown)).BeginInit();
            this.InterferogramSymmetryGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dualADCHint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            this.GainRangePanel.SuspendLayout();
            this.TriggergroupBox.SuspendLayout();
            this.ScanFilePanel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.YfilesUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XfilesUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.YtilesUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XtilesUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // ElwnCheckBox
            // 
            resources.ApplyResources(this.ElwnCheckBox, "ElwnCheckBox");
            this.ElwnCheckBox.Name = "ElwnCheckBox";
            this.ElwnCheckBox.UseVisualStyleBackColor = true;
            this.ElwnCheckBox.CheckedChanged += new System.EventHandler(this.ElwnCheckBoxCheckedChanged);
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox7, "pictureBox7");
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox7, resources.GetString("pictureBox7.ToolTip"));
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox6, resources.GetString("pictureBox6.ToolTip"));
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox4, resources.GetString("pictureBox4.ToolTip"));
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox3, resources.GetString("pictureBox3.ToolTip"));
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // scansToCoAddInfo
            // 
            this.scansToCoAddInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.scansToCoAddInfo, "scansToCoAddInfo");
            this.scansToCoAddInfo.Name = "scansToCoAddInfo";
            this.scansToCoAddInfo.TabStop = false;
            this.toolTip1.SetToolTip(this.scansToCoAddInfo, resources.GetString("scansToCoAddInfo.ToolTip"));
            // 
            // ELWNLbl
            // 
            resources.ApplyResources(this.ELWNLbl, "ELWNLbl");
            this.ELWNLbl.Name = "ELWNLbl";
            // 
            // ElwnNumericUpDown
            // 
            this.ElwnNumericUpDown.AllowDrop = true;
            this.ElwnNumericUpDown.DecimalPlaces = 4;
            this.ElwnNumericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            resources.ApplyResources(this.ElwnNumericUpDown, "ElwnNumericUpDown");
            this.ElwnNumericUpDown.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.ElwnNumericUpDown.Name = "ElwnNumericUpDown";
            // 
            // GainRangingRadiusLabel
            // 
            resources.ApplyResources(this.GainRangingRadiusLabel, "GainRangingRadiusLabel");
            this.GainRangingRadiusLabel.Name = "GainRangingRadiusLabel";
            // 
            // GainRangingRadiusNumericUpDown
            // 
            resources.ApplyResources(this.GainRangingRadiusNumericUpDown, "GainRangingRadiusNumericUpDown");
            this.GainRangingRadiusNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.GainRangingRadiusNumericUpDown.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.GainRangingRadiusNumericUpDown.Name = "GainRangingRadiusNumericUpDown";
            this.GainRangingRadiusNumericUpDown.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // DelayBeforeCollectNumericUpDown
            // 
            resources.ApplyResources(this.DelayBeforeCollectNumericUpDown, "DelayBeforeCollectNumericUpDown");
            this.DelayBeforeCollectNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.DelayBeforeCollectNumericUpDown.Name = "DelayBeforeCollectNumericUpDown";
            this.DelayBeforeCollectNumericUpDown.ValueChanged += new System.EventHandler(this.OnInitialDelayChangedControlEvent);
            // 
            // TriggerOutCheckBox
            // 
            resources.ApplyResources(this.TriggerOutCheckBox, "TriggerOutCheckBox");
            this.TriggerOutCheckBox.Name = "TriggerOutCheckBox";
            this.TriggerOutCheckBox.UseVisualStyleBackColor = true;
            // 
            // EnableGainRanging
            // 
            resources.ApplyResources(this.EnableGainRanging, "EnableGainRanging");
            this.EnableGainRanging.Name = "EnableGainRanging";
            this.EnableGainRanging.UseVisualStyleBackColor = true;
            this.EnableGainRanging.CheckedChanged += new System.EventHandler(this.EnableGainRangingCheckedChanged);
            // 
            // InterferogramSymmetryGroupBox
            // 
            this.InterferogramSymmetryGroupBox.Controls.Add(this.radioAsymmetric);
            this.InterferogramSymmetryGroupBox.Controls.Add(this.radioSymmetric);
            resources.ApplyResources(this.InterferogramSymmetryGroupBox, "InterferogramSymmetryGroupBox");
            this.InterferogramSymmetryGroupBox.Name = "InterferogramSymmetryGroupBox";
            this.InterferogramSymmetryGroupBox.TabStop = false;
            // 
            // radioAsymmetric
            // 
            resources.ApplyResources(this.radioAsymmetric, "radioAsymmetric");
            this.radioAsymmetric.Name = "radioAsymmetric";
            this.radioAsymmetric.UseVisualStyleBackColor = true;
            // 
            // radioSymmetric
            // 
            this.radioSymmetric.Checked = true;
            resources.ApplyResources(this.radioSymmetric, "radioSymmetric");
            this.radioSymmetric.Name = "radioSymmetric";
            this.radioSymmetric.TabStop = true;
            this.radioSymmetric.UseVisualStyleBackColor = true;
            this.radioSymmetric.CheckedChanged += new System.EventHandler(this.RadioSymmetryCheckedChanged);
            // 
            // SensitivityCbo
            // 
            this.SensitivityCbo.DisplayMember = "0";
            this.SensitivityCbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SensitivityCbo.FormattingEnabled = true;
            this.SensitivityCbo.Items.AddRange(new object[] {
            resources.GetString("SensitivityCbo.Items")});
            resources.ApplyResources(this.SensitivityCbo, "SensitivityCbo");
            this.SensitivityCbo.Name = "SensitivityCbo";
            // 
            // sensitivityLabel
            // 
            resources.ApplyResources(this.sensitivityLabel, "sensitivityLabel");
            this.sensitivityLabel.Name = "sensitivityLabel";
            // 
            // UDRCbo
            // 
            this.UDRCbo.DisplayMember = "0";
            this.UDRCbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UDRCbo.FormattingEnabled = true;
            this.UDRCbo.Items.AddRange(new object[] {
            resources.GetString("UDRCbo.Items")});
            resources.ApplyResources(this.UDRCbo, "UDRCbo");
            this.UDRCbo.Name = "UDRCbo";
            this.UDRCbo.SelectedIndexChanged += new System.EventHandler(this.UdrCboSelectedIndexChanged);
            // 
            // UDRLabel
            // 
            resources.ApplyResources(this.UDRLabel, "UDRLabel");
            this.UDRLabel.Name = "UDRLabel";
            // 
            // filterCbo
            // 
            this.filterCbo.DisplayMember = "0";
            this.filterCbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterCbo.FormattingEnabled = true;
            this.filterCbo.Items.AddRange(new object[] {
            resources.GetString("filterCbo.Items")});
            resources.ApplyResources(this.filterCbo, "filterCbo");
            this.filterCbo.Name = "filterCbo";
            // 
            // filterLabel
            // 
            resources.ApplyResources(this.filterLabel, "filterLabel");
            this.filterLabel.Name = "filterLabel";
            // 
            // speedCbo
            // 
            this.speedCbo.DisplayMember = "0";
            this.speedCbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.speedCbo.FormattingEnabled = true;
            resources.ApplyResources(this.speedCbo, "speedCbo");
            this.speedCbo.Name = "speedCbo";
            this.speedCbo.SelectedIndexChanged += new System.EventHandler(this.SpeedCboSelectedIndexChanged);
            // 
            // speedLabel
            // 
            resources.ApplyResources(this.speedLabel, "speedLabel");
            this.speedLabel.Name = "speedLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // SignalPathCbo
            // 
            this.SignalPathCbo.DisplayMember = "0";
            this.SignalPathCbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SignalPathCbo.FormattingEnabled = true;
            this.SignalPathCbo.Items.AddRange(new object[] {
            resources.GetString("SignalPathCbo.Items"),
            resources.GetString("SignalPathCbo.Items1")});
            resources.ApplyResources(this.SignalPathCbo, "SignalPathCbo");
            this.SignalPathCbo.Name = "SignalPathCbo";
            // 
            // pictureBox8
            // 
            this.pictureBox8.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox8, "pictureBox8");
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox8, resources.GetString("pictureBox8.ToolTip"));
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
            // dualADCHint
            // 
            this.dualADCHint.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.dualADCHint, "dualADCHint");
            this.dualADCHint.Name = "dualADCHint";
            this.dualADCHint.TabStop = false;
            this.toolTip1.SetToolTip(this.dualADCHint, resources.GetString("dualADCHint.ToolTip"));
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox5, resources.GetString("pictureBox5.ToolTip"));
            // 
            // pictureBox9
            // 
            this.pictureBox9.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox9, "pictureBox9");
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox9, resources.GetString("pictureBox9.ToolTip"));
            // 
            // GainRangePanel
            // 
            this.GainRangePanel.Controls.Add(this.EnableGainRanging);
            this.GainRangePanel.Controls.Add(this.GainRangingRadiusNumericUpDown);
            this.GainRangePanel.Controls.Add(this.pictureBox7);
            this.GainRangePanel.Controls.Add(this.ELWNLbl);
            this.GainRangePanel.Controls.Add(this.GainRangingRadiusLabel);
            this.GainRangePanel.Controls.Add(this.ElwnCheckBox);
            this.GainRangePanel.Controls.Add(this.ElwnNumericUpDown);
            resources.ApplyResources(this.GainRangePanel, "GainRangePanel");
            this.GainRangePanel.Name = "GainRangePanel";
            // 
            // SpeedLabelCM
            // 
            resources.ApplyResources(this.SpeedLabelCM, "SpeedLabelCM");
            this.SpeedLabelCM.Name = "SpeedLabelCM";
            // 
            // TriggergroupBox
            // 
            this.TriggergroupBox.Controls.Add(this.pictureBox9);
            this.TriggergroupBox.Controls.Add(this.pictureBox5);
            this.TriggergroupBox.Controls.Add(this.TriggerInRadioBtn);
            this.TriggergroupBox.Controls.Add(this.TriggerBtnStartRadioBtn);
            this.TriggergroupBox.Controls.Add(this.TriggerNoneRadioBtn);
            this.TriggergroupBox.Controls.Add(this.TriggerOutCheckBox);
            this.TriggergroupBox.Controls.Add(this.pictureBox6);
            resources.ApplyResources(this.TriggergroupBox, "TriggergroupBox");
            this.TriggergroupBox.Name = "TriggergroupBox";
            this.TriggergroupBox.TabStop = false;
            // 
            // TriggerInRadioBtn
            // 
            resources.ApplyResources(this.TriggerInRadioBtn, "TriggerInRadioBtn");
            this.TriggerInRadioBtn.Name = "TriggerInRadioBtn";
            this.TriggerInRadioBtn.UseVisualStyleBackColor = true;
            this.TriggerInRadioBtn.CheckedChanged += new System.EventHandler(this.TriggerInRadioBtn_CheckedChanged);
            // 
            // TriggerBtnStartRadioBtn
            // 
            resources.ApplyResources(this.TriggerBtnStartRadioBtn, "TriggerBtnStartRadioBtn");
            this.TriggerBtnStartRadioBtn.Name = "TriggerBtnStartRadioBtn";
            this.TriggerBtnStartRadioBtn.UseVisualStyleBackColor = true;
            this.TriggerBtnStartRadioBtn.CheckedChanged += new System.EventHandler(this.TriggerBtnStartRadioBtn_CheckedChanged);
            // 
            // TriggerNoneRadioBtn
            // 
            resources.ApplyResources(this.TriggerNoneRadioBtn, "TriggerNoneRadioBtn");
            this.TriggerNoneRadioBtn.Checked = true;
            this.TriggerNoneRadioBtn.Name = "TriggerNoneRadioBtn";
            this.TriggerNoneRadioBtn.TabStop = true;
            this.TriggerNoneRadioBtn.UseVisualStyleBackColor = true;
            this.TriggerNoneRadioBtn.CheckedChanged += new System.EventHandler(this.TriggerNoneRadioBtn_CheckedChanged);
            // 
            // DualADCCollect
            // 
            resources.ApplyResources(this.DualADCCollect, "DualADCCollect");
            this.DualADCCollect.Name = "DualADCCollect";
            this.DualADCCollect.UseVisualStyleBackColor = true;
            this.DualADCCollect.CheckedChanged += new System.EventHandler(this.DualAdcCollectCheckedChanged);
            // 
            // DatasetBrowseButton
            // 
            resources.ApplyResources(this.DatasetBrowseButton, "DatasetBrowseButton");
            this.DatasetBrowseButton.Name = "DatasetBrowseButton";
            this.DatasetBrowseButton.UseVisualStyleBackColor = true;
            this.DatasetBrowseButton.Click += new System.EventHandler(this.DatasetBrowseButtonClick);
            // 
            // DatasetFileTextBox
            // 
            resources.ApplyResources(this.DatasetFileTextBox, "DatasetFileTextBox");
            this.DatasetFileTextBox.Name = "DatasetFileTextBox";
            this.DatasetFileTextBox.Leave += new System.EventHandler(this.DatasetFileTextBoxLeave);
            // 
            // DataSetFileLabel
            // 
            resources.ApplyResources(this.DataSetFileLabel, "DataSetFileLabel");
            this.DataSetFileLabel.Name = "DataSetFileLabel";
            // 
            // MultiImageRadioButton
            // 
            resources.ApplyResources(this.MultiImageRadioButton, "MultiImageRadioButton");
            this.MultiImageRadioButton.Name = "MultiImageRadioButton";
            this.MultiImageRadioButton.UseVisualStyleBackColor = true;
            // 
            // SingleImageRadioButton
            // 
            resources.ApplyResources(this.SingleImageRadioButton, "SingleImageRadioButton");
            this.SingleImageRadioButton.Checked = true;
            this.SingleImageRadioButton.Name = "SingleImageRadioButton";
            this.SingleImageRadioButton.TabStop = true;
            this.SingleImageRadioButton.UseVisualStyleBackColor = true;
            // 
            // PixelAggregationSizeComboBox
            // 
            this.PixelAggregationSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PixelAggregationSizeComboBox.FormattingEnabled = true;
            this.PixelAggregationSizeComboBox.Items.AddRange(new object[] {
            resources.GetString("PixelAggregationSizeComboBox.Items"),
            resources.GetString("PixelAggregationSizeComboBox.Items1"),
            resources.GetString("PixelAggregationSizeComboBox.Items2"),
            resources.GetString("PixelAggregationSizeComboBox.Items3"),
            resources.GetString("PixelAggregationSizeComboBox.Items4"),
            resources.GetString("PixelAggregationSizeComboBox.Items5")});
            resources.ApplyResources(this.PixelAggregationSizeComboBox, "PixelAggregationSizeComboBox");
            this.PixelAggregationSizeComboBox.Name = "PixelAggregationSizeComboBox";
            // 
            // PixelAggregateLabel
            // 
            resources.ApplyResources(this.PixelAggregateLabel, "PixelAggregateLabel");
            this.PixelAggregateLabel.Name = "PixelAggregateLabel";
            // 
            // ScanFilePanel
            // 
            this.ScanFilePanel.Controls.Add(this.groupBox2);
            this.ScanFilePanel.Controls.Add(this.DatasetBrowseButton);
            this.ScanFilePanel.Controls.Add(this.PixelAggregateLabel);
            this.ScanFilePanel.Controls.Add(this.DatasetFileTextBox);
            this.ScanFilePanel.Controls.Add(this.PixelAggregationSizeComboBox);
            this.ScanFilePanel.Controls.Add(this.DataSetFileLabel);
            this.ScanFilePanel.Controls.Add(this.SingleImageRadioButton);
            this.ScanFilePanel.Controls.Add(this.MultiImageRadioButton);
            resources.ApplyResources(this.ScanFilePanel, "ScanFilePanel");
            this.ScanFilePanel.Name = "ScanFilePanel";
            this.ScanFilePanel.Enter += new System.EventHandler(this.ScanFilePanelEnter);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.YfilesUpDown);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.XfilesUpDown);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.YtilesUpDown);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.XtilesUpDown);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // YfilesUpDown
            // 
            this.YfilesUpDown.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            resources.ApplyResources(this.YfilesUpDown, "YfilesUpDown");
            this.YfilesUpDown.Name = "YfilesUpDown";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // XfilesUpDown
            // 
            this.XfilesUpDown.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            resources.ApplyResources(this.XfilesUpDown, "XfilesUpDown");
            this.XfilesUpDown.Name = "XfilesUpDown";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // YtilesUpDown
            // 
            this.YtilesUpDown.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            resources.ApplyResources(this.YtilesUpDown, "YtilesUpDown");
            this.YtilesUpDown.Name = "YtilesUpDown";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // XtilesUpDown
            // 
            this.XtilesUpDown.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            resources.ApplyResources(this.XtilesUpDown, "XtilesUpDown");
            this.XtilesUpDown.Name = "XtilesUpDown";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // ScanFileHeader
            // 
            resources.ApplyResources(this.ScanFileHeader, "ScanFileHeader");
            this.ScanFileHeader.BackColor = System.Drawing.Color.Transparent;
            this.ScanFileHeader.headerText = "";
            this.ScanFileHeader.Name = "ScanFileHeader";
            this.ScanFileHeader.ShowUnderline = true;
            // 
            // CollectSettingHeader
            // 
            resources.ApplyResources(this.CollectSettingHeader, "CollectSettingHeader");
            this.CollectSettingHeader.BackColor = System.Drawing.Color.Transparent;
            this.CollectSettingHeader.headerText = "";
            this.CollectSettingHeader.Name = "CollectSettingHeader";
            this.CollectSettingHeader.ShowUnderline = true;
            this.CollectSettingHeader.TabStop = false;
            // 
            // SetupPageCollect
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ScanFileHeader);
            this.Controls.Add(this.ScanFilePanel);
            this.Controls.Add(this.dualADCHint);
            this.Controls.Add(this.DualADCCollect);
            this.Controls.Add(this.TriggergroupBox);
            this.Controls.Add(this.SpeedLabelCM);
            this.Controls.Add(this.GainRangePanel);
            this.Controls.Add(this.pictureBox8);
            this.Controls.Add(this.SignalPathCbo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.scansToCoAddInfo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.DelayBeforeCollectNumericUpDown);
            this.Controls.Add(this.InterferogramSymmetryGroupBox);
            this.Controls.Add(this.SensitivityCbo);
            this.Controls.Add(this.sensitivityLabel);
            this.Controls.Add(this.UDRCbo);
            this.Controls.Add(this.UDRLabel);
            this.Controls.Add(this.filterCbo);
            this.Controls.Add(this.filterLabel);
            this.Controls.Add(this.speedCbo);
            this.Controls.Add(this.speedLabel);
            this.Controls.Add(this.CollectSettingHeader);
            this.Name = "SetupPageCollect";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scansToCoAddInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ElwnNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GainRangingRadiusNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DelayBeforeCollectNumericUpDown)).EndInit();
            this.InterferogramSymmetryGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dualADCHint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            this.GainRangePanel.ResumeLayout(false);
            this.GainRangePanel.PerformLayout();
            this.TriggergroupBox.ResumeLayout(false);
            this.TriggergroupBox.PerformLayout();
            this.ScanFilePanel.ResumeLayout(false);
            this.ScanFilePanel.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.YfilesUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XfilesUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.YtilesUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XtilesUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private HeaderTextControl CollectSettingHeader;
        private System.Windows.Forms.CheckBox ElwnCheckBox;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox scansToCoAddInfo;
        private System.Windows.Forms.Label ELWNLbl;
        public System.Windows.Forms.NumericUpDown ElwnNumericUpDown;
        private System.Windows.Forms.Label GainRangingRadiusLabel;
        private System.Windows.Forms.NumericUpDown GainRangingRadiusNumericUpDown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown DelayBeforeCollectNumericUpDown;
        private System.Windows.Forms.CheckBox TriggerOutCheckBox;
        private System.Windows.Forms.CheckBox EnableGainRanging;
        private System.Windows.Forms.GroupBox InterferogramSymmetryGroupBox;
        private System.Windows.Forms.RadioButton radioAsymmetric;
        private System.Windows.Forms.RadioButton radioSymmetric;
        private System.Windows.Forms.ComboBox SensitivityCbo;
        private System.Windows.Forms.Label sensitivityLabel;
        private System.Windows.Forms.ComboBox UDRCbo;
        private System.Windows.Forms.Label UDRLabel;
        private System.Windows.Forms.ComboBox filterCbo;
        private System.Windows.Forms.Label filterLabel;
        private System.Windows.Forms.ComboBox speedCbo;
        private System.Windows.Forms.Label speedLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox SignalPathCbo;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel GainRangePanel;
        private System.Windows.Forms.Label SpeedLabelCM;
        private System.Windows.Forms.GroupBox TriggergroupBox;
        private System.Windows.Forms.RadioButton TriggerInRadioBtn;
        private System.Windows.Forms.RadioButton TriggerBtnStartRadioBtn;
        private System.Windows.Forms.RadioButton TriggerNoneRadioBtn;
        private System.Windows.Forms.CheckBox DualADCCollect;
        private System.Windows.Forms.PictureBox dualADCHint;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.ComboBox PixelAggregationSizeComboBox;
        private System.Windows.Forms.Label PixelAggregateLabel;
        private System.Windows.Forms.TextBox DatasetFileTextBox;
        private System.Windows.Forms.Label DataSetFileLabel;
        private System.Windows.Forms.RadioButton MultiImageRadioButton;
        private System.Windows.Forms.RadioButton SingleImageRadioButton;
        private System.Windows.Forms.Button DatasetBrowseButton;
        private System.Windows.Forms.OpenFileDialog SelectDatasetFileDialog;
        private System.Windows.Forms.Panel ScanFilePanel;
        private HeaderTextControl ScanFileHeader;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown YfilesUpDown;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown XfilesUpDown;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown YtilesUpDown;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown XtilesUpDown;
        private System.Windows.Forms.Label label5;
    }
}
