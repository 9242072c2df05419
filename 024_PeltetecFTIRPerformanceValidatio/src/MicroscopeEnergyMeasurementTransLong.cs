namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// This energy measurement is a subclass of <see cref="EnergyMeasurement"/> and is used for the long energy test of the
    /// microscope in transmittance mode. It also uses the <see cref="BaseTestReport"/> subclass "MicroscopeTransEnergyTestLongReport"
    /// to store the data that this measurement collects.
    /// </summary>
    public class MicroscopeEnergyMeasurementTransLong : EnergyMeasurement
    {
        /// <summary>
        /// Constructor creates object.
        /// </summary>
        public MicroscopeEnergyMeasurementTransLong()
            : base("Long", new MicroscopeTransEnergyTestLongReport())
        {
            // Same test name as the short transmittance test; the "Long" label and the report type
            // tell them apart.
            this.mTestName = "EnergyTestUmaTrans";

            this.mTreeNodeText = Properties.Resources.EnergyTestLong;
            this.mStatusText = Properties.Resources.Microscope + " " + Properties.Resources.MicroScopeEnergyTransmittnaceTest;

            this.IsDelayBeforeRun = true;
        }

        public override void ClearReport()
        {
            // Must stay the long transmittance report type so that the Report cast succeeds.
            mBaseReport = new MicroscopeTransEnergyTestLongReport();
        }

        protected override void PreCollect()
        {
            MeasurementEventArgs e;

            e = new MeasurementEventArgs(Properties.Resources._MicroscopeTransmittanceStart_Message, Properties.Resources.Microscope + " " + Properties.Resources.MicroScopeEnergyTransmittnaceTest);

            // The prompt comes before the base PreCollect so the user's setup happens before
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
                // The long test defaults to 2760, against 780 for the short test.
                return 2760;
            }
        }
        /// <summary>
        /// Returns the <see cref="BaseTestReport"/> subclass that this measurement uses.
        /// </summary>
        public MicroscopeTransEnergyTestReport Report
        {
            get
            {
                return (MicroscopeTransEnergyTestReport)mBaseReport;
            }
        }
    }
}
