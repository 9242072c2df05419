/*
 * Holds the results of an FTIR energy test: Igram voltage, thermal drift, three band-energy ratios
 * and, by default, ten peak-to-peak and ten RMS signal-to-noise scans. The caller writes the
 * measured values into a report and then calls CalcPassFail. That call compares each value with
 * limits read from a specification node, lowering the noise limits by a reduction factor when the
 * global switch is on, and fills average, deviation and RSD aggregates. The results are then
 * copied into DataSet tables or substituted into a text template. Subclasses differ only in the
 * specification node, the captions, the reduction factor and whether the short or the long noise
 * limits apply.
 */
using System;
using NLog;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Peltetec.Arithmetic;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// Base class for all the Energy Tests
    /// </summary>
    public abstract class EnergyTestReport : BaseTestReport
    {
        /// <summary>
        /// Reduction for the standard reports: ApplyReductionFactor keeps 55% of a limit, so a
        /// limit of 1000 becomes 550.
        /// </summary>
        protected const double SNR_REDUCTION_FACTOR = 0.45;

        /// <summary>
        /// Fraction removed from limits in the reflect microscope reports, so a limit of 1000
        /// becomes 750.
        /// </summary>
        protected const double SCOPE_REDUCTION_FACTOR = 0.25;

        protected const String ENERGY_TEST_NAME = "EnergyTest.xml";

        /// <summary>
        /// Set by the caller before CalcPassFail. It passes only when strictly below
        /// Specification.IGramVoltage.
        /// </summary>
        protected double mIgramVoltage;
        /// <summary>
        /// These flags keep the default TestPassed value until CalcPassFail or ReportSetTestAll
        /// assigns them. ReportPassed reads them as stored.
        /// </summary>
        protected TestPassed mPassIgramVoltage;
        protected TestPassed mPassEnergyShape6000_4000;
        protected TestPassed mPassEnergyShape4000_1000;
        protected TestPassed mPassEnergyShape_150_Max;

        /// <summary>
        /// Measured band-energy ratios. The first must exceed its limit, and the other two must
        /// stay below theirs.
        /// </summary>
        protected double mEnergyShape6000_4000;
        protected double mEnergyShape4000_1000;
        protected double mEnergyShape_150_Max;

        /// <summary>
        /// Passes only when strictly between the lower and upper drift limits, so a value equal to
        /// either bound fails.
        /// </summary>
        protected double mDriftOneMin;
        protected TestPassed mPassDriftOneMin;

        /// <summary>
        /// the sig/noise calculation based on the RMS
        /// </summary>
        protected List<EnergyReportResult> mRMSResult = new List<EnergyReportResult>();

        /// <summary>
        /// The sig/noise calculation based on the Peak to Peak measurement
        /// </summary>
        protected List<EnergyReportResult> mPeakToPeakResult = new List<EnergyReportResult>();

        /// <summary>
        /// Aggregates written in place by CalculateStatsOfResults during CalcPassFail. The
        /// instances are kept, so references handed out earlier see the new values.
        /// </summary>
        protected EnergyStatsReportResult mPeaktoPeakStats = new EnergyStatsReportResult();

        protected EnergyStatsReportResult mRMSStats = new EnergyStatsReportResult();

        /// <summary>
        /// Titles for the two stats rows. The subclass supplies them through the constructor, and
        /// CalculateStatsOfResults copies each into its stats result.
        /// </summary>
        protected string mSigNoisePeakToPeak1;
        protected string mSigNoiseRMS1;

        /// <summary>
        /// Captions substituted into the template. The NIR report overwrites them with its own band
        /// pairs.
        /// </summary>
        protected string mEnergyShape6000_4000_Label = "4000/2000";
        protected string mEnergyShape4000_1000_Label = "2000/1000";
        protected string mEnergyShape150_Max_Label = "150/max";

        /// <summary>
        /// Shared by every report instance. Table-fill failures are logged here instead of being
        /// rethrown.
        /// </summary>
        protected static NLog.Logger logger = NLog.LogManager.GetLogger("PerformanceValidation");

        protected double[] mIgramSpectArray;

        #region Testing Properties
        /// <summary>
        /// Actual value of Igram voltage
        /// </summary>
        public double IGramVoltage
        {
            get { return mIgramVoltage; }
            set { mIgramVoltage = value; }
        }

        /// <summary>
        /// Passed or failed
        /// </summary>
        public TestPassed IGramVoltagePass
        {
            get { return mPassIgramVoltage; }
        }

        /// <summary>
        /// Passed or failed energy 4000/2000 or 6667/5000
        /// </summary>
        public TestPassed PassEnergyShape6000_4000
        {
            get { return mPassEnergyShape6000_4000; }
        }

        /// <summary>
        /// Passed or failed
        /// </summary>
        public TestPassed PassEnergyShape4000_1000
        {
            get { return mPassEnergyShape4000_1000; }
        }

        /// <summary>
        ///  Passed or failed
        /// </summary>
        public TestPassed Shape150MaxPass
        {
            get { return mPassEnergyShape_150_Max; }
        }

        /// <summary>
        /// string for 4000/2000 or 6667/5000 title
        /// </summary>
        public string EnergyShape6000_4000_Label
        {
            get { return mEnergyShape6000_4000_Label; }
            set { mEnergyShape6000_4000_Label = value; }
        }

        /// <summary>
        ///  string for 2000/1000 or 5000/4000 title
        /// </summary>
        public string EnergyShape4000_1000_Label
        {
            get { return mEnergyShape4000_1000_Label; }
            set { mEnergyShape4000_1000_Label = value; }
        }

        /// <summary>
        /// string for 150/max title
        /// </summary>
        public string EnergyShape150_Max_Label
        {
            get { return mEnergyShape150_Max_Label; }
            set { mEnergyShape150_Max_Label = value; }
        }

        /// <summary>
        /// 4000/2000 or 6667/5000
        /// </summary>
        public double EnergyShape6000_4000
        {
            get { return mEnergyShape6000_4000; }

            set { mEnergyShape6000_4000 = value; }
        }

        /// <summary>
        /// 2000/1000 or 5000/4000
        /// </summary>
        public double EnergyShape4000_1000
        {
            get { return mEnergyShape4000_1000; }

            set
            {
                mEnergyShape4000_1000 = value;
            }
        }

        /// <summary>
        /// 150/max or 2000/max
        /// </summary>
        public double EnergyShape150_Max
        {
            get { return mEnergyShape_150_Max; }
            set { mEnergyShape_150_Max = value; }
        }

        /// <summary>
        /// Thermal drift one minute
        /// </summary>
        public double DriftOneMin
        {
            get { return mDriftOneMin; }
            set { mDriftOneMin = value; }
        }


        /// <summary>
        /// Drift 1 min passed or failed
        /// </summary>
        public TestPassed DriftOneMinPass
        {
            get { return mPassDriftOneMin; }
        }

        /// <summary>
        /// Rms results
        /// </summary>
        public List<EnergyReportResult> RMS
        {
            get { return mRMSResult; }
            // The list can be replaced, but CalcPassFail, ReportSetTestAll and
            // TransferResultsToReport index it up to NumberOfScans. A shorter list therefore
            // throws ArgumentOutOfRangeException.
            set { mRMSResult = value; }
        }

        /// <summary>
        /// peak to peak results
        /// </summary>
        public List<EnergyReportResult> PeakToPeak
        {
            get { return mPeakToPeakResult; }
            set { mPeakToPeakResult = value; }
        }

        /// <summary>
        /// peak to peak stats
        /// </summary>
        public EnergyStatsReportResult PeakToPeakStatistics
        {
            get { return mPeaktoPeakStats; }
            set { mPeaktoPeakStats = value; }
        }

        public EnergyStatsReportResult RMSStatistics
        {
            get { return mRMSStats; }
            set { mRMSStats = value; }
        }

        /// <summary>
        /// calculate average std dev and rsd
        /// </summary>
        public void CalculateStats(List<EnergyReportResult> GivenList, out double Average, out double StdDev, out double rsd)
        {
            // Copies only the Result of each entry into the array handed to Statistical. Title and
            // Specifcation play no part in the statistics.
            double[] doubleList = new double[GivenList.Count];
            for (int index = 0; index < GivenList.Count; index++)
            {
                doubleList[index] = GivenList[index].Result;
            }

            Statistical StatFunc = new Statistical(doubleList);
            Average = StatFunc.Average;
            StdDev = StatFunc.StandardDeviation;
            // RSD is the standard deviation as a percentage of the mean: an average of 200 with a
            // deviation of 10 gives 5. A zero average gives infinity or NaN here rather than an
            // exception, because this is double division.
            rsd = 100.0 * StdDev / Average;
        }

        public bool AveragePassed(List<EnergyReportResult> givenList)
        {
            // Recomputes a plain mean instead of reading the stats object, so the result does not
            // depend on CalculateStatsOfResults having run.
            double average = 0.0;
            foreach (EnergyReportResult r in givenList)
            {
                average += r.Result;
            }
            // An empty list makes this 0/0, which is NaN, and the first-element access below then
            // throws.
            average = average / givenList.Count;

            // Only the first entry's limit is used, and CalcPassFail writes that same limit into
            // every entry. Before CalcPassFail the limit is 0, so any positive average passes.
            // Example: results 90, 100 and 110 against a limit of 95 give a mean of 100 and pass.
            return (average > givenList[0].Specifcation);
        }

        #endregion

        /// <summary>
        /// The subclass constructor body runs after this one, so mSpecification is still unset
        /// here. Only the result lists are built, with one RMS entry and one peak-to-peak entry per
        /// scan.
        /// </summary>
        public EnergyTestReport(string peakToPeakname, string RMSName, string reportTitle)
            : base(reportTitle)
        {
            mSigNoisePeakToPeak1 = peakToPeakname;
            mSigNoiseRMS1 = RMSName;
            // NumberOfScans is virtual, so an override already sizes the lists here, even though
            // this runs before the subclass constructor body.
            MakeEnergyReportResults();
        }

        /// <summary>
        /// Lowers a signal-to-noise limit only while the global ApplyRedutionFactor switch is on.
        /// With the switch off the limit is returned unchanged, and subclasses override this to use
        /// a different fraction.
        /// </summary>
        protected virtual double ApplyReductionFactor(double p)
        {
            if (PerformanceValidationMeasurement.ApplyRedutionFactor)
            {
                return p - p * SNR_REDUCTION_FACTOR;
            }
            return p;
        }

        public virtual void CalcPassFail()
        {
            // Strict comparison: a voltage equal to the limit fails.
            mPassIgramVoltage = mIgramVoltage < Specification.IGramVoltage;

            //init these 2 values
            double PeakToPeakSpec;
            double RMSSpec;
            // Both noise limits come from the same duration: the five-second pair for short
            // reports, or the one-minute pair when a subclass overrides IsShortSpec to return
            // false.
            if (IsShortSpec())
            {
                PeakToPeakSpec = ApplyReductionFactor(Specification.PeakToPeak_FiveSec);
                RMSSpec = ApplyReductionFactor(Specification.RMS_FiveSec);
            }
            else
            {
                PeakToPeakSpec = ApplyReductionFactor(Specification.PeakToPeak_OneMin);
                RMSSpec = ApplyReductionFactor(Specification.RMS_OneMin);
            }

            // Each scan entry stores the limit it was judged against, so the tables and template
            // can show it. A scan passes only when its result is strictly above that limit.
            for (int i=0;i < NumberOfScans; i++)
            {
                mPeakToPeakResult[i].Specifcation = PeakToPeakSpec;
                mPeakToPeakResult[i].mPassFail = mPeakToPeakResult[i].Result > PeakToPeakSpec;

                mRMSResult[i].Specifcation = RMSSpec;
                mRMSResult[i].mPassFail = mRMSResult[i].Result > RMSSpec;
            }

            // Runs after the loop, so the stats rows use the same reduced limits as the individual
            // scans. The stats pass compares the average with that limit.
            CalculateStatsOfResults(mPeakToPeakResult, mSigNoisePeakToPeak1, PeakToPeakSpec, mPeaktoPeakStats);
            CalculateStatsOfResults(mRMSResult, mSigNoiseRMS1, RMSSpec, mRMSStats);
           
            mPassDriftOneMin = (mDriftOneMin < Specification.Drift_OneMinUpper) &&
                                     (mDriftOneMin > Specification.Drift_OneMinLower);

            // Ratio limits are never reduced. The first ratio must exceed its lower limit, and the
            // other two must fall below their upper limits.
            mPassEnergyShape6000_4000 = mEnergyShape6000_4000 > Specification.E6000_4000;

            mPassEnergyShape4000_1000 = mEnergyShape4000_1000 < Specification.E4000_1000;

            mPassEnergyShape_150_Max = mEnergyShape_150_Max < Specification.E150;
        }

        // subclasses with a long measurement use the one minute spec
        protected virtual bool IsShortSpec()
        {
            return true;
        }

        /// <summary>
        /// calculates the stats of a result list and puts it into a stat result
        /// </summary>
        protected void CalculateStatsOfResults(List<EnergyReportResult> GivenResultList, string title, double Specification, EnergyStatsReportResult statResult)
        {
            // Writes into the caller's stats object instead of creating a new one, so the instance
            // held by the report is updated.
            double Average, StdDev, rsd;
            CalculateStats(GivenResultList, out Average, out StdDev, out rsd);
            statResult.Average = Average;
            statResult.StdDev = StdDev;
            statResult.RSD = rsd;
            statResult.Title = title;
            // Strictly greater: an average exactly at the limit fails.
            statResult.mPassFail = (statResult.Average > Specification);
            statResult.StatsSpec = Specification;
        }

        #region Properties

        /// <summary>
        /// Sizes the result lists once in the constructor and bounds every loop over them. An
        /// override must therefore return the same value for the life of the report.
        /// </summary>
        public virtual int NumberOfScans
        {
            get
            {
                return 10;
            }
        }

        public EnergyTestSpecification Specification
        {
            // Casts the stored base specification. It is null until the subclass constructor
            // assigns mSpecification, and a specification that is not an EnergyTestSpecification
            // makes this cast throw InvalidCastException.
            get { return ((EnergyTestSpecification)mSpecification); }
        }

        public double[] IgramSpectArray
        {
            get { return mIgramSpectArray; }
            set { mIgramSpectArray = value; }
        }

        #endregion

        private void MakeEnergyReportResults()
        {
            for (int i = 0; i < NumberOfScans; i++)
            {
                mRMSResult.Add(new EnergyReportResult());
                mPeakToPeakResult.Add(new EnergyReportResult());
            }
        }

        /// <summary>
        /// Fixed sample values for the unit tests. Only Result and Title are set, so CalcPassFail
        /// must still run to store limits and pass flags.
        /// </summary>
        public void ReportTestWithFakeData()
        {
            mIgramVoltage = -7.5;

            mIgramSpectArray = new double[] { 0.1, 1.0, 2.0, 0.1, 1.0, 2.0 };

            mDriftOneMin = 99.9;
            mEnergyShape_150_Max = .5;
            mEnergyShape6000_4000 = .4;
            mEnergyShape4000_1000 = .2;

            for (int index = 0; index < NumberOfScans; index++)
            {
                mPeakToPeakResult[index].Result = .1;
                mPeakToPeakResult[index].Title = index.ToString();

                mRMSResult[index].Result = .05;
                mRMSResult[index].Title = index.ToString();
            }
        }

        /// <summary>
        /// all passed
        /// </summary>
        public override TestPassed ReportPassed
        {
            get
            {
                // Reads the flags as of the last CalcPassFail or ReportSetTestAll, but recomputes
                // the two signal-to-noise averages on every read. The per-scan flags and the stats
                // PassFail values take no part.
                return (mPassIgramVoltage &&
                        mPassDriftOneMin && 
                        AveragePassed(mRMSResult) && 
                        AveragePassed(mPeakToPeakResult) &&
                        mPassEnergyShape6000_4000 &&
                        mPassEnergyShape4000_1000 &&
                        mPassEnergyShape_150_Max);
            }
        }

        /// <summary>
        /// make te list with only the average results. To be filled into a table.
        /// </summary>
        public static List<EnergyStatsReportResult> MakeStatsTable(EnergyTestReport relevantReport)
        {
            // Peak-to-peak comes first and RMS second, and FillEnergyStatsTable writes rows in
            // list order. The entries are the report's own objects, not copies.
            List<EnergyStatsReportResult> retList = new List<EnergyStatsReportResult>();

            retList.Add(relevantReport.PeakToPeakStatistics);
            retList.Add(relevantReport.RMSStatistics);

            return retList;
        }

        public static void FillEnergyStatsTable(List<EnergyStatsReportResult> list, EnergyTestDataSet dataSet, string TableName, EnergyTestReport report)
        {
            // This check runs outside the try block, so a null or empty table name reaches the
            // caller as an exception instead of being logged.
            CheckHasTableName(TableName);
            try
            {
                // A name not found in the dataset yields null, which then fails on Rows and is
                // logged by the catch below.
                DataTable table = dataSet.Tables[TableName];

                // Clearing first makes a refill replace the previous rows instead of appending to
                // them.
                table.Rows.Clear();

                //attach the new array of objects to the new row
                object[] items = new object[table.Columns.Count];

                // The table needs at least seven columns in this order. With fewer,
                // IndexOutOfRangeException is thrown and logged, and the rows added so far stay in
                // place. One items array serves every row because assigning ItemArray copies the
                // values into the row.
                for (int index = 0; index < list.Count; index++)
                {
                    items[0] = list[index].PassFail;
                    items[1] = list[index].Average;
                    items[2] = list[index].RSD;
                    items[3] = list[index].StdDev;
                    items[4] = list[index].Title;
                    items[5] = list[index].StatsSpec;
                    // The same hidden-pass value from the report is written on every row.
                    items[6] = report.mSpecPassFailHidden;

                    DataRow row = table.NewRow();
                    row.ItemArray = items;

                    table.Rows.Add(row);
                }
            }
            catch (Exception e)
            {
                // Any failure inside the fill is logged and swallowed. The caller is left with a
                // partly filled or empty table and no exception.
                logger.ErrorException("EnergyTestReport.FillEnergyStatsTable(): Filling in Energy Test Stats data table Failed", e);
            }
        }

        private static void CheckHasTableName(string TableName)
        {
            // Null and empty names are both rejected with a plain Exception.
            if (String.IsNullOrEmpty(TableName))
            {
                throw new Exception(" EnergyTest Dataset table name is null");
            }
        }

        public static void FillEnergyTable(List<EnergyReportResult> list, EnergyTestDataSet dataSet, string TableName, EnergyTestReport report)
        {
            CheckHasTableName(TableName);
            try
            {
                // A missing table name yields null here, and the resulting failure is logged below
                // like any other.
                DataTable table = dataSet.Tables[TableName];

                table.Rows.Clear();

                //attach the new array of objects to the new row
                object[] items = new object[table.Columns.Count];

                // Needs at least five columns, in this order: pass flag, result, limit, title and
                // hidden flag.
                for (int index = 0; index < list.Count; index++)
                {
                    items[0] = list[index].PassFail;
                    items[1] = list[index].Result;
                    items[2] = list[index].Specifcation;
                    items[3] = list[index].Title;
                    items[4] = report.mSpecPassFailHidden;

                    DataRow row = table.NewRow();
                    row.ItemArray = items;

                    table.Rows.Add(row);
                }
            }
            catch (Exception e)
            {
                logger.ErrorException("EnergyTestReport.FillEnergyTabl(): Filling in EnergyTest data table Failed",e);
            }
        }

        /// <summary>
        /// Forces every flag to the given value for tests. With true, each scan result is also set
        /// one unit above its stored limit, so AveragePassed agrees with the flags. With false,
        /// only the flags change and the results stay as they were.
        /// </summary>
        public void ReportSetTestAll(bool setupPass)
        {
            mPassIgramVoltage = setupPass;

            mPassDriftOneMin = setupPass;

            mPassEnergyShape6000_4000 = setupPass;

            mPassEnergyShape4000_1000 = setupPass;

            mPassEnergyShape_150_Max = setupPass;

            for (int i = 0; i < NumberOfScans; i++)
            {
                mRMSResult[i].mPassFail = setupPass;
                mPeakToPeakResult[i].mPassFail = setupPass;

                if (setupPass)
                {
                    // Uses the limit stored by the last CalcPassFail, so a limit of 550 gives a
                    // result of 551. Before any CalcPassFail the limit is 0 and the result becomes
                    // 1.0.
                    mRMSResult[i].Result = mRMSResult[i].Specifcation + 1.0;
                    mPeakToPeakResult[i].Result = mPeakToPeakResult[i].Specifcation + 1.0;
                }
            }
        }

        /// <summary>
        /// Replaces %Name% placeholders in the template with formatted values, using the current
        /// culture's number formatting. The format string fixes the shown precision: F2 turns 2.7
        /// into 2.70, and F0 rounds to a whole number.
        /// </summary>
        protected override void TransferResultsToReport(StringBuilder report)
        {
            report.Replace("%IgramResult%", IGramVoltage.ToString("F2"));
            report.Replace("%IgramSpec%", Specification.IGramVoltage.ToString("F0"));
            report.Replace("%IgramPass%", IGramVoltagePass.ToString());

            report.Replace("%ShapeRatio0%", EnergyShape6000_4000_Label);
            report.Replace("%ShapeRatio1%", EnergyShape4000_1000_Label);
            report.Replace("%ShapeRatio2%", EnergyShape150_Max_Label);

            report.Replace("%ShapeResult0%", EnergyShape6000_4000.ToString("F2"));
            report.Replace("%ShapeResult1%", EnergyShape4000_1000.ToString("F2"));
            // F5 keeps small ratios visible: 0.00001 prints as 0.00001, where F2 would print 0.00.
            report.Replace("%ShapeResult2%", EnergyShape150_Max.ToString("F5"));

            report.Replace("%ShapeSpec0%", Specification.E6000_4000.ToString("F2"));
            report.Replace("%ShapeSpec1%", Specification.E4000_1000.ToString("F2"));
            report.Replace("%ShapeSpec2%", Specification.E150.ToString("F5"));

            report.Replace("%ShapePass0%", PassEnergyShape6000_4000.ToString());
            report.Replace("%ShapePass1%", PassEnergyShape4000_1000.ToString());
            report.Replace("%ShapePass2%", Shape150MaxPass.ToString());
 
            //drift
            report.Replace("%DriftResult%", DriftOneMin.ToString("F2"));
            // Both drift bounds are shown, because the drift check is a two-sided range.
            report.Replace("%DriftLowerSpec%", Specification.Drift_OneMinLower.ToString("F2"));
            report.Replace("%DriftUpperSpec%", Specification.Drift_OneMinUpper.ToString("F2"));
            report.Replace("%DriftPass%", DriftOneMinPass.ToString());

            //Now the stats results
            report.Replace("%PPName%", mPeaktoPeakStats.Title);
            // Stats values are rounded to whole numbers in the template.
            report.Replace("%PPResult%", mPeaktoPeakStats.Average.ToString("F0"));
            report.Replace("%PPStdDev%", mPeaktoPeakStats.StdDev.ToString("F0"));
            report.Replace("%PPRSD%", mPeaktoPeakStats.RSD.ToString("F0"));
            report.Replace("%PPSpec%", mPeaktoPeakStats.StatsSpec.ToString("F0"));
            report.Replace("%PPPass%", mPeaktoPeakStats.PassFail.ToString());

            report.Replace("%RMSName%", mRMSStats.Title);
            report.Replace("%RMSResult%", mRMSStats.Average.ToString("F0"));
            report.Replace("%RMSStdDev%", mRMSStats.StdDev.ToString("F0"));
            report.Replace("%RMSRSD%", mRMSStats.RSD.ToString("F0"));
            report.Replace("%RMSSpec%", mRMSStats.StatsSpec.ToString("F0"));
            report.Replace("%RMSPass%", mRMSStats.PassFail.ToString());


            //fill in peak to peak numbers
            string pLineName = "%PPLineNameXX%";
            string pResult = "%PPResultXX%";
            string pSpec = "%PPSpecXX%";
            string pPass = "%PPPassXX%";
            // Each scan's token is built by putting the index in place of XX, so index 3 gives
            // %PPResult3%. The closing % keeps %PPResult1% from matching inside %PPResult10% if
            // the scan count is raised above ten.
            for (int index = 0; index < NumberOfScans; index++)
            {
                report.Replace(pLineName.Replace("XX", index.ToString()), PeakToPeak[index].Title);
                report.Replace(pResult.Replace("XX", index.ToString()), PeakToPeak[index].Result.ToString("F0"));
                report.Replace(pSpec.Replace("XX", index.ToString()), PeakToPeak[index].Specifcation.ToString("F0"));
                report.Replace(pPass.Replace("XX", index.ToString()), PeakToPeak[index].PassFail.ToString());
            }

            pLineName = "%RMSLineNameXX%";
            pResult = "%RMSResultXX%";
            pSpec = "%RMSSpecXX%";
            pPass = "%RMSPassXX%";
            // Same token scheme as the peak-to-peak loop, and it relies on the same list length.
            for (int index = 0; index < NumberOfScans; index++)
            {
                report.Replace(pLineName.Replace("XX", index.ToString()), RMS[index].Title);
                report.Replace(pResult.Replace("XX", index.ToString()), RMS[index].Result.ToString("F0"));
                report.Replace(pSpec.Replace("XX", index.ToString()), RMS[index].Specifcation.ToString("F0"));
                report.Replace(pPass.Replace("XX", index.ToString()), RMS[index].PassFail.ToString());
            }

            base.TransferResultsToReport(report);
        }
    }

    /// <summary>
    /// Short report based on the 5 second measurement
    /// </summary>
    public class EnergyTestShortReport : EnergyTestReport
    {
        /// <summary>
        /// Uses the five-second limits from the standard EnergyTest node with the default captions.
        /// </summary>
        public EnergyTestShortReport(string ReportTitle)
            : base(Resources.FiveSecSigNoisePeakToPeak, Resources.FiveSecSigNoiseRMS,ReportTitle)
        {
            mSpecification = new EnergyTestSpecification("EnergyTest");
        }
    }

    /// <summary>
    /// NIR version of the base class. Has faint differences in the specifications.
    /// </summary>
    public class EnergyTestShortNIRReport : EnergyTestReport
    {
        /// <summary>
        /// Same five-second pass rules, but the three ratio fields are filled from the NIR node's
        /// E6667, E5000 and E2000 values, with captions set to match.
        /// </summary>
        public EnergyTestShortNIRReport(string ReportTitle)
            : base(Resources.FiveSecSigNoisePeakToPeak, Resources.FiveSecSigNoiseRMS, ReportTitle)
        {
            //have the XMl retain the same names as before.

            EnergyShape6000_4000_Label = "6667/5000";
            EnergyShape4000_1000_Label = "5000/4000";
            EnergyShape150_Max_Label = "2000/max";
            // Assigned after the base constructor, which leaves mSpecification unset.
            mSpecification = new EnergyTestNIRSpecification("EnergyTestNIR");
        }
    }

    /// <summary>
    /// MCT - spec is the same as the regular Energy Test but it looks for a different version of the xml file
    /// </summary>
    public class EnergyTestShortMCTReport : EnergyTestReport
    {
        public EnergyTestShortMCTReport(string ReportTitle)
            : base(Resources.FiveSecSigNoisePeakToPeak, Resources.FiveSecSigNoiseRMS, ReportTitle)
        {
            // Standard key mapping and rules, read from the EnergyTestMCT node.
            mSpecification = new EnergyTestSpecification("EnergyTestMCT");
        }
    }

    /// <summary>
    /// The long report looks at only the one minute spec vs 5 second.
    /// </summary>
    public class EnergyTestLongReport : EnergyTestReport
    {
        /// <summary>
        /// Uses the one-minute titles and, through IsShortSpec, the one-minute noise limits from
        /// the standard EnergyTest node.
        /// </summary>
        public EnergyTestLongReport()
            : base(Resources.OneMinuteSigNoisePeakToPeak, Resources.OneMinuteSigNoiseRMS,Resources.ReportNameEnergyLong)
        {
            mSpecification = new EnergyTestSpecification("EnergyTest");
        }

        protected override bool IsShortSpec()
        {
            return false;
        }
    }

    /// <summary>
    /// Energy test for the ATR source, which has its own specification settings.
    /// </summary>
    public class EnergyTestATRReport : EnergyTestReport
    {
        public EnergyTestATRReport()
            : base(Resources.FiveSecSigNoisePeakToPeak, Resources.FiveSecSigNoiseRMS, Resources.ReportNameEnergyATR)
        {
            // Standard key mapping and five-second limits, read from the EnergyTestATR node.
            mSpecification = new EnergyTestSpecification("EnergyTestATR");
        }
    }

    /// <summary>
    /// Hold noise stats for the signal noise check
    /// </summary>
    public class EnergyStatsReportResult
    {
        private string mTitle;
        private double mAverage;
        private double mStdDev;
        private double mRSD;
        /// <summary>
        /// Internal, so the flag can be set only from inside the assembly. The public PassFail is
        /// read-only.
        /// </summary>
        internal TestPassed mPassFail;

        /// <summary>
        /// Specification the average is compared to.
        /// </summary>
        private double mStatsSpec;

        #region Properties

        public string Title
        {
            get { return mTitle; }
            set { mTitle = value; }
        }

        public double Average
        {
            get { return mAverage; }
            set { mAverage = value; }
        }

        public double StdDev
        {
            get { return mStdDev; }
            set { mStdDev = value; }
        }

        public double RSD
        {
            get { return mRSD; }
            set { mRSD = value; }
        }

        public TestPassed PassFail
        {
            get { return mPassFail; }
        }

        public double StatsSpec
        {
            get { return mStatsSpec; }
            set { mStatsSpec = value; }
        }

        #endregion
    }

    /// <summary>
    /// Refers to Peak to Peak or RMS results
    /// </summary>
    public class EnergyReportResult
    {
        private string mTitle;
        private double mResult;
        private double mSpecifcation;
        /// <summary>
        /// Written by CalcPassFail and ReportSetTestAll. The public PassFail exposes it read-only.
        /// </summary>
        internal TestPassed mPassFail;

        #region Properties

        public string Title
        {
            get { return mTitle; }
            set { mTitle = value; }
        }

        public double Result
        {
            get { return mResult; }
            set { mResult = value; }
        }

        /// <summary>
        /// The limit the Result was judged against. It stays 0 until CalcPassFail writes the
        /// possibly reduced limit.
        /// </summary>
        public double Specifcation
        {
            get { return mSpecifcation; }
            set { mSpecifcation = value; }
        }

        public TestPassed PassFail
        {
            get { return mPassFail; }
        }

        #endregion
    }

    /// <summary>
    /// This is used for both the 5 sec or 60 second energy signal to noise checks
    /// </summary>
    public class EnergyTestSpecification:BaseSpecification
    {
        /// <summary>
        /// Upper limit of the Igram voltage
        /// </summary>
        public double IGramVoltage;

        /// <summary>
        /// Exclusive drift bounds, read from the Drift_LongUpper and Drift_LongLower keys.
        /// </summary>
        public double Drift_OneMinUpper;
        public double Drift_OneMinLower;

        /// <summary>
        /// 	RMS Noise 5s
        /// </summary>
        public double RMS_FiveSec;
        /// <summary>
        /// 	RMS Noise 1min
        /// </summary>
        public double RMS_OneMin;

        /// <summary>
        /// 	PeakToPeak 5s
        /// </summary>
        internal double PeakToPeak_FiveSec;
        /// <summary>
        /// 	PeakToPeak 1 min
        /// </summary>
        public double PeakToPeak_OneMin;

        /// <summary>
        ///  4000/2000 or 6667/5000 lower limit
        /// </summary>
        internal double E6000_4000;

        /// <summary>
        ///  2000/1000 or 5000/4000 upper limit
        /// </summary>
        internal double E4000_1000;
        
        /// <summary>
        ///  150/max or 2000/max upper limit
        /// </summary>
        public double E150;

        public double SnrWindowMin;
        public double SnrWindowMax;

        /// <summary>
        /// SetDefaults is virtual, so a subclass override runs from this constructor, before the
        /// subclass's own constructor body.
        /// </summary>
        public EnergyTestSpecification(string SpecXmlNodeName) : base(SpecXmlNodeName)
        {
            SetDefaults();
        }

        #region Defaults For Testing Reports
        /// <summary>
        /// used in testing
        /// </summary>
        public string IGramVoltageSpec
        {
            get
            {
                // Builds a display string with default double formatting, so a limit of 5 gives
                // "<5".
                return "<" + IGramVoltage;
            }
        }

        /// <summary>
        /// used in testing
        /// </summary>
        public string DriftOneMinSpec
        {
            get
            {
                // Lower bound, dash, upper bound: bounds of -2 and 3 give "-2-3".
                return Drift_OneMinLower + "-" + Drift_OneMinUpper;
            }
        }

        /// <summary>
        /// used in testing
        /// </summary>
        public string RMSFiveSecSpec
        {
            get
            {
                return ">" + RMS_FiveSec;
            }
        }

        /// <summary>
        /// used in testing
        /// </summary>
        public string RMSOneMinSpec
        {
            get
            {
                return ">" + RMS_OneMin;
            }
        }

        /// <summary>
        /// used in testing
        /// </summary>
        public string PeakToPeakFiveSecSpec
        {
            get
            {
                return ">" + PeakToPeak_FiveSec;
            }
        }

        /// <summary>
        /// used in testing
        /// </summary>
        public string PeakToPeakOneMinSpec
        {
            get
            {
                return ">" + PeakToPeak_OneMin;
            }
        }

        /// <summary>
        /// used in testing
        /// </summary>
        public string E6000_4000Spec
        {
            get
            {
                return ">" + E6000_4000;
            }
        }

        /// <summary>
        /// used in testing
        /// </summary>
        public string E4000_1000Spec
        {
            get
            {
                return "<" + E4000_1000;
            }
        }

        /// <summary>
        /// used in testing
        /// </summary>
        public string E150Spec
        {
            get
            {
                return "<" + E150;
            }
        }
        #endregion

        /// <summary>
        /// Maps XML keys onto fields whose names differ. The five-second fields read the _Short
        /// keys and the one-minute fields read the _Long keys, while E6000_4000 reads E4000 and
        /// E4000_1000 reads E2000.
        /// </summary>
        public override void SetDefaults()
        {
            IGramVoltage = GetDouble("IGramVoltage");
            Drift_OneMinUpper = GetDouble("Drift_LongUpper");
            Drift_OneMinLower = GetDouble("Drift_LongLower");
            RMS_FiveSec = GetDouble("RMS_Short");
            RMS_OneMin = GetDouble("RMS_Long");
            PeakToPeak_FiveSec = GetDouble("PeakToPeak_Short");
            PeakToPeak_OneMin = GetDouble("PeakToPeak_Long");
            E6000_4000 = GetDouble("E4000");
            E4000_1000 = GetDouble("E2000");
            E150 = GetDouble("E150");
            SnrWindowMin = GetDouble("SnrWindowMin");
            SnrWindowMax = GetDouble("SnrWindowMax");
        }
    }

    /// <summary>
    /// NIR specification, reads the NIR band ratios.
    /// </summary>
    public class EnergyTestNIRSpecification : EnergyTestSpecification
    {
        public EnergyTestNIRSpecification(string SpecXmlNodeName)
            : base(SpecXmlNodeName)
        {
        }

        /// <summary>
        /// Same mapping as the base, except for the three ratio limits, which come from E6667,
        /// E5000 and E2000. Here E2000 feeds E150 rather than E4000_1000.
        /// </summary>
        public override void SetDefaults()
        {
            IGramVoltage = GetDouble("IGramVoltage");
            Drift_OneMinUpper = GetDouble("Drift_LongUpper");
            Drift_OneMinLower = GetDouble("Drift_LongLower");

            RMS_FiveSec = GetDouble("RMS_Short");
            RMS_OneMin = GetDouble("RMS_Long");
            PeakToPeak_FiveSec = GetDouble("PeakToPeak_Short");
            PeakToPeak_OneMin = GetDouble("PeakToPeak_Long");

            E6000_4000 = GetDouble("E6667");
            E4000_1000 = GetDouble("E5000");
            E150 = GetDouble("E2000");

            SnrWindowMin = GetDouble("SnrWindowMin");
            SnrWindowMax = GetDouble("SnrWindowMax");
        }
    }

    /// <summary>
    /// Base calss for the Microscope Energy Test. derived from regular energy test.
    /// </summary>
    public abstract class MicroscopeReflectEnergyTestReport : EnergyTestReport
    {
        /// <summary>
        /// Every reflect microscope report reads its limits from the MicroscopeEnergyReflectTest
        /// node, whatever its subclass.
        /// </summary>
        public MicroscopeReflectEnergyTestReport(string peakToPeakName, string RMSName, string reportTitle)
            : base(peakToPeakName, RMSName, reportTitle)
        {
            mSpecification = new MicroscopeReflectEnergyTestSpecification();
        }

        /// <summary>
        /// add the Scope factor
        /// </summary>
        protected override double ApplyReductionFactor(double p)
        {
            if (PerformanceValidationMeasurement.ApplyRedutionFactor)
            {
                // Keeps 75% of the limit, so 1000 becomes 750.
                return p - p * SCOPE_REDUCTION_FACTOR;
            }
            return p;
        }
    }

    /// <summary>
    /// Only 16 scans
    /// </summary>
    public class MicroscopeReflectEnergyTestShortReport : MicroscopeReflectEnergyTestReport
    {
        /// <summary>
        /// Uses the _Short limits, with the sixteen-scan titles.
        /// </summary>
        public MicroscopeReflectEnergyTestShortReport()
            : base(Resources.SixteenScanSigNoisePeakToPeak, Resources.SixteenScanSigNoiseRMS, Resources.ReportNameMicroReflShort)
        { }
    }


    /// <summary>
    /// Based on a 2 minute
    /// </summary>
    public class MicroscopeReflectEnergyTestLongReport : MicroscopeReflectEnergyTestReport
    {
        public MicroscopeReflectEnergyTestLongReport()
            : base(Resources.TwoMinuteSigNoisePeakToPeak, Resources.TwoMinuteSigNoiseRMS, Resources.ReportNameMicroReflLong)
        { }

        /// <summary>
        /// Switches to the _Long limits for the two-minute measurement.
        /// </summary>
        protected override bool IsShortSpec()
        {
            return false;
        }
    }

    /// <summary>
    /// Microscope Energy Test specification object
    /// </summary>
    public class MicroscopeReflectEnergyTestSpecification : EnergyTestSpecification 
    {
        public MicroscopeReflectEnergyTestSpecification() : base("MicroscopeEnergyReflectTest")
        {
        }
    }

    /// <summary>
    /// Trans objects and reports for the Microscope Energy test
    /// Inheriting from the Energy Test so the XML file uses common tags
    /// </summary>
    public abstract class MicroscopeTransEnergyTestReport : EnergyTestReport
    {
        public MicroscopeTransEnergyTestReport(string peakToPeakName, string RMSName, string reportTitle)
            : base(peakToPeakName, RMSName, reportTitle)
        {
            // Trans reports read their limits from the MicroscopeEnergyTransTest node.
            mSpecification = new MicroscopeTransEnergyTestSpecification();
        }

        /// <summary>
        /// lowers the specification by 25%
        /// </summary>
        protected override double ApplyReductionFactor(double p)
        {
            if (PerformanceValidationMeasurement.ApplyRedutionFactor)
            {
                // The same 25% reduction as the reflect reports, written as a multiplication. The
                // float literal 0.75 is exact, so 1000 becomes 750, just as with 1000 - 1000 *
                // 0.25.
                return p * .75f;
            }
            return p;
        }
    }

    /// <summary>
    /// A short test is run with only 16 scans.
    /// </summary>
    public class MicroscopeTransEnergyTestShortReport : MicroscopeTransEnergyTestReport
    {
        public MicroscopeTransEnergyTestShortReport()
            : base(Resources.SixteenScanSigNoisePeakToPeak, Resources.SixteenScanSigNoiseRMS, Resources.ReportNameMicroTransShort)
        { }
    }

    /// <summary>
    /// A long test usually takes 2 mins
    /// </summary>
    public class MicroscopeTransEnergyTestLongReport : MicroscopeTransEnergyTestReport
    {
        public MicroscopeTransEnergyTestLongReport()
            : base(Resources.TwoMinuteSigNoisePeakToPeak, Resources.TwoMinuteSigNoiseRMS, Resources.ReportNameMicroTransLong)
        { }

        /// <summary>
        /// Switches to the _Long limits for the longer measurement.
        /// </summary>
        protected override bool IsShortSpec()
        {
            return false;
        }
    }

    /// <summary>
    /// speification object.
    /// Also descends from the normal Energy Test.
    /// </summary>
    public class MicroscopeTransEnergyTestSpecification : EnergyTestSpecification
    {
        public MicroscopeTransEnergyTestSpecification() : base("MicroscopeEnergyTransTest")
        {
        }
    }

    /// <summary>
    /// Energy Test and supporting objects for Instruments set to do step scanning
    /// </summary>
    public class EnergyTestStepScanSpecification : EnergyTestSpecification
    {
        /// <summary>
        /// Standard key mapping, read from the EnergyTestStepScan node.
        /// </summary>
        public EnergyTestStepScanSpecification()
            : base("EnergyTestStepScan")
        { }
    }

    /// <summary>
    /// The same as an Energy Test Specification but it looks in a different spot of the xml file.
    /// </summary>
    public class EnergyTestPhaseModulationSpecification : EnergyTestSpecification
    {
        public EnergyTestPhaseModulationSpecification()
            : base("EnergyTestPhaseModulation")
        { }

        /// <summary>
        /// Reads only the ratio limits and the five-second noise limits. IGramVoltage, both drift
        /// bounds and the one-minute limits keep their default of 0.
        /// </summary>
        public override void SetDefaults()
        {
            E6000_4000 = GetDouble("E4000");
            E4000_1000 = GetDouble("E2000");
            E150 = GetDouble("E150");
            RMS_FiveSec = GetDouble("RMS_Short");
            PeakToPeak_FiveSec = GetDouble("PeakToPeak_Short");
            SnrWindowMin = GetDouble("SnrWindowMin");
            SnrWindowMax = GetDouble("SnrWindowMax");
        }
    }

    /// <summary>
    /// Energy test for instruments set to do phase modulation
    /// </summary>
    public class EnergyTestPhaseModulationReport : EnergyTestReport
    {
        public EnergyTestPhaseModulationReport()
            : base(Resources.FiveSecSigNoisePeakToPeak, Resources.FiveSecSigNoiseRMS, Resources.PhaseModulationReport)
        {
            mSpecification = new EnergyTestPhaseModulationSpecification();
        }

        /// <summary>
        /// Hides the base Specification with the narrower type. The base class's own code still
        /// reads its version, which casts the same object.
        /// </summary>
        public EnergyTestPhaseModulationSpecification Specification
        {
            get { return ((EnergyTestPhaseModulationSpecification)mSpecification); }
        }

        public override TestPassed ReportPassed
        {
            get 
            {
                // Only the two signal-to-noise averages decide the outcome. The voltage, drift and
                // ratio flags are ignored, and several of their limits are left at 0 by this
                // specification.
                return (AveragePassed(mRMSResult) && AveragePassed(mPeakToPeakResult));

            }
        }
    }
}
