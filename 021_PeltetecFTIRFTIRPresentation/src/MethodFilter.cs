using System;
using System.Collections.Generic;
using System.IO;
using Peltetec.FTIR.AccessoryRecognition;

namespace Peltetec.FTIR.FTIRPresentation
{
    /// <summary>
    /// Decides whether a saved method (.clm: lines of "name TAB value", the name possibly
    /// qualified, as in "Scan.Detector") suits the installed hardware: the method's sample
    /// compartment accessory and beam splitter must be the installed ones, and its detector one of
    /// the installed detectors, named or, as the Configure page saves it, by a position that holds
    /// one ("INT2"). A setting the method leaves empty, or the hardware does not report,
    /// does not count against it; nor does an unreadable file.
    /// </summary>
    public class MethodFilter
    {
        private readonly ICurrentlyInstalledHardware _hardware;

        public MethodFilter(ICurrentlyInstalledHardware hardware)
        {
            _hardware = hardware;
        }

        public bool HardwareMatchesMethod(string method)
        {
            Dictionary<string, string> settings;
            try
            {
                settings = ReadSettings(method);
            }
            catch (Exception)
            {
                return true;
            }
            string detector;
            if (settings.TryGetValue("Detector", out detector))
            {
                string installed = DetectorAt(detector.Trim());
                if (!IsNone(installed))
                    settings["Detector"] = installed;
            }
            return Matches(settings, "SampleCompartmentAccessory", _hardware.SampleCompartmentAccessory)
                   && Matches(settings, "BeamSplitter", _hardware.BeamSplitter)
                   && Matches(settings, "Detector", _hardware.DetectorInternal1, _hardware.DetectorInternal2,
                              _hardware.DetectorExternal1, _hardware.DetectorExternal2, _hardware.SampleCompartmentDetector);
        }

        /// <summary>
        /// The installed detector at a position of SpectConfigSettings' list; null for a name.
        /// </summary>
        private string DetectorAt(string position)
        {
            switch (position.ToUpperInvariant())
            {
                case "INT1": return _hardware.DetectorInternal1;
                case "INT2": return _hardware.DetectorInternal2;
                case "SAM": return _hardware.SampleCompartmentDetector;
                case "EXT1": return _hardware.DetectorExternal1;
                case "EXT2": return _hardware.DetectorExternal2;
                default: return null;
            }
        }

        private static bool Matches(Dictionary<string, string> settings, string name, params string[] installed)
        {
            string wanted;
            if (!settings.TryGetValue(name, out wanted) || IsNone(wanted))
                return true;
            bool anyInstalled = false;
            foreach (string item in installed)
            {
                if (IsNone(item))
                    continue;
                anyInstalled = true;
                if (string.Equals(item.Trim(), wanted.Trim(), StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return !anyInstalled;
        }

        private static bool IsNone(string value)
        {
            return string.IsNullOrEmpty(value) || value.Trim().Length == 0
                   || value.Trim().Equals("None", StringComparison.OrdinalIgnoreCase);
        }

        private static Dictionary<string, string> ReadSettings(string method)
        {
            var settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(method))
            {
                string[] parts = line.Split(new[] { '\t' }, 2);
                if (parts.Length == 2)
                    settings[parts[0].Substring(parts[0].LastIndexOf('.') + 1)] = parts[1];
            }
            return settings;
        }
    }
}
