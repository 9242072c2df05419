using System;
using System.Collections.Generic;
using System.ComponentModel;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalibrationApp.Resources;
using CalibrationApp.Model;
using System.Windows.Markup;

namespace CalibrationApp.ViewModel
{
    /// <summary>
    /// Wizard view model. Pages are built on first access from the command-line mode, and finishing
    /// or cancelling shuts down every page's capture device.
    /// </summary>
    public class CalWizardViewModel : INotifyPropertyChanged, ICalWizardViewModel
    {

        #region Fields

        ImageCalibration _calibration;

        /// <summary>
        /// Current Page in the wizard
        /// </summary>
        CalWizardViewModelBase _currentPage;
        /// <summary>
        /// Cancel Button command
        /// </summary>
        RelayCommand _cancelCommand;
        /// <summary>
        /// Button to move to next page
        /// </summary>
        RelayCommand _moveNextCommand;
        /// <summary>
        /// Button to move to last page
        /// </summary>
        RelayCommand _movePreviousCommand;
        #endregion

        /// <summary>
        /// Group of pages in the wizard
        /// </summary>
        ReadOnlyCollection<CalWizardViewModelBase> _pages;

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public CalWizardViewModel()
        {
            try
            {
                // Must come first: every page is constructed with Calibration, so it has to exist
                // before Pages is read.
                _calibration = new ImageCalibration();
                // Must run before Pages is read, because page creation uses
                // CmdLineParser.IsATRMode.
                CmdLineParser.Parse(Environment.GetCommandLineArgs());
                // Reading Pages here creates the pages, so creation failures land in the catch
                // below.
                if (Pages != null)
                {
                    CurrentPage = Pages[0];
                }
            }
            catch(Exception e)
            {
                // Any construction failure ends the process. XAML parse errors get their own
                // message; everything else gets the generic one.
                if (e is XamlParseException)
                    logger.ErrorException(Properties.Resources.XMLParseError, e);
                else
                    logger.ErrorException(Properties.Resources.CalibrationInitializationError, e);
                if (e is XamlParseException)
                    MessageBox.Show(Properties.Resources.XMLParseError, Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show(Properties.Resources.CalibrationInitializationError, Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                //Close Lancer Control as initialization failed
                new CloseByAppName("Lancer Control");
                // Exits with code 0 even on failure, so the constructor never returns a half-built
                // wizard.
                Environment.Exit(0);
            }
        }

        #endregion

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new RelayCommand(CancelOrder);
                }
                return _cancelCommand;
            }
        }

        /// <summary>
        /// Cancels the calibration.
        /// </summary>
        void CancelOrder()
        {
            // Calibration returns null to RequestClose handlers after a cancel.
            _calibration = null;
            OnRequestClose();
        }

        /// <summary>
        /// Gets the move previous command.
        /// </summary>
        /// <value>The move previous command.</value>
        public System.Windows.Input.ICommand MovePreviousCommand
        {
            get
            {
                if (_movePreviousCommand == null)
                {
                    _movePreviousCommand = new RelayCommand(
                        MoveToPreviousPage,
                        () => CanMoveToPreviousPage);
                }
                return _movePreviousCommand;
            }
        }

        /// <summary>
        /// Can the user move to the previous page?
        /// </summary>
        bool CanMoveToPreviousPage
        {
            get
            {
                int index = CurrentPageIndex;
                // -1 means there is no current page (or it is not in Pages), and 0 is the first
                // page. Neither can go back.
                if (index <= 0)
                    return false;

                // If the previous page is invalid, we can't move to it!
                return CurrentPage.IsPreviousPageValid();


            }
        }

        /// <summary>
        /// Moves to previous page.
        /// </summary>
        void MoveToPreviousPage()
        {
            // Re-checked because the command can be executed without consulting CanExecute.
            if (CanMoveToPreviousPage)
                CurrentPage = Pages[CurrentPageIndex - 1];
        }

        /// <summary>
        /// Gets the move next command.
        /// </summary>
        /// <value>The move next command.</value>
        public System.Windows.Input.ICommand MoveNextCommand
        {
            get
            {
                if (_moveNextCommand == null)
                {
                    _moveNextCommand = new RelayCommand(
                        MoveToNextPage,
                        () => CanMoveToNextPage);
                }
                return _moveNextCommand;
            }
        }

        /// <summary>
        /// Validate the properties on the current page.
        /// </summary>
        bool CanMoveToNextPage
        {
            get
            {
                if (CurrentPage == null)
                    return false;

                return CurrentPage.IsValid();
            }
        }

        /// <summary>
        /// Moves to the next page.
        /// </summary>
        void MoveToNextPage()
        {
            // Same guard as the command's CanExecute, repeated for direct calls.
            if (CanMoveToNextPage)
            {
                int index = CurrentPageIndex;
                // On the last page, Next finishes the wizard instead of advancing.
                if (index < Pages.Count - 1)
                {
                    // Move to the next page.
                    CurrentPage = Pages[index + 1];
                }
                else
                {
                    // No more pages, so finish the wizard. Finish on the IR target page means both
                    // stage results were accepted; ATR has no target pages, manual mode may skip
                    // them.
                    if (!CmdLineParser.IsATRMode && !CmdLineParser.IsManualMode)
                        _calibration.WriteStageCalibrations();
                    OnRequestClose();
                }
            }
        }

        /// <summary>
        /// Gets the calibration, which is the object-of-interest in this view model.
        /// </summary>
        public ImageCalibration Calibration
        {
            get { return _calibration; }
        }

        /// <summary>
        /// Gets/sets the page currently being displayed by the wizard.
        /// </summary>
        public CalWizardViewModelBase CurrentPage
        {
            get { return _currentPage; }
            private set { SetTheCurrentPage(value); }
        }

