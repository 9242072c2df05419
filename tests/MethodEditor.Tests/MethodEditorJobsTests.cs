using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using Peltetec.FTIR.ApplicationDirectories;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.MethodBrowserControl;
using Peltetec.FTIR.MethodEditorUI;
using Peltetec.FTIR.MethodEditorUI.MethodEditorPages;
using Peltetec.FTIR.TalkToResPro;
using Peltetec.FTIRPresentation.CommonLib;

namespace MethodEditor.Tests
{
    /// <summary>
    /// The Method Editor's jobs, run through MethodEditorForm as Program.Main starts it, on the host,
    /// camera and stage stand-ins. Needs MONO_IOMAP=all and an X display (xvfb-run).
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA), NonParallelizable]
    public class MethodEditorJobsTests
    {
        /// <summary>
        /// The temp experiments folder the editor lists methods from; each test starts with it
        /// empty of files.
        /// </summary>
        private string _experiments;
        /// <summary>
        /// Path of summary.xml in the temp folder; tests read it after selecting the root or
        /// advanced page to check the summary written there.
        /// </summary>
        private string _summaryFile;
        private MethodEditorForm _form;
        /// <summary>
        /// Count of prompts AnsweringPrompts has closed; Start zeroes it after loading, so tests
        /// count only the prompts of their own steps.
        /// </summary>
        private int _promptsAnswered;
        /// <summary>
        /// Value put into the "don't show again" check box of each MessageBoxWithCheckBox that
        /// AnsweringPrompts answers.
        /// </summary>
        private bool _hidePrompts;

        [OneTimeSetUp]
        public void InstallDataFiles()
        {
            // The data files go where an installation puts them (README).
            var output = TestContext.CurrentContext.TestDirectory;
            // Copies the html, CenterBurst and ImagingEnhancement folders found beside the test
            // assembly into their data directories.
            CopyAll(Path.Combine(output, "html"), DataDirectories.MethodEditorFolder + "\\html");
            CopyAll(Path.Combine(output, "CenterBurst"), DataDirectories.ResolutionsFolder + "\\CenterBurst");
            CopyAll(Path.Combine(output, "ImagingEnhancement"), DataDirectories.ImagingEnhancementFolder);

            // StartImaging reuses this same root for the interface folder and the fake install
            // directory.
            var root = Path.Combine(Path.GetTempPath(), "MethodEditorTests");
            // Nothing left by an earlier run is read.
            if (Directory.Exists(root)) Directory.Delete(root, true);
            _experiments = Path.Combine(root, "Experiments");
            Directory.CreateDirectory(_experiments);
            // Points the editor's method browser at the empty experiments folder instead of the
            // installed one.
            MEGlobalConstants.SetExperimentsDir(_experiments);
            var scans = Path.Combine(root, "Scans");
            Directory.CreateDirectory(scans);
            // Three lines of two numbers each, so the scan folder is not empty; the variable is
            // set in this process before any form starts.
            File.WriteAllText(Path.Combine(scans, "a.txt"), "4000 0.5\n3998 0.6\n3996 0.7\n");
            Environment.SetEnvironmentVariable("WINIRPRO_SCAN_FOLDER", scans);
            _summaryFile = Path.Combine(Path.GetTempPath(), "summary.xml");
        }

        /// <summary>
        /// Copies only the top-level files, overwriting existing ones; subfolders are skipped, and
        /// a missing source folder throws.
        /// </summary>
        private static void CopyAll(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
        }

        [SetUp]
        public void Standard()
        {
            // Parse is not called here, so imaging mode is cleared directly; otherwise an earlier
            // --imaging test would leak into Start's choice of service.
            typeof(CmdLineParser).GetProperty("ImagingMode").SetValue(null, false);
            _promptsAnswered = 0;
            _hidePrompts = false;
            // Only files are removed, so methods written by a previous test don't appear in the
            // browser.
            foreach (var file in Directory.GetFiles(_experiments)) File.Delete(file);
        }

        [TearDown]
        public void CloseForm()
        {
            // Closing resizes the pages; a late resize of the visible image page may still ask
            // something, so prompts are answered until the events have run.
            AnsweringPrompts(() =>
            {
                // Scan and background clicks can already have disposed the form, so Close is only
                // called on a live one.
                if (_form != null && !_form.IsDisposed) _form.Close();
                Application.DoEvents();
            });
            // Cleared so the next teardown doesn't touch a form from an earlier test.
            _form = null;
        }

        /// <summary>
        /// What Program.Main does after the single-instance check.
        /// </summary>
        private MethodEditorForm Start(params string[] args)
        {
            // Parse sets every flag anew, so Start() with no arguments gives the standard editor
            // even after an imaging test.
            CmdLineParser.Parse(args);
            var host = TalkToResProFactory.talkToResPro;
            // Imaging mode wraps the host's StingRayScan in the imaging service; otherwise the
            // plain service gets TheScan; both get the host's current document.
            var service = CmdLineParser.ImagingMode
                ? new ScanResproImagingService(host.StingRayScan, host.Get_CurrentDoc_Wrapped())
                : new ScanResproService(host.TheScan, host.Get_CurrentDoc_Wrapped());
            _form = new MethodEditorForm(service);
            // Load selects the first method of the browser, which asks whether to discard the edits.
            AnsweringPrompts(() => { _form.Show(); Application.DoEvents(); });
            // Prompts answered while loading are not counted against the test's own steps.
            _promptsAnswered = 0;
            return _form;
        }

        /// <summary>
        /// Reads a field of the object's runtime type, public or not; a missing name makes GetField
        /// return null and GetValue throw, and private fields of base classes are not found.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Single throws unless dockPanel holds exactly one control, so every use also checks that
        /// one page is docked at a time.
        /// </summary>
        private Control DockedPage { get { return Field<Panel>(_form, "dockPanel").Controls.Cast<Control>().Single(); } }

        private void SelectPage(int pageId)
        {
            // DoEvents runs the queued messages so the new page is docked before the caller
            // inspects it.
            _form.ChangeSelectedPage(pageId);
            Application.DoEvents();
        }

        /// <summary>
        /// Accepts the modal prompts that open while action runs, ticking "don't show again" on the
        /// discard prompt when _hidePrompts is set.
        /// </summary>
        private void AnsweringPrompts(Action action)
        {
            // A WinForms timer ticks on this thread's message loop, so ticks run only while action
            // pumps messages: inside a modal prompt's own loop or a DoEvents call. Clicking OK
            // ends that loop and action resumes.
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // The list is copied first because answering a prompt closes it and changes
                    // OpenForms during the loop.
                    foreach (var prompt in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        var box = prompt as MessageBoxWithCheckBox;
                        if (box != null) Field<CheckBox>(box, "doNotShowCheckBox").Checked = _hidePrompts;
                        // Uses the accept button, or else the first button whose DialogResult is
                        // OK.
                        var ok = prompt.AcceptButton as Button ?? prompt.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.OK);
                        // A disabled OK is skipped and not counted; the next tick tries the prompt
                        // again.
                        if (ok != null && !ok.Enabled) continue;
                        _promptsAnswered++;
                        // Without an OK button, setting DialogResult closes the modal form
                        // directly.
                        if (ok != null) ok.PerformClick();
                        else prompt.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                action();
                // Prompts that open after action returns are left for a later AnsweringPrompts
                // call, such as the teardown's.
                timer.Stop();
            }
        }

        /// <summary>
        /// Shows every prompt again. (MessageBoxWithCheckBox.WriteShowAgain does this with Settings.Reset,
        /// which under Mono leaves the saved value in place.)
        /// </summary>
        private static void ShowPromptsAgain()
        {
            // Finds the settings class by name in the assembly of MessageBoxWithCheckBox and takes
            // its static Default instance.
            var settings = typeof(MessageBoxWithCheckBox).Assembly.GetType("Peltetec.FTIR.MethodBrowser.Properties.Settings");
            var current = (System.Configuration.ApplicationSettingsBase)settings.GetProperty("Default").GetValue(null);
            // An empty ShowAgain value is saved so that every prompt is shown again.
            current["ShowAgain"] = "";
            current.Save();
        }

        /// <summary>
        /// Returns the path so a test can write the method and keep its name in one step.
        /// </summary>
        private static string WriteMethod(string path, int scans)
        {
            // A method as the host writes it: its new method with the number of scans changed.
            var scan = new WinIRPro.ScanClass { Scans = scans };
            scan.SaveCLMFile(path, "");
            return path;
        }

        /// <summary>
        /// Only works while the docked page has this field, as the basic page does after Start or
        /// after a method is chosen.
        /// </summary>
        private NumericUpDown SampleScans { get { return Field<NumericUpDown>(DockedPage, "SampleScansNumberNumericUpDown"); } }

        [Test]
        public void StandardStartShowsTheMethodBrowserAndTheBasicPage()
        {
            Start();
            Assert.IsTrue(_form.Visible);
            Assert.IsInstanceOf<SetupPageBasic>(DockedPage);
            Assert.IsTrue(_form.methodBrowser1.Visible);
            // At least one method folder node must be listed.
            Assert.Greater(_form.methodBrowser1.browserTV.Nodes.Count, 0, "the method folders");
            var contents = Field<TreeView>(_form, "contentsTreeView");
            Assert.AreEqual(2, contents.Nodes.Count, "method and advanced settings");
            Assert.AreEqual(MEGlobalConstants.PAGEID_BASIC, Convert.ToInt32(contents.SelectedNode.Tag));
            // The usable range label opens the nominal scan range dialog.
            AnsweringPrompts(() => typeof(SetupPageBasic).GetMethod("UseableRangeLabelClick", BindingFlags.Instance | BindingFlags.NonPublic)
                                                         .Invoke(DockedPage, new object[] { null, EventArgs.Empty }));
            Assert.AreEqual(1, _promptsAnswered, "the nominal scan range dialog");
        }

        [Test]
        public void ChoosingAMethodLoadsItAndCtrlSSavesTheEdits()
        {
            // Written first so its name sorts first; Load selects "A six", and the test then
            // chooses "B seven".
            WriteMethod(Path.Combine(_experiments, "A six.clm"), 6);
            var method = WriteMethod(Path.Combine(_experiments, "B seven.clm"), 7);
            Start();
            // Load has selected the first method without loading it; choosing another one loads that.
            var node = _form.methodBrowser1.browserTV.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("B seven"));
            // The node must not already be selected, or setting it would not raise a selection
            // change and nothing would load.
            Assert.AreNotSame(node, _form.methodBrowser1.browserTV.SelectedNode);
            AnsweringPrompts(() => { _form.methodBrowser1.browserTV.SelectedNode = node; Application.DoEvents(); });
            // The form's title shows the path of the loaded method.
            StringAssert.Contains(method, _form.Text);
            Assert.AreEqual(7, SampleScans.Value);

            SampleScans.Value = 9;
            // Invokes the form's key handler directly with Ctrl+S instead of sending a key press;
            // the save shows up as the tab-separated scans line in the file.
            typeof(MethodEditorForm).GetMethod("SetupFrmKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(_form, new object[] { _form, new KeyEventArgs(Keys.Control | Keys.S) });
            StringAssert.Contains("Scan.Scans\t9", File.ReadAllText(method));
        }

        [Test]
        public void TheDiscardPromptCanBeHiddenAndRestoreDefaultLoadsTheDefaultMethod()
        {
            WriteMethod(Path.Combine(_experiments, "One.clm"), 1);
            WriteMethod(Path.Combine(_experiments, "Two.clm"), 2);
            // The default method has 3 scans, so restoring it is told apart from One (1) and Two
            // (2).
            WriteMethod(Path.Combine(DataDirectories.ResolutionsFolder, "Default Method Agilent600.clm"), 3);
            // Earlier tests may have ticked "don't show again", so the discard prompt is turned
            // back on first.
            ShowPromptsAgain();
            Start();
            var nodes = _form.methodBrowser1.browserTV.Nodes[0].Nodes.Cast<TreeNode>().ToList();
            // The first switch answers the discard prompt with the check box ticked; the second
            // switch must then raise no prompt.
            _hidePrompts = true;
            AnsweringPrompts(() =>
            {
                foreach (var node in new[] { nodes[1], nodes[0] }) { _form.methodBrowser1.browserTV.SelectedNode = node; Application.DoEvents(); }
            });
            // Two switches, Two then One, but only one prompt; One ends up loaded, so there is 1
            // scan.
            Assert.AreEqual(1, _promptsAnswered, "once hidden, the prompt does not come back");
            Assert.AreEqual(1, SampleScans.Value);

            Field<Button>(_form, "buttonRestoreDefault").PerformClick();
            Application.DoEvents();
            Assert.AreEqual(3, SampleScans.Value, "the default method is loaded");
        }

        [Test]
        public void NewMethodStartsUntitled()
        {
            var method = WriteMethod(Path.Combine(_experiments, "A.clm"), 4);
            WriteMethod(Path.Combine(_experiments, "B.clm"), 5);
            Start();
            // Nodes[1] is B.clm, as A.clm sorts first.
            AnsweringPrompts(() => { _form.methodBrowser1.browserTV.SelectedNode = _form.methodBrowser1.browserTV.Nodes[0].Nodes[1]; Application.DoEvents(); });
            StringAssert.EndsWith("B.clm", _form.Text);
            Field<ToolStripButton>(_form, "tbButton_FileNew").PerformClick();
            Application.DoEvents();
            // After New, the title ends with the Untitled resource string instead of a file name.
            StringAssert.EndsWith(Peltetec.FTIR.FTIRPresentation.Properties.Resources.Untitled, _form.Text);
        }

        [Test]
        public void EveryStandardPageDocksAndTheSummariesListThem()
        {
            Start();
            // Parallel arrays: the page with ids[i] must dock as the type expected[i].
            var expected = new[] { typeof(SetupPageBasic), typeof(SetupPage_Notes), typeof(SetupPageBg), typeof(SetupPage_MultiScan),
                                   typeof(SetupPageCollect), typeof(SetupPageScanType), typeof(SetupPageConfigure) };
            var ids = new[] { MEGlobalConstants.PAGEID_BASIC, MEGlobalConstants.PAGEID_METHOD, MEGlobalConstants.PAGEID_BG, MEGlobalConstants.PAGEID_MULTISCAN,
                              MEGlobalConstants.PAGEID_COLLECT, MEGlobalConstants.PAGEID_SCANTYPE, MEGlobalConstants.PAGEID_CONFIGURE };
            for (var i = 0; i < ids.Length; i++)
            {
                SelectPage(ids[i]);
                Assert.IsInstanceOf(expected[i], DockedPage);
            }
            // Page titles are looked up in the presenter's table keyed by page id.
            var handling = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling;
            // Selecting the root page writes a summary that names the first four pages and links
            // the FTIR.css style sheet.
            SelectPage(MEGlobalConstants.PAGEID_ROOT);
            var summary = File.ReadAllText(_summaryFile);
            foreach (var id in new[] { MEGlobalConstants.PAGEID_BASIC, MEGlobalConstants.PAGEID_METHOD, MEGlobalConstants.PAGEID_BG, MEGlobalConstants.PAGEID_MULTISCAN })
                StringAssert.Contains(handling[id].title, summary);
            StringAssert.Contains("FTIR.css", summary);
            // The advanced settings page writes a summary that names the last three pages.
            SelectPage(MEGlobalConstants.PAGEID_ADV);
            summary = File.ReadAllText(_summaryFile);
            foreach (var id in new[] { MEGlobalConstants.PAGEID_COLLECT, MEGlobalConstants.PAGEID_SCANTYPE, MEGlobalConstants.PAGEID_CONFIGURE })
                StringAssert.Contains(handling[id].title, summary);
        }

        [Test]
        public void ScanAndBackgroundSaveTheMethodAndCollectThroughTheHost()
        {
            // Fetched once, so the count before and after each button is compared on the same
            // document.
            var document = TalkToResProFactory.talkToResPro.Get_CurrentDoc_Wrapped();
            foreach (var button in new[] { "buttonScan", "buttonBGScan" })
            {
                // Each button needs a fresh form, because clicking it closes the editor.
                Start();
                var before = document.Count();
                Field<Button>(_form, button).PerformClick();
                Application.DoEvents();
                Assert.IsTrue(_form.IsDisposed || !_form.Visible, button + " closes the editor");
                // Scan and background each add exactly one spectrum to the host's document.
                Assert.AreEqual(before + 1, document.Count(), button + " adds a spectrum");
            }
            // These buttons only have to close the editor; nothing is collected.
            foreach (var button in new[] { "buttonSigMon", "buttonMScope", "buttonOK" })
            {
                Start();
                Field<Button>(_form, button).PerformClick();
                Application.DoEvents();
                Assert.IsTrue(_form.IsDisposed || !_form.Visible, button + " closes the editor");
            }
        }

        [Test]
        public void HelpAsksTheHostForEveryPagesHelpId()
        {
            Start();
            var contents = Field<TreeView>(_form, "contentsTreeView");
            // Takes each top-level node followed by its direct children, one level deep.
            foreach (var node in contents.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())))
            {
                contents.SelectedNode = node;
                Application.DoEvents();
                // Each selected page's help request must reach the host without throwing.
                Assert.DoesNotThrow(() => MethodEditorPresenter._MethodEditorPresenter.ShowHelp(""), node.Text);
            }
        }

        [Test]
        public void ImagingModeConfiguresTheMicroscopeCapturesAndFindsTheCenterburst()
        {
            StartImaging();
            var microscope = DockedPage as SetupPage_MicroConfig;
            Assert.IsNotNull(microscope, "the imaging editor opens on the microscope configuration");
            SelectPage(MEGlobalConstants.PAGEID_ROOT);
            StringAssert.Contains("128x128", File.ReadAllText(_summaryFile), "the FPA size GetFpaSize gave");

            // The microscope cannot be created here (COM): its callers say so and carry on.
            AnsweringPrompts(() => SelectPage(MEGlobalConstants.PAGEID_VISIBLE_IMAGE));
            var visible = (SetupPage_VisibleImage)DockedPage;
            Field<Button>(visible, "bnCapture").PerformClick();
            Assert.IsNotNull(visible.CapturedImagePictureBox.Image, "captured from the camera");

            AnsweringPrompts(() => Field<Button>(_form, "FindCenterburstButton").PerformClick());
            var centerburst = Field<FindCenterburstView>(_form, "_findCenterburstView");
            // The status text is the found message followed by one space.
            Assert.AreEqual(Peltetec.FTIR.FTIRPresentation.Properties.Resources.FindCenterburst_CenterburstFound + " ", centerburst.FindCenterburstStatusText);
        }

        [Test]
        public void ImagingModeOpensWithoutWriteAccessToTheMachineRegistry()
        {
            // Under Mono a file where the FPA Size key's folder goes makes creating that key fail,
            // as it fails for a user who may not write to HKLM.
            var fpaKey = (IntPtr.Size == 8 ? @"Software\Wow6432Node\Elviro\Resolutions" : @"Software\Elviro\Resolutions") + @"\FPA Size";
            // Removes any existing FPA Size key; false means no throw when it is absent.
            Registry.LocalMachine.DeleteSubKeyTree(fpaKey, false);
            // Mono keeps the registry as folders under /etc/mono/registry; for a 32-bit process
            // this is .../LocalMachine/software/elviro/resolutions/fpa size.
            var blocker = "/etc/mono/registry/LocalMachine/" + fpaKey.ToLowerInvariant().Replace('\\', '/');
            Directory.CreateDirectory(Path.GetDirectoryName(blocker));
            // An empty file where the key's folder must go, so creating the key fails.
            File.WriteAllText(blocker, "");
            try
            {
                StartImaging();
            }
            finally
            {
                // Removed even when the start throws, so later tests can create the key again.
                File.Delete(blocker);
            }
            // Checked after cleanup: the editor must have opened despite the failed key creation.
            Assert.IsNotNull(DockedPage as SetupPage_MicroConfig, "the imaging editor opens on the microscope configuration");
        }

        private void StartImaging()
        {
            // GetFpaSize.exe runs from the interface folder beside the host's install folder.
            var root = Path.Combine(Path.GetTempPath(), "MethodEditorTests");
            // The interface folder sits beside root\Resolutions, the install directory written
            // below.
            var interfaceDir = Path.Combine(root, "Peltetec Resolutions Interface");
            Directory.CreateDirectory(interfaceDir);
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "GetFpaSize.exe"), Path.Combine(interfaceDir, "GetFpaSize.exe"), true);
            // CreateSubKey opens the key, or creates it when it is missing.
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Elviro\Resolutions"))
            {
                // Null when the value is absent; it is restored afterwards either way.
                var installDir = key.GetValue("INSTALL DIRECTORY");
                key.SetValue("INSTALL DIRECTORY", root + "\\Resolutions");
                try
                {
                    Start("--imaging");
                }
                finally
                {
                    // Puts the machine's registry back as it was, deleting the value when there
                    // was none before.
                    if (installDir == null) key.DeleteValue("INSTALL DIRECTORY");
                    else key.SetValue("INSTALL DIRECTORY", installDir);
                }
            }
        }
    }
}
