/*
 * Checks VerifyUser against fixed serial numbers: each case builds a VerifyUser from one serial,
 * which the Respro licensing object validates, then asserts the feature flags or default method
 * file reported for it. VerifyUser keeps the serial and the licensing object in static fields.
 * Each construction therefore replaces the serial seen by every instance, and the steps inside
 * TestGetDefaultMethodName depend on running in the order written.
 */
using NUnit.Framework;
using VerifyUserWrapper;

[TestFixture]
public class TestVerifyUser
{
    public string InstrumentName { get { return _instrumentName; } set { _instrumentName = value; } }
    private string _instrumentName;
    private VerifyUser vu;

    [Test]
    public void TestSerialNumber()
    {
        // The constructor throws ArgumentException if the serial is rejected, so a bad serial
        // fails the test here rather than at an assertion.
        vu = new VerifyUser("QHTD3-TGTS");
        Assert.IsTrue(vu.IsSwordSeries);
        Assert.IsFalse(vu.IsVortex);
        Assert.IsFalse(vu.IsICS);
        Assert.IsFalse(vu.Is4000);
        Assert.IsTrue(vu.Is4100);
        Assert.IsTrue(vu.IsPro);
        Assert.IsFalse(vu.IsFixedAperture);
        Assert.IsFalse(vu.IsDemoVersion);
        Assert.IsTrue(vu.IsFTIRSpectrometer);
        Assert.IsFalse(vu.IsDispersiveRaman);
        Assert.IsFalse(vu.IsWorkstation);
        Assert.IsFalse(vu.IsEasyId);
        Assert.IsTrue(vu.IsOilAnalyzer);
        Assert.IsFalse(vu.IsOQ);
        Assert.IsFalse(vu.IsJavelin);
        Assert.IsFalse(vu.IsLancer);
        Assert.IsFalse(vu.IsMosaic);
        Assert.IsFalse(vu.IsStingrayStepScan);
        Assert.IsFalse(vu.IsStingrayRapidScan);
        Assert.IsTrue(vu.IsM600);
        Assert.IsTrue(vu.IsImageCapture);
        Assert.IsTrue(vu.IsVidWinImageCapture);
        Assert.IsTrue(vu.IsStage);
        Assert.IsTrue(vu.IsPriorStage);
    }

    /// <summary>
    /// Has no Test attribute, so NUnit runs it only through TestGetDefaultMethodName; the same
    /// holds for the three helpers below.
    /// </summary>
    public void SetupExcaliburID()
    {
        vu = new VerifyUser("HU6-GBUTRF");
        Assert.IsTrue(vu.IsExcalibur);
        Assert.IsTrue(vu.InstrumentName == "Exc3000");
    }

    public void SetupVortexID()
    {
        vu = new VerifyUser("KXN-FDFNHJ");
        Assert.IsTrue(vu.IsVortex);
    }
    public void Setup7000ID()
    {
        vu = new VerifyUser("R7X-MBS3VQ");
        Assert.IsTrue(vu.Is7000);
    }
    public void SetupSci2000ID()
    {
        vu = new VerifyUser("MPF-354U9M");
        Assert.IsTrue(vu.IsFTS2000);
    }

    [Test]
    public void TestGetDefaultMethodName()
    {
        // Each helper swaps the shared serial, so each expected file name applies only to the
        // serial set just before it.
        SetupExcaliburID();
        Assert.AreEqual("Default Method Excalibur.clm", vu.GetDefaultMethodName());
        SetupVortexID();
        Assert.AreEqual("Default Method Agilent600.clm", vu.GetDefaultMethodName());
        Setup7000ID();
        Assert.AreEqual("Default Method FTS7000.clm", vu.GetDefaultMethodName());
        SetupSci2000ID();
        Assert.AreEqual("Default Method Scimitar.clm", vu.GetDefaultMethodName());
    }
}
