using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using NUnit.Framework;
using Peltetec.FTIR.Common.CommonLib;
using Peltetec.FTIR.ResproInterfaces;
using WinIRPro;
using Peltetec.FTIR.ApplicationDirectories;
using ScanType = Peltetec.FTIR.ResproInterfaces.ScanType;
using DataDirectories = Peltetec.FTIR.ApplicationDirectories.DataDirectories;
namespace Peltetec.FTIR.TalkToResPro
{
    /// <summary>
    /// This class provides a simplified interface to interact with ResPro through the use of the WIRPExe object
    /// for scan setup.
    /// It is designed to download scan parameters into the ResPro STD, as well as get parameters out, to allow
    /// for easy programatic contol of ResPro operations.  This is a better alternative than utilizing fragile UI automation, which 
    /// is very susceptible to interference.
    ///
    /// This is a temporary step until the SDK provides a better control interface. The Next
    /// step is to have ResPro Pass through the interface in WIRPExe, and then SDK.
    /// </summary>

    public class ScanResproImagingService : ScanResproService
    {
        /// <summary>
        /// Used both to create and to close the temporary center-burst document, so both calls
        /// always name the same document.
        /// </summary>
        private const string FindCenterBurstWorkingDocument = @"FindCenterburst.bsp";

        private readonly IStingrayObj _stingray;
        private IStingrayRapidScan _stingrayRapidScan;
        private IMosaicObject _mosaic;
        private IScan _centerBurstScan;
        private WrappedBCStdDoc _centerburstMethodStdDoc;
        /// <summary>
        /// Holds ScanType, ScanTo, ProcessingHistory and MethodDoesATruncate for this service.
        /// Initialize is called from Load and SetDefaultMethod, so it runs again after each method
        /// change.
        /// </summary>
        private readonly ImagingScanTypeDecoder _stingrayScanTypeDecoder = new ImagingScanTypeDecoder();
        public ScanResproImagingService(IStingrayRapidScan scan, WrappedBCStdDoc stdDoc)
            : base(stdDoc)
        {
           
            // With a null scan nothing is loaded and both fields stay null, so every member that
            // reads _stingrayRapidScan or _stingray will throw NullReferenceException.
            if (scan != null)
            {
                _stingrayRapidScan = scan;
                // _stingray is readonly and set only here. InitializeMethod replaces
                // _stingrayRapidScan, but the mosaic, FPA and name members keep using this object.
                _stingray = (IStingrayObj)_stingrayRapidScan.StingrayObject;
                LoadStingray();
            }
            else
            {
                logger.Fatal("Could not start Respro - imaging mode");
            }

        }
       

        /// <summary>
        /// Commits only the values already on the rapid scan. Unlike Save, it does not push ScanTo,
        /// the ratio settings or the nominal range.
        /// </summary>
        public override void SaveStingRayParameters()
        {
            _stingrayRapidScan.Save();
        } 

        public override bool MethodDoesATruncate
        {
            get { return _stingrayScanTypeDecoder.MethodDoesATruncate; }
        }

        /// <summary>
        /// Creates a new default method in ResPro
        /// </summary>
        public override void SetDefaultMethod()
        {
            _stingrayRapidScan.SetDefaultMethod();
            // Unlike Load, this does not reload the background properties.
            _stingrayScanTypeDecoder.Initialize(_stingrayRapidScan);
        }

        /// <summary>
        /// Loads all scan parameters from the currently loaded method STD. Optionally call UpdateDisplay 
        /// to show all parameters
        /// </summary>
        public override void Load()
        {
             _stingrayScanTypeDecoder.Initialize(_stingrayRapidScan);
            LoadBackgroundProperties();
        }

        /// <summary>
        /// Loads the background properties from the loaded background filename
        /// </summary>
        private void LoadBackgroundProperties()
        {
            string returnValue = Properties.Resources.NeedsCollection;

            char[] split = {'(', ')'};
            // Only whether this piece is empty matters here. When it is empty, no file lookup
            // happens and the properties stay at NeedsCollection.
            string fileName = ParseFile(BackgroundFileName, split, 0);
            if (fileName != string.Empty)
            {
                try
                {
                    // Built from the full BackgroundFileName, not from the split result.
                    // "poly.bsp(2)" has the extension ".bsp(2)", so it becomes "poly.bsp"; a name
                    // with no dot, such as "CURRENT(1)", becomes "CURRENT(1).bsp".
                    fileName = Path.ChangeExtension(BackgroundFileName, ".bsp");
                    if (File.Exists(fileName))
                    {
                        IStdDoc currentDoc = talkToResPro.Get_CurrentDoc();
                        var bSpectrum = (ISpectrum) currentDoc.GetSpectrumFromBSPFile(fileName);
                        returnValue = GetBackgroundProperties(bSpectrum);
                    }
                    else
                    {
                        // A missing file resets the name to "CURRENT(1)", while the properties
                        // remain NeedsCollection.
                        BackgroundFileName = "CURRENT(1)";
                        logger.Error(string.Format("Background file [{0}] does not exist. Cannot get background spectrum properties", fileName));
                    }
                }
                catch (Exception e)
                {
                    // Failures are logged at info level and leave returnValue at NeedsCollection;
                    // nothing is rethrown.
                    logger.InfoException("unable to get properties for background spectrum in " + BackgroundFileName + " " + e.Message, e);
                }
            }
            // Runs on every path, so a skipped or failed lookup overwrites any earlier properties
            // with NeedsCollection.
            _backgroundProperties = returnValue;
            ParseBackgroundProperties(_backgroundProperties);
        }


        /// <summary>
        /// Loads the stingray related parameters
        /// </summary>
        private void LoadStingray()
        {
            Load();
        }

        /// <summary>
        /// Same as SaveStingRayParameters: a commit without the write sequence that Save performs.
        /// </summary>
        public override void SaveToResPro()
        {
            _stingrayRapidScan.Save();
        }

