/*
 * Runs the instrument side of an ASTM level-zero check and turns the result into a report with
 * graphs. Collect takes three spectra into mStdDoc in order: a background, a scan with the
 * compartment left empty, then a scan with the polystyrene flipper in. PostCollect derives a ratio
 * spectrum and a difference spectrum from them against a reference .bsp file. Calculate then fills
 * the ASTMTestReport with noise and energy figures, point lists and five bitmap graphs. RefDoc
 * holds the reference document from LoadReferenceBSP until CalculateReportResults closes it.
 */
using System;
using System.Drawing;
using System.IO;
using Peltetec.FTIR.ApplicationDirectories;
using Peltetec.FTIR.Arithmetic;
using Peltetec.FTIR.PerformanceValidationTest.Properties;
using Peltetec.FTIR.TalkToResPro;

namespace Peltetec.FTIR.PerformanceValidationTest
{
	public class ASTMCollectMeasurement : PerformanceValidationMeasurement
	{
		/// <summary>
		/// Names given to the three collected spectra in mStdDoc; later steps find them only by
		/// these names, so renaming one changes every lookup in this class.
		/// </summary>
		private const String Spectrum1Name = "Spectrum 1";
		private const String Spectrum2Name = "Spectrum 2";
		private const String Spectrum3Name = "Spectrum 3";
		/// <summary>
		/// Names assigned to the two derived spectra built in PostCollect; FillReportWithSpectra
		/// and CreateGraphs read them back by name.
		/// </summary>
		private const String CurrentRatioToReference = "current ratio to reference";

		private const String CurrentPolySubtractReferencePoly =
			"current poly - reference poly";

		/// <summary>
		/// Base name of the reference .bsp in the ASTM validation folder; ASTMReferenceMeasurement
		/// uses the same string as its test name.
		/// </summary>
		private const String ReferenceTestName = "ASTMReference";

		#region Members

		/// <summary>
		/// Reference document holding Bkg_Ref1 and Poly_Ref2; null until LoadReferenceBSP or
		/// LoadBSPForTestingPurposes fills it, and set back to null by CalculateReportResults.
		/// </summary>
		public WrappedBCStdDoc RefDoc;

		#endregion

		public ASTMCollectMeasurement()
		{
			mTreeNodeText = Resources.ASTMTest;
		}

		public override void ClearReport()
		{
			// Resets the test name to the reference name and starts a fresh report, whose
			// constructor seeds the noise wavenumbers and energy rows that the calculations index
			// into.
			mTestName = ReferenceTestName;
			mBaseReport = new ASTMTestReport();
		}

		public ASTMTestReport Report
		{
			get { return mBaseReport as ASTMTestReport; }
		}

		/// <summary>
		/// Opens the reference file only when RefDoc is null, so repeated calls reuse the open
		/// document; after CalculateReportResults nulls it, the next call opens it again.
		/// </summary>
		public void LoadReferenceBSP()
		{
			if (RefDoc == null)
			{
				RefDoc = new WrappedBCStdDoc();
				RefDoc.LoadBspFile(DataDirectories.ASTMValidationFolder + "\\" + ReferenceTestName + ".bsp");
			}
		}

		public override Int32 DefaultTestTime
		{
			get { return 300; }
		}

		/// <summary>
		/// Each stage checks mStopTest, so a stop request skips the remaining scans; any exception
		/// is logged and rethrown to the caller.
		/// </summary>
		protected override void Collect()
		{
			try
			{
				var instructions = new MeasurementEventArgs(Resources._EmptySampleCompartmentText, Resources.ASTMTest);
				DoPrompt(instructions);

				try
				{
					if (!mStopTest)
					{
						// The background leaves its result as the document's current spectrum,
						// which is named Spectrum 1 and later used for the energy ratios and the
						// ratio to the reference.
						mStdDoc.Background(mScan, "CURRENT", WrappedBCStdDoc.Synchronous.Yes);

						WinIRPro.ISpectrum sampleSpectrum;

						if (!mStopTest)
						{
							sampleSpectrum = mStdDoc.Spectrum;
							sampleSpectrum.Name = Spectrum1Name;
						}

						if (!mStopTest)
						{
							// Second scan with the compartment still empty; it becomes Spectrum 2,
							// used for the noise figures and the 100% line graph.
							mStdDoc.Scan(mScan, WrappedBCStdDoc.Synchronous.Yes);

							if (!mStopTest)
							{
								sampleSpectrum = mStdDoc.Spectrum;
								sampleSpectrum.Name = Spectrum2Name;
							}

							var prompt = new MeasurementEventArgs(Resources._Polystyrene_Message, Resources.ASTMTest);
							DoPrompt(prompt);
						}

						// Puts the polystyrene into the beam before the third scan; the finally
						// block takes it out again even when a scan throws.
						PolyFlipperIn(true);

						if (!mStopTest)
						{
							mStdDoc.Scan(mScan, WrappedBCStdDoc.Synchronous.Yes);

							if (!mStopTest)
							{
								sampleSpectrum = mStdDoc.Spectrum;
								sampleSpectrum.Name = Spectrum3Name;
							}
						}
					}
				}
				finally
				{
					PolyFlipperIn(false);
				}
			}
			catch (Exception ex)
			{
				logger.ErrorException("DoCollect", ex);
				throw;
			}
		}

