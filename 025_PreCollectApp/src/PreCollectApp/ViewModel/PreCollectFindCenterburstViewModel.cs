/*
 * Runs the centerburst search as a save, swap, search and restore sequence around a PreCollect
 * model, and reports progress to a status label and a text box on the UI thread. The model's
 * SaveCurrentMethod records the scan's file name in CurrentMethodPathName and writes a CLM file
 * there. Loading the centerburst method then replaces the live scan's method, and
 * RestoreCurrentMethod reloads the recorded file. The constructor only stores its arguments, so
 * the model must already be connected to the instrument interface. The other members expose single
 * steps and a diagnostic dump of the current scan parameters.
 */
using System.Windows.Forms;
using PreCollectApp.PreCollectModel;

namespace PreCollectApp.ViewModel
{
    /// <summary>
    /// ViewModel for Find Centerburst functionality
    /// </summary>
    public class PreCollectFindCenterburstViewModel
    {
        private readonly PreCollect _preCollect;
        /// <summary>
        /// The sequence clears and writes to this text box without a null check, so it must be
        /// supplied. The status label may be null, in which case status updates and their pauses
        /// are skipped.
        /// </summary>
        private readonly RichTextBox _richText;
        private readonly Label _statusLabel;

        /// <summary>
        /// Initializes a new instance of the PreCollectFindCenterburstViewModel class
        /// </summary>
        /// <param name="preCollect">PreCollect model</param>
        /// <param name="richText">RichTextBox for output</param>
        /// <param name="statusLabel">Label for displaying status</param>
        public PreCollectFindCenterburstViewModel(PreCollect preCollect, RichTextBox richText, Label statusLabel)
        {
            _preCollect = preCollect;
            _richText = richText;
            _statusLabel = statusLabel;
        }

        /// <summary>
        /// Executes the find centerburst sequence
        /// </summary>
        public void FindCenterBurstSequence()
        {
            _richText.Clear();
            
            // This step must come first. It sets CurrentMethodPathName, which the restore step
            // reads back, and loading the centerburst method next overwrites the live scan
            // settings. If the scan has no file name, nothing is written and the later restore
            // only shows a warning box.
            _preCollect.SaveCurrentMethod();
            UpdateStatus("Current Method Saved.");
            DebugOut("Current Method Saved: " + _preCollect.CurrentMethodPathName);
            
            _preCollect.LoadFpaFindCenterBurstMethod();
            UpdateStatus("Loaded FPA Find Centerburst Method.");
            DebugOut("Loaded FPA Find Centerburst Method: " + _preCollect.GetCenterBurstMethodPathName);
            
            string centerburstStatus;
            
            // The model returns true when the instrument call returns -1, and this branch treats
            // that as a found centerburst. In either case the sequence goes on to restore the
            // method.
            if (_preCollect.FindCenterburst())
            {
                centerburstStatus = "Centerburst Found.";
                DebugOut("Centerburst found...");
            }
            else
            {
                centerburstStatus = "Error: Centerburst Not Found.";
                DebugOut("Error: Centerburst Not Found.");
            }

            // Reloads the file recorded by the save step, which puts the user's method back on the
            // scan and saves it there.
            _preCollect.RestoreCurrentMethod();
            UpdateStatus("Current Method Restored.\n" + centerburstStatus);
            DebugOut("Current Method Restored: " + _preCollect.CurrentMethodPathName);
        }
        
        /// <summary>
        /// Saves the current method
        /// </summary>
        public void SaveCurrentMethod()
        {
            _preCollect.SaveCurrentMethod();
        }
        
        /// <summary>
        /// Restores the current method
        /// </summary>
        public void RestoreCurrentMethod()
        {
            _preCollect.RestoreCurrentMethod();
        }

        /// <summary>
        /// Updates the status label
        /// </summary>
        /// <param name="label">Status message to display</param>
        private void UpdateStatus(string label)
        {
            if (_statusLabel != null)
            {
                _statusLabel.Text = label;
                // Status changes happen inside one long UI-thread call, so this pause lets the
                // label repaint before the next instrument step runs.
                TestDelay(100);
            }
        }

