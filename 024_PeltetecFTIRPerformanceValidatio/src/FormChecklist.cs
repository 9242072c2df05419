/*
 * Builds the pre-run checklist from the tests selected to run and shows it modally. ChecklistText
 * gathers one line per needed item and wraps them between the general instruction and the expected
 * time, and ShowDialog puts that text in the label before showing the form. The OK or Cancel
 * result goes back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// Before a run: lists what the selected tests need at hand and the estimated time; OK starts
    /// the run, Cancel leaves it.
    /// </summary>
    public class FormChecklist : Form
    {
        private readonly Label mChecklist = new Label();

        public FormChecklist()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            ClientSize = new Size(420, 260);
            mChecklist.SetBounds(12, 12, 396, 200);
            mChecklist.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ok.SetBounds(252, 225, 75, 23);
            cancel.SetBounds(333, 225, 75, 23);
            Controls.AddRange(new Control[] { mChecklist, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            Text = "Checklist";
        }

        /// <summary>
        /// Sets the label text first, then blocks in the base ShowDialog until OK or Cancel.
        /// </summary>
        public DialogResult ShowDialog(Measurements measurements, UISelections selections, TimeSpan expectedRuntime)
        {
            mChecklist.Text = ChecklistText(measurements, expectedRuntime);
            return ShowDialog();
        }

        /// <summary>
        /// The general instruction, then the items the selected tests use, then the time.
        /// </summary>
        internal static string ChecklistText(Measurements measurements, TimeSpan expectedRuntime)
        {
            var items = new List<string>();
            if (measurements.UsesSampleHolder)
                items.Add(Resources.Checklist_SampleHolder);
            if (measurements.mAccuracyAndPrecisionPolyTest.IsSelectedToRun || measurements.mASTMTest.IsSelectedToRun)
                items.Add(Resources.Checklist_polyStyrene);
            if (measurements.mAccuracyAndPrecisionCOTest.IsSelectedToRun || measurements.mAccuracyAndPrecisionNIRTest.IsSelectedToRun)
                items.Add(Resources.Checklist_Co_Cell);
            // Reflection tests need both the Uma item and the reflectance slide, transmission
            // tests only the Uma item; for example, the polystyrene test plus reflection short
            // gives polystyrene, Uma and slide, in that order.
            bool reflect = measurements.mMicroscopeReflectionShort.IsSelectedToRun || measurements.mMicroscopeReflectionLong.IsSelectedToRun;
            if (reflect || measurements.mMicroscopeTransmissionShort.IsSelectedToRun || measurements.mMicroscopeTransmissionLong.IsSelectedToRun)
                items.Add(Resources.Checklist_Uma);
            if (reflect)
                items.Add(Resources.Checklist_reflectanceSlide);

            var text = new StringBuilder(Resources.CheckListGeneral).AppendLine().AppendLine();
            // With no items the phrase and list are left out, so the text is just the general
            // instruction, a blank line and the time.
            if (items.Count > 0)
            {
                text.AppendLine(Resources.Checklist_Phrase);
                foreach (string item in items)
                    text.AppendLine("  - " + item);
                text.AppendLine();
            }
            // hh prints only the hours part of the TimeSpan: 1 h 5 min 30 s gives 01:05:30, while
            // 26 hours gives 02:00:00 because days are not shown.
            text.AppendFormat(Resources.CheckListTimeToComplete, expectedRuntime.ToString(@"hh\:mm\:ss"));
            return text.ToString();
        }
    }
}
