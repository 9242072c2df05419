/*
 * Lets the user set the X/Y and Z stage sensitivities: the caller seeds both properties, shows the
 * form, and reads them back when it returns OK.
 */
using System.Windows.Forms;

namespace Peltetec.FTIR.FTIRPresentation
{
    public partial class AdjustStageMovementSensitivityDialog : Form
    {
        public AdjustStageMovementSensitivityDialog()
        {
            InitializeComponent();

            // Replaces the designer's fixed texts with resource strings.
            this.Text = Properties.Resources.AdjustStageDelta_Title;
            XySensitivityLabel.Text = Properties.Resources
                .AdjustStageDelta_XySensitivityLabel;
            ZsensitivityLabel.Text = Properties.Resources
                .AdjustStageDelta_ZsensitivityLabel;
        }

        public double XySensitivity
        {
            get
            {
                return (double)XySensitivityUpDown.Value;
            }
            set
            {
                // The designer sets Minimum to 1 and leaves Maximum at its default, so a value
                // outside 1–100 throws rather than being clamped.
                XySensitivityUpDown.Value = (decimal)value;
            }
        }

        public double Zsensitivity
        {
            get
            {
                return (double)ZSensitivityUpDown.Value;
            }
            set
            {
                ZSensitivityUpDown.Value = (decimal)value;
            }
        }
    }
}
