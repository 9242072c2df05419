/*
 * Drives VortexDiagnostics as a host would. The one-time setup writes a key = value settings file,
 * points HardwareConfigClass.SettingsVariable at it, starts and shows the diagnostics, and then
 * looks up the window named "MainForm". Tests read tree nodes and tabs through Invoke on the
 * window's thread. Order makes the readings test run before the test that stops and closes the
 * diagnostics. Teardown ends the message loop, clears the variable and deletes the file.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Interop.VORTEXHARDWARELib;
using NUnit.Framework;
using Peltetec.FTIR.VortexDiagnostics;

namespace VortexDiagnostics.Tests
{
    /// <summary>
    /// Does the host's part, as the example does: creates the diagnostics, starts and shows it; the
    /// readings come from the electronics' stand-in. Needs an X display (xvfb-run).
    /// </summary>
    [TestFixture]
    public class VortexDiagnosticsJobsTests
    {
        private string settingsFile;
        private IVortexDiagnostics diagnostics;
        private Form window;

        [OneTimeSetUp]
        public void StartAndShow()
        {
            settingsFile = Path.GetTempFileName();
            // Sets the +15 V reading to 14.9, the -15 V and gas flow flags to 0 (the faults
            // asserted later), and the serial number to SN-7.
            File.WriteAllText(settingsFile, "Pos_15Volts = 14.9\nNeg_15Volts_OK = 0\nGasFlow_OK = 0\nSerialNumber = SN-7\n");
            Environment.SetEnvironmentVariable(HardwareConfigClass.SettingsVariable, settingsFile);
            diagnostics = new Peltetec.FTIR.VortexDiagnostics.VortexDiagnostics();
            diagnostics.Start(0);
            diagnostics.Show(true);
            window = Application.OpenForms["MainForm"];
        }

        [OneTimeTearDown]
        public void EndWindowThread()
        {
            Application.Exit();
            Environment.SetEnvironmentVariable(HardwareConfigClass.SettingsVariable, null);
            File.Delete(settingsFile);
        }

        private TreeNode Node(string tree, params string[] path)
        {
            TreeNode node = null;
            // Controls belong to the window's thread, so the lookup runs there through Invoke.
            window.Invoke((MethodInvoker)delegate
            {
                // Finds the named tree anywhere on the form, starts at its Spectrometer node, then
                // descends one key per path element.
                node = ((TreeView)window.Controls.Find(tree, true)[0]).Nodes["Spectrometer"];
                foreach (string key in path) node = node.Nodes[key];
            });
            return node;
        }

        [Test, Order(1)]
        public void TreesShowReadingsAndFaultsEverySecond()
        {
            // Waits long enough for the once-a-second refresh to have run at least twice.
            Thread.Sleep(2500);
            TreeNode plus = Node("diagnosticsTree", "Power", "AnalogSupplyPlus");
            Assert.AreEqual("Analog supply +15 V: 14.9 W", plus.Text);
            // The +15 V rail reads its own flag: only the -15 V rail is at fault here.
            Assert.AreEqual("power.ico", plus.ImageKey);
            Assert.AreEqual("powerBad.ico", Node("diagnosticsTree", "Power", "AnalogSupplyMinus").ImageKey);
            Assert.AreEqual("gasrangeBad.ico", Node("diagnosticsTree", "GasFlow").ImageKey);
            Assert.AreEqual("MIR power level: MIR normal power", Node("diagnosticsTree", "Source", "MIRPowerLevel").Text);
            Assert.AreEqual("Serial number: SN-7", Node("configurationTree", "SerialNumber").Text);
            Assert.AreEqual("Internal 1: Not installed", Node("configurationTree", "Optics", "Detectors", "Internal1").Text);

            // Rewriting the file with only GasFlow_OK = 1 clears the gas fault, and the +15 V text
            // changes to 15 once its key is gone from the file.
            File.WriteAllText(settingsFile, "GasFlow_OK = 1\n");
            Thread.Sleep(2000);
            Assert.AreEqual("gasrange.ico", Node("diagnosticsTree", "GasFlow").ImageKey);
            Assert.AreEqual("Analog supply +15 V: 15 W", Node("diagnosticsTree", "Power", "AnalogSupplyPlus").Text);
        }

        [Test, Order(2)]
        public void StartShowSwitchTabStopClose()
        {
            Assert.IsTrue(diagnostics.Running);
            Assert.IsTrue(window.Visible);
            // Selects the second tab; the short sleep lets the window's thread apply it before
            // SelectedIndex is read.
            diagnostics.TabPage(1);
            Thread.Sleep(300);
            int tab = -1;
            window.Invoke((MethodInvoker)delegate { tab = ((TabControl)window.Controls.Find("tabControl1", true)[0]).SelectedIndex; });
            Assert.AreEqual(1, tab);

            diagnostics.Stop();
            Assert.IsFalse(diagnostics.Running);
            // Show(false) hides the window without closing it, so Close is still needed
            // afterwards.
            diagnostics.Show(false);
            Thread.Sleep(300);
            Assert.IsFalse(window.Visible);
            diagnostics.Close();
        }
    }
}
