namespace Peltetec.FTIR.PerformanceValidationTest
{
  using Peltetec.FTIR.PerformanceValidationTest.Properties;

  /// <summary>
  /// Returns the appropriate passed or failed string for a resource string based on Boolean value
  /// </summary>
  public static class PassFail
  {
    /// <summary>
    /// Returns the appropriate passed or failed string for a resource string based on Boolean value
    /// </summary>
    public static string Pass(this bool pass)
    {
      // The string comes from the resource file, so its text follows the current resource culture
      // rather than being fixed here.
      if (pass)
      {
        return Resources._Pass;
      }
      return Resources._Fail;
    }

    /// <summary>
    /// Returns the passed or failed string for a test result.
    /// </summary>
    public static string Pass(this TestPassed pass)
    {
      return Pass((bool)pass);
    }

    /// <summary>
    /// Returns "Pass" or "Fail" depending on whether Report being passed has passed, or
    /// "Not Available" if the Report being passed was null
    /// </summary>
    /// <param name="ReportToPass"></param>
    /// <returns></returns>
    public static string Pass(this BaseTestReport ReportToPass)
    {
      // A test that was never run has no report, and it shows as not available instead of failing.
      if (ReportToPass == null)
      {
        return Resources.NotAvailable;
      }

      return Pass(ReportToPass.ReportPassed);
    }
  }
}
