/*
 * Holds one band's reference and measured wavenumbers, its accuracy and precision limits, and the
 * pass results for those limits. The limits and measured values have setters. The difference and
 * both pass results are read-only through properties, but their backing fields are internal or
 * public, so other code in the assembly fills them.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class BandResult
    {
        protected bool mBandResultSpecPassFailHidden;

        private double mReferenceWavenumber;
        internal double mActualWavenumber;
        internal double mAccuracyDifference;
        private double mAccuracySpec;
        public TestPassed mAccuracyPass;
        private double mPrecisionSpec;
        public TestPassed mPrecisionPass;
        /// <summary>
        /// Spread of the band's peak centers across scans, as written by the NIR calculation.
        /// </summary>
        internal double mStdDevPeakPositions;

        public bool BandResultSpecPassFailHidden
        {
            get { return mBandResultSpecPassFailHidden; }
            set { mBandResultSpecPassFailHidden = value;  }
        }

        public double ReferenceWavenumber
        {
            get { return mReferenceWavenumber; }
            set { mReferenceWavenumber = value; }
        }

        public double ActualWavenumber
        {
            get { return mActualWavenumber; }
            set { mActualWavenumber = value; }
        }

        public double AccuracyDifference
        {
            get { return mAccuracyDifference; }
        }

        public double AccuracySpec
        {
            get { return mAccuracySpec; }
            set { mAccuracySpec = value; }
        }

        public TestPassed AccuracyPass
        {
            get { return mAccuracyPass; }
        }

        public double PrecisionSpec
        {
            get { return mPrecisionSpec; }
            set { mPrecisionSpec = value; }
        }

        public TestPassed PrecisionPass
        {
            get { return mPrecisionPass; }
        }

        public double StdDevPeakPositions
        {
            get { return mStdDevPeakPositions; }
            set { mStdDevPeakPositions = value; }
        }
    }
}
