/*
 * Notes sub-page contract: method, sample-scan and background-scan notes as text, plus a
 * write-only background enable.
 */
namespace Peltetec.FTIR.FTIRPresentation
{
    public interface INotesView : IMethodSubPageView
    {
        string MethodNotes { get; set; }
        string SampleScanNotes { get; set; }
        string BackgroundScanNotes { get; set; }
        bool BackGroundEnabled { set; }
    }
}
