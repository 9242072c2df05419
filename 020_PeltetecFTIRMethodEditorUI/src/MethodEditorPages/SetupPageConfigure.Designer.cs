namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    partial class SetupPageConfigure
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupPageConfigure));
            this._header = new HeaderTextControl();
            this._instrumentGroup = new System.Windows.Forms.GroupBox();
            this._irSourceLabel = new System.Windows.Forms.Label();
            this._irSource = new System.Windows.Forms.ComboBox();
            this._sourcePowerLabel = new System.Windows.Forms.Label();
            this._highSourcePower = new System.Windows.Forms.CheckBox();
            this._detectorLabel = new System.Windows.Forms.Label();
            this._detector = new System.Windows.Forms.ComboBox();
            this._beamSplitterLabel = new System.Windows.Forms.Label();
            this._beamSplitter = new System.Windows.Forms.ComboBox();
            this._beamPathLabel = new System.Windows.Forms.Label();
            this._beamPath = new System.Windows.Forms.ComboBox();
            this._polystyreneLabel = new System.Windows.Forms.Label();
            this._polystyrene = new System.Windows.Forms.CheckBox();
            this._apertureGroup = new System.Windows.Forms.GroupBox();
            this._usingSourceAperture = new System.Windows.Forms.CheckBox();
            this._sourceApertureLabel = new System.Windows.Forms.Label();
            this._sourceAperture = new System.Windows.Forms.ComboBox();
            this._ramanApertureLabel = new System.Windows.Forms.Label();
            this._ramanAperture = new System.Windows.Forms.ComboBox();
            this._attenuatorLabel = new System.Windows.Forms.Label();
            this._attenuator = new System.Windows.Forms.ComboBox();
            this._matchAperture = new System.Windows.Forms.CheckBox();
            this._microscopeGroup = new System.Windows.Forms.GroupBox();
            this._opticsModeLabel = new System.Windows.Forms.Label();
            this._opticsMode = new System.Windows.Forms.ComboBox();
            this._microscopeDetectorLabel = new System.Windows.Forms.Label();
            this._microscopeDetector = new System.Windows.Forms.ComboBox();
            this._sidePortLabel = new System.Windows.Forms.Label();
            this._sidePort = new System.Windows.Forms.TextBox();
            this._passThrough = new System.Windows.Forms.CheckBox();
            this._autoCapture = new System.Windows.Forms.CheckBox();
            this._instrumentGroup.SuspendLayout();
            this._apertureGroup.SuspendLayout();
            this._microscopeGroup.SuspendLayout();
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
            // _instrumentGroup
            // 
            this._instrumentGroup.Controls.Add(this._irSourceLabel);
            this._instrumentGroup.Controls.Add(this._irSource);
            this._instrumentGroup.Controls.Add(this._sourcePowerLabel);
            this._instrumentGroup.Controls.Add(this._highSourcePower);
            this._instrumentGroup.Controls.Add(this._detectorLabel);
            this._instrumentGroup.Controls.Add(this._detector);
            this._instrumentGroup.Controls.Add(this._beamSplitterLabel);
            this._instrumentGroup.Controls.Add(this._beamSplitter);
            this._instrumentGroup.Controls.Add(this._beamPathLabel);
            this._instrumentGroup.Controls.Add(this._beamPath);
            this._instrumentGroup.Controls.Add(this._polystyreneLabel);
            this._instrumentGroup.Controls.Add(this._polystyrene);
            resources.ApplyResources(this._instrumentGroup, "_instrumentGroup");
            this._instrumentGroup.Name = "_instrumentGroup";
            this._instrumentGroup.TabStop = false;
            // 
            // _irSourceLabel
            // 
            resources.ApplyResources(this._irSourceLabel, "_irSourceLabel");
            this._irSourceLabel.Name = "_irSourceLabel";
            // 
            // _irSource
            // 
            this._irSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._irSource.FormattingEnabled = true;
            resources.ApplyResources(this._irSource, "_irSource");
            this._irSource.Name = "_irSource";
            // 
            // _sourcePowerLabel
            // 
            resources.ApplyResources(this._sourcePowerLabel, "_sourcePowerLabel");
            this._sourcePowerLabel.Name = "_sourcePowerLabel";
            // 
            // _highSourcePower
            // 
            resources.ApplyResources(this._highSourcePower, "_highSourcePower");
            this._highSourcePower.Name = "_highSourcePower";
            this._highSourcePower.UseVisualStyleBackColor = true;
            // 
            // _detectorLabel
            // 
            resources.ApplyResources(this._detectorLabel, "_detectorLabel");
            this._detectorLabel.Name = "_detectorLabel";
            // 
            // _detector
            // 
            this._detector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._detector.FormattingEnabled = true;
            resources.ApplyResources(this._detector, "_detector");
            this._detector.Name = "_detector";
            // 
            // _beamSplitterLabel
            // 
            resources.ApplyResources(this._beamSplitterLabel, "_beamSplitterLabel");
            this._beamSplitterLabel.Name = "_beamSplitterLabel";
            // 
            // _beamSplitter
            // 
            this._beamSplitter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._beamSplitter.FormattingEnabled = true;
            resources.ApplyResources(this._beamSplitter, "_beamSplitter");
            this._beamSplitter.Name = "_beamSplitter";
            // 
            // _beamPathLabel
            // 
            resources.ApplyResources(this._beamPathLabel, "_beamPathLabel");
            this._beamPathLabel.Name = "_beamPathLabel";
            // 
            // _beamPath
            // 
            this._beamPath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._beamPath.FormattingEnabled = true;
            resources.ApplyResources(this._beamPath, "_beamPath");
            this._beamPath.Name = "_beamPath";
            // 
            // _polystyreneLabel
            // 
            resources.ApplyResources(this._polystyreneLabel, "_polystyreneLabel");
            this._polystyreneLabel.Name = "_polystyreneLabel";
            // 
            // _polystyrene
            // 
            resources.ApplyResources(this._polystyrene, "_polystyrene");
            this._polystyrene.Name = "_polystyrene";
            this._polystyrene.UseVisualStyleBackColor = true;
            // 
            // _apertureGroup
            // 
            this._apertureGroup.Controls.Add(this._usingSourceAperture);
            this._apertureGroup.Controls.Add(this._sourceApertureLabel);
            this._apertureGroup.Controls.Add(this._sourceAperture);
            this._apertureGroup.Controls.Add(this._ramanApertureLabel);
            this._apertureGroup.Controls.Add(this._ramanAperture);
            this._apertureGroup.Controls.Add(this._attenuatorLabel);
            this._apertureGroup.Controls.Add(this._attenuator);
            this._apertureGroup.Controls.Add(this._matchAperture);
            resources.ApplyResources(this._apertureGroup, "_apertureGroup");
            this._apertureGroup.Name = "_apertureGroup";
            this._apertureGroup.TabStop = false;
            // 
            // _usingSourceAperture
            // 
            resources.ApplyResources(this._usingSourceAperture, "_usingSourceAperture");
            this._usingSourceAperture.Name = "_usingSourceAperture";
            this._usingSourceAperture.UseVisualStyleBackColor = true;
            // 
            // _sourceApertureLabel
            // 
            resources.ApplyResources(this._sourceApertureLabel, "_sourceApertureLabel");
            this._sourceApertureLabel.Name = "_sourceApertureLabel";
            // 
            // _sourceAperture
            // 
            this._sourceAperture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._sourceAperture.FormattingEnabled = true;
            resources.ApplyResources(this._sourceAperture, "_sourceAperture");
            this._sourceAperture.Name = "_sourceAperture";
            // 
            // _ramanApertureLabel
            // 
            resources.ApplyResources(this._ramanApertureLabel, "_ramanApertureLabel");
            this._ramanApertureLabel.Name = "_ramanApertureLabel";
            // 
            // _ramanAperture
            // 
            this._ramanAperture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ramanAperture.FormattingEnabled = true;
            resources.ApplyResources(this._ramanAperture, "_ramanAperture");
            this._ramanAperture.Name = "_ramanAperture";
            // 
            // _attenuatorLabel
            // 
            resources.ApplyResources(this._attenuatorLabel, "_attenuatorLabel");
            this._attenuatorLabel.Name = "_attenuatorLabel";
            // 
            // _attenuator
            // 
            this._attenuator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._attenuator.FormattingEnabled = true;
            resources.ApplyResources(this._attenuator, "_attenuator");
            this._attenuator.Name = "_attenuator";
            // 
            // _matchAperture
            // 
            resources.ApplyResources(this._matchAperture, "_matchAperture");
            this._matchAperture.Name = "_matchAperture";
            this._matchAperture.UseVisualStyleBackColor = true;
            // 
            // _microscopeGroup
            // 
            this._microscopeGroup.Controls.Add(this._opticsModeLabel);
            this._microscopeGroup.Controls.Add(this._opticsMode);
            this._microscopeGroup.Controls.Add(this._microscopeDetectorLabel);
            this._microscopeGroup.Controls.Add(this._microscopeDetector);
            this._microscopeGroup.Controls.Add(this._sidePortLabel);
            this._microscopeGroup.Controls.Add(this._sidePort);
            this._microscopeGroup.Controls.Add(this._passThrough);
            this._microscopeGroup.Controls.Add(this._autoCapture);
            resources.ApplyResources(this._microscopeGroup, "_microscopeGroup");
            this._microscopeGroup.Name = "_microscopeGroup";
            this._microscopeGroup.TabStop = false;
            // 
            // _opticsModeLabel
            // 
            resources.ApplyResources(this._opticsModeLabel, "_opticsModeLabel");
            this._opticsModeLabel.Name = "_opticsModeLabel";
            // 
            // _opticsMode
            // 
            this._opticsMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._opticsMode.FormattingEnabled = true;
            this._opticsMode.Items.AddRange(new object[] {
            resources.GetString("_opticsMode.Items"),
            resources.GetString("_opticsMode.Items1")});
            resources.ApplyResources(this._opticsMode, "_opticsMode");
            this._opticsMode.Name = "_opticsMode";
            // 
            // _microscopeDetectorLabel
            // 
            resources.ApplyResources(this._microscopeDetectorLabel, "_microscopeDetectorLabel");
            this._microscopeDetectorLabel.Name = "_microscopeDetectorLabel";
            // 
            // _microscopeDetector
            // 
            this._microscopeDetector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._microscopeDetector.FormattingEnabled = true;
            this._microscopeDetector.Items.AddRange(new object[] {
            resources.GetString("_microscopeDetector.Items"),
            resources.GetString("_microscopeDetector.Items1")});
            resources.ApplyResources(this._microscopeDetector, "_microscopeDetector");
            this._microscopeDetector.Name = "_microscopeDetector";
            // 
            // _sidePortLabel
            // 
            resources.ApplyResources(this._sidePortLabel, "_sidePortLabel");
            this._sidePortLabel.Name = "_sidePortLabel";
            // 
            // _sidePort
            // 
            resources.ApplyResources(this._sidePort, "_sidePort");
            this._sidePort.Name = "_sidePort";
            // 
            // _passThrough
            // 
            resources.ApplyResources(this._passThrough, "_passThrough");
            this._passThrough.Name = "_passThrough";
            this._passThrough.UseVisualStyleBackColor = true;
            // 
            // _autoCapture
            // 
            resources.ApplyResources(this._autoCapture, "_autoCapture");
            this._autoCapture.Name = "_autoCapture";
            this._autoCapture.UseVisualStyleBackColor = true;
            // 
            // SetupPageConfigure
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._header);
            this.Controls.Add(this._instrumentGroup);
            this.Controls.Add(this._apertureGroup);
            this.Controls.Add(this._microscopeGroup);
            this.Name = "SetupPageConfigure";
            this._instrumentGroup.ResumeLayout(false);
            this._instrumentGroup.PerformLayout();
            this._apertureGroup.ResumeLayout(false);
            this._apertureGroup.PerformLayout();
            this._microscopeGroup.ResumeLayout(false);
            this._microscopeGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private HeaderTextControl _header;
        private System.Windows.Forms.GroupBox _instrumentGroup;
        private System.Windows.Forms.Label _irSourceLabel;
        private System.Windows.Forms.ComboBox _irSource;
        private System.Windows.Forms.Label _sourcePowerLabel;
        private System.Windows.Forms.CheckBox _highSourcePower;
        private System.Windows.Forms.Label _detectorLabel;
        private System.Windows.Forms.ComboBox _detector;
        private System.Windows.Forms.Label _beamSplitterLabel;
        private System.Windows.Forms.ComboBox _beamSplitter;
        private System.Windows.Forms.Label _beamPathLabel;
        private System.Windows.Forms.ComboBox _beamPath;
        private System.Windows.Forms.Label _polystyreneLabel;
        private System.Windows.Forms.CheckBox _polystyrene;
        private System.Windows.Forms.GroupBox _apertureGroup;
        private System.Windows.Forms.CheckBox _usingSourceAperture;
        private System.Windows.Forms.Label _sourceApertureLabel;
        private System.Windows.Forms.ComboBox _sourceAperture;
        private System.Windows.Forms.Label _ramanApertureLabel;
        private System.Windows.Forms.ComboBox _ramanAperture;
        private System.Windows.Forms.Label _attenuatorLabel;
        private System.Windows.Forms.ComboBox _attenuator;
        private System.Windows.Forms.CheckBox _matchAperture;
        private System.Windows.Forms.GroupBox _microscopeGroup;
        private System.Windows.Forms.Label _opticsModeLabel;
        private System.Windows.Forms.ComboBox _opticsMode;
        private System.Windows.Forms.Label _microscopeDetectorLabel;
        private System.Windows.Forms.ComboBox _microscopeDetector;
        private System.Windows.Forms.Label _sidePortLabel;
        private System.Windows.Forms.TextBox _sidePort;
        private System.Windows.Forms.CheckBox _passThrough;
        private System.Windows.Forms.CheckBox _autoCapture;
    }
}
