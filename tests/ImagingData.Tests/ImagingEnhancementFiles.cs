using System.Collections.Generic;
using System.IO;
using NUnit.Framework;
using Peltetec.FTIR.ApplicationDirectories;

namespace ImagingData.Tests
{
    /// <summary>
    /// Tests of the two calibration XML files in the ImagingEnhancement data folder: each test starts
    /// from the files 018 ships, and the files found there before are put back afterwards.
    /// </summary>
    public abstract class ImagingEnhancementFiles
    {
        private static readonly string[] Names = { "VisIrCalibration.xml", "VisIrCalibrationOptics.xml" };
        private readonly Dictionary<string, string> _saved = new Dictionary<string, string>();

        protected static string InFolder(string name)
        {
            return DataDirectories.ImagingEnhancementFolder + "\\" + name;
        }

        [SetUp]
        public void SetUp()
        {
            Directory.CreateDirectory(DataDirectories.ImagingEnhancementFolder);
            foreach (string name in Names)
            {
                if (File.Exists(InFolder(name)) && !_saved.ContainsKey(name))
                    _saved[name] = File.ReadAllText(InFolder(name));
                File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "data", name), InFolder(name), true);
            }
        }

        [TearDown]
        public void TearDown()
        {
            foreach (string name in Names)
            {
                if (_saved.ContainsKey(name))
                    File.WriteAllText(InFolder(name), _saved[name]);
                else
                    File.Delete(InFolder(name));
            }
        }
    }
}
