/*
 * NUnit checks that the hardware configuration COM class can be created and that "f3" formatting
 * yields three decimals, as used for cooler current.
 */
using NUnit.Framework;
using System;
using Interop.VORTEXHARDWARELib;

namespace Peltetec.FTIR.VortexDiagnostics
{
    [TestFixture]
    public class VortexDiagnosticTest
    {
        [Test]
        public void StartVortexDiagnoTest()
        {
            var hardwareSettings = new HardwareConfigClass();
            Assert.IsNotNull(hardwareSettings);
        }

        [Test]
        public void CorrectUnitsDisplayed()
        {
            double cooled = 0.001;
            String str1 = cooled.ToString("f3");
            Assert.AreEqual("0.001", str1);
        }
    }
}