        /// <summary>
        /// Sets the current page
        /// </summary>
        /// <param name="thePage">Page to set it to</param>
        void SetTheCurrentPage(CalWizardViewModelBase thePage)
        {
            // Re-setting the same page raises no change events.
            if (thePage == _currentPage)
                return;

            // The old page is cleared before the new one is flagged, so at most one page has
            // IsCurrentPage set.
            if (_currentPage != null)
                _currentPage.IsCurrentPage = false;
            _currentPage = thePage;
            if (_currentPage != null)
                _currentPage.IsCurrentPage = true;
            OnPropertyChanged("CurrentPage");
            // IsOnLastPage is derived from CurrentPage, so bindings must be told it changed too.
            OnPropertyChanged("IsOnLastPage");
            OnPageChanged(new System.EventArgs());
        }

        /// <summary>
        /// Is the current wizard page the last one?
        /// </summary>
        public bool IsOnLastPage
        {
            get
            {
                bool returnValue;

                if (Pages != null)
                {
                    returnValue = CurrentPageIndex == Pages.Count - 1;
                }
                else
                {
                    // With no pages, the wizard counts as being on its last page.
                    returnValue = true;
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Gets the pages in the wizard.
        /// </summary>
        /// <value>The pages.</value>
        public ReadOnlyCollection<CalWizardViewModelBase> Pages
        {
            get
            {
                // Create the pages the first time they are asked for.
                if (_pages == null)
                    CreatePages(CmdLineParser.IsATRMode);

                return _pages;
            }
        }

        /// <summary>
        /// Occurs when [request close].
        /// </summary>
        public event System.EventHandler RequestClose;

        /// <summary>
        /// Occurs when [page changed].
        /// </summary>
        public event EventHandler PageChanged;

        #region Private Methods
        /// <summary>
        /// The default system is HML
        /// However, the EOR system will use ATR pages and the CMP system will use a shortened calibration process
        /// </summary>
        /// <param name="isATRMode"></param>
        void CreatePages(bool isATRMode)
        {
            try
            {
                // The inner handler logs every failure. The outer one logs COM failures a second
                // time. Both rethrow to the constructor's handler.
                try
                {

                    if (isATRMode)
                        CreateATRPages();
                    else
                        CreateDefaultPages();

                }
                catch (Exception e)
                {
                    logger.ErrorException("CreatePages()", e);
                    throw;
                }
            }
            catch (COMException cE)
            {
                logger.ErrorException("CreatePages()", cE);
                throw;
            }
        }

        /// <summary>
        /// to create the pages
        /// </summary>
        void CreateDefaultPages()
        {
            // List order is the wizard order: detector correction, both images, then target
            // alignment for each camera.
            List<CalWizardViewModelBase> pages = new List<CalWizardViewModelBase>
            {
                new CalCapturePerformNucModel(Calibration, this ),
                new CalCaptureVisImageViewModel(Calibration, this ),
                new CalCaptureIRImageViewModel(Calibration, this ),
                new CalCaptureVisTargetViewModel(Calibration, this ),
                new CalCaptureIrTargetViewModel(Calibration, this ),
            };
            _pages = new ReadOnlyCollection<CalWizardViewModelBase>(pages);
        }

        /// <summary>
        /// to create the pages purely for the EOR system, they also work on the CMP (/ATR)
        /// </summary>
        void CreateATRPages()
        {
            // Same first three steps as the default list, with no target alignment pages.
            List<CalWizardViewModelBase> pages = new List<CalWizardViewModelBase>
            {
                new CalCapturePerformNucModel(Calibration, this ),
                new CalCaptureVisImageViewModel(Calibration, this ),
                new CalCaptureIRImageViewModel(Calibration, this ),
            };
            _pages = new ReadOnlyCollection<CalWizardViewModelBase>(pages);
        }

        /// <summary>
        /// The current page index.
        /// </summary>
        int CurrentPageIndex
        {
            get
            {
                if (CurrentPage == null)
                    return -1;

                // Returns -1 if the current page is not one of Pages.
                return Pages.IndexOf(CurrentPage);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:RequestClose"/> event.
        /// </summary>
        void OnRequestClose()
        {
            // Copied to a local so an unsubscribe between the null check and the call cannot cause
            // a null reference.
            EventHandler handler = RequestClose;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            // Runs after the close handlers on both finish and cancel, so handlers still see live
            // capture devices.
            ShutDownCapture();
        }

        /// <summary>
        /// Shutsdown the capture device
        /// </summary>
        void ShutDownCapture()
        {
            // Reads Pages, which builds the pages if they do not exist yet.
            foreach (CalWizardViewModelBase page in Pages)
            {
                if (page.Capture != null)
                {
                    // Exact type match, so subclasses are excluded. The stage is reset before its
                    // capture device is shut down.
                    if (typeof(CalCaptureVisTargetViewModel) == page.GetType())
                    {
                        //reset the stage to faciliate close of the page
                        page.ShutdownStageCalibration();

                    }
                    // Each shutdown is isolated and its exceptions discarded, so one failing
                    // device does not stop the rest from shutting down.
                    try
                    {
                        page.Capture.ShutDown();

                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Throws event indicating the page changed is happening
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnPageChanged(EventArgs e)
        {
            if (PageChanged != null)
                PageChanged(this, e);
        }

        #endregion

        #region Infrastructure

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion // INotifyPropertyChanged Members

        #endregion // Infrastructure

        static readonly NLog.Logger logger = NLog.LogManager.GetLogger("ImagingEnhancement");
    }
}
