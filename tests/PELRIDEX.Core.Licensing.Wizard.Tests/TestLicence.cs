/*
 * Shared fixtures for the licensing tests. A setup fixture copies the wizard's fields file beside
 * the test runner once, before any test runs. TestProduct exposes the Registration constructor.
 * TestLicence builds a licence file in a new temporary folder and attaches a configured product
 * limit and a trial and registration limit. Field reads private instance fields by reflection so
 * that tests can reach controls.
 */
using System;
using System.IO;
using System.Reflection;
using PELRIDEX.Core.Licensing.Interfaces;
using PELRIDEX.Core.Licensing.Limits;
using NUnit.Framework;
using Xheo.Licensing;

/// <summary>The wizard reads its fields file beside the program that runs it, here the test runner.</summary>
[SetUpFixture]
public class RegistrationFieldsBesideTheRunner
{
	[OneTimeSetUp]
	public void CopyRegistrationFields()
	{
		// The overwrite flag lets repeated runs replace a copy left behind by an earlier run.
		File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "RegistrationFields.xml"),
			Path.Combine(System.Windows.Forms.Application.StartupPath, "RegistrationFields.xml"), true);
	}
}

namespace PELRIDEX.Core.Licensing.Tests
{
	internal class TestProduct : Registration
	{
		public TestProduct(string name, string version, RegistrationType type) : base(name, version, false, type)
		{
		}
	}

	/// <summary>An unregistered licence of "FTIR Resolution Pro" 5.1 in a fresh folder, with its two limits.</summary>
	internal class TestLicence
	{
		/// <summary>
		/// The "N" format gives 32 hex digits without hyphens, and every instance gets its own
		/// folder, so tests never share licence files.
		/// </summary>
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "LicensingTests", Guid.NewGuid().ToString("N"));
		public readonly ExtendedLicense License;
		public readonly ProductLimit Product = new ProductLimit();
		public readonly TrialAndRegistrationLimit Trial = new TrialAndRegistrationLimit();
		public readonly TestProduct Registration = new TestProduct("FTIR Resolution Pro", "5.1", RegistrationType.DirtyApp);

		public TestLicence()
		{
			Directory.CreateDirectory(Folder);
			// LimitTests expects this file to exist after the wizard has been closed.
			License = new ExtendedLicense(new LicensePack(Path.Combine(Folder, "product.lic")), typeof(TestProduct));
			Product.ProductName = "FTIR Resolution Pro";
			Product.VersionNumber = "5.1";
			Trial.Duration = 30;
			Trial.LicenseServerURL = "http://localhost/LicenseServer";
			Trial.Tolerance = 2;
			License.AddLimit(Product);
			License.AddLimit(Trial);
		}

		public string ProductFolder
		{
			// The wizard tests read and write values.xml in this folder, named after the product
			// and its version.
			get { return Path.Combine(Folder, "FTIR Resolution Pro 5.1"); }
		}

		public bool ValidateTrial()
		{
			return Trial.Validate(null, typeof(TestProduct), Registration);
		}

		public static T Field<T>(object owner, string name)
		{
			// GetField returns null for a name that does not exist, so a mistyped name fails here
			// with NullReferenceException. Private fields declared on a base class are not found.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}
	}
}
