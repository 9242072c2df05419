/*
 * Shows a modal confirmation with a "do not show again" check box and remembers, per caption,
 * whether it should be skipped. The skipped captions live in the user setting ShowAgain as
 * upper-cased names, each preceded by ';'. ShowCheckBoxDialog reads that list through ShowAgain
 * and either shows the form or returns OK at once. Pressing OK writes the check box state back
 * through WriteShowAgain.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Peltetec.FTIR.MethodBrowserControl
{
    public class MessageBoxWithCheckBox : Form
    {
        /// <summary>
        /// Separates captions in the ShowAgain setting, e.g. ";DISCARD;OTHER".
        /// </summary>
        const char WORD_DELIMITER = ';';
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label DialogTextLabel;
        private Button OKButton;
        private Button cancelBtn;
        private CheckBox doNotShowCheckBox;

        public static DialogResult ShowCheckBoxDialog(string caption, string DialogText)
        {
            // Upgrade carries user settings over from a previous application version before they
            // are read, while this version has none stored yet.
            var settings = Peltetec.FTIR.MethodBrowser.Properties.Settings.Default;
            // Reading the setting loads its stored value, which PropertyValues then reports.
            _ = settings.ShowAgain;
            if (settings.PropertyValues["ShowAgain"].UsingDefaultValue)
            {
                settings.Upgrade();
            }

            // A hidden caption skips the form entirely and reports OK, as if the user had
            // confirmed.
            if (ShowAgain(caption))
            {
                MessageBoxWithCheckBox mcb = new MessageBoxWithCheckBox(caption, DialogText);
                // The designer gives OKButton DialogResult.OK and cancelBtn DialogResult.Cancel,
                // so this returns whichever button closed the form.
                return mcb.ShowDialog();
            }
            return DialogResult.OK;
        }

        public MessageBoxWithCheckBox(string caption, string DialogText)
        {
            InitializeComponent();
            // OKButton_Click later reads this caption back from Text to key the setting.
            Text = caption;
            DialogTextLabel.Text = DialogText;
        }

        /// <summary>
        /// Cancel writes nothing, so the check box is ignored unless OK is pressed.
        /// </summary>
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void OKButton_Click(object sender, System.EventArgs e)
        {
            WriteShowAgain(this.Text, !this.doNotShowCheckBox.Checked);
            this.Close();
        }

        /// <summary>
        /// Split gives an empty first entry for ";DISCARD", so only the later words can match an
        /// upper-cased caption. An empty caption matches that empty entry and counts as hidden.
        /// </summary>
        private static bool ShowAgain(string caption)
        {
            bool show;

            string str = Peltetec.FTIR.MethodBrowser.Properties.Settings.Default.ShowAgain;

            string[] words = str.Split(WORD_DELIMITER);

            foreach (string hideCaption in words)
            {
                if (hideCaption == caption.ToUpper())
                {
                    show = false;
                    return (show);
                }
            }

            return true;
        }

        public static void WriteShowAgain()
        {
            // Restores every property of the settings class to its default, clearing all hidden
            // captions and the stored ExpandedNodes too.
            Peltetec.FTIR.MethodBrowser.Properties.Settings.Default.Reset();
        }
        public static void WriteShowAgain(string caption, bool value)
        {
            // Caption "Discard" becomes ";DISCARD". Removing it first keeps the entry from being
            // appended twice, and value true leaves it removed.
            string str = WORD_DELIMITER + caption;
            str = str.ToUpper();
            // remove it if it's in the string
            Peltetec.FTIR.MethodBrowser.Properties.Settings.Default.ShowAgain = Peltetec.FTIR.MethodBrowser.Properties.Settings.Default.ShowAgain.Replace(str, "");
            if (value == false)
            {
                Peltetec.FTIR.MethodBrowser.Properties.Settings.Default.ShowAgain += str;
            }
            Peltetec.FTIR.MethodBrowser.Properties.Settings.Default.Save();
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Texts, sizes and positions come from the form's resources; the form stays on top and out
        /// of the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxWithCheckBox));
            this.DialogTextLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.doNotShowCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // DialogTextLabel
            // 
            resources.ApplyResources(this.DialogTextLabel, "DialogTextLabel");
            this.DialogTextLabel.Name = "DialogTextLabel";
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // doNotShowCheckBox
            // 
            resources.ApplyResources(this.doNotShowCheckBox, "doNotShowCheckBox");
            this.doNotShowCheckBox.Name = "doNotShowCheckBox";
            this.doNotShowCheckBox.UseVisualStyleBackColor = true;
            // 
            // MessageBoxWithCheckBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doNotShowCheckBox);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.DialogTextLabel);
            this.Name = "MessageBoxWithCheckBox";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();


        }
    }
}
