namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    partial class SetupPage_Notes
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupPage_Notes));
            this._header = new HeaderTextControl();
            this._methodLabel = new System.Windows.Forms.Label();
            this._methodNotes = new System.Windows.Forms.TextBox();
            this._sampleLabel = new System.Windows.Forms.Label();
            this._sampleNotes = new System.Windows.Forms.TextBox();
            this._backgroundLabel = new System.Windows.Forms.Label();
            this._backgroundNotes = new System.Windows.Forms.TextBox();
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
            // _methodLabel
            // 
            resources.ApplyResources(this._methodLabel, "_methodLabel");
            this._methodLabel.Name = "_methodLabel";
            // 
            // _methodNotes
            // 
            this._methodNotes.AcceptsReturn = true;
            resources.ApplyResources(this._methodNotes, "_methodNotes");
            this._methodNotes.Name = "_methodNotes";
            // 
            // _sampleLabel
            // 
            resources.ApplyResources(this._sampleLabel, "_sampleLabel");
            this._sampleLabel.Name = "_sampleLabel";
            // 
            // _sampleNotes
            // 
            this._sampleNotes.AcceptsReturn = true;
            resources.ApplyResources(this._sampleNotes, "_sampleNotes");
            this._sampleNotes.Name = "_sampleNotes";
            // 
            // _backgroundLabel
            // 
            resources.ApplyResources(this._backgroundLabel, "_backgroundLabel");
            this._backgroundLabel.Name = "_backgroundLabel";
            // 
            // _backgroundNotes
            // 
            this._backgroundNotes.AcceptsReturn = true;
            resources.ApplyResources(this._backgroundNotes, "_backgroundNotes");
            this._backgroundNotes.Name = "_backgroundNotes";
            // 
            // SetupPage_Notes
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._header);
            this.Controls.Add(this._methodLabel);
            this.Controls.Add(this._methodNotes);
            this.Controls.Add(this._sampleLabel);
            this.Controls.Add(this._sampleNotes);
            this.Controls.Add(this._backgroundLabel);
            this.Controls.Add(this._backgroundNotes);
            this.Name = "SetupPage_Notes";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private HeaderTextControl _header;
        private System.Windows.Forms.Label _methodLabel;
        private System.Windows.Forms.TextBox _methodNotes;
        private System.Windows.Forms.Label _sampleLabel;
        private System.Windows.Forms.TextBox _sampleNotes;
        private System.Windows.Forms.Label _backgroundLabel;
        private System.Windows.Forms.TextBox _backgroundNotes;
    }
}
