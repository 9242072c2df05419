/*
 * Reads the installed hardware and records it for other code. Each detector and IR source slot is
 * written to the local machine registry as a name and subtype pair. The beam splitter name and
 * attenuator presence are passed to SpectConfigSettings. FillRegistryWithInstalledComponents
 * drives the whole sequence, and the two writer helpers log and rethrow, so the first failure
 * skips the remaining steps and is logged only at debug level. A test fixture runs the sequence
 * against the real instrument.
 */
using System;
using Microsoft.Win32;
using NUnit.Framework;
using Interop.VORTEXHARDWARELib;
using NLog;

namespace Peltetec.FTIR.AccessoryRecognition
{
	public class ComponentDetector
	{
		CurrentlyInstalledHardware currentHardware;

		private static readonly Logger logger = LogManager.GetLogger("AccessoryRecognition");

		public void FillRegistryWithInstalledComponents()
		{
			try
			{
				// The first call takes the shared singleton, which reads the instrument while
				// being built. Later calls refresh it, subject to its 2 s throttle.
				if (currentHardware == null)
				{
					currentHardware = CurrentlyInstalledHardware.GetCurrentlyInstalledHardware();

				}
				else
				{
					currentHardware.GetHardwareFromInstrument();
				}
				WriteDetectorToRegistry("EXT1", WireLocation.HIS_WIRE_EXT_DET1);
				WriteDetectorToRegistry("EXT2", WireLocation.HIS_WIRE_EXT_DET2);
				WriteDetectorToRegistry("INT1", WireLocation.HIS_WIRE_INT_DET1);
				WriteDetectorToRegistry("INT2", WireLocation.HIS_WIRE_INT_DET2);
				WriteDetectorToRegistry("SAM", WireLocation.HIS_WIRE_SAMP_COMP);
				WriteIRSourceToRegistry("SRC1", WireLocation.HIS_WIRE_SRC_REAR);
				WriteIRSourceToRegistry("SRC2", WireLocation.HIS_WIRE_SRC_FRT);
                logger.Trace("Accessory recognition says Beam Splitter is " + currentHardware.BeamSplitter);
			    Peltetec.FTIR.SpectrometerConfiguration.SpectConfigSettings.SetBeamSplitterInstalled(currentHardware.BeamSplitter);
                bool attenuatorInstalled = currentHardware.Attenuator != "";
                logger.Trace("Accessory recognition says Beam Attenuator " + (attenuatorInstalled ? "" : "not ") + "installed");
			    Peltetec.FTIR.SpectrometerConfiguration.SpectConfigSettings.SetBeamAttenuatorInstallStatus(attenuatorInstalled);
				// The third source slot is written only when the user wrapper reports the flag,
				// and only after every earlier step succeeded.
				VerifyUserWrapper.VerifyUser verifyUser = new VerifyUserWrapper.VerifyUser();
				if (verifyUser.IsVortex)
				{
					WriteIRSourceToRegistry("SRC3", WireLocation.VORTEX_WIRE_SRC3);
				}
			}
			catch (Exception ex)
			{
				logger.DebugException("components not detected", ex);
			}
		}

		/// <summary>
		/// Writes the position as a multi-string value holding the slot's name, then its subtype.
		/// An empty slot writes "" and "Unidentified" with no log line. A slot of another known
		/// type is still written but logged as an error.
		/// </summary>
		private void WriteIRSourceToRegistry(string position, WireLocation location)
		{
			String name = "";
			try
			{
				name = currentHardware.GetNameForHardwareComponentIn(location);
				string subtype = currentHardware.GetSubtypeIn(location);
				AccessoryType type = currentHardware.GetTypeIn(location);

				String registryKey = @"Software\Elviro\Spectrometer\Current Configuration\SOURCES";
				RegistryKey k = Registry.LocalMachine.CreateSubKey(registryKey);
				// A slot holding another type is logged but still written; an Unidentified type is
				// written without logging.
				if (type == AccessoryType.Source)
				{
					logger.Trace("Source " + name + " found in " + position);
				}
				else if (type != AccessoryType.Unidentified)
				{ 
					logger.Error(type + " found in " + location + ". Name = " + name);
				}

			    k.SetValue(position, new[] {name, subtype}, RegistryValueKind.MultiString);
			}
			catch (Exception ex)
			{
				logger.DebugException("Failed to write source " + name + " in " + position + " to registry", ex);
				throw;
			}
		}

		/// <summary>
		/// Works like WriteIRSourceToRegistry but under the DETECTORS key and expects Detector. For
		/// example, an accessory in the sample compartment slot is written under SAM, with an error
		/// logged naming its type.
		/// </summary>
		private void WriteDetectorToRegistry(string position, WireLocation location)
		{
			String name = "";
			try
			{
				name = currentHardware.GetNameForHardwareComponentIn(location);
				string subtype = currentHardware.GetSubtypeIn(location);
				AccessoryType type = currentHardware.GetTypeIn(location);
				String registryKey = @"Software\Elviro\Spectrometer\Current Configuration\DETECTORS";
				RegistryKey k = Registry.LocalMachine.CreateSubKey(registryKey);

				if (type == AccessoryType.Detector)
				{
					logger.Trace("Detector " + name + " found in " + position);
				}
				else if (type != AccessoryType.Unidentified)
				{ 
					logger.Error(type + " found in " + location + ". Name = " + name);
				}

			    k.SetValue(position, new[] {name, subtype}, RegistryValueKind.MultiString);
			}
			catch (Exception ex)
			{
				logger.DebugException("Failed to write detector " + name + " in " + position + " to registry", ex);
				throw;
			}
		}
	}

	[TestFixture]
	public class TestDetectorDetector
	{
		[Test]
		public void JustCheckItDoesNotExplode()
		{
				// FillRegistryWithInstalledComponents catches its own exceptions, so this mainly
				// checks that building the detector and running the sequence does not throw.
				ComponentDetector detector = new ComponentDetector();
				detector.FillRegistryWithInstalledComponents();
		}
	}
}
