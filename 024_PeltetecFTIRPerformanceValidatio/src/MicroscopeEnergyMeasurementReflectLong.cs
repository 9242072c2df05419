namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// This energy measurement is a subclass of <see cref="EnergyMeasurement"/> and is used for the long energy test of the
    /// microscope in reflectance mode. It also uses the <see cref="BaseTestReport"/> subclass "MicroscopeReflectEnergyTestLongReport"
    /// to store the data that this measurement collects.
    /// </summary>
    public class MicroscopeEnergyMeasurementReflectLong : EnergyMeasurement
    {
        /// <summary>
        /// Constructor creates object.
        /// </summary>
        public MicroscopeEnergyMeasurementReflectLong()
            : base("Long", new MicroscopeReflectEnergyTestLongReport())
        {
            // Same test name as the short reflectance test; the "Long" label and the report type
            // tell them apart.
            this.mTestName = "EnergyTestUmaRefl";

            this.mTreeNodeText = Properties.Resources.EnergyTestLong;

            this.mStatusText = Properties.Resources.Microscope + " " + Properties.Resources.MicroScopeEnergyReflectanceTest;

            this.IsDelayBeforeRun = true;
        }

        public override void ClearReport()
        {
            // Must stay the long report type so that the Report cast keeps working.
            mBaseReport = new MicroscopeReflectEnergyTestLongReport();
        }

        protected override void PreCollect()
        {
            MeasurementEventArgs e = new MeasurementEventArgs(Properties.Resources._MicroscopeReflectanceStart_Message, Properties.Resources.Microscope + " " + Properties.Resources.MicroScopeEnergyReflectanceTest);

            // The prompt comes before the base PreCollect so the setup message appears before the
            // collection starts.
            this.DoInitialPrompt(e);

            base.PreCollect();
        }

        /// <summary>
        /// Returns the default <see cref="PerformanceValidationMeasurement.DefaultTestTime"/> of this measurement.
        /// </summary>
        public override int DefaultTestTime
        {
            get
            {
                // The long test defaults to 2760, against 780 for the short test.
                return 2760;
            }
        }
        /// <summary>
        /// Returns the <see cref="BaseTestReport"/> subclass that this measurement uses.
        /// </summary>
        public MicroscopeReflectEnergyTestReport Report
        {
            get
            {
                // This cast throws if mBaseReport does not derive from
                // MicroscopeReflectEnergyTestReport.
                return (MicroscopeReflectEnergyTestReport)mBaseReport;
            }
        }
    }
}