		/// <summary>
		/// The derived spectra must exist before Calculate, because FillReportWithSpectra and
		/// CreateGraphs read them by name; the closing prompt is shown whether or not these steps
		/// succeed.
		/// </summary>
		protected override void PostCollect()
		{
			try
			{
				ConstructSpectrum1RatioedToReference1();
				ConstructSpectrum3SubtractingReference2();
				Calculate();
			}
			finally
			{
				var prompt = new MeasurementEventArgs(Resources._EmptySampleCompartmentText, Resources.ASTM);
				DoPrompt(prompt);
			}
		}

		/// <summary>
		/// LoadReferenceBSP comes first because the energy, spectrum-fill and graph steps all read
		/// RefDoc.
		/// </summary>
		protected override void Calculate()
		{
			LoadReferenceBSP();
			CalculateRMSAndPeakToPeak();
			CalculateEnergySpectrum();
			FillReportWithSpectra();
			CreateGraphs();
		}

		/// <summary>
		/// Returns true only when the reference .bsp exists and the folder of bspPath holds a file
		/// whose name starts with "current(" and whose extension equals BSP_FILE_EXT. The first
		/// such file, in the order Directory.GetFiles returns, becomes mTestName; for example,
		/// current(3).bsp sets it to current(3).
		/// </summary>
		public override bool ReprocessTestExists(String bspPath)
		{
			if (File.Exists(String.Format("{0}\\{1}.bsp",
				DataDirectories.ASTMValidationFolder, ReferenceTestName)))
			{
				string[] bspFiles = Directory.GetFiles(Path.GetDirectoryName(bspPath));
				foreach (string bspFile in bspFiles)
				{
					String fn = Path.GetFileNameWithoutExtension(bspFile);
					String ext = Path.GetExtension(bspFile);
					if (fn != null && (fn.StartsWith("current(") && (ext == BSP_FILE_EXT)))
					{
						mTestName = Path.GetFileNameWithoutExtension(bspFile);
						return true;
					}
				}
			}
			return false;
		}

		private void FillReportWithSpectra()
		{
			GetSpectraData(RefDoc, Report.BkgRef1Spectrum, "Bkg_Ref1");
			GetSpectraData(RefDoc, Report.PolyRef2Spectrum, "Poly_Ref2");

			GetSpectraData(mStdDoc, Report.Spectrum1Spectrum, Spectrum1Name);
			GetSpectraData(mStdDoc, Report.Spectrum2Spectrum, Spectrum2Name);
			GetSpectraData(mStdDoc, Report.Spectrum3Spectrum, Spectrum3Name);
			GetSpectraData(mStdDoc, Report.CurrentRatioToReferenceSpectrum, CurrentRatioToReference);
			GetSpectraData(mStdDoc, Report.CurrentPolySubtractReferencePolySpectrum,
				CurrentPolySubtractReferencePoly);
		}

		/// <summary>
		/// Looks up the named spectrum in doc and passes the caller's own list to GenerateGraph,
		/// together with the y-data point spacing and start point.
		/// </summary>
		public static void GetSpectraData(
			WrappedBCStdDoc doc, System.Collections.Generic.List<PointF> points, string spectraName)
		{
			WinIRPro.ISpectrum spectrum = doc.GetSpectra(spectraName);
			var yData = (WinIRPro.IYData)spectrum.Spectrum;
			PerformanceValidationMeasurement.GenerateGraph(points,
				PerformanceValidationMeasurement.GetArrayFromSpectrum(spectrum),
				yData.PtSep, yData.StartPt);
		}

