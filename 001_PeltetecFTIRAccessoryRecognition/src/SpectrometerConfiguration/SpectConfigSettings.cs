using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Peltetec.FTIR.SpectrometerConfiguration
{
	/// <summary>
	/// An IR source position: position is the value a method stores ("SRC1"), type the
	/// catalogue subtype of what stands there ("Mid-IR").
	/// </summary>
	public class IrSource
	{
		public string name = "";
		public string displayPosition = "";
		public string position = "";
		public string type = "";
	}

	/// <summary>
	/// A detector position: position is the value a method stores ("INT1").
	/// </summary>
	public class Detector
	{
		public string name = "";
		public string displayPosition = "";
		public string position = "";
		public string type = "";
	}

	/// <summary>
	/// The spectrometer's current configuration, as accessory recognition (ComponentDetector) keeps
	/// it under HKLM\Software\Elviro\Spectrometer\Current Configuration: DETECTORS and SOURCES hold
	/// {name, subtype} per position, BEAMSPLITTER the beam splitter's name and ATTENUATOR 1 when the
	/// beam attenuator is fitted. The Get...Choices methods clear the lists they are handed and fill
	/// them with parallel display texts and the values a method stores.
	/// </summary>
	public static class SpectConfigSettings
	{
		private const string CurrentConfiguration = @"Software\Elviro\Spectrometer\Current Configuration";
		private const string NotInstalled = "Not Installed";
		private static readonly string[] DetectorPositions = { "INT1", "INT2", "SAM", "EXT1", "EXT2" };
		private static readonly string[] DetectorDisplayPositions = { "Internal 1", "Internal 2", "Sample Compartment", "External 1", "External 2" };

		/// <summary>
		/// Sources 1 and 2, and source 3 on a Vortex; an empty position is named "Not Installed".
		/// </summary>
		public static List<IrSource> GetIRSourceChoices(bool isVortex)
		{
			var sources = new List<IrSource>();
			for (int i = 1; i <= (isVortex ? 3 : 2); i++)
			{
				string[] component = ReadComponent("SOURCES", "SRC" + i);
				sources.Add(new IrSource { name = NameOrNotInstalled(component[0]), displayPosition = "Source " + i, position = "SRC" + i, type = component[1] });
			}
			return sources;
		}

		public static List<Detector> GetDetectorChoices()
		{
			var detectors = new List<Detector>();
			for (int i = 0; i < DetectorPositions.Length; i++)
			{
				string[] component = ReadComponent("DETECTORS", DetectorPositions[i]);
				detectors.Add(new Detector { name = NameOrNotInstalled(component[0]), displayPosition = DetectorDisplayPositions[i], position = DetectorPositions[i], type = component[1] });
			}
			return detectors;
		}

		/// <summary>
		/// The beam goes out to external port 1 or 2, or stays internal; internal comes last, as
		/// the choice for a value the list does not hold.
		/// </summary>
		public static void GetBeamPathChoices(List<string> displayList, List<string> settingsList)
		{
			Fill(displayList, settingsList, "External 1", "EXT1", "External 2", "EXT2", "Internal", "INT");
		}

		/// <summary>
		/// Aperture codes 0 (largest) to 7, as the resolution match picks them; both benches have them.
		/// </summary>
		public static void GetApertureChoices(List<string> displayList, List<string> settingsList, bool isVortex)
		{
			Fill(displayList, settingsList, "0", "0", "1", "1", "2", "2", "3", "3", "4", "4", "5", "5", "6", "6", "7", "7");
		}

		/// <summary>
		/// The Raman emission aperture sits behind the Vortex's emission flipper; other benches have none.
		/// </summary>
		public static void GetRamanEmissionApertureChoices(List<string> displayList, List<string> settingsList, bool isVortex)
		{
			if (isVortex)
			{
				GetApertureChoices(displayList, settingsList, true);
			}
			else
			{
				Fill(displayList, settingsList);
			}
		}

		/// <summary>
		/// "Not Installed" (NONE) leaves the attenuator out; positions 1 to 3 need it fitted.
		/// </summary>
		public static void GetAttenuatorChoices(List<string> displayList, List<string> settingsList)
		{
			Fill(displayList, settingsList, NotInstalled, "NONE", "1", "1", "2", "2", "3", "3");
		}

		/// <summary>
		/// The installed beam splitter, by name.
		/// </summary>
		public static void GetBeamSplitterChoices(List<string> displayList, List<string> settingsList)
		{
			string beamSplitter = (string)ReadValue("BEAMSPLITTER", "");
			Fill(displayList, settingsList, NameOrNotInstalled(beamSplitter), beamSplitter);
		}

		public static bool IsBeamAttenuatorInstalled()
		{
			return (int)ReadValue("ATTENUATOR", 0) == 1;
		}

		public static void SetBeamSplitterInstalled(string beamSplitter)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CurrentConfiguration))
			{
				key.SetValue("BEAMSPLITTER", beamSplitter ?? "", RegistryValueKind.String);
			}
		}

		public static void SetBeamAttenuatorInstallStatus(bool installed)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CurrentConfiguration))
			{
				key.SetValue("ATTENUATOR", installed ? 1 : 0, RegistryValueKind.DWord);
			}
		}

		/// <summary>
		/// Throws InvalidOperationException naming every component the scan asks for that is not
		/// installed. The sample accessory must be the installed one; an attenuator position needs
		/// the attenuator fitted; a beam splitter must be the installed one; a source or detector
		/// position must hold a component. An empty value, "NONE", "OFF" and "GND" ask for nothing.
		/// </summary>
		public static void VerifyAllInstalledComponentsMatchScan(string installedSampleCompartmentAccessory, string sampleCompartmentAccessory, string beamAttenuator, string beamSplitter, string source, string detector)
		{
			var missing = new List<string>();
			if (sampleCompartmentAccessory != installedSampleCompartmentAccessory)
			{
				missing.Add("sample compartment accessory '" + sampleCompartmentAccessory + "'");
			}
			if (AsksFor(beamAttenuator, "NONE") && !IsBeamAttenuatorInstalled())
			{
				missing.Add("beam attenuator '" + beamAttenuator + "'");
			}
			if (AsksFor(beamSplitter, "") && beamSplitter != (string)ReadValue("BEAMSPLITTER", ""))
			{
				missing.Add("beam splitter '" + beamSplitter + "'");
			}
			if (AsksFor(source, "OFF") && ReadComponent("SOURCES", source)[0] == "")
			{
				missing.Add("source '" + source + "'");
			}
			if (AsksFor(detector, "GND") && ReadComponent("DETECTORS", detector)[0] == "")
			{
				missing.Add("detector '" + detector + "'");
			}
			if (missing.Count > 0)
			{
				throw new InvalidOperationException("The installed components do not match the scan: " + String.Join(", ", missing.ToArray()));
			}
		}

		private static bool AsksFor(string value, string nothing)
		{
			return !String.IsNullOrEmpty(value) && value != nothing;
		}

		private static string NameOrNotInstalled(string name)
		{
			return name == "" ? NotInstalled : name;
		}

		private static void Fill(List<string> displayList, List<string> settingsList, params string[] displayAndSetting)
		{
			displayList.Clear();
			settingsList.Clear();
			for (int i = 0; i < displayAndSetting.Length; i += 2)
			{
				displayList.Add(displayAndSetting[i]);
				settingsList.Add(displayAndSetting[i + 1]);
			}
		}

		/// <summary>
		/// {name, subtype} at a detector or source position; {"", ""} when nothing is recorded there.
		/// </summary>
		private static string[] ReadComponent(string group, string position)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CurrentConfiguration + @"\" + group))
			{
				var component = key == null ? null : key.GetValue(position) as string[];
				return component != null && component.Length == 2 ? component : new[] { "", "" };
			}
		}

		private static object ReadValue(string name, object missing)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CurrentConfiguration))
			{
				return key == null ? missing : key.GetValue(name, missing);
			}
		}
	}
}