        /// <summary>
        /// Saves all parameters into ResPro to be stored in an STD and executed from ResPro
        /// </summary>
        public override void Save()
        {
            // When no method object comes back, ScanTo, the ratio settings and the nominal range
            // are not written. The settings save, the co-addition reset and the final Save still
            // run.
            var method = (IMethod)_stingrayRapidScan.Operations(null);
            if (method != null)
            {
                method.ScanTo = ScanTo;
                // A failure in the ratio step is logged and swallowed, and the nominal range is
                // still written afterwards.
                try
                {
                    var ratio = (IRatio)_stingrayRapidScan.Operations("Ratio");
                    if (ratio != null)
                    {
                        // Single clears the ratio target, while Background and Undefined leave the
                        // existing ratio.To untouched. The background file name is written for
                        // every scan type.
                        if (ScanType == ScanType.Single) { ratio.To = 0; }
                        else if (ScanType != ScanType.Background && ScanType != ScanType.Undefined)
                        {
                            ratio.To = ScanTypeDecoder.MapScanTypeToRatioTo(ScanType);
                        }
                        ratio.BackgroundFilename = BackgroundFileName;
                    }
                }
                catch (Exception exception)
                {
                    logger.ErrorException("ScanResproService.Save() - Failed: " + exception.Message, exception);
                }
                // Written onto the rapid scan; the final Save below commits them.
                _stingrayRapidScan.NominalRangeEnd = NominalRangeEnd;
                _stingrayRapidScan.NominalRangeStart = NominalRangeStart;
            }

            
            // Persists this application's settings. It is separate from the ResPro method and runs
            // even when no method object exists.
            Properties.Settings.Default.Save();
            // Forced to 1 on every Save, overriding whatever value a loaded method carried.
            // CreateCLMFile calls Save first, so saved methods also hold 1.
            _stingrayRapidScan.InScanCoAddition = 1;
            _stingrayRapidScan.Save();
        }

        /// <summary>
        /// Initializes IScan object
        /// </summary>
        public override void InitializeMethod()
        {
            talkToResPro.InitializeStingrayMethod();
            // Takes the rapid scan that InitializeStingrayMethod prepared. Load then reinitializes
            // the decoder and the background state from it.
            _stingrayRapidScan  = talkToResPro.StingRayScan;
            Load();
        }

        /// <summary>
        /// Performs the collection of a background scan, with the current parameters in this class
        /// </summary>
        public override void CollectBackGround()
        {
            try
            {
                // The current document is fetched on every collection and replaces _stdDoc, which
                // DocFileName later writes to.
                _stdDoc = talkToResPro.Get_CurrentDoc_Wrapped();
                // Save runs before SetScan so that the scan handed to the document carries the
                // latest parameters.
                Save();
                _stdDoc.SetScan(_stingrayRapidScan);
                // Started with Synchronous.No, so the method returns once collection is requested;
                // failures after that point are not caught here.
                _stdDoc.Background(_stingrayRapidScan, BackgroundFileName, WrappedBCStdDoc.Synchronous.No);
            }
            catch (Exception e)
            {
                logger.ErrorException("CollectBackGround() - Imaging Mode - Failed" + e.Message, e);
            }
        }


        /// <summary>
        /// Performs the collection of a sample scan, with the current parameters in 'this'
        /// </summary>
        /// <remarks>This function was separated so it could be used by the scanview and resolutionwiewer
        /// without having to have an IScan object to collect a sample scan.  this[] provides the implementation</remarks>
        public override bool CollectScan(bool synchronous = false)
        {
            // True means the request was issued without an exception. With synchronous false, it
            // does not mean the scan finished.
            bool success = false;
            try
            {
                _stdDoc = talkToResPro.Get_CurrentDoc_Wrapped();
                Save();
                _stdDoc.SetScan(_stingrayRapidScan);
                _stdDoc.Scan(_stingrayRapidScan, synchronous ? WrappedBCStdDoc.Synchronous.Yes :  WrappedBCStdDoc.Synchronous.No);
                success = true;
            }
            catch (Exception e)
            {
                logger.ErrorException("CollectScan() - Imaging Mode - Failed" + e.Message, e);
            }
            return success;

        }

        public override void CollectSetupScan()
        {
            try
            {
                _stdDoc = talkToResPro.Get_CurrentDoc_Wrapped();
                Save();
                // Uses SetupScan rather than SetScan, and the Stingray object is initialized again
                // afterwards.
                _stdDoc.SetupScan(_stingrayRapidScan);
                talkToResPro.WirpExe.InitializeStingrayObject();
                // The window result is only logged; a false return does not fail the setup scan.
                bool isSuccess = ShellApi.BringProcessToFront("Lancer Control");
                logger.Info("CollectSetupScan() - Imaging Mode - Bring Lancer Control to front ={0}", isSuccess);
            }
            catch (Exception e)
            {
                logger.ErrorException("CollectSetupScan() - Imaging Mode - Failed" + e.Message, e);
            }
        }

    
        public override void CollectSetupScope()
        {
            try
            {
                _stdDoc = talkToResPro.Get_CurrentDoc_Wrapped();
                Save();
                _stdDoc.SetScan(_stingrayRapidScan);
                // The scan is attached first, so the scope setup sees the parameters just saved.
                _stdDoc.SetupScope();
            }
            catch (Exception e)
            {
                logger.ErrorException("CollectSetupScope() - Imaging Mode - Failed" + e.Message, e);
            }
        }
 
        /// <summary>
        /// Number of scans to average together for a scan
        /// </summary>
        public override int SampleScanNumber
        {
            get { return _stingrayRapidScan.Scans; }
            set { _stingrayRapidScan.Scans = value; }
        }

