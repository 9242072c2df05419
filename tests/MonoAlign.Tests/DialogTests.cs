using System;
using System.IO;
using System.Windows.Forms;
using Interop.VORTEXHARDWARELib;
using NUnit.Framework;
using Peltetec.FTIR.MonoAlign;

namespace MonoAlign.Tests
{
    /// <summary>
    /// The service dialogs, shown as the main form shows them, on the electronics' stand-in.
    /// </summary>
    [TestFixture, Order(2)]
    public class DialogTests
    {
        private HardwareConfigClass spectrometer;
        private Form dialog;

        [SetUp]
        public void NewSpectrometer()
        {
            Environment.SetEnvironmentVariable(HardwareConfigClass.SettingsVariable, null);
            spectrometer = new HardwareConfigClass();
        }

        [TearDown]
        public void CloseDialog()
        {
            dialog.Close();
        }

        private T Show<T>(T form) where T : Form
        {
            dialog = form;
            form.Show();
            return form;
        }

        private T Find<T>(string name) where T : Control
        {
            return (T)dialog.Controls.Find(name, true)[0];
        }

        private INSTRUMENT_STATUS Status()
        {
            var status = new INSTRUMENT_STATUS();
            spectrometer.GetStatus(ref status);
            return status;
        }

        private void SetUpDowns(string prefix, int a, int b, int r)
        {
            Find<NumericUpDown>(prefix + "A").Value = a;
            Find<NumericUpDown>(prefix + "B").Value = b;
            Find<NumericUpDown>(prefix + "R").Value = r;
        }

        [Test]
        public void MonoGainsSetSaveRecallAndEqualize()
        {
            Show(new MonoGainsForm(spectrometer));
            SetUpDowns("nedtGain", 30, 40, 50);
            Find<Button>("btnSaveGain").PerformClick();
            Assert.AreEqual(30, Status().FlashMonoGainA);
            Assert.AreEqual("50", Find<TextBox>("txtboxGFR").Text);
            Assert.AreEqual("4.00", Find<Label>("lblgB").Text);

            Find<NumericUpDown>("nedtGainA").Value = 5;
            Assert.IsTrue(Find<Button>("btnSendMonoGainValuesToInst").Enabled);
            Find<Button>("btnSendMonoGainValuesToInst").PerformClick();
            Assert.AreEqual(5, Status().MonoGainA);
            Assert.AreEqual(30, Status().FlashMonoGainA);
            Assert.IsFalse(Find<Button>("btnSendMonoGainValuesToInst").Enabled);

            Find<Button>("btnRecallGain").PerformClick();
            Assert.AreEqual(30, Status().MonoGainA);
            Assert.AreEqual(30m, Find<NumericUpDown>("nedtGainA").Value);

            Find<Button>("btnSetGainsEqual").PerformClick();
            Assert.AreEqual(40, Status().MonoGainA);
            Assert.AreEqual(40m, Find<NumericUpDown>("nedtGainR").Value);
        }

        [Test]
        public void PiezoStacksSetSaveRecallAndMidScale()
        {
            Show(new PiezoStacksForm(spectrometer));
            SetUpDowns("nedtPiezo", 10, -20, 30);
            Find<Button>("btnSavePiezoStacks").PerformClick();
            Assert.AreEqual(-20, Status().FlashPiezoB);
            Assert.AreEqual("30", Find<TextBox>("txtboxPZFR").Text);

            Find<Button>("btnSetToMidScale").PerformClick();
            Assert.AreEqual(0, Status().PiezoB);
            Assert.AreEqual(0m, Find<NumericUpDown>("nedtPiezoB").Value);
            Assert.AreEqual("75", Find<Label>("lblpzB").Text);

            Find<Button>("btnRecallPiezoStacks").PerformClick();
            Assert.AreEqual(-20, Status().PiezoB);

            Find<NumericUpDown>("nedtPiezoA").Value = -128;
            Find<Button>("btnSendPiezoValuesToInst").PerformClick();
            Assert.AreEqual(-128, Status().PiezoA);
            Assert.AreEqual(10, Status().FlashPiezoA);
        }

        [Test]
        public void LogLinesAreAddedAtTheEnd()
        {
            string log = Path.GetTempFileName();
            File.WriteAllText(log, "Auto align done" + Environment.NewLine);
            var viewer = Show(new DisplayAutoAlignTextFileForm(log));
            viewer.WriteLnToFile("Num Of Aligns: 1");
            Assert.AreEqual("Auto align done" + Environment.NewLine + "Num Of Aligns: 1" + Environment.NewLine, File.ReadAllText(log));
            File.Delete(log);
        }
    }
}
