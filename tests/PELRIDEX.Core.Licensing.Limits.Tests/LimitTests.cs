/*
 * Checks the two limits of the test licence. The product limit accepts a registration only when
 * both the name and the major version match, and it writes any refusal reason onto the licence.
 * The trial and registration limit refuses an unregistered product after showing the wizard, and
 * it also refuses a registered licence whose unlock key does not verify. Each test builds its own
 * licence in a fresh folder.
 */
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using PELRIDEX.Core.Licensing.Interfaces;
using PELRIDEX.Core.Licensing.Tests;

namespace PELRIDEX.Core.Licensing.Limits.Tests
{
	[TestFixture]
	public class LimitTests
	{
		[Test]
		public void ProductLimitAcceptsOnlyItsProductAndMajorVersion()
		{
			TestLicence licence = new TestLicence();
			// The version 5.9 is accepted against a limit set to 5.1, while 6.0 is refused, so
			// only the major part is compared.
			Assert.IsTrue(licence.Product.Validate(null, typeof(TestProduct), new TestProduct("FTIR Resolution Pro", "5.9", RegistrationType.Normal)));
			Assert.IsFalse(licence.Product.Validate(null, typeof(TestProduct), new TestProduct("FTIR-Imaging", "5.1", RegistrationType.Normal)));
			Assert.AreEqual("This license can only be used with 'FTIR Resolution Pro'", licence.License.InvalidReason);
			Assert.IsFalse(licence.Product.Validate(null, typeof(TestProduct), new TestProduct("FTIR Resolution Pro", "6.0", RegistrationType.Normal)));
			StringAssert.StartsWith("The current license is only valid for version '5.1'", licence.License.InvalidReason);
		}

		[Test]
		public void UnregisteredProductShowsTheWizardAndIsRefused()
		{
			TestLicence licence = new TestLicence();
			Form wizard = null;
			// The driver takes the wizard that opens during validation and closes it, so the modal
			// call returns.
			using (new DialogDriver(form => { wizard = form; form.Close(); }))
			{
				Assert.IsFalse(licence.ValidateTrial());
			}
			Assert.AreEqual("PELRIDEX.Core.Licensing.Wizard.WizardForm", wizard.GetType().FullName);
			Assert.IsTrue(File.Exists(licence.License.LicensePack.Location));
		}

		[Test]
		public void RegisteredLicenceWithAnUnverifiedUnlockKeyIsRefused()
		{
			TestLicence licence = new TestLicence();
			licence.License.MetaValues["Registered"] = "True";
			licence.License.MetaValues["ProfileHash"] = "hash";
			licence.License.MetaValues["ActivationUnlockKey"] = "key";
			// No driver runs here, so this call has to return without showing a modal dialog.
			Assert.IsFalse(licence.ValidateTrial());
			Assert.AreEqual("License Activation Unlock Key Not valid for License.", licence.License.InvalidReason);
			Assert.IsTrue(licence.Trial.IsTimeSensitive);
		}
	}
}