        /// <summary>
        /// Number of scans to average together for a background
        /// </summary>
        public override int BackgroundScanNumber
        {
            get { return _stingrayRapidScan.BackgroundScans; }
            set { _stingrayRapidScan.BackgroundScans = value; }
        }

        /// <summary>
        /// Scan range is set to use a non-default value
        /// </summary>
        public override bool UseCustomScanRange
        {
            // Any nonzero stored value reads as custom; the setter writes only 1 or 0.
            get { return (_stingrayRapidScan.UtilizedRange != 0); }
            set { _stingrayRapidScan.UtilizedRange = value ? 1 : 0; }
        }

        /// <summary>
        /// Starting wavenumber for the scan (cm-1)
        /// </summary>
        public override int ScanRangeStart
        {
            // The (int) cast drops any fractional part of the stored range value.
            get { return UseCustomScanRange ? (int)_stingrayRapidScan.RangeStart : (int)_stingrayRapidScan.NominalRangeStart; }
            // Setting either end switches the scan to a custom range, so the getters return the
            // custom values from then on.
            set { UseCustomScanRange = true; _stingrayRapidScan.RangeStart = value; }
        }

        /// <summary>
        /// Ending wavenumber for the scan (cm-1)
        /// </summary>
        public override int ScanRangeEnd
        {
            get { return UseCustomScanRange ? (int)_stingrayRapidScan.RangeEnd : (int)_stingrayRapidScan.NominalRangeEnd; }
            set { UseCustomScanRange = true; _stingrayRapidScan.RangeEnd = value; }
        }

        /// <summary>
        /// Resolution for the scan, in wavenumbers
        /// </summary>
        public override string Resolution
        {
            get { return _stingrayRapidScan.Resolution; }
            set { _stingrayRapidScan.Resolution = value; }
        }

        /// <summary>
        /// opens the background selection dialog from ResPro
        /// </summary>
        public override void OpenBackgroundDlg()
        {
            try
            {
                string fileName = talkToResPro.WirpExe.FileSelectDialog(null, null);
                // A null or empty result leaves the background name and properties unchanged.
                if (!string.IsNullOrEmpty(fileName))
                {
                    BackgroundFileName = fileName;
                    LoadBackgroundProperties();
                }
            }
            catch (Exception ex)
            {
                logger.ErrorException("OpenBackgroundDlg() - failed - imaging" + ex.Message, ex);
            }
        }
        /// <summary>
        /// Loads the centerburst method
        /// </summary>
        /// <param name="filename">filename of centerburst method</param>
        /// <returns>true on success</returns>
        public override bool LoadCenterBurstMethod(string filename)
        {
            bool result;
            try
            {
                _centerBurstScan = new ScanClass();
                // A relative name is resolved against the process working directory before the
                // file is read.
                filename = Path.GetFullPath(filename);
                // Cleared before the create call so that if CreateNewTemporaryDoc throws, no
                // earlier document remains, and FindCenterburst then returns false instead of
                // reusing it.
                _centerburstMethodStdDoc = null;
                _centerburstMethodStdDoc = talkToResPro.CreateNewTemporaryDoc(FindCenterBurstWorkingDocument);
                string notes;
                _centerBurstScan.LoadCLMFile(filename, out notes);
                _centerBurstScan.Save();
                _centerburstMethodStdDoc.SetScan(_centerBurstScan);
                // This check only logs; the method still returns true. BeamPathSelected reads the
                // beam of the main rapid scan.
                if (BeamPathSelected == "EXT")
                {
                    logger.Info("LoadBeamPathList - Illegal 'EXT' beam selection.");
                }
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                logger.ErrorException("LoadCenterBurstMethod - imaging", ex);
            }
            return result;

        }

        /// <summary>
        /// Finds the centerburst
        /// </summary>
        /// <returns>true on success</returns>
        public override bool FindCenterburst()
        {
            bool result;
            try
            {
                bool success = true;
                _centerburstMethodStdDoc.SetupScan(_centerBurstScan);
                // Polls the document error state once a second for six passes, so a clean run
                // blocks the calling thread for about 6 seconds. The first nonzero ErrorNumber
                // stops polling early and makes the result false.
                for (int count = 0; count < 6; count++)
                {
                    System.Threading.Thread.Sleep(1000);
                    if (_centerburstMethodStdDoc.mStdDoc.ErrorNumber() != 0)
                    {
                        logger.Error("FindCenterburst - Imaging: {0}", _centerburstMethodStdDoc.mStdDoc.ErrorString());
                        success = false;
                        break;
                    }
                }
                // The temporary document is closed and the field cleared only when no exception
                // escaped. Each FindCenterburst therefore needs a fresh LoadCenterBurstMethod;
                // calling it again without one throws on the null field inside the try and returns
                // false.
                _centerburstMethodStdDoc.CloseDoc(false, FindCenterBurstWorkingDocument);
                _centerburstMethodStdDoc = null;    
                result = success;

            }
            catch (Exception ex)
            {
                result = false;
                logger.ErrorException("FindCenterburst - imaging", ex);

            }
            return result;
        }

        /// <summary>
        /// Check to see if background is collected after the sample
        /// </summary>
        public override bool BackgroundAfterMode
        {
            get
            {
                // Only exactly 1 reads as true; any other stored value reads as false.
                return _stingrayRapidScan.GetBackgroundAfter() == 1;
            }
            set
            {
                _stingrayRapidScan.SetBackgroundAfter(value ? 1 : 0);
            }
        }

        /// <summary>
        /// Gets of sets the time resolution at which collection of spectra should occur
        /// </summary>
        public override double TimeResolution
        {
            get
            {
                return _stingrayRapidScan.DelayBetweenSpectra;
            }
            set
            {
                _stingrayRapidScan.DelayBetweenSpectra = value;
            }
        }

