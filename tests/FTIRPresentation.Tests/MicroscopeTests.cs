/*
 * Tests the microscope optics calculator's string results and the stage control's movement rules.
 * The calculator turns an objective, a high-mag mode, an ATR flag and an FPA size into IR pixel
 * size and field of view, and a camera and objective into visible pixel size. Unknown optics raise
 * its own exception type. The stage ignores every move until Connect is called. After that it
 * steps by XyzDelta, raises PropertyChanged for real property names, and can save, reload and zero
 * its position.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using NUnit.Framework;
using Peltetec.FTIR.FTIRPresentation;

namespace FTIRPresentation.Tests
{
    [TestFixture]
    public class MicroscopeOpticsCalculatorTests
    {
        [SetUp]
        public void SetUp()
        {
            // The expected strings such as "5.5" and "1.38" use a dot as the decimal separator, so
            // each test runs under the invariant culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Test]
        public void PixelAndFieldOfViewFollowObjectiveHighMagAndAtr()
        {
            Assert.AreEqual("5.5", MicroscopeOpticsCalculator.CalculateIRPixelSize(HighMagMode.HiMagOff, false, "15x"));
            // Field of view is the FPA pixel count times the pixel size: 128 × 5.5 = 704.
            Assert.AreEqual("704", MicroscopeOpticsCalculator.CalculateIRFieldOfView("128", HighMagMode.HiMagOff, false, "15x"));
            Assert.AreEqual("1.1", MicroscopeOpticsCalculator.CalculateIRPixelSize(HighMagMode.HighMagOn, false, "15x"));
            // The pixel size scales inversely with the objective: 5.5 × 15 / 25 = 3.3.
            Assert.AreEqual("3.3", MicroscopeOpticsCalculator.CalculateIRPixelSize(HighMagMode.HiMagOff, false, "25x"));
            Assert.AreEqual("1.38", MicroscopeOpticsCalculator.CalculateIRPixelSize(HighMagMode.HiMagOff, true, "15x"));
            // An FPA given as "32x32" is read by its first number: 32 × 1.38 = 44.16, expected as
            // "44".
            Assert.AreEqual("44", MicroscopeOpticsCalculator.CalculateIRFieldOfView("32x32", HighMagMode.HiMagOff, true, "15x"));
            Assert.AreEqual("1", MicroscopeOpticsCalculator.CalculateVisPixelSize(new CameraData(640, 480, 640, 480), "15x"));
        }

        [Test]
        public void UnknownOpticsRaiseTheCalculatorsOwnException()
        {
            // An empty objective, a high-mag mode of Unknown and a non-numeric FPA size each raise
            // MicroscopeOpticsCalculatorException, not a general exception.
            Assert.Throws<MicroscopeOpticsCalculatorException>(() => MicroscopeOpticsCalculator.CalculateIRPixelSize(HighMagMode.HiMagOff, false, ""));
            Assert.Throws<MicroscopeOpticsCalculatorException>(() => MicroscopeOpticsCalculator.CalculateIRPixelSize(HighMagMode.Unknown, false, "15x"));
            Assert.Throws<MicroscopeOpticsCalculatorException>(() => MicroscopeOpticsCalculator.CalculateIRFieldOfView("Unavailable", HighMagMode.HiMagOff, false, "15x"));
        }
    }

    [TestFixture]
    public class MicroscopeStageControlTests
    {
        [Test]
        public void UnconnectedStageReadsZeroAndIgnoresMoves()
        {
            var stage = new MicroscopeStageControl();
            // Connect has not been called, so these moves are expected to leave the stage at the
            // origin with an empty coordinate string.
            stage.MoveDeltaRight();
            stage.MoveTo(10, 20);
            Assert.IsFalse(stage.IsConnected);
            Assert.AreEqual(0.0, stage.XcoOrdinate);
            Assert.AreEqual("", stage.GetXyzCoOrdinates());
        }

        [Test]
        public void StageMovesByItsStepsAndReportsEachMove()
        {
            var stage = new MicroscopeStageControl();
            var raised = new List<string>();
            stage.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // Moves only take effect after Connect.
            stage.Connect();
            // With a step of 5, two moves right give X 10, one move back gives Y -5 and one move
            // up gives Z 5.
            stage.XyzDelta = 5;
            stage.MoveDeltaRight();
            stage.MoveDeltaRight();
            stage.MoveDeltaBack();
            stage.MoveDeltaUp();
            Assert.AreEqual(10.0, stage.XcoOrdinate);
            Assert.AreEqual(-5.0, stage.YcoOrdinate);
            Assert.AreEqual(5.0, stage.ZcoOrdinate);
            // Five notifications are raised across these calls, and each name must be an existing
            // property so that bindings on it resolve.
            Assert.AreEqual(5, raised.Count);
            foreach (string name in raised)
                Assert.IsNotNull(typeof(MicroscopeStageControl).GetProperty(name), name);
            // The XyzCoOrdinates property and GetXyzCoOrdinates must agree.
            Assert.AreEqual(stage.GetXyzCoOrdinates(), stage.XyzCoOrdinates);
        }

        [Test]
        public void SavedPositionIsDrivenBackToAndZeroMakesTheOrigin()
        {
            var stage = new MicroscopeStageControl();
            stage.Connect();
            stage.MoveTo(100, -50);
            // Moving alone does not mark the position as saved.
            Assert.IsFalse(stage.AreStageCoOrdinatesSaved);
            stage.SaveStageCoOrdinates();
            stage.MoveTo(3, 4);
            // Loading drives the stage back to the saved (100, -50), not to the current (3, 4).
            stage.LoadStageCoOrdinates();
            Assert.AreEqual(100.0, stage.XcoOrdinate);
            Assert.AreEqual(-50.0, stage.YcoOrdinate);

            // Zeroing makes the current position the origin, so both axes then read 0.
            stage.ZeroXyz();
            Assert.AreEqual(0.0, stage.XcoOrdinate);
            Assert.AreEqual(0.0, stage.YcoOrdinate);
        }
    }
}
