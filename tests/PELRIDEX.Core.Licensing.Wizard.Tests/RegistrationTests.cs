/*
 * Drives the registration processing form, the registration summary and the language helper.
 * Register builds the form with one product key and with the test licence's registration, licence,
 * server address and tolerance, then shows it modally. Around each call a DialogDriver closes the
 * message box the form raises and keeps its text. The tests expect a key for another major version
 * to be refused before anything is recorded. They expect a matching key to be refused by the
 * server after the machine profile hash has been stored.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using PELRIDEX.Printing.SimpleReport;
using PELRIDEX.Core.Licensing.Tests;
using Xheo.Licensing;

namespace PELRIDEX.Core.Licensing.Wizard.Tests
{
	[TestFixture]
	public class RegistrationTests
	{
		private static RegistrationProcessingForm Register(TestLicence licence, string productKey)
		{
			LicenseValuesCollection values = new LicenseValuesCollection();
			values.Add("ProductKey", productKey);
			RegistrationProcessingForm form = new RegistrationProcessingForm(values, licence.Registration,
				licence.License, licence.Trial.LicenseServerURL, licence.Trial.Tolerance, "5");
			form.ShowDialog();
			return form;
		}

		[Test]
		public void OnlineRegistrationIsRefusedByTheLicenceServer()
		{
			TestLicence licence = new TestLicence();
			DialogDriver dialogs;
			RegistrationProcessingForm form;
			using (dialogs = new DialogDriver())
			{
				form = Register(licence, "5AAAA-BBBBB-CCCCC-DDDDD");
			}
			// Ignore is the result both refusal tests expect once the message box has been closed.
			Assert.AreEqual(DialogResult.Ignore, form.DialogResult);
			StringAssert.StartsWith("There was an error processing your registration request.", dialogs.Texts[0]);
			StringAssert.Contains("refused the registration", dialogs.Texts[0]);
			// The online attempt stores the current machine profile hash as OldProfileHash, even
			// though Registered stays unset.
			Assert.AreEqual(MachineProfile.Profile.Hash, licence.License.MetaValues["OldProfileHash"]);
			Assert.IsNull(licence.License.MetaValues["Registered"]);
		}

		[Test]
		public void ProductKeyOfAnotherMajorVersionIsRefusedBeforeTheServer()
		{
			TestLicence licence = new TestLicence();
			DialogDriver dialogs;
			RegistrationProcessingForm form;
			using (dialogs = new DialogDriver())
			{
				// This key differs from the other test's key only in its leading digit, and the
				// licence is for version 5.1.
				form = Register(licence, "4AAAA-BBBBB-CCCCC-DDDDD");
			}
			Assert.AreEqual(DialogResult.Ignore, form.DialogResult);
			StringAssert.StartsWith("The product key is not for this version", dialogs.Texts[0]);
			// Nothing is stored here, which shows that the version check runs before the step that
			// records the profile hash.
			Assert.IsNull(licence.License.MetaValues["OldProfileHash"]);
		}

		[Test]
		public void SummaryShowsQuotedTextInBoldAndPrintsIt()
		{
			// The quotes are removed and the quoted text turns bold, and "\r\n" becomes "\n".
			// "Enter " takes indexes 0 to 5, so index 6 is the bold "A", while index 0 is plain.
			RegistrationSummary summary = new RegistrationSummary("Enter \"ABC\" now\r\nthen wait");
			RichTextBox text = TestLicence.Field<RichTextBox>(summary, "summaryRichTextBox");
			Assert.AreEqual("Enter ABC now\nthen wait", text.Text);
			text.Select(6, 1);
			Assert.IsTrue(text.SelectionFont.Bold);
			text.Select(0, 1);
			Assert.IsFalse(text.SelectionFont.Bold);
			summary.Text = "Summary";
			ReportDocument report = null;
			// Without a printer the preview also shows a message box, before or after it is answered.
			Action<Form> answer = form =>
			{
				PrintPreviewDialog preview = form as PrintPreviewDialog;
				if (preview != null) report = (ReportDocument)preview.Document;
				form.DialogResult = DialogResult.Cancel;
			};
			// There are two steps, one for the preview and one for any message box about a missing
			// printer, in whichever order they appear. A third form would simply be closed.
			using (new DialogDriver(answer, answer))
			{
				// The print handler is private, so it is called by reflection with a null sender.
				typeof(RegistrationSummary).GetMethod("printButton_Click", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(summary, new object[] { null, EventArgs.Empty });
			}
			Assert.AreEqual("Summary", report.Title);
			Assert.AreEqual(2, report.DataSource.Count);
		}

		[Test]
		public void LanguageHelperMapsLocalValuesToEnglishAndBack()
		{
			// The helper looks for its fields file in a subfolder named after the two-letter code
			// of the current culture, so the file is written under "pt".
			string folder = Path.Combine(Path.GetTempPath(), "LicensingTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, "pt"));
			File.WriteAllText(Path.Combine(folder, "pt", "RegistrationFields.xml"),
				"<RegistrationFields><SoftwareUsageFields><Workfields>" +
				"<WorkType English=\"Chemistry\" Local=\"Química\" /><WorkType English=\"Other\" Local=\"Outro\" />" +
				"</Workfields></SoftwareUsageFields></RegistrationFields>");
			const string workType = "RegistrationFields/SoftwareUsageFields/Workfields/WorkType";
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// The culture is restored in the finally block so that later tests on this thread do
			// not run as pt-BR.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
			try
			{
				LanguageHelper helper = new LanguageHelper(folder);
				Assert.AreEqual("pt", helper.GetLanguage2LetterCode());
				Assert.AreEqual("pt\\Help\\registration.chm", helper.GetLangHelpFilePath());
				Assert.AreEqual("Chemistry", helper.GetEnglishValue(workType, "Química"));
				// A semicolon-separated list is mapped item by item and joined again with
				// semicolons.
				Assert.AreEqual("Química;Outro", helper.GetNonEnglishWorkFieldValue(workType, "Chemistry;Other"));
				// A value that has no entry maps to an empty string, not to an exception.
				Assert.AreEqual("", helper.GetNonEnglishValue(workType, "Physics"));
				// A folder without the fields file makes the constructor or the lookup throw
				// ArgumentException.
				Assert.Throws<ArgumentException>(() => new LanguageHelper(Path.Combine(folder, "missing")).GetEnglishValue(workType, "Outro"));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