        /// <summary>
        /// Gets or sets the initial delay before collection will begin (in minutes)
        /// </summary>
        public override double InitialDelay
        {
            get
            {
                return _stingrayRapidScan.DelayBeforeStart;
            }
            set
            {
                _stingrayRapidScan.DelayBeforeStart = value;
            }
        }

        /// <summary>
        /// Gets and sets the undersampling ratio to be used.
        /// </summary>
        public override string UDR
        {
            get
            {
                return _stingrayRapidScan.UnderSamplingRatio;
            }
            set
            {
                _stingrayRapidScan.UnderSamplingRatio = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of spectra to be collected
        /// </summary>
        public override int NoOfSpectraToCollect
        {
            get
            {
                return _stingrayRapidScan.TotalNumberOfSpectra;
            }
            set
            {
                _stingrayRapidScan.TotalNumberOfSpectra = value;
            }
        }

        /// <summary>
        /// shows the ResPro setup dialog for data reprocessing
        /// </summary>
        public override void ShowTransformSetupDialog(int i)
        {
            ((ITransform)_stingrayRapidScan.Operations(i)).ShowSetupDialog();
        }

        /// <summary>
        /// Sets the scan range using loaded truncation methods
        /// </summary>
        public override void SetScanRangeFromTruncate()
        {
            _stingrayRapidScan.SetScanRangeFromTruncate();
        }

        /// <summary>
        ///  This copies the public static fields of a type into the matching writable properties of an object.
        ///  Not a true copy, but a map operation of compatible parameters.
        /// </summary>
        /// <param name="fixedParameters">from class</param>
        /// <param name="toClass">to class</param>
        public override void SetImagingFixedParameters(Type fixedParameters, object toClass)
        {
            // Only public static fields are used. Each value goes to the public property with
            // exactly the same name, and fields without a writable match are skipped.
            FieldInfo[] fiArr = fixedParameters.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            string valueName = "None";
            string valueType = "None";
            try
            {
                // One exception ends the loop, so fields after the failing one are not copied.
                foreach (FieldInfo fi in fiArr)
                {
                    valueName = fi.Name;
                    valueType = fi.GetType().FullName;
                    // A static field is read, so the target argument is ignored.
                    object theValue = fi.GetValue(fixedParameters);
                    Type toType = toClass.GetType();
                    System.Reflection.PropertyInfo anInfo = toType.GetProperty(valueName);
                    if (anInfo != null && anInfo.CanWrite)
                    {
                        // It is matched name, and it is writeable.
                        anInfo.SetValue(toClass, theValue, null);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.ErrorException(string.Format("SetImagingFixedParameters: Failed to copy a parameter:Name={0};type={1}", valueName, valueType), ex);
            }
        }

        /// <summary>
        /// Gets the current zero filling factor
        /// </summary>
        public override string ZeroFillingFactor
        {
            get
            {
                string returnValue = "";
                ICompute compute;
                try
                {
                    // A missing Compute operation and a failing lookup both give an empty string.
                    compute = (ICompute)_stingrayRapidScan.Operations("Compute");
                }
                catch (Exception)
                {
                    compute = null;
                }
                if (compute != null)
                {
                    returnValue = compute.ZeroFillingFactor;
                }
                return returnValue;
            }
        }


        /// <summary>
        /// Loads a method by the specified name
        /// </summary>
        /// <param name="name">Name of the method to load</param>
        public override void LoadMethod(string name)
        {
            try
            {
                // A null or empty name is ignored without error.
                if (!string.IsNullOrEmpty(name))
                {
                    string notes;
                    _stingrayRapidScan.LoadCLMFile(name, out notes);
                    MethodNotes = notes;
                    // Reloads the decoder state and the background properties for the newly loaded
                    // method.
                    Load();
                }
            }
            catch (Exception ex)
            {
                logger.ErrorException("Could not load imaging method" + ex.Message, ex);
                // Unlike the collection methods, load failures are rethrown to the caller after
                // logging.
                throw;
            }
        }

        /// <summary>
        /// Name assigned to the sample by default when collected
        /// </summary>
        public override string SampleName
        {
            get { return _stingrayRapidScan.DefaultScanName; }
            set { _stingrayRapidScan.DefaultScanName = value; }
        }

        /// <summary>
        /// Name assigned to the background by default when collected
        /// </summary>
        public override string BackgroundName
        {
            get { return _stingrayRapidScan.DefaultBackgroundName; }
            set { _stingrayRapidScan.DefaultBackgroundName = value; }
        }

        /// <summary>
        /// Comment assigned to the sample by default when collected
        /// </summary>
        public override string SampleNotes
        {
            get { return _stingrayRapidScan.SampleComment; }
            set { _stingrayRapidScan.SampleComment = value; }
        }

        /// <summary>
        /// Comment assigned to the backghround by default when collected
        /// </summary>
        public override string BackgroundNotes
        {
            get { return _stingrayRapidScan.BackgroundComment; }
            set { _stingrayRapidScan.BackgroundComment = value; }
        }


        /// <summary>
        /// Speed at mirror moves in mm/sec
        /// </summary>
        public override string Speed
        {
            get { return _stingrayRapidScan.Speed; }
            set { _stingrayRapidScan.Speed = value; }
        }

        /// <summary>
        /// When Checked, the Symmetry is "SYM", otherwise, it is "ASYM" see Symmetric Checkbox in Scope Parameters (ResPro)
        /// </summary>
        public override bool Symmetric
        {
            // Only exactly "SYM" reads as true.
            get { return _stingrayRapidScan.Symmetry == "SYM"; }
            set { _stingrayRapidScan.Symmetry = value ? "SYM" : "ASYM"; }
        }

        /// <summary>
        /// Wavenumber of last filter to 'cut off' spectrum data
        /// </summary>
        public override string FilterChoice
        {
            get { return _stingrayRapidScan.Filter; }
            set { _stingrayRapidScan.Filter = value; }
        }


        /// <summary>
        /// Gets or sets the Nominal laser frequency of Stingray hardware
        /// </summary>
        public override double ELWN 
        {
            get { return _stingrayRapidScan.EffectiveLaserWavenumber;}
            set { _stingrayRapidScan.EffectiveLaserWavenumber = value; }
        }

        /// <summary>
        /// Type of Sensitivity desired (NORMAL/EXTENDED)
        /// </summary>
        public override string Sensitivity
        {
            get { return _stingrayRapidScan.Sensitivity; }
            set { _stingrayRapidScan.Sensitivity = value; }
        }

        /// <summary>
        /// Fpa Fov
        /// </summary>
        public override string FpaFov
        {
            get { return _stingrayRapidScan.Microscope.FpaFov; }
            set { _stingrayRapidScan.Microscope.FpaFov = value; }
        }

        /// <summary>
        /// Microscope Detector
        /// </summary>
        public override string MicroscopeDetector
        {
            get { return _stingrayRapidScan.Microscope.MicroscopeDetector; }
            set { _stingrayRapidScan.Microscope.MicroscopeDetector = value; }
        }

        /// <summary>
        /// Optics Mode
        /// </summary>
        public override string OpticsMode
        {
            get { return _stingrayRapidScan.Microscope.OpticsMode; }
            set { _stingrayRapidScan.Microscope.OpticsMode = value; }
        }

        /// <summary>
        /// Atr mode
        /// </summary>
        public override string AtrMode
        {
            get { return _stingrayRapidScan.Microscope.AtrMode; }
            set { _stingrayRapidScan.Microscope.AtrMode = value; }
        }

        /// <summary>
        /// Side Port
        /// </summary>
        public override string SidePort
        {
            get { return _stingrayRapidScan.Microscope.SidePort; }
            set { _stingrayRapidScan.Microscope.SidePort = value; }
        }

        /// <summary>
        /// Visual Scope Objective
        /// </summary>
        public override string VisScopeObjective
        {
            get { return _stingrayRapidScan.Microscope.VisScopeObjective; }
            set { _stingrayRapidScan.Microscope.VisScopeObjective = value; }
        }

        /// <summary>
        /// IR Scope Objective
        /// </summary>
        public override string IrScopeObjective
        {
            get { return _stingrayRapidScan.Microscope.IRScopeObjective; }
            set { _stingrayRapidScan.Microscope.IRScopeObjective = value; }
        }

        /// <summary>
        /// AutoCaptureImage setting
        /// </summary>
        public override bool AutoCaptureImage
        {
            get { return _stingrayRapidScan.AutoCaptureImage == 1; }
            set { _stingrayRapidScan.AutoCaptureImage = value ? 1 : 0; }
        }
        /// <summary>
        /// PassThrough Mode
        /// </summary>
        public override bool PassThrough
        {
            // Compared case-insensitively, and the setter writes "Yes" or "No". A null stored
            // value throws on ToLower.
            get { return _stingrayRapidScan.Microscope.PassThrough.ToLower() == "yes"; }
            set { _stingrayRapidScan.Microscope.PassThrough = value ? "Yes" : "No"; }
        }

        /// <summary>
        /// Saves the currently selected parameters to a CLM method
        /// </summary>
        /// <param name="name">The location of the file</param>
        public override void CreateCLMFile(string name)
        {
            try
            {
                // Pushes the current values into the rapid scan first so the file holds them.
                Save();
                _stingrayRapidScan.SaveCLMFile(name, MethodNotes);
            }
            catch (Exception ex)
            {
                logger.ErrorException("Could not save imaging method " + ex.Message, ex);
                // Save failures are rethrown after logging, as in LoadMethod.
                throw;
            }
        }

        /// <summary>
        /// ScanTo property for destination of spectrum data
        /// </summary>
        public override int ScanTo
        {
            get { return _stingrayScanTypeDecoder.ScanTo; }
            set { _stingrayScanTypeDecoder.ScanTo = value; }
        }

        /// <summary>
        /// The ProcessingHistory string sent to RIF.
        /// </summary>
        public override List<string> ProcessingHistory
        {
            get { return _stingrayScanTypeDecoder.ProcessingHistory; }
        }
        /// <summary>
        /// ScanType property for the type of scan to execute
        /// </summary>
        public override ScanType ScanType
        {
            get { return _stingrayScanTypeDecoder.ScanType; }
            set { _stingrayScanTypeDecoder.ScanType = value; }
        }
        /// <summary>
        /// Indicates if Source Aperture is selected
        /// </summary>
        public override bool UsingSourceAperture
        {
            get { return _stingrayRapidScan.SelectedAperture == "APERTURE"; }
            // False selects the Raman emission aperture. Any value other than exactly "APERTURE"
            // reads as false.
            set { _stingrayRapidScan.SelectedAperture = value? "APERTURE" : "RAMAN-EMISSION APERTURE"; }
        }

        /// <summary>
        /// Gets or sets the selected Source Aperture value
        /// </summary>
        public override string SourceApertureSelected
        {
            get { return _stingrayRapidScan.Aperture; }
            set { _stingrayRapidScan.Aperture = value; }
        }

        /// <summary>
        /// Gets or sets the selected Raman Emission Aperture value
        /// </summary>
        public override string RamanEmissionApertureSelected
        {
            get { return _stingrayRapidScan.RamanEmissionAperture; }
            set { _stingrayRapidScan.RamanEmissionAperture = value; }
        }

        /// <summary>
        /// Gets or sets Beam Path
        /// </summary>
        public override string BeamPathSelected
        {
            get { return _stingrayRapidScan.Beam; }
            set { _stingrayRapidScan.Beam = value; }
        }

        /// <summary>
        /// Gets or sets selected Beam Splitter value
        /// </summary>
        public override string BeamSplitter
        {
            get { return _stingrayRapidScan.BeamSplitter; }
            set { _stingrayRapidScan.BeamSplitter = value; }
        }



        /// <summary>
        /// Gets or sets selected IR Source value
        /// </summary>
        public override string IRSourceSelected
        {
            get { return _stingrayRapidScan.Source; }
            set { _stingrayRapidScan.Source = value; }
        }

        /// <summary>
        /// Gets or sets source selected
        /// </summary>
        public override string SignalPath
        {
            get { return _stingrayRapidScan.Signal; }
            set { _stingrayRapidScan.Signal = value; }
        }

        /// <summary>
        /// Gets or Sets Gain Range Radius
        /// </summary>
        public override string GainRangeRadius
        {
            get { return _stingrayRapidScan.GainRangeRadius; }
            set { _stingrayRapidScan.GainRangeRadius = value; }
        }

        public override bool InsertPolystyeneSample
        {
            get { return _stingrayRapidScan.PolyFlipperIn == 1; }
            set { _stingrayRapidScan.PolyFlipperIn = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets Source Power
        /// </summary>
        public override string SourcePower
        {
            get { return _stingrayRapidScan.Power; }
            set { _stingrayRapidScan.Power = value; }
        }

        /// <summary>
        /// Gets or sets the name of the sample accessory that is used for collecting samples
        /// </summary>
        /// <remarks>Based on a standard accessory</remarks>
        public override string SampleAccessoryName
        {
            get { return _stingrayRapidScan.SampleCompartmentAccessory; }
            set { _stingrayRapidScan.SampleCompartmentAccessory = value; }
        }

        public override UInt32 SampleAccessoryID
        {
            // Parse throws FormatException for an empty or non-numeric ID, and OverflowException
            // for negative values or values above 4294967295.
            get { return UInt32.Parse(_stingrayRapidScan.SampleCompartmentAccessoryID); }
            set { _stingrayRapidScan.SampleCompartmentAccessoryID = value.ToString(""); }
        }
         

        /// <summary>
        /// Gets or sets the current attenuator, used for defining amount of IR that can be used.
        /// </summary>
        /// <remarks>Based on a standard accessory</remarks>
        public override string AttenuatorSelected
        {
            get { return _stingrayRapidScan.BeamAttenuator; }
            set { _stingrayRapidScan.BeamAttenuator = value; }
        }

        /// <summary>
        /// Gets or sets the type of detector to use for collecting sample data
        /// </summary>
        /// <remarks>Based on a standard accessory</remarks>
        public override string DetectorSelected
        {
            get { return _stingrayRapidScan.Detector; }
            set { _stingrayRapidScan.Detector = value; }
        }

        /// <summary>
        /// Gets or sets the bool value to enable or disable accessory mismatch warning dialog displayed
        /// by Stingray
        /// </summary>
         public override bool NotifyChangeWarning
         {
            // Compared case-insensitively, and a null stored value throws on ToLower. The setter
            // writes "Yes" or "No".
            get { return _stingrayRapidScan.DialogIfAccNotMatching.ToLower() == "yes"; }
            set { _stingrayRapidScan.DialogIfAccNotMatching = value ? "Yes" : "No"; }
         }

        /// <summary>
        /// Gets or sets the name of the sample data file to be collected, excludind the path.
        /// </summary>
        public override string ScanFileName
         {
             get { return _stingrayRapidScan.ScanFileName; }
             set { _stingrayRapidScan.ScanFileName = value; }
         }

        /// <summary>
        /// Gets or sets the location of the Library Digestion StingRay file.
        /// </summary>
        /// <remarks>Not a system generated file.  All such files are maintained by the use as a store location
        /// for methods and instrument parameters that user's would like to preserve.</remarks>
        public override string StingrayFileName
        {
            get { return _stingrayRapidScan.StingrayFileName; }
            set { _stingrayRapidScan.StingrayFileName = value; }
        }

        /// <summary>
        /// Creates a new document with the given name
        /// </summary>
        public override string DocFileName
        {
            set
            {
                  // Set-only. It acts on whichever document _stdDoc holds, which each Collect
                  // method replaces with the current one.
                  _stdDoc.CreateDocument(value);
            }
        }
        /// <summary>
        /// Gets or sets whether or not the software start trigger is enabled.
        /// </summary>
        public override bool ButtonStart
        {
            get { return _stingrayRapidScan.TriggeredStart == 1; }
            set { _stingrayRapidScan.TriggeredStart = value? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets whether or not any external hardware triggers are enabled.
        /// </summary>
        public override bool TriggeredIn
        {
            get { return _stingrayRapidScan.TriggeredIn == 1; }
            set { _stingrayRapidScan.TriggeredIn = value? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets whether or not the Stingray should emit a trigger on scan completion.
        /// </summary>
        public override bool TriggeredOut
        {
            get { return _stingrayRapidScan.TriggeredOut == 1; }
            set { _stingrayRapidScan.TriggeredOut = value? 1 : 0; }
        }
        /// <summary>
        /// Gets or sets how long Stingray should wait before emitting a hardware trigger on scan.
        /// </summary>
        public override double TimeBeforeTriggerOut
        {
            get { return _stingrayRapidScan.TimeBeforeriggerOut; }
            set { _stingrayRapidScan.TimeBeforeriggerOut = value; }
        }

        /// <summary>
        /// Gets or sets whether or not Dual ADC should be enabled.
        /// </summary>
        public override string DualADCEnabled
        {
            get { return _stingrayRapidScan.DualADC; }
            set { _stingrayRapidScan.DualADC = value; }
        }

        /// <summary>
        /// Gets or sets whether or not the Matching of Appertures and Resolution should be enabled.
        /// </summary>
        public override bool MatchAppertureResolutionEnabled
        {
            get { return _stingrayRapidScan.MatchAppertureResolutionEnabled == 1; }
            set { _stingrayRapidScan.MatchAppertureResolutionEnabled = value? 1: 0; }
        }

        /// <summary>
        /// Sends single parameters to instrument (missing from WinIRPro SDK, but is in internal 
        /// WinIRPro interface()
        /// </summary>
        /// <param name="key">Name of the key to send</param>
        /// <param name="value">Value to send</param>
        public override void SendSingleParamToInstrument(string key, string value)
        {
            _stingrayRapidScan.SendSingleParameterToInstrument(key, value);
        }

        /// <summary>
        /// Instantiates the mosiac object SDK interface. Once instantiated clients can get/set the same
        /// methods.
        /// </summary>
        public override void CreateMosaicObject()
        {
            // Reuses an existing mosaic object instead of creating a second one.
            _mosaic = _stingray.MosaicObject == null ? (IMosaicObject)_stingray.CreateNewMosaicObject() : (IMosaicObject)_stingray.MosaicObject;
        }

        /// <summary>
        /// Gets a refrence to the instatiated WinIRPro mosaic object
        /// </summary>
        public override void GetMosaicObject()
        {
            // Can store null when no mosaic object exists. The MosaicFiles and dataset members
            // need a non-null _mosaic.
            _mosaic = (IMosaicObject)_stingray.MosaicObject;
        }

        /// <summary>
        /// Destroys the mosiac object to release resources
        /// </summary>
        public override void DestroyMosaicObject()
        {
            // _mosaic still refers to the destroyed object. Call CreateMosaicObject or
            // GetMosaicObject before using the mosaic file members again.
            _stingray.DestroyMosaicObject();
        }


        /// <summary>
        /// Read from the object captured in the constructor, not from the current rapid scan.
        /// </summary>
        public override string StingRayName {get { return _stingray.Name; } }

        /// <summary>
        /// Gets the type of FPA Camera of an attached Golden Gate
        /// </summary>
        public override string FpaCameraType { get { return _stingray.FPACameraType; } }

        /// <summary>
        /// Gets the serial number of an attached Golden Gate
        /// </summary>
        public override string FpaCameraSerialNumber { get { return _stingray.FPACameraSerialNumber; } }

        /// <summary>
        /// Gets the X size in pixels of a Golden Gate imaging fpa
        /// </summary>
        public override string FpaCameraPixelsX { get { return _stingray.FPACameraSizeX; } }

        /// <summary>
        /// Gets the Y size in pixels of a Golden Gate imaging fpa
        /// </summary>
        public override string FpaCameraPixelsY { get { return _stingray.FPACameraSizeY; } }

        /// <summary>
        /// Gets the temperature of a Golden Gate imaging fpa
        /// </summary>
        public override string FpaTemperatureDegC { get { return _stingray.FPATemperature; } }

        /// <summary>
        /// Gets the integration time in ms of a Golden Gate imaging fpa
        /// </summary>
        public override string FpaIntegrationTimeMs { get { return _stingray.FPAIntegrationTime; } }



        /// <summary>
        /// Gets or sets the mosaic X axis tile size
        /// </summary>
        public override string MosaicTilesX { get { return _stingray.MosaicTilesX; } set { _stingray.MosaicTilesX = value; } }

        /// <summary>
        /// Gets or sets the mosaic Y axis tile size
        /// </summary>
        public override string MosaicTilesY { get { return _stingray.MosaicTilesY; } set { _stingray.MosaicTilesY = value; } }

        /// <summary>
        /// Gets or sets the pixel aggregation size (in pixels)
        /// </summary>
        public override string PixelAggregationSize { get { return _stingray.PixelAggregationSize; } set { _stingray.PixelAggregationSize = value; } }

        /// <summary>
        /// Gets the is mosaic flag
        /// </summary>
        public override string IsMosaic { get { return _stingray.IsMosaic; } }

        /// <summary>
        /// Gets or sets the mosaic X axis file size
        /// </summary>
        public override string MosaicFilesX { get { return _mosaic.MosaicExtentX; } set { _mosaic.MosaicExtentX = value; } }

        /// <summary>
        /// Gets or sets the mosaic Y axis file size
        /// </summary>
        public override string MosaicFilesY { get { return _mosaic.MosaicExtentY; } set { _mosaic.MosaicExtentY = value; } }

        /// <summary>
        /// Gets or sets the mosaic existing dataset full path
        /// </summary>
        public override string MosaicDatasetFullPath { get { return _mosaic.DatasetFullName; } set { _mosaic.DatasetFullName = value; } }


        /// <summary>
        /// Copies by property name from the IScan onto the Stingray scan; the skip rules are those
        /// of CopyClassPropertiesToComObjectProperties.
        /// </summary>
        private void CopyAllParameters(IScan scan, IStingrayRapidScan stingScan)
        {
            CopyClassPropertiesToComObjectProperties(scan, stingScan);
        }

        // This function is unused, but may be useful later.
        private void CopyComObjectProperties(Type objectType, object fromComObject, object toComObject)
        {
            // The property list comes from objectType, but values are read and written by
            // late-bound name on the actual objects.
            System.Reflection.PropertyInfo[] ppInfos = objectType.GetProperties();
            try
            {
                foreach (System.Reflection.PropertyInfo propInfo in ppInfos)
                {
                    string valueName = propInfo.Name;
                    string valueType = propInfo.PropertyType.FullName;
                    if (propInfo.CanRead && valueType != "System.Object")
                    {
                        // Then we should be able to read the value, and copy it to the new object type.
                        object theValue = fromComObject.GetType().InvokeMember(propInfo.Name, System.Reflection.BindingFlags.GetProperty, null, fromComObject, null);
                        
                        // Null source values are skipped, as are targets whose current value reads
                        // as null.
                        if(theValue != null)
                        {
                            object invalidTest = toComObject.GetType().InvokeMember(propInfo.Name, System.Reflection.BindingFlags.GetProperty, null, toComObject, null);
                            // A failed write is logged and that property is skipped. A failure
                            // while reading stops the whole copy in the outer catch.
                            try
                            {
                                if (invalidTest != null && propInfo.CanWrite)
                                {
                                    // Only attempt to write to those options that can be written.
                                    toComObject.GetType().InvokeMember(propInfo.Name, System.Reflection.BindingFlags.SetProperty, null, toComObject, new object[] { theValue });
                                }
                            }
                            catch (Exception ex)
                            {   // take the exception and move on.
                                logger.Info(string.Format("CopyComObjectProperties: Failed to write a parameter:Name={0};type={1}", valueName, valueType),
                                            ex);
                            }
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                logger.ErrorException("CopyComObjectProperties: Error", ex);
            }

        }


        /// <summary>
        /// This copies the readable properties of an object into the matching properties of a COM object.
        /// Not a true copy, but a map operation of compatible parameters.
        /// </summary>
        /// <param name="classObject">the object</param>
        /// <param name="comObject">the com object</param>
        /// <param name="dbgReport">The debug output log</param>
        private void CopyClassPropertiesToComObjectProperties(object classObject, object comObject,
                                                          ICollection<string> dbgReport = null)
        {
            // Properties of type System.Object are skipped, and a target whose current value reads
            // as null is left untouched. Null source values are still written.
            PropertyInfo[] propInfos = classObject.GetType().GetProperties();
            string valueName = "None";
            string valueType = "None";
            try
            {
                // Has no per-property catch, so the first failing property stops the loop; the
                // logged name and type identify it.
                foreach (PropertyInfo propInfo in propInfos)
                {
                    valueName = propInfo.Name;
                    valueType = propInfo.PropertyType.FullName;
                    if (propInfo.CanRead && valueType != "System.Object")
                    {
                        // Then we should be able to read the value, and copy it to the new object type.
                        object theValue = propInfo.GetValue(classObject, null);
                        if (dbgReport != null)
                        {
                            // The entry is added before the write is attempted, so the report also
                            // lists properties that end up skipped.
                            dbgReport.Add(string.Format("{0}={1}:type={2}", propInfo.Name, theValue, valueType));
                        }

                        object invalidTest = comObject.GetType().InvokeMember(propInfo.Name, BindingFlags.GetProperty, null, comObject, null);
                        if (invalidTest != null && propInfo.CanWrite)
                        {
                            // Only attempt to write to those options that can be written.
                            comObject.GetType().InvokeMember(propInfo.Name, BindingFlags.SetProperty, null, comObject, new[] { theValue });
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                logger.ErrorException(string.Format("CopyClassPropertiesToComObjectProperties: Failed to copy a parameter:Name={0};type={1}", valueName,
                                valueType),
                            ex);
            }
        }

    }

    /// <summary>
    /// Test of ScanResproService class
    /// </summary>
    [TestFixture]
    public class CommonSettingsResproServiceTest
    {
        /// <summary>
        /// The name the parse is expected to return once the parenthesized suffix is removed.
        /// </summary>
        private readonly string _testfile = DataDirectories.GetResolutionSampleDataPath() + @"\poly.bsp";
        private ScanResproService _resPro;

        [SetUp]
        public void Setup()
        {
            ITalkToRespro toRespro = TalkToResProFactory.talkToResPro;
            // Builds a new base-class service for each test, bound to the scan and current
            // document of the shared factory connection.
            _resPro = new ScanResproService(toRespro.TheScan, toRespro.Get_CurrentDoc_Wrapped());

        }
        [Test]
        public void SaveasCLMTest()
        {
           
            // The offsets make the saved counts differ from the loaded ones. The second change
            // before LoadMethod checks that the reload restores the file's values.
            int backgroundScans = _resPro.BackgroundScanNumber + 2;
            int sampleScans = _resPro.SampleScanNumber + 3;
            _resPro.BackgroundScanNumber = backgroundScans;
            _resPro.SampleScanNumber = sampleScans;
            // A relative name, so the file is written in the working directory.
            _resPro.CreateCLMFile("SaveCLMTest.clm");
            _resPro.BackgroundScanNumber = backgroundScans + 2;
            _resPro.SampleScanNumber = sampleScans + 3;
            _resPro.LoadMethod("SaveCLMTest.clm");
            Assert.AreEqual(backgroundScans, _resPro.BackgroundScanNumber);
            Assert.AreEqual(sampleScans, _resPro.SampleScanNumber);


        }

        [Test]
        public void ParseBSP()
        {
            // The count is expected to be the number in parentheses plus one: "(2)" gives 3 and
            // "(341)" gives 342, with the name returned without the suffix.
            string filepath = DataDirectories.GetResolutionSampleDataPath() + @"\poly.bsp(2)";
            string fileName;
            int fileCount;
            ScanResproService.ParseBSPFileName(filepath, out fileName, out fileCount);
            Assert.AreEqual(_testfile, fileName);
            Assert.AreEqual(3, fileCount);
            filepath = DataDirectories.GetResolutionSampleDataPath() + @"\poly.bsp(341)";
            ScanResproService.ParseBSPFileName(filepath, out fileName, out fileCount);
            Assert.AreEqual(_testfile, fileName);
            Assert.AreEqual(342, fileCount);
        }
        [Test]
        public void BadParseBSP()
        {
            // Without a parenthesized suffix, the count is expected to be -1.
            string filepath = DataDirectories.GetResolutionSampleDataPath() + @"\poly.bsp";
            string fileName;
            int fileCount;
            ScanResproService.ParseBSPFileName(filepath, out fileName, out fileCount);
            Assert.AreEqual(-1, fileCount);
        }
    }
}
