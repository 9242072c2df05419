/*
 * Runs the blocked-beam check: after prompting the user it takes one synchronous scan and names
 * the result, then in the post-collect step transforms the document's current data into a
 * magnitude spectrum and renames it. Calculate works on whatever mStdDoc currently holds, so it
 * relies on Collect (or a loaded document) having run first. The report methods do nothing, so
 * this test produces spectra but no pass/fail figures of its own.
 */
using System;
using Peltetec.FTIR.PerformanceValidationTest.Properties;
using Peltetec.FTIR.TalkToResPro;
using WinIRPro;

namespace Peltetec.FTIR.PerformanceValidationTest
{
	public class BlockedBeamMeasurement : PerformanceValidationMeasurement
	{
        private readonly BaseSpecification spec = new BaseSpecification("BlockedBeam");

		public BlockedBeamMeasurement()
			: base()
		{
			mTestName = "BlockedBeam";
			mTreeNodeText = Resources.BlockBeamTest;
		}

		#region properties

		public override int DefaultTestTime
		{
			// The default test time comes from the "BlockedBeam" specification, not from a fixed
			// value.
			get { return spec.DefaultTestTime; }
		}

		#endregion properties

		#region base methods

		protected override void Collect()
		{
			try
			{
				MeasurementEventArgs x = new MeasurementEventArgs(Resources._BlockedBeamText, Resources._BlockedBeam);
				base.DoPrompt(x);
				// the user may have decided to stop the test
                if (!mStopTest)
                {
                    // The scan is synchronous, so the name below is applied only after the scan
                    // has finished.
                    mStdDoc.Scan(mScan, WrappedBCStdDoc.Synchronous.Yes);
                    // The stop flag is checked again because it may be set while the scan runs; in
                    // that case the spectrum keeps its default name.
                    if (!mStopTest)
                    {
                        mStdDoc.Spectrum.Name = Resources.BlockedBeamIgram;
                    }
			    }
			}
			catch (Exception exp)
			{
				logger.ErrorException("DoCollect", exp);
				// The error is logged and then rethrown, so the caller still sees the failure.
				throw;
			}
		}

		protected override void PostCollect()
		{
			Calculate();
		}

		protected override void Calculate()
		{
			ICompute ic = (ICompute)mStdDoc.CreateTransform("Compute");
			// Only magnitude output is generated; real and imaginary outputs and stored phase are
			// switched off, and phase size and zero filling are left on automatic.
			ic.ApodizationType = (int)dcApodization.dcApodizationTypeBoxcar;
			ic.GenerateImaginaryOutput = (int)SpecTriState.wnFalse;
			ic.GenerateMagnitudeOutput = (int)SpecTriState.wnTrue;
			ic.GenerateRealOutput = (int)SpecTriState.wnFalse;
			ic.IncludedFrequency = "Auto";
			ic.PhaseApodization = (int)dcPhaseApodization.dcPhaseApodConstant;
			ic.PhaseCorrection = (int)dcPhaseCorrection.dcMertzCorrection;
			ic.PhaseSize = "Auto";
			ic.StorePhase = (int)SpecTriState.wnFalse;
			ic.TrapezoidalApodizationBreakPoint = 0.0;
			ic.ZeroFillingFactor = "Auto";
			mStdDoc.Transform(ic, (int)WrappedBCStdDoc.Synchronous.Yes);
			// The name is set after the transform so the computed spectrum can be told apart from
			// the interferogram named in Collect.
			mStdDoc.Spectrum.Name = Resources.BlockedBeamSpectrum;
		}

		public override void CalculateReportResults()
		{
		}

		public override void ClearReport()
		{
			// nothing to do
		}

		#endregion base methods

	}
}
