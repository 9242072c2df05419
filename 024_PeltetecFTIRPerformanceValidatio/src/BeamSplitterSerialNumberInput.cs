/*
 * Small modal prompt built in code whose single text box holds the serial number; the caller reads
 * it back through BeamSplitterSerialNumber after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// Asks the operator for the beam splitter's serial number, which names the fringes results
    /// file.
    /// </summary>
    public class BeamSplitterSerialNumberInput : Form
    {
        private readonly TextBox mSerialNumber = new TextBox();

        public BeamSplitterSerialNumberInput()
        {
            var label = new Label { Text = "Beam splitter serial number:", AutoSize = true, Location = new Point(12, 15) };
            // OK and Enter close the dialog with DialogResult.OK; the title bar's close box still
            // ends it with Cancel.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            mSerialNumber.SetBounds(12, 35, 260, 20);
            ok.SetBounds(197, 65, 75, 23);
            Controls.AddRange(new Control[] { label, mSerialNumber, ok });
            AcceptButton = ok;
            ClientSize = new Size(284, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            Text = "Beam Splitter";
        }

        /// <summary>
        /// Returns the text as typed, with no trimming or check, so it may be empty; setting it
        /// prefills the box.
        /// </summary>
        public string BeamSplitterSerialNumber
        {
            get { return mSerialNumber.Text; }
            set { mSerialNumber.Text = value; }
        }
    }
}
