using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Interop.VORTEXHARDWARELib;
using Microsoft.Win32;
using NUnit.Framework;
using Peltetec.FTIR.AccessoryRecognition;
using Peltetec.FTIR.SpectrometerConfiguration;

namespace AccessoryRecognition.Tests
{
    /// <summary>
    /// The instrument comes from the electronics' stand-in (a settings file), the catalogue is the
    /// default AccessoryList.xml, and the configuration goes to HKLM, as in the programs.
    /// </summary>
    [TestFixture]
    public class AccessoryRecognitionJobsTests
    {
        /// <summary>
        /// Registry tree under HKLM that FillRegistryWithInstalledComponents fills; the tests read
        /// back its DETECTORS and SOURCES subkeys, and the tear-down deletes the whole tree.
        /// </summary>
        private const string Configuration = @"Software\Elviro\Spectrometer\Current Configuration";
        /// <summary>
        /// One line per installed part: its kind, its wire and its catalogue ID. ID 7001 has no
        /// catalogue entry and no external detector wire is listed, which gives the unidentified
        /// and empty cases; 5001 appears only on the accessory line, so replacing it swaps just
        /// that part.
        /// </summary>
        private const string Hardware =
            "Item = SpectroHardware_MIRSource, HIS_WIRE_SRC_REAR, 1001\n" +
            "Item = SpectroHardware_NIRSource, HIS_WIRE_SRC_FRT, 1002\n" +
            "Item = SpectroHardware_Detector, HIS_WIRE_INT_DET1, 2001\n" +
            "Item = SpectroHardware_BeamSplitter, HIS_WIRE_FLIPPERLEFT, 3001\n" +
            "Item = SpectroHardware_Accessory, HIS_WIRE_SAMP_COMP, 5001\n" +
            "Item = SpectroHardware_Aperture, HIS_WIRE_APT1, 7001\n";
        private string settingsFile;
        private string catalogue;
        /// <summary>
        /// Bytes of the catalogue that existed before the set-up, or null when there was none, in
        /// which case the tear-down deletes the file instead of restoring it.
        /// </summary>
        private byte[] savedCatalogue;

        [OneTimeSetUp]
        public void WriteInstrumentAndCatalogue()
        {
            settingsFile = Path.GetTempFileName();
            File.WriteAllText(settingsFile, Hardware);
            Environment.SetEnvironmentVariable(HardwareConfigClass.SettingsVariable, settingsFile);

            // Empties whatever the new list starts with, so the catalogue holds exactly the six
            // parts that KeepsTheAccessoryCatalogue counts.
            var list = new AccessoryList();
            while (list.Count > 0) list.RemoveAt(0);
            list.Add(Make(1001, AccessoryType.Source, "Mid-IR Source", "Mid-IR"));
            list.Add(Make(1002, AccessoryType.Source, "Near-IR Source", "Near-IR"));
            list.Add(Make(2001, AccessoryType.Detector, "DTGS Detector", "DTGS"));
            list.Add(Make(3001, AccessoryType.BeamSplitter, "KBr Beam Splitter", ""));
            list.Add(Make(5001, AccessoryType.SampleCompartmentAccessory, "Diamond ATR", ""));
            // In the catalogue but not installed; the notification and mismatch tests switch to
            // it.
            list.Add(Make(5002, AccessoryType.SampleCompartmentAccessory, "Germanium ATR", ""));
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Agilent", "Resolutions");
            Directory.CreateDirectory(folder);
            catalogue = Path.Combine(folder, "AccessoryList.xml");
            // Read before Save overwrites the file, so the tear-down can put the original back.
            savedCatalogue = File.Exists(catalogue) ? File.ReadAllBytes(catalogue) : null;
            list.Save();
        }

        [OneTimeTearDown]
        public void RestoreMachine()
        {
            Environment.SetEnvironmentVariable(HardwareConfigClass.SettingsVariable, null);
            File.Delete(settingsFile);
            if (savedCatalogue == null) File.Delete(catalogue);
            else File.WriteAllBytes(catalogue, savedCatalogue);
            // Passing false keeps DeleteSubKeyTree from throwing when no test wrote the key.
            Registry.LocalMachine.DeleteSubKeyTree(Configuration, false);
        }

        private static Accessory Make(uint id, AccessoryType type, string name, string subtype)
        {
            return new Accessory { UniqueId = id, ComponentType = type, EnglishName = name, ComponentSubtype = subtype };
        }

