/*
 * Base for the calibration wizard's page view models. It holds the shared calibration model and
 * the wizard view model, and it gives pages helpers for reaching hardware. MakeMicroscopeObject
 * creates and initializes a microscope object once and keeps it in _garreNo, which
 * PutMicroscopeInIrMode and the GARRENO property then use. MakeVisibleCaptureObject replaces a
 * page's capture with a new VisCapture drawn into a PictureBox. AdjustLiveImageHostSize sizes the
 * hosting control to that capture's raw image, capped at 1440 by 1080, and pages supply Capture,
 * DisplayName and IsValid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using Agilent.Ftir.Imaging.ImageCapture;
using CalibrationApp.Model;
using CalibrationApp.Resources;
using interop.garreno;
using NLog;

namespace CalibrationApp.ViewModel
{
    /// <summary>
    /// The base class for all the wizard page models' classes
    /// </summary>
    public abstract class CalWizardViewModelBase : INotifyPropertyChanged
    {
     
        #region delclarations
        public abstract ICapture Capture { get; }

        public abstract String DisplayName { get; }
        #endregion

        #region constructor
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="calibration">The image calibration model</param>
        /// <param name="calWizardViewModel">The wizard view model</param>
        protected CalWizardViewModelBase(ICalibration calibration, ICalWizardViewModel calWizardViewModel)
        {
            _calibration = calibration;
            _calViewModel = calWizardViewModel;
        }
        #endregion constructor

        #region Private Members
        private readonly ICalibration _calibration;
        protected ICalWizardViewModel _calViewModel;
        /// <summary>
        /// An instance field, so each page object caches its own microscope object.
        /// </summary>
        protected Microscope600 _garreNo;

        #endregion

        #region Methods
        /// <summary>
        /// Does nothing here; the shutdown work comes from pages that override it.
        /// </summary>
        public virtual void ShutdownStageCalibration()
        {
            
        }

        public ICalibration ImageCalibration {get { return _calibration; }}

        internal abstract bool IsValid();

        /// <summary>
        /// Returns true unless a page overrides it.
        /// </summary>
        internal virtual bool IsPreviousPageValid()
        {
            return true;
        }

        /// <summary>
        /// Returns the cached object when one exists. _garreNo is assigned only after Initialize
        /// succeeds, so a failed attempt leaves it null and the next call tries again. Failures are
        /// logged and rethrown, except when CmdLineParser.IsDebug is set, where null is returned.
        /// </summary>
        protected Microscope600 MakeMicroscopeObject()
        {
            Microscope600 retVal = null;
            try
            {
                if (_garreNo == null)
                {
                    logger.Info("About to make a new microscope object");
                    Microscope600 microscope = new Microscope600();
                    microscope.Initialize();
                    _garreNo = microscope;
                }

                retVal = _garreNo;
            }
            catch (Exception ex)
            {
                logger.ErrorException("MakeMicroscopeObject() " + Strings.CalWizard_ERR_UnableToCreateGARRENO, ex);
                if (!CmdLineParser.IsDebug)
                {
                    throw;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Logs an error only when the capture is null.
        /// </summary>
        protected bool IsVisCaptureNotNull(ICapture visCapture)
        {
            if (visCapture == null)
            {
                logger.Error(Strings.CalWizard_Err_UnableToMakeVISCaptureObject);
            }

            return (visCapture != null);
        }

        /// <summary>
        /// Does nothing until MakeMicroscopeObject has produced an object. A failing Scan call is
        /// logged and shown, but not rethrown.
        /// </summary>
        protected void PutMicroscopeInIrMode()
        {
            
            if (_garreNo != null)
            {
                try
                {
                    // Change to IR-mode
                    logger.Info("CalCapturePerformNucModel About to call _garreNo.Scan(UmaScantypeSetup);");
                    _garreNo.Scan(UmaScantypeSetup);
                }
                catch (Exception ex)
                {
                    logger.ErrorException(Strings.CalWizardView_UnableToPutMicroscopeIntoIR, ex);
                    MessageBox.Show(Strings.CalWizardView_UnableToPutMicroscopeIntoIR + Strings.OneSpace + ex.Message, Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        /// <summary>
        /// Any existing capture is shut down first. Clearing the parameter only clears the local
        /// copy, so the caller must replace its own reference with the return value. The result
        /// stays null unless the VisCapture constructor reports success through captureOk.
        /// </summary>
        protected ICapture MakeVisibleCaptureObject(ICapture visCapture, PictureBox liveImage)
        {
            bool captureOk = false;
            ICapture retVal = null;
            try
            {
                if (visCapture != null)
                {
                    visCapture.ShutDown();
                    visCapture = null;
                }
                if (visCapture == null)
                {
                    retVal = new VisCapture(liveImage.Handle, liveImage.Width, liveImage.Height,
                        0, ref captureOk );
                }
            }
            catch (Exception ex)
            {
                logger.ErrorException(Strings.CalWizard_Err_UnableToMakeVISCaptureObject, ex);
                MessageBox.Show(Strings.CalWizard_Err_UnableToMakeVISCaptureObject + Strings.OneSpace + ex.Message, Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                captureOk = false;
            }
            finally
            {
                if (!captureOk)
                {
                    retVal = null;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Does nothing if either argument is null. It warns once if either side exceeds the limit,
        /// then clamps each side on its own; for example, 1920 x 1080 becomes 1440 x 1080 with a
        /// warning.
        /// </summary>
        protected void AdjustLiveImageHostSize(WindowsFormsHost liveImageHost, ICapture liveCapture)
        {
            if (liveCapture != null && liveImageHost != null)
            {
                liveImageHost.Width = liveCapture.GetRawImageSizeX();
                liveImageHost.Height = liveCapture.GetRawImageSizeY();

                // Make sure the image dimensions are within limits:
                if (liveImageHost.Width > 1440 || liveImageHost.Height > 1080)
                {
                    string message =
                        "Warning: Live image size: [{0} x {1}]\ngreater than maximum allowed : [{2}x{3}]\n" +
                        "Setting to Maximum Size";

                    message = string.Format(message, liveImageHost.Width, liveImageHost.Height, 1440, 1080);
                    MessageBox.Show(message, "Maximum Image Size exceeded", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
                if (liveImageHost.Width > 1440) liveImageHost.Width = 1440;
                if (liveImageHost.Height > 1080) liveImageHost.Height = 1080;
            }
        }
        #endregion

        #region Properties
        public bool IsCurrentPage
        {
            get { return _isCurrentPage; }
            set
            {
                // Only a real change raises PropertyChanged, so setting the same value again is
                // silent.
                if (value != _isCurrentPage)
                {
                    _isCurrentPage = value;
                    OnPropertyChanged("IsCurrentPage");
                }
            }
        }

        public Microscope600 GARRENO
        {
            get { return _garreNo;}
        }
        #endregion

        #region members
        private bool _isCurrentPage;
        /// <summary>
        /// Scan type codes passed to Scan. Only the setup code is used in this class, to switch the
        /// microscope to IR mode.
        /// </summary>
        protected const short UmaScantypeSetup = 2;
        protected const short UmaScantypeScan = 0;
        protected const short UmaScantypeBackground = 1;
        protected const short UmaScantypeStopScan = 3;
        /// <summary>
        /// Static, so every page shares one logger.
        /// </summary>
        protected static Logger logger = LogManager.GetLogger("ImagingEnhancement");
        #endregion
        
        #region INotifyProperyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so that pages can add their own handling when a property changes.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        }
        #endregion
    }
}
