/*
 * Multi-scan sub-page contract: spectrum count, initial delay and time resolution. Each time value
 * is a double paired with its own TIME_UNIT, so a value has to be read together with its unit. The
 * get-only members expose captions and raw field contents.
 */
namespace Peltetec.FTIR.FTIRPresentation
{
    public interface IMultiScanView : IMethodSubPageView
    {
        double TimeResolution { get; set; }
        TIME_UNIT TimeResolutionTimeUnit { get; set; }
        double InitialDelay { get; set; }
        TIME_UNIT InitialDelayTimeUnit { get; set; }
        int NoOfSpectraToCollect { get; set; }
        bool MultiScanChecked { get; set; }
        string MultiScanCbxText { get; }
        string numberOfSpectraLabelText { get; }
        string initialDelayLabelText { get; }
        string timeResolutionLabelText { get; }
        int noOfSpectraToCollectText { get; }
        int InitialDelaySpinText { get; }
        string timeResolutionText { get; }
        string InitialDelayUnitsCboText { get; }
        string TimeResolutionUnitText { get; }
    }
}
