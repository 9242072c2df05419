/*
 * Centerburst search dialog contract: status text, double percentage progress, OK-button enable
 * and the search call. Unlike the sub-pages, it does not extend IMethodSubPageView.
 */
namespace Peltetec.FTIR.FTIRPresentation
{
    public interface IFindCenterburstView
    {
        string FindCenterburstStatusText { get; set; }
        double FindCenterburstProgressPercent { get; set; }
        bool EnableOkButton { get; set; }
        void ShowCenterburstNotFoundStatus(bool cbFound);
        void FindCenterBurst();
    }
}
