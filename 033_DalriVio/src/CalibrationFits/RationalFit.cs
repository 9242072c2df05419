/*
 * Fits the unweighted rational curve with a free intercept.
 */
using Peltetec.Arithmetic;

namespace DalriVio.CalibrationFits
{
    public class RationalFit : WeightedRationalCalibrationFitBase
    {
        protected override void FitCurve()
        {
            FitRationalCurveWithOffset(WithNoWeights);
        }
    }
}
