/*
 * Measures short-term stability. Collect takes, for each scan group, a background and a sample
 * scan and names them with the group number. PostCollect then runs Calculate, which reads the
 * sample spectra back by those same names. At each specified wavenumber it records the spread
 * between the lowest and highest value across the groups. CalculateReportResults then lets the
 * report compare each spread with its limit.
 */
using System;
using System.Collections.Generic;
using WinIRPro;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class ShortTermStabilityMeasurement : PerformanceValidationMeasurement
    {
        public ShortTermStabilityMeasurement()
        {
            mTestName = "ShortTermStabilityTest";
            mTreeNodeText = Resources.ShortTermStabilityTest;
        }

        public override void ClearReport()
        {
            // A new report means a new specification with defaults and empty result arrays sized
            // to its wavenumber list.
            mBaseReport =  new ShortTermStabilityReport(new ShortTermStabiltySpecification("ShortTermStability"), "Short Term Stability");
        
        }

        /// <summary>
        /// The group count comes from the current report's specification, so it follows whatever
        /// ClearReport created.
        /// </summary>
        internal int NumberofScans
        {
            get
            {
                return Report.Specification.ScanGroups;
            }
        }

        public ShortTermStabilityReport Report
        {
            get { return (ShortTermStabilityReport)mBaseReport; }
        }     

        protected override void Collect()
        {
            try
            {
                // Names are numbered from 1, e.g. group index 0 gives "… 1".
                for (int i = 0; i < NumberofScans; i++)
                {
                    if (mStopTest == false)
                    {
                        // Background single-beam          
                        mStdDoc.Background(mScan, "CURRENT");
                        if (!mStopTest)
                        {
                            ISpectrum specSB = mStdDoc.Spectrum;
                            specSB.Name = Resources.STSBackground + " " + (i + 1);
                        }

                        // The sample scan follows its background within the same group. Its name
                        // must match the one SummariseSpectrums looks up.
                        mStdDoc.Scan(mScan);
                        if (!mStopTest)
                        {
                            ISpectrum specHPL = mStdDoc.Spectrum;
                            specHPL.Name = Resources.HPL + " " + (i + 1);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.ErrorException("DoCollect", e);
                throw;
            }
        }

        /// <summary>
        /// Only Calculate runs here; the base post-collect step is not called.
        /// </summary>
        protected override void PostCollect()
        {
            Calculate();
        } 

        /// <summary>
        /// For each wavenumber, the result is max minus min over all groups at the point nearest
        /// that wavenumber. For example, values 99.8, 100.1 and 99.9 give 0.3. It needs at least
        /// one group, since index 0 is read first.
        /// </summary>
        protected override void Calculate()
        {
            List<ISpectrum> HPLSpectrums = new List<ISpectrum>();
            SummariseSpectrums(HPLSpectrums);

            // d0 holds the running minimum and d1 the running maximum per wavenumber. Both are
            // seeded from the first group so the comparisons start from a real value.
            double[] d0 = new double[Report.Specification.Specifications.Count];
            double[] d1 = new double[Report.Specification.Specifications.Count];

            try
            {
                for (int i = 0; i < Report.Specification.Specifications.Count; i++)
                {
                    IYData isp = (IYData)HPLSpectrums[0].Spectrum;
                    // The point index is wavenumber divided by point spacing. For example, 1000 /
                    // 0.5 gives index 2000.
                    int iWavenumber = (int)Math.Round(Report.Specification.Specifications[i].Wavenumber / isp.PtSep, MidpointRounding.AwayFromZero);
                    d0[i] = isp.get_ValueAtIndex(iWavenumber);
                    d1[i] = isp.get_ValueAtIndex(iWavenumber);
                } 

                for (int i = 0; i < NumberofScans; i++)
                {
                    IYData isp = (IYData)HPLSpectrums[i].Spectrum;
                    for (int j = 0; j < Report.Specification.Specifications.Count; j++)
                    {
                        int iWavenumber = Convert.ToInt32(Report.Specification.Specifications[j].Wavenumber / isp.PtSep);

                        double alpha = isp.get_ValueAtIndex(iWavenumber);
                        if (alpha < d0[j]) d0[j] = alpha;
                        if (alpha > d1[j]) d1[j] = alpha;
                    }
                }

                for (int i = 0; i < Report.Specification.Specifications.Count; i++)
                {
                    double dResult = d1[i] - d0[i];
                    // The spread is stored in the report, where CalcPassFails later tests it
                    // against the limit.
                    Report.mResults[i] = dResult;
                }
            }
            catch (Exception e)
            {
                logger.ErrorException("PostCollect", e);
                throw;
            }            
        }

        public override void CalculateReportResults()
        {
            try
            {
                Report.CalcPassFails();
            }
            catch (Exception e)
            {
                logger.ErrorException("CalculateReportResults", e);
                throw;
            }
        }

        /// <summary>
        /// Fetches the sample spectra by the names Collect gave them, in group order, so list index
        /// i matches group i + 1.
        /// </summary>
        private void SummariseSpectrums(ICollection<ISpectrum> HPLSpectrums)
        {
            for (int i = 0; i < NumberofScans; i++)
            {
                String strName = Resources.HPL + " " + (i + 1);
                ISpectrum miSpec = mStdDoc.GetSpectra(strName);

                HPLSpectrums.Add(miSpec);
            }
        }
    }
}
