/*
 * Modeless progress window with an icon and a fixed message, shown and hidden through
 * ShowFwUpdateForm.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ServiceApplication
{
    /// <summary>
    /// Shown while the instrument's firmware updates.
    /// </summary>
    internal class FwUpdateForm : Form, IFwUpdateForm
    {
        public FwUpdateForm()
        {
            Text = "Firmware update";
            ClientSize = new Size(320, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no control box the operator cannot close it; only ShowFwUpdateForm(false)
            // removes it from view.
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            PictureBox picture = new PictureBox();
            picture.Image = Properties.Resources.Spark_lg_blu;
            picture.SetBounds(10, 14, 32, 32);
            Label label = new Label();
            label.Text = "Updating the firmware, please wait...";
            label.SetBounds(50, 22, 260, 20);
            Controls.Add(picture);
            Controls.Add(label);
        }

        /// <summary>
        /// Show returns at once so the caller keeps working, and Hide keeps the form alive so it
        /// can be shown again; like any form method it must run on the UI thread.
        /// </summary>
        public void ShowFwUpdateForm(bool show)
        {
            if (show)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }
    }
}
