/*
 * Tests how the common settings presenter maps scan types to combo box entries, in standard mode
 * and then in imaging mode, and how the nominal scan range view lays out its rows. The mapping is
 * checked both ways: from ScanType to the selected index, and back again. A test calculator with
 * fixed numbers feeds the range view, so the expected cells can be worked out by hand.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NUnit.Framework;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.FTIRPresentation.Properties;
using Peltetec.FTIR.MethodEditorUI;
using Peltetec.FTIR.ResproInterfaces;

namespace FTIRPresentation.Tests
{
    [TestFixture]
    public class ScanTypeAndRangeTests
    {
        /// <summary>
        /// Starts are 100 × component + 400 and ends are 8000 − 100 × component, so each row can be
        /// checked by hand.
        /// </summary>
        private class Calculator : IUsableScanRangeCalculator
        {
            public int GetStart(ScanRangeCalculatorComponent type)
            {
                // As the host's calculator does for a name missing from the accessory list.
                if (type == ScanRangeCalculatorComponent.Source) throw new Exception("Not found in Acccessory List");
                // For the detector row the expected 500 and 7900 come from 100 × 1 + 400 and 8000
                // − 100 × 1.
                return 100 * (int)type + 400;
            }
            public int GetEnd(ScanRangeCalculatorComponent type) { return 8000 - 100 * (int)type; }
            public string this[ScanRangeCalculatorComponent type] { set { } }
            /// <summary>
            /// The view is expected to show this usable range with its start first, as "800 -
            /// 7600".
            /// </summary>
            public void Calculate(out int endWn, out int startWn) { endWn = 7600; startWn = 800; }
        }

        /// <summary>
        /// Standard mode: the combo lists every scan type in the enum's order; imaging mode: its
        /// own list, mapped both ways. Imaging mode cannot be switched off again, so both run here.
        /// </summary>
        [Test]
        public void ComboIndexAndScanTypeMapBothWaysInEachMode()
        {
            // The standard list holds one comma-separated entry per ScanType value, in enum order,
            // with GlobalAdvanced last, so an index is a ScanType value.
            string[] standard = Resources.ScanTypes.Split(',');
            Assert.AreEqual(Enum.GetValues(typeof(ScanType)).Length, standard.Length);
            Assert.AreEqual((int)ScanType.GlobalAdvanced, standard.Length - 1);
            var combo = new ComboBox();
            combo.Items.AddRange(standard);
            CommonSettingsPresenter.ScanTypeToComboBox(ScanType.Interferogram, combo);
            Assert.AreEqual(standard[(int)ScanType.Interferogram], combo.SelectedItem);
            Assert.AreEqual(ScanType.Interferogram, CommonSettingsPresenter.ScanTypeFromComboBox(combo));

            // The --imaging switch puts the presenter in imaging mode, so every standard-mode
            // check has to come before this call.
            CmdLineParser.Parse(new[] { "--imaging" });
            string[] imaging = Resources.ImagingScanTypes.Split(',');
            combo.Items.Clear();
            combo.Items.AddRange(imaging);
            var seen = new HashSet<ScanType>();
            // Each imaging entry must map to a scan type that no earlier entry used, and that type
            // must map back to the same index.
            for (int i = 0; i < imaging.Length; i++)
            {
                combo.SelectedIndex = i;
                ScanType type = CommonSettingsPresenter.ScanTypeFromComboBox(combo);
                Assert.IsTrue(seen.Add(type), imaging[i] + " maps to a scan type already used");
                // The selection is cleared first, so the index check below shows
                // ScanTypeToComboBox setting the index and not a leftover selection.
                combo.SelectedIndex = -1;
                CommonSettingsPresenter.ScanTypeToComboBox(type, combo);
                Assert.AreEqual(i, combo.SelectedIndex, imaging[i]);
            }
        }

        [Test]
        public void NominalRangeDialogShowsEachComponentAndTheUsableRangeStartFirst()
        {
            using (var view = new NominalScanRangeView(new Calculator()))
            {
                // There is one row per ScanRangeCalculatorComponent, indexed by the enum value.
                Assert.AreEqual(Enum.GetValues(typeof(ScanRangeCalculatorComponent)).Length, view.ComponentRows.Count);
                ListViewItem detector = view.ComponentRows[(int)ScanRangeCalculatorComponent.Detector];
                Assert.AreEqual("Detector", detector.Text);
                Assert.AreEqual("500", detector.SubItems[1].Text);
                Assert.AreEqual("7900", detector.SubItems[2].Text);
                // The calculator throws for Source, and the view is expected to leave that start
                // cell empty instead of failing.
                Assert.AreEqual("", view.ComponentRows[(int)ScanRangeCalculatorComponent.Source].SubItems[1].Text);
                StringAssert.Contains("800 - 7600", view.UsableRangeText);
            }
        }
    }
}
