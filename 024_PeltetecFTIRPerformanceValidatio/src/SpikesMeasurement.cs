using System;
using Peltetec.FTIR.TalkToResPro;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// Tests Spikes
    /// </summary>
    public class SpikesMeasurement : PerformanceValidationMeasurement
    {
        /// <summary>
        /// The default test time comes from the "Spikes" specification. Inside Collect this field
        /// is hidden by a local variable of the same name.
        /// </summary>
        readonly BaseSpecification spec = new BaseSpecification("Spikes");

        /// <summary>
        /// Constructs the measurment object
        /// </summary>
        public SpikesMeasurement() : base()
        {
            mTestName = "Spikes";
            mTreeNodeText = Properties.Resources.SpikesTest;
        }

        /// <summary>
        /// Returns the default test time.
        /// </summary>
        public override int DefaultTestTime
        {
            get
            {
                return spec.DefaultTestTime;
            }

        }

        /// <summary>
        /// Collects a "Spikes" spectrum.
        /// </summary>
        protected override void Collect()
        {
            try
            {
                // mStopTest is checked again after each synchronous call, so a stop that arrives
                // during a scan skips naming that spectrum.
                if (!mStopTest)
                {
                    // Collects the default number of scans in a background spectrum.
                    mStdDoc.Background(mScan, "CURRENT", WrappedBCStdDoc.Synchronous.Yes);

                    // Gets and names the background spectrum.
                    WinIRPro.ISpectrum spec;
                    if (!mStopTest)
                    {
                        spec = mStdDoc.Spectrum;
                        spec.Name = Properties.Resources.Background;
                    }

                    // Collects the default number of scans in a spike spectrum.
                    mStdDoc.Scan(mScan, WrappedBCStdDoc.Synchronous.Yes);

                    // Gets and names the spike spectrum.
                    if (!mStopTest)
                    {
                        spec = mStdDoc.Spectrum;
                        spec.Name = Properties.Resources.Spikes;
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown with its original stack, so the caller
                // still sees the failure.
                logger.ErrorException("DoCollect", e);
                throw;
            }
        }

        /// <summary>
        /// Base method that gets called after the collect method. It does nothing.
        /// </summary>
        protected override void PostCollect() {  /*  Do nothing when there is no return data from Collect! */ }
        /// <summary>
        /// Base method that gets called to calculate measurement results. It does nothing.
        /// </summary>
        protected override void Calculate() { }
        /// <summary>
        /// Base method that gets called to calculate report results. It does nothing.
        /// </summary>
        public override void CalculateReportResults() { }
        /// <summary>
        /// Base method that clears the report.
        /// </summary>
        public override void ClearReport()  {  /*  Do nothing when there is no report! */  }
    }
}
