/*
 * Defines short-term stability reports for the NIR and MCT detectors that differ from the base
 * report only in the title passed to it.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
  public class ShortTermStabiltyNIReport : ShortTermStabilityReport
  {
    public ShortTermStabiltyNIReport(ShortTermStabiltySpecification Specification)
      : base(Specification, "Short Term Stability (NIR)")
    {
    }
  }

  public class ShortTermStabiltyMCTReport : ShortTermStabilityReport
  {
    public ShortTermStabiltyMCTReport(ShortTermStabiltySpecification Specification)
      : base(Specification, "Short Term Stability (MCT)")
    {
    }
  }
}