        [Test]
        public void NamesTheInstalledHardware()
        {
            CurrentlyInstalledHardware hardware = CurrentlyInstalledHardware.GetCurrentlyInstalledHardware();
            Assert.AreEqual("Mid-IR Source", hardware.SourceRear);
            Assert.AreEqual("Near-IR Source", hardware.SourceFront);
            Assert.AreEqual("DTGS Detector", hardware.DetectorInternal1);
            Assert.AreEqual("", hardware.DetectorExternal1);
            Assert.AreEqual("KBr Beam Splitter", hardware.BeamSplitter);
            Assert.AreEqual("Diamond ATR", hardware.SampleCompartmentAccessory);
            Assert.AreEqual(5001u, hardware.SampleCompartmentAccessoryID);
            Assert.AreEqual("", hardware.DualAdc);
            // An ID the catalogue lacks is named from the resources, with the ID filled into IdEquals.
            Assert.AreEqual("Unidentified Aperture (7001)", hardware.Aperture1);
        }

        [Test]
        public void WritesInstalledComponentsToRegistry()
        {
            new ComponentDetector().FillRegistryWithInstalledComponents();
            using (RegistryKey detectors = Registry.LocalMachine.OpenSubKey(Configuration + @"\DETECTORS"))
            using (RegistryKey sources = Registry.LocalMachine.OpenSubKey(Configuration + @"\SOURCES"))
            {
                // Each value is a two-string array of name and subtype; the external detector
                // wire, absent from the settings, gets an empty name and the subtype Unidentified.
                CollectionAssert.AreEqual(new[] { "DTGS Detector", "DTGS" }, (string[])detectors.GetValue("INT1"));
                CollectionAssert.AreEqual(new[] { "", "Unidentified" }, (string[])detectors.GetValue("EXT1"));
                CollectionAssert.AreEqual(new[] { "Mid-IR Source", "Mid-IR" }, (string[])sources.GetValue("SRC1"));
                CollectionAssert.AreEqual(new[] { "Near-IR Source", "Near-IR" }, (string[])sources.GetValue("SRC2"));
            }
            // The stale entry checks that the choice lists are cleared before being filled, not
            // appended to.
            var names = new List<string> { "stale" };
            var settings = new List<string>();
            SpectConfigSettings.GetBeamSplitterChoices(names, settings);
            CollectionAssert.AreEqual(new[] { "KBr Beam Splitter" }, names);
            // OffersTheConfigurationChoices sets the flag back to false, so this holds whichever
            // test runs first.
            Assert.IsFalse(SpectConfigSettings.IsBeamAttenuatorInstalled());
        }

        [Test]
        public void ChecksInstalledComponentsAgainstScan()
        {
            new ComponentDetector().FillRegistryWithInstalledComponents();
            CurrentlyInstalledHardware hardware = CurrentlyInstalledHardware.GetCurrentlyInstalledHardware();
            // A scan that matches the installed parts passes; the second call shows that an empty
            // beam splitter, source OFF and detector GND are also accepted with the same
            // accessory.
            hardware.VerifyAllInstalledComponentsMatchScan("Diamond ATR", "NONE", "KBr Beam Splitter", "SRC1", "INT1");
            hardware.VerifyAllInstalledComponentsMatchScan("Diamond ATR", "", "", "OFF", "GND");

            // Each call changes one value of the passing scan, and each mismatch throws: another
            // accessory, a second value of 2, a beam splitter that is not installed, and a source
            // or detector position with nothing on it.
            Assert.Throws<InvalidOperationException>(() => hardware.VerifyAllInstalledComponentsMatchScan("Germanium ATR", "NONE", "KBr Beam Splitter", "SRC1", "INT1"));
            Assert.Throws<InvalidOperationException>(() => hardware.VerifyAllInstalledComponentsMatchScan("Diamond ATR", "2", "KBr Beam Splitter", "SRC1", "INT1"));
            Assert.Throws<InvalidOperationException>(() => hardware.VerifyAllInstalledComponentsMatchScan("Diamond ATR", "NONE", "CaF2 Beam Splitter", "SRC1", "INT1"));
            Assert.Throws<InvalidOperationException>(() => hardware.VerifyAllInstalledComponentsMatchScan("Diamond ATR", "NONE", "KBr Beam Splitter", "SRC3", "INT1"));
            Assert.Throws<InvalidOperationException>(() => hardware.VerifyAllInstalledComponentsMatchScan("Diamond ATR", "NONE", "KBr Beam Splitter", "SRC1", "INT2"));
        }

