namespace Peltetec.FTIR.MethodEditorUI
{
    partial class SetupPageBg
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupPageBg));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnAdvanced = new System.Windows.Forms.Button();
            this.bgPropertiesTextBox = new System.Windows.Forms.TextBox();
            this.groupAdvanced = new System.Windows.Forms.GroupBox();
            this.newBackgroundGroupBox = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.UseCurrentButton = new System.Windows.Forms.Button();
            this.existingBackgroundGroupBox = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelect = new System.Windows.Forms.Button();
            this.collectBackgoundAfterScanCheckBox = new System.Windows.Forms.CheckBox();
            this.label45 = new System.Windows.Forms.Label();
            this.labelBkgFileName = new System.Windows.Forms.Label();
            this.bgPropertiesLabel = new System.Windows.Forms.GroupBox();
            this.bgScanSettingsHeaderText = new Peltetec.FTIR.MethodEditorUI.HeaderTextControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.groupAdvanced.SuspendLayout();
            this.newBackgroundGroupBox.SuspendLayout();
            this.existingBackgroundGroupBox.SuspendLayout();
            this.bgPropertiesLabel.SuspendLayout();
            this.SuspendLayout();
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
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox5, resources.GetString("pictureBox5.ToolTip"));
            this.pictureBox5.Click += new System.EventHandler(this.ShowPictureBox);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            this.pictureBox1.Click += new System.EventHandler(this.ShowPictureBox);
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
            this.pictureBox2.Click += new System.EventHandler(this.ShowPictureBox);
            // 
            // btnAdvanced
            // 
            resources.ApplyResources(this.btnAdvanced, "btnAdvanced");
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.UseVisualStyleBackColor = true;
            this.btnAdvanced.Click += new System.EventHandler(this.BtnAdvancedClick);
            // 
            // bgPropertiesTextBox
            // 
            this.bgPropertiesTextBox.BackColor = System.Drawing.Color.GhostWhite;
            resources.ApplyResources(this.bgPropertiesTextBox, "bgPropertiesTextBox");
            this.bgPropertiesTextBox.Name = "bgPropertiesTextBox";
            this.bgPropertiesTextBox.ReadOnly = true;
            this.bgPropertiesTextBox.TabStop = false;
            // 
            // groupAdvanced
            // 
            this.groupAdvanced.Controls.Add(this.newBackgroundGroupBox);
            this.groupAdvanced.Controls.Add(this.existingBackgroundGroupBox);
            this.groupAdvanced.Controls.Add(this.pictureBox2);
            this.groupAdvanced.Controls.Add(this.collectBackgoundAfterScanCheckBox);
            resources.ApplyResources(this.groupAdvanced, "groupAdvanced");
            this.groupAdvanced.Name = "groupAdvanced";
            this.groupAdvanced.TabStop = false;
            // 
            // newBackgroundGroupBox
            // 
            this.newBackgroundGroupBox.Controls.Add(this.label3);
            this.newBackgroundGroupBox.Controls.Add(this.label1);
            this.newBackgroundGroupBox.Controls.Add(this.pictureBox3);
            this.newBackgroundGroupBox.Controls.Add(this.btnSaveAs);
            this.newBackgroundGroupBox.Controls.Add(this.UseCurrentButton);
            this.newBackgroundGroupBox.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.newBackgroundGroupBox, "newBackgroundGroupBox");
            this.newBackgroundGroupBox.Name = "newBackgroundGroupBox";
            this.newBackgroundGroupBox.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnSaveAs
            // 
            resources.ApplyResources(this.btnSaveAs, "btnSaveAs");
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.BtnSaveAsClick);
            // 
            // UseCurrentButton
            // 
            resources.ApplyResources(this.UseCurrentButton, "UseCurrentButton");
            this.UseCurrentButton.Name = "UseCurrentButton";
            this.UseCurrentButton.UseVisualStyleBackColor = true;
            this.UseCurrentButton.Click += new System.EventHandler(this.UseCurrentButtonClick);
            // 
            // existingBackgroundGroupBox
            // 
            this.existingBackgroundGroupBox.Controls.Add(this.label2);
            this.existingBackgroundGroupBox.Controls.Add(this.btnSelect);
            this.existingBackgroundGroupBox.Controls.Add(this.pictureBox5);
            resources.ApplyResources(this.existingBackgroundGroupBox, "existingBackgroundGroupBox");
            this.existingBackgroundGroupBox.Name = "existingBackgroundGroupBox";
            this.existingBackgroundGroupBox.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.BtnSelectClick);
            // 
            // collectBackgoundAfterScanCheckBox
            // 
            resources.ApplyResources(this.collectBackgoundAfterScanCheckBox, "collectBackgoundAfterScanCheckBox");
            this.collectBackgoundAfterScanCheckBox.Name = "collectBackgoundAfterScanCheckBox";
            this.collectBackgoundAfterScanCheckBox.UseVisualStyleBackColor = true;
            this.collectBackgoundAfterScanCheckBox.CheckedChanged += new System.EventHandler(this.CollectBackgoundAfterCheckedChanged);
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // labelBkgFileName
            // 
            resources.ApplyResources(this.labelBkgFileName, "labelBkgFileName");
            this.labelBkgFileName.Name = "labelBkgFileName";
            // 
            // bgPropertiesLabel
            // 
            this.bgPropertiesLabel.Controls.Add(this.bgPropertiesTextBox);
            resources.ApplyResources(this.bgPropertiesLabel, "bgPropertiesLabel");
            this.bgPropertiesLabel.Name = "bgPropertiesLabel";
            this.bgPropertiesLabel.TabStop = false;
            // 
            // bgScanSettingsHeaderText
            // 
            this.bgScanSettingsHeaderText.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.bgScanSettingsHeaderText, "bgScanSettingsHeaderText");
            this.bgScanSettingsHeaderText.headerText = "";
            this.bgScanSettingsHeaderText.Name = "bgScanSettingsHeaderText";
            this.bgScanSettingsHeaderText.ShowUnderline = true;
            this.bgScanSettingsHeaderText.TabStop = false;
            // 
            // SetupPageBg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.bgPropertiesLabel);
            this.Controls.Add(this.labelBkgFileName);
            this.Controls.Add(this.label45);
            this.Controls.Add(this.groupAdvanced);
            this.Controls.Add(this.btnAdvanced);
            this.Controls.Add(this.bgScanSettingsHeaderText);
            this.Name = "SetupPageBg";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupAdvanced.ResumeLayout(false);
            this.groupAdvanced.PerformLayout();
            this.newBackgroundGroupBox.ResumeLayout(false);
            this.newBackgroundGroupBox.PerformLayout();
            this.existingBackgroundGroupBox.ResumeLayout(false);
            this.existingBackgroundGroupBox.PerformLayout();
            this.bgPropertiesLabel.ResumeLayout(false);
            this.bgPropertiesLabel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public HeaderTextControl bgScanSettingsHeaderText;
        private System.Windows.Forms.TextBox bgPropertiesTextBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnAdvanced;
        private System.Windows.Forms.GroupBox groupAdvanced;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label labelBkgFileName;

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Button UseCurrentButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.CheckBox collectBackgoundAfterScanCheckBox;
        private System.Windows.Forms.GroupBox existingBackgroundGroupBox;
        private System.Windows.Forms.GroupBox newBackgroundGroupBox;
        private System.Windows.Forms.GroupBox bgPropertiesLabel;
    }
}
