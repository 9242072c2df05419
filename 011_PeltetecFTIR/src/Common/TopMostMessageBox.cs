/*
 * Shows a modal dialog that stays above other windows and returns the DialogResult of the button
 * clicked. Each Show overload builds the form, which loads its layout from resources, puts the
 * message in a read-only rich text box, labels and reveals buttons for the requested
 * MessageBoxButtons set, and sizes itself to the text. Each button carries a DialogResult, so
 * clicking it closes the dialog and ShowDialog returns that value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Peltetec.FTIR.Common
{
    public class TopMostMessageBox : Form
    {
        private IContainer components;
        private Button button1;
        private Button button2;
        private Button button3;
        private RichTextBox RTB;

        /// <summary>
        /// InitializeComponent must run first because it creates the controls used here. The width
        /// grows by 30%, so 300 becomes 390. The height is then the line height times the line
        /// count, plus the text box margins, the button height and 50 pixels.
        /// </summary>
        private TopMostMessageBox(string text, string caption, MessageBoxButtons buttons)
        {
            InitializeComponent();
            RTB.Text = text;
            // Selecting an empty range at index 0 leaves no text highlighted and puts the caret at
            // the start.
            RTB.Select(0, 0);
            this.Text = caption;
            initializeButtons(buttons);
            button1.Focus();
            this.Width = (int)Math.Round(this.Width * 1.3);
            // GetLineFromCharIndex gives a zero-based index, so three lines of text yield 2 and
            // the height covers one line fewer than the text has.
            int lines = RTB.GetLineFromCharIndex(RTB.Text.Length);
            this.Height = (TextRenderer.MeasureText("L", RTB.Font).Height * lines) + RTB.Margin.Vertical + button1.Height + 50;
        }

        public static DialogResult Show(string text)
        {
            var MessageBox = new TopMostMessageBox(text, "", MessageBoxButtons.OK);
            return MessageBox.ShowDialog();
        }

        public static DialogResult Show(string text, string caption)
        {
            var MessageBox = new TopMostMessageBox(text, caption, MessageBoxButtons.OK);
            return MessageBox.ShowDialog();
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            var MessageBox = new TopMostMessageBox(text, caption, buttons);
            return MessageBox.ShowDialog();
        }

        /// <summary>
        /// The first option always goes to button1 and later options fill button2 and button3. A
        /// value with no matching case leaves the buttons as the resources set them.
        /// </summary>
        private void initializeButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    SetOK(button1);
                    break;

                case MessageBoxButtons.OKCancel:
                    SetOK(button1);
                    SetCancel(button2);
                    break;

                case MessageBoxButtons.AbortRetryIgnore:
                    SetAbort(button1);
                    SetRetry(button2);
                    SetIgnore(button3);
                    break;

                case MessageBoxButtons.YesNoCancel:
                    SetYes(button1);
                    SetNo(button2);
                    SetCancel(button3);
                    break;

                case MessageBoxButtons.YesNo:
                    SetYes(button1);
                    SetNo(button2);
                    break;

                case MessageBoxButtons.RetryCancel:
                    SetRetry(button1);
                    SetCancel(button2);
                    break;
            }
        }

        /// <summary>
        /// Setting AcceptButton makes Enter press this button; the Cancel and No setters use
        /// CancelButton so Escape presses theirs.
        /// </summary>
        private void SetOK(Button button)
        {
            button.Visible = true;
            button.Text = "OK";
            button.DialogResult = DialogResult.OK;
            this.AcceptButton = button;
        }

        private void SetCancel(Button button)
        {
            button.Visible = true;
            button.Text = "Cancel";
            button.DialogResult = DialogResult.Cancel;
            this.CancelButton = button;
        }

        /// <summary>
        /// Abort and Ignore set neither AcceptButton nor CancelButton, so in the Abort/Retry/Ignore
        /// set only Retry answers Enter.
        /// </summary>
        private void SetAbort(Button button)
        {
            button.Visible = true;
            button.Text = "Abort";
            button.DialogResult = DialogResult.Abort;
        }

        private void SetRetry(Button button)
        {
            button.Visible = true;
            button.Text = "Retry";
            button.DialogResult = DialogResult.Retry;
            this.AcceptButton = button;
        }

        private void SetIgnore(Button button)
        {
            button.Visible = true;
            button.Text = "Ignore";
            button.DialogResult = DialogResult.Ignore;
        }

        private void SetYes(Button button)
        {
            button.Visible = true;
            button.Text = "Yes";
            button.DialogResult = DialogResult.Yes;
            this.AcceptButton = button;
        }

        private void SetNo(Button button)
        {
            button.Visible = true;
            button.Text = "No";
            button.DialogResult = DialogResult.No;
            this.CancelButton = button;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions, sizes and texts come from the resource file. The text box is borderless,
        /// read-only and skipped by Tab, so keyboard focus stays on the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopMostMessageBox));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.RTB = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // button1
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // button2
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // button3
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            // RTB
            resources.ApplyResources(this.RTB, "RTB");
            this.RTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RTB.Name = "RTB";
            this.RTB.ReadOnly = true;
            this.RTB.TabStop = false;
            // TopMostMessageBox
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RTB);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TopMostMessageBox";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
    }
}
