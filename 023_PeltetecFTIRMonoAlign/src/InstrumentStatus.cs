using System;
using System.Windows.Forms;


namespace Peltetec.FTIR.MonoAlign
{
    /// <summary>
    /// This class holds the current state of the instrument, it contains the following:
    /// 1. Signal levels.
    /// 2. FPEM locations.
    /// 3. Gain Settings.
    /// 4. Configuration Settings.
    /// </summary>
    /// 
    internal static class InstrumentStatus
    {
        #region Private Members

        /// <summary>
        /// Stays null until InitializeInstrumentStatus is called.
        /// </summary>
        private static Interop.VORTEXHARDWARELib.HardwareConfigClass LocalSpectrometer;

        /// <summary>
        /// These signal values are kept separately from Status and are changed only through their
        /// properties, so GetNewStatusFromInstrument does not refresh them.
        /// </summary>
        private static double mMonoSignalA;
        private static double mMonoSignalB;
        private static double mMonoSignalR;

        /// <summary>
        /// Default used by the "F" format until SetNumberOfDecimalsToDisplay is called, so
        /// electronic gains show two decimals out of the box, e.g. 1.5 becomes "1.50".
        /// </summary>
        private static int mNumberToDisplay = 2;

        #endregion

        #region Public Members
        /// <summary>
        /// Status Object
        /// </summary>
        public static Interop.VORTEXHARDWARELib.INSTRUMENT_STATUS Status = new Interop.VORTEXHARDWARELib.INSTRUMENT_STATUS();

        #endregion

        #region Public Methods
        /// <summary>
        /// Set the number format for the class, used for ToString methods for signals and gains.
        /// Eg. If you pass 2 you will get 2 decimal places.
        /// </summary>
        /// <param name="NumberOfDecimalPlaces"></param>
        public static void SetNumberOfDecimalsToDisplay(int NumberOfDecimalPlaces)
        {
            mNumberToDisplay = NumberOfDecimalPlaces;
        }
        /// <summary>
        /// Returns a format string based on the mNumber to display value, must be set first.
        /// </summary>
        /// <returns></returns>
        public static string GetNumberOfDecimalsToDisplay()
        {
            // Builds a standard numeric format string, e.g. 3 gives "F3", so 12.34567 shows as
            // "12.346". A negative count makes ToString throw a FormatException when the string is
            // used.
            return "F" + mNumberToDisplay.ToString();
        }

        #endregion

        #region Public Properties

        // Signal is the A channel
        public static double MonoSignalA
        {
            get { return mMonoSignalA; }
            set { mMonoSignalA = value; }
        }
        // Reference Signal 
        public static double MonoSignalB
        {
            get { return mMonoSignalB; }
            set { mMonoSignalB = value; }
        }
        public static double MonoSignalR
        {
            get { return mMonoSignalR; }
            set { mMonoSignalR = value; }
        }
        public static bool DynamicAlignmentEnabled
        {
            get
            {
                // The hardware reports this flag as a number, and any non-zero value counts as
                // enabled.
                return ( Status.DynamicAlignmentEnabled != 0 );
            }
        }

        #endregion

        /// <summary>
        /// Sets the spectrometer that the status is read from.
        /// </summary>
        /// <param name="aSpectrometer">The spectrometer hardware configuration object.</param>
        public static void InitializeInstrumentStatus(Interop.VORTEXHARDWARELib.HardwareConfigClass aSpectrometer)
        {
            // Must be called before GetNewStatusFromInstrument, otherwise there is no spectrometer
            // to read from.
            LocalSpectrometer = aSpectrometer;
        }

        /// <summary>
        /// Gets new values for the Instrument for the following:
        /// 1. Signal Values.
        /// 2. Gain Values.
        /// 3. FPEM Values.
        /// 
        /// All values are written to the Status Structure.
        /// </summary>
        public static void GetNewStatusFromInstrument()
        {
            // Get the new Values from the instrument (DLL)
            try
            {
                // Instrument status is returned in the Status class. status struct
                LocalSpectrometer.GetStatus(ref Status);
            }
            catch (Exception Ex)
            {
                // On failure Status keeps the values from the last successful read, so callers
                // keep displaying stale data. A null spectrometer, from calling this before
                // InitializeInstrumentStatus, also ends up here as an error box.
                MessageBox.Show("Error getting status: " + Ex.Message, Application.ProductName);
            }
        }
        
        #region String Return Methods

        /// <summary>
        /// Not and individual display element, used to graph against a gain to observe the stack response.
        /// Return the stack values as a string.
        /// </summary>
        /// <returns>
        /// String representing the stack Values.
        /// </returns>
        internal static string GetPiezoStackString()
        {
            // Values are space separated after a fixed prefix, in A, B, R order, so whatever plots
            // this text relies on that order.
            return "Piezo stacks = " + Status.PiezoA.ToString() + " " + Status.PiezoB.ToString() + " " + Status.PiezoR.ToString();
        }

        /// <summary>
        /// Not and individual display element, used to graph against a piezo position to observe the gain response.
        /// Return the Mono Gain values as a string.
        /// </summary>
        /// <returns>
        /// String representing the three gain values.
        /// </returns>
        internal static string GetMonoGainString()
        {
            // Uses the same A, B, R layout as the piezo string so gains and stack positions can be
            // plotted against each other.
            return "Mono Gain = " + Status.MonoGainA.ToString() + " " + Status.MonoGainB.ToString() + " " + Status.MonoGainR.ToString();
        }
        
        #endregion
        #region ToString Methods
        internal static string GetMonoGainA()
        {
            return Status.MonoGainA.ToString();
        }

        internal static string GetMonoGainB()
        {
            return Status.MonoGainB.ToString();
        }

        internal static string GetMonoGainR()
        {
            return Status.MonoGainR.ToString();
        }

        internal static string GetMonoElectronicGainA()
        {
            // Only the actual (electronic) gains follow the configured decimal count. The other
            // getters use default ToString formatting, which follows the current culture.
            return Status.MonoActualGainA.ToString(GetNumberOfDecimalsToDisplay()); 
        }

        internal static string GetMonoElectronicGainB()
        {
            return Status.MonoActualGainB.ToString(GetNumberOfDecimalsToDisplay());
        }

        internal static string GetMonoElectronicGainR()
        {
            return Status.MonoActualGainR.ToString(GetNumberOfDecimalsToDisplay());
        }
        
        #endregion

        #region Stack Methods

        internal static string GetPiezoStackA()
        {
            return Status.PiezoA.ToString();
        }

        internal static string GetPiezoStackB()
        {
            return Status.PiezoB.ToString();
        }

        internal static string GetPiezoStackR()
        {
            return Status.PiezoR.ToString();
        }

        internal static string GetPiezoStackVoltageA()
        {
            return Status.PiezoAVoltage.ToString();
        }

        internal static string GetPiezoStackVoltageB()
        {
            return Status.PiezoBVoltage.ToString();
        }

        internal static string GetPiezoStackVoltageR()
        {
            return Status.PiezoRVoltage.ToString();
        }

        #endregion

    }
}
