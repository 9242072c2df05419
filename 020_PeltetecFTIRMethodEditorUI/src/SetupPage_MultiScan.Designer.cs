namespace Peltetec.FTIR.MethodEditorUI
{
    partial class SetupPage_MultiScan
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupPage_MultiScan));
            this.MultiScanGbx = new System.Windows.Forms.GroupBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.TimeResolutionUnit = new System.Windows.Forms.ComboBox();
            this.InitialDelayUnitsCbo = new System.Windows.Forms.ComboBox();
            this.timeResolution = new System.Windows.Forms.NumericUpDown();
            this.InitialDelaySpin = new System.Windows.Forms.NumericUpDown();
            this.timeResolutionLabel = new System.Windows.Forms.Label();
            this.initialDelayLabel = new System.Windows.Forms.Label();
            this.numberOfSpectraLabel = new System.Windows.Forms.Label();
            this.noOfSpectraToCollect = new System.Windows.Forms.NumericUpDown();
            this.MultiScanCbx = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.userControlHeaderText1 = new HeaderTextControl();
            this.MultiScanGbx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeResolution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InitialDelaySpin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noOfSpectraToCollect)).BeginInit();
            this.SuspendLayout();
            // 
            // MultiScanGbx
            // 
            this.MultiScanGbx.BackColor = System.Drawing.Color.Transparent;
            this.MultiScanGbx.Controls.Add(this.pictureBox3);
            this.MultiScanGbx.Controls.Add(this.pictureBox2);
            this.MultiScanGbx.Controls.Add(this.pictureBox1);
            this.MultiScanGbx.Controls.Add(this.TimeResolutionUnit);
            this.MultiScanGbx.Controls.Add(this.InitialDelayUnitsCbo);
            this.MultiScanGbx.Controls.Add(this.timeResolution);
            this.MultiScanGbx.Controls.Add(this.InitialDelaySpin);
            this.MultiScanGbx.Controls.Add(this.timeResolutionLabel);
            this.MultiScanGbx.Controls.Add(this.initialDelayLabel);
            this.MultiScanGbx.Controls.Add(this.numberOfSpectraLabel);
            this.MultiScanGbx.Controls.Add(this.noOfSpectraToCollect);
            this.MultiScanGbx.Controls.Add(this.MultiScanCbx);
            resources.ApplyResources(this.MultiScanGbx, "MultiScanGbx");
            this.MultiScanGbx.Name = "MultiScanGbx";
            this.MultiScanGbx.TabStop = false;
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
            this.pictureBox3.Click += new System.EventHandler(this.ShowPictureBox);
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
            this.pictureBox2.Click += new System.EventHandler(this.ShowPictureBox);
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
            this.pictureBox1.Click += new System.EventHandler(this.ShowPictureBox);
            // 
            // TimeResolutionUnit
            // 
            this.TimeResolutionUnit.DisplayMember = "0";
            this.TimeResolutionUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.TimeResolutionUnit, "TimeResolutionUnit");
            this.TimeResolutionUnit.FormattingEnabled = true;
            this.TimeResolutionUnit.Items.AddRange(new object[] {
            resources.GetString("TimeResolutionUnit.Items"),
            resources.GetString("TimeResolutionUnit.Items1")});
            this.TimeResolutionUnit.Name = "TimeResolutionUnit";
            // 
            // InitialDelayUnitsCbo
            // 
            this.InitialDelayUnitsCbo.DisplayMember = "0";
            this.InitialDelayUnitsCbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.InitialDelayUnitsCbo, "InitialDelayUnitsCbo");
            this.InitialDelayUnitsCbo.FormattingEnabled = true;
            this.InitialDelayUnitsCbo.Items.AddRange(new object[] {
            resources.GetString("InitialDelayUnitsCbo.Items"),
            resources.GetString("InitialDelayUnitsCbo.Items1")});
            this.InitialDelayUnitsCbo.Name = "InitialDelayUnitsCbo";
            this.InitialDelayUnitsCbo.SelectedIndexChanged += new System.EventHandler(this.OnDelayBeforeStartChanged);
            // 
            // timeResolution
            // 
            this.timeResolution.DecimalPlaces = 2;
            resources.ApplyResources(this.timeResolution, "timeResolution");
            this.timeResolution.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.timeResolution.Name = "timeResolution";
            this.timeResolution.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // InitialDelaySpin
            // 
            this.InitialDelaySpin.DecimalPlaces = 2;
            resources.ApplyResources(this.InitialDelaySpin, "InitialDelaySpin");
            this.InitialDelaySpin.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.InitialDelaySpin.Name = "InitialDelaySpin";
            this.InitialDelaySpin.ValueChanged += new System.EventHandler(this.OnDelayBeforeStartChanged);
            // 
            // timeResolutionLabel
            // 
            resources.ApplyResources(this.timeResolutionLabel, "timeResolutionLabel");
            this.timeResolutionLabel.Name = "timeResolutionLabel";
            // 
            // initialDelayLabel
            // 
            resources.ApplyResources(this.initialDelayLabel, "initialDelayLabel");
            this.initialDelayLabel.Name = "initialDelayLabel";
            // 
            // numberOfSpectraLabel
            // 
            this.numberOfSpectraLabel.AutoEllipsis = true;
            resources.ApplyResources(this.numberOfSpectraLabel, "numberOfSpectraLabel");
            this.numberOfSpectraLabel.Name = "numberOfSpectraLabel";
            // 
            // noOfSpectraToCollect
            // 
            resources.ApplyResources(this.noOfSpectraToCollect, "noOfSpectraToCollect");
            this.noOfSpectraToCollect.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.noOfSpectraToCollect.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.noOfSpectraToCollect.Name = "noOfSpectraToCollect";
            this.noOfSpectraToCollect.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // MultiScanCbx
            // 
            resources.ApplyResources(this.MultiScanCbx, "MultiScanCbx");
            this.MultiScanCbx.Name = "MultiScanCbx";
            this.MultiScanCbx.UseVisualStyleBackColor = true;
            this.MultiScanCbx.CheckedChanged += new System.EventHandler(this.MultiScanCbxCheckedChanged);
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
            // userControlHeaderText1
            // 
            this.userControlHeaderText1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.userControlHeaderText1, "userControlHeaderText1");
            this.userControlHeaderText1.headerText = "";
            this.userControlHeaderText1.Name = "userControlHeaderText1";
            this.userControlHeaderText1.ShowUnderline = true;
            this.userControlHeaderText1.TabStop = false;
            // 
            // SetupPage_MultiScan
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MultiScanGbx);
            this.Controls.Add(this.userControlHeaderText1);
            this.Name = "SetupPage_MultiScan";
            this.Load += new System.EventHandler(this.SetupPageMultiScanLoad);
            this.MultiScanGbx.ResumeLayout(false);
            this.MultiScanGbx.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeResolution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InitialDelaySpin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noOfSpectraToCollect)).EndInit();
            this.ResumeLayout(false);
        }

        private HeaderTextControl userControlHeaderText1;
        private System.Windows.Forms.GroupBox MultiScanGbx;
        private System.Windows.Forms.ComboBox TimeResolutionUnit;
        private System.Windows.Forms.ComboBox InitialDelayUnitsCbo;
        private System.Windows.Forms.NumericUpDown timeResolution;
        private System.Windows.Forms.NumericUpDown InitialDelaySpin;
        private System.Windows.Forms.Label timeResolutionLabel;
        private System.Windows.Forms.Label initialDelayLabel;
        private System.Windows.Forms.NumericUpDown noOfSpectraToCollect;
        private System.Windows.Forms.CheckBox MultiScanCbx;
        private System.Windows.Forms.Label numberOfSpectraLabel;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
