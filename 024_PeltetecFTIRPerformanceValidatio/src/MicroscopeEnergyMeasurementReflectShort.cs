namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// This energy measurement is a subclass of <see cref="EnergyMeasurement"/> and is used for the short energy test of the
    /// microscope in reflectance mode. It also uses the <see cref="BaseTestReport"/> subclass "MicroscopeReflectEnergyTestShortReport"
    /// to store the data that this measurement collects.
    /// </summary>
    public class MicroscopeEnergyMeasurementReflectShort : EnergyMeasurement
    {
        /// <summary>
        /// Constructor creates object.
        /// </summary>
        public MicroscopeEnergyMeasurementReflectShort() : base("Short", new MicroscopeReflectEnergyTestShortReport())
        {
            // The short and long reflectance tests share this test name, and only the base label
            // and the report type differ.
            this.mTestName = "EnergyTestUmaRefl";
                
            this.mTreeNodeText = Properties.Resources.EnergyTestShort;

            this.mStatusText = Properties.Resources.Microscope + " " + Properties.Resources.MicroScopeEnergyReflectanceTest;

            // Set so that a delay is applied before this measurement runs.
            this.IsDelayBeforeRun = true;
        }

        /// <summary>
        /// Makes a new short report of the same type the constructor made, because the Report
        /// property casts mBaseReport to that type's base.
        /// </summary>
        public override void ClearReport()
        {
            mBaseReport = new MicroscopeReflectEnergyTestShortReport();
        }

        protected override void PreCollect()
        {
            MeasurementEventArgs e;

            e = new MeasurementEventArgs(Properties.Resources._MicroscopeReflectanceStart_Message, Properties.Resources.Microscope + " " + Properties.Resources.MicroScopeEnergyReflectanceTest);

            // The start prompt is shown before the base PreCollect runs, so the user sets up
            // reflectance mode before the collection begins.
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
                // The short test defaults to 780; the long variant uses 2760.
                return 780;
            }
        }
        /// <summary>
        /// Returns the <see cref="BaseTestReport"/> subclass that this measurement uses.
        /// </summary>
        public MicroscopeReflectEnergyTestReport Report
        {
            get
            {
                // This cast throws if mBaseReport is replaced with a report that is not a
                // MicroscopeReflectEnergyTestReport.
                return (MicroscopeReflectEnergyTestReport)mBaseReport;
            }
        }
    }
}
