namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// This energy measurement is a subclass of <see cref="EnergyMeasurement"/> and is used for the short energy test of the
    /// microscope in transmittance mode. It also uses the <see cref="BaseTestReport"/> subclass "MicroscopeTransEnergyTestShortReport"
    /// to store the data that this measurement collects.
    /// </summary>
    public class MicroscopeEnergyMeasurementTransShort : EnergyMeasurement
    {
        public MicroscopeEnergyMeasurementTransShort() : base("Short", new MicroscopeTransEnergyTestShortReport())
        {
            // The short and long transmittance tests share this test name.
            this.mTestName = "EnergyTestUmaTrans";

            this.mTreeNodeText = Properties.Resources.EnergyTestShort;
            this.mStatusText = Properties.Resources.Microscope + " " + Properties.Resources.MicroScopeEnergyTransmittnaceTest;
            
            this.IsDelayBeforeRun = true;
        }

        public override void ClearReport()
        {
            // Must stay the short transmittance report type so that the Report cast succeeds.
            mBaseReport = new MicroscopeTransEnergyTestShortReport();
        }

        protected override void PreCollect()
        {
            MeasurementEventArgs e;

            e = new MeasurementEventArgs(Properties.Resources._MicroscopeTransmittanceStart_Message, Properties.Resources.Microscope + " " + Properties.Resources.MicroScopeEnergyTransmittnaceTest);

            // The transmittance start prompt is shown before the base PreCollect begins
            // collection.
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
        public MicroscopeTransEnergyTestReport Report
        {
            get
            {
                // This cast throws if mBaseReport is not a MicroscopeTransEnergyTestReport.
                return (MicroscopeTransEnergyTestReport)mBaseReport;
            }
        }

    }
}
