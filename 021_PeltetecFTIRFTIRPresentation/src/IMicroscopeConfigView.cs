/*
 * Microscope-configuration sub-page contract: objectives, mode, high magnification, FPA size and
 * fields of view, all as strings, most with a get-only caption text, plus a LiveUpdate flag.
 */
namespace Peltetec.FTIR.FTIRPresentation
{
    public interface IMicroscopeConfigView : IMethodSubPageView
    {
        string VisibleObjective { get; set; }
        string VisibleObjectiveText { get; }
        string IRObjective { get; set; }
        string IRObjectiveText { get; }
        string Mode { get; set; }
        string ModeText { get; }
        string HiMagnification { get; set; }
        string HiMagnificationText { get; }
        string FPASizeText { get; }
        string FPASize { get; set; }
        string VisFieldOfView { get; set; }
        string IRFieldOfView { get; set; }
        bool LiveUpdate { get; set; }
    }
}
