/*
 * NUnit tests that build SoftwareRegistration with the name "FTIR Resolution Pro" and version
 * "5.1" through both constructors. They check that the name, version and registration type read
 * back as passed, and they run Register once.
 */
using NUnit.Framework;
using Peltetec.FTIR.SoftwareRegistration;

namespace FTIRSWReg.UnitTest
{
    [TestFixture]
    public class TestSoftwareRegistration
    {
        private SoftwareRegistration myRegistration;

        [TearDown]
        public void Teardown()
        {
        }

        [Test]
        public void CanInstantiate()
        {
            var register = new SoftwareRegistration("FTIR Resolution Pro","5.1");

            myRegistration = register;
            Assert.IsNotNull(register);
            Assert.AreEqual("5.1",register.VersionNumber);
            Assert.AreEqual("FTIR Resolution Pro", register.ProductName);
        }

        [Test]
        public void CanInstantiateInSecondConstructor()
        {
            // The four-argument constructor also takes an update-check flag, here false, and a
            // registration type, which the test reads back through RegType.
            var register = new SoftwareRegistration("FTIR Resolution Pro", "5.1", false, PELRIDEX.Core.Licensing.Interfaces.RegistrationType.SilentInstall);
            myRegistration = register;
            Assert.IsNotNull(register);
            Assert.AreSame("5.1", register.VersionNumber);
            Assert.AreEqual("FTIR Resolution Pro", register.ProductName);
            Assert.AreEqual(PELRIDEX.Core.Licensing.Interfaces.RegistrationType.SilentInstall, register.RegType);
        }

        [Test]
        public void TestRegistraion()
        {
            var registration = new SoftwareRegistration("FTIR Resolution Pro", "5.1");
            // No assertion follows, so this test passes whenever Register returns without
            // throwing, whatever it returns.
            registration.Register();
        }
    }
}
