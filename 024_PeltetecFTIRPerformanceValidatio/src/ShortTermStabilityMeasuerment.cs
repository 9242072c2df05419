/*
 * Defines NIR and MCT short-term stability measurements. Each constructor sets the test name and
 * tree-node text. ClearReport replaces the current report with a new detector-specific report,
 * whose specification is loaded from the matching node name, so earlier results are discarded.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
  using ZedGraph;

  public class ShortTermStabilityNIRMeasurement : ShortTermStabilityMeasurement
  {
    public ShortTermStabilityNIRMeasurement()
    {
      mTestName = "ShortTermStabilityTestNIR";
      mTreeNodeText = Properties.Resources.ShortTermStabilityNIRTest;
    }
    public override void ClearReport()
    {
      mBaseReport = new ShortTermStabiltyNIReport(new ShortTermStabiltySpecification("ShortTermStabilityNIR"));
    }
  }
  public class ShortTermStabilityMCTMeasurement : ShortTermStabilityMeasurement
  {
    public ShortTermStabilityMCTMeasurement()
    {
      mTestName = "ShortTermStabilityTestMCT";
      mTreeNodeText = Properties.Resources.ShortTermStabilityMCTTest;
    }
    public override void ClearReport()
    {
      mBaseReport = new ShortTermStabiltyMCTReport(new ShortTermStabiltySpecification("ShortTermStabilityMCT"));
    }
  }
}
