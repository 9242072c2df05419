using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Collections;
using Peltetec.FTIR.PerformanceValidationTest.Properties;
using WinIRPro;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public partial class LongTermStabilityMeasurements : PerformanceValidationMeasurement
    {
        /// <summary>
        /// When set, DoAllMeasurements only builds the name lists and skips both the instrument and
        /// the report updates.
        /// </summary>
        protected bool mListTesting = false;    //for testing.  Does not read spectra, just producing list of what should be done.
        /// <summary>
        /// When set, the instrument and document are left alone, but the LTS report values are
        /// still read from the loaded spectra.
        /// </summary>
        protected bool mReprocessing = false;    //for reprocessing saved results.  Does not collect spectra from the instrument.

        public string mStatus;

        /// <summary>
        /// Minutes between the scheduled start times of consecutive collects. It is measured from
        /// the first start, not from the end of the previous collect.
        /// </summary>
        private const double TIME_BETWEEN_STARTS = 15;  // Where we want them to start

        /// <summary>
        /// mMediumTermMeasurements 1 is the number of spectra collected in each medium term measurement
        /// </summary>
        private const int NUMBER_OF_SCANS_PER_TEST = 4;//mMediumTermMeasurements

        /// <summary>
        /// mLongTermMeasurements 2 is the number of medium term measurements in a long term measurement
        /// </summary>
        private const int NUMBER_OF_LTS_COLLECTS = 8;//mLongTermMeasurements

        public LongTermStabilityMeasurements()
        {
            mTestName = "LongTermStability";
            mTreeNodeText = Resources.LongTermStabilityTest;
        }

        public override void ClearReport()
        {
            mBaseReport = new LongTermStabilityReport();
        }

        public LongTermStabilityReport Report
        {
            get
            {
                return (LongTermStabilityReport)mBaseReport;
            }
        }

        /// <summary>
        /// Used by tests, not for anything else.
        /// </summary>
        /// <param name="testing"></param>
        public LongTermStabilityMeasurements(bool testing)
        {
            mListTesting = testing;
        }

        private bool CollectingDataFromInstrument
        {
            get
            {
                return (!mListTesting && !mReprocessing);
            }
        }

        protected override void PreCollect()
        {
        }

        protected string LTSSaveTestFileName
        {
            get
            {
                return GetBSPFolder + "\\" + ResultsFileName();
            }
        }

        /// <summary>
        /// Do MTS 1
        /// Find the average of 
        ///   mMediumTermMeasurements 1 is the number of spectra collected in each medium term measurement
        ///   and calculates the %T, and records that in the value for MTS 1. "Close" the document (don't close the application). 
        ///   This procedure will be done a total of 8 times in a row. 
        /// </summary>
        protected override void Collect()
        {
            // Errors are logged here and rethrown, so the caller still sees the failure.
            try
            {
                DateTime startTime = DateTime.Now;

                mStatus = Resources._Status_startingmts;

                String methodPath = GetCLMFolder() + "\\" + GetMethodName();
                
                // The method must be loaded before the save below, because the save fixes the file
                // name and folder used by the later saves with an empty name.
                LoadCLMFile(methodPath, LTSSaveTestFileName);

                // Save the filename and data path before hand.  We will be saving and closing the document many times in the measurement.
                mStdDoc.Save(LTSSaveTestFileName, true);
                // The first collect is at startTime, and the rest are scheduled from it in fixed
                // 15 minute steps.
                DoAllMeasurements(NUMBER_OF_LTS_COLLECTS, startTime, TIME_BETWEEN_STARTS);

                mStatus = Resources._Status_Completed;

            }
            catch (Exception e)
            {
                logger.ErrorException("Long Term Stability Collect", e);
                throw;
            }

        }

        public override void ReprocessTest(string bspPath)
        {
            // The results file is looked up beside the given path, whatever file name that path
            // has.
            String resultFile = System.IO.Path.GetDirectoryName(bspPath) + "\\" + ResultsFileName();
            LoadBSPFile(resultFile);

            // The MTS spreads are taken from the saved spectra before the lists are replayed.
            DoAllMTSReports();

            // This must be set before DoAllMeasurements so nothing is collected. An interval of 0
            // makes every WaitUntil return at once.
            mReprocessing = true;
            DoAllMeasurements(NUMBER_OF_LTS_COLLECTS, DateTime.Now, 0.0);

            Report.CalcPassFails();
        }
          
        /// <summary>
        /// Do the measurements and both print a method that describes the measurements and return the result in a List<List<String>> object.
        ///<para>
        ///     .Item[0] List List of the names in the order the measurements are done (the spectrum names)
        ///</para>
        ///<para>
        ///     .Item[1] List List of the names of the spectrum that the 
        ///         name of the spectrum that was used to calculate the ratio from.
        ///         If empty, the spectrum was not ratioed.
        ///         It is not the name of a parent.  That is due to the way the spectra are stored in the folder of test results
        ///         and the backgrounds do not have any values stored there.
        ///</para>
        /// </summary>
        /// <param name="TotalMediums"></param>
        /// <param name="startTime"></param>
        /// <param name="iTimePeriodBetweenMeasuresInMinutes"></param>
        /// <returns>List<List<String>> of the names, a list of the element that the name is ratioed to, if any</returns>
        internal List<List<string>> DoAllMeasurements(int TotalMediums, DateTime startTime, double iTimePeriodBetweenMeasuresInMinutes)
        {
            //The list names holds all the spectrum names, in the order that they will be placed
            List<string> names = new List<string>();
            //The list ratioedTo is used for testing purposes.  
            //  It has the name of the spectrum that was used to calculate the ratio from.
            //  If empty, the spectrum was not ratioed.
            //  It is not the name of a parent.  That is due to the way the spectra are stored in the folder of test results
            //  and the backgrounds do not have any values stored there.
            List<string> ratioedTo = new List<string>();

            //This loops collects all the spectRa for the medium term measurements and times the collects to take place
            //15 minutes apart.
            for (int i = 0; i <= (TotalMediums * NUMBER_OF_SCANS_PER_TEST); i++)
            {
                // After a stop, the remaining iterations do nothing, and the lists returned are
                // only partly built.
                if (!mStopTest)
                {
                    // The time is computed from startTime rather than chained, so a slow collect
                    // does not push back the later ones.
                    DateTime mNextMedium = startTime.AddMinutes(iTimePeriodBetweenMeasuresInMinutes * i);
                    //Wait until the next collect is to occur
                    WaitUntil(mNextMedium);
                    MeasureABackground(names, ratioedTo);

                    //The first collect is both an LTS and an MTS memeasurement so it is different.
                    if (i == 0)
                    {
                        GenerateFirstLTSMTSBackground(names, ratioedTo);
                    }
                    else
                    {
                        // This slot is the background just measured, so it must be taken before
                        // CopyBackgroundAsLTSMTS appends two more entries.
                        int iRatioSolution = names.Count - 1;
                        // For i from 1 to 4 the set is 0, and for i from 5 to 8 it is 1. So i = 4
                        // is ratio 4 of set 1, and i = 5 is ratio 1 of set 2.
                        int iSetNumber = (i - 1) / NUMBER_OF_SCANS_PER_TEST;
                        int iRatioInSet = (i - 1) % NUMBER_OF_SCANS_PER_TEST;
                        
                        //The every 4 scans (i%4==0) we need to do the LTS calcultion.  In the real instrument run, it would be
                        //LTS = MTS Set 1 Background / LTS Background
                        if ((i % NUMBER_OF_SCANS_PER_TEST) == 0)
                        {
                            // This runs before GenerateARatio. The raw background is copied out as
                            // the next set's background before it is ratioed and renamed in place.
                            CopyBackgroundAsLTSMTS(names, ratioedTo, iSetNumber);
                        }

                        //The result of the calculation is put into the name for the spectra so it is easier to keep track of.
                        GenerateARatio(names, ratioedTo, iRatioSolution, iSetNumber, iRatioInSet);
                    }
                }
            }

            //Return the two lists as a way to give the testing information about the collection steps.
            List<List<string>> results = new List<List<string>>();
            results.Add(names);
            results.Add(ratioedTo);
            return results;
        }

        /// <summary>
        /// This turns the single first measurement into two entries: index 0 is "MTS Set 1
        /// Background" and index 1 is "LTS Background". Neither entry is ratioed.
        /// </summary>
        private void GenerateFirstLTSMTSBackground(IList<string> names, IList<string> ratioedTo)
        {
            names[names.Count - 1] = Resources.MTS + " " + MakeSetName(0) + " " + Resources.Background;
            names.Add(names[names.Count - 1]);
            names[names.Count - 1] = Resources.LTS + " " + Resources.Background;

            ratioedTo[ratioedTo.Count - 1] = "";
            ratioedTo.Add(ratioedTo[ratioedTo.Count - 1]);
            ratioedTo[ratioedTo.Count - 1] = "";

            if (CollectingDataFromInstrument)
            {
                // The copy gets the LTS name, and the original spectrum is renamed to the set 1
                // background.
                MoveToLTS(Resources.Background, names[names.Count - 1]);
                mStdDoc.GetSpectra(Resources.Background).Name = names[names.Count - 2];
            }
        }

        /// <summary>
        /// This appends the next set's background, then "LTS n", which is that background ratioed
        /// to "LTS Background" (always names[1]).
        /// </summary>
        private void CopyBackgroundAsLTSMTS(IList<string> names, IList<string> ratioedTo, int iSetNumber)
        {
            names.Add(names[names.Count - 1]);
            names[names.Count - 1] = Resources.MTS + " " + Resources.Set + " " + (iSetNumber + 2) + " " + Resources.Background;
            names.Add(names[names.Count - 1]);
            names[names.Count - 1] = Resources.LTS + " " + (iSetNumber + 1);

            //This is a background so it has not ratioed to anything
            ratioedTo.Add(ratioedTo[ratioedTo.Count - 1]);
            ratioedTo[ratioedTo.Count - 1] = "";
            //the spectrum is ratioed to the background.

            ratioedTo.Add(ratioedTo[ratioedTo.Count - 1]);
            ratioedTo[ratioedTo.Count - 1] = names[1];

            if (CollectingDataFromInstrument)
            {
                MoveToLTS(Resources.Background, names[names.Count - 1]);
                // The copy named last is pasted first. Both copies are taken from the still
                // unratioed "Background" spectrum.
                MoveToLTS(Resources.Background, names[names.Count - 2]);
                TransformTheSpectrum(names[names.Count - 1], ratioedTo[ratioedTo.Count - 1]);
            }

            //Report what the MTS was.
            if (!mListTesting)
            {
                DoLTSReport(iSetNumber, names[names.Count - 1]);
            }
        }

        /// <summary>
        /// This renames the just measured background to "Set s Ratio r" and ratios it to the
        /// background at the start of its block.
        /// </summary>
        private void GenerateARatio(IList<string> names, IList<string> ratioedTo, int iRatioSolution, int iSetNumber, int iRatioInSet)
        {
            //Name the spectrum that for the results, Set x Ratio y
            names[iRatioSolution] = MTSName(iSetNumber, iRatioInSet);

            // Each block holds 6 entries: 4 ratios, the next background and an LTS. Rounding down
            // to a multiple of 6 finds the block's background. For example, slot 8 gives 8/6*6 =
            // 6, which is "MTS Set 2 Background".
            ratioedTo[iRatioSolution] = names[iRatioSolution / (2 + NUMBER_OF_SCANS_PER_TEST) * (2 + NUMBER_OF_SCANS_PER_TEST)];
            // Here the spectrum is ratioed while it is still named Background, and it is renamed
            // only afterwards.
            if (CollectingDataFromInstrument)
            {
                TransformTheSpectrum(Resources.Background, ratioedTo[iRatioSolution]);
                mStdDoc.GetSpectra(Resources.Background).Name = names[iRatioSolution];
            }
        }

        /// <summary>
        /// The set and ratio indexes are zero based, so MTSName(0, 3) is "Set 1 Ratio 4".
        /// DoMTSReport looks spectra up by this same text.
        /// </summary>
        private static string MTSName(int iSetNumber, int iRatioInSet)
        {
            return MakeSetName(iSetNumber) + " " + Resources.Ratio + " " + (iRatioInSet + 1) + "";
        }

        private static string MakeSetName(int iSetNumber)
        {
            return Resources.Set + " " + (iSetNumber + 1);
        }


        /// <summary>
        /// Transforms a spectrum using Ratio, To.  Removes the unused portion of the spectra.
        /// </summary>
        /// <param name="spectrumName"></param>
        /// <param name="ratioTo"></param>
        private void TransformTheSpectrum(string spectrumName, string ratioTo)
        {
            mStdDoc.Select(spectrumName);

            IRatio xfRatio = (IRatio)mStdDoc.CreateTransform("Ratio");
            xfRatio.To = 0;
            xfRatio.NoiseLevelRatio = "Auto";
            // The reference is addressed by the identifier of a spectrum already in the document,
            // not by a file on disk.
            xfRatio.BackgroundFilename = "CURRENT(" + mStdDoc.GetSpectra(ratioTo)._Identifier + ")";
            mStdDoc.Transform(xfRatio, 1);

            mStdDoc.Select(spectrumName);
            ITruncate xfTrunc = (ITruncate)mStdDoc.CreateTransform("Truncate");
            xfTrunc.Edges(400, 6000);
            mStdDoc.Transform(xfTrunc, 1);

            mStdDoc.Select(spectrumName);
            object xfA2T = mStdDoc.CreateTransform("A2T");
            mStdDoc.Transform(xfA2T, 1);
        }

        protected override void PostCollect()
        {
            DoAllMTSReports();
        }
        
        /// <summary>
        /// This needs every "Set s Ratio r" spectrum for all 8 sets to be present. A missing one
        /// fails in DoMTSReport, which rethrows.
        /// </summary>
        public void DoAllMTSReports()
        {
            for (int iSetNumber = 0; iSetNumber < NUMBER_OF_LTS_COLLECTS; iSetNumber++)
            {
                DoMTSReport(iSetNumber);
            }
        }


        protected override void Calculate()
        {
        }

        public override void CalculateReportResults()
        {
            try
            {
                Report.CalcPassFails();
            }
            catch (Exception e)
            {
                logger.ErrorException("Process Long term Stability results", e);
                throw;
            }
        }

        protected override string GetMethodName()
        {
            StringBuilder bldr = new StringBuilder(Resources.LTS);

            bldr.Append(ModelAsFileName());
            bldr.Append(METHOD_EXT);
            return bldr.ToString();
        }


        /// <summary>
        /// Grabs all the data from the spectra for the report and put it in the appropriate area of the report.
        /// </summary>
        private void DoLTSReport(int iSetNumber, string name)
        {
            try
            {
                ISpectrum soln = mStdDoc.GetSpectra(name);
                IYData idata = (IYData)soln.Spectrum;
                // The point index is wavenumber divided by point spacing, with the fraction
                // dropped. For example, 1000 / 1.93 = 518.1 gives 518. DoMTSReport rounds instead,
                // and gives 518 here as well.
                int index = (int)(Report.Specification.Wavenumber / idata.PtSep);

                StabilityTimeResult stabPnt = Report.LongTermStabilityTimeResults[iSetNumber];
                stabPnt.Result = idata.get_ValueAtIndex(index);

                IProperty prop = (IProperty)soln.get_Properties("Time");
                stabPnt.ResultTime = (string)prop.Value;
                stabPnt.Name = soln.Name;

                // The MTS time for a set is taken from that set's LTS spectrum, because
                // DoMTSReport sets no time.
                Report.MediumTermStabilityTimeResults[iSetNumber].ResultTime = stabPnt.ResultTime;
            }
            catch (Exception e)
            {
                logger.ErrorException("DoLTSReport", e);
                throw;
            }
        }

        public void DoMTSReport(int iSetNumber)
        {
            try
            {
                // The starting values assume results fall between 0 and 200. The stored spread is
                // max − min over the set's 4 ratios, for example 100.3 − 99.8 = 0.5.
                double max = 0;
                double min = 200;
                for (int i = 0; i < NUMBER_OF_SCANS_PER_TEST; i++)
                {
                    ISpectrum soln = mStdDoc.GetSpectra(MTSName(iSetNumber, i));
                    IYData idata = (IYData)soln.Spectrum;
                    int index = (int)Math.Round(Report.Specification.Wavenumber / idata.PtSep);

                    double result = idata.get_ValueAtIndex(index);
                    if (result > max)
                    {
                        max = result;
                    }
                    if (result < min)
                    {
                        min = result;
                    }
                }

                StabilityTimeResult stabPnt = Report.MediumTermStabilityTimeResults[iSetNumber];
                stabPnt.Result = max - min;

                stabPnt.Name = MakeSetName(iSetNumber);
            }
            catch (Exception e)
            {
                logger.ErrorException("DoMTSReport", e);
                throw;
            }
        }

        /// <summary>
        /// The spectrum is duplicated by copy and paste. Then the spectrum found by oldName is
        /// renamed, and the document is saved under its existing file name.
        /// </summary>
        private void MoveToLTS(string oldName, string newName)
        {
            mStdDoc.Select(oldName);
            mStdDoc.Copy();
            mStdDoc.Paste();
            mStdDoc.SelectAll(0);
            ISpectrum spectrum = mStdDoc.GetSpectra(oldName);
            spectrum.Name = newName;
            mStdDoc.SelectAll(0);
            mStdDoc.Save("", true);
        }

        #region Printing
        public override string  GetReportSummary()
        {
       	    // The Replace calls act on the whole builder. The first row's placeholders are filled
       	    // before the second row is appended, so the order matters.
       	    StringBuilder sb= new StringBuilder();
            string line = @"<tr><td>%Title%</td><td>%Pass%</td></tr>";
            
  	        sb.AppendLine(line);
            sb.Replace("%Title%", "Medium Term Stability (1 hour)");
            sb.Replace("%Pass%", Report.OneHourPassFail.ToString());

      	    sb.AppendLine(line);
            sb.Replace("%Title%", "Long Term Stability (8 hour)");
            sb.Replace("%Pass%", Report.EightHourPass.ToString());

            return sb.ToString();
        }

        #endregion


        /// <summary>
        /// Wait until the given time is reached or the test is stopped.
        /// </summary>
        /// <param name="mNextMedium"></param>
        private void WaitUntil(DateTime mNextMedium)
        {
            // The wait polls every 100 ms, so a stop is seen within about that long. A time
            // already past returns at once.
            mStatus = Resources._Status_waiting + mNextMedium.ToShortTimeString();
            while (mNextMedium.CompareTo(DateTime.Now) > 0 && !mStopTest)
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        public override string ResultsFileName()
        {
            return @"LTS.bsp";
        }
    }
}
