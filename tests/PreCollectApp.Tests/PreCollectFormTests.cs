/*
 * Drives the PreCollect form through its three pages: the centerburst search, the imaging
 * parameters and the stage control. A one-time setup writes a scan file, deletes the method file,
 * copies the search method into the data folder and shows a single form that every test then
 * shares. Each test picks its tab with ShowPage, reaches controls by name through Find and presses
 * buttons with PerformClick, so their handlers run before the asserts.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using Peltetec.FTIR.ApplicationDirectories;
using Peltetec.FTIR.TalkToResPro;

namespace PreCollectApp.Tests
{
    /// <summary>
    /// The three jobs of PreCollect, run from its host form on the host and stage stand-ins.
    /// </summary>
    [TestFixture]
    public class PreCollectFormTests
    {
        private string _folder;
        private string _methodFile;
        private PreCollectForm _form;

        [OneTimeSetUp]
        public void StartForm()
        {
            _folder = Path.Combine(Path.GetTempPath(), "PreCollectTests");
            Directory.CreateDirectory(Path.Combine(_folder, "scans"));
            // Three points whose largest value is at 1001.
            File.WriteAllText(Path.Combine(_folder, "scans", "burst.txt"), "1000 0.1\n1001 0.9\n1002 0.2\n");
            _methodFile = Path.Combine(_folder, "current.clm");
            // Deleted so the saved-method check below passes only if the search itself saves the
            // current method.
            File.Delete(_methodFile);
            Environment.SetEnvironmentVariable("WINIRPRO_SCAN_FOLDER", Path.Combine(_folder, "scans"));
            Environment.SetEnvironmentVariable("WINIRPRO_METHOD", _methodFile);
            // The search method is read from the data folder, as an installed copy would be.
            var centerBurstFolder = DataDirectories.ResolutionsFolder + "\\CenterBurst";
            Directory.CreateDirectory(centerBurstFolder);
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "findcenterburst.clm"), centerBurstFolder + "\\findcenterburst.clm", true);
            // One form serves all tests, so a later test sees whatever earlier ones left on it.
            _form = new PreCollectForm();
            _form.Show();
        }

        [OneTimeTearDown]
        public void CloseForm()
        {
            _form.Close();
            Environment.SetEnvironmentVariable("WINIRPRO_METHOD", null);
        }

        /// <summary>
        /// Single throws unless exactly one control in the whole tree has the name.
        /// </summary>
        private T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private void ShowPage(int index)
        {
            _form.Pages.SelectedIndex = index;
            // DoEvents lets the page-change handling run before the test clicks anything.
            Application.DoEvents();
        }

        [Test]
        public void FindCenterburstSavesLoadsFindsAndRestoresTheCurrentMethod()
        {
            ShowPage(0);
            var scan = TalkToResProFactory.talkToResPro.TheScan;
            // Set before the search so the restore afterwards can be checked against it.
            scan.Resolution = "4";

            _form.FindCenterburstButton.PerformClick();

            Assert.AreEqual("Current Method Restored.\nCenterburst Found.", _form.FindCenterburstStatusLabel.Text);
            StringAssert.Contains("Current Method Saved: " + _methodFile, _form.FindCenterburstRichTextBox.Text);
            StringAssert.Contains("Loaded FPA Find Centerburst Method", _form.FindCenterburstRichTextBox.Text);
            StringAssert.Contains("Centerburst found...", _form.FindCenterburstRichTextBox.Text);
            Assert.AreEqual("4", scan.Resolution, "the method in use before the search is back");
            // The saved method file carries the resolution as a tab-separated line.
            StringAssert.Contains("Scan.Resolution\t4", File.ReadAllText(_methodFile));
        }

        [Test]
        public void ImagingParametersAreSetReadBackAndTheMosaicDestroyed()
        {
            ShowPage(1);
            var view = _form.ImagingParametersView;
            var log = Find<RichTextBox>(view, "richTextBox1");
            Find<RadioButton>(view, "MultiFileRadioButton").Checked = true;
            Find<TextBox>(view, "HorizontalFilesTextBox").Text = "2";
            Find<TextBox>(view, "VerticalFilesTextBox").Text = "3";
            var aggregate = Find<ComboBox>(view, "AggregatePixelsComboBox");
            aggregate.SelectedItem = "16";

            // Set sends the values; the controls are then cleared, so Collect must refill them
            // from what it reads back.
            Find<Button>(view, "SetButton").PerformClick();
            aggregate.SelectedIndex = -1;
            Find<TextBox>(view, "HorizontalFilesTextBox").Text = "";
            Find<Button>(view, "CollectButton").PerformClick();

            Assert.AreEqual("16", aggregate.SelectedItem);
            Assert.AreEqual("2", Find<TextBox>(view, "HorizontalFilesTextBox").Text);
            Assert.AreEqual("3", Find<TextBox>(view, "VerticalFilesTextBox").Text);
            Assert.AreEqual("1", Find<TextBox>(view, "HorizontalTilesTextBox").Text, "tiles are forced to 1 with files");
            Assert.IsTrue(Find<RadioButton>(view, "MultiFileRadioButton").Checked);

            // Back to a single file: after Set and Collect, the log reports the mosaic gone and
            // the multi-file choice is cleared.
            Find<RadioButton>(view, "SingleFileRadioButton").Checked = true;
            Find<Button>(view, "SetButton").PerformClick();
            Find<Button>(view, "CollectButton").PerformClick();

            StringAssert.Contains("IsMosaic = No", log.Text);
            Assert.IsFalse(Find<RadioButton>(view, "MultiFileRadioButton").Checked);
        }

        [Test]
        public void StageJogsByTheDeltaShownAndThePositionLabelFollows()
        {
            ShowPage(2);
            var view = _form.StageControlView;

            // The delta box starts at 10.
            Find<Button>(view, "StageMoveRightButton").PerformClick();
            // After the first jog at 10, the delta is 2.5 for the next two jogs.
            Find<NumericUpDown>(view, "StageDeltaNumericUpDown").Value = 2.5m;
            Find<Button>(view, "StageMoveForwardButton").PerformClick();
            Find<Button>(view, "StageMoveUpButton").PerformClick();

            // X moved by 10 and Y and Z by 2.5 each, so the position started at zero; the label
            // shows one decimal and micrometres.
            Assert.AreEqual(string.Format("X: {0:0.0} \u00b5m  Y: {1:0.0} \u00b5m  Z: {2:0.0} \u00b5m", 10.0, 2.5, 2.5),
                Find<Label>(view, "XyzCoOrdinatesLabel").Text);
        }
    }
}
