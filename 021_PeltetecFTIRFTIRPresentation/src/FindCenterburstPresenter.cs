/*
 * Runs a centerburst search through the method editor presenter and reports its progress in a
 * view. It disables the OK button, loads a method file from a fixed path under the resolutions
 * folder, and runs the search only if loading succeeded. It then shows the result, sets progress
 * to 100, re-enables OK and resets the scan path whatever the outcome.
 */
using Peltetec.FTIR.ApplicationDirectories;
using Peltetec.FTIR.FTIRPresentation.Properties;

namespace Peltetec.FTIR.FTIRPresentation
{
    public class FindCenterburstPresenter
    {
        private readonly string _getCenterBurstMethodPathName;
        private readonly IFindCenterburstView _findCenterburstView;
        private readonly MethodEditorPresenter _methodEditorPresenter;

        public FindCenterburstPresenter(IFindCenterburstView findCenterburstView, MethodEditorPresenter methodEditorPresenter)
        {
            _findCenterburstView = findCenterburstView;
            _methodEditorPresenter = methodEditorPresenter;
            _getCenterBurstMethodPathName = DataDirectories.ResolutionsFolder
                + @"\CenterBurst\findcenterburst.clm";
        }

        public void FindCenterBurstSequence()
        {
            string errorMessage = "";
            var findCenterburstSucceed = false;
            _findCenterburstView.EnableOkButton = false;
            _findCenterburstView.ShowCenterburstNotFoundStatus(false);
            _findCenterburstView.FindCenterburstProgressPercent = 33;
            _findCenterburstView.FindCenterburstStatusText = Resources.FindCenterburst_LoadingFindCenterburstMethod;
            // Progress reads 33 before loading and 66 after a successful load; a failed load skips
            // the search, so the status joins the not-found text with the could-not-load message.
            if (_methodEditorPresenter.LoadCenterBurstMethod(_getCenterBurstMethodPathName))
            {
                _findCenterburstView.FindCenterburstProgressPercent = 66;
                _findCenterburstView.FindCenterburstStatusText = Resources.FindCenterburst_LoadedFindCenterburstMethod;
                findCenterburstSucceed = _methodEditorPresenter.FindCenterburst();
            }
            else
                errorMessage = Resources.FindCenterburst_CouldNotLoadMethod;

            string displayMessage = findCenterburstSucceed ? Resources.FindCenterburst_CenterburstFound :
                                    Resources.FindCenterburst_CenterburstNotFound;
            _findCenterburstView.FindCenterburstStatusText = displayMessage + " " + errorMessage;
            _findCenterburstView.ShowCenterburstNotFoundStatus(!findCenterburstSucceed);
            _findCenterburstView.FindCenterburstProgressPercent = 100;
            _findCenterburstView.EnableOkButton = true;
            // Runs after both success and failure.
            _methodEditorPresenter.ResetScanPathAfterFindCenterburst();

        }
    }
}
