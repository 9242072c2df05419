/*
 * Background sub-page contract: the file name and spectrum properties as text, flags for
 * collecting a background after a scan, dual ADC and imaging view, plus direct access to two
 * WinForms group boxes.
 */
using System.Windows.Forms;

namespace Peltetec.FTIR.FTIRPresentation
{
    public interface IBackgroundView : IMethodSubPageView
    {
        string BackgroundFileName { get; set; }
        string BackgroundSpectrumProperties { get; set; }
        GroupBox NewBackgroundGroupBox { get; }
        GroupBox ExistingBackgroundGroupBox { get; }
        bool CollectBackgoundAfterScan { get; set; }
        string bgPropertiesLabelText { get; }
        string labelBkgFileNameText { set; }
        bool EnabledDualADC { get; set; }
        bool SetAndVerifyBackgroundFileName();

        bool ImagingView
        {
            get;
            set;
        }
        void ResetBackGroundFile();
    }
}
