/*
 * Records per-peak bandwidth results for the resolution test, decides pass or fail against the
 * loaded limit, and fills report template placeholders. The constructor loads a
 * ResolutionTestSpecification from the given root node name and creates one empty ResolutionResult
 * per spec range. DoPassFail must run after the results are set. It copies the limit and nominal
 * peak into each result and sets its pass flag, which ReportPassed and TransferResultsToReport
 * then read.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Text;

  public class ResolutionTestReport : BaseTestReport
  {
    #region Private Member Variables

    private List<ResolutionResult> mReportList;
    private List<PointF> mGraph;

    private double mPointSeparation;
    private double mStartWavenumber;
    private double[] mSpectArray;

    #endregion

    #region Public Properties

    /// <summary>
    /// The cast is valid because the constructor always assigns a ResolutionTestSpecification to
    /// mSpecification.
    /// </summary>
    internal ResolutionTestSpecification Resolution
    {
      get { return (ResolutionTestSpecification)mSpecification; }
    }

    /// <summary>
    /// Write-only; pushes the hidden flag to every per-peak result.
    /// </summary>
    public override bool SpecPassFailHidden
    {
      set
      {
        foreach (ResolutionResult result in ReportList)
        {
          result.ResResultSpecPassFailHidden = value;
        }
      }
    }

    /// <summary>
    /// Mean of all bandwidth results, for example 0.5, 0.7 and 0.6 give 0.6. Any null result
    /// returns the 9999.0 sentinel, which fails the average check in ReportPassed for any smaller
    /// limit. An empty list gives 0.0/0, which is NaN, and NaN never satisfies a &lt;= comparison.
    /// </summary>
    public double AverageBandWidth
    {
      get
      {
        double avgBW = 0.0;
        foreach (ResolutionResult result in mReportList)
        {
          if (result.mResult == null)
          {
            return 9999.0;
          }
          avgBW += result.mResult.Value;
        }
        avgBW /= mReportList.Count;
        return avgBW;
      }
    }

    public List<ResolutionResult> ReportList
    {
      get { return mReportList; }
      set { mReportList = value; }
    }

    public List<PointF> ResolutionGraph
    {
      get { return mGraph; }
      set { mGraph = value; }
    }

    public double PointSeparation
    {
      get { return mPointSeparation; }
      set { mPointSeparation = value; }
    }

    public double StartWavenumber
    {
      get { return mStartWavenumber; }
      set { mStartWavenumber = value; }
    }

    public double[] SpectArray
    {
      get { return mSpectArray; }
      set { mSpectArray = value; }
    }

    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="rootNodeName">Specification file root name</param>
    /// <param name="reportTitle"> Report title in the HTML file.</param>
    public ResolutionTestReport(String rootNodeName, String reportTitle)
      : base(reportTitle)
    {
      mGraph = new List<PointF>();
      mSpecification = new ResolutionTestSpecification(rootNodeName);
      // One result per spec range, in range order. DoPassFail indexes NominalPeaks by the same
      // index, so NominalPeaks needs at least this many entries.
      mReportList = new List<ResolutionResult>(Resolution.Ranges.Length);
      for (int index = 0; index < Resolution.Ranges.Length; ++index)
      {
        mReportList.Add(new ResolutionResult());
      }
    }

    /// <summary>
    /// Needs at least three results, otherwise the indexing throws. It also sets a ten-point
    /// spectrum spaced 1.0 apart starting at 4000, then runs DoPassFail.
    /// </summary>
    public void ReportTestWithFakeData()
    {
      mReportList[0].mResult = 0.002;
      mReportList[1].mResult = 1.6;
      mReportList[2].mResult = 0.001;

      double[] SpectArray = { 0, 8, 30, 44, 57, 50, 45, 20, 14, 8 };
      this.mSpectArray = SpectArray;
      mPointSeparation = 1.0;
      mStartWavenumber = 4000;
      DoPassFail();
    }
    internal void DoPassFail()
    {
      for (int index = 0; index < ReportList.Count; ++index)
      {
        // A result passes only when it is present and at or below the resolution limit.
        mReportList[index].mPass = ReportList[index].mResult <= Resolution.Resolution && ReportList[index].mResult != null;
        // The limit and nominal peak are copied into each result so it can be displayed on its
        // own.
        mReportList[index].mSpecification = Resolution.Resolution;
        mReportList[index].mNominalPeak = Resolution.NominalPeaks[index];
      }
    }

    /// <summary>
    /// Fails on the first result whose pass flag is false. Otherwise the average bandwidth must
    /// also be within the limit, so a null result fails through the 9999.0 sentinel.
    /// </summary>
    public override TestPassed ReportPassed
    {
      get
      {
        foreach (ResolutionResult result in mReportList)
        {
          if (result.mPass == false)
            return false;
        }
        return AverageBandWidth <= Resolution.Resolution;
      }
    }

    /// <summary>
    /// Per-peak placeholders are built by replacing XX with the index, so i = 2 gives "%ResPeak2%",
    /// "%ResResult2%", "%ResSpecification2%" and "%ResPass2%". The loop runs over NominalPeaks but
    /// reads mReportList, so the result list must be at least that long.
    /// </summary>
    protected override void TransferResultsToReport(StringBuilder report)
    {
      String PEAKS = "%ResPeakXX%";
      String RESULT = "%ResResultXX%";
      String SPECIFICATION = "%ResSpecificationXX%";
      String PASS = "%ResPassXX%";
      for (int i = 0; i < (Resolution.NominalPeaks.Length); i++)
      {
        report.Replace(PEAKS.Replace("XX", i.ToString()),
                       mReportList[i].mNominalPeak.ToString("F3"));
        report.Replace(RESULT.Replace("XX", i.ToString()),
                       mReportList[i].Result.ToString("F4"));
        report.Replace(SPECIFICATION.Replace("XX", i.ToString()),
                       mReportList[i].mSpecification.ToString("F4"));
        report.Replace(PASS.Replace("XX", i.ToString()), mReportList[i].mPass.ToString());
      }

      report.Replace("%ResResult%", AverageBandWidth.ToString("F4"));
      report.Replace("%ResSpecification%", Resolution.Resolution.ToString("F4"));
      report.Replace("%ResPass%", ReportPassed.ToString());

      // The base class fills its own placeholders only after the resolution-specific ones have
      // been replaced.
      base.TransferResultsToReport(report);
    }

  }

  /// <summary>
  /// Holds one peak's measured bandwidth, its limit, its centre wavenumber and its pass state.
  /// DoPassFail fills every field except the result.
  /// </summary>
  public class ResolutionResult
  {

    #region Private Member Variables

    private bool mResResultSpecPassFailHidden;

    #endregion

    public double mSpecification; // Less than value for acceptable bandwidth

    public double mNominalPeak; // Center wavenumber where measurement is made
    public TestDouble mResult;

    #region Public Properties

    public bool ResResultSpecPassFailHidden
    {
      get { return mResResultSpecPassFailHidden; }
      set { mResResultSpecPassFailHidden = value; }
    }

    public double Specification
    {
      get { return mSpecification; }
    }

    public TestPassed Pass
    {
      get { return mPass; }
    }


    public double NominalPeak
    {
      get { return mNominalPeak; }
    }

    public double Result
    {
      get { return mResult.Value; }
    }

    #endregion

    /// <summary>
    /// Stays false until DoPassFail sets it.
    /// </summary>
    public TestPassed mPass = false; //  Result <= Specification
  }
}
