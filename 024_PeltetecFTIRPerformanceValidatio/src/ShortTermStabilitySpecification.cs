/*
 * Holds short-term stability limits: a scan-group count and a list of wavenumber and limit pairs
 * that SetDefaults reads from the node passed to the constructor. Each STSWavenumberSpecification
 * pairs one wavenumber with its upper limit, gives that limit as display text, and carries a flag
 * for hiding its pass or fail state.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
  using System;
  using System.Collections.Generic;

  public class STSWavenumberSpecification
  {
    private double mWavenumber;

    public double Wavenumber
    {
      get { return mWavenumber; }
      set { mWavenumber = value; }
    }

    /// <summary>
    /// Prefixes the limit with "&lt;", so 0.5 gives "&lt;0.5".
    /// </summary>
    public String Spec
    {
      get { return "<" + Specification; }
    }

    public double Specification;

    private bool mSTSWaveNumberSpecPassFailHidden;

    public bool STSWaveNumberSpecPassFailHidden
    {
      get { return mSTSWaveNumberSpecPassFailHidden; }
      set { mSTSWaveNumberSpecPassFailHidden = value; }
    }

  }

  public class ShortTermStabiltySpecification : BaseSpecification
  {
    public List<STSWavenumberSpecification> Specifications;
    public int ScanGroups;

    public ShortTermStabiltySpecification(String SpecNodeName)
      : base(SpecNodeName)
    {
      SetDefaults();
    }

    public override void SetDefaults()
    {
      // The cast truncates toward zero, so 3.9 becomes 3.
      ScanGroups = (int)GetDouble("ScanGroups");
      double[] wavenumberArray = GetDoubleArray("Wavenumber");
      double[] specificationArray = GetDoubleArray("Specification");

      // A new list is built on each call, so repeated calls do not accumulate entries.
      Specifications = new List<STSWavenumberSpecification>();
      // The wavenumber array drives the loop, so the specification array must be at least as long.
      for (int index = 0; index < wavenumberArray.Length; ++index)
      {
        STSWavenumberSpecification spec = new STSWavenumberSpecification();
        spec.Wavenumber = wavenumberArray[index];
        spec.Specification = specificationArray[index];
        Specifications.Add(spec);
      }
    }
  }
}
