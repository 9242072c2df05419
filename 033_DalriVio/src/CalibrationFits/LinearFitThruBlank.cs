/*
 * Fits an unweighted straight line forced through the blank intensity.
 */
using DalriVio.Dodo.Shared;

namespace DalriVio.CalibrationFits
{
    public class LinearFitThruBlank : LinearWeightedCalibrationFitBase
    {
        protected override void FitCurve()
        {
            FitCurveThroughBlank(WithNoWeights);
        }
    }
}
