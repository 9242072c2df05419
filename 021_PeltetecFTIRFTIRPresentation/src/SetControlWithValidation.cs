using System;
using System.Windows.Forms;
using NLog;

namespace Peltetec.FTIR.FTIRPresentation
{
    /// <summary>
    /// Stops an exception being thrown by a control on a method editor sub page when a CLM file with errors
    /// is loaded up. Informs the logger to help to track any errors in the CLM production software.
    /// </summary>
    public class SetControlWithValidation
    {
        private static readonly Logger logger = LogManager.GetLogger("MethodEditor");

        /// <summary>
        /// Sets the value of a numeric up down control and checks the range.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="value">Value.</param>
        public static void SetValue(NumericUpDown control, object value)
        {
            // Convert.ToDecimal throws on null or a non-numeric value, so only an out-of-range
            // number is recovered here; a bad type still throws.
            var cValue = Convert.ToDecimal(value);
            // NumericUpDown.Value throws when outside Minimum..Maximum, so the value is clamped
            // first and the bad input logged. E.g. Maximum 64 and value 100 sets 64.
            if (cValue > control.Maximum)
            {
                // catch any exceptions that may have happened due to a CLM file with an erronous value. 
                logger.Error("SetControlWithValidation.SetValuet(): Tried to set NumericUpDown {0} to {1} which is above its maximum of {2} ",
                             control.Name, cValue, control.Maximum);
                cValue = control.Maximum;
            }
            // Checked after the maximum, so if Minimum were above Maximum the minimum wins.
            if (cValue < control.Minimum)
            {
                // catch any exceptions that may have happened due to a CLM file with an erronous value. 
                logger.Error("SetControlWithValidation.SetValuet(): Tried to set NumericUpDown {0} to {1} which is below its minimum of {2} ",
                              control.Name, cValue, control.Minimum);
                cValue = control.Minimum;
            }
            control.Value = cValue;
        }

        /// <summary>
        /// Sets the selected index of combobox control and checks the range.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="value">Value.</param>
        public static void SetSelectedIndex(ComboBox control, int value)
        {
            // SelectedIndex throws an exception if there are no items in the combo.
            if (control.Items.Count == 0)
            {
                // An empty combo is left unchanged and nothing is logged.
                return;
            }

            // A negative index from the file selects the first item rather than clearing the
            // selection.
            if (value < 0)
            {
                // catch any exceptions that may have happened due to a CLM file with an erronous value. 
                logger.Error("Tried to set ComboBox {0} to a SelectedIndex of {1}", control.Name, value);
                control.SelectedIndex = 0;
                return;
            }
            // An index past the end selects the last item. E.g. 3 items and value 7 selects index
            // 2.
            if (value > control.Items.Count - 1)
            {
                // catch any exceptions that may have happened due to a CLM file with an erronous value. 
                logger.Error("Tried to set ComboBox {0} to a SelectedIndex of {1}, but it only contained {2} items", control.Name, value,
                              control.Items.Count);
                control.SelectedIndex = control.Items.Count - 1;
                return;
            }

            control.SelectedIndex = value;
        }
    }
}
