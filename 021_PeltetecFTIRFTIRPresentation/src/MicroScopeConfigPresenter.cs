/*
 * Keeps a microscope optics configuration (objectives, transmission, reflection or ATR mode, high
 * magnification, FPA size) in sync between a configuration view, a calibration optics file, a
 * ResPro scan service and a COM microscope object. The constructor loads the optics from the
 * calibration file, then lets non-blank ResPro values override them. Each property setter changes
 * one cached value and calls WriteCurrentOpticsHeader. That method recomputes the derived IR and
 * visible sizes, saves everything to the file and to ResPro, and re-checks calibration, which
 * raises OnOpticsChanged. The optics mode and ATR mode are kept apart in fields but shown and
 * stored as one combined string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using Peltetec.FTIR.Common;
using Peltetec.FTIR.Common.CommonLib;
using Peltetec.FTIR.Common.MethodEditorInterfaces;
using Peltetec.FTIR.FTIRPresentation.Properties;
using Peltetec.FTIR.ResproInterfaces;
using Peltetec.FTIRPresentation.CommonLib;
using interop.garreno;
using ImagingData;
using Peltetec.FTIR.ApplicationDirectories;
using System.Windows.Forms;
using IO=System.IO;
using NLog;
using static Peltetec.FTIR.SpectrometerConfiguration.SpectConfigSettings;


namespace Peltetec.FTIR.FTIRPresentation
{
	public class MicroScopeConfigPresenter : MethodEditorPresenterBase, IMakePageSummary
	{
		#region fields

		private static readonly Logger Logger = LogManager.GetLogger("MethodEditor");

		private readonly IMicroscopeConfigView _mMicroscopeConfigView;

		/// <summary>
		/// Static, so the calibration source and its optics record are shared by every instance of
		/// this presenter.
		/// </summary>
		private static ICalibrationData _calData;
		private static VisIrCalibrationOptics _calOptics;
		private readonly Microscope600 _garreno;
		/// <summary>
		/// Values written to the microscope's TR_Mode by SendModeToMicroscope.
		/// </summary>
		private const int UMA600IRModeXmit = 0;
		private const int UMA600IRModeReflect = 1;

		private const int UMA600IRArrayZoomNormal = 0;
		private const int UMA600IRArrayZoomZoomed = 1;

		private string _visibleObjective;
		private string _irObjective;
		private OpticsMode _opticsMode;
		private AtrMode _atrMode;
		private HighMagMode _highMagnification;
		private string _fpaSize;
		/// <summary>
		/// Set only in the constructor, and only when a LancerFpaConfig is supplied; otherwise it
		/// stays null and is passed to UpdateFPAStrings as null.
		/// </summary>
		private readonly string _fpaCameraPixelsX;
		private string _irFieldOfView;
		private string _irPixelSize;
		private string _visPixelSize;
		private string _calibrationSummarytext;
		private bool _calIsOk;
		private Color _calStatusColour;
		/// <summary>
		/// Raised by ValidateCalibration with the result of the calibration lookup, so it fires
		/// after every WriteCurrentOpticsHeader.
		/// </summary>
		public delegate void PresenterOpticsChangeOccurred(bool calIsOk);
		public event PresenterOpticsChangeOccurred OnOpticsChanged;

		/// <summary>
		/// Filled by InitializeCameraDictionary; UpdateVisOptics looks up _currentCamera here, so
		/// the fill must happen before any optics update.
		/// </summary>
		private readonly Dictionary<Cameras, CameraData> _cameraDictionary = new Dictionary<Cameras, CameraData>();
		private readonly Cameras _currentCamera;

		private readonly IScanResproService _resProScanService;

		#endregion

      #region constructor
		public MicroScopeConfigPresenter(IMicroscopeConfigView form, IScanResproService resProScanService, 
            IMethodSubPageView form1, LancerFpaConfig lancerFpaConfig = null) : base(form1)
		{
			try
			{
				_mMicroscopeConfigView = form;
				_resProScanService = resProScanService;
				// The camera has to be chosen before the dictionary is filled and before
				// UpdateVisOptics runs at the end of the constructor.
				_currentCamera = GetCurrentCamera();

				_garreno = MakeMicroscopeObject();
				InitializeCameraDictionary();

				// When the calibration optics can't be read, fixed defaults go into _calOptics, an
				// error box is shown, and the process exits unless debug mode is on.
				try
				{
				    _calData = new CalibrationData();
					_calOptics = _calData.ReadCalibrationOptics();
				}
				catch (Exception e) // GARRENO: CalibrationData.ReadCalibrationOptics()
				{
					_calData = null;
					_calOptics.VisibleObjective = "15x";
					_calOptics.IRObjective = "15x";
					_calOptics.FPA = "32x32";
					_calOptics.HighMagnification = "On";
					_calOptics.IRFov = "0";
					_calOptics.Mode = "Fixed Atr";
					_calOptics.IRPixelSize = "0";
					_calOptics.VisPixelSize = "0";
					MessageBox.Show(Resources.OpticsConfigurationFileError,
						Resources.ImagingMethodEditorTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Error);

					Logger.FatalException("Unable to initialize MicroScopeConfigPresenter", e);

					if (!FTIRPresentation.CmdLineParser.DebugMode)
					{
						Environment.Exit(0);
					}
				}

				// Loads from _calOptics, so it has to run after the read or the defaults above.
				LoadOpticsData();

				_fpaSize = Resources.DetectorSizeUnavalable;

				// Ends any running process with this name before the FPA size is taken from the
				// supplied config.
				new CloseByAppName("Lancer Control");
				try
				{
					if (lancerFpaConfig != null) 
					{
                        _fpaSize = lancerFpaConfig.FpaCameraPixelsX + "x" + lancerFpaConfig.FpaCameraPixelsY;
                        _fpaCameraPixelsX = lancerFpaConfig.FpaCameraPixelsX;
						Logger.Info("FPA Size = "+ _fpaSize);
					}
					else
					{
						Logger.Error("Unable to determine size of the FPA");
						_fpaSize = Resources.DetectorSizeUnavalable;
					}
				}
				catch (Exception e)
				{
					Logger.FatalException("Unable to determine size of the FPA", e);
					// The exception message is appended to the unavailable text, so the page shows
					// why.
					_fpaSize = Resources.DetectorSizeUnavalable + e.Message;
				}

				// Without a config, the IR field of view and pixel size are not computed here; the
				// first WriteCurrentOpticsHeader fills them.
				if (lancerFpaConfig != null)
				{
					UpdateFPAStrings(_fpaCameraPixelsX); 
				}
					UpdateVisOptics();
			}
			catch (Exception e)
			{
				Logger.FatalException("MicroScopeConfigPresenter() error ", e);
			}
		}
      #endregion

		/// <summary>
		/// Pushes the whole cached mode to the instrument. Unknown shares transmission's value, so it
		/// is sent as transmission too, and reflection as reflect.
		/// </summary>
		public void SendModeToMicroscope()
		{
			// A null microscope, from a failed COM creation, makes every hardware write a no-op.
			if (_garreno != null)
			{
				_garreno.TR_Mode = (short)((_opticsMode == OpticsMode.Transmission) ? UMA600IRModeXmit : UMA600IRModeReflect);
				// The HighMagMode value is cast straight to the zoom register with no mapping
				// table.
				_garreno.IRArrayZoom = (short)_highMagnification;
			}
		}

		/// <summary>
		/// Builds the COM microscope from its class id and initializes it, but only when _garreno
		/// is still null; otherwise it returns null. A creation or Initialize failure is logged and
		/// shown to the user, and null is returned.
		/// </summary>
		public Microscope600 MakeMicroscopeObject()
		{
			Microscope600 garreno = null;
			try
			{
				if (_garreno == null)
				{
					Logger.Info("About to make a new microscope object");
					garreno = (Microscope600)Activator.CreateInstance(
						Type.GetTypeFromCLSID(new Guid("7831F4B3-87E7-11D4-ACB7-00105A99DD20")));
                    garreno.Initialize();

				}
			}

			catch (Exception e)
			{
				garreno = null;
                Logger.ErrorException(Resources.VisibleImagePresenter_Err_UnableToCreateGarreno, e);
                MessageBox.Show(Resources.VisibleImagePresenter_Err_UnableToCreateGarreno,
                   Resources.ImagingMethodEditorTitle,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return garreno;

		}
	
		/// <summary>
		/// Always returns Legacy, so only the Legacy dictionary entry is read at present.
		/// </summary>
		private  Cameras GetCurrentCamera()
		{
			return Cameras.Legacy; // default
		}

		private void InitializeCameraDictionary()
		{
			_cameraDictionary.Add(Cameras.Legacy, new CameraData(640, 480, 640, 480));
			_cameraDictionary.Add(Cameras.HighRes, new CameraData(670, 500, 3664, 2748));
		}

		/// <summary>
		/// Leaving the page persists the current optics and re-checks calibration.
		/// </summary>
		public override void FormLeave()
		{
			WriteCurrentOpticsHeader();
		}

		/// <summary>
		/// Receives the FPA X pixel count. When the calculator throws, the exception is logged and
		/// the previous field of view and pixel size are kept.
		/// </summary>
		private void UpdateFPAStrings(string fpaSize)
		{
			try
			{
				_irFieldOfView = MicroscopeOpticsCalculator.CalculateIRFieldOfView( fpaSize, _highMagnification, IsATRMode, _irObjective);
				Logger.Info("UpdateFPAStrings: CalculateIRFieldOfView = " + _irFieldOfView);
				_irPixelSize = MicroscopeOpticsCalculator.CalculateIRPixelSize( _highMagnification, IsATRMode, _irObjective);
				Logger.Info("UpdateFPAStrings: CalculateIRPixelSize = " + _irPixelSize);
			}
			catch (MicroscopeOpticsCalculatorException e)
			{
				Logger.FatalException(e.Message, e);
			}
		}

		/// <summary>
		/// On a calculator exception, _visPixelSize keeps its previous value, and that value is
		/// what gets logged.
		/// </summary>
		private void UpdateVisOptics()
		{
			try
			{
				_visPixelSize = MicroscopeOpticsCalculator.CalculateVisPixelSize( _cameraDictionary[_currentCamera], _visibleObjective);
			}
			catch (MicroscopeOpticsCalculatorException e)
			{
				Logger.FatalException(e.Message, e);
			}
			Logger.Info("UpdateVisOptics: CalculateVisPixelSize = " + _visPixelSize);
		}

		/// <summary>
		/// Fixed and Mosaic ATR count as ATR; NoATR does not.
		/// </summary>
		private bool IsATRMode => _atrMode == AtrMode.FixedATR || _atrMode == AtrMode.MosaicATR;

		/// <summary>
		/// Compares the combined mode string with the two ATR resource strings using plain
		/// equality.
		/// </summary>
		private bool CheckATRMode(string muxOpticsMode)
		{
			return muxOpticsMode == AtrModeToString(AtrMode.FixedATR) ||
				   muxOpticsMode == AtrModeToString(AtrMode.MosaicATR);
		}

		private bool CheckATRMode(AtrMode atrMode)
		{
			return atrMode == AtrMode.FixedATR || atrMode == AtrMode.MosaicATR;
		}

		/// <summary>
		/// Reloads the file and ResPro values, pushes them into the view, then saves and sends the
		/// mode to the microscope. The finally block turns LiveUpdate back on even if a step
		/// throws.
		/// </summary>
		public override void Refresh()
		{
			LoadOpticsData();

			try
			{
				_mMicroscopeConfigView.LiveUpdate = false;
				_mMicroscopeConfigView.VisibleObjective = _visibleObjective;
				_mMicroscopeConfigView.IRObjective = _irObjective;
				_mMicroscopeConfigView.Mode = MuxAtrAndOpticsMode(_opticsMode, _atrMode);
				_mMicroscopeConfigView.HiMagnification = GetHighMagString(_highMagnification);
				WriteCurrentOpticsHeader();
				SendModeToMicroscope();
			}
			finally
			{
				_mMicroscopeConfigView.LiveUpdate = true;
			}
		}

		/// <summary>
		/// Calibration counts as present only when calibration data was loaded and it reports an
		/// entry for the current _calOptics; any exception counts as absent. Subscribers are told
		/// either way.
		/// </summary>
		public void ValidateCalibration()
		{
			try
			{
				_calIsOk = _calData != null && _calData.IsOpticsExists(_calOptics);
			}
			catch (Exception e)
			{
				Logger.Debug("ValidateCalibration() exception " + e.Message );
				_calIsOk = false;
			}
			if (OnOpticsChanged != null)
			{
				OnOpticsChanged(_calIsOk);
			}
		}

		/// <summary>
		/// Recomputes the derived sizes first so the record holds values that match the current
		/// objectives and modes. When no calibration data was loaded, nothing goes to the file or
		/// to ResPro, but validation still runs and still raises OnOpticsChanged.
		/// </summary>
		private void WriteCurrentOpticsHeader()
		{

			UpdateFPAStrings(_fpaCameraPixelsX);
			UpdateVisOptics();

			_calOptics.IRObjective = _irObjective;
			_calOptics.VisibleObjective = _visibleObjective;
			_calOptics.Mode = MuxAtrAndOpticsMode(_opticsMode,_atrMode);
			_calOptics.HighMagnification = GetHighMagString(_highMagnification);
			_calOptics.FPA = _fpaSize;
			_calOptics.IRFov = _irFieldOfView;
			_calOptics.IRPixelSize = _irPixelSize;
			_calOptics.VisPixelSize = _visPixelSize;

			if (_calData != null)
			{
				_calData.WriteCalibrationOptics(_calOptics);
				WriteOpticsDataToService();
			}
			ValidateCalibration();
		}

		#region OpticsModeMultiplexing

		/// <summary>
		/// Splits the combined string. An ATR string gives Reflection plus that ATR mode; any other
		/// string gives StringToOpticsMode's result and NoATR. For example, the Fixed ATR text
		/// gives Reflection and FixedATR, and the Transmission text gives Unknown and NoATR.
		/// </summary>
		private OpticsMode DeMuxAtrAndOpticsMode(string opticsModeMux, out AtrMode atrMode)
		{
			OpticsMode opticsMode;

			if (CheckATRMode(opticsModeMux))
			{
				opticsMode = OpticsMode.Reflection;
				atrMode = StringToAtrMode(opticsModeMux);
			}
			else
			{
				opticsMode = StringToOpticsMode(opticsModeMux);
				atrMode = AtrMode.NoATR;
			}

			return opticsMode;
		}

		/// <summary>
		/// The reverse of DeMuxAtrAndOpticsMode: a Fixed or Mosaic ATR mode wins over the optics
		/// mode. When toResPro is set, Reflection is written with the ResPro reflectance wording.
		/// </summary>
		private string MuxAtrAndOpticsMode(OpticsMode opticsMode, AtrMode atrMode, bool toResPro = false)
		{
			var muxOpticsMode = CheckATRMode(atrMode) ? AtrModeToString(atrMode) : OpticsModeToString(opticsMode, toResPro);
			return muxOpticsMode;
		}

		/// <summary>
		/// Also writes the result into _opticsMode as a side effect. Only the two reflection
		/// spellings, ignoring case, give Reflection; everything else, including the Transmission
		/// text, gives Unknown, which OpticsModeToString maps back to transmission.
		/// </summary>
		private OpticsMode StringToOpticsMode(string mode)
		{
			_opticsMode = OpticsMode.Unknown;
			if ((mode.Equals(Resources.OpticsModeReflection,
				StringComparison.CurrentCultureIgnoreCase)) ||
				(mode.Equals(Resources.OpticsModeReflectionResProReflectance, StringComparison.CurrentCultureIgnoreCase)))
			{
				_opticsMode = OpticsMode.Reflection;
			}
			return _opticsMode;
		}

		/// <summary>
		/// Unrecognised text gives NoATR.
		/// </summary>
		private AtrMode StringToAtrMode(string mode)
		{
			var atrMode = AtrMode.NoATR;
			if (mode.Equals(Resources.OpticsModeFixedATR, StringComparison.CurrentCultureIgnoreCase))
			{
				atrMode = AtrMode.FixedATR;
			}
			if (mode.Equals(Resources.OpticsModeMosaicATR, StringComparison.CurrentCultureIgnoreCase))
			{
				atrMode = AtrMode.MosaicATR;
			}
			return atrMode;
		}

		/// <summary>
		/// Unknown and any unlisted value both come out as the Transmission text.
		/// </summary>
		private string OpticsModeToString(OpticsMode opticsMode, bool toResPro = false)
		{
			string opticsModeString;
			switch (opticsMode)
			{
				case OpticsMode.Unknown: opticsModeString = Resources.OpticsModeTransmission;
					break;
				case OpticsMode.Reflection: opticsModeString = toResPro
                        ? Resources.OpticsModeReflectionResProReflectance
                        : Resources.OpticsModeReflection;
                    break;
                default:
                    opticsModeString = Resources.OpticsModeTransmission;
                    break;
			}
			return opticsModeString;
		}

		private string AtrModeToString(AtrMode atrMode)
		{
			string atrModeString;
			switch (atrMode)
			{
				case AtrMode.NoATR:
					atrModeString = Resources.OpticsModeNoAtr;
					break;
				case AtrMode.FixedATR:
					atrModeString = Resources.OpticsModeFixedATR;
					break;
                case AtrMode.MosaicATR:
					atrModeString = Resources.OpticsModeMosaicATR;
					break;
                default:
                    atrModeString = Resources.OpticsModeNoAtr;
					break;
			}
			return atrModeString;
		}
		#endregion

		#region ResProInterop
		/// <summary>
		/// ResPro gets the optics mode and the ATR mode as separate fields, and high magnification
		/// as "Yes" or "No".
		/// </summary>
		private void WriteOpticsDataToService()
		{
			// New ResPro interop
			_resProScanService.VisScopeObjective = _visibleObjective;
			_resProScanService.IrScopeObjective = _irObjective;
			// ResPro lacks most of our modes so we are converting to only ResPro compatible strings
			_resProScanService.OpticsMode = OpticsModeToString(_opticsMode, toResPro: true);
			_resProScanService.AtrMode = AtrModeToString(_atrMode);
			_resProScanService.FpaFov = _highMagnification == HighMagMode.HighMagOn ? "Yes" : "No";
			_resProScanService.SaveToResPro();
		}

		/// <summary>
		/// Loads in two stages: the calibration optics record first, then each ResPro field that is
		/// not blank after trimming replaces its value. The ResPro strings are trimmed without a
		/// null check, so they must be non-null.
		/// </summary>
		private void LoadOpticsData()
		{
			_visibleObjective = _calOptics.VisibleObjective;
			_irObjective = _calOptics.IRObjective;
			_opticsMode = DeMuxAtrAndOpticsMode(_calOptics.Mode, out _atrMode);
			_highMagnification = GetHighMagMode(_calOptics.HighMagnification);

			// Load ResPro Resource (override if there is anything in ResPro)
			if (!string.IsNullOrEmpty(_resProScanService.VisScopeObjective.Trim()))
			{
				_visibleObjective = _resProScanService.VisScopeObjective;
			}

			if (!string.IsNullOrEmpty(_resProScanService.IrScopeObjective.Trim()))
			{
				_irObjective = _resProScanService.IrScopeObjective;
			}

			if (!string.IsNullOrEmpty(_resProScanService.OpticsMode.Trim()))
			{
				_opticsMode = StringToOpticsMode(_resProScanService.OpticsMode);
			}

			if (!string.IsNullOrEmpty(_resProScanService.AtrMode.Trim()))
			{
				_atrMode = StringToAtrMode(_resProScanService.AtrMode);
			}

			if (!string.IsNullOrEmpty(_resProScanService.FpaFov.Trim()))
			{
				// Only "Yes", ignoring case, turns high magnification on; any other non-blank
				// value turns it off.
				_highMagnification = _resProScanService.FpaFov.Equals("Yes", StringComparison.OrdinalIgnoreCase) ?
					HighMagMode.HighMagOn : HighMagMode.HiMagOff;
			}
		}
		#endregion

		#region IMethodMicroscopeConfigPresenterContract Members

		/// <summary>
		/// Text matching neither the on nor the off resource gives Unknown, which GetHighMagString
		/// shows as an empty string.
		/// </summary>
		private HighMagMode GetHighMagMode(string mode)
		{
			HighMagMode highMagnification = HighMagMode.Unknown;
			if (mode.Equals(Resources.HiMagOn,StringComparison.OrdinalIgnoreCase))
			{
				highMagnification = HighMagMode.HighMagOn;
			}
			else if (mode.Equals(Resources.HiMagOff,StringComparison.OrdinalIgnoreCase))
			{
				highMagnification = HighMagMode.HiMagOff;
			}
			return highMagnification;
		}

		/// <summary>
		/// Null is ignored. Any other value is saved at once through WriteCurrentOpticsHeader.
		/// </summary>
		public string InfraredObjective
		{
			get { return _irObjective ?? string.Empty; }
			set
			{
				if (value != null)
				{
					_irObjective = value;
					WriteCurrentOpticsHeader();
				}
			}
		}

		public string VisibleObjective
		{
			get { return _visibleObjective ?? string.Empty; }
			set
			{
				if (value != null)
				{
					_visibleObjective = value;
					WriteCurrentOpticsHeader();
				}
			}
		}

		/// <summary>
		/// The getter gives the combined string. The setter splits it, sets the microscope's
		/// TR_Mode from the optics mode, and then saves.
		/// </summary>
		public string MicroscopeMode
		{
			get { return MuxAtrAndOpticsMode(_opticsMode, _atrMode); }
			set
			{
				if (value != null)
				{
					_opticsMode = DeMuxAtrAndOpticsMode(value, out _atrMode);
					SetMicroscopeTransmissionMode(GetMicroscopeMode(OpticsModeToString(_opticsMode)));
					WriteCurrentOpticsHeader();
				}
			}
		}

		/// <summary>
		/// Only the Transmission text maps to MicroscopeMode.Unknown; every other string, including
		/// the reflectance wording, maps to Reflection.
		/// </summary>
		private MicroscopeMode GetMicroscopeMode(string value)
		{
			if (value.Equals(Resources.OpticsModeTransmission,StringComparison.OrdinalIgnoreCase))
			{
				return FTIRPresentation.MicroscopeMode.Unknown;
			}
			return FTIRPresentation.MicroscopeMode.Reflection;
		}

		private void SetMicroscopeTransmissionMode(MicroscopeMode mode)
		{
			if (_garreno != null)
			{
				// The MicroscopeMode value is cast straight to the TR_Mode register.
				_garreno.TR_Mode = (short)mode;
			}
		}

		/// <summary>
		/// Setting this writes the zoom to the microscope before saving. Unrecognised text becomes
		/// Unknown and is cast to the register as it is.
		/// </summary>
		public string HighMagnification
		{
			get { return GetHighMagString(_highMagnification); }
			set
			{
				if (value != null)
				{
					_highMagnification = GetHighMagMode(value);
					SetMicroscopeHighMagMode(_highMagnification);
					WriteCurrentOpticsHeader();
				}
			}
		}

		private string GetHighMagString(HighMagMode mHighMagnification)
		{
			if (mHighMagnification == HighMagMode.Unknown)
			{
				return string.Empty;
			}
			return mHighMagnification == HighMagMode.HighMagOn ? Resources.HiMagOn : Resources.HiMagOff;
		}

		private void SetMicroscopeHighMagMode(HighMagMode value)
		{
			if (_garreno != null)
			{
				_garreno.IRArrayZoom = (short)value;
			}
		}

		/// <summary>
		/// The getter reads the FPA value in the optics record, not _fpaSize. The setter's value
		/// reaches the record only through the WriteCurrentOpticsHeader call that follows it.
		/// </summary>
		public string FPASize
		{
			get { return (Resources.FPALabel + _calOptics.FPA) ?? string.Empty; }
			set
			{
				_fpaSize = value;
				WriteCurrentOpticsHeader();
			}
		}

		/// <summary>
		/// Shown as a square, for example "700" becomes label + "700μm x 700μm". The setter does
		/// not save, and the next WriteCurrentOpticsHeader recomputes the value.
		/// </summary>
		public string IRFieldOfView
		{
			get { return Resources.IRFeildOfViewLabel + _irFieldOfView + @"μm x " + _irFieldOfView + @"μm"; }
			set { _irFieldOfView = value; }
		}

		public string IrPixelSize
		{
			get { return Resources.IRPixelSizeLabel + _irPixelSize + @"μm x " + _irPixelSize + @"μm"; }
			set { _irPixelSize = value; }
        }

        /// <summary>
        /// Reading this also sets the summary text and the colour. CalibrationStatusColour and the
        /// calibration line of GeneratePageSummary show the state from the last read, so this
        /// should be read first.
        /// </summary>
        public string CalibrationStatusText
        {
            get
            {
                string calibrationStatusText;

                if (_calIsOk)
                {
                    _calibrationSummarytext = Resources.Exists;
                    _calStatusColour = Color.Black;
                    calibrationStatusText = Resources.CalibrationDoesExist;
                }
                else
                {
                    _calibrationSummarytext = Resources.DoesNotExist;
                    _calStatusColour = Color.Red;
                    calibrationStatusText = Resources.CalibrationDoesNotExist;
                }
                return calibrationStatusText;
            }
        }

        public Color CalibrationStatusColour => _calStatusColour;

	    #endregion

		public override uint HelpId => Peltetec.FTIR.TalkToResPro.FTIRConsts.HelpId.MicroscopeConfigurationPage;

	    /// <summary>
	    /// Each entry is "label|value". The '&amp;' mnemonic markers are removed from the view's
	    /// labels. The calibration value stays null until CalibrationStatusText has been read.
	    /// </summary>
	    public string GeneratePageSummary()
		{
			SummaryText summaryText = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary;
			int pageId = MEGlobalConstants.PAGEID_MICROSCOPE_CONFIGURE;
			string pageTitle = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling[MEGlobalConstants.PAGEID_MICROSCOPE_CONFIGURE].title;
			string[] summaryString = {
				_mMicroscopeConfigView.VisibleObjectiveText.Replace("&", "") + '|' + VisibleObjective,
                _mMicroscopeConfigView.IRObjectiveText.Replace("&", "") + '|' + InfraredObjective,
                _mMicroscopeConfigView.ModeText.Replace("&", "") + '|' + MicroscopeMode,
                _mMicroscopeConfigView.HiMagnificationText.Replace("&", "") + '|' + HighMagnification,
                Resources.FPALabel + '|' + _fpaSize,
                Resources.Calibration + '|' + _calibrationSummarytext
            };
			return summaryText.FormatSummaryPageText(pageId, pageTitle, summaryString);
		}

		private static void MyProcessExited(object sender, EventArgs e)
		{
		}

		
		/// <summary>
		/// The current mode is sent to the microscope before the calibration app starts. The call
		/// blocks until that app exits, with the main form minimized meanwhile. Arguments are added
		/// only when needed, for example "-atr --manual " for ATR in manual mode.
		/// </summary>
		public void StartCalibrationApplication(bool manualMode = false)
		{
		    SendModeToMicroscope();
            var calPath = RunDirectories.PeltetecResolutionsInterfaceDir() + "\\" + "CalibrationApp.exe";
            if (IO.File.Exists(calPath))
            {
                Process calAppprocess = new Process();
                string  arguments = string.Empty;
                if (IsATRMode)
                {
                    arguments += "-atr ";
                }
                if (manualMode)
                {
                    arguments += "--manual ";
                }
                if (arguments != string.Empty)
                {
                    calAppprocess.StartInfo.Arguments = arguments;
                }

                ShellApi.MinimizeMainForm();
                calAppprocess.StartInfo.FileName = calPath;
                calAppprocess.Exited += MyProcessExited;
                calAppprocess.Start();
                calAppprocess.WaitForExit();
                // The form is restored only if it is still minimized, so a state the user changed
                // during calibration is left alone.
                if (ShellApi.GetMainFormWindowState() ==
                    FormWindowState.Minimized)
                {
                    ShellApi.RestoreMainForm();
                }
            }
            else
            {
                Logger.Error("Unable to find " + calPath);
            }
        }

		public void InitializeHiMagCombo(ComboBox hiMagnificationChoice)
		{
			hiMagnificationChoice.Items.Clear();
			hiMagnificationChoice.Items.Add(Resources.HiMagOn);
			hiMagnificationChoice.Items.Add(Resources.HiMagOff);
		}

		public void InitializeModeCombo(ComboBox modeChoice)
		{
			modeChoice.Items.Clear();
			modeChoice.Items.Add(Resources.OpticsModeTransmission);
            modeChoice.Items.Add(Resources.OpticsModeReflection);
            modeChoice.Items.Add(Resources.OpticsModeFixedATR);
            modeChoice.Items.Add(Resources.OpticsModeMosaicATR);
		}

		public void InitializeIRObjectiveCombo(ComboBox irObjectiveChoice)
		{
			irObjectiveChoice.Items.Clear();
			irObjectiveChoice.Items.Add(Resources.OpticsObj4x);
			irObjectiveChoice.Items.Add(Resources.OpticsObj15x);
			irObjectiveChoice.Items.Add(Resources.OpticsObj25x);
		}

		/// <summary>
		/// The visible objective list also offers 40x, which the IR list does not.
		/// </summary>
		public void InitializeVisObjectiveCombo(ComboBox visibleObjectiveChoice)
		{
			visibleObjectiveChoice.Items.Clear();
			visibleObjectiveChoice.Items.Add(Resources.OpticsObj4x);
			visibleObjectiveChoice.Items.Add(Resources.OpticsObj15x);
			visibleObjectiveChoice.Items.Add(Resources.OpticsObj25x);
			visibleObjectiveChoice.Items.Add(Resources.OpticsObj40x);
		}
	}
}
