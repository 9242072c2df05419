/*
 * Extends BackgroundWorker so it can carry a results directory. UISelections adds a reset flag and
 * a wait value.
 */
using System.ComponentModel;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class PerfValBackgroundWorker : BackgroundWorker
    {
        #region member data
        private string mResultsDirectory;
        #endregion

        #region Accessors
        internal string ResultsDirectory
        {
            get
            {
                return mResultsDirectory;
            }
            set
            {
                mResultsDirectory = value;
            }
        }
        #endregion

    }

    public class UISelections : PerfValBackgroundWorker
    {
        public bool ResetInstrumentSelected;

        public int WaitBeforeRunOfMethod;
    }
}
