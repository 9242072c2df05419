/*
 * Collects the reference background and polystyrene spectra that ASTMCollectMeasurement later
 * reads from its reference file, using one scan with the polystyrene flipper enabled. The
 * calculation and report overrides are empty, so this measurement only produces spectra.
 */
using System;
using Peltetec.FTIR.PerformanceValidationTest.Properties;
using Peltetec.FTIR.TalkToResPro;

namespace Peltetec.FTIR.PerformanceValidationTest
{
	public class ASTMReferenceMeasurement : BackgroundAndPolyCollects
	{
		/// <summary>
		/// These must match the literals "Bkg_Ref1" and "Poly_Ref2" that ASTMCollectMeasurement and
		/// its graphs read.
		/// </summary>
		internal const String BackgroundReference = "Bkg_Ref1";
		internal const String PolyReference = "Poly_Ref2";

		public ASTMReferenceMeasurement()
		{
			mTestName = "ASTMReference";
			mTreeNodeText = TestName;
			mNumberofScans = 1;
			PolyFlipperEnabled = true;
		}

		public override void ClearReport()
		{
		}

		protected override String NameBackground()
		{
			return BackgroundReference;
		}

		/// <summary>
		/// Ignores groupnumber, so every group gets the same name.
		/// </summary>
		protected override String NameCell(Int32 groupnumber)
		{
			return PolyReference;
		}

		public override Int32 DefaultTestTime
		{
			get { return 300; }
		}

		protected override void Calculate()
		{
		}

		public override void CalculateReportResults()
		{
		}

		protected override MeasurementEventArgs FillSampleCompartmentMessage()
		{
			return (new MeasurementEventArgs(Resources._Polystyrene_Message, Resources.ASTM));
		}

		protected override MeasurementEventArgs EmptySampleCompartmentMessage()
		{
			return (new MeasurementEventArgs(Resources._EmptySampleCompartmentText, Resources.ASTM));
		}
	}
}
