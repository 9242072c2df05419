/*
 * Scans once and measures a single-beam spectrum: how strongly water and CO2 absorb, and the peak
 * heights in four regions. Collect saves a document holding one spectrum. CalculateReportResults
 * then records the absorptions, zaps the absorption bands, scales and filters the spectrum, and
 * splits it into four truncated absolute-value regions whose maxima become peak heights. It
 * finally saves a processed copy and computes pass/fail. SBFringesReport holds these values and
 * fills report placeholders with them, and SBFringeSpecification loads the limits and data
 * directory. The results file is named after a beam-splitter serial number, which is asked for by
 * dialog unless it was taken from a reprocess path.
 */
using System;
using System.Text;
using System.IO;
using Peltetec.FTIR.TalkToResPro;
using Peltetec.FTIR.PerformanceValidationTest.Properties;
using Peltetec.Arithmetic;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    // Test for Single Beam Fringes, usually aligned with the FringesMeasurement test for dual beam system.
    public class SBFringesMeasurement : PerformanceValidationMeasurement
    {
        /// <summary>
        /// An empty string means the serial number is not yet known, which makes the property
        /// getter prompt for it. ReprocessTestExists can fill it from a file name instead.
        /// </summary>
        string beamSplitterSerialNumber = "";
        
        public SBFringesMeasurement()
        {
            mTestName = "SBFringes";
            mTreeNodeText = "Single Beam Fringes";
        }
        public override void ClearReport()
        {
            // Replaces the whole report, which drops any earlier results and specification values.
            mBaseReport = new SBFringesReport();
        }
        /// <summary>
        /// Every calculation step writes through this cast, so the object set by ClearReport must
        /// be an SBFringesReport.
        /// </summary>
        public SBFringesReport Report { get { return (SBFringesReport)mBaseReport; } }
        protected override void Collect()
        {
            // The scan is synchronous, so the spectrum exists before it is named and saved.
            mStdDoc.Scan(mScan, WrappedBCStdDoc.Synchronous.Yes);
            mStdDoc.GetSpectra(1).Name = "Single Beam";
            mStdDoc.Save();
        }

        protected override void PostCollect()
        {
        }

        public override void CalculateReportResults()
        {
            try
            {
                // A raw scan holds exactly one spectrum, and the processing below adds more. Any
                // other count, or a failure in Count itself, is logged and leaves the report
                // untouched.
                if (mStdDoc.Count() != 1) throw new Exception("File does not contain exactly one spectrum. Already processed?");
            }
            catch (Exception ex)
            {
                logger.Info("May be the document is closed: ", ex);
                return ;
            }
            
            
            try
            {
                // Reading this property may open the serial-number dialog.
                Report.BeamSplitterSerialNumber = BeamSplitterSerialNumber;
                // Absorption is measured on the unmodified spectrum, before ZapWaterAndCO2 removes
                // those bands, so this call must stay first.
                CalculateWaterAndCO2();
                ZapWaterAndCO2();
                FilterOutSingleBeamShape();
                TruncateApodizeAndFFT();
                // For example, a document named Run.spa is saved as Run + Processed + .spa in the
                // specification's DataDirectory.
                string pathName = Report.Specification.DataDirectory + "\\" + Path.GetFileNameWithoutExtension(mStdDoc.Name) + "Processed" + Path.GetExtension(mStdDoc.Name);
                mStdDoc.Save(pathName, true);

                Report.CalcPassFails();
            }
            catch (Exception ex)
            {
                // A failure at any step is shown through %ERROR%, and CalcPassFails is skipped, so
                // the pass flags keep their previous values.
                Report.ErrorMessage = "Report failed: " + ex.Message;
            }
        }

        protected override void Calculate()
        {
        }

        private void CalculateWaterAndCO2()
        {
            WinIRPro.ISpectrum spectrum = mStdDoc.GetSpectra(1);
            // Absorption percent is 100 × (1 − min / max) over 1500–1620; a minimum of 0.8 and a
            // maximum of 1.0 give 20.0.
            double[] arrayToAnalyze = GetArrayFromSpectrum(spectrum, 1500, 1620); // range includes minimum water absorption
            Report.AbsorbWater = (TestDouble)(100.0 * (1.0 - (Arrays.MinInArray(arrayToAnalyze) / Arrays.MaxInArray(arrayToAnalyze))));

            arrayToAnalyze = GetArrayFromSpectrum(spectrum, 2320, 2420); // range includes minimum CO2 absorption
            Report.AbsorbCO2 = (TestDouble)(100.0 * (1.0 - (Arrays.MinInArray(arrayToAnalyze) / Arrays.MaxInArray(arrayToAnalyze))));
        }

        private void ZapWaterAndCO2()
        {
            WinIRPro.ISpectrum spectrum = mStdDoc.GetSpectra(1);
            // The maximum is taken over all channels before any band is zapped, and it becomes the
            // scalar operand below.
            double maxValue = Arrays.MaxInArray(GetArrayFromSpectrum(spectrum)); // all channels for maximum

            // One zap transform is reused: each Edges call sets a new band, and the following
            // Transform applies it to spectrum 1, five bands in all.
            WinIRPro.IZap zapper = (WinIRPro.IZap)mStdDoc.CreateTransform("Zap");
            zapper.Edges(4000, 3400); // these are actually zap boxes
            mStdDoc.Transform(zapper, 1);

            zapper.Edges(2440, 2240);
            mStdDoc.Transform(zapper, 1);

            zapper.Edges(2000, 1300);
            mStdDoc.Transform(zapper, 1);

            zapper.Edges(700, 650);
            mStdDoc.Transform(zapper, 1);

            zapper.Edges(3000, 2800);
            mStdDoc.Transform(zapper, 1);

            // The scalar transform uses the maximum taken before zapping; the new name labels the
            // result as normalised.
            WinIRPro.IScalarXform scalar = (WinIRPro.IScalarXform)mStdDoc.CreateTransform("Scalar");
            scalar.ScalarValue = maxValue;
            scalar.Operation = 3;
            mStdDoc.Transform(scalar, 1);
            mStdDoc.GetSpectra(1).Name = "Single Beam Zapped and Normalized";
        }

        private void FilterOutSingleBeamShape()
        {
            WinIRPro.IFilterAut filter = (WinIRPro.IFilterAut)mStdDoc.CreateTransform("Filter");
            
            filter.type = 2;
            filter.BandEdge1 = .06;
            filter.BandEdge2 = .8;
            filter.TransitionBandWidth = .03;
            mStdDoc.Transform(filter, 1);				
            mStdDoc.GetSpectra(1).Name = "Single Beam Zapped, Normalized and Filtered";            
        }

        private void TruncateApodizeAndFFT()
        {
            // Both transforms are created once and reused for all four regions.
            WinIRPro.ITruncate truncate = (WinIRPro.ITruncate) mStdDoc.CreateTransform("Truncate");
            WinIRPro.IUnaryXform abs = (WinIRPro.IUnaryXform) mStdDoc.CreateTransform("Unary");
            abs.Operation = 6; // Absolute Value

            mStdDoc.Select(1); // this gets weird in OEM, because each of these is brand new.  Will just work in diagnostics application.
            
            // truncate for H2O
            truncate.Edges(5100, 4000);
            // For each region the code truncates, takes the absolute value, then reads and renames
            // spectrum 1, 2, 3 and 4 in turn, so region order matches PeakHeight indices 0 to 3.
            mStdDoc.Transform(truncate, 1);
            mStdDoc.Transform(abs, 1);
            WinIRPro.ISpectrum spectrum = mStdDoc.GetSpectra(1);
            spectrum.Name = "Region 5100-4000 FFTed";
            ((WinIRPro.IYData) spectrum.Spectrum).StartPt = 0;
            

            // truncate for CO2
            mStdDoc.Select(2);
            truncate.Edges(3400, 2440);
            mStdDoc.Transform(truncate, 1);
            mStdDoc.Transform(abs, 1);
            spectrum = mStdDoc.GetSpectra(2);
            spectrum.Name = "Region 3400-2440 FFTed";
            ((WinIRPro.IYData)spectrum.Spectrum).StartPt = 0;

            mStdDoc.Select(3);
            truncate.Edges(2240, 2000);
            mStdDoc.Transform(truncate, 1);
            mStdDoc.Transform(abs, 1);
            spectrum = mStdDoc.GetSpectra(3);
            spectrum.Name = "Region 2240-2000 FFTed";
            ((WinIRPro.IYData)spectrum.Spectrum).StartPt = 0;

            // truncate including the laser line
            mStdDoc.Select(4);
            truncate.Edges(1300, 700);
            mStdDoc.Transform(truncate, 1);
            mStdDoc.Transform(abs, 1);
            spectrum = mStdDoc.GetSpectra(4);
            spectrum.Name = "Region 1300-700 FFTed";
            ((WinIRPro.IYData)spectrum.Spectrum).StartPt = 0;

            // get peak heights
            Report.PeakHeight[0] = Arrays.MaxInArray(GetArrayFromSpectrum(mStdDoc.GetSpectra(1)));
            // Each peak height is the maximum of its region's processed spectrum; indices line up
            // with the %Peak0% to %Peak3% placeholders.
            Report.PeakHeight[1] = Arrays.MaxInArray(GetArrayFromSpectrum(mStdDoc.GetSpectra(2)));
            Report.PeakHeight[2] = Arrays.MaxInArray(GetArrayFromSpectrum(mStdDoc.GetSpectra(3)));
            Report.PeakHeight[3] = Arrays.MaxInArray(GetArrayFromSpectrum(mStdDoc.GetSpectra(4), .08, .12)); // the 1g picks up the harmonix also
            
        }

        public override bool ReprocessTestExists(string bspPath)
        {
            // Reprocessing takes the serial number from the results file name, for example "ABC"
            // from a path ending in ABC plus the extension, so no dialog appears. The value is set
            // even when the test is not selected.
            beamSplitterSerialNumber = Path.GetFileNameWithoutExtension(bspPath);
            return IsSelectedToRun && base.ReprocessTestExists(bspPath);
        }

        public override string ResultsFileName()
        {
            // The name is built from the serial-number property, so the dialog may appear here
            // first.
            return BeamSplitterSerialNumber + BSP_FILE_EXT;
        }

        // This triggers a serial number dialog if not already set
        private string BeamSplitterSerialNumber
        {
            get
            {
                // The value is cached, so the dialog opens only once. Even an empty entry becomes
                // non-empty once the timestamp is appended.
                if (beamSplitterSerialNumber == "")
                {
                    BeamSplitterSerialNumberInput bspin = new BeamSplitterSerialNumberInput();
                    bspin.ShowDialog();
                    beamSplitterSerialNumber = bspin.BeamSplitterSerialNumber;
                    // Add date and time so that if this test is run in the same folder
                    // as other version of the test, the files don't overwrite each other
                    beamSplitterSerialNumber += " " + DateTime.Now.ToString("MM-dd-yyyy HHmm");
                }

                // The time format uses no colon, which Windows does not allow in file names.
                return beamSplitterSerialNumber;
            }
        }
    }

    public class SBFringesReport : BaseTestReport
    {
        /// <summary>
        /// TestDouble may be missing, in which case it prints as ### and fails every comparison.
        /// </summary>
        public TestDouble AbsorbWater;
        public TestDouble AbsorbCO2;
        /// <summary>
        /// Four slots, one for each truncated region.
        /// </summary>
        public TestDouble[] PeakHeight = new TestDouble[4];

        public TestPassed AbsorbWaterPass;
        public TestPassed AbsorbCO2Pass;
        public TestPassed[] PeakHeightPass = new TestPassed[4];

        public string BeamSplitterSerialNumber;
        public string ErrorMessage;

        public SBFringesReport() : base("Single Beam Fringes")
        {
            mSpecification = new SBFringeSpecification("SBFringes");
        }

        public SBFringeSpecification Specification { get { return (SBFringeSpecification)mSpecification; } }

        internal void CalcPassFails()
        {
            // The TestDouble converts to double?, so the comparison is lifted, and a missing value
            // gives false. A missing measurement therefore fails either way.
            AbsorbWaterPass = (TestPassed)(AbsorbWater < Specification.AbsorbWaterMax && AbsorbWater != null);
            AbsorbCO2Pass = (TestPassed)(AbsorbCO2 < Specification.AbsorbCO2Max && AbsorbCO2 != null);
            // The loop bound comes from the specification, so PeakMax must hold at most four
            // values or PeakHeight[i] goes out of range.
            for (int i = 0; i < Specification.PeakHeightMax.Length; i++)
            {
                PeakHeightPass[i] = (TestPassed)(PeakHeight[i] < Specification.PeakHeightMax[i] && PeakHeight[i] != null);
            }

            ReportPassed = (TestPassed)(AbsorbWaterPass && AbsorbCO2Pass && PeakHeightPass[0] && PeakHeightPass[1]); //4 peak heights not good for pass/fail
        }

        protected override void TransferResultsToReport(StringBuilder report)
        {
            report.Replace("%BeamSplitterSerialNumber%", BeamSplitterSerialNumber);
            report.Replace("%ReportPassed%", ReportPassed.ToString());
            report.Replace("%ERROR%", ErrorMessage);
            // Missing values print as ### through TestDouble.ToString.
            report.Replace("%AbsorbWater%", AbsorbWater.ToString("F1"));
            report.Replace("%AbsorbWaterMax%", Specification.AbsorbWaterMax.ToString("F1"));
            report.Replace("%AbsorbWaterPass%", AbsorbWaterPass.ToString());
            report.Replace("%AbsorbCO2%", AbsorbCO2.ToString("F1"));
            report.Replace("%AbsorbCO2Max%", Specification.AbsorbCO2Max.ToString("F1"));
            report.Replace("%AbsorbCO2Pass%", AbsorbCO2Pass.ToString());
            for (int i = 0; i < Specification.PeakHeightMax.Length; i++)
            {
                // For i = 2 this fills %Peak2%, %Peak2Max% and %Peak2Pass%, with values shown to
                // three decimals.
                report.Replace("%Peak" + i + "%", PeakHeight[i].ToString("F3"));
                report.Replace("%Peak" + i + "Max%", Specification.PeakHeightMax[i].ToString("F3"));
                report.Replace("%Peak" + i + "Pass%", PeakHeightPass[i].ToString());
            }

            // This class fills its own placeholders before the base class fills the shared ones.
            base.TransferResultsToReport(report);
        }
    }

    public class SBFringeSpecification : BaseSpecification
    {
        public double AbsorbWaterMax;
        public double AbsorbCO2Max;
        public double[] PeakHeightMax;
        public string DataDirectory;

        public SBFringeSpecification(string name) : base(name)
        {
            SetDefaults();
        }  

        public override void SetDefaults()
        {
            // Called from the constructor, so the limits are read from the "SBFringes"
            // specification as soon as a report is created.
            AbsorbWaterMax = GetDouble("AbsorbWaterMax");
            AbsorbCO2Max = GetDouble("AbsorbCO2Max");
            PeakHeightMax = GetDoubleArray("PeakMax");
            DataDirectory = GetString("DataDirectory");
        }
    }
}