		/// <summary>
		/// For each noise row, takes Spectrum 2 over a window of 50 on either side of the row's
		/// wavenumber and stores its RMS and peak-to-peak percentages; for the 1000 row the window
		/// is 950 to 1050.
		/// </summary>
		private void CalculateRMSAndPeakToPeak()
		{
			WinIRPro.ISpectrum spectrum = mStdDoc.GetSpectra(Spectrum2Name);
			for (int i = 0; i < Report.NoiseResults.Count; i++)
			{
				double[] spectrumData = PerformanceValidationMeasurement.GetArrayFromSpectrum(spectrum,
					Report.NoiseResults[i].WaveNumber - 50, Report.NoiseResults[i].WaveNumber + 50);
				Report.NoiseResults[i].RMS = FTIRMath.RMSPercent(spectrumData);
				Report.NoiseResults[i].PeakToPeak = FTIRMath.PeakToPeakPercent(spectrumData);
			}
		}

		/// <summary>
		/// Reads rows 0 to 2 by index, relying on the order set by the report constructor:
		/// E4000/E2000, E2000/E1000, E150/Max. The same three measures are taken from the current
		/// background (Spectrum 1) and the reference background (Bkg_Ref1), so Difference compares
		/// like with like.
		/// </summary>
		private void CalculateEnergySpectrum()
		{
			EnergyResult result0 = Report.EnergyResults[0];
			EnergyResult result1 = Report.EnergyResults[1];
			EnergyResult result2 = Report.EnergyResults[2];

			WinIRPro.ISpectrum spectrum = mStdDoc.GetSpectra(Spectrum1Name);
			var yData = (WinIRPro.IYData)spectrum.Spectrum;
			// The x of the first point is StartPt times PtSep; with StartPt 10 and PtSep 2 the
			// data starts at 20, and each further point lies 2 farther on.
			result0.Current = FTIRMath.RatioTwoPointsInSpectrum(
				PerformanceValidationMeasurement.GetArrayFromSpectrum(spectrum),
				yData.StartPt * yData.PtSep, yData.PtSep, 4000, 2000);
			result1.Current = FTIRMath.RatioTwoPointsInSpectrum(
				PerformanceValidationMeasurement.GetArrayFromSpectrum(spectrum),
				yData.StartPt * yData.PtSep, yData.PtSep, 2000, 1000);

			// The third row compares the value at 150 with the spectrum's maximum rather than with
			// a second fixed point.
			result2.Current = FTIRMath.RatioPointToMaxInSpectrum(
				PerformanceValidationMeasurement.GetArrayFromSpectrum(spectrum),
				yData.StartPt * yData.PtSep, yData.PtSep, 150);

			spectrum = RefDoc.GetSpectra("Bkg_Ref1");
			yData = (WinIRPro.IYData)spectrum.Spectrum;
			result0.Reference = FTIRMath.RatioTwoPointsInSpectrum(
				PerformanceValidationMeasurement.GetArrayFromSpectrum(spectrum),
				yData.StartPt * yData.PtSep, yData.PtSep, 4000, 2000);
			result1.Reference = FTIRMath.RatioTwoPointsInSpectrum(
				PerformanceValidationMeasurement.GetArrayFromSpectrum(spectrum),
				yData.StartPt * yData.PtSep, yData.PtSep, 2000, 1000);

			result2.Reference = FTIRMath.RatioPointToMaxInSpectrum(
				PerformanceValidationMeasurement.GetArrayFromSpectrum(spectrum),
				yData.StartPt * yData.PtSep, yData.PtSep, 150);
		}

		/// <summary>
		/// Builds the current-to-reference ratio. Spectrum 1 is ratioed against the reference path
		/// with "(2)" appended, and the result is then passed through the A2T transform and a
		/// Truncate transform with edges 4400 and 400, both at index 1.
		/// </summary>
		private void ConstructSpectrum1RatioedToReference1()
		{
			mStdDoc.Select(Spectrum1Name);
			var ratio = (WinIRPro.IRatio)mStdDoc.CreateTransform("Ratio");

			ratio.To = 0;
			ratio.NoiseLevelRatio = "Auto";
			ratio.BackgroundFilename = DataDirectories.ASTMValidationFolder + "\\" + ReferenceTestName + ".bsp" + "(2)";
			mStdDoc.Transform(ratio, 0);

			// The rename goes to whatever spectrum sits at index 1 after this cut and paste, so it
			// depends on where Paste places the moved spectrum relative to the transform result.
			MoveSpectrumToPos(Spectrum1Name, 1);

			WinIRPro.ISpectrum newSpectrum = mStdDoc.GetSpectra(1);
			newSpectrum.Name = CurrentRatioToReference;

			// Reselects by the new name before each transform, so that the A2T and Truncate steps
			// act on the renamed spectrum.
			mStdDoc.Select(CurrentRatioToReference);
			object a2t = mStdDoc.CreateTransform("A2T");
			mStdDoc.Transform(a2t, 1);

			mStdDoc.Select(CurrentRatioToReference);
			var repair = (WinIRPro.ITruncate)mStdDoc.CreateTransform("Truncate");
			repair.Edges(4400, 400);
			mStdDoc.Transform(repair, 1);
		}

