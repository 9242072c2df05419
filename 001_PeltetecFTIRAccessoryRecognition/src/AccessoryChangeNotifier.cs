/*
 * Polls the instrument hardware on a background thread and raises a parameterless event whenever
 * the sample compartment accessory ID changes. Adding the first listener through AddListner starts
 * the thread, and removing the last through RemoveListner stops it. Both methods do nothing when
 * the constructor flag is false. Only the poll updates the cached ID and name that callers read.
 * The hardware reader is the shared singleton from CurrentlyInstalledHardware.
 */
using NLog;
using System;
using System.Threading;

namespace Peltetec.FTIR.AccessoryRecognition
{
	public class AccessoryChangeNotifier : IAccessoryChangeNotifier
	{
		/// <summary>
		/// Poll interval in milliseconds. RemoveListner waits three times this, 3000 ms, for the
		/// thread to finish.
		/// </summary>
		private const int POLLRATE = 1000;
		public delegate void ChangeOccurred();

		private Thread mNotifierThread;
		private ChangeOccurred changeOccurred;
		public bool enabled;

		/// <summary>
		/// The custom accessors swap the delegate with a compare-and-exchange loop. If another
		/// thread changed changeOccurred between the read and the swap, the loop retries against
		/// the newer value, so no concurrent add or remove is lost.
		/// </summary>
		public event ChangeOccurred OnChanged
		{
			add
			{
				ChangeOccurred previousOnChanged = changeOccurred;
				ChangeOccurred localOnChanged;
				do
				{
					localOnChanged = previousOnChanged;
					ChangeOccurred newOnChanged = (ChangeOccurred) Delegate.Combine(localOnChanged, value);
					previousOnChanged = Interlocked.CompareExchange<ChangeOccurred>(ref changeOccurred, newOnChanged, localOnChanged);
				} while (previousOnChanged != localOnChanged);
			}

			remove
			{
				ChangeOccurred previousOnChanged = changeOccurred;
				ChangeOccurred localOnChanged;
				do
				{
					localOnChanged = previousOnChanged;
					ChangeOccurred newOnChanged = (ChangeOccurred) Delegate.Remove(localOnChanged, value);
					previousOnChanged = Interlocked.CompareExchange<ChangeOccurred>(ref changeOccurred, newOnChanged, localOnChanged);
				} while (previousOnChanged != localOnChanged);
			}
		}

		readonly CurrentlyInstalledHardware currentlyInstalledHardware = CurrentlyInstalledHardware.GetCurrentlyInstalledHardware();

		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Starts at uint.MaxValue so the first poll counts as a change. An empty slot reads back
		/// as 0, which differs, so listeners hear about the initial state.
		/// </summary>
		private uint sampleCompartmentAccessoryID = uint.MaxValue;
		private string sampleCompartmentAccessoryName = "";

		private volatile bool lookingForNewHardware = true;

		public AccessoryChangeNotifier(bool IsVortex)
		{
			this.enabled = IsVortex;
		}

		public void AddListner(ChangeOccurred listner)
		{
			if (enabled)
			{
				OnChanged += listner;
				// A single entry means this was the first listener, so the polling thread is
				// started only then. It is a background thread, so it does not keep the process
				// alive.
				if (changeOccurred.GetInvocationList().GetLength(0) == 1)
				{
					lookingForNewHardware = true;
					mNotifierThread = new Thread(LookForVortexChangesPollingThreadEntryPoint);
					mNotifierThread.IsBackground = true;
					mNotifierThread.Start();
				}
			}
		}

		public void RemoveListner(ChangeOccurred listner)
		{
			if (enabled)
			{
				OnChanged -= listner;
				// Runs only once the last listener is gone. Clearing the flag ends the loop after
				// its current sleep, and Abort is the fallback if the join times out.
				if (changeOccurred == null && mNotifierThread != null)
				{
					lookingForNewHardware = false;
					bool joined = mNotifierThread.Join(POLLRATE*3);
					if (!joined)
					{
						mNotifierThread.Abort();
					}
				}
			}
		}

		/// <summary>
		/// Sleeps first, then compares. Exceptions from the read or from a listener are logged and
		/// the loop continues. GetHardwareFromInstrument skips reads within 2 s of the last one, so
		/// some polls compare against the cached list.
		/// </summary>
		private void LookForVortexChangesPollingThreadEntryPoint()
		{
			while (lookingForNewHardware)
			{
				try
				{
					Thread.Sleep(POLLRATE);
					if (SampleCompartmentAccessoryHasChanged())
					{
						if (changeOccurred != null)
						{
							changeOccurred();
						}
					}
				}
				catch (Exception ex)
				{
					logger.DebugException("LookForVortexChangesPollingThreadEntryPoint", ex);
				}
			}
		}

		/// <summary>
		/// Refreshes the shared hardware list, then updates both cached fields together only when
		/// the ID differs.
		/// </summary>
		private bool SampleCompartmentAccessoryHasChanged()
		{
			currentlyInstalledHardware.GetHardwareFromInstrument();
			uint newID = currentlyInstalledHardware.SampleCompartmentAccessoryID;
			if (sampleCompartmentAccessoryID != newID)
			{
				sampleCompartmentAccessoryID = newID;
				sampleCompartmentAccessoryName = currentlyInstalledHardware.SampleCompartmentAccessory;
				return true;
			}
			return false;
		}

		public uint SampleCompartmentAccessoryID
		{
			get
			{
				return sampleCompartmentAccessoryID;
			}
		}

		public string SampleCompartmentAccessoryName
		{
			get
			{
				return sampleCompartmentAccessoryName;
			}
		}
	}
}
