/*
 * Tests Mono Align's main form through its controls and private fields. Every UI action is
 * marshalled onto the window's thread with Invoke, and reads of private fields use reflection. The
 * tests share one form and one spectrometer object, whose piezos, gains and dynamic alignment
 * carry from test to test, so they run in the set order. Modal dialogs are opened with
 * BeginInvoke, and state changes are waited for by polling.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Interop.VORTEXHARDWARELib;
using NUnit.Framework;
using Peltetec.FTIR.MonoAlign;

namespace MonoAlign.Tests
{
    /// <summary>
    /// Runs Mono Align's main form on its own thread, as the program does, on the electronics'
    /// stand-in, and works it through its controls. Needs an X display (xvfb-run) and write access
    /// to %ProgramData%\Peltetec\FTIR Spectrometer, where the auto align log goes. Every form is
    /// made on the window's thread: Mono hands every worker's completion to the first thread that
    /// made a form.
    /// </summary>
    [TestFixture]
    public class MonoAlignmentFormTests
    {
        private static readonly string LogFolder = Path.Combine(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Peltetec"), "FTIR Spectrometer");
        /// <summary>
        /// The current auto align log, read after each run.
        /// </summary>
        private static readonly string AlignLog = Path.Combine(LogFolder, "autoalign.txt");
        /// <summary>
        /// Each auto align run appends here, so it is emptied at the start to count only this
        /// fixture's runs.
        /// </summary>
        private static readonly string AlignHistory = Path.Combine(LogFolder, "autoalignhistory.txt");

        private MonoAlignmentForm window;
        private HardwareConfigClass spectrometer;
        private Thread windowThread;

        [OneTimeSetUp]
        public void StartMonoAlign()
        {
            // Clears the settings file variable, so no values from an earlier run feed the
            // spectrometer object.
            Environment.SetEnvironmentVariable(HardwareConfigClass.SettingsVariable, null);
            File.Delete(AlignLog);
            File.Delete(AlignHistory);
            // Set once the form is shown, so no test touches it earlier.
            var shown = new ManualResetEvent(false);
            windowThread = new Thread(() =>
            {
                window = new MonoAlignmentForm();
                window.Shown += (s, e) => shown.Set();
                Application.Run(window);
            });
            // WinForms needs a single-threaded apartment.
            windowThread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive if the form never closes.
            windowThread.IsBackground = true;
            windowThread.Start();
            Assert.IsTrue(shown.WaitOne(20000), "Mono Align did not show");
            // The form's own spectrometer object, so the tests can set and read the same state the
            // form shows.
            spectrometer = (HardwareConfigClass)Field("mSpectrometer");
        }

        [OneTimeTearDown]
        public void ExitMonoAlign()
        {
            // With dynamic alignment on, closing asks nothing.
            spectrometer.VortexHardwareCmd(VORTEXHARDWARECMDS.VORTEXHARDWARECMDS_ENABLE_HIGH_POWERLOOP);
            // On needs a return value, so the lambda returns 0. Closing is done on the window's
            // thread.
            On(() => { Control<RadioButton>("rbtnDynAlignOn").Checked = true; window.Close(); return 0; });
            windowThread.Join(10000);
            Environment.SetEnvironmentVariable(HardwareConfigClass.SettingsVariable, null);
        }

        private object Field(string name)
        {
            // A renamed field makes GetField return null, and this line then fails with a null
            // reference.
            return typeof(MonoAlignmentForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
        }

        private T On<T>(Func<T> action)
        {
            // Invoke runs the action on the window's thread and waits for its result.
            return (T)window.Invoke(action);
        }

        private T Control<T>(string name) where T : Control
        {
            // Searches child controls recursively. A missing name fails on the index.
            return (T)window.Controls.Find(name, true)[0];
        }

        private string Text(string name)
        {
            return On(() => Control<Control>(name).Text);
        }

        private string StatusText()
        {
            return On(() => ((ToolStripStatusLabel)Field("monoAlignStripStatusLabel")).Text);
        }

        private static void WaitUntil(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // Polls every 50 ms and returns quietly on timeout, so callers assert the condition
            // again afterwards.
            while (!condition() && DateTime.Now < end)
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Clicks a button whose dialog is modal and returns the dialog once it is open.
        /// </summary>
        private Form OpenDialog(string button, string dialog)
        {
            // The click opens a modal dialog, whose ShowDialog returns only when the dialog
            // closes. Invoke would block the test, so the click is queued with BeginInvoke.
            window.BeginInvoke((MethodInvoker)(() => Control<Button>(button).PerformClick()));
            Form form = null;
            // Waits until the dialog is both listed in OpenForms and visible. The lambda stores
            // the form for the return.
            WaitUntil(() => (form = On(() => Application.OpenForms[dialog])) != null && On(() => form.Visible));
            Assert.IsNotNull(form, dialog + " did not open");
            return form;
        }

        private static T In<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private string RunAutoAlign(string mode, int aligns)
        {
            Form select = OpenDialog("btnAutoAlign", "SelectAlignForm");
            On(() =>
            {
                ((ToolStripStatusLabel)Field("monoAlignStripStatusLabel")).Text = "";
                In<RadioButton>(select, mode).Checked = true;
                In<NumericUpDown>(select, "nedtNumOfAligns").Value = aligns;
                In<Button>(select, "btnOK").PerformClick();
                return 0;
            });
            // Auto align reports completion in the status strip, and a run may take up to 30
            // seconds.
            WaitUntil(() => StatusText() == "Auto Align completed", 30000);
            Assert.AreEqual("Auto Align completed", StatusText());
            return File.ReadAllText(AlignLog);
        }

        private string ViewLog(string button)
        {
            Form viewer = OpenDialog(button, "DisplayAutoAlignTextFileForm");
            return On(() =>
            {
                // The text is read before the viewer is closed, and both happen on the window's
                // thread.
                string text = In<RichTextBox>(viewer, "rtbAutoAlignText").Text;
                viewer.Close();
                return text;
            });
        }

        [Test, Order(1)]
        public void LiveSignalsGainsAndPiezosFollowTheSlider()
        {
            // Moving the slider sets all three gains to 20 and the A piezo to 0, as the labels
            // show.
            On(() => Control<TrackBar>("trackBar").Value = 20);
            WaitUntil(() => Text("lblGA") == "20");
            Assert.AreEqual("20", Text("lblGA"));
            Assert.AreEqual("20", Text("lblGR"));
            Assert.AreEqual("2.00", Text("lblEB"));
            Assert.AreEqual("0", Text("lblPA"));
            // Channel A peaks with its piezo at 24: at mid scale it reads 80 * e^-0.25.
            Thread.Sleep(300);
            // AMonoValue is a private field of the form, read directly.
            Assert.AreEqual(62.3, (double)Field("AMonoValue"), 0.1);
        }

        [Test, Order(2)]
        public void StatusIsFormattedForTheScreen()
        {
            string settings = Path.GetTempFileName();
            // One "name = value" line per setting; settings not listed leave their labels empty.
            File.WriteAllText(settings, "MonoActualGainA = 1.235\nPhaseAngle_B = -0.5\nPiezoBVoltage = 80.25\n");
            Environment.SetEnvironmentVariable(HardwareConfigClass.SettingsVariable, settings);
            try
            {
                // Values are shown to two decimals: -0.5 gives "-0.50", 1.235 gives "1.24" and
                // 80.25 gives "80.25".
                WaitUntil(() => Text("lblPhaseAngleB") == "-0.50");
                Assert.AreEqual("-0.50", Text("lblPhaseAngleB"));
                Assert.AreEqual("1.24", Text("lblEA"));
                Assert.AreEqual("80.25", Text("lblVB"));
                Assert.AreEqual("", Text("lblPhaseAngleR"));
            }
            finally
            {
                // The variable is cleared and the file removed, even on failure, so later tests
                // read no settings file.
                Environment.SetEnvironmentVariable(HardwareConfigClass.SettingsVariable, null);
                File.Delete(settings);
            }
        }

        [Test, Order(3)]
        public void AutoAlignRunsTheChosenNumberOfTimesAndLogsThem()
        {
            // Starts the piezos from their defaults, so the expected end positions hold.
            spectrometer.SetDefaultPiezos();
            string log = RunAutoAlign("rbtnQuickIR", 2);

            // Quick IR moves each piezo up to 6 steps of 2 towards its peak (A 24, B -16, R 8).
            WaitUntil(() => Text("lblPA") == "24");
            Assert.AreEqual("24", Text("lblPA"));
            Assert.AreEqual("-16", Text("lblPB"));
            Assert.AreEqual("8", Text("lblPR"));
            StringAssert.StartsWith("Auto align ALIGNMODE_IR started", log);
            StringAssert.Contains("IR alignment 6 of 6", log);
            StringAssert.Contains("Num Of Aligns: 2", log);
            string history = File.ReadAllText(AlignHistory);
            // Two aligns add two runs to the history, which was emptied at fixture start and not
            // written by tests 1 and 2.
            Assert.AreEqual(2, history.Split(new[] { "Auto align ALIGNMODE_IR started" }, StringSplitOptions.None).Length - 1);
            // The button is re-enabled once the run completes.
            Assert.IsTrue(On(() => Control<Button>("btnAutoAlign").Enabled));

            StringAssert.Contains("Num Of Aligns: 2", ViewLog("btnViewAlignText"));
            // The history viewer shows the whole history file.
            StringAssert.Contains(history, ViewLog("btnViewAlignHistoryText"));
        }

        [Test, Order(4)]
        public void EachAlignChoiceRunsItsMode()
        {
            // The IR Align choice runs ALIGNMODE_FULL_AUTO, and Laser Align runs ALIGNMODE_LASER.
            StringAssert.StartsWith("Auto align ALIGNMODE_FULL_AUTO started", RunAutoAlign("rbtnIRAlign", 1));
            StringAssert.StartsWith("Auto align ALIGNMODE_LASER started", RunAutoAlign("rbtnLaserAlign", 1));
        }

        [Test, Order(5)]
        public void DynamicAlignmentTurnsOffAndOn()
        {
            var status = new INSTRUMENT_STATUS();
            // Clicking each radio button switches dynamic alignment on the instrument, read back
            // as 0 or 1.
            On(() => { Control<RadioButton>("rbtnDynAlignOff").PerformClick(); return 0; });
            spectrometer.GetStatus(ref status);
            Assert.AreEqual(0, status.DynamicAlignmentEnabled);

            On(() => { Control<RadioButton>("rbtnDynAlignOn").PerformClick(); return 0; });
            spectrometer.GetStatus(ref status);
            Assert.AreEqual(1, status.DynamicAlignmentEnabled);
            Assert.IsTrue(On(() => Control<RadioButton>("rbtnDynAlignOn").Checked));
        }

        [Test, Order(6)]
        public void ServoOffHoldsUntilClosedThenMonitoringResumes()
        {
            // Opening Servo Off turns dynamic alignment off and checks the Off button on the main
            // form.
            Form servo = OpenDialog("btnServoOff", "ServoOffForm");
            var status = new INSTRUMENT_STATUS();
            spectrometer.GetStatus(ref status);
            Assert.AreEqual(0, status.DynamicAlignmentEnabled);
            Assert.IsTrue(On(() => Control<RadioButton>("rbtnDynAlignOff").Checked));

            // Gains set straight on the instrument are not shown while the servo dialog is open.
            // The half-second wait gives a refresh the chance to wrongly appear.
            spectrometer.SetAllMonoGains(33);
            Thread.Sleep(500);
            Assert.AreNotEqual("33", Text("lblGA"));
            // Closing the dialog resumes monitoring, so the main form then shows 33.
            On(() => { In<Button>(servo, "btnClose").PerformClick(); return 0; });
            WaitUntil(() => Text("lblGA") == "33");
            Assert.AreEqual("33", Text("lblGA"));
        }

        private INSTRUMENT_STATUS Status()
        {
            var status = new INSTRUMENT_STATUS();
            spectrometer.GetStatus(ref status);
            return status;
        }

        /// <summary>
        /// Sets the A, B and R controls named by prefix plus channel letter.
        /// </summary>
        private void Set(Form form, string prefix, int a, int b, int r)
        {
            On(() =>
            {
                In<NumericUpDown>(form, prefix + "A").Value = a;
                In<NumericUpDown>(form, prefix + "B").Value = b;
                In<NumericUpDown>(form, prefix + "R").Value = r;
                return 0;
            });
        }

        private void Click(Form form, string button)
        {
            On(() => { In<Button>(form, button).PerformClick(); return 0; });
        }

        private string Text(Form form, string name)
        {
            return On(() => In<Control>(form, name).Text);
        }

        [Test, Order(7)]
        public void MonoGainsSetSaveRecallAndEqualize()
        {
            Form gains = OpenDialog("btnMonoGains", "MonoGainsForm");
            Set(gains, "nedtGain", 30, 40, 50);
            // Saving writes the gains to flash: flash A becomes 30, and the R field shows 50.
            Click(gains, "btnSaveGain");
            Assert.AreEqual(30, Status().FlashMonoGainA);
            Assert.AreEqual("50", Text(gains, "txtboxGFR"));
            Assert.AreEqual("4.00", Text(gains, "lblgB"));

            // Changing a gain enables Send. Send sets only the live gain, leaving flash at 30, and
            // disables itself again.
            On(() => In<NumericUpDown>(gains, "nedtGainA").Value = 5);
            Assert.IsTrue(On(() => In<Button>(gains, "btnSendMonoGainValuesToInst").Enabled));
            Click(gains, "btnSendMonoGainValuesToInst");
            Assert.AreEqual(5, Status().MonoGainA);
            Assert.AreEqual(30, Status().FlashMonoGainA);
            Assert.IsFalse(On(() => In<Button>(gains, "btnSendMonoGainValuesToInst").Enabled));

            // Recall copies the flash gains back to the instrument and into the controls.
            Click(gains, "btnRecallGain");
            Assert.AreEqual(30, Status().MonoGainA);
            Assert.AreEqual("30", Text(gains, "nedtGainA"));

            // With 30, 40 and 50 saved, equalizing gives every channel 40.
            Click(gains, "btnSetGainsEqual");
            Assert.AreEqual(40, Status().MonoGainA);
            Assert.AreEqual("40", Text(gains, "nedtGainR"));
            Click(gains, "button1");
            // After button1, the main form's R gain is expected to follow to 40.
            WaitUntil(() => Text("lblGR") == "40");
            Assert.AreEqual("40", Text("lblGR"));
        }

        [Test, Order(8)]
        public void PiezoStacksSetSaveRecallAndMidScale()
        {
            // High power loop is turned on first, so the test shows that opening the piezo dialog
            // turns dynamic alignment off.
            spectrometer.VortexHardwareCmd(VORTEXHARDWARECMDS.VORTEXHARDWARECMDS_ENABLE_HIGH_POWERLOOP);
            Form piezos = OpenDialog("btnSetPiezoStacks", "PiezoStacksForm");
            Assert.AreEqual(0, Status().DynamicAlignmentEnabled);
            Set(piezos, "nedtPiezo", 10, -20, 30);
            // Saving writes to flash, and the R field shows the saved 30.
            Click(piezos, "btnSavePiezoStacks");
            Assert.AreEqual(-20, Status().FlashPiezoB);
            Assert.AreEqual("30", Text(piezos, "txtboxPZFR"));

            // Mid scale sets the live piezo to 0 without touching flash, so the recall below
            // restores -20.
            Click(piezos, "btnSetToMidScale");
            Assert.AreEqual(0, Status().PiezoB);
            Assert.AreEqual("0", Text(piezos, "nedtPiezoB"));
            Assert.AreEqual("75", Text(piezos, "lblpzB"));

            Click(piezos, "btnRecallPiezoStacks");
            Assert.AreEqual(-20, Status().PiezoB);

            // -128 is sent and read back unchanged, while flash A stays at the saved 10.
            On(() => In<NumericUpDown>(piezos, "nedtPiezoA").Value = -128);
            Click(piezos, "btnSendPiezoValuesToInst");
            Assert.AreEqual(-128, Status().PiezoA);
            Assert.AreEqual(10, Status().FlashPiezoA);
            Click(piezos, "button1");
        }

        [Test, Order(9)]
        public void LogLinesAreAddedAtTheEnd()
        {
            string log = Path.GetTempFileName();
            File.WriteAllText(log, "Auto align done" + Environment.NewLine);
            // The form is made on the window's thread, as the class requires of every form. The
            // line is added after the existing text, followed by a newline.
            On(() => { new DisplayAutoAlignTextFileForm(log).WriteLnToFile("Num Of Aligns: 1"); return 0; });
            Assert.AreEqual("Auto align done" + Environment.NewLine + "Num Of Aligns: 1" + Environment.NewLine, File.ReadAllText(log));
            File.Delete(log);
        }
    }
}