		/// <summary>
		/// Subtracts the reference path with "(1)" appended from Spectrum 3, then names the
		/// spectrum at index 1 using the same move-then-rename pattern as the ratio.
		/// </summary>
		private void ConstructSpectrum3SubtractingReference2()
		{
			mStdDoc.Select(Spectrum3Name);
			var subtract = (WinIRPro.ISubDragHandler)mStdDoc.CreateTransform("Subtract");
			subtract.ReferenceSpectrumFilename = DataDirectories.ASTMValidationFolder + "\\" + ReferenceTestName + ".bsp" + "(1)";
			mStdDoc.Transform(subtract, 0);

			MoveSpectrumToPos(Spectrum3Name, 1);

			WinIRPro.ISpectrum newSpectrum = mStdDoc.GetSpectra(1);
			newSpectrum.Name = CurrentPolySubtractReferencePoly;
		}

		/// <summary>
		/// Moves a spectrum by selecting it by name, cutting it, selecting the target index and
		/// pasting there.
		/// </summary>
		private void MoveSpectrumToPos(string strName, int iNewPos)
		{
			mStdDoc.Select(strName);
			mStdDoc.Cut();
			mStdDoc.Select(iNewPos);
			mStdDoc.Paste();
		}

		/// <summary>
		/// Fills the file names, scan count and resolution, then closes the reference document and
		/// clears RefDoc, so any later Calculate reloads it through LoadReferenceBSP.
		/// </summary>
		public override void CalculateReportResults()
		{
			LoadReferenceBSP();
			Report.CurrentFileName = GetBSPFolder + "\\" + mStdDoc.Name;
			Report.ReferenceFileName = DataDirectories.ASTMValidationFolder + "\\" + RefDoc.Name;
			Report.NumberOfScans = GetNumberOfScans();
			Report.SpectralResolution = GetSpectralResolution();
			RefDoc.CloseDoc(false, "");
			RefDoc = null;
		}

		/// <summary>
		/// Both getters fall back to "unknown" when no scan settings are loaded, so the report
		/// placeholders still get text.
		/// </summary>
		private String GetSpectralResolution()
		{
			if (mScan == null)
			{
				return "unknown";
			}
			return mScan.Resolution;
		}

		private string GetNumberOfScans()
		{
			if (mScan == null)
			{
				return "unknown";
			}
			return mScan.Scans.ToString();
		}

		/// <summary>
		/// Takes the host's scan, whose resolution and number of scans the report shows.
		/// </summary>
		public void LoadScanForTestingPurposes()
		{
			mScan = TalkToResProFactory.talkToResPro.TheScan;
		}

		/// <summary>
		/// Loads the reference and current documents from a testfiles folder three directories
		/// above the working directory, with the ".." segments collapsed by
		/// StripDoubleDotsFromFilename.
		/// </summary>
		public void LoadBSPForTestingPurposes()
		{
			String cwd = Directory.GetCurrentDirectory();
			String filename = TalkToResProFactory.talkToResPro
				.StripDoubleDotsFromFilename(cwd +
					"\\..\\..\\..\\testfiles\\astmreference.bsp");
			RefDoc = new WrappedBCStdDoc();
			RefDoc.LoadBspFile(filename);
			filename = TalkToResProFactory.talkToResPro
				.StripDoubleDotsFromFilename(cwd +
					"\\..\\..\\..\\testfiles\\astm_current.bsp");
			LoadBSPFile(filename);
		}

