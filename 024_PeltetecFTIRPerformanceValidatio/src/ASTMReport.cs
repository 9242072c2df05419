/*
 * Holds the data for the ASTM level-zero report: noise rows, energy-ratio rows, file and scan
 * details, and seven point lists for the spectra. ASTMCollectMeasurement fills these values, and
 * TransferResultsToReport puts them into a text template through numbered placeholders. The row
 * order set in the constructor is therefore the order both sides rely on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Peltetec.FTIR.PerformanceValidationTest
{
	/// <summary>
	/// One noise row: WaveNumber is the centre of the window, and RMS and PeakToPeak are filled
	/// from Spectrum 2.
	/// </summary>
	public class NoiseResult
	{
		public double RMS { get; set; }
		public double WaveNumber { get; set; }
		public double PeakToPeak { get; set; }
	}

	/// <summary>
	/// One energy-ratio row; Difference is Current minus Reference, so 1.25 and 1.20 give 0.05.
	/// </summary>
	public class EnergyResult
	{
		public double Reference { get; set; }
		public string DisplayName { get; set; }
		public double Current { get; set; }

		public double Difference
		{
			get { return Current - Reference; }
		}
	}

	public class ASTMTestReport : BaseTestReport
	{
		/// <summary>
		/// Folder that the %GraphN% placeholders point into; it must be set before the report text
		/// is built.
		/// </summary>
		public String BSPFolder;

		private List<NoiseResult> _noiseResults = new List<NoiseResult>();
		private List<EnergyResult> _energyResults = new List<EnergyResult>();

		private List<PointF> _bkgRef1Spectrum = new List<PointF>();
		private List<PointF> _polyRef2Spectrum = new List<PointF>();
		private List<PointF> _spectrum1Spectrum = new List<PointF>();
		private List<PointF> _spectrum2Spectrum = new List<PointF>();
		private List<PointF> _spectrum3Spectrum = new List<PointF>();
		private List<PointF> _currentRatioToReferenceSpectrum = new List<PointF>();
		private List<PointF> _currentPolySubtractReferencePolySpectrum = new List<PointF>();

		public ASTMTestReport()
			: base("ASTM (E 1421-99 (2004)) Level Zero Test")
		{
			// Seeds four noise rows at 500, 1000, 2000 and 4000 and three energy rows;
			// CalculateEnergySpectrum reads energy rows 0 to 2 by index.
			foreach (double d in new [] { 500, 1000, 2000, 4000 })
			{
				NoiseResult noiseResult = new NoiseResult { WaveNumber = d };
				NoiseResults.Add(noiseResult);
			}
			foreach (string s in new [] {
				"E4000/E2000",
				"E2000/E1000",
				"E150/Max"
			})
			{
				var energyResult = new EnergyResult { DisplayName = s };
				EnergyResults.Add(energyResult);
			}

			// Set to true unconditionally; nothing in this class changes it.
			mReportPassed = true;
		}

		public List<NoiseResult> NoiseResults
		{
			get { return _noiseResults; }
			set { _noiseResults = value; }
		}

		public List<EnergyResult> EnergyResults
		{
			get { return _energyResults; }
			set { _energyResults = value; }
		}

		/// <summary>
		/// Write-only from outside; only TransferResultsToReport reads these strings.
		/// </summary>
		public string ReferenceFileName { private get; set; }

		public string CurrentFileName { private get; set; }

		public string NumberOfScans { private get; set; }

		public string SpectralResolution { private get; set; }

		public List<PointF> BkgRef1Spectrum
		{
			get { return _bkgRef1Spectrum; }
			set { _bkgRef1Spectrum = value; }
		}

		public List<PointF> PolyRef2Spectrum
		{
			get { return _polyRef2Spectrum; }
			set { _polyRef2Spectrum = value; }
		}

		public List<PointF> Spectrum1Spectrum
		{
			get { return _spectrum1Spectrum; }
			set { _spectrum1Spectrum = value; }
		}

		public List<PointF> Spectrum2Spectrum
		{
			get { return _spectrum2Spectrum; }
			set { _spectrum2Spectrum = value; }
		}

		public List<PointF> Spectrum3Spectrum
		{
			get { return _spectrum3Spectrum; }
			set { _spectrum3Spectrum = value; }
		}

		public List<PointF> CurrentRatioToReferenceSpectrum
		{
			get { return _currentRatioToReferenceSpectrum; }
			set { _currentRatioToReferenceSpectrum = value; }
		}

		public List<PointF> CurrentPolySubtractReferencePolySpectrum
		{
			get { return _currentPolySubtractReferencePolySpectrum; }
			set { _currentPolySubtractReferencePolySpectrum = value; }
		}
		
		/// <summary>
		/// Each numbered placeholder comes from replacing XX with the row index, so row 1 gives
		/// %Current1%. Energy values use four decimals, noise peak-to-peak uses two, and wavenumber
		/// and RMS use none.
		/// </summary>
		protected override void TransferResultsToReport(StringBuilder report)
		{
			report.Replace("%NumberOfScans%", NumberOfScans);
			report.Replace("%SpectralResolution%", SpectralResolution);
			report.Replace("%ReferenceFileName%", ReferenceFileName);
			report.Replace("%CurrentFileName%", CurrentFileName);
			
			for (int i = 0; i < EnergyResults.Count; i++)
			{
				report.Replace("%EnergyRatioXX%".Replace("XX", i.ToString()),
					EnergyResults[i].DisplayName);
				report.Replace("%ReferenceXX%".Replace("XX", i.ToString()),
					EnergyResults[i].Reference.ToString("F4"));
				report.Replace("%CurrentXX%".Replace("XX", i.ToString()),
					EnergyResults[i].Current.ToString("F4"));
				report.Replace("%DifferenceXX%".Replace("XX", i.ToString()),
					EnergyResults[i].Difference.ToString("F4"));
			}
			for (int i = 0; i < NoiseResults.Count; i++)
			{
				report.Replace("%NoiseWavenumberXX%".Replace("XX", i.ToString()),
					NoiseResults[i].WaveNumber.ToString("F0"));
				report.Replace("%NoisePeakToPeakXX%".Replace("XX", i.ToString()),
					NoiseResults[i].PeakToPeak.ToString("F2"));
				report.Replace("%NoiseRMSXX%".Replace("XX", i.ToString()),
					NoiseResults[i].RMS.ToString("F0"));
			}
			report.Replace("%Graph0%", BSPFolder + "\\graph0.bmp");
			report.Replace("%Graph1%", BSPFolder + "\\graph1.bmp");
			report.Replace("%Graph2%", BSPFolder + "\\graph2.bmp");
			report.Replace("%Graph3%", BSPFolder + "\\graph3.bmp");
			report.Replace("%Graph4%", BSPFolder + "\\graph4.bmp");

			base.TransferResultsToReport(report);
		}
	}
}
