// Example: checks an unregistered product's licence limits the way the licensing library does,
// so the trial and registration limit opens the registration wizard.
// Run: MONO_IOMAP=all mono RegistrationWizardExample.exe [licence folder]
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using PELRIDEX.Core.Licensing.Interfaces;
using PELRIDEX.Core.Licensing.Limits;
using Peltetec.FTIR.SoftwareRegistration;
using Xheo.Licensing;

namespace RegistrationWizardExample
{
	internal static class Program
	{
		/// <summary>
		/// The two elements are read by position: the first goes to ProductLimit and the second to
		/// TrialAndRegistrationLimit, so reordering them changes which loader receives which
		/// element.
		/// </summary>
		private const string LicenseXml =
			"<Limits>" +
			"<Limit type=\"ProductLimit\" productName=\"FTIR Resolution Pro\" versionNumber=\"5.1\" />" +
			"<Limit type=\"TrialAndRegistrationLimit\" duration=\"30\" licenseServerURL=\"http://localhost/LicenseServer\" tolerance=\"2\" />" +
			"</Limits>";

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		private static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "RegistrationWizardExample");
			// CreateDirectory leaves an existing folder as it is.
			Directory.CreateDirectory(folder);

			SoftwareRegistration registration = new SoftwareRegistration("FTIR Resolution Pro", "5.1", false, RegistrationType.DirtyApp);
			ExtendedLicense license = new ExtendedLicense(new LicensePack(Path.Combine(folder, "FTIR Resolution Pro.lic")), typeof(SoftwareRegistration));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(LicenseXml);
			ProductLimit product = new ProductLimit();
			product.LoadFromXml(doc.DocumentElement.ChildNodes[0]);
			TrialAndRegistrationLimit trial = new TrialAndRegistrationLimit();
			trial.LoadFromXml(doc.DocumentElement.ChildNodes[1]);
			license.AddLimit(product);
			license.AddLimit(trial);

			// Because granted starts true, a licence with no limits counts as granted.
			bool granted = true;
			foreach (Limit limit in license.Limits)
			{
				// The first failing limit stops the loop, so the limits after it are not
				// validated.
				if (!limit.Validate(null, typeof(SoftwareRegistration), registration))
				{
					granted = false;
					break;
				}
			}
			// The reason is printed only when InvalidReason is not null.
			Console.WriteLine("Licence granted: " + granted + (license.InvalidReason != null ? " (" + license.InvalidReason + ")" : ""));
			// The exit code is 0 when granted and 1 otherwise.
			return granted ? 0 : 1;
		}
	}
}
