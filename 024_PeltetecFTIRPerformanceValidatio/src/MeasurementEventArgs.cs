using System;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// A Measurement is currently being worked on.
    /// </summary>
    public class MeasurementEventArgs : EventArgs
    {
        private readonly string mDisplayString;
        private readonly string mCaptionName;

        /// <summary>
        /// Constructed to add string data to a PVMeasurement graph.
        /// </summary>
        /// <param name="displayString">a table of results to display</param>
        /// <param name="captionName">test name</param>
        public MeasurementEventArgs(string displayString, string captionName)
        {
            mDisplayString = displayString;
            mCaptionName = captionName;
        }

        public string DisplayString
        {
            get
            {
                return mDisplayString;
            }
        }

        public string CaptionName
        {
            get
            {
                return mCaptionName;
            }
        }
    }
}
