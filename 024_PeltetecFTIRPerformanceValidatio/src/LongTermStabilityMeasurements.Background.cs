using System.Collections.Generic;
using Peltetec.FTIR.PerformanceValidationTest.Properties;
using Peltetec.FTIR.TalkToResPro;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public partial class LongTermStabilityMeasurements
    {
        /// <summary>
        /// Adds the next entry, a background not ratioed to anything. When collecting, the host
        /// takes a background, it is named Background and the document is saved.
        /// </summary>
        private void MeasureABackground(IList<string> names, IList<string> ratioedTo)
        {
            names.Add(Resources.Background);
            ratioedTo.Add("");

            if (CollectingDataFromInstrument)
            {
                if (mScan == null)
                {
                    mScan = TalkToResProFactory.talkToResPro.TheScan;
                }
                mStdDoc.Background(mScan, "CURRENT");
                mStdDoc.Spectrum.Name = Resources.Background;
                mStdDoc.SelectAll(0);
                mStdDoc.Save("", true);
            }
        }
    }
}