		/// <summary>
		/// Starts max at double.MinValue and min at double.MaxValue, so an empty spectrum returns
		/// those extremes unchanged.
		/// </summary>
		private static void GetSpectrumRange(WrappedBCStdDoc doc, string spectrumName,
			out double max, out double min)
		{
			var points = new System.Collections.Generic.List<PointF>();
			GetSpectraData(doc, points, spectrumName);

			max = double.MinValue;
			min = double.MaxValue;
			foreach (PointF point in points)
			{
				max = Math.Max(max, point.Y);
				min = Math.Min(min, point.Y);
			}
		}

		/// <summary>
		/// Writes graph0 to graph4 into the BSP folder; these names match the %Graph0% to %Graph4%
		/// placeholders that the report fills.
		/// </summary>
		private void CreateGraphs()
		{
			var graph = new AstmZedGraph();
			graph.SetXAxisRange(0, 8000);
			graph.YAxisTitleText = "Response";

			double maxBkg, minBkg;
			GetSpectrumRange(RefDoc, "Bkg_Ref1", out maxBkg, out minBkg);
			double maxBkgCurr, minBkgCurr;
			GetSpectrumRange(mStdDoc, Spectrum1Name, out maxBkgCurr, out minBkgCurr);
			// The y range spans both backgrounds with 10% headroom on top: maxima of 2.0 and 2.5
			// and a lowest minimum of 0.1 give a range of 0.1 to 2.75.
			graph.SetYAxisRange(Math.Min(minBkg, minBkgCurr),
				Math.Max(maxBkg, maxBkgCurr) * 1.1);

			graph.AddCurve(RefDoc, "Bkg_Ref1", "Reference Background", Color.BlueViolet);
			graph.AddCurve(mStdDoc, Spectrum1Name, "Current Background", Color.OrangeRed);
			graph.Save(GetBSPFolder + "\\graph0.bmp");

			// The remaining graphs use fixed %Transmittance windows: 95 to 105 for the ratio, 99
			// to 101 for the 100% line, 0 to 100 for polystyrene, and -1 to 1 with a zero line for
			// the difference.
			graph = new AstmZedGraph();
			graph.SetXAxisRange(0, 4000);
			graph.YAxisTitleText = "%Transmittance";
			graph.SetYAxisRange(95, 105);
			graph.AddCurve(mStdDoc, CurrentRatioToReference, "Ratio of Current to Reference",
				Color.OrangeRed);
			graph.Save(GetBSPFolder + "\\graph1.bmp");

			graph = new AstmZedGraph();
			graph.SetXAxisRange(0, 4000);
			graph.YAxisTitleText = "%Transmittance";
			graph.SetYAxisRange(99, 101);
			graph.AddCurve(mStdDoc, Spectrum2Name, "100% Line", Color.OrangeRed);
			graph.Save(GetBSPFolder + "\\graph2.bmp");

			graph = new AstmZedGraph();
			graph.SetXAxisRange(0, 4000);
			graph.YAxisTitleText = "%Transmittance";
			graph.SetYAxisRange(0, 100);
			graph.AddCurve(RefDoc, "Poly_Ref2", "Reference Polystyrene", Color.BlueViolet);
			graph.AddCurve(mStdDoc, Spectrum3Name, "Current Polystyrene", Color.OrangeRed);
			graph.Save(GetBSPFolder + "\\graph3.bmp");

			graph = new AstmZedGraph();
			graph.SetXAxisRange(0, 4000);
			graph.YAxisTitleText = "%Transmittance";
			graph.SetYAxisRange(-1, 1);
			graph.YAxisZeroLine = true;
			graph.AddCurve(mStdDoc, CurrentPolySubtractReferencePoly,
				"Current Polystyrene - Reference Polystyrene", Color.OrangeRed);
			graph.Save(GetBSPFolder + "\\graph4.bmp");
		}

		/// <summary>
		/// Sets BSPFolder before rendering, because TransferResultsToReport builds the graph paths
		/// from it.
		/// </summary>
		public override string GetReportText(string reportType)
		{
			Report.BSPFolder = GetBSPFolder;
			return mBaseReport.GetReportText("AstmTest", reportType);
		}

		/// <summary>
		/// The summary row always says "Test Completed"; no pass or fail figure is computed here.
		/// </summary>
		public override string GetReportSummary()
		{
			var report =
				new System.Text.StringBuilder("<tr><td>%Title%</td><td>%Pass%</td></tr>");
			report.Replace("%Title%", Report.ReportTitle);
			report.Replace("%Pass%", "Test Completed");

			return report.ToString();
		}
	}
}
