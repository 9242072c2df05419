/*
 * Holds the measured values of an imaging energy test, judges them against limits from
 * ImagingEnergyTestSpecification and writes them into an HTML report text. Callers set the
 * measured values through the setter properties and then call CalcPassFail, which fills the pass
 * flags and the active SNR and RSD limits. ReportPassed and TransferResultsToReport read those
 * results afterwards, so both see failed flags and zero limits if CalcPassFail has not run.
 * Subclasses only choose, through IsShortSpec, whether the five-second or one-minute limits apply.
 * When mHasIlluminationReport is set, the curvature, tilt and hotspot checks are judged and a
 * separate illumination template is merged into the report; otherwise those checks count as passed
 * and the template placeholder is blanked.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using ZedGraph;

namespace Peltetec.FTIR.PerformanceValidationTest
{
   public abstract class ImagingEnergyTestReport : BaseTestReport
    {
       /// <summary>
       /// Fraction taken off each minimum SNR limit by ApplyReductionFactor when reduction is
       /// switched on, so a limit of 1000 becomes 1000 - 450 = 550.
       /// </summary>
       protected const double SNR_REDUCTION_FACTOR = .45;
       protected const double SCOPE_REDUCTION_FACTOR = .25;
       protected const string ENERGY_TEST_NAME = "ImagingEnergyTest.xml";

       protected static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

       /// <summary>
       /// Default column labels substituted for %ShapeRatio0% to %ShapeRatio2%; they are only text
       /// and do not change which specification value each ratio is compared with.
       /// </summary>
       protected string mEnergyShape6000_4000_Label="4000/2000";
       protected string mEnergyShape4000_1000_Label="2000/1000";
       protected string mEnergyShape150_Max_Label="150/max";
       /// <summary>
       /// Limits actually used by the last CalcPassFail run, with the reduction already applied to
       /// the SNR limits; they stay zero until it runs, and they are what the Spec properties and
       /// the report show.
       /// </summary>
       internal double mActiveImageAverageP2P_SNR_Limit;
       internal double mActiveImageAverageP2P_RSD_Limit;
       internal double mActiveImageAverageRMS_SNR_Limit;
       internal double mActiveImageAverageRMS_RSD_Limit;
       /// <summary>
       /// Public and set false by the constructor; when false, CalcPassFail forces every
       /// illumination flag to pass and the report drops the illumination section.
       /// </summary>
       public bool mHasIlluminationReport=false;
       /// <summary>
       /// Set by each subclass constructor and written into %IlluminationMode% of the illumination
       /// template.
       /// </summary>
       internal string mOpticsMode;

       /// <summary>
       /// The sign matches the comparison in CalcPassFail: SNR must be strictly greater than its
       /// limit, and RSD strictly less.
       /// </summary>
       public string ActiveImageAverageP2P_SNR_Spec { get { return ">" + mActiveImageAverageP2P_SNR_Limit;} }
       public string ActiveImageAverageP2P_RSD_Spec { get { return "<" + mActiveImageAverageP2P_RSD_Limit; } }
       public string ActiveImageAverageRMS_SNR_Spec { get { return ">" + mActiveImageAverageRMS_SNR_Limit; } }
       public string ActiveImageAverageRMS_RSD_Spec { get { return "<" + mActiveImageAverageRMS_RSD_Limit; } }

       public string OpticsMode { get { return mOpticsMode; } set { mOpticsMode = value; } }
       public double ImageAveragePeakToPeakSNR { get { return mImageAveragePeakToPeakSNR; } set { mImageAveragePeakToPeakSNR = value; } }
       /// <summary>
       /// Pass flags have no setters; they change only in CalcPassFail and ReportSetTestAll, and a
       /// default TestPassed holds false, so they read as failed until then.
       /// </summary>
       public TestPassed PassImageAveragePeakToPeakSNR { get { return mPassImageAveragePeakToPeakSNR; } }
       public double ImageAveragePeakToPeakRSD { get { return mImageAveragePeakToPeakRSD; } set { mImageAveragePeakToPeakRSD = value; } }
       public TestPassed PassImageAveragePeakToPeakRSD { get { return mPassImageAveragePeakToPeakRSD; } }
       public double ImageAverageRMSSNR { get { return mImageAverageRMSSNR; } set { mImageAverageRMSSNR = value; } }
       public TestPassed PassImageAverageRMSSNR { get { return mPassImageAverageRMSSNR; } }
       public double ImageAverageRMSRSD { get { return mImageAverageRMSRSD; } set { mImageAverageRMSRSD = value; } }
       public TestPassed PassImageAverageRMSRSD { get { return mPassImageAverageRMSRSD; } }
       public double IGramVoltage { get { return mIgramVoltage; } set { mIgramVoltage = value; } }
       public  TestPassed IGramVoltagePass { get { return mPassIgramVoltage; } }
       public TestPassed PassEnergyShape6000_4000 { get { return mPassEnergyShape6000_4000; } }
       public TestPassed PassEnergyShape4000_1000 { get { return mPassEnergyShape4000_1000; } }
       public TestPassed Shape150MaxPass { get { return mPassEnergyShape_150_Max; } }

       public string EnergyShape6000_4000_Label { get { return mEnergyShape6000_4000_Label; } set { mEnergyShape6000_4000_Label = value; } }
       public string EnergyShape4000_1000_Label { get { return mEnergyShape4000_1000_Label; } set { mEnergyShape4000_1000_Label = value; } }
       public string EnergyShape150_Max_Label { get { return mEnergyShape150_Max_Label; } set { mEnergyShape150_Max_Label = value; } }

       public double EnergyShape6000_4000 { get { return mEnergyShape6000_4000; } set { mEnergyShape6000_4000 = value; } }
       public double EnergyShape4000_1000 { get { return mEnergyShape4000_1000; } set { mEnergyShape4000_1000 = value; } }
       public double EnergyShape150_Max { get { return mEnergyShape_150_Max; } set { mEnergyShape_150_Max = value; } }
       public double DriftOneMin { get { return mDriftOneMin; } set { mDriftOneMin = value; } }
       public TestPassed DriftOneMinPass { get { return mPassDriftOneMin; } }
       public double HorizontalCurvature { get { return mHorizontalCurvature; } set { mHorizontalCurvature = value; } }
       public TestPassed PassHorizontalCurvature { get { return mPassHorizontalCurvature; } }
       public double HorizontalTiltTop { get { return mHorizontalTiltTop; } set { mHorizontalTiltTop = value; } }
       public TestPassed PassHorizontalTiltTop { get { return mPassHorizontalTiltTop; } }
       public double HorizontalTiltBottom { get { return mHorizontalTiltBottom; } set { mHorizontalTiltBottom = value; } }
       public TestPassed PassHorizontalTiltBottom { get { return mPassHorizontalTiltBottom; } }
       public double HorizontalHotspotOffset { get { return mHorizontalHotspotOffset; } set { mHorizontalHotspotOffset = value; } }
       /// <summary>
       /// Set by CalcPassFail to "(flat)" or to the offset with one decimal and a percent sign, and
       /// shown in place of the raw number in the illumination report.
       /// </summary>
       public string HorizontalHotspotOffsetResult { get { return mHorizontalHotspotOffsetResult; } set { mHorizontalHotspotOffsetResult = value; } }
       public TestPassed PassHorizontalHotspotOffset { get { return mPassHorizontalHotspotOffset; } }
       public double VerticalCurvature { get { return mVerticalCurvature; } set { mVerticalCurvature = value; } }
       public TestPassed PassVerticalCurvature { get { return mPassVerticalCurvature; } }
       public double VerticalTiltLeft { get { return mVerticalTiltLeft; } set { mVerticalTiltLeft = value; } }
       public TestPassed PassVerticalTiltLeft { get { return mPassVerticalTiltLeft; } }
       public double VerticalTiltRight { get { return mVerticalTiltRight; } set { mVerticalTiltRight = value; } }
       public TestPassed PassVerticalTiltRight { get { return mPassVerticalTiltRight; } }
       public double VerticalHotspotOffset { get { return mVerticalHotspotOffset; } set { mVerticalHotspotOffset = value; } }
       public string VerticalHotspotOffsetResult { get { return mVerticalHotspotOffsetResult; } set { mVerticalHotspotOffsetResult = value; } }
       public TestPassed PassVerticalHotspotOffset { get { return mPassVerticalHotspotOffset; } }

        #region Pass Fail data
        protected double mImageAveragePeakToPeakSNR;
        protected TestPassed mPassImageAveragePeakToPeakSNR;

        protected double mImageAveragePeakToPeakRSD;
        protected TestPassed mPassImageAveragePeakToPeakRSD;

        protected double mImageAverageRMSSNR;
        protected TestPassed mPassImageAverageRMSSNR;

        protected double mImageAverageRMSRSD;
        protected TestPassed mPassImageAverageRMSRSD;

        protected double mIgramVoltage;
        protected TestPassed mPassIgramVoltage;
        protected TestPassed mPassEnergyShape6000_4000;
        protected TestPassed mPassEnergyShape4000_1000;
        protected TestPassed mPassEnergyShape_150_Max;
        protected double mEnergyShape6000_4000;
        protected double mEnergyShape4000_1000;
        protected double mEnergyShape_150_Max;
        protected double mDriftOneMin;
        protected TestPassed mPassDriftOneMin;
        protected string mSigNoisePeakToPeak1;
        protected string mSigNoiseRMS1;
        protected double mHorizontalCurvature;
        protected TestPassed mPassHorizontalCurvature;
        protected double mHorizontalTiltTop;
        protected TestPassed mPassHorizontalTiltTop;
        protected double mHorizontalTiltBottom;
        protected TestPassed mPassHorizontalTiltBottom;
        protected double mHorizontalHotspotOffset;
        private string mHorizontalHotspotOffsetResult;
        protected TestPassed mPassHorizontalHotspotOffset;
        protected double mVerticalCurvature;
        protected TestPassed mPassVerticalCurvature;
        protected double mVerticalTiltLeft;
        protected TestPassed mPassVerticalTiltLeft;
        protected double mVerticalTiltRight;
        protected TestPassed mPassVerticalTiltRight;
        protected double mVerticalHotspotOffset;
        private string mVerticalHotspotOffsetResult;
        protected TestPassed mPassVerticalHotspotOffset;
        //Imaging and illumination
       protected double[] mIgramSpectArray;
       
		 
        #endregion

        /// <summary>
        /// The two signal-to-noise names are only stored; the new specification reads its limits as
        /// it is built, and the illumination section starts switched off.
        /// </summary>
        public ImagingEnergyTestReport(string peakToPeakname, string RMSName,string reportTitle)
            : base(reportTitle)
        {
            mSigNoisePeakToPeak1 = peakToPeakname;
            mSigNoiseRMS1 = RMSName;
            mSpecification = new ImagingEnergyTestSpecification();
            mHasIlluminationReport = false;
        }

        /// <summary>
        /// Overwrites the voltage, spectrum array, drift and shape ratios with fixed values; the
        /// SNR values, illumination values and pass flags are untouched, so CalcPassFail must still
        /// run before the report shows a verdict.
        /// </summary>
        public void ReportTestWithFakeData()
        {
            mIgramVoltage = -7.5;

            mIgramSpectArray = new double[] { .1, 1, 2, .1, 1, 2 };
            mDriftOneMin = 99.900000;
            mEnergyShape_150_Max = .5;
            mEnergyShape6000_4000 = .4;
            mEnergyShape4000_1000 = .2;
        }

        /// <summary>
        /// Combines all seventeen flags with short-circuit AND, each converted to bool implicitly.
        /// Without an illumination report the eight illumination flags are forced true, so only the
        /// nine energy and SNR flags decide; a single false gives a failed report.
        /// </summary>
        public override TestPassed ReportPassed
        {
            get
            { 
                return new TestPassed(
                    mPassIgramVoltage
                    && mPassDriftOneMin

                    && mPassEnergyShape6000_4000
                    && mPassEnergyShape4000_1000
                    && mPassEnergyShape_150_Max
                    && mPassImageAveragePeakToPeakRSD

                    && mPassImageAveragePeakToPeakSNR
                    && mPassImageAverageRMSRSD
                    && mPassImageAverageRMSSNR

                    && mPassHorizontalCurvature
                    && mPassHorizontalHotspotOffset
                    && mPassHorizontalTiltBottom
                    && mPassHorizontalTiltTop

                    && mPassVerticalCurvature
                    && mPassVerticalHotspotOffset
                    && mPassVerticalTiltLeft
                    && mPassVerticalTiltRight
                    );            
            }
        }

        /// <summary>
        /// Throws a plain Exception for a null or empty table name and does nothing otherwise.
        /// </summary>
        static private void CheckHasTableName(string TableName)
        {
            if (TableName == "" || TableName == null)
                throw new Exception(" EnergyTest Dataset table name is null");

        }


        /// <summary>
        /// Overrides only the voltage, drift and three shape flags; the four SNR/RSD flags and the
        /// illumination flags keep their values, so ReportPassed can still be false after passing
        /// true.
        /// </summary>
        public void ReportSetTestAll(bool setupPass)
        {
            mPassIgramVoltage = setupPass;
            mPassDriftOneMin = setupPass;
            mPassEnergyShape6000_4000 = setupPass;
            mPassEnergyShape4000_1000 = setupPass;
            mPassEnergyShape_150_Max = setupPass;
        }

        /// <summary>
        /// Each StringBuilder.Replace swaps every occurrence of its token, so a token used twice in
        /// the template is filled twice. Measured values use fixed formats such as F2 or F0, or F5
        /// for the small 150/max ratio (0.5 prints as "0.50000"), while the active SNR/RSD limits
        /// use default formatting and so keep any decimals left by the reduction.
        /// </summary>
        protected override void  TransferResultsToReport(StringBuilder report)
        {
            report.Replace("%IgramResult%", IGramVoltage.ToString("F2"));
            // The voltage limit is printed rounded to a whole number, while the measured voltage
            // keeps two decimals.
            report.Replace("%IgramSpec%", ((ImagingEnergyTestSpecification)mSpecification).IGramVoltage.ToString("F0"));
            report.Replace("%IgramPass%", IGramVoltagePass.ToString());

            report.Replace("%ShapeRatio0%",EnergyShape6000_4000_Label);
            report.Replace("%ShapeRatio1%", EnergyShape4000_1000_Label);
            report.Replace("%ShapeRatio2%", EnergyShape150_Max_Label);

            report.Replace("%ShapeResult0%", EnergyShape6000_4000.ToString("F2"));
            report.Replace("%ShapeResult1%", EnergyShape4000_1000.ToString("F2"));
            report.Replace("%ShapeResult2%", EnergyShape150_Max.ToString("F5"));

            // The three ratio limits use the same decimals as their results, two, two and five, so
            // each limit reads like its result.
            report.Replace("%ShapeSpec0%", ((ImagingEnergyTestSpecification)mSpecification).E6000_4000.ToString("F2"));
            report.Replace("%ShapeSpec1%", ((ImagingEnergyTestSpecification)mSpecification).E4000_1000.ToString("F2"));
            report.Replace("%ShapeSpec2%", ((ImagingEnergyTestSpecification)mSpecification).E150.ToString("F5"));

            report.Replace("%ShapePass0%", PassEnergyShape6000_4000.ToString());
            report.Replace("%ShapePass1%", PassEnergyShape4000_1000.ToString());
            report.Replace("%ShapePass2%", Shape150MaxPass.ToString());

            report.Replace("%DriftResult%", DriftOneMin.ToString("F2"));
            // Both drift bounds are shown; CalcPassFail requires the value to lie strictly between
            // them.
            report.Replace("%DriftLowerSpec%", ((ImagingEnergyTestSpecification)mSpecification).Drift_OneMinLower.ToString("F2"));
            report.Replace("%DriftUpperSpec%", ((ImagingEnergyTestSpecification)mSpecification).Drift_OneMinUpper.ToString("F2"));
            report.Replace("%DriftPass%", DriftOneMinPass.ToString());

            // SNR and RSD results are rounded to whole numbers for display only; the pass flags
            // were decided on the unrounded values.
            report.Replace("%PPResult0%", ImageAveragePeakToPeakSNR.ToString("F0"));
            report.Replace("%PPSpec0%", mActiveImageAverageP2P_SNR_Limit.ToString());
            report.Replace("%PPPass0%", PassImageAveragePeakToPeakSNR.ToString());

            report.Replace("%PPResult1%", ImageAveragePeakToPeakRSD.ToString("F0"));
            report.Replace("%PPSpec1%", mActiveImageAverageP2P_RSD_Limit.ToString());
            report.Replace("%PPPass1%", PassImageAveragePeakToPeakRSD.ToString());

            report.Replace("%RMSResult0%", ImageAverageRMSSNR.ToString("F0"));
            report.Replace("%RMSSpec0%", mActiveImageAverageRMS_SNR_Limit.ToString());
            report.Replace("%RMSPass0%", PassImageAverageRMSSNR.ToString());

            report.Replace("%RMSResult1%", ImageAverageRMSRSD.ToString("F0"));
            report.Replace("%RMSSpec1%", mActiveImageAverageRMS_RSD_Limit.ToString());
            report.Replace("%RMSPass1%", PassImageAverageRMSRSD.ToString());

            // The illumination section is merged before the base class does its own substitutions
            // on the same text.
            AddIlluminationToReport(report);

            base.TransferResultsToReport(report);
        }

        /// <summary>
        /// Fills the %IlluminationReport% token either with nothing or with a filled copy of the
        /// FocalPlaneIllumination template from the specification folder. In factory mode
        /// FocalPlaneIlluminationF.html is tried first and the plain name is the fallback; outside
        /// factory mode the suffix is empty, so both checks test the same plain file.
        /// </summary>
        private void AddIlluminationToReport(StringBuilder reportText)
        {
            // Blanking the token keeps the raw placeholder text out of reports that have no
            // illumination data.
            if (!mHasIlluminationReport)
            {
                reportText.Replace("%IlluminationReport%", "");
                return;
            }            
            string templateName = "FocalPlaneIllumination";
            string factoryflag="";
            if(((ImagingEnergyTestSpecification)(mSpecification)).FactoryMode)
                factoryflag="F";
            
            string filePath = XSpecifications.SpecificationFilePath+"\\"+templateName+factoryflag+".html";
            if(!File.Exists(filePath))
                filePath = XSpecifications.SpecificationFilePath+"\\"+templateName+".html";

            // With no template, a modal error box blocks until it is closed and a red error
            // paragraph is appended to the report, while the %IlluminationReport% token itself is
            // left in place. The message names the first path tried, not the fallback.
            if (!File.Exists(filePath))
            {
                StringBuilder h = new StringBuilder();
                h.AppendLine("Report builder could not find illumination html template.");
                h.AppendLine(XSpecifications.SpecificationFilePath + "\\" + templateName + factoryflag + ".html");
                h.AppendLine("TestReport type = " + GetType().Name);
                if (mSpecification != null)
                    h.AppendLine("xmlspecification.xml node = " + mSpecification.m_sSpecXmlNodeName);
                MessageBox.Show(h.ToString(), "Reporting Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Removing line feeds puts the message lines into a single HTML paragraph.
                reportText.Append("<p><font color=\"red\">" + h.Replace("\n", "") + "</font><p>");
                return;
            }

            StreamReader sr = new StreamReader(filePath);
            string templateHtmlText = sr.ReadToEnd();
            sr.Close();

            StringBuilder illuminationHtml = new StringBuilder(templateHtmlText);

            // Every token ends with a percent sign, so a short token such as %H_Curvature% never
            // matches inside %H_CurvatureSpec%, and the order of replacements does not matter.
            illuminationHtml.Replace("%IlluminationMode%", OpticsMode);

            illuminationHtml.Replace("%H_Curvature%", HorizontalCurvature.ToString());
            illuminationHtml.Replace("%H_CurvatureSpec%", ((ImagingEnergyTestSpecification)mSpecification).HorizontalCurvature.ToString("F0"));
            illuminationHtml.Replace("%H_CurvaturePass%", PassHorizontalCurvature.ToString());

            // Uses the text prepared by CalcPassFail rather than the raw offset, so a flat profile
            // prints "(flat)".
            illuminationHtml.Replace("%H_Hotspot%", HorizontalHotspotOffsetResult);
            // These min and max tokens are replaced wherever they occur, so one pair serves both
            // the horizontal and the vertical hotspot rows.
            illuminationHtml.Replace("%HotspotMinSpec%", ((ImagingEnergyTestSpecification)mSpecification).HotspotOffsetMin.ToString("F0"));
            illuminationHtml.Replace("%HotspotMaxSpec%", ((ImagingEnergyTestSpecification)mSpecification).HotspotOffsetMax.ToString("F0"));
            illuminationHtml.Replace("%H_HotspotPass%", PassHorizontalHotspotOffset.ToString());
            
            illuminationHtml.Replace("%H_Tilt0%", HorizontalTiltTop.ToString());
            // The top and bottom tilts share the single HorizontalTilt limit.
            illuminationHtml.Replace("%H_Tilt0Spec%", ((ImagingEnergyTestSpecification)mSpecification).HorizontalTilt.ToString("F0"));
            illuminationHtml.Replace("%H_Tilt0Pass%", PassHorizontalTiltTop.ToString());
            
            illuminationHtml.Replace("%H_Tilt1%", HorizontalTiltBottom.ToString());
            illuminationHtml.Replace("%H_Tilt1Spec%", ((ImagingEnergyTestSpecification)mSpecification).HorizontalTilt.ToString("F0"));
            illuminationHtml.Replace("%H_Tilt1Pass%", PassHorizontalTiltBottom.ToString());


            illuminationHtml.Replace("%V_Curvature%", VerticalCurvature.ToString());
            illuminationHtml.Replace("%V_CurvatureSpec%", ((ImagingEnergyTestSpecification)mSpecification).VerticalCurvature.ToString("F0"));
            illuminationHtml.Replace("%V_CurvaturePass%", PassVerticalCurvature.ToString()); 
            
            illuminationHtml.Replace("%V_Hotspot%", VerticalHotspotOffsetResult);
            illuminationHtml.Replace("%V_HotspotPass%", PassVerticalHotspotOffset.ToString()); 
            
            illuminationHtml.Replace("%V_Tilt0%", VerticalTiltLeft.ToString());
            // The left tilt limit is printed with one decimal and the right with default
            // formatting, so a limit of 2 shows as "2.0" and "2".
            illuminationHtml.Replace("%V_Tilt0Spec%", ((ImagingEnergyTestSpecification)mSpecification).VerticalTilt.ToString("F1"));
            illuminationHtml.Replace("%V_Tilt0Pass%", PassVerticalTiltLeft.ToString());

            illuminationHtml.Replace("%V_Tilt1%", VerticalTiltRight.ToString());
            illuminationHtml.Replace("%V_Tilt1Spec%", ((ImagingEnergyTestSpecification)mSpecification).VerticalTilt.ToString());
            illuminationHtml.Replace("%V_Tilt1Pass%", PassVerticalTiltRight.ToString());

            // The filled template replaces the token in the main report in one step.
            reportText.Replace("%IlluminationReport%", illuminationHtml.ToString());
        }

		/// <summary>
        /// Log analysis of imaging data is reduced by a constant factor
        /// </summary>
        /// <param name="p">a pass/fail specification value</param>
        /// <returns>a reduced specification value</returns>
        protected virtual double ApplyReductionFactor(double p)
        {
            // Example: with the flag set, a limit of 1000 returns 1000 - 1000 × 0.45 = 550;
            // without it the limit comes back unchanged. Only the two SNR minimums pass through
            // here, and the RSD limits are used as read.
            if (PerformanceValidationMeasurement.ApplyRedutionFactor)
                return p - p * (double)SNR_REDUCTION_FACTOR;
            else
                return p;
        }

        /// <summary>
        /// Derives every pass flag and the active limits from the current measured values and the
        /// specification. Comparisons are strict, so a value exactly on a limit fails. Run it after
        /// all measured values are set and before reading ReportPassed or building the report, and
        /// again after any value changes.
        /// </summary>
        public virtual void CalcPassFail()
        {
            // Passes only below the specification voltage; for example, a limit of -5 passes -7.5
            // and fails -4.
            mPassIgramVoltage = new TestPassed(mIgramVoltage < ((ImagingEnergyTestSpecification)mSpecification).IGramVoltage);

            double snrMinP2PLimit;
            double snrMinRMSLimit;

            // Subclasses override IsShortSpec to pick the five-second limits (true) or the
            // one-minute limits (false); the base class picks the five-second limits.
            if (IsShortSpec())
            {
                snrMinP2PLimit = ApplyReductionFactor(Specification.PeakToPeak_FiveSec);
                snrMinRMSLimit = ApplyReductionFactor(Specification.RMS_FiveSec);

                mActiveImageAverageP2P_RSD_Limit = Specification.PeakToPeak_RSD_FiveSec;
                mActiveImageAverageRMS_RSD_Limit = Specification.RMS_RSD_FiveSec;


            }
            else
            {     
                snrMinP2PLimit = ApplyReductionFactor(Specification.PeakToPeak_OneMin);
                snrMinRMSLimit = ApplyReductionFactor(Specification.RMS_OneMin);

                mActiveImageAverageP2P_RSD_Limit = Specification.PeakToPeak_RSD_OneMin;
                mActiveImageAverageRMS_RSD_Limit = Specification.RMS_RSD_OneMin;          

            }

            // Stored so the Spec properties and the report show the reduced limits that were
            // actually compared against.
            mActiveImageAverageP2P_SNR_Limit = snrMinP2PLimit;
            mActiveImageAverageRMS_SNR_Limit = snrMinRMSLimit;

            mPassImageAveragePeakToPeakSNR = new TestPassed(mImageAveragePeakToPeakSNR > mActiveImageAverageP2P_SNR_Limit);
            mPassImageAveragePeakToPeakRSD = new TestPassed(mImageAveragePeakToPeakRSD < mActiveImageAverageP2P_RSD_Limit);

            mPassImageAverageRMSSNR = new TestPassed(mImageAverageRMSSNR > mActiveImageAverageRMS_SNR_Limit);
            mPassImageAverageRMSRSD = new TestPassed(mImageAverageRMSRSD < mActiveImageAverageRMS_RSD_Limit);


            // Drift must lie strictly between the bounds; for example, with bounds of 99 and 101 a
            // drift of 99.9 passes and 101 fails.
            mPassDriftOneMin = new TestPassed(mDriftOneMin < ((ImagingEnergyTestSpecification)mSpecification).Drift_OneMinUpper &&
                mDriftOneMin > ((ImagingEnergyTestSpecification)mSpecification).Drift_OneMinLower);


            // The first ratio must exceed its limit, while the other two must stay below theirs.
            mPassEnergyShape6000_4000 = new TestPassed(mEnergyShape6000_4000 > ((ImagingEnergyTestSpecification)mSpecification).E6000_4000);
            mPassEnergyShape4000_1000 = new TestPassed(mEnergyShape4000_1000 < ((ImagingEnergyTestSpecification)mSpecification).E4000_1000);
            mPassEnergyShape_150_Max = new TestPassed(mEnergyShape_150_Max < ((ImagingEnergyTestSpecification)mSpecification).E150);

            // Without illumination data the eight illumination flags are forced to pass so they
            // cannot fail ReportPassed; measured values and hotspot texts are left as they were.
            if (mHasIlluminationReport == false)
            {
                mPassHorizontalCurvature = true;
                mPassHorizontalHotspotOffset = true;
                mPassHorizontalTiltBottom = true;
                mPassHorizontalTiltTop = true;

                mPassVerticalCurvature = true;
                mPassVerticalHotspotOffset = true;
                mPassVerticalTiltLeft = true;
                mPassVerticalTiltRight = true;
            }
            else
            {
                // A curvature above HorizontalFlatnessLimit counts as flat: the hotspot offset is
                // not judged and passes. Example: with a flatness limit of 90, a curvature of 95
                // gives "(flat)", while 80 checks the offset, so 12.34 prints "12.3%" and passes
                // only if it lies strictly between HotspotOffsetMin and HotspotOffsetMax.
                mPassHorizontalCurvature = new TestPassed(mHorizontalCurvature > Specification.HorizontalCurvature);
                if (mHorizontalCurvature > Specification.HorizontalFlatnessLimit)
                {
                    HorizontalHotspotOffsetResult = "(flat)";
                    mPassHorizontalHotspotOffset = true;
                }
                else
                {
                    HorizontalHotspotOffsetResult = HorizontalHotspotOffset.ToString("F1") + "%";

                    mPassHorizontalHotspotOffset = new TestPassed((HorizontalHotspotOffset > Specification.HotspotOffsetMin && HorizontalHotspotOffset < Specification.HotspotOffsetMax));
                }
               
                // Tilt is judged by size alone, so -3 and 3 give the same result; top and bottom
                // share one limit.
                mPassHorizontalTiltBottom = new TestPassed(Math.Abs(mHorizontalTiltBottom) < Specification.HorizontalTilt);
                mPassHorizontalTiltTop = new TestPassed(Math.Abs(mHorizontalTiltTop) < Specification.HorizontalTilt);

                // The vertical checks mirror the horizontal ones, with their own curvature,
                // flatness and tilt limits but the same hotspot range.
                mPassVerticalCurvature = new TestPassed(mVerticalCurvature > Specification.VerticalCurvature);
                if (mVerticalCurvature > Specification.VerticalFlatnessLimit)
                {
                    VerticalHotspotOffsetResult = "(flat)";
                    mPassVerticalHotspotOffset = true;
                }
                else
                {
                    VerticalHotspotOffsetResult = VerticalHotspotOffset.ToString("F1") + "%";

                    mPassVerticalHotspotOffset = new TestPassed((VerticalHotspotOffset > Specification.HotspotOffsetMin && VerticalHotspotOffset < Specification.HotspotOffsetMax));
                }

                mPassVerticalTiltLeft = new TestPassed(Math.Abs(mVerticalTiltLeft) < Specification.VerticalTilt);
                mPassVerticalTiltRight = new TestPassed(Math.Abs(mVerticalTiltRight) < Specification.VerticalTilt);
            }
            
        }

        /// <summary>
        /// The base default picks the five-second limits; each subclass returns its own choice.
        /// </summary>
        protected virtual bool IsShortSpec()
        {
            return true;
        }

        /// <summary>
        /// Fixed at ten; virtual so a subclass can return another count.
        /// </summary>
        public virtual int NumberOfScans
        {
            get
            {
                return 10;              
            }
        }

        /// <summary>
        /// Casts the base field on each read; the constructor stores an
        /// ImagingEnergyTestSpecification there, so the cast holds unless the field is replaced
        /// with another type.
        /// </summary>
        public ImagingEnergyTestSpecification Specification
        {
            get
            {
                return (ImagingEnergyTestSpecification)mSpecification;
            }
        }

        /// <summary>
        /// Returns and stores the array reference itself, so changes made through either side are
        /// shared.
        /// </summary>
        public double[] IgramSpectArray
        {
            get
            {
                return mIgramSpectArray;
            }
            set
            {
                mIgramSpectArray = value;
            }
        }
    }

    /// <summary>
    /// Loads every imaging energy limit as it is built and formats the limits as display strings.
    /// Field names and keys differ: the FiveSec fields read the "_Short" keys, the OneMin fields
    /// read the "_Long" keys, E6000_4000 reads "E4000" and E4000_1000 reads "E2000".
    /// </summary>
    public class ImagingEnergyTestSpecification : BaseSpecification
    {
        public double RMS_RSD_FiveSec;
        public double RMS_RSD_OneMin;   

        internal double PeakToPeak_RSD_FiveSec;
        public double PeakToPeak_RSD_OneMin;
        
        public double IGramVoltage;
        
        public double Drift_OneMinUpper;
        public double Drift_OneMinLower;

        public double RMS_FiveSec;
        public double RMS_OneMin;

        internal double PeakToPeak_FiveSec;
        public double PeakToPeak_OneMin;
        

        internal double E6000_4000;
        internal double E4000_1000;
        public double E150;

        public string RMS_RSD_FiveSecSpec{get{return "<" + RMS_RSD_FiveSec;}}
        public string RMS_RSD_OneMinSpec { get { return "<" + RMS_RSD_OneMin; } }        
        public string PeakToPeak_RSD_FiveSecSpec { get { return "<" + PeakToPeak_RSD_FiveSec; } }        
        public string PeakToPeak_RSD_OneMinSpec { get { return "<" + PeakToPeak_RSD_OneMin; } }
        
        public string IGramVoltageSpec{get{return "<" + IGramVoltage;}}
            
        /// <summary>
        /// Shows the drift range as lower-upper, for example "99-101" for bounds of 99 and 101.
        /// </summary>
        public string DriftOneMinSpec{get{return  Drift_OneMinLower+ "-" + Drift_OneMinUpper;}}
        
        
        
        public string RMSFiveSecSpec{get{return ">" + RMS_FiveSec;}}
        public string RMSOneMinSpec{get{return ">" + RMS_OneMin;}}

        public string PeakToPeakFiveSecSpec{get{return ">" + PeakToPeak_FiveSec;}}
        public string PeakToPeakOneMinSpec{get{return ">" + PeakToPeak_OneMin;}}
        
        public string E6000_4000Spec{get{return ">" + E6000_4000;}}
        public string E4000_1000Spec { get { return "<" + E4000_1000; } }
        public string E150Spec { get { return "<" + E150; } }

        public double SnrWindowMin;
        public double SnrWindowMax;

        //Illumination checks
        public double HorizontalCurvature;
        public double HorizontalFlatnessLimit;
        public double HorizontalTilt;
        public double VerticalCurvature;
        public double VerticalFlatnessLimit;
        public double VerticalTilt;
        public double HotspotOffsetMin;
        public double HotspotOffsetMax;

        public string HorizontalCurvatureSpec { get { return ">" + HorizontalCurvature.ToString("F0"); } }
        public string HorizontalTiltSpec { get { return "+/- " + HorizontalTilt.ToString("F0%"); } }
        public string VerticalCurvatureSpec { get { return ">" + VerticalCurvature.ToString("F0"); } }
        public string VerticalTiltSpec { get { return "+/- " + VerticalTilt.ToString("F0%"); } }
        /// <summary>
        /// Example: bounds of 5 and 25 give "5-25%".
        /// </summary>
        public string HotspotOffsetSpec { get { return HotspotOffsetMin.ToString("F0") + "-" + HotspotOffsetMax.ToString("F0") + "%"; } }
		
        /// <summary>
        /// The base constructor receives the node name "ImagingEnergyTest" before SetDefaults reads
        /// the values, so all lookups happen during construction.
        /// </summary>
        public ImagingEnergyTestSpecification()
            : base("ImagingEnergyTest")
        {
            SetDefaults();
        }

        /// <summary>
        /// Overwrites every limit field from its key on each call; the Spec strings read the fields
        /// live, so they reflect the latest load.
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

				PeakToPeak_RSD_FiveSec = GetDouble("PeakToPeak_RSD_Short");
				PeakToPeak_RSD_OneMin = GetDouble("PeakToPeak_RSD_Long");
				RMS_RSD_FiveSec = GetDouble("RMS_RSD_Short");
				RMS_RSD_OneMin = GetDouble("RMS_RSD_Long");

				HorizontalCurvature = GetDouble("HorizontalCurvature");
				HorizontalFlatnessLimit = GetDouble("HorizontalFlatnessLimit");
				HorizontalTilt = GetDouble("HorizontalTilt");
				VerticalCurvature = GetDouble("VerticalCurvature");
				VerticalFlatnessLimit = GetDouble("VerticalFlatnessLimit");
				VerticalTilt = GetDouble("VerticalTilt");
				HotspotOffsetMin = GetDouble("HotspotOffsetMin");
				HotspotOffsetMax = GetDouble("HotspotOffsetMax");
        }
    }
}
