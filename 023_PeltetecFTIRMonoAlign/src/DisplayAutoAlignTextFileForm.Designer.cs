namespace Peltetec.FTIR.MonoAlign
{
    partial class DisplayAutoAlignTextFileForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayAutoAlignTextFileForm));
            this.rtbAutoAlignText = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rtbAutoAlignText
            // 
            resources.ApplyResources(this.rtbAutoAlignText, "rtbAutoAlignText");
            this.rtbAutoAlignText.Name = "rtbAutoAlignText";
            // 
            // DisplayAutoAlignTextFileForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rtbAutoAlignText);
            this.Name = "DisplayAutoAlignTextFileForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DisplayAutoAlignTextFileForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DisplayAutoAlignTextFileForm_FormClosed);
            this.Load += new System.EventHandler(this.DisplayAutoAlignTextFileForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox rtbAutoAlignText;
    }
}
