/*
 * Exposes the settings of a scan method object (_scan) and the current standard document (_stdDoc)
 * as properties and commands for a method editor. Construction takes the shared talkToResPro link
 * from a factory and, when a scan is given, runs Load. Load initializes _scanTypeDecoder from the
 * scan and parses the background spectrum's properties into the Background* strings. Most
 * properties read and write _scan directly, but ScanTo and ScanType live in the decoder and reach
 * the scan only when Save copies them into its method and ratio operations. Each Collect* command
 * refetches the current document and calls Save first, logging failures instead of rethrowing;
 * LoadMethod and CreateCLMFile log and then rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Peltetec.FTIR.AccessoryRecognition;
using Peltetec.FTIR.Common;
using Peltetec.FTIR.Properties;
using Peltetec.FTIR.ResproInterfaces;
using VerifyUserWrapper;
using NLog;

namespace Peltetec.FTIR.TalkToResPro
{
		public partial class ScanResproService : IScanResproService
		{
				/// <summary>
				/// Line terminator written after each property line by GetBackgroundProperties;
				/// ParseBackgroundProperties later strips "\r" and turns "\n" into a "!" delimiter.
				/// </summary>
				private const string CrLf = "\r\n";

				/// <summary>
				/// Stays null after the protected constructor, or when the public one gets a null
				/// scan, until InitializeMethod assigns it; almost every member dereferences it
				/// without a check, so it must be set before use.
				/// </summary>
				private WinIRPro.IScan _scan; //this is the method scan		
				protected WrappedBCStdDoc _stdDoc;
				/// <summary>
				/// Holds either "name = value" lines read from the background spectrum or the
				/// Resources.NeedsCollection fallback text.
				/// </summary>
				protected string _backgroundProperties; // properties of the background spectrum (res, ss, date, etc)

				/// <summary>
				/// Both NominalRange getters run a full Calculate on this instance on every read.
				/// </summary>
				public readonly IUsableScanRangeCalculator UsableScanRangeCalculator = new UsableScanRangeCalculator(new AccessoryList()); 

				protected readonly ITalkToRespro talkToResPro;

				private readonly VerifyUser _verifyUser = new VerifyUser();
				
				protected readonly NLog.Logger logger = LogManager.GetLogger("MethodEditor");

				/// <summary>
				/// Holds ScanTo, ScanType, processing history and truncate state derived from
				/// _scan; it must be re-initialized whenever _scan is replaced or reset, or those
				/// values describe the old method.
				/// </summary>
				private readonly ScanTypeDecoder _scanTypeDecoder = new ScanTypeDecoder();

				/// <summary>
				/// Background* are set to "" first, so with a null scan they read empty rather than
				/// null; with a scan, LoadRapid runs before InitStdDoc, which works because loading
				/// fetches the document from talkToResPro, not from _stdDoc.
				/// </summary>
				public ScanResproService(WinIRPro.IScan scan, WrappedBCStdDoc stdDoc)
				{
					talkToResPro = TalkToResProFactory.talkToResPro;
					talkToResPro.WirpExe.SaveAsDlgFromME = 1;
					BackgroundRes = "";
					BackgroundZff = "";
					BackgroundUdr = "";
					BackgroundStatus = "";
						if (scan != null)
						{
								_scan = scan;
								LoadRapid();
						}
						else
						{
								logger.Fatal("Could not start Respro");
						}

						InitStdDoc(stdDoc, "Could not start Respro");
				}

				/// <summary>
				/// A null stdDoc leaves _stdDoc as it was and only logs; the Collect* commands
				/// reassign _stdDoc anyway, but LoadBspFile and DocFileName use it as is.
				/// </summary>
				private void InitStdDoc(WrappedBCStdDoc stdDoc, string err)
				{
						if (stdDoc != null)
						{
								_stdDoc = stdDoc;


						}
						else
						{
								logger.Fatal(err);
						}
				}

				/// <summary>
				/// Does not set _scan or load anything, so the Background* properties stay null
				/// until background properties are parsed, and InitializeMethod must supply a scan
				/// before scan-backed members are used.
				/// </summary>
				protected ScanResproService(WrappedBCStdDoc stdDoc)
				{
					talkToResPro = TalkToResProFactory.talkToResPro;
					talkToResPro.WirpExe.SaveAsDlgFromME = 1;
					InitStdDoc(stdDoc, "Could not start Respro");
				}

				/// <summary>
				/// The decoder is initialized before the background properties are read; both steps
				/// depend only on _scan and BackgroundFileName.
				/// </summary>
				public virtual void Load()
				{
						_scanTypeDecoder.Initialize(_scan);
						LoadBackgroundProperties();
				}

				private void LoadRapid()
				{
						Load();
				}

				/// <summary>
				/// Keeps only the text before the first '(', so "sample(3).bsp" gives "sample"; a
				/// name without '(' is returned unchanged, and a null name throws on Contains.
				/// </summary>
				public string RemoveIdFromFileName(string filename)
				{
						string newName = "";
						if (filename.Contains("("))
						{
								var splits = filename.Split('(');
								newName = splits[0];
						}
						else
						{
								newName = filename;
						}
						return newName;
				}
				private void LoadBackgroundProperties()
				{
						// Fallback text that is kept when there is no background file name or
						// reading the spectrum fails.
						var bgProperties = Resources.NeedsCollection;

						char[] haracters = {'(', ')'};
						// Piece 0 is the text before the first parenthesis, so "bg(2).bsp" gives
						// "bg"; it is empty only when the name is null, empty or begins with '(',
						// and then the document is not queried.
						var indexStr = ParseFile(BackgroundFileName, haracters, 0);
						if (indexStr != string.Empty)
						{
								try
								{
										var currentDoc = talkToResPro.Get_CurrentDoc();
										var anySpectrum = (WinIRPro.ISpectrum) currentDoc.GetSpectrumFromBSPFile(BackgroundFileName);
										bgProperties = GetBackgroundProperties(anySpectrum);
								}
								catch (Exception ex)
								{
										// Failures are logged at info level only; the fallback
										// text stays in bgProperties and parsing still runs.
										logger.InfoException("unable to get properties for background spectrum in " + BackgroundFileName + " " + ex.Message, ex);
								}
						}
						_backgroundProperties = bgProperties;
						// Always runs, so the Background* values are refreshed from whichever text
						// was chosen; keys missing from that text become "".
						ParseBackgroundProperties(_backgroundProperties);
				}

				public string BackgroundUdr { get; private set; }

				public string BackgroundRes { get; private set; }

				public string BackgroundZff { get; private set; }

				public string BackgroundStatus { get; private set; }

				/// <summary>
				/// Returns "" when the scan has no "Compute" operation, when Operations throws, or
				/// when the result is not an ICompute (the failing cast is caught too).
				/// </summary>
				public virtual string ZeroFillingFactor
				{
						get
						{
								WinIRPro.ICompute computeOperation;
								var zff = "";
								try
								{
										computeOperation = (WinIRPro.ICompute) _scan.Operations("Compute");
								}
								catch (Exception)
								{
										computeOperation = null;
								}

								var getZff = computeOperation != null;
								if (getZff)
								{									
										zff = computeOperation.ZeroFillingFactor;
								}
								return zff;
						}
				}

				/// <summary>
				/// Example: "RES = 4\r\nStatus = OK\r\n" becomes "RES=4!Status=OK!" and splits into
				/// RES, 4, Status, OK and an empty piece. The limit of 32 keeps the 32nd piece as
				/// the unsplit remainder, so a key past about the sixteenth line is not found. Only
				/// " = " with exactly one space on each side is collapsed.
				/// </summary>
				protected void ParseBackgroundProperties(string backgroundPropertiesString)
				{
						var newLinesRemoved = backgroundPropertiesString.Replace("\r", "");
						newLinesRemoved = newLinesRemoved.Replace("\n", "!");
						newLinesRemoved = newLinesRemoved.Replace(" = ", "=");
						char[] spaceDelimiter = {'=', '!'};

						var parameterList = new List<string>(newLinesRemoved.Split(spaceDelimiter, 32));
						BackgroundRes = BackgroundParameterMatch(parameterList, "RES");
						BackgroundZff = BackgroundParameterMatch(parameterList, "Zero Filling Factor");
						BackgroundUdr = BackgroundParameterMatch(parameterList, "UDR");
						BackgroundStatus = BackgroundParameterMatch(parameterList, "Status");
				}

				/// <summary>
				/// Gets the match string in a list after a specified string.
				/// </summary>
				/// <param name="properties"></param>
				/// <param name="value"></param>
				/// <returns></returns>
				private static string BackgroundParameterMatch(List<string> properties, string value)
				{
						var result = "";
						// IndexOf finds the first exact, case-sensitive token, so "RES " with a
						// trailing space would not match; the bound check returns "" when the key
						// is the last token and has no value after it.
						var index = properties.IndexOf(value);
						if (index >= 0 && index < properties.Count - 1)
						{
								result = properties[index + 1].Trim();
						}
						return result;
				}

			/// <summary>
			/// Saves the scan as it stands, without the ScanTo, ratio, nominal range, settings and
			/// co-addition updates that Save makes.
			/// </summary>
			public virtual void SaveToResPro()
			{
					_scan.Save();
			}

				public virtual void Save()
				{
						// Operations(null) is cast to the method operation; if it is null, ScanTo,
						// the ratio and the nominal range are not written, but settings and the
						// scan are still saved.
						var myMethod = (WinIRPro.IMethod)_scan.Operations(null);
						if (myMethod != null)
						{
								myMethod.ScanTo = ScanTo;

							try
							{
								// A missing ratio or any exception here is logged, and Save goes
								// on to write the range and save the scan.
								var ratio = (WinIRPro.IRatio)_scan.Operations("Ratio");
								if (ratio != null)
								{
										if (ScanType == ScanType.SingleBeamReference) //Sample is Single Beam/Reference is Single Beam
										{
												ratio.To = 0;
										}
										else if (ScanType != ScanType.SingleBeamBackground && ScanType != ScanType.SingleBeamSample) // if not single beam / single beam...
										{
												// Every scan type other than the three single-beam
												// cases maps through the decoder's static table; for
												// SingleBeamBackground and SingleBeamSample, To
												// keeps whatever value it had.
												ratio.To = ScanTypeDecoder.MapScanTypeToRatioTo(ScanType);
										}

                                        // Runs for every scan type, so the ratio always points at
                                        // the current background file.
                                        ratio.BackgroundFilename = BackgroundFileName;
								}
							}
							catch (Exception ex)
							{
								logger.ErrorException("ScanResproService.Save() - Failed: " + ex.Message, ex);
							}

							// Each of these reads runs Calculate again, so the nominal range is
							// recomputed from the calculator at every save.
							_scan.NominalRangeEnd = NominalRangeEnd;
							_scan.NominalRangeStart = NominalRangeStart;
					}
					Settings.Default.Save(); //so any changes to scan speed, etc. will be remembered at restart
						// Co-addition is forced to 1 on every save, whatever it was before.
						_scan.InScanCoAddition = 1;
						_scan.Save();
				}

				/// <summary>
				/// Replaces _scan with the link's current scan and reloads the decoder and
				/// background from it; this is how a scan is obtained after the protected
				/// constructor.
				/// </summary>
				public virtual void InitializeMethod()
				{
						talkToResPro.InitializeMethod();
						_scan = talkToResPro.TheScan;
						Load();
				}

				public virtual void CollectBackGround()
				{
						try
						{
								_stdDoc = talkToResPro.Get_CurrentDoc_Wrapped();
								Save(); //so that normal and background methods will match
								// Runs asynchronously into BackgroundFileName; the background
								// properties are not reloaded here, so Background* still describe
								// the previous file until OpenBackgroundDlg or Load runs.
								_stdDoc.Background(_scan, BackgroundFileName,WrappedBCStdDoc.Synchronous.No);
						}
						catch (Exception ex)
						{
								logger.ErrorException("CollectBackGround() - Failed" + ex.Message, ex);
						}
				}

				/// <summary>
				/// Returns true when the Scan call returned without throwing; when synchronous is
				/// false, that means acquisition started, not that it finished.
				/// </summary>
				public virtual bool CollectScan(bool synchronous = false)
				{
						var success = false;
						try
						{
								_stdDoc = talkToResPro.Get_CurrentDoc_Wrapped();
								Save(); //so that normal and background methods will match
								_stdDoc.Scan(_scan, synchronous ? WrappedBCStdDoc.Synchronous.Yes : WrappedBCStdDoc.Synchronous.No);
								success = true;
						}
						catch (Exception ex)
						{
								logger.ErrorException("CollectScan() - Failed" + ex.Message, ex);
						}

						return success;
				}


				public virtual void CollectSetupScan()
				{
						try
						{
								_stdDoc = talkToResPro.Get_CurrentDoc_Wrapped();
								Save(); //so that normal and background methods will match
								_stdDoc.SetupScan(_scan);
						}
						catch (Exception ex)
						{
								logger.ErrorException("CollectSetupScan() - Failed" + ex.Message, ex);
						}

				}

				public virtual void CollectSetupScope()
				{
						try
						{
								_stdDoc = talkToResPro.Get_CurrentDoc_Wrapped();
								Save(); //so that normal and background methods will match
								// The scan is handed to the document before SetupScope is called.
								_stdDoc.SetScan(_scan);
								_stdDoc.SetupScope();
						}
						catch (Exception ex)
						{
								logger.ErrorException("CollectSetupScan() - Failed" + ex.Message, ex);
						}

				}

				public virtual int SampleScanNumber
				{
						get { return _scan.Scans; }
						set { _scan.Scans = value; }
				}

				public virtual int BackgroundScanNumber
				{
						get { return _scan.BackgroundScans; }
						set { _scan.BackgroundScans = value; }
				}

				/// <summary>
				/// Any non-zero UtilizedRange counts as a custom range; setting true writes 1.
				/// </summary>
				public virtual bool UseCustomScanRange
				{
						get { return _scan.UtilizedRange != 0; }
						set { _scan.UtilizedRange = value ? 1 : 0; }
				}
				
				public virtual int ScanRangeStart
				{
						// Reads the custom range start when a custom range is enabled and the
						// nominal start otherwise, truncated to int; the setter turns custom mode
						// on before writing.
						get { return UseCustomScanRange ? (int)_scan.RangeStart : (int) _scan.NominalRangeStart; }
						set
						{
								UseCustomScanRange = true;
								_scan.RangeStart = value;
						}
				}

				public virtual int ScanRangeEnd
				{
						get { return UseCustomScanRange ? (int) _scan.RangeEnd : (int) _scan.NominalRangeEnd; }
						set
						{
								UseCustomScanRange = true;
								_scan.RangeEnd = value;
						}
				}

				public int NominalRangeEnd
				{
						get
						{
								int upper;
								int lower;
								// Calculate returns the upper bound first and the lower second;
								// this getter keeps upper and NominalRangeStart keeps lower.
								UsableScanRangeCalculator.Calculate(out upper, out lower);
								return upper;
						}
				}

				public int NominalRangeStart
				{
						get
						{
								int upper;
								int lower;
								UsableScanRangeCalculator.Calculate(out upper, out lower);
								return lower;
						}
				}

				/// <summary>
				/// Rebuilt on each access from the current Symmetric value on _scan.
				/// </summary>
				public List<string> ResolutionsList { get { return GetResolutionsList(Symmetric); } }

				/// <summary>
				/// The list runs from finest to coarsest resolution, and every entry before
				/// maxResolution is removed. Symmetric wins over the model flags, which are checked
				/// in order with the first match winning. Example: symmetry true picks "2" at index
				/// 5, which removes five entries and leaves "2" through "32"; "0.09" is at index 0,
				/// so nothing is removed.
				/// </summary>
				public List<string> GetResolutionsList(bool symmetry) {
						var maxResolution = "0.09";
						if (symmetry)
						{
								maxResolution = "2";
						}
						else if (_verifyUser.IsFTS800 || _verifyUser.IsFTS1000)
						{
								maxResolution = "1";
						}
						else if (_verifyUser.IsFTS2000)
						{
								maxResolution = "0.5";
						}
						else if (_verifyUser.Is640 || _verifyUser.Is7000e || _verifyUser.Is4100 || _verifyUser.Is3100)
						{
								maxResolution = "0.25";
						}
						else if (_verifyUser.Is660 || _verifyUser.Is670 || _verifyUser.Is680 || _verifyUser.Is7000 || _verifyUser.Is3600)
						{
								maxResolution = "0.09";
						}
						var resolutionList = new List<string>(new[] { "0.09", "0.1", "0.25", "0.5", "1", "2", "4", "8", "16", "32" });
						if (resolutionList.IndexOf(maxResolution) > 0) resolutionList.RemoveRange(0, resolutionList.IndexOf(maxResolution));
						return resolutionList;
				}

				public virtual string Resolution
				{
						get { return _scan.Resolution; }
						set { _scan.Resolution = value; }
				}

				/// <summary>
				/// Returns the same string as the BackgroundProperties getter.
				/// </summary>
				public string SpectrumProperties { get { return _backgroundProperties; } }

				public virtual bool BackgroundAfterMode
				{
						// Only a value of 1 reads as true.
						get { return _scan.GetBackgroundAfter() == 1; }
						set { _scan.SetBackgroundAfter(value ? 1 : 0); }
				}

				public virtual double TimeResolution
				{
						get { return _scan.DelayBetweenSpectra; }
						set { _scan.DelayBetweenSpectra = value; }
				}

				public virtual double InitialDelay
				{
						get { return _scan.DelayBeforeStart; }
						set { _scan.DelayBeforeStart = value; }
				}

				public virtual string UDR
				{
						get { return _scan.UnderSamplingRatio; }
						set { _scan.UnderSamplingRatio = value; }
				}

				public virtual int NoOfSpectraToCollect
				{
						get { return _scan.TotalNumberOfSpectra; }
						set { _scan.TotalNumberOfSpectra = value; }
				}

				/// <summary>
				/// A null or empty result from the dialog keeps the current background; otherwise
				/// the new name is stored and its properties are parsed, so the Background* values
				/// follow the chosen file.
				/// </summary>
				public virtual void OpenBackgroundDlg()
				{
						try
						{
								var fileName = talkToResPro.WirpExe.FileSelectDialog(null, null);
								if (!String.IsNullOrEmpty(fileName))
								{
										BackgroundFileName = fileName;

										LoadBackgroundProperties();
								}
						}
						catch (Exception ex)
						{
								logger.ErrorException("OpenBackgroundDlg() - failed " + ex.Message, ex);
						}
				}


				public virtual bool LoadCenterBurstMethod(string filename)
				{
						throw new NotImplementedException();
				}

				/// <summary>
				/// Opens up the Respro centerburst dialog to load or create a centerburst file.
				/// </summary>
				/// <returns></returns>
				public virtual bool FindCenterburst()
				{
						throw new NotImplementedException();
				}

				public virtual void ShowTransformSetupDialog(int i)
				{
						// i is an operation index on the scan; the cast throws if that operation
						// is not an ITransform, and nothing catches it here.
						var t = (WinIRPro.ITransform)_scan.Operations(i);
						t.ShowSetupDialog();
				}

				public virtual void SetDefaultMethod()
				{
						_scan.SetDefaultMethod();
						// The decoder is re-initialized because the default method changes the
						// scan's operations; background properties are not reloaded.
						_scanTypeDecoder.Initialize(_scan);
				}

				public virtual void SetScanRangeFromTruncate()
				{
						_scan.SetScanRangeFromTruncate();
				}

				public virtual bool MethodDoesATruncate
				{
						get
						{
								return _scanTypeDecoder.MethodDoesATruncate;
						}
				}

				/// <summary>
				/// Example: "bg(2)" splits into bg, 2 and an empty piece, giving name "bg" and
				/// index 3. A name with no parentheses or with empty "()" leaves index at -1;
				/// non-numeric text between the parentheses makes Convert.ToInt32 throw
				/// FormatException.
				/// </summary>
				internal static void ParseBSPFileName(string str, out string name, out int index)
				{
						char[] haracters = { '(', ')' };
						index = -1;
						name = ParseFile(str, haracters, 0);
						var indexStr = ParseFile(str, haracters, 1);
						if (indexStr != string.Empty)
						{
								index = Convert.ToInt32(indexStr);
								index++; //in .bsp file indexes are 0 based, but not in API
						}
				}

				/// <summary>
				/// A null or empty name does nothing; otherwise the notes come from the method file
				/// and Load rebuilds the decoder and background values from the loaded method.
				/// </summary>
				public virtual void LoadMethod(string name)
				{
						try
						{
								string notesResult;
								if (!string.IsNullOrEmpty(name))
								{
										_scan.LoadCLMFile(name, out notesResult);
										MethodNotes = notesResult;
										Load();
								}
						}
						catch (Exception ex)
						{
								logger.ErrorException("Could not load method " + ex.Message, ex);
								throw;
						}
				}

				public virtual string SampleName
				{
						get { return _scan.DefaultScanName; }
						set { _scan.DefaultScanName = value; }
				}

				public virtual string BackgroundName
				{
						get { return _scan.DefaultBackgroundName; }
						set { _scan.DefaultBackgroundName = value; }
				}

				/// <summary>
				/// Kept here rather than on _scan: LoadMethod fills it from the method file and
				/// CreateCLMFile writes it back.
				/// </summary>
				public string MethodNotes { get; set; }

				public virtual string SampleNotes
				{
						get { return _scan.SampleComment; }
						set { _scan.SampleComment = value; }
				}

				public virtual string BackgroundNotes
				{
						get { return _scan.BackgroundComment; }
						set { _scan.BackgroundComment = value; }
				}

				/// <summary>
				/// Splits on every given character and returns the piece at index, or "" when the
				/// input is null or empty or the index is out of range; "a(1)" with index 1 gives
				/// "1".
				/// </summary>
				protected static string ParseFile(string filename, char[] characters, int index)
				{
						var str = string.Empty;
						if (!String.IsNullOrEmpty(filename))
						{
								var splitStrings = filename.Split(characters);
								var numStrings = splitStrings.GetLength(0);
								if (index < numStrings && index >= 0) str = splitStrings[index];
						}
						return str;
				}

				/// <summary>
				/// Builds one line per scan property string and then adds a number-of-points line
				/// from the spectrum's Y data; an empty property array returns "", with no points
				/// line.
				/// </summary>
				protected static string GetBackgroundProperties(WinIRPro.ISpectrum anySpectrum)
				{
						var strgBgProperties = "";
						var strArray = (Array) anySpectrum.GetScanProperties();

						var gotParams = (strArray.GetLength(0) > 0);
						if (gotParams)
						{
								foreach (string str in strArray)
								{
										strgBgProperties += str + CrLf;
								}
								var spec = (WinIRPro.IYData) anySpectrum.Spectrum;
								strgBgProperties = strgBgProperties + Resources.NumberOfPoints + " = " + spec.Npts + CrLf;
						}
						return strgBgProperties;
				}

				/// <summary>
				/// The setter stores raw text without parsing it, so the Background* values only
				/// change when ParseBackgroundProperties or LoadBackgroundProperties runs.
				/// </summary>
				public string BackgroundProperties { get { return _backgroundProperties; } set { _backgroundProperties = value; } }

				public virtual string Speed
				{
						get { return _scan.Speed; }
						set { _scan.Speed = value; }
				}

				public virtual bool Symmetric
				{
						// Only the exact text "SYM" reads as true; false writes "ASYM".
						get { return _scan.Symmetry == "SYM"; }
						set { _scan.Symmetry = value ? "SYM" : "ASYM"; }
				}

				public virtual string FilterChoice
				{
						get { return _scan.Filter; }
						set { _scan.Filter = value; }
				}

				public virtual double ELWN
				{
						get { return _scan.EffectiveLaserWavenumber; }
						set { _scan.EffectiveLaserWavenumber = value; }
				}

				public virtual string Sensitivity
				{
						get { return _scan.Sensitivity; }
						set { _scan.Sensitivity = value; }
				}

				public virtual string FpaFov
				{
						// The microscope parameters are cast again on each access, and the cast
						// throws if _scan.Microscope is not an IMicroscopeParms.
						get { return ((WinIRPro.IMicroscopeParms) _scan.Microscope).FpaFov; }
						set { ((WinIRPro.IMicroscopeParms) _scan.Microscope).FpaFov = value; }
				}

				public virtual string MicroscopeDetector
				{
						get { return ((WinIRPro.IMicroscopeParms) _scan.Microscope).MicroscopeDetector; }
						set { ((WinIRPro.IMicroscopeParms) _scan.Microscope).MicroscopeDetector = value; }
				}

				public virtual string OpticsMode
				{
						get { return ((WinIRPro.IMicroscopeParms) _scan.Microscope).OpticsMode; }
						set { ((WinIRPro.IMicroscopeParms) _scan.Microscope).OpticsMode = value; }
				}

				public virtual string AtrMode
				{
						get { return ((WinIRPro.IMicroscopeParms) _scan.Microscope).AtrMode; }
						set { ((WinIRPro.IMicroscopeParms) _scan.Microscope).AtrMode = value; }
				}

				public virtual string SidePort
				{
						get { return ((WinIRPro.IMicroscopeParms) _scan.Microscope).SidePort; }
						set { ((WinIRPro.IMicroscopeParms) _scan.Microscope).SidePort = value; }
				}

				public virtual string VisScopeObjective
				{
						get { return ((WinIRPro.IMicroscopeParms)_scan.Microscope).VisScopeObjective; }
						set { ((WinIRPro.IMicroscopeParms)_scan.Microscope).VisScopeObjective = value; }
				}

				public virtual string IrScopeObjective
				{
						get { return ((WinIRPro.IMicroscopeParms)_scan.Microscope).IRScopeObjective; }
						set { ((WinIRPro.IMicroscopeParms)_scan.Microscope).IRScopeObjective = value; }
				}

				public virtual bool AutoCaptureImage
				{
						get { return _scan.AutoCaptureImage==1; }
						set { _scan.AutoCaptureImage = value ? 1 : 0; }
				}

				public virtual bool PassThrough
				{
						// Reads "yes" in any letter case as true and writes "Yes" or "No".
						get { return ((WinIRPro.IMicroscopeParms)_scan.Microscope).PassThrough.ToLower() == "yes"; }
						set { ((WinIRPro.IMicroscopeParms)_scan.Microscope).PassThrough = value ? "Yes" : "No"; }
				}

				public virtual void CreateCLMFile(string name)
				{
						try
						{
								// Save runs first so the written file reflects the edited
								// settings; any failure is logged and rethrown.
								Save();
								_scan.SaveCLMFile(name, MethodNotes);
						}
						catch (Exception ex)
						{
								logger.ErrorException("Could not save method " + ex.Message, ex);
								throw;
						}
				}

				#region StaticAPIFunctionMapping
				/// <summary>
				/// Stored only in the decoder; it reaches the scan when Save assigns it to the
				/// method operation.
				/// </summary>
				public virtual int ScanTo { get { return _scanTypeDecoder.ScanTo; }
						set { _scanTypeDecoder.ScanTo = value; }
				}
				
				/// <summary>
				/// Save reads this to choose ratio.To.
				/// </summary>
				public virtual ScanType ScanType { get { return _scanTypeDecoder.ScanType; }
						set { _scanTypeDecoder.ScanType = value; }
				}

				public virtual List<string> ProcessingHistory
				{
						get
						{
								return _scanTypeDecoder.ProcessingHistory;
						}
				}

				#endregion

				/// <summary>
				/// Writing false selects the other named aperture rather than clearing the
				/// selection.
				/// </summary>
				public virtual bool UsingSourceAperture { get { return _scan.SelectedAperture == "APERTURE"; } set { _scan.SelectedAperture = value ? "APERTURE" : "RAMAN-EMISSION APERTURE"; } }

				public virtual string SourceApertureSelected
				{
						get { return _scan.Aperture; }
						set { _scan.Aperture = value; }
				}

				public virtual string RamanEmissionApertureSelected
				{
						get { return _scan.RamanEmissionAperture; }
						set { _scan.RamanEmissionAperture = value; }
				}

				public virtual string BeamPathSelected
				{
						get { return _scan.Beam; }
						set { _scan.Beam = value; }
				}

				public virtual string BeamSplitter { get { return _scan.BeamSplitter; } set { _scan.BeamSplitter = value; } }
				public virtual string IRSourceSelected { get { return _scan.Source; } set { _scan.Source = value; } }
				public virtual string SignalPath { get { return _scan.Signal; } set { _scan.Signal = value; } }
				public virtual string GainRangeRadius { get { return _scan.GainRangeRadius; } set { _scan.GainRangeRadius = value; } }
				public virtual bool InsertPolystyeneSample { get { return _scan.PolyFlipperIn == 1; } set { _scan.PolyFlipperIn = value ? 1 : 0; } }
				public virtual string SourcePower { get { return _scan.Power; } set { _scan.Power = value; } }
				public virtual string SampleAccessoryName { get { return _scan.SampleCompartmentAccessory; } set { _scan.SampleCompartmentAccessory = value; } }
				/// <summary>
				/// uint.Parse throws when the stored ID is empty or not numeric; an empty format
				/// string uses the general format, so 42 is written as "42".
				/// </summary>
				public virtual uint SampleAccessoryID { get { return uint.Parse(_scan.SampleCompartmentAccessoryID); }
						set { _scan.SampleCompartmentAccessoryID = value.ToString(""); }
				}
				public virtual string AttenuatorSelected { get { return _scan.BeamAttenuator; } set { _scan.BeamAttenuator = value; } }
				public virtual string DetectorSelected { get { return _scan.Detector; } set { _scan.Detector = value; } }

				/// <summary>
				/// Reads "yes" in any letter case as true and writes "Yes" or "No".
				/// </summary>
				public virtual bool NotifyChangeWarning { get { return _scan.DialogIfAccNotMatching.ToLower() == "yes"; } set { _scan.DialogIfAccNotMatching = value ? "Yes" : "No"; } }
				public virtual string ScanFileName
				{
						get { return _scan.ScanFileName; }
						set{ _scan.ScanFileName = value;}
				}

				/// <summary>
				/// Write-only: assigning a name saves the current _stdDoc under it.
				/// </summary>
				public virtual string DocFileName { set { _stdDoc.Save(value, true); } }

				/// <summary>
				/// Acts on whatever document was last assigned to _stdDoc, either at construction
				/// or by a Collect* command.
				/// </summary>
				public void LoadBspFile(string name)
				{
						_stdDoc.LoadBspFile(name);
				}
				public void LoadBspFileToResPro(string name)
				{
						_stdDoc.LoadBspFileToResPro(name);
				}

				public virtual string StingrayFileName
				{
						get
						{
								throw new NotImplementedException();
						}

						set
						{
								throw new NotImplementedException();
						}
				}

				/// <summary>
				/// Returns the same calculator instance as the public UsableScanRangeCalculator
				/// field.
				/// </summary>
				public IUsableScanRangeCalculator usableScanRangeCalculator { get { return UsableScanRangeCalculator;} }

				/// <summary>
				/// Like the other trigger flags below, only a stored value of 1 reads as true.
				/// </summary>
				public virtual bool ButtonStart { get { return _scan.TriggeredStart == 1; } set { _scan.TriggeredStart = value ? 1 : 0; } }
				public virtual bool TriggeredIn { get { return _scan.TriggeredIn == 1; } set { _scan.TriggeredIn = value ? 1 : 0; } }
				public virtual bool TriggeredOut { get { return _scan.TriggeredOut == 1; } set { _scan.TriggeredOut = value ? 1 : 0; } }
				public virtual double TimeBeforeTriggerOut { get { return _scan.TimeBeforeriggerOut; } set { _scan.TimeBeforeriggerOut = value; } }
				public virtual string DualADCEnabled { get { return _scan.DualADC; } set { _scan.DualADC = value; } }
						public virtual bool MatchAppertureResolutionEnabled { get { return _scan.MatchAppertureResolutionEnabled ==1; } set { _scan.MatchAppertureResolutionEnabled = value ? 1 : 0; } }

				/// <summary>
				/// Forwards the key and value pair unchanged to the scan, outside the Save path.
				/// </summary>
				public virtual void SendSingleParamToInstrument(string key, string value)
				{
						_scan.SendSingleParameterToInstrument(key, value);
				}

				public virtual void CreateMosaicObject()
				{
						throw new NotImplementedException();
				}

				public virtual void GetMosaicObject()
				{
						throw new NotImplementedException();
				}
				
				public virtual void DestroyMosaicObject()
				{
						throw new NotImplementedException();
				}

				public virtual string StingRayName { get { throw new NotImplementedException(); } }
				public virtual string FpaCameraType { get { throw new NotImplementedException(); } }
				public virtual string FpaCameraSerialNumber { get { throw new NotImplementedException(); } }
				public virtual string FpaCameraPixelsX { get { throw new NotImplementedException(); } }
				public virtual string FpaCameraPixelsY { get { throw new NotImplementedException(); } }
				public virtual string FpaTemperatureDegC { get { throw new NotImplementedException(); } }
				public virtual string FpaIntegrationTimeMs { get { throw new NotImplementedException(); } }
				public virtual string MosaicTilesX { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
				public virtual string MosaicTilesY { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
				public virtual string PixelAggregationSize { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
				public virtual string IsMosaic { get { throw new NotImplementedException(); } }
				public virtual string MosaicFilesX { get { throw new NotImplementedException();} set { throw new NotImplementedException();} }
				public virtual string MosaicFilesY { get { throw new NotImplementedException();} set { throw new NotImplementedException();} }
				public virtual string MosaicDatasetFullPath { get { throw new NotImplementedException();} set { throw new NotImplementedException();} }

				public virtual void SaveStingRayParameters()
				{
						throw new NotImplementedException();
				}

				public virtual void SetImagingFixedParameters(Type fixedParameters, object toClass)
				{
						throw new NotImplementedException();
				}
		}
}
