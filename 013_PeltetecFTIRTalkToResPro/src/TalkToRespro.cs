/*
 * Connects the method editor to the ResPro COM application and works out usable scan ranges.
 * TalkToRespro lazily creates and caches one application object, one "Rapid Scan" and one
 * "RapidStingray" scan object, and an accessory change notifier. TalkToResProFactory hands out one
 * shared instance, so every caller reuses those cached objects. Document access goes through
 * DocList, which rebuilds the application object once when a call into it fails.
 * UsableScanRangeCalculator stores one name per component and intersects their wavenumber ranges,
 * and the NUnit fixture checks that arithmetic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Peltetec;
using Peltetec.FTIR;
using Peltetec.FTIR.AccessoryRecognition;
using VerifyUserWrapper;
using Peltetec.FTIR.ResproInterfaces;
using NUnit.Framework;
using NLog;
using Peltetec.Arithmetic;
using Peltetec.FTIR.Properties;
using WinIRPro;
using FTIRConsts = Peltetec.FTIR.TalkToResPro.FTIRConsts;

namespace Peltetec.FTIR.TalkToResPro
{
	public class TalkToRespro : ITalkToRespro
	{
		private BCApplicationClass _wirp;
		private IScan _scan;
		private IStingrayRapidScan _stingrayScan;
		private AccessoryChangeNotifier _notifier;
		private readonly static Logger Logger = LogManager.GetLogger("MethodEditor");

		/// <summary>
		/// Internal, so code outside this assembly gets an instance only through
		/// TalkToResProFactory.
		/// </summary>
		internal TalkToRespro() { }

		public IAccessoryChangeNotifier TheChangeNotifier
		{
			get
			{
				try
				{
					// If construction throws, the error is logged and null is returned; the next
					// access tries again because _notifier is still null.
					if (_notifier == null)
					{
						var v = new VerifyUser();
						_notifier = new AccessoryChangeNotifier(v.IsVortex);
					}
				}
				catch (Exception e)
				{
					Logger.ErrorException("unable to create accessory change notifier", e);
				}
				return _notifier;
			}
		}

		/// <summary>
		/// Unlike TheScan, failures here are logged and rethrown, so InitializeMethod and
		/// ShowApplicationHelp pass them on to their callers.
		/// </summary>
		public IBCApplication WirpExe
		{
			get
			{
				try
				{
					StartWirp();
					return _wirp;
				}
				catch (Exception e)
				{
					Logger.ErrorException("ResPro not found", e);
					throw;
				}
			}
		}

		/// <summary>
		/// Creates an object only when none is cached; DocList and NumberOpenDocuments set _wirp to
		/// null to force a fresh one.
		/// </summary>
		public void StartWirp()
		{
			if (_wirp == null)
			{
				Logger.Trace("Starting Respro");
				_wirp = new BCApplicationClass();
			}
		}

		public bool IsWirpAlive()
		{
			return (_wirp != null);
		}

		public IDocuments DocList
		{
			get
			{
				try
				{
					return (IDocuments)_wirp.get_Documents();
				}
				catch (Exception e)
				{
					Logger.ErrorException("BCApplicationClass.get_Documents(null) failed", e);
					// Any failure, including a null _wirp before StartWirp was ever called,
					// discards the cached object, starts a new one and retries once; a second
					// failure is not caught.
					_wirp = null;
					StartWirp();
					if (_wirp != null)
					{
						return (IDocuments)_wirp.get_Documents();
					}
					return null;
				}
			}
		}

		public IScan TheScan
		{
			get
			{
				try
				{
					// A failed creation leaves _scan null and returns null, so the next access
					// tries again.
					if (_scan == null)
					{
						InitializeMethod();
					}
					return _scan;
				}
				catch (Exception e)
				{
					Logger.ErrorException("Respro not found", e);
					return null;
				}
			}
		}

		public IStingrayRapidScan StingRayScan
		{
			get
			{
				try
				{
					if (_stingrayScan == null)
					{
						InitializeStingrayMethod();
					}
					return _stingrayScan;
				}
				catch (Exception e)
				{
					Logger.ErrorException("Respro not found - Stingray Scan", e);
					return null;
				}
			}
		}
		/// <summary>
		/// Repeated calls after success do nothing; errors from WirpExe reach the caller.
		/// </summary>
		public void InitializeMethod()
		{
			if (_scan == null)
			{
				_scan = (IScan)WirpExe.CreateScan("Rapid Scan");
			}
		}
		public void InitializeStingrayMethod()
		{
			if (_stingrayScan == null)
			{
				_stingrayScan = (IStingrayRapidScan)WirpExe.CreateScan("RapidStingray");
			}
		}

		/// <summary>
		/// Does not start ResPro, so _wirp must already exist from StartWirp or WirpExe.
		/// </summary>
		public IStdDoc Get_CurrentDoc()
		{
			return (IStdDoc)_wirp.Document();
		}
		/// <summary>
		/// Always returns a wrapper: the current document, else a new Untitled.bsp in the user's
		/// Personal folder, else a wrapper around null whose HasDocument is false.
		/// </summary>
		public WrappedBCStdDoc Get_CurrentDoc_Wrapped()
		{
			IStdDoc stdDoc = null;

			try
			{
				stdDoc = (IStdDoc)_wirp.Document();
			}
			catch (Exception)
			{
				// Do nothing...  Document will not exist if called for Accessory Manager
			}

			// Create a new document if there is no current one
			if (stdDoc == null)
			{
				try
				{
					string docListPathAndFilename = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Untitled.bsp";
					stdDoc = (IStdDoc)DocList.Add(docListPathAndFilename);
				}
				catch (Exception e)
				{
					Logger.FatalException(" Get_CurrentDoc_Wrapped() " +
						"cannot create new document : " + e.Message, e);
					stdDoc = null;
				}
			}

			return new WrappedBCStdDoc(stdDoc);
		}

		/// <summary>
		/// On failure the error is logged as fatal and the wrapper holds null instead of throwing.
		/// </summary>
		public WrappedBCStdDoc CreateNewTemporaryDoc(string fileName)
		{
			IStdDoc completeCalibrationDoc;

			// create a new doc (will be added to the doc list as Untitled.bsp)
			try
			{
				completeCalibrationDoc = (IStdDoc)DocList.Add(System.IO.Path.GetTempPath() + "\\" + fileName);
			}
			catch (Exception e)
			{
				Logger.FatalException(" CreateNewTemporaryDoc cannot create new document : " + e.Message, e);
				completeCalibrationDoc = null;
			}

			return new WrappedBCStdDoc(completeCalibrationDoc);
		}

		/// <summary>
		/// Returns 0 when DocList yields null; an exception clears _wirp so the next StartWirp
		/// builds a new object, and is then rethrown.
		/// </summary>
		public int NumberOpenDocuments()
		{
			try
			{
				StartWirp();

				if (DocList != null)
				{
					return DocList.Count;
				}
			}
			catch (Exception e)
			{
				Logger.ErrorException("Some Problem With ResPro -restarting", e);
				_wirp = null;
				throw;
			}

			return 0;
		}

		/// <summary>
		/// Vortex is tested before Sword, so an instrument reporting both maps to obe6; anything
		/// else is obe2, and a VerifyUser failure falls back to obe4.
		/// </summary>
		public FTIRConsts.InstrumentType GetModel()
		{
			FTIRConsts.InstrumentType instrument;
			
			try
			{
				VerifyUser v = new VerifyUser();
				
				if (v.IsVortex)
				{
					instrument = FTIRConsts.InstrumentType.obe6;
				}
				else if (v.IsSwordSeries)
				{
					instrument = FTIRConsts.InstrumentType.obe4;
				}
				else
				{
					instrument = FTIRConsts.InstrumentType.obe2;
				}
			}
			catch (Exception e)
			{
				Logger.ErrorException("Instrument type failed", e);
				instrument = FTIRConsts.InstrumentType.obe4;
			}
			return instrument;
		}

		/// <summary>
		/// Path.GetFullPath resolves "." and ".." segments and anchors relative paths at the
		/// current directory, e.g. C:\a\b\..\c.bsp becomes C:\a\c.bsp.
		/// </summary>
		public string StripDoubleDotsFromFilename(string relativePath)
		{
			return Path.GetFullPath(relativePath);
		}

		public void ShowApplicationHelp(uint helpId)
		{
			WirpExe.ShowApplicationHelp(helpId);
		}
	}

	public static class TalkToResProFactory
	{
		/// <summary>
		/// Created once during static initialization and shared by every caller, including each
		/// WrappedBCStdDoc.
		/// </summary>
		private static readonly ITalkToRespro TalkToRespro = new TalkToRespro();

		public static ITalkToRespro talkToResPro
		{
			get { return TalkToRespro; }
		}
	}

	/// <summary>
	/// The usable range is the lowest end and the highest start over every component set through
	/// the indexer.
	/// </summary>
	public class UsableScanRangeCalculator : IUsableScanRangeCalculator
	{
		private readonly AccessoryList accessoryList;
		private readonly List<int> endWavenumber = new List<int>();
		private readonly List<int> startWavenumber = new List<int>();
		/// <summary>
		/// End wavenumber per Udr resolution string; each halving of the resolution doubles the
		/// end, from 1975 at "8" to 63200 at "0.25".
		/// </summary>
		private readonly Dictionary<string, int> udrEndMap = new Dictionary<string, int>();
		/// <summary>
		/// Setting a component again replaces its name, so one calculator can be reused with new
		/// selections.
		/// </summary>
		private readonly Dictionary<ScanRangeCalculatorComponent, string> componentTypes = new Dictionary<ScanRangeCalculatorComponent, string>(); 

		public UsableScanRangeCalculator(AccessoryList accessoryList)
		{
			this.accessoryList = accessoryList;
			udrEndMap[FTIRConsts.Resolution_8] = 1975;
			udrEndMap[FTIRConsts.Resolution_4] = 3950;
			udrEndMap[FTIRConsts.Resolution_2] = 7900;
			udrEndMap[FTIRConsts.Resolution_1] = 15800;
			udrEndMap[FTIRConsts.Resolution_point5] = 31600;
			udrEndMap[FTIRConsts.Resolution_point25] = 63200;
		}

		public string this[ScanRangeCalculatorComponent type]
		{
			set { componentTypes[type] = value; }
		}

		/// <summary>
		/// Returns 0 for a component never set; Udr always starts at 0, while an accessory name not
		/// in the list raises a plain Exception that is not caught here.
		/// </summary>
		public int GetStart(ScanRangeCalculatorComponent type)
		{
			try
			{
				string typeName = componentTypes[type];
				if (type == ScanRangeCalculatorComponent.Udr)
				{
					return 0;
				}

				Accessory accessory = accessoryList.GetFromName(typeName);
				if (accessory != null)
				{
					return accessory.StartWavenumber;
				}
				throw new Exception("Not found in Acccessory List");
			}
			catch (KeyNotFoundException)
			{
				return 0;
			}
		}

		/// <summary>
		/// An unset component, or a Udr string missing from udrEndMap, returns 0 through the
		/// KeyNotFoundException handler; an unknown accessory name throws.
		/// </summary>
		public int GetEnd(ScanRangeCalculatorComponent type)
		{
			try
			{
				string typeName = componentTypes[type];
				if (type == ScanRangeCalculatorComponent.Udr)
				{
					//HDR only has udr
					return udrEndMap[typeName];
				}

				Accessory accessory = accessoryList.GetFromName(typeName);
				if (accessory != null)
				{
					return accessory.EndWavenumber;
				}
				throw new Exception("Not found in Acccessory List");
			}
			catch (KeyNotFoundException)
			{
				return 0;
			}
		}


		/// <summary>
		/// Clearing first keeps earlier calls out of this result. With bs1 (100–1000), dec2
		/// (200–1100) and source3 (300–1200), end = min(1000,1100,1200) = 1000 and start =
		/// max(100,200,300) = 300.
		/// </summary>
		public void Calculate(out int endWn, out int startWn)
		{
			endWavenumber.Clear();
			startWavenumber.Clear();

			foreach (KeyValuePair<ScanRangeCalculatorComponent, string> keyValuePair in componentTypes)
			{
				if (keyValuePair.Key == ScanRangeCalculatorComponent.Udr)
				{
					AddUdrRange(keyValuePair.Value);
				}
				else
				{
					AddHardware(keyValuePair.Value);
				}
			}

			endWn = Arrays.MinInArray(endWavenumber);
			startWn = Arrays.MaxInArray(startWavenumber);
		}

		/// <summary>
		/// A Udr value missing from udrEndMap throws KeyNotFoundException, which Calculate does not
		/// catch; null adds nothing.
		/// </summary>
		private void AddUdrRange(string underSamplingRatio)
		{
			if (underSamplingRatio != null)
			{
				// HDR only has udr : Start=0 and End=Min(udr)
				startWavenumber.Add(0);
				endWavenumber.Add(udrEndMap[underSamplingRatio]);
			}
		}

		/// <summary>
		/// Names not found in the accessory list are skipped and do not narrow the range.
		/// </summary>
		private void AddHardware(string name)
		{
			Accessory accessory = accessoryList.GetFromName(name);
			if (accessory != null)
			{
				endWavenumber.Add(accessory.EndWavenumber);
				startWavenumber.Add(accessory.StartWavenumber);
			}
		}
	}

	/// <summary>
	/// Nine accessories in three groups with ranges 100–1000, 200–1100 and 300–1200 let each test
	/// predict the intersection.
	/// </summary>
	[TestFixture]
	public class TestUsableScanRangeCalculator
	{
		private UsableScanRangeCalculator calc;

		[SetUp]
		public void Setup()
		{
			var accessoryList = new AccessoryList();
			// Removes whatever the new list already holds so only the accessories below are seen.
			while (accessoryList.Count > 0)
			{
				accessoryList.RemoveAt(0);
			}
			var bs1 = new Accessory();
			bs1.EnglishName = "dec1";
			bs1.EndWavenumber = 1000;
			bs1.StartWavenumber = 100;
			accessoryList.Add(bs1);

			bs1 = new Accessory();
			bs1.EnglishName = "dec2";
			bs1.EndWavenumber = 1100;
			bs1.StartWavenumber = 200;
			accessoryList.Add(bs1);

			bs1 = new Accessory();
			bs1.EnglishName = "dec3";
			bs1.EndWavenumber = 1200;
			bs1.StartWavenumber = 300;
			accessoryList.Add(bs1);

			bs1 = new Accessory();
			bs1.EnglishName = "bs1";
			bs1.EndWavenumber = 1000;
			bs1.StartWavenumber = 100;
			accessoryList.Add(bs1);

			bs1 = new Accessory();
			bs1.EnglishName = "bs2";
			bs1.EndWavenumber = 1100;
			bs1.StartWavenumber = 200;
			accessoryList.Add(bs1);

			bs1 = new Accessory();
			bs1.EnglishName = "bs3";
			bs1.EndWavenumber = 1200;
			bs1.StartWavenumber = 300;
			accessoryList.Add(bs1);

			bs1 = new Accessory();
			bs1.EnglishName = "source1";
			bs1.EndWavenumber = 1000;
			bs1.StartWavenumber = 100;
			accessoryList.Add(bs1);

			bs1 = new Accessory();
			bs1.EnglishName = "source2";
			bs1.EndWavenumber = 1100;
			bs1.StartWavenumber = 200;
			accessoryList.Add(bs1);

			bs1 = new Accessory();
			bs1.EnglishName = "source3";
			bs1.EndWavenumber = 1200;
			bs1.StartWavenumber = 300;
			accessoryList.Add(bs1);

			calc = new UsableScanRangeCalculator(accessoryList);
		}

		[Test]
		public void TestCalc()
		{
			calc[ScanRangeCalculatorComponent.BeamSplitter] = "bs1";
			calc[ScanRangeCalculatorComponent.Detector] = "dec2";
			calc[ScanRangeCalculatorComponent.Source] = "source3";
			int end;
			int start;
			calc.Calculate(out end, out start);
			Assert.AreEqual(1000, end);
			Assert.AreEqual(300, start);

			// Same calculator, components overwritten: end = min(1000,1000,1100) = 1000, start =
			// max(100,100,200) = 200.
			calc[ScanRangeCalculatorComponent.BeamSplitter] = "bs1";
			calc[ScanRangeCalculatorComponent.Detector] = "dec1";
			calc[ScanRangeCalculatorComponent.Source] = "source2";
			calc.Calculate(out end, out start);
			Assert.AreEqual(1000, end);
			Assert.AreEqual(200, start);


			calc[ScanRangeCalculatorComponent.BeamSplitter] = "bs2";
			calc[ScanRangeCalculatorComponent.Detector] = "dec3";
			calc[ScanRangeCalculatorComponent.Source] = "source3";
			calc.Calculate(out end, out start);
			Assert.AreEqual(1100, end);
			Assert.AreEqual(300, start);
		}

		[Test]
		public void TestUdr()
		{
			calc[ScanRangeCalculatorComponent.Udr] = "8";
			Assert.AreEqual(0, calc.GetStart(ScanRangeCalculatorComponent.Udr));
			Assert.AreEqual(1975, calc.GetEnd(ScanRangeCalculatorComponent.Udr));

			calc[ScanRangeCalculatorComponent.Udr] = FTIRConsts.Resolution_point5;
			Assert.AreEqual(0, calc.GetStart(ScanRangeCalculatorComponent.Udr));
			Assert.AreEqual(31600, calc.GetEnd(ScanRangeCalculatorComponent.Udr));
		}

		[Test]
		public void TestGetStartAndEnd()
		{
			calc[ScanRangeCalculatorComponent.BeamSplitter] = "bs1";
			calc[ScanRangeCalculatorComponent.Detector] = "dec2";

			Assert.AreEqual(100, calc.GetStart(ScanRangeCalculatorComponent.BeamSplitter));
			Assert.AreEqual(1000, calc.GetEnd(ScanRangeCalculatorComponent.BeamSplitter));
			Assert.AreEqual(200, calc.GetStart(ScanRangeCalculatorComponent.Detector));
			Assert.AreEqual(1100, calc.GetEnd(ScanRangeCalculatorComponent.Detector));
		}

	}
}
