/*
 * Holds one stability point for the report: a spectrum or set name, a time as text, a numeric
 * result and a pass/fail mark. DoLTSReport fills the name, time and result from an LTS spectrum,
 * and DoMTSReport stores a set's max-minus-min spread.
 */
using System;
using System.Xml.Serialization;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    [Serializable()]
    public class StabilityTimeResult
    {
        private string mName;

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// Copied as text from the spectrum's "Time" property; DoLTSReport also copies it into the
        /// matching medium-term entry.
        /// </summary>
        private string mResultTime;

        public string ResultTime
        {
            get { return mResultTime; }
            set { mResultTime = value; }
        }

        public double mResult;

        public double Result
        {
            get { return mResult; }
            set { mResult = value; }
        }

        private TestPassed mPassFail;

        public TestPassed PassFail
        {
            get { return mPassFail; }
            set { mPassFail = value; }
        }
        private bool mHidePassFailColumns = false;

        public bool HidePassFailColumns
        {
            get { return mHidePassFailColumns; }
            set { mHidePassFailColumns = value; }
        }
    }
}