        /// <summary>
        /// Adds a delay for UI responsiveness
        /// </summary>
        /// <param name="ms">Milliseconds to delay</param>
        private void TestDelay(int ms)
        {
            // Processes pending window messages, including the label repaint, before blocking the
            // thread for the given number of milliseconds.
            Application.DoEvents();
            System.Threading.Thread.Sleep(ms);
        }
        
        /// <summary>
        /// Displays all parameters of the current scan object
        /// </summary>
        public void TestDisplayMethodParameters()
        {
            // Every value is read from the model's TheScan, and numeric ones are turned into
            // strings first. For example, "N" gives grouped digits with decimals, "D" gives a
            // plain integer, and an empty format gives the general form.
            if (_richText != null)
            {
                DisplayScanParam("Aperture", _preCollect.TheScan.Aperture);
                DisplayScanParam("Beam", _preCollect.TheScan.Beam);
                DisplayScanParam("Beam Attenuator", _preCollect.TheScan.BeamAttenuator);
                DisplayScanParam("Beam Splitter", _preCollect.TheScan.BeamSplitter);
                DisplayScanParam("DelayBeforeStart", _preCollect.TheScan.DelayBeforeStart.ToString("N"));
                DisplayScanParam("Detector", _preCollect.TheScan.Detector);
                DisplayScanParam("DualADC", _preCollect.TheScan.DualADC);
                DisplayScanParam("Filter", _preCollect.TheScan.Filter);
                DisplayScanParam("GainRangeRadius", _preCollect.TheScan.GainRangeRadius);
                DisplayScanParam("Power", _preCollect.TheScan.Power);
                DisplayScanParam("Resolution", _preCollect.TheScan.Resolution);
                DisplayScanParam("Sensitivity", _preCollect.TheScan.Sensitivity);
                DisplayScanParam("Signal", _preCollect.TheScan.Signal);
                DisplayScanParam("Source", _preCollect.TheScan.Source);
                DisplayScanParam("Speed", _preCollect.TheScan.Speed);
                DisplayScanParam("Scan #", _preCollect.TheScan.Scans.ToString("D"));
                DisplayScanParam("Background Scan #", _preCollect.TheScan.BackgroundScans.ToString("D"));
                DisplayScanParam("Symmetry", _preCollect.TheScan.Symmetry);
                DisplayScanParam("NominalRangeStart", _preCollect.TheScan.NominalRangeStart.ToString(""));
                DisplayScanParam("NominalRangeEnd", _preCollect.TheScan.NominalRangeEnd.ToString(""));
                DisplayScanParam("RangeStart", _preCollect.TheScan.RangeStart.ToString(""));
                DisplayScanParam("RangeEnd", _preCollect.TheScan.RangeEnd.ToString(""));
                DisplayScanParam("DelayBeforeStart", _preCollect.TheScan.DelayBeforeStart.ToString(""));
                DisplayScanParam("BackgroundScans", _preCollect.TheScan.BackgroundScans.ToString(""));
                DisplayScanParam("InScanCoAddition", _preCollect.TheScan.InScanCoAddition.ToString(""));
                DisplayScanParam("UDR", _preCollect.TheScan.UnderSamplingRatio);
            }
        }

        /// <summary>
        /// Adds a parameter line to the rich text for test display
        /// </summary>
        /// <param name="label">Parameter label</param>
        /// <param name="param">Parameter value</param>
        private void DisplayScanParam(string label, string param)
        {
            // Appends one label=value line. For example, label Speed with value 5 appends
            // "Speed=5" followed by a newline.
            _richText.AppendText($"{label}={param}\n");
        }

        /// <summary>
        /// Outputs a debug message to the rich text box
        /// </summary>
        /// <param name="label">Debug message</param>
        private void DebugOut(string label)
        {
            _richText.AppendText(label + "\n");
        }
    }
}