        [Test]
        public void OffersTheConfigurationChoices()
        {
            new ComponentDetector().FillRegistryWithInstalledComponents();
            // With false only the two installed sources are listed, the first at SRC1; with true,
            // positions with nothing installed are added, and the third entry reads Not Installed.
            List<IrSource> sources = SpectConfigSettings.GetIRSourceChoices(false);
            Assert.AreEqual(2, sources.Count);
            Assert.AreEqual("Mid-IR Source", sources[0].name);
            Assert.AreEqual("SRC1", sources[0].position);
            Assert.AreEqual("Mid-IR", sources[0].type);
            Assert.AreEqual("Not Installed", SpectConfigSettings.GetIRSourceChoices(true)[2].name);
            // INT2 has no wire in the settings, so its choice is named Not Installed.
            Detector internal2 = SpectConfigSettings.GetDetectorChoices().Find(d => d.position == "INT2");
            Assert.AreEqual("Not Installed", internal2.name);

            var display = new List<string> { "stale" };
            var settings = new List<string> { "stale" };
            // With false the setting list comes back empty, its stale entry gone; with true the
            // display and setting lists pair up one to one, ending at setting 7.
            SpectConfigSettings.GetRamanEmissionApertureChoices(display, settings, false);
            Assert.AreEqual(0, settings.Count);
            SpectConfigSettings.GetRamanEmissionApertureChoices(display, settings, true);
            Assert.AreEqual(display.Count, settings.Count);
            Assert.AreEqual("7", settings[settings.Count - 1]);
            SpectConfigSettings.GetBeamPathChoices(display, settings);
            Assert.AreEqual("INT", settings[settings.Count - 1]);

            // Set back to false afterwards, because the registry outlives each test and
            // WritesInstalledComponentsToRegistry expects no attenuator.
            SpectConfigSettings.SetBeamAttenuatorInstallStatus(true);
            Assert.IsTrue(SpectConfigSettings.IsBeamAttenuatorInstalled());
            SpectConfigSettings.SetBeamAttenuatorInstallStatus(false);
        }

        [Test]
        public void NotifiesWhenSampleAccessoryChanges()
        {
            var notifier = new AccessoryChangeNotifier(true);
            var changed = new AutoResetEvent(false);
            // The listener sets an AutoResetEvent, so each WaitOne consumes one notification.
            AccessoryChangeNotifier.ChangeOccurred listener = () => changed.Set();
            notifier.AddListner(listener);
            try
            {
                // The first notification comes without any file change and reports the accessory
                // already installed.
                Assert.IsTrue(changed.WaitOne(5000));
                Assert.AreEqual("Diamond ATR", notifier.SampleCompartmentAccessoryName);
                // Replacing 5001 with 5002 changes only the accessory line, to Germanium ATR; the
                // notifier gets up to six seconds to report it.
                File.WriteAllText(settingsFile, Hardware.Replace("5001", "5002"));
                Assert.IsTrue(changed.WaitOne(6000));
                Assert.AreEqual("Germanium ATR", notifier.SampleCompartmentAccessoryName);
                Assert.AreEqual(5002u, notifier.SampleCompartmentAccessoryID);
            }
            finally
            {
                notifier.RemoveListner(listener);
                File.WriteAllText(settingsFile, Hardware);
                // Puts the original instrument back and waits 2.1 seconds before the next test
                // reads the file.
                Thread.Sleep(2100);
            }
        }

        [Test]
        public void KeepsTheAccessoryCatalogue()
        {
            var list = new AccessoryList();
            // A fresh list loads the catalogue that the set-up saved.
            Assert.AreEqual("DTGS Detector", list.GetFromId(2001).EnglishName);
            Assert.AreEqual(1002u, list.GetFromName("Near-IR Source").UniqueId);
            // An unknown ID gives null rather than throwing.
            Assert.IsNull(list.GetFromId(9999));

            string file = Path.GetTempFileName();
            try
            {
                // After a name sort, save and reload, Diamond ATR must come before DTGS Detector,
                // so names are not compared ordinally, where uppercase T sorts before lowercase i.
                list.SortByName();
                list.Save(file);
                var copy = new AccessoryList();
                copy.Load(file);
                Assert.AreEqual(6, copy.Count);
                Assert.AreEqual("Diamond ATR", copy.ItemAt(0).EnglishName);
                Assert.AreEqual(AccessoryType.SampleCompartmentAccessory, copy.GetFromId(5001).ComponentType);
                copy.SortById();
                Assert.AreEqual(1001u, copy.ItemAt(0).UniqueId);
                // Of the four types in the catalogue, BeamSplitter is expected to sort first.
                copy.SortByType();
                Assert.AreEqual(AccessoryType.BeamSplitter, copy.ItemAt(0).ComponentType);

                // A failed load throws and leaves the list as it was.
                Assert.Throws<FileNotFoundException>(() => copy.Load(file + ".missing"));
                Assert.AreEqual(6, copy.Count);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
