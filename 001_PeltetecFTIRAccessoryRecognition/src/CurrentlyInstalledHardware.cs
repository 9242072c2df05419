/*
 * Keeps a process-wide list of hardware items read from the instrument's hardware configuration
 * COM object. It turns a wire location or hardware type into a display name, subtype or accessory
 * type by looking the item's unique ID up in the accessory list. GetHardwareFromInstrument fills a
 * spare buffer and swaps it with the live list under the writer lock, while each scan of the live
 * list holds the reader lock. All state is static, so the singleton, the list-taking constructor
 * and any other instance read and replace the same list. Slots with no item give "" for names and
 * "Unidentified" for subtype and type.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Peltetec.FTIR.AccessoryRecognition.Properties;
using Interop.VORTEXHARDWARELib;
using Peltetec.FTIR.SpectrometerConfiguration;
using NLog;

namespace Peltetec.FTIR.AccessoryRecognition
{
	/// <summary>
	/// Reads HardwareConfig and generates text strings describing the current hardware
	/// </summary>
	[ComVisible(true), Guid("BBE67C7B-8809-4781-9710-ACECA9C16FD2"),
	ClassInterface(ClassInterfaceType.None),
	ComDefaultInterface(typeof(ICurrentlyInstalledHardware))]
	public class CurrentlyInstalledHardware : ICurrentlyInstalledHardware
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();
		private static readonly Logger accessoryRecognitionLogger = LogManager.GetLogger("AccessoryRecognition");

		private static readonly ReaderWriterLock rwl = new ReaderWriterLock();

		/// <summary>
		/// Number of valid entries at the front of hardwareList. Scans stop here, so stale entries
		/// further along in the 100-slot arrays are ignored.
		/// </summary>
		static int numOfItems;
		/// <summary>
		/// Two 100-element arrays form a double buffer. The instrument read fills
		/// hardwareListBuffer without holding the lock, then the two references are swapped so
		/// readers see only a complete list.
		/// </summary>
		static HardwareItem[] hardwareListBuffer = new HardwareItem[100];
		static HardwareItem[] hardwareList = new HardwareItem[100];
		static AccessoryList accessoryList;
		private static CurrentlyInstalledHardware singletonInstance;
		/// <summary>
		/// Set only after the read reaches the swap. A read that throws leaves it unchanged, so the
		/// next call retries at once instead of waiting out the 2 s throttle.
		/// </summary>
		private static DateTime timeLastCalled = DateTime.MinValue;
		/// <summary>
		/// A named mutex, so the exclusion covers every process that opens the same name, not only
		/// this one.
		/// </summary>
		private static readonly Mutex mutex = new Mutex(false, "Peltetec FTIR GetHardwareFromInstrument");

		/// <summary>
		/// The first call builds the instance, whose constructor already reads the instrument. Each
		/// later call refreshes the shared list, subject to the 2 s throttle, before returning the
		/// same instance.
		/// </summary>
		public static CurrentlyInstalledHardware GetCurrentlyInstalledHardware()
		{
			if (singletonInstance == null)
			{
				singletonInstance = new CurrentlyInstalledHardware();
			}
			else
			{
				singletonInstance.GetHardwareFromInstrument();
			}
			return singletonInstance;
		}

		/// <summary>
		/// Loads the accessory list only when it is missing or empty, then reads the instrument.
		/// Any failure is logged, and the object keeps whatever static state already existed.
		/// </summary>
		public CurrentlyInstalledHardware()
		{
			try
			{
				if (accessoryList == null)
				{
					accessoryList = new AccessoryList();
				}
				if (accessoryList.Count == 0)
				{
					accessoryList.Load();
				}
				GetHardwareFromInstrument();
			}
			catch (Exception ex)
			{
				logger.ErrorException("constructor failed", ex);
			}
		}

		/// <summary>
		/// Replaces the shared accessory list and hardware list and takes every array element as
		/// valid. The fields are static, so this affects all instances, including the singleton.
		/// </summary>
		public CurrentlyInstalledHardware(AccessoryList aList, HardwareItem[] hList)
		{
			accessoryList = aList;
			hardwareList = hList;
			numOfItems = hList.Length;
		}

		public void GetHardwareFromInstrument()
		{
			// Throttle: a call within 2 s of the last completed read returns at once, and callers
			// keep the cached list. For example, after a read at t=0 s, a call at t=1.5 s does
			// nothing and one at t=2.5 s reads again.
			TimeSpan sinceLastCall = DateTime.Now - timeLastCalled;
			if (sinceLastCall < TimeSpan.FromSeconds(2))
			{
				return;
			}

			// Zero timeout: if another thread or process holds the mutex, the call returns at once
			// instead of waiting. The outer finally releases the mutex only on the path that
			// acquired it.
			if (!mutex.WaitOne(TimeSpan.FromSeconds(0), false))
			{
				return;
			}

			try
			{
				IHardwareConfig hardwareConfig = new HardwareConfigClass();

				GetNumberOfHardwareItems(hardwareConfig);

				int bufferSize;
				var startTime = DateTime.Now;
				try
				{
					// Passes the array capacity in and receives the number of items actually
					// filled. That number bounds the logging loop and becomes numOfItems.
					bufferSize = 100;
					hardwareConfig.GetHardwareItems(hardwareListBuffer, ref bufferSize);
				}
				finally
				{
					// Runs even when GetHardwareItems throws, so each call's duration is traced
					// and any call over 10 s is logged as an error.
					var endTime = DateTime.Now;
					accessoryRecognitionLogger.Trace(String.Concat("GetHardwareItems time = ", (endTime - startTime)));
					if (endTime - startTime > TimeSpan.FromSeconds(10))
					{
						accessoryRecognitionLogger.Error("GetHardwareItems took too long");
					}
				}

				for (int i = 0; i < bufferSize; i++)
				{
					HardwareItem item = hardwareListBuffer[i];
					accessoryRecognitionLogger.Trace("Item " + i + " --------------------");
					accessoryRecognitionLogger.Trace("Type = " + item.Type);
					accessoryRecognitionLogger.Trace("HardwareLocation = " + item.HardwareLocation);
					accessoryRecognitionLogger.Trace("ID = " + item.UniqueId);
					accessoryRecognitionLogger.Trace("--------------------");
				}

				try
				{
					// -1 waits indefinitely for the writer lock. Swapping references instead of
					// copying keeps readers blocked for only a few assignments.
					rwl.AcquireWriterLock(-1);
					HardwareItem[] temp = hardwareList;
					hardwareList = hardwareListBuffer;
					hardwareListBuffer = temp;
					numOfItems = bufferSize;
				}
				catch (Exception ex)
				{
					// On failure both arrays are replaced and the count is zeroed, so readers see
					// an empty hardware list until the next successful read.
					numOfItems = 0;
					hardwareList = new HardwareItem[100];
					hardwareListBuffer = new HardwareItem[100];
					logger.ErrorException("Failed while swapping buffers. This is bad. This should never happen. Everything is reset. ", ex);
					accessoryRecognitionLogger.ErrorException("Failed while swapping buffers. This is bad. This should never happen. Everything is reset. ", ex);
				}
				finally
				{
					rwl.ReleaseWriterLock();
				}
				timeLastCalled = DateTime.Now;
			}
			catch (Exception ex)
			{
				accessoryRecognitionLogger.ErrorException("GetCurentHardwareList failed", ex);
			}
			finally
			{
				mutex.ReleaseMutex();
			}
		}

	    /// <summary>
	    /// Times the configuration object's item-count query, tracing its duration and logging an
	    /// error above 10 s, even when the query throws.
	    /// </summary>
	    private static void GetNumberOfHardwareItems(IHardwareConfig hardwareConfig)
	    {
	        DateTime startTime = DateTime.Now;
	        int numItems = 0;
	        try
	        {
	            hardwareConfig = new HardwareConfigClass();
	            hardwareConfig.GetNumberOfHardwareItems(ref numItems);

	        }
	        finally
	        {
	            DateTime endTime = DateTime.Now;
	            accessoryRecognitionLogger.Trace(String.Concat("GetNumberOfHardwareItems time = ", (endTime - startTime)));
	            if (endTime - startTime > TimeSpan.FromSeconds(10))
	            {
	                accessoryRecognitionLogger.Error("GetNumberOfHardwareItems took too long");
	            }
	        }
	    }

		/// <summary>
		/// Passes this instance's sample compartment accessory name as the installed value,
		/// together with the caller's five values, to SpectConfigSettings.
		/// </summary>
		public void VerifyAllInstalledComponentsMatchScan(string sampleCompartmentAccessory, string beamAttenuator, string beamSplitter, string source, string detector)
		{
		    SpectConfigSettings.VerifyAllInstalledComponentsMatchScan(SampleCompartmentAccessory, sampleCompartmentAccessory, beamAttenuator, beamSplitter, source, detector);
		}

		public string Aperture1
		{
			get
			{
				return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_APT1);
			}
		}

		public string Aperture2
		{
			get
			{
				return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_APT2);
			}
		}

		public string Attenuator
		{
			get
			{
				return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_ATTEN);
			}
		}

		public string BeamSplitter
		{
			get
			{
				return GetNameForHardwareType(SpectrometerHardwareType.SpectroHardware_BeamSplitter);
			}
		}

		public string Bearing
		{
			get
			{
				return GetNameForHardwareType(SpectrometerHardwareType.SpectroHardware_Bearing);
			}
		}

		public string DetectorExternal1
		{
			get
			{
				return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_EXT_DET1);
			}
		}
    
		public string DetectorExternal2
		{
			get
			{ 
				return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_EXT_DET2);
			}
		}

		public string DetectorInternal1
		{
			get
			{ 
				return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_INT_DET1);
			}
		}

		public string DetectorInternal2
		{
			get
			{ 
				return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_INT_DET2);
			}
		}

		public string DualAdc
		{
			get { return GetNameForHardwareType(SpectrometerHardwareType.SpectroHardware_DualAdc);}

		}

        /// <summary>
        /// True whenever a dual ADC item resolves to a non-empty name, including a generated
        /// unidentified name. An item with ID 0 gives false.
        /// </summary>
        public bool DualAdcFitted
        {
            get { return DualAdc != ""; }
        }

		public string FlipperLeft
		{
			get
			{
				return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_FLIPPERLEFT);
			}
		}

		public string FlipperRight
		{
			get
			{
				return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_FLIPPERRIGHT);
			}
		}

		public string SampleCompartmentAccessory
		{
			get
			{
				Accessory component = GetAccessoryIn(WireLocation.HIS_WIRE_SAMP_COMP);

				if (component != null)
				{
					// Only sample compartment (ATR) or unidentified accessories count here; a detector in the same
					// slot yields "" and is reported through SampleCompartmentDetector instead.
					if (component.ComponentType == AccessoryType.SampleCompartmentAccessory ||
						component.ComponentType == AccessoryType.Unidentified)
					{
						return component.EnglishName;
					}
				}
				return "";
			}
		}

		/// <summary>
		/// Uses the same filter as SampleCompartmentAccessory. Returns 0 for an empty slot, an ID
		/// missing from the accessory list, or a detector. AccessoryChangeNotifier compares this
		/// value between polls.
		/// </summary>
		public uint SampleCompartmentAccessoryID
		{
			get
			{
				Accessory component = GetAccessoryIn(WireLocation.HIS_WIRE_SAMP_COMP);

				if (component != null)
				{
					if (component.ComponentType == AccessoryType.SampleCompartmentAccessory ||
						component.ComponentType == AccessoryType.Unidentified)
					{
						return component.UniqueId;
					}
				}
				return 0;
			}
		}

		/// <summary>
		/// Reads the slot's type first, so only a Detector-typed accessory returns its name. An
		/// accessory or an empty slot gives "".
		/// </summary>
		public string SampleCompartmentDetector
		{
			get
			{
				AccessoryType type = GetTypeIn(WireLocation.HIS_WIRE_SAMP_COMP);

				if (type == AccessoryType.Detector)
				{
					return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_SAMP_COMP);
				}
				return "";
			}
		}

		public string SourceFront
		{
			get
			{
				return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_SRC_FRT);
			}
		}

		public string SourceRear
		{
			get
			{ 
				return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_SRC_REAR);
			}
		}

		public string Source3
		{
			get
			{
				return GetNameForHardwareComponentIn(WireLocation.VORTEX_WIRE_SRC3);
			}
		}

        public bool InvertedIGram
		{
			get
			{
                // GetInstalledAccessoryOfType does not return null, so when no advanced accessory
                // is fitted this reads the property of a new, blank Accessory.
                Accessory component = GetInstalledAccessoryOfType(AccessoryType.Accessory_AdvancedAccessory);

                return component.InvertedIgram == "Yes";
            } 
		}

        #region Vortex

        /// <summary>
        /// Reads the same wire location as Aperture1. ApertureWheel2 likewise matches Aperture2.
        /// </summary>
        public string ApertureWheel1
        {
            get
            {
                return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_APT1);
            }
        }

        public string ApertureWheel2
        {
            get
            {
                return GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_APT2);
            }
        }

        public string DetectorFlipper
        {
            get
            {
                return GetNameForHardwareComponentIn(WireLocation.VORTEX_WIRE_DET_FLIPPER);
            }
        }


        public string SourceFlipper
        {
            get
            {
                return GetNameForHardwareComponentIn(WireLocation.VORTEX_WIRE_SRC_FLIPPER);
            }
        }

		public string RamanEmmissionFlipper
		{
			get
			{
				return GetNameForHardwareComponentIn(WireLocation.VORTEX_WIRE_EMISSION_FLIPPER);
			}
		}


		#endregion


		/// <summary>
		/// Returns the name of the first item at the location and ignores later items at the same
		/// location. The name lookup runs while the reader lock is still held.
		/// </summary>
		public string GetNameForHardwareComponentIn(WireLocation location)
		{
			rwl.AcquireReaderLock(-1);
			try
			{
				for (int i = 0; i < numOfItems; i++)
				{
					if (hardwareList[i].HardwareLocation == location)
					{
						return GetNameFromHardwareItem(hardwareList[i]);
					}
				}
				return "";
			}
			finally
			{
				rwl.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Returns "Unidentified" both for an empty slot and for an ID not found in the accessory
		/// list.
		/// </summary>
		public string GetSubtypeIn(WireLocation compartment)
		{
			Accessory component = GetAccessoryIn(compartment);
			if (component != null)
			{
				return component.ComponentSubtype;
			}
			return "Unidentified";
		}

		public AccessoryType GetTypeIn(WireLocation location)
		{
			Accessory component = GetAccessoryIn(location);
			if (component != null)
			{
				return component.ComponentType;
			}
			return AccessoryType.Unidentified;
		}

		/// <summary>
		/// Scans in list order and returns the first accessory of the requested type, skipping
		/// items whose ID is not in the accessory list. With no match it returns a new Accessory
		/// instead of null.
		/// </summary>
		public Accessory GetInstalledAccessoryOfType(AccessoryType type)
		{
			rwl.AcquireReaderLock(-1);
			try
			{
		        for (int i = 0; i < numOfItems; i++)
		        {
			        Accessory accessory = accessoryList.GetFromId(hardwareList[i].UniqueId);
		            if (accessory != null && accessory.ComponentType == type)
		            {
		                return accessory;
		            }
		        }
		        return new Accessory();
			}
			finally
			{
				rwl.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Static helper behind the slot properties. Null means either no item at the location or
		/// an ID the accessory list does not know.
		/// </summary>
		private static Accessory GetAccessoryIn(WireLocation location)
		{
			rwl.AcquireReaderLock(-1);
			try
			{
				for (int i = 0; i < numOfItems; i++)
				{
					if (hardwareList[i].HardwareLocation == location)
					{
						return accessoryList.GetFromId(hardwareList[i].UniqueId);
					}
				}
				return null;
			}
			finally
			{
				rwl.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Matches by hardware type instead of wire location. Any exception during the scan is
		/// caught and reported as "", the same as no match.
		/// </summary>
		private static string GetNameForHardwareType(SpectrometerHardwareType type)
		{
			rwl.AcquireReaderLock(-1);
			try
			{
				for (int i = 0; i < numOfItems; i++)
				{
					if (hardwareList[i].Type == type)
					{
						return GetNameFromHardwareItem(hardwareList[i]);
					}
				}
				return "";
			}
			catch (Exception)
			{
				return "";
			}
			finally
			{
				rwl.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// ID 0 marks an empty item and gives "". A non-zero ID missing from the accessory list
		/// gets a generated name, plus an error log naming the accessory list's file.
		/// </summary>
		private static string GetNameFromHardwareItem(HardwareItem hardwareItem)
		{
			string name = "";
			if (hardwareItem.UniqueId != 0)
			{
				Accessory component = accessoryList.GetFromId(hardwareItem.UniqueId);
				if (component == null)
				{
					name = CreateNameForUnidentifiedHardware(hardwareItem);
					accessoryRecognitionLogger.Error("Information about an accessory with id " + hardwareItem.UniqueId + ", found in " + hardwareItem.HardwareLocation + ", is not present in " + accessoryList.DefaultFileName);

				}
				else
				{
					name = component.EnglishName;
				}
			}
			return name;
		}

		/// <summary>
		/// Hardware types outside the switch leave the type text empty, so the name is built from
		/// the unidentified text and the ID alone.
		/// </summary>
		private static string CreateNameForUnidentifiedHardware(HardwareItem item)
		{
			string type = "";
			switch (item.Type)
			{
				case SpectrometerHardwareType.SpectroHardware_Aperture:
					type = resources.Aperture;
					break;
				case SpectrometerHardwareType.SpectroHardware_Attenuator:
					type = resources.Attenuator;
					break;
				case SpectrometerHardwareType.SpectroHardware_BeamSplitter:
					type = resources.BeamSplitter;
					break;
				case SpectrometerHardwareType.SpectroHardware_Bearing:
					type = resources.Bearing;
					break;
				case SpectrometerHardwareType.SpectroHardware_Detector:
					type = resources.Detector;
					break;
				case SpectrometerHardwareType.SpectroHardware_Flipper:
					type = resources.Flipper;
					break;
				case SpectrometerHardwareType.SpectroHardware_Accessory:
					type = resources.Accessory;
					break;
				case SpectrometerHardwareType.SpectroHardware_MIRSource:
					type = resources.MIRSource;
					break;
				case SpectrometerHardwareType.SpectroHardware_NIRSource:
					type = resources.NIRSource;
					break;
			}
			// For example, an unknown aperture with ID 5678 gets a name built from
			// resources.Unidentified, the aperture text and resources.IdEquals filled with 5678,
			// "Unidentified Aperture (5678)"; the tests expect it to contain "Unidentified Aperture".
			return resources.Unidentified + " " + type + " " + String.Format(resources.IdEquals, item.UniqueId);
		}
	}
}
