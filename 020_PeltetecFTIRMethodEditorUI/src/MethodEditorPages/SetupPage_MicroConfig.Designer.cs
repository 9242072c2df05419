namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    partial class SetupPage_MicroConfig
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupPage_MicroConfig));
            this._header = new HeaderTextControl();
            this._opticsGroup = new System.Windows.Forms.GroupBox();
            this._visibleObjectiveLabel = new System.Windows.Forms.Label();
            this._visibleObjective = new System.Windows.Forms.ComboBox();
            this._irObjectiveLabel = new System.Windows.Forms.Label();
            this._irObjective = new System.Windows.Forms.ComboBox();
            this._modeLabel = new System.Windows.Forms.Label();
            this._mode = new System.Windows.Forms.ComboBox();
            this._hiMagnificationLabel = new System.Windows.Forms.Label();
            this._hiMagnification = new System.Windows.Forms.ComboBox();
            this._fpaLabel = new System.Windows.Forms.Label();
            this._fpaSize = new System.Windows.Forms.Label();
            this._visFieldOfView = new System.Windows.Forms.Label();
            this._irFieldOfView = new System.Windows.Forms.Label();
            this._irPixelSize = new System.Windows.Forms.Label();
            this._calibrationGroup = new System.Windows.Forms.GroupBox();
            this._calibrationStatus = new System.Windows.Forms.Label();
            this._calibrate = new System.Windows.Forms.Button();
            this._manualCalibrate = new System.Windows.Forms.Button();
            this._opticsGroup.SuspendLayout();
            this._calibrationGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._header, "_header");
            this._header.headerText = "";
            this._header.Name = "_header";
            this._header.ShowUnderline = true;
            this._header.TabStop = false;
            // 
            // _opticsGroup
            // 
            this._opticsGroup.Controls.Add(this._visibleObjectiveLabel);
            this._opticsGroup.Controls.Add(this._visibleObjective);
            this._opticsGroup.Controls.Add(this._irObjectiveLabel);
            this._opticsGroup.Controls.Add(this._irObjective);
            this._opticsGroup.Controls.Add(this._modeLabel);
            this._opticsGroup.Controls.Add(this._mode);
            this._opticsGroup.Controls.Add(this._hiMagnificationLabel);
            this._opticsGroup.Controls.Add(this._hiMagnification);
            this._opticsGroup.Controls.Add(this._fpaLabel);
            this._opticsGroup.Controls.Add(this._fpaSize);
            this._opticsGroup.Controls.Add(this._visFieldOfView);
            this._opticsGroup.Controls.Add(this._irFieldOfView);
            this._opticsGroup.Controls.Add(this._irPixelSize);
            resources.ApplyResources(this._opticsGroup, "_opticsGroup");
            this._opticsGroup.Name = "_opticsGroup";
            this._opticsGroup.TabStop = false;
            // 
            // _visibleObjectiveLabel
            // 
            resources.ApplyResources(this._visibleObjectiveLabel, "_visibleObjectiveLabel");
            this._visibleObjectiveLabel.Name = "_visibleObjectiveLabel";
            // 
            // _visibleObjective
            // 
            this._visibleObjective.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._visibleObjective.FormattingEnabled = true;
            resources.ApplyResources(this._visibleObjective, "_visibleObjective");
            this._visibleObjective.Name = "_visibleObjective";
            // 
            // _irObjectiveLabel
            // 
            resources.ApplyResources(this._irObjectiveLabel, "_irObjectiveLabel");
            this._irObjectiveLabel.Name = "_irObjectiveLabel";
            // 
            // _irObjective
            // 
            this._irObjective.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._irObjective.FormattingEnabled = true;
            resources.ApplyResources(this._irObjective, "_irObjective");
            this._irObjective.Name = "_irObjective";
            // 
            // _modeLabel
            // 
            resources.ApplyResources(this._modeLabel, "_modeLabel");
            this._modeLabel.Name = "_modeLabel";
            // 
            // _mode
            // 
            this._mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._mode.FormattingEnabled = true;
            resources.ApplyResources(this._mode, "_mode");
            this._mode.Name = "_mode";
            // 
            // _hiMagnificationLabel
            // 
            resources.ApplyResources(this._hiMagnificationLabel, "_hiMagnificationLabel");
            this._hiMagnificationLabel.Name = "_hiMagnificationLabel";
            // 
            // _hiMagnification
            // 
            this._hiMagnification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._hiMagnification.FormattingEnabled = true;
            resources.ApplyResources(this._hiMagnification, "_hiMagnification");
            this._hiMagnification.Name = "_hiMagnification";
            // 
            // _fpaLabel
            // 
            resources.ApplyResources(this._fpaLabel, "_fpaLabel");
            this._fpaLabel.Name = "_fpaLabel";
            // 
            // _fpaSize
            // 
            resources.ApplyResources(this._fpaSize, "_fpaSize");
            this._fpaSize.Name = "_fpaSize";
            // 
            // _visFieldOfView
            // 
            resources.ApplyResources(this._visFieldOfView, "_visFieldOfView");
            this._visFieldOfView.Name = "_visFieldOfView";
            // 
            // _irFieldOfView
            // 
            resources.ApplyResources(this._irFieldOfView, "_irFieldOfView");
            this._irFieldOfView.Name = "_irFieldOfView";
            // 
            // _irPixelSize
            // 
            resources.ApplyResources(this._irPixelSize, "_irPixelSize");
            this._irPixelSize.Name = "_irPixelSize";
            // 
            // _calibrationGroup
            // 
            this._calibrationGroup.Controls.Add(this._calibrationStatus);
            this._calibrationGroup.Controls.Add(this._calibrate);
            this._calibrationGroup.Controls.Add(this._manualCalibrate);
            resources.ApplyResources(this._calibrationGroup, "_calibrationGroup");
            this._calibrationGroup.Name = "_calibrationGroup";
            this._calibrationGroup.TabStop = false;
            // 
            // _calibrationStatus
            // 
            resources.ApplyResources(this._calibrationStatus, "_calibrationStatus");
            this._calibrationStatus.Name = "_calibrationStatus";
            // 
            // _calibrate
            // 
            resources.ApplyResources(this._calibrate, "_calibrate");
            this._calibrate.Name = "_calibrate";
            this._calibrate.UseVisualStyleBackColor = true;
            // 
            // _manualCalibrate
            // 
            resources.ApplyResources(this._manualCalibrate, "_manualCalibrate");
            this._manualCalibrate.Name = "_manualCalibrate";
            this._manualCalibrate.UseVisualStyleBackColor = true;
            // 
            // SetupPage_MicroConfig
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._header);
            this.Controls.Add(this._opticsGroup);
            this.Controls.Add(this._calibrationGroup);
            this.Name = "SetupPage_MicroConfig";
            this._opticsGroup.ResumeLayout(false);
            this._opticsGroup.PerformLayout();
            this._calibrationGroup.ResumeLayout(false);
            this._calibrationGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private HeaderTextControl _header;
        private System.Windows.Forms.GroupBox _opticsGroup;
        private System.Windows.Forms.Label _visibleObjectiveLabel;
        private System.Windows.Forms.ComboBox _visibleObjective;
        private System.Windows.Forms.Label _irObjectiveLabel;
        private System.Windows.Forms.ComboBox _irObjective;
        private System.Windows.Forms.Label _modeLabel;
        private System.Windows.Forms.ComboBox _mode;
        private System.Windows.Forms.Label _hiMagnificationLabel;
        private System.Windows.Forms.ComboBox _hiMagnification;
        private System.Windows.Forms.Label _fpaLabel;
        private System.Windows.Forms.Label _fpaSize;
        private System.Windows.Forms.Label _visFieldOfView;
        private System.Windows.Forms.Label _irFieldOfView;
        private System.Windows.Forms.Label _irPixelSize;
        private System.Windows.Forms.GroupBox _calibrationGroup;
        private System.Windows.Forms.Label _calibrationStatus;
        private System.Windows.Forms.Button _calibrate;
        private System.Windows.Forms.Button _manualCalibrate;
    }
}
