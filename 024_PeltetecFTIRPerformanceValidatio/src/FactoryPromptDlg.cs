/*
 * Dialog that collects operator, instrument and microscope details and writes them as numbered
 * header lines into the FactoryData passed in by the caller. When shown, it selects the first
 * entry of each drop-down, reads the instrument serial number from the hardware, and starts a
 * timer that re-reads it every tick. Pressing OK adds the headers, and a close with an OK result
 * runs ValidateForm, which keeps the dialog open until operator name, instrument serial and, where
 * needed, microscope serial pass their checks.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Interop.VORTEXHARDWARELib;
using NLog;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public partial class FactoryPromptDlg : Form
    {
        private readonly Logger logger = LogManager.GetLogger("PerformanceValidation");

        // Hardware
        HardwareConfigClass mHardware = new HardwareConfigClass();
        /// <summary>
        /// Owned by the caller; this dialog only appends header lines to it.
        /// </summary>
        FactoryData mFactoryData;

        /// <summary>
        /// Updated only when the microscope serial box raises Validated, so it stays false until
        /// the user has left that box at least once.
        /// </summary>
        private bool microscopeSerialNumberValid;

        public FactoryPromptDlg(FactoryData FactoryData)
        {
            InitializeComponent();
            this.mFactoryData = FactoryData;

            this.microscopeSerialNumberValid = false;
        }

        private void FactoryPromptDlg_Shown(object sender, EventArgs e)
        {
            // set defaults in drop-down lists
            cboInstrumentModel.SelectedIndex = 0;
            cboMicroscopeModel.SelectedIndex = 0;
            cboTestStation.SelectedIndex = 0;
            cboMainsPower.SelectedIndex = 0;

            // get serial number of instrument
            tbInstrumentSerialNumber.Text = LoadSerialNumber();
            // Polling lets the serial number appear once the instrument is connected after the
            // dialog opened; the timer is turned off in FormClosing.
            GetSerialNumberTimer.Enabled = true;

            btnOK.Focus();

            string dummy;
            // Run for its side effect: the first failing check moves focus to the field to fix,
            // and the message is discarded.
            ValidateForm(out dummy);
        }

        /// <summary>
        /// get serial number of instrument
        /// </summary>
        private string LoadSerialNumber()
        {
            // Stays empty on any exception, which ValidateForm reads as an instrument that is not
            // connected.
            string serialNumber = string.Empty;
            try
            {
                VERSION_NUMBERS versionNumbers = new VERSION_NUMBERS();
                if (mHardware != null)
                {
                    mHardware.GetVersioNumbers(ref versionNumbers);
                    // Each element is narrowed to UInt16 and turned into one UTF-16 char, so the
                    // string has exactly as many characters as the array has elements.
                    UInt16[] MyUint16 = new UInt16[versionNumbers.SerialNumberValue.Length];
                    for (int i1 = 0; i1 < versionNumbers.SerialNumberValue.Length; i1++)
                    {
                        MyUint16[i1] = (UInt16)versionNumbers.SerialNumberValue[i1];
                    }

                    char[] chars = new char[versionNumbers.SerialNumberValue.Length];
                    for (int i = 0; i < MyUint16.Length; ++i)
                        chars[i] = Convert.ToChar(MyUint16[i]);
                    StringBuilder theString = new StringBuilder();
                    theString.Append(chars);
                    serialNumber = theString.ToString();
                }
            }
            catch (ArrayTypeMismatchException typeMismatchException)
            {
                logger.ErrorException("FactoryPromptDlg.LoadSerialNumber(): There is problem copying serial number from instrument", typeMismatchException);
            }
            catch (Exception exception)
            {
                logger.ErrorException("FactoryPromptDlg.LoadSerialNumber(): Can't get hardware details when the instrument is not connected", exception);
            }
            return serialNumber;
        }

        private void AddToFactoryHeader()
        {
            // Only the first header uses the indexed overload, and the rest follow in this order;
            // HEADER_7 holds the local time when OK is pressed.
            mFactoryData.InsertHeader(0, "HEADER_1:" + tbOperatorName.Text);
            mFactoryData.InsertHeader("HEADER_2:" + cboInstrumentModel.Text);
            mFactoryData.InsertHeader("HEADER_3:" + tbInstrumentSerialNumber.Text);
            mFactoryData.InsertHeader("HEADER_4:" + cboMicroscopeModel.Text);
            mFactoryData.InsertHeader("HEADER_5:" + tbMicroscopeSerialNumber.Text);
            mFactoryData.InsertHeader("HEADER_6:" + cboMainsPower.Text);
            mFactoryData.InsertHeader("HEADER_7:" + System.DateTime.Now);
            mFactoryData.InsertHeader("HEADER_8:" + cboTestStation.Text);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            AddToFactoryHeader();
        }

        private void tbMicroscopeSerialNumber_MaskInputRejected(object sender,
            MaskInputRejectedEventArgs e)
        {
            toolTip1.ToolTipTitle = "Invalid Input";
            toolTip1.Show(
                "The microscope serial number must be entered with the format: " +
                "IRxxxxMxxx, where only digits (0-9) are allowed for x.",
                tbMicroscopeSerialNumber, tbMicroscopeSerialNumber.Location, 5000);
        }

        private void cboMicroscopeModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Entry 0 needs no microscope serial, matching the SelectedIndex > 0 test in
            // ValidateForm.
            tbMicroscopeSerialNumber.ReadOnly =
                cboMicroscopeModel.SelectedIndex == 0;
        }

        private void FactoryPromptDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            string message;

            // Only an OK result is checked; Cancel or closing the window skips validation and goes
            // straight to stopping the timer.
            if (this.DialogResult == DialogResult.OK && !ValidateForm(out message))
            {
                MessageBox.Show(message);
                // Keeps the dialog open; the timer keeps running so the serial number can still
                // arrive.
                e.Cancel = true;
            }
            else
            {
                GetSerialNumberTimer.Enabled = false;
            }
        }

        private void tbMicroscopeSerialNumber_Validated(object sender, EventArgs e)
        {
            // IRxxxxMxxx is 10 characters, so for example a box left holding IR1234M5 gives false.
            microscopeSerialNumberValid = tbMicroscopeSerialNumber.Text.Length == 10;
        }

        /// <summary>
        /// Validate form inputs and return an appropriate message
        /// telling user what's wrong.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool ValidateForm(out string message)
        {
            message = "";

            if (tbOperatorName.Text.Length == 0)
            {
                message = "Please enter an Operator name.";
                tbOperatorName.Focus();
                return false;
            }

            if (tbInstrumentSerialNumber.Text.Length == 0)
            {
                message = "Please connect the instrument so serial number can be read.";
                return false;
            }

            // Example: microscope entry 2 with the flag still false fails here, while entry 0
            // skips the check whatever the box holds.
            if (cboMicroscopeModel.SelectedIndex > 0 & !microscopeSerialNumberValid)
            {
                message = "The microscope serial number must be entered with the format: " +
                    "IRxxxxMxxx, where only digits (0-9) are allowed for x.";
                tbMicroscopeSerialNumber.Focus();
                return false;
            }

            return true;
        }

        private void GetSerialNumberTimer_Tick(object sender, EventArgs e)
        {
            // Each tick replaces the text, so if the instrument is disconnected while the dialog
            // is open, the box empties and OK is refused.
            tbInstrumentSerialNumber.Text = LoadSerialNumber();
        }

    }
}
