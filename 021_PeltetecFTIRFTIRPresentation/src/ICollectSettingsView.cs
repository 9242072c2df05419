/*
 * Collection-settings sub-page contract that a presenter reads and writes as plain values. Most
 * acquisition settings travel as strings, so parsing and range checks fall to the caller. These
 * include UDR, speed, filter, sensitivity, gain-ranging radius, pixel aggregation, and mosaic tile
 * and file counts. Only ELWN (decimal) and DelayBeforeCollect (double) are numeric.
 */
using System.Windows.Forms;

namespace Peltetec.FTIR.FTIRPresentation
{
    public interface ICollectSettingsView : IMethodSubPageView
    {
        string UDR { get; set; }
        string InterferogramSymmetryLabelText { get; }
        string radioSymmetricText { get; }
        string radioAsymmetricText { get; }
        bool Symmetric { get; set; }
        string speedLabelText { get; }
        string Speed { get; set; }
        string filterLabelText { get; }
        string Filter { get; set; }
        string UDRLabelText { get; }
        /// <summary>
        /// Write-only, like SpeedCMLabel, TriggerOutVisible and DualADCFitted: the presenter can
        /// push these values but never read them back.
        /// </summary>
        bool ELWNVisible { set; }
        bool ELWNEnableDisableNumericButton { get; set; }
        bool ElwnCheckBoxChecked { get; set; }
        decimal ELWN { get; set; }
        string sensitivityLabelText { get; }
        string sensitivity { get; set; }
        string SignalPath { get; set; }
        double DelayBeforeCollect { get; set; }
        string GainRangingRadius { get; set; }
        bool EnableGainRangingChecked { get; set; }
        string SpeedCMLabel { set; }
        void RefreshUdrs();
        void RefreshFilters();
        bool ButtonStart { get; set; }
        bool TriggerIn { get; set; }
        bool TriggerOut { get; set; }
        bool TriggerInVisible { get; set; }
        bool TriggerOutVisible { set; }
        bool DualADCEnabled { get; set; }
        bool DualADCFitted { set; }

        bool ImagingView
        {
            get;
            set;
        }
        string PixelAggregationSize { get; set; }
        
        bool MosaicMode { get; set; }
        string DataSetFilePath { get; set; }
        string Xtiles { get; set; }
        string Ytiles { get; set; }
        string Xfiles { get; set; }
        string Yfiles { get; set; }
    }
}
