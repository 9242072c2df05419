/*
 * Opens the wizard through ValidateTrial and runs each test inside a DialogDriver step. The step
 * gets the wizard form, clicks its private buttons through Click, sets or reads its public
 * properties and CurrentPage, and then closes it so that ValidateTrial returns. The wizard's own
 * caption becomes Texts[0]. Message boxes it raises while a click runs are closed by the driver
 * and their text follows in order. The tests cover field checks on each page, prefilling from
 * values.xml or the registry, saving the details, and offline activation.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using PELRIDEX.Core.Licensing.Tests;
using Xceed.Grid;
using Xheo.Licensing;

namespace PELRIDEX.Core.Licensing.Wizard.Tests
{
	/// <summary>The wizard as the trial and registration limit opens it for an unregistered product.</summary>
	[TestFixture]
	public class WizardFormTests
	{
		private static void Click(WizardForm wizard, string button)
		{
			// The buttons are private fields, so they are fetched by name and clicked in code
			// while the wizard's own modal loop keeps running.
			TestLicence.Field<Button>(wizard, button).PerformClick();
		}

		[Test]
		public void PagesCheckTheirFieldsAndTheInstrumentSerialNumber()
		{
			TestLicence licence = new TestLicence();
			int pageAfterCustomer = -1, pageAfterProduct = -1;
			string productLabel = null;
			DialogDriver dialogs = null;
			using (dialogs = new DialogDriver(form =>
			{
				WizardForm wizard = (WizardForm)form;
				Click(wizard, "_oNextBtn");
				// This second Next is refused on the empty customer page. The message box listing
				// the missing fields becomes Texts[1], and the driver closes it before the click
				// returns.
				Click(wizard, "_oNextBtn");
				wizard.FirstName = "Ada"; wizard.LastName = "Byron"; wizard.Organization = "Lab";
				wizard.ProductKey = "5AAAA-BBBBB-CCCCC-DDDDD"; wizard.Country = "Germany";
				wizard.StreetAddress = "1 Road"; wizard.City = "Berlin"; wizard.StateProvince = "BE"; wizard.Zip = "10115";
				wizard.PhoneAreaCode = "30"; wizard.PhoneNumber = "123 456"; wizard.Email = "ada@lab.org";
				Click(wizard, "_oNextBtn");
				pageAfterCustomer = wizard.CurrentPage;
				productLabel = TestLicence.Field<Label>(wizard, "_productDetailsLabel").Text;
				// The serial number has no two-letter prefix, so Next is refused with the format
				// message in Texts[2]. The serial "AB12345" set below passes.
				wizard.Instruments = "FTIR Spectrometer;Benchtop;12345";
				wizard.CFREnvironment = "False";
				Click(wizard, "_oNextBtn");
				wizard.Instruments = "FTIR Spectrometer;Benchtop;AB12345";
				Click(wizard, "_oNextBtn");
				pageAfterProduct = wizard.CurrentPage;
				wizard.Close();
			}))
			{
				licence.ValidateTrial();
			}
			StringAssert.Contains("First name", dialogs.Texts[1]);
			StringAssert.Contains("Organization", dialogs.Texts[1]);
			Assert.AreEqual(2, pageAfterCustomer);
			Assert.AreEqual("FTIR Resolution Pro V5.1", productLabel);
			StringAssert.Contains("Incorrect Instrument Model Serial Number format (Correct format: AB12345)", dialogs.Texts[2]);
			Assert.AreEqual(3, pageAfterProduct);
			// There are exactly three texts, the wizard and two refusals, so the clicks made with
			// valid fields raised no message.
			Assert.AreEqual(3, dialogs.Texts.Count);
		}

		[Test]
		public void SavedValuesPrefillTheWizardFromValuesXmlElseFromTheRegistry()
		{
			TestLicence licence = new TestLicence();
			Directory.CreateDirectory(licence.ProductFolder);
			LicenseValuesCollection saved = new LicenseValuesCollection();
			saved.Add("FirstName", "Ada");
			saved.Add("Country", "Germany");
			saved.Add("Instruments", "FTIR Spectrometer;Benchtop;AB12345");
			saved.Add("WorkField", "Chemistry;Materials");
			System.Xml.XmlDocument document = new System.Xml.XmlDocument();
			saved.SaveToXml(document);
			// The file is written before the wizard opens, so its values prefill the form,
			// including multi-value fields joined with semicolons.
			document.Save(Path.Combine(licence.ProductFolder, "values.xml"));
			string[] read = new string[4];
			using (new DialogDriver(form =>
			{
				WizardForm wizard = (WizardForm)form;
				read = new[] { wizard.FirstName, wizard.Country, wizard.Instruments, wizard.WorkField };
				form.Close();
			}))
			{
				licence.ValidateTrial();
			}
			CollectionAssert.AreEqual(new[] { "Ada", "Germany", "FTIR Spectrometer;Benchtop;AB12345", "Chemistry;Materials" }, read);

			// With values.xml gone, the registry key becomes the only saved source.
			File.Delete(Path.Combine(licence.ProductFolder, "values.xml"));
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(WizardForm.CUSTOMER_DETAILS_REGISTRY_LOCATION))
			{
				key.SetValue("FirstName", "Grace");
				foreach (string answer in new[] { "InfoSoftwareUpgrades", "InfoPeltetecProducts", "InfoTraining", "JoinUserGroups", "JoinSurveys" })
				{
					key.SetValue(answer, "False");
				}
			}
			string firstName = null;
			try
			{
				using (new DialogDriver(form => { firstName = ((WizardForm)form).FirstName; form.Close(); }))
				{
					licence.ValidateTrial();
				}
			}
			finally
			{
				// The key is deleted in the finally block so that it cannot leak into other tests
				// or into the current user's settings.
				Registry.CurrentUser.DeleteSubKeyTree(WizardForm.CUSTOMER_DETAILS_REGISTRY_LOCATION);
			}
			Assert.AreEqual("Grace", firstName);
		}

		[Test, Platform(Exclude = "Mono", Reason = "kernel32's GlobalMemoryStatus and file access rules do not exist under Mono")]
		public void CustomerDetailsAreSavedToTheRegistryAndValuesXml()
		{
			TestLicence licence = new TestLicence();
			using (new DialogDriver(form =>
			{
				WizardForm wizard = (WizardForm)form;
				wizard.FirstName = "Ada";
				// The save is called directly while the wizard is open, and the files it writes
				// are checked after the wizard closes.
				wizard.SaveCustomerDetailsToRegistryAndValuesXml();
				form.Close();
			}))
			{
				licence.ValidateTrial();
			}
			StringAssert.Contains("Ada", File.ReadAllText(Path.Combine(licence.ProductFolder, "values.xml")));
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(WizardForm.CUSTOMER_DETAILS_REGISTRY_LOCATION))
			{
				Assert.AreEqual("Ada", key.GetValue("FirstName"));
			}
		}

		[Test]
		public void OfflineActivationChecksTheUnlockCodeFormatThenRefusesIt()
		{
			TestLicence licence = new TestLicence();
			// With Registered set to "False" and a new product key present, the test expects the
			// wizard to open straight on page 4, the page with the unlock-code boxes.
			licence.License.MetaValues["Registered"] = "False";
			licence.License.MetaValues["NewProductKey"] = "5AAAA-BBBBB-CCCCC-DDDDD";
			int page = -1;
			DialogDriver dialogs;
			using (dialogs = new DialogDriver(form =>
			{
				WizardForm wizard = (WizardForm)form;
				page = wizard.CurrentPage;
				// Filling only the first box with four characters fails the format check, which
				// gives "Incorrect unlock code" in Texts[1].
				TestLicence.Field<TextBox>(wizard, "_aukTextBox1").Text = "1234";
				Click(wizard, "_activateButton");
				// All twelve boxes with eight characters each pass the format check. The key is
				// then refused as a mismatch with the profile hash (Texts[2]), and Registered
				// stays "False".
				for (int i = 1; i <= 12; i++)
				{
					TestLicence.Field<TextBox>(wizard, "_aukTextBox" + i).Text = "ABCD1234";
				}
				Click(wizard, "_activateButton");
				wizard.Close();
			}))
			{
				Assert.IsFalse(licence.ValidateTrial());
			}
			Assert.AreEqual(4, page);
			Assert.AreEqual("Incorrect unlock code", dialogs.Texts[1]);
			StringAssert.StartsWith("Profile Hash and Activation Unlock Key mismatch.", dialogs.Texts[2]);
			Assert.AreEqual("False", licence.License.MetaValues["Registered"]);
		}
	}
}
