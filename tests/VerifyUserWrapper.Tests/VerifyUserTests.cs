/*
 * Checks VerifyUser's model flags, instrument name and default method name for the instrument
 * given in WINIRPRO_INSTRUMENT, which TearDown clears after each test. It also checks that an
 * unreadable model name throws NotImplementedException and an invalid serial number throws
 * ArgumentException.
 */
using System;
using NUnit.Framework;
using VerifyUserWrapper;

namespace VerifyUserWrapper.Tests
{
    /// <summary>
    /// Through the host stand-in: WINIRPRO_INSTRUMENT names the instrument it reports.
    /// </summary>
    [TestFixture]
    public class VerifyUserTests
    {
        [TearDown]
        public void RestoreInstrument()
        {
            Environment.SetEnvironmentVariable("WINIRPRO_INSTRUMENT", null);
        }

        [Test]
        public void ModelAndNameAreTheHostsInstrument()
        {
            Environment.SetEnvironmentVariable("WINIRPRO_INSTRUMENT", "640 Vortex");
            var user = new VerifyUser();
            Assert.IsTrue(user.IsVortex);
            Assert.IsTrue(user.Is600Series);
            Assert.IsFalse(user.IsSwordSeries);
            Assert.AreEqual("MidRange1", user.InstrumentName);
            // Called through the IVerifyUser interface rather than the class.
            Assert.AreEqual("Default Method Agilent600.clm", ((IVerifyUser)user).GetDefaultMethodName());
        }

        [Test]
        public void AnFts575IsNamedAndAnUnknownModelIsNot()
        {
            Environment.SetEnvironmentVariable("WINIRPRO_INSTRUMENT", "FTS575");
            Assert.AreEqual("FTS575", new VerifyUser().InstrumentName);
            Environment.SetEnvironmentVariable("WINIRPRO_INSTRUMENT", "Workstation");
            // The getter throws, so the assignment is there only to trigger the read.
            Assert.Throws<NotImplementedException>(() => { var name = new VerifyUser().InstrumentName; });
        }

        [Test]
        public void AnInvalidSerialNumberIsRefused()
        {
            Assert.Throws<ArgumentException>(() => new VerifyUser("QHTD3-TGTS"));
        }
    }
}
