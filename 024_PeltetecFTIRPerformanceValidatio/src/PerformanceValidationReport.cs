/*
 * Collects the result objects of an FTIR performance validation run, with one nullable field per
 * test variant, and exposes them to a report layout through paired properties. For most tests
 * there is the report object itself, a pass/fail string produced by the Pass() extension, and a
 * Hidden flag that is true whenever the field is null. CalcPassFails folds the ReportPassed value
 * of each non-null report it lists into one overall verdict and stamps the report time, so
 * OverallPass and ReportTime only become meaningful after it runs. ReportTestWithFakeData fills a
 * subset of the fields with generated data. PDFFilename and ExcelFilename build output paths from
 * the report folder and the base file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Timers;
using System.Windows.Forms;
using Peltetec.FTIR.ApplicationDirectories;
using NLog;


namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// Holds no test logic of its own: callers assign each test report through its setter, and this
    /// class only reads the verdicts. A report left null counts as not run, so its Hidden property
    /// turns true and CalcPassFails skips it. The PassFail string properties call Pass() on their
    /// field without a null check of their own, so pair each one with its Hidden flag.
    /// </summary>
    public class PerformanceValidationReport
    {
        /// <summary>
        /// Static, so every instance shares one NLog logger named PerformanceValidation, and NLog
        /// rules can target it by that name.
        /// </summary>
        private static readonly NLog.Logger logger = NLog.LogManager.GetLogger("PerformanceValidation");
        /// <summary>
        /// Overall verdict, which starts at the bool default of false. Only CalcPassFails
        /// recomputes it, resetting it to true before AND-ing in each report's result.
        /// </summary>
        private bool mOverallPass;
        /// <summary>
        /// Protected, so a derived class can set it directly. It defaults to false and is exposed
        /// unchanged through OverallSpecPassFailHidden.
        /// </summary>
        protected bool mOverallSpecPassFailHidden = false;
        /// <summary>
        /// Written only by CalcPassFails, so ReportTime stays null until that method has run.
        /// </summary>
        private string mReportTime;
        //
        // The Reports
        //
        private bool mHideCustomReportNote = false;
        /// <summary>
        /// Both note flags default to false. The note text comes from resources through the
        /// matching ConfiguredReportFootNote property and does not depend on these flags.
        /// </summary>
        private bool mHideTropicalReportNote = false;
        /// <summary>
        /// Starts true, and FactoryReportHidden returns this field directly, so the factory section
        /// reads as hidden until a caller sets it to false.
        /// </summary>
        private bool mFactoryReport = true;
        /// <summary>
        /// Extensions are appended as written by PDFFilename and ExcelFilename, so the PDF name
        /// ends in upper-case .PDF and the Excel name ends in .xls.
        /// </summary>
        const string mExcelExt = ".xls";
        const string mPDFExt = ".PDF";
        const string EXCELFORMANT = "Excel";
        const string PDFFORMANT = "PDF";
        /// <summary>
        /// Each report field stays null until it is assigned through its property or by
        /// ReportTestWithFakeData. Null is the not-run state that the Hidden properties and
        /// CalcPassFails test for.
        /// </summary>
        private ShortTermStabilityReport mShortTermStabilityReport = null;
        private ShortTermStabilityReport mShortTermStabilityNIRReport = null;
        private ShortTermStabilityReport mShortTermStabilityMCTReport = null;
        private ShortTermStabilityReport mShortTermStabilityStepReport = null;
        /// <summary>
        /// The energy fields are internal rather than private, so other code in the same assembly
        /// can assign them without going through the properties.
        /// </summary>
        internal EnergyTestReport mEnergyTestShortReport = null;
        internal EnergyTestReport mEnergyTestShortNIRReport = null;
        internal EnergyTestReport mEnergyTestShortMCTReport = null;
        internal EnergyTestReport mEnergyTestLongReport = null;
        internal EnergyTestReport mEnergyTestStepReport = null;
        /// <summary>
        /// The Step800 to Step10 fields each hold a separate result. CalcPassFails reads each one
        /// on its own, so any one of them failing fails the overall verdict.
        /// </summary>
        internal EnergyTestReport mEnergyTestStep800Report = null;
        internal EnergyTestReport mEnergyTestStep400Report = null;
        internal EnergyTestReport mEnergyTestStep200Report = null;
        internal EnergyTestReport mEnergyTestStep100Report = null;
        internal EnergyTestReport mEnergyTestStep50Report = null;
        internal EnergyTestReport mEnergyTestStep25Report = null;
        internal EnergyTestReport mEnergyTestStep10Report = null;

        /// <summary>
        /// The six phase modulation fields have no initializer, but reference fields still default
        /// to null, so they behave the same as the explicitly nulled ones.
        /// </summary>
        internal EnergyTestReport mStepScanPhaseModulationReport;
        internal EnergyTestReport mStepScanPhaseModulationReport1;
        internal EnergyTestReport mStepScanPhaseModulationReport2;
        internal EnergyTestReport mStepScanPhaseModulationReport3;
        internal EnergyTestReport mStepScanPhaseModulationReport4;
        internal EnergyTestReport mStepScanPhaseModulationReport5;

        internal EnergyTestReport mEnergyTestATRReport = null;
        internal MicroscopeReflectEnergyTestReport mMicroscopeReflectEnergyShortTestReport = null;
        internal MicroscopeTransEnergyTestReport mMicroscopeTransEnergyShortTestReport = null;
        private ASTMTestReport mASTMTestReport = null;
        private ResolutionTestReport mResolutionTestMIRReport = null;
        private ResolutionTestReport mResolutionTestNIRReport = null;
        private AccuracyAndPrecisionTestReport mAccuracyAndPrecisionReportCO = null;
        private AccuracyAndPrecisionTestReport mAccuracyAndPrecisionNIRReport = null;
        private AccuracyAndPrecisionTestReport mAccuracyAndPrecisionReportPoly = null;
        private LongTermStabilityReport mLongTermStabilityReport = null;
        internal ImagingEnergyTestReport mImagingReflLongTestReport = null;
        internal ImagingEnergyTestReport mImagingReflShortTestReport = null;
        internal ImagingEnergyTestReport mImagingTransLongTestReport = null;
        internal ImagingEnergyTestReport mImagingTransShortTestReport = null;

        /// <summary>
        /// Plain string holders set by callers. mReportFolder feeds both output file names.
        /// </summary>
        private string mCLMFolder;
        private string mReportFolder;
        internal string mInstrumentType = null;
        internal string mSerialNumber = null;
        /// <summary>
        /// SoftwareVersionName compares this against the application's version string, so it must
        /// be set before that property is read.
        /// </summary>
        private string mVersionNumberFromBSP;
        #region properties

        /// <summary>
        /// These two long microscope fields have no initializer. They are exposed near the end of
        /// the class through MicroscopeTransEnergyLongTestReport and
        /// MicroscopeReflectEnergyTestLongReport.
        /// </summary>
        private MicroscopeTransEnergyTestReport mMicroscopeTransEnergyLongTestReport;
        private EnergyTestReport mMicroscopeReflectEnergyLongTestReport;

        public bool OverallSpecPassFailHidden
        {
            get { return mOverallSpecPassFailHidden; }
            set { mOverallSpecPassFailHidden = value; }
        }

        /// <summary>
        /// Returns the resource text unconditionally. Whether the note is hidden is held separately
        /// in HideCustomReportNote.
        /// </summary>
        public string CustomConfiguredReportFootNote 
        {
            get 
            {
                //
                // This is the note that documents the calculated formula for the Spectral Grade for 
                // the class of instrument we are currently using....only applies to custom report note
                //
                return Properties.Resources.CustomReportFootNote; 
            } 
        }

        public bool HideCustomReportNote
        {
            get { return mHideCustomReportNote; }
            set { mHideCustomReportNote = value; }
        }

        /// <summary>
        /// Returns the resource string unconditionally, independent of HideTropicalReportNote.
        /// </summary>
        public string TropicalConfiguredReportFootNote 
        {
            get 
            {
                //
                // This is the note that documents the calculated rules a UV instrument 
                // is tropical or not
                //
                return Properties.Resources.TropicalReportFootNote; 
            } 
        }

        public bool HideTropicalReportNote
        {
            get { return mHideTropicalReportNote; }
            set { mHideTropicalReportNote = value; }
        }

        /// <summary>
        /// Formats mOverallPass with the bool Pass() extension. Before CalcPassFails has run, the
        /// field is still false, so this gives the failing string.
        /// </summary>
        public string OverallPass
        {
            get { return mOverallPass.Pass(); }
        }

        public Boolean FactoryReportHidden 
        {
            get { return mFactoryReport; } 
            set	{ mFactoryReport = value; } 
        }

        public ShortTermStabilityReport ShortTermStabilityReport
        {
            get { return mShortTermStabilityReport; }
            set { mShortTermStabilityReport = value; }
        }
        public ShortTermStabilityReport ShortTermStabilityNIRReport
        {
            get { return mShortTermStabilityNIRReport; }
            set { mShortTermStabilityNIRReport = value; }
        }

        public ShortTermStabilityReport ShortTermStabilityMCTReport
        {
            get { return mShortTermStabilityMCTReport; }
            set { mShortTermStabilityMCTReport = value; }
        }

        public ShortTermStabilityReport ShortTermStabilityStepReport
        {
            get { return mShortTermStabilityStepReport; }
            set { mShortTermStabilityStepReport = value; }
        }

        /// <summary>
        /// Calls Pass() on the field with no null guard. ShortTermStabilityReportHidden tells a
        /// caller whether the field is set.
        /// </summary>
        public string ShortTermStabilityPassFail
        {
            get { return mShortTermStabilityReport.Pass(); }
        }

        public string ShortTermStabilityNIRPassFail
        {
            get { return mShortTermStabilityNIRReport.Pass(); }
        }

        public string ShortTermStabilityMCTPassFail
        {
            get { return mShortTermStabilityMCTReport.Pass(); }
        }

        public string ShortTermStabilityStepPassFail
        {
            get { return mShortTermStabilityStepReport.Pass(); }
        }

        /// <summary>
        /// Derived purely from null: assigning any report object, even one with no data, makes the
        /// section visible.
        /// </summary>
        public bool ShortTermStabilityReportHidden
        {
            get { return mShortTermStabilityReport == null; }
        }
        public bool ShortTermStabilityNIRReportHidden
        {
            get { return mShortTermStabilityNIRReport == null; }
        }
        public bool ShortTermStabilityMCTReportHidden
        {
            get { return mShortTermStabilityMCTReport == null; }
        }

        public bool ShortTermStabilityStepReportHidden
        {
            get { return mShortTermStabilityStepReport == null; }
        }


        /// <summary>
        /// The setter replaces the report without recalculating anything, so call CalcPassFails
        /// again for OverallPass to reflect the new value. The same holds for every report setter
        /// in this class.
        /// </summary>
        public EnergyTestReport EnergyTestShortReport
        {
            get { return mEnergyTestShortReport; }
            set { mEnergyTestShortReport = value; }
        }

        public EnergyTestReport EnergyTestShortNIRReport
        {
            get { return mEnergyTestShortNIRReport; }
            set { mEnergyTestShortNIRReport = value; }
        }

        public EnergyTestReport EnergyTestShortMCTReport
        {
            get { return mEnergyTestShortMCTReport; }
            set { mEnergyTestShortMCTReport = value; }
        }

        public EnergyTestReport EnergyTestLongReport
        {
            get { return mEnergyTestLongReport; }
            set { mEnergyTestLongReport = value; }
        }

        public EnergyTestReport EnergyTestStepReport
        {
            get { return mEnergyTestStepReport; }
            set { mEnergyTestStepReport = value; }
        }

        public EnergyTestReport EnergyTestStep800Report
        {
            get { return mEnergyTestStep800Report; }
            set { mEnergyTestStep800Report = value; }
        }

        public EnergyTestReport EnergyTestStep400Report
        {
            get { return mEnergyTestStep400Report; }
            set { mEnergyTestStep400Report = value; }
        }

        public EnergyTestReport EnergyTestStep200Report
        {
            get { return mEnergyTestStep200Report; }
            set { mEnergyTestStep200Report = value; }
        }

        public EnergyTestReport EnergyTestStep100Report
        {
            get { return mEnergyTestStep100Report; }
            set { mEnergyTestStep100Report = value; }
        }


        public EnergyTestReport EnergyTestStep50Report
        {
            get { return mEnergyTestStep50Report; }
            set { mEnergyTestStep50Report = value; }
        }


        public EnergyTestReport EnergyTestStep25Report
        {
            get { return mEnergyTestStep25Report; }
            set { mEnergyTestStep25Report = value; }
        }

        public EnergyTestReport EnergyTestStep10Report
        {
            get { return mEnergyTestStep10Report; }
            set { mEnergyTestStep10Report = value; }
        }

        /// <summary>
        /// The unnumbered phase modulation report and reports 1 to 5 are independent slots, each
        /// with its own PassFail and Hidden property further down.
        /// </summary>
        public EnergyTestReport StepScanPhaseModulationReport
        {
            get { return mStepScanPhaseModulationReport; }
            set { mStepScanPhaseModulationReport = value; }
        }
        public EnergyTestReport StepScanPhaseModulationReport1
        {
            get { return mStepScanPhaseModulationReport1; }
            set { mStepScanPhaseModulationReport1 = value; }
        }
        public EnergyTestReport StepScanPhaseModulationReport2
        {
            get { return mStepScanPhaseModulationReport2; }
            set { mStepScanPhaseModulationReport2 = value; }
        }
        public EnergyTestReport StepScanPhaseModulationReport3
        {
            get { return mStepScanPhaseModulationReport3; }
            set { mStepScanPhaseModulationReport3 = value; }
        }
        public EnergyTestReport StepScanPhaseModulationReport4
        {
            get { return mStepScanPhaseModulationReport4; }
            set { mStepScanPhaseModulationReport4 = value; }
        }
        public EnergyTestReport StepScanPhaseModulationReport5
        {
            get { return mStepScanPhaseModulationReport5; }
            set { mStepScanPhaseModulationReport5 = value; }
        }

        /// <summary>
        /// The ATR energy report has its own PassFail and Hidden pair and is one of the reports
        /// counted in CalcPassFails.
        /// </summary>
        public EnergyTestReport EnergyTestATRReport
        {
            get { return mEnergyTestATRReport; }
            set { mEnergyTestATRReport = value; }
        }

        public string StepScanPhaseModulationPassFail
        {
            get { return mStepScanPhaseModulationReport.Pass(); }
        }
        public string StepScanPhaseModulation1PassFail
        {
            get { return mStepScanPhaseModulationReport1.Pass(); }
        }
        public string StepScanPhaseModulation2PassFail
        {
            get { return mStepScanPhaseModulationReport2.Pass(); }
        }
        public string StepScanPhaseModulation3PassFail
        {
            get { return mStepScanPhaseModulationReport3.Pass(); }
        }
        public string StepScanPhaseModulation4PassFail
        {
            get { return mStepScanPhaseModulationReport4.Pass(); }
        }
        public string StepScanPhaseModulation5PassFail
        {
            get { return mStepScanPhaseModulationReport5.Pass(); }
        }

        public string EnergyTestStep800PassFail
        {
            get { return mEnergyTestStep800Report.Pass(); }
        }

        public string EnergyTestStep400PassFail
        {
            get { return mEnergyTestStep400Report.Pass(); }
        }


        public string EnergyTestStep200PassFail
        {
            get { return mEnergyTestStep200Report.Pass(); }
        }

        public string EnergyTestStep100PassFail
        {
            get { return mEnergyTestStep100Report.Pass(); }
        }


        public string EnergyTestStep50PassFail
        {
            get { return mEnergyTestStep50Report.Pass(); }
        }

        public string EnergyTestStep25PassFail
        {
            get { return mEnergyTestStep25Report.Pass(); }
        }

        public string EnergyTestStep10PassFail
        {
            get { return mEnergyTestStep10Report.Pass(); }
        }

        public string EnergyShortPassFail
        {
            get { return mEnergyTestShortReport.Pass(); }
        }

        public string EnergyShortNIRPassFail
        {
            get { return mEnergyTestShortNIRReport.Pass(); }
        }

        public string EnergyShortMCTPassFail
        {
            get { return mEnergyTestShortMCTReport.Pass(); }
        }

        public string EnergyLongPassFail
        {
            get { return mEnergyTestLongReport.Pass(); }
        }

        public string EnergyATRPassFail
        {
            get { return mEnergyTestATRReport.Pass(); }
        }

        public bool StepScanPhaseModulationReportHidden
        {
            get { return mStepScanPhaseModulationReport == null; }
        }
        public bool StepScanPhaseModulationReport1Hidden
        {
            get { return mStepScanPhaseModulationReport1 == null; }
        }
        public bool StepScanPhaseModulationReport2Hidden
        {
            get { return mStepScanPhaseModulationReport2 == null; }
        }
        public bool StepScanPhaseModulationReport3Hidden
        {
            get { return mStepScanPhaseModulationReport3 == null; }
        }
        public bool StepScanPhaseModulationReport4Hidden
        {
            get { return mStepScanPhaseModulationReport4 == null; }
        }
        public bool StepScanPhaseModulationReport5Hidden
        {
            get { return mStepScanPhaseModulationReport5 == null; }
        }
        /// <summary>
        /// The short, NIR, MCT, long and ATR energy flags follow the same rule: true exactly while
        /// the field is null.
        /// </summary>
        public bool EnergyShortReportHidden
        {
            get { return mEnergyTestShortReport == null; }
        }
        public bool EnergyShortNIRReportHidden
        {
            get { return mEnergyTestShortNIRReport == null; }
        }
        public bool EnergyShortMCTReportHidden
        {
            get { return mEnergyTestShortMCTReport == null; }
        }

        public bool EnergyLongReportHidden
        {
            get { return mEnergyTestLongReport == null; }
        }

        public bool EnergyATRReportHidden
        {
            get { return mEnergyTestATRReport == null; }
        }

        /// <summary>
        /// The long reflect field is declared as EnergyTestReport, while the short one uses
        /// MicroscopeReflectEnergyTestReport. Both strings come from the Pass() call on the field.
        /// </summary>
        public string MicroscopeReflectShortEnergyPassFail
        {
            get { return mMicroscopeReflectEnergyShortTestReport.Pass(); }
        }
        public string MicroscopeReflectLongEnergyPassFail
        {
            get { return mMicroscopeReflectEnergyLongTestReport.Pass(); }
        }

        public bool MicroscopeReflectShortEnergyReportHidden
        {
            get { return mMicroscopeReflectEnergyShortTestReport == null; }
        }
        public bool MicroscopeReflectLongEnergyReportHidden
        {
            get { return mMicroscopeReflectEnergyLongTestReport == null; }
        }

        /// <summary>
        /// Only the short reflect report has a property here; the long one is exposed as
        /// MicroscopeReflectEnergyTestLongReport near the end of the class.
        /// </summary>
        public MicroscopeReflectEnergyTestReport MicroscopeReflectEnergyShortReport
        {
            get { return mMicroscopeReflectEnergyShortTestReport; }
            set { mMicroscopeReflectEnergyShortTestReport = value; }
        }


        public string MicroscopeTransEnergyShortPassFail
        {
            get { return mMicroscopeTransEnergyShortTestReport.Pass(); }
        }

        public string MicroscopeTransEnergyLongPassFail
        {
            get { return mMicroscopeTransEnergyLongTestReport.Pass(); }
        }

        public bool MicroscopeTransEnergyShortReportHidden
        {
            get { return mMicroscopeTransEnergyShortTestReport == null; }
        }

        public bool MicroscopeTransEnergyLongReportHidden
        {
            get { return mMicroscopeTransEnergyLongTestReport == null; }
        }

        public MicroscopeTransEnergyTestReport MicroscopeTransEnergyShortReport
        {
            get { return mMicroscopeTransEnergyShortTestReport; }
            set { mMicroscopeTransEnergyShortTestReport = value; }
        }


        /// <summary>
        /// The ASTM report has a Hidden flag but no PassFail property, so within this class its
        /// verdict counts only through CalcPassFails.
        /// </summary>
        public bool ASTMReportReportHidden
        {
            get { return mASTMTestReport == null; }
        }
        public ASTMTestReport ASTMTestReport
        {
            get { return mASTMTestReport; }
            set { mASTMTestReport = value; }
        }

        public ResolutionTestReport ResolutionReportMIR
        {
            get { return mResolutionTestMIRReport; }
            set { mResolutionTestMIRReport = value; }
        }

        /// <summary>
        /// Reads only the MIR report; the NIR one has its own ResolutionNIRPassFail. Neither
        /// resolution report has a Hidden flag in this class.
        /// </summary>
        public string ResolutionPassFail
        {
            get { return mResolutionTestMIRReport.Pass(); }       
        }


        public ResolutionTestReport ResolutionReportNIR
        {
            get { return mResolutionTestNIRReport; }
            set { mResolutionTestNIRReport = value; }
        }

        public string ResolutionNIRPassFail
        {
            get { return mResolutionTestNIRReport.Pass(); }
        }

        public AccuracyAndPrecisionTestReport AccuracyAndPrecisionReportCO
        {
            get { return mAccuracyAndPrecisionReportCO; }
            set { mAccuracyAndPrecisionReportCO = value; }
        }

        /// <summary>
        /// COReportHidden covers the CO accuracy and precision report, while CONIRReportHidden
        /// covers the NIR one.
        /// </summary>
        public bool COReportHidden
        {
            get { return mAccuracyAndPrecisionReportCO == null; }
        }

        public AccuracyAndPrecisionTestReport AccuracyAndPrecisionNIRReport
        {
            get { return mAccuracyAndPrecisionNIRReport; }
            set { mAccuracyAndPrecisionNIRReport = value; }
        }

        public bool CONIRReportHidden
        {
            get { return mAccuracyAndPrecisionNIRReport == null; }
        }

        /// <summary>
        /// When the CO report is set, the string reflects only OverallAccuracyPass(), so a report
        /// whose precision failed can still show a passing accuracy string. The second return is
        /// reached only when the field is null.
        /// </summary>
        public string AccuracyPassFailCO
        {
            get 
            {
                if (mAccuracyAndPrecisionReportCO != null) return mAccuracyAndPrecisionReportCO.OverallAccuracyPass().Pass();
                return mAccuracyAndPrecisionReportCO.Pass();
            }
        }

        /// <summary>
        /// Same pattern as AccuracyPassFailCO but with OverallPrecisionPass(), so the CO report's
        /// accuracy and precision appear as two separate verdicts.
        /// </summary>
        public string PrecisionPassFailCO
        {
            get 
            {
                if (mAccuracyAndPrecisionReportCO != null) return mAccuracyAndPrecisionReportCO.OverallPrecisionPass().Pass();
                return mAccuracyAndPrecisionReportCO.Pass();
            }
        }

        /// <summary>
        /// The NIR and poly properties below repeat this accuracy and precision split against their
        /// own fields.
        /// </summary>
        public string AccuracyPassFailNIR
        {
            get 
            {
                if (mAccuracyAndPrecisionNIRReport != null) return mAccuracyAndPrecisionNIRReport.OverallAccuracyPass().Pass();
                return mAccuracyAndPrecisionNIRReport.Pass();
            }
        }

        public string PrecisionPassFailNIR
        {
            get 
            {
                if (mAccuracyAndPrecisionNIRReport != null) return mAccuracyAndPrecisionNIRReport.OverallPrecisionPass().Pass();
                return mAccuracyAndPrecisionNIRReport.Pass();
            }
        }

        public string AccuracyPassFailPoly
        {
            get 
            {
                if (mAccuracyAndPrecisionReportPoly != null) return mAccuracyAndPrecisionReportPoly.OverallAccuracyPass().Pass();
                return mAccuracyAndPrecisionReportPoly.Pass();
            }
        }

        public string PrecisionPassFailPoly
        {
            get 
            {
                if (mAccuracyAndPrecisionReportPoly != null) return mAccuracyAndPrecisionReportPoly.OverallPrecisionPass().Pass();
                return mAccuracyAndPrecisionReportPoly.Pass();
            }
        }

        /// <summary>
        /// The poly report property comes after its PassFail properties, and its field is included
        /// in CalcPassFails like the CO and NIR ones.
        /// </summary>
        public AccuracyAndPrecisionTestReport AccuracyAndPrecisionReportPoly
        {
            get { return mAccuracyAndPrecisionReportPoly; }
            set { mAccuracyAndPrecisionReportPoly = value; }
        }

        public bool PolyReportHidden
        {
            get { return mAccuracyAndPrecisionReportPoly == null; }
        }

        /// <summary>
        /// One Hidden flag per step energy field, each true while its field is null.
        /// </summary>
        public bool EnergyTestStep800ReportHidden
        {
            get { return mEnergyTestStep800Report == null; }
        }

        public bool EnergyTestStep400ReportHidden
        {
            get { return mEnergyTestStep400Report == null; }
        }

        public bool EnergyTestStep200ReportHidden
        {
            get { return mEnergyTestStep200Report == null; }
        }

        public bool EnergyTestStep100ReportHidden
        {
            get { return mEnergyTestStep100Report == null; }
        }

        public bool EnergyTestStep50ReportHidden
        {
            get { return mEnergyTestStep50Report == null; }
        }

        public bool EnergyTestStep25ReportHidden
        {
            get { return mEnergyTestStep25Report == null; }
        }

        public bool EnergyTestStep10ReportHidden
        {
            get { return mEnergyTestStep10Report == null; }
        }

        public LongTermStabilityReport LongTermStabilityReport
        {
            get { return mLongTermStabilityReport; }
            set { mLongTermStabilityReport = value; }   
        }


        /// <summary>
        /// The single long term stability report drives both the 1 hour and the 8 hour strings, so
        /// they are hidden or shown together.
        /// </summary>
        public bool MediumandLongReportHidden
        {
            get { return (mLongTermStabilityReport == null); }
        }

        /// <summary>
        /// When the report is set, the text comes from OneHourPassFail.ToString() rather than the
        /// Pass() extension, so its wording depends on that member's type. When the report is null,
        /// this returns false.Pass(), the same string any failing bool gives.
        /// </summary>
        public string LongTermStability1Hour
        {
            get
            {
                if (mLongTermStabilityReport != null) return mLongTermStabilityReport.OneHourPassFail.ToString();
                return false.Pass();
            }
        }

        /// <summary>
        /// Mirrors LongTermStability1Hour using EightHourPass, with the same false.Pass() result
        /// when no report is set.
        /// </summary>
        public string LongTermStability8Hour
        {
            get
            {
                if (mLongTermStabilityReport != null) return mLongTermStabilityReport.EightHourPass.ToString();
                return false.Pass();
            }
        }

 
            
        /// <summary>
        /// Four imaging energy slots, reflect and transmit each in long and short form, and each
        /// has the same trio of report, PassFail and Hidden properties.
        /// </summary>
        public ImagingEnergyTestReport ImagingReflEnergyLongReport
        {
            get { return mImagingReflLongTestReport; }
            set { mImagingReflLongTestReport = value; }
        }

        public string ImagingReflEnergyLongPassFail
        {
            get { return mImagingReflLongTestReport.Pass(); }
        }

        public bool ImagingReflEnergyLongReportHidden
        {
            get { return mImagingReflLongTestReport == null; }
        }

        public ImagingEnergyTestReport ImagingReflEnergyShortReport
        {
            get { return mImagingReflShortTestReport; }
            set { mImagingReflShortTestReport = value; }
        }

        public string ImagingReflEnergyShortPassFail
        {
            get { return mImagingReflShortTestReport.Pass(); }
        }

        public bool ImagingReflEnergyShortReportHidden
        {
            get { return mImagingReflShortTestReport == null; }
        }

        public ImagingEnergyTestReport ImagingTransEnergyLongReport
        {
            get { return mImagingTransLongTestReport; }
            set { mImagingTransLongTestReport = value; }
        }

        public string ImagingTransEnergyLongPassFail
        {
            get { return mImagingTransLongTestReport.Pass(); }
        }

        public bool ImagingTransEnergyLongReportHidden
        {
            get { return mImagingTransLongTestReport == null; }
        }

        public ImagingEnergyTestReport ImagingTransEnergyShortReport
        {
            get { return mImagingTransShortTestReport; }
            set { mImagingTransShortTestReport = value; }
        }

        public string ImagingTransEnergyShortPassFail
        {
            get { return mImagingTransShortTestReport.Pass(); }
        }

        public bool ImagingTransEnergyShortReportHidden
        {
            get { return mImagingTransShortTestReport == null; }
        }
        
        /// <summary>
        /// Read-only. Only CalcPassFails writes mReportTime, using DateTime.ToString() with no
        /// format, so the text follows the current culture's default date and time pattern.
        /// </summary>
        public string ReportTime
        {
            get { return mReportTime; }
        }

        public string CLMFolder
        {
            get { return mCLMFolder; }
            set { mCLMFolder = value; }
        }
        /// <summary>
        /// Joined to the file name with a backslash to build both output paths, so a folder value
        /// that already ends in a separator produces two separators in a row.
        /// </summary>
        public string ReportFolder
        {
            get { return mReportFolder; }
            set { mReportFolder = value; }
        }

        public string InstrumentType
        {
            get { return mInstrumentType; }
            set { mInstrumentType = value;}
        }
        public string SerialNumber
        {
            get { return mSerialNumber; }
            set { mSerialNumber = value; }
        }

        /// <summary>
        /// Fetched from ResolutionVersionNumber on every read rather than stored.
        /// </summary>
        public string SoftwareVersionNumber
        {
            get { return ResolutionVersionNumber.GetVersionNumber(); }
        }
        /// <summary>
        /// Chooses a resource label by a substring test: if the application version string contains
        /// VersionNumberFromBSP, it returns the VersionNumber resource, otherwise
        /// VersionNumberSoftware. String.Contains throws ArgumentNullException for a null argument,
        /// so VersionNumberFromBSP must be assigned before this is read.
        /// </summary>
        public string SoftwareVersionName
        {
            get 
            {
                if (ResolutionVersionNumber.GetVersionNumber().Contains(VersionNumberFromBSP) == true)
                    return Properties.Resources.VersionNumber;
                else
                    return Properties.Resources.VersionNumberSoftware;
            }
        }

        public string VersionNumberFromBSP
        {
            get { return mVersionNumberFromBSP; }
            set { mVersionNumberFromBSP = value; }
        }

        public string User
        {
            get { return WindowsIdentity.GetCurrent().Name; }
        }
        #endregion properties

        #region methods
        /// <summary>
        /// Gathers the report fields into one list, then walks it, AND-ing each non-null report's
        /// ReportPassed into mOverallPass after resetting it to true. For example, reports giving
        /// true, false, true yield true, then false, then false, so one failure fails the whole
        /// report and later passes cannot undo it. Returns whether at least one report was present.
        /// With every field null the verdict stays true but the return is false, so check the
        /// return before relying on OverallPass.
        /// </summary>
        public bool CalcPassFails()
        {

            bool hasreports = false;
            // The reset is needed so that a failing result from an earlier call does not persist
            // after reports have been replaced.
            mOverallPass = true;
            List<BaseTestReport> reports = new List<BaseTestReport>();
            // A field that is not set adds null, and null entries are skipped in the loop below.
            reports.Add(mASTMTestReport);
            reports.Add(mEnergyTestShortReport);
            reports.Add(mEnergyTestShortNIRReport);
            reports.Add(mEnergyTestShortMCTReport);
            reports.Add(mEnergyTestLongReport);
            reports.Add(mEnergyTestATRReport);
            reports.Add(mMicroscopeTransEnergyShortTestReport);
            reports.Add(mMicroscopeTransEnergyLongTestReport);
            reports.Add(mMicroscopeReflectEnergyShortTestReport);
            reports.Add(mMicroscopeReflectEnergyLongTestReport);
            reports.Add(mAccuracyAndPrecisionReportCO);
            reports.Add(mResolutionTestMIRReport);
            reports.Add(mAccuracyAndPrecisionNIRReport);
            reports.Add(mResolutionTestNIRReport);
            reports.Add(mAccuracyAndPrecisionReportPoly);
            reports.Add(mShortTermStabilityReport);
            reports.Add(mShortTermStabilityNIRReport);
            reports.Add(mShortTermStabilityMCTReport);
            reports.Add(mLongTermStabilityReport);
            reports.Add(mEnergyTestStep800Report);
            reports.Add(mEnergyTestStep400Report);
            reports.Add(mEnergyTestStep200Report);
            reports.Add(mEnergyTestStep100Report);
            reports.Add(mEnergyTestStep50Report);
            reports.Add(mEnergyTestStep25Report);
            reports.Add(mEnergyTestStep10Report);
            reports.Add(mShortTermStabilityStepReport);
            reports.Add(mStepScanPhaseModulationReport);
            reports.Add(mStepScanPhaseModulationReport1);
            reports.Add(mStepScanPhaseModulationReport2);
            reports.Add(mStepScanPhaseModulationReport3);
            reports.Add(mStepScanPhaseModulationReport4);
            reports.Add(mStepScanPhaseModulationReport5);

            reports.Add(mImagingReflShortTestReport);
            reports.Add(mImagingReflLongTestReport);
            reports.Add(mImagingTransShortTestReport);
            reports.Add(mImagingTransLongTestReport);
            // Order does not matter here, since AND-ing is order independent and a repeated entry
            // would not change the result.
            foreach (BaseTestReport report in reports)
            {
                if (report != null)
                {
                    // ReportPassed is cast to bool, so each listed report must have settled its
                    // verdict before this method runs.
                    mOverallPass &= (bool)report.ReportPassed;
                    hasreports = true;
                }
            }
            // Stamped after the loop, so ReportTime marks when the verdict was computed, not when
            // the tests ran.
            mReportTime = DateTime.Now.ToString();
            return hasreports;
        }

        /// <summary>
        /// Replaces the short and long energy, microscope, MIR resolution, accuracy and short and
        /// long term stability fields with fresh objects, then has most of them generate sample
        /// data. Fields it does not touch keep their previous values, including null, so a
        /// following CalcPassFails combines these with any reports already assigned.
        /// </summary>
        public void ReportTestWithFakeData()
        {
            // Energy report names come from resources, while the resolution and short term
            // stability reports below are given literal strings.
            mEnergyTestShortReport = new EnergyTestShortReport(Properties.Resources.ReportNameEnergyShort);
            mEnergyTestShortReport.ReportTestWithFakeData();

            mEnergyTestShortNIRReport = new EnergyTestShortNIRReport(Properties.Resources.ReportNameEnergyNIRShort);
            mEnergyTestShortNIRReport.ReportTestWithFakeData();

            mEnergyTestShortMCTReport = new EnergyTestShortMCTReport(Properties.Resources.ReportNameEnergyMCTShort);
            mEnergyTestShortMCTReport.ReportTestWithFakeData();

            mMicroscopeTransEnergyShortTestReport = new MicroscopeTransEnergyTestShortReport();
            mMicroscopeTransEnergyShortTestReport.ReportTestWithFakeData();

            mMicroscopeReflectEnergyShortTestReport = new MicroscopeReflectEnergyTestShortReport();
            mMicroscopeReflectEnergyShortTestReport.ReportTestWithFakeData();

            mEnergyTestLongReport = new EnergyTestLongReport();
            mEnergyTestLongReport.ReportTestWithFakeData();

            mMicroscopeTransEnergyLongTestReport = new MicroscopeTransEnergyTestLongReport();
            mMicroscopeTransEnergyLongTestReport.ReportTestWithFakeData();

            mMicroscopeReflectEnergyLongTestReport = new MicroscopeReflectEnergyTestLongReport();
            mMicroscopeReflectEnergyLongTestReport.ReportTestWithFakeData();

            mResolutionTestMIRReport = new ResolutionTestReport("AccuracyAndPrecisionCO", "Accuracy And Precision");
            mResolutionTestMIRReport.ReportTestWithFakeData();

            // The CO and NIR reports differ only in the specification object and the resource name
            // passed to the constructor.
            mAccuracyAndPrecisionReportCO = new AccuracyAndPrecisionTestReport(new AccuracyAndPrecisionCOSpecification(), Properties.Resources.ReportNameAccyPrecisionMIRCO);
            mAccuracyAndPrecisionNIRReport = new AccuracyAndPrecisionTestReport(new AccuracyAndPrecisionNIRCOSpecification(), Properties.Resources.ReportNameAccyPrecisionNIRCO);

            mAccuracyAndPrecisionReportCO.ReportTestWithFakeData();

            mAccuracyAndPrecisionReportPoly = new AccuracyAndPrecisionTestReport(new AccuracyAndPrecisionPolySpecification(), Properties.Resources.ReportNameAccyPrecisionPoly);
            mAccuracyAndPrecisionReportPoly.ReportTestWithFakeData();

            mShortTermStabilityReport = new ShortTermStabilityReport(new ShortTermStabiltySpecification("ShortTermStability"), "Short Term Stability");
            mShortTermStabilityReport.ReportTestWithFakeData();

            // Takes no constructor arguments; its fake data feeds both LongTermStability1Hour and
            // LongTermStability8Hour.
            mLongTermStabilityReport = new LongTermStabilityReport();
            mLongTermStabilityReport.ReportTestWithFakeData();
        }

        #endregion methods

        /// <summary>
        /// Base name without folder or extension. It defaults to PerformanceValidationReport
        /// through the field initializer at the end of the class.
        /// </summary>
        public string ReportFileName
        {
            get
            {
                return mReportFileName;
            }
            set
            {
                mReportFileName = value;
            }
        }

        public MicroscopeTransEnergyTestReport MicroscopeTransEnergyLongTestReport
        {
            get { return mMicroscopeTransEnergyLongTestReport; }
            set { mMicroscopeTransEnergyLongTestReport = value; }
        }

        /// <summary>
        /// Declared as EnergyTestReport to match its field, while ReportTestWithFakeData stores a
        /// MicroscopeReflectEnergyTestLongReport in it.
        /// </summary>
        public EnergyTestReport MicroscopeReflectEnergyTestLongReport
        {
            get { return mMicroscopeReflectEnergyLongTestReport; }
            set { mMicroscopeReflectEnergyLongTestReport = value; }
        }

        /// <summary>
        /// Joins folder and name with a backslash and appends .PDF; with folder Reports and the
        /// default name this gives Reports\PerformanceValidationReport.PDF. A null folder
        /// concatenates as an empty string, so an unset folder yields a path starting with the
        /// separator.
        /// </summary>
        public String PDFFilename()
        {
            return mReportFolder + "\\" + mReportFileName + mPDFExt;
        }
        /// <summary>
        /// Same construction with the .xls extension, so the two outputs share folder and base name
        /// and differ only in extension.
        /// </summary>
        public String ExcelFilename()
        {
            return mReportFolder + "\\" + mReportFileName + mExcelExt;
        }

        /// <summary>
        /// Initialized here rather than left null, so both file name methods produce a name even if
        /// ReportFileName is never set.
        /// </summary>
        private string mReportFileName = "PerformanceValidationReport";
    }

   
}
