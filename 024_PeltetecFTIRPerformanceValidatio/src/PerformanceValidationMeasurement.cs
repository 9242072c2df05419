/*
 * Base class for every performance validation test. It owns the spectral document wrapper and the
 * scan handle, and drives a test through a fixed order. Run stores the output folder, then calls
 * PreCollect and Collect, saves the results file, calls PostCollect and CalculateReportResults,
 * reads model details and the software version, and finally closes the document. Steps check
 * mStopTest, which StopScan may set from another thread, except the save that directly follows
 * Collect. Saved results can instead be reprocessed: ReprocessTestExists checks for the file, and
 * ReprocessTest loads it and reruns the calculations.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using NLog;
using System.Threading;
using ZedGraph;
using Peltetec.Arithmetic;
using System.Runtime.InteropServices;
using WinIRPro;

using Peltetec.FTIR.TalkToResPro;
using Peltetec.FTIR.ApplicationDirectories;
using System.Collections.Generic;
using System.Drawing;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public abstract class PerformanceValidationMeasurement : IDisposable
    {
        #region Member variables

        // Constants
        protected const string METHOD_EXT = ".clm";
        /// <summary>
        /// Extension ResultsFileName adds to TestName to name the saved results document.
        /// </summary>
        protected const string BSP_FILE_EXT = ".bsp";

        // events
        public delegate void PromptUserEvent(MeasurementEventArgs e);

        /// <summary>
        /// Read once in the constructor from the host connection; ModelType and ModelAsFileName use
        /// it.
        /// </summary>
        private readonly FTIRConsts.InstrumentType mModel;
        // Data Members
        protected timepertest mTimePerTest;

        public bool IsSelectedToRun;
        protected string mTestName;
        protected string mStatusText;
        protected string mTreeNodeText;
        /// <summary>
        /// Report for the test, assigned by derived classes; DefaultTestTime, GetReportText,
        /// GetReportSummary and ReportPassed all dereference it without a null check.
        /// </summary>
        protected BaseTestReport mBaseReport;

        /// <summary>
        /// These start as the NotAvailable text, which HasModelName and HasSerialNumber treat as no
        /// value.
        /// </summary>
        private string mSoftwareVerNumber = Resources.NotAvailable;
        private string mModelName = Resources.NotAvailable;
        private string mSerialNumber = Resources.NotAvailable;

        // Dependant members

        public static bool ApplyRedutionFactor = false;

        protected IScan mScan = null;
        protected WrappedBCStdDoc mStdDoc = new WrappedBCStdDoc();
        /// <summary>
        /// Null unless a derived test sets it; SetRepeatMethod skips it while it is null.
        /// </summary>
        protected Dictionary<string, string> mRepeatMethod = null;
        /// <summary>
        /// One static logger shared by every test instance.
        /// </summary>
        static protected Logger logger = LogManager.GetLogger("PerformanceValidation");

        /// <summary>
        /// Delegate fields behind the OnPromptUserAndWait and OnInitialPrompt accessors below.
        /// </summary>
        private event PromptUserEvent PromptUserAndWaitEvent = null;
        private event PromptUserEvent InitialPromptEvent = null;

        private bool mPolyFlipperEnabled = false;

        #endregion // Member variables

        #region Abstract

        public abstract void ClearReport();

        /// <summary>
        /// Takes the host's scan, opens the test's method with the results file as its document,
        /// then applies the specification's method and the repeat method to the scan.
        /// </summary>
        protected virtual void PreCollect()
        {
            mScan = TalkToResProFactory.talkToResPro.TheScan;
            // GetBSPFolder must already hold the output folder, which Run sets before calling
            // this, because the results file path is built from it.
            LoadCLMFile(GetCLMFolder() + "\\" + GetMethodName(), GetBSPFolder + "\\" + ResultsFileName());
            SetMethod();
            // Runs after SetMethod, so a repeat setting overwrites a specification setting with
            // the same key.
            SetRepeatMethod();
        }
        protected abstract void Collect();
        protected abstract void PostCollect();
        protected abstract void Calculate();

        public abstract void CalculateReportResults();

        #endregion Abstract

        #region Constructors and Init

        public PerformanceValidationMeasurement()
        {
            // The host connection must already be up, since the model is fetched during
            // construction.
            this.mModel = TalkToResProFactory.talkToResPro.GetModel();
        }

        public void Initialize()
        {
            // mBaseReport and its specification must exist before this call, because
            // DefaultTestTime reads them; the time estimate is keyed by the model name plus the
            // concrete type name.
            ClearReport();
            mTimePerTest = new timepertest(TalkToResProFactory.talkToResPro.GetModel().ToString() + GetType().ToString(), DefaultTestTime);
        }

        #endregion Constructors and Init

        #region Properties

        public string TestName
        {
            get { return mTestName; }
        }

        public string StatusText
        {
            get
            {
                // Tree node text, when set, takes precedence over the status text.
                if (mTreeNodeText != null)
                {
                    return mTreeNodeText;
                }
                return mStatusText;
            }
        }

        public string TreeNodeText
        {
            get { return mTreeNodeText; }
        }


        #endregion Properties

        #region get/set

        public virtual bool SpecPassFailHidden
        {
            set
            {
                // Ignored while no report is assigned.
                if (mBaseReport != null)
                {
                    this.mBaseReport.SpecPassFailHidden = value;
                }
            }
        }

        public virtual void ChangeMode( bool mode )
        {
            if ( mBaseReport != null && mBaseReport.baseSpecification != null )
            {
                mBaseReport.baseSpecification.FactoryMode = mode;
            }
        }

        public void SetMethod()
        {
            if ( mBaseReport != null && mBaseReport.baseSpecification != null )
            {
                sendMethodToScan( mBaseReport.baseSpecification.Method );
            }
        }

        protected void SetRepeatMethod()
        {
            if ( this.mRepeatMethod != null )
            {
                sendMethodToScan( this.mRepeatMethod );
            }
        }

        protected void sendMethodToScan( Dictionary<string, string> method )
        {
            // Each setting is applied on its own, and a failing key is logged while the rest are
            // still sent. mScan must already be set, as PreCollect does, or every setting fails
            // and is only logged.
            foreach ( KeyValuePair<string, string> kvp in method )
            {
                try
                {
                    mScan.SetSetting( kvp.Key, kvp.Value );
                }
                catch ( Exception ex )
                {
                    string message = "Could not set method parameter, " + kvp.Key + ", to " + kvp.Value;
                    logger.ErrorException( "PerformanceValidationMeasurement.sendMethodToScan(): " + message, ex);
                }
            }
        }

        public BaseTestReport BaseReport
        {
            get
            {
                return this.mBaseReport;
            }
        }

        public virtual bool HasModelName( ref string modelname )
        {
            // Returns false for an empty or NotAvailable value and leaves modelname unchanged; a
            // real value appears only after ExtractModelDetails has read one.
            if ( this.mModelName.Length < 1 || this.mModelName.Equals( Resources.NotAvailable ) )
            {
                return false;
            }
            modelname = this.mModelName;
            return true;
        }

        public virtual bool HasSerialNumber( ref string serialnumber )
        {
            // Same rule as HasModelName, applied to the serial number.
            if ( this.mSerialNumber.Length < 1 || this.mSerialNumber.Equals( Resources.NotAvailable ) )
            {
                return false;
            }
            serialnumber = this.mSerialNumber;
            return true;
        }

        #endregion get/set

        #region Dependant members

        protected static IBCApplication WirpExe
        {
            get
            {
                return TalkToResProFactory.talkToResPro.WirpExe;
            }
        }

        public Dictionary<string, string> GetRepeatMethod
        {
            get
            {
                return mRepeatMethod;
            }
        }

        public event PromptUserEvent OnPromptUserAndWait
        {
            add
            {
                // Lock-free add: combines the handler with the current list and swaps the result
                // in with CompareExchange. If another thread changed the field in between, the
                // returned value differs and the loop retries from that value.
                PromptUserEvent promptuser = this.PromptUserAndWaitEvent;
                PromptUserEvent newPromptUser;

                do
                {
                    newPromptUser = promptuser;
                    PromptUserEvent tmpPrompt = (PromptUserEvent)Delegate.Combine(newPromptUser, value);
                    promptuser = System.Threading.Interlocked.CompareExchange<PromptUserEvent>(ref this.PromptUserAndWaitEvent, tmpPrompt, newPromptUser);
                } while ( (promptuser != newPromptUser) );
            }
            remove
            {
                // Same retry loop as add, removing the handler instead.
                PromptUserEvent promptuser = this.PromptUserAndWaitEvent;
                PromptUserEvent newPromptUser;

                do
                {
                    newPromptUser = promptuser;
                    PromptUserEvent tmpPrompt = (PromptUserEvent)Delegate.Remove( newPromptUser, value );
                    promptuser = System.Threading.Interlocked.CompareExchange<PromptUserEvent>( ref this.PromptUserAndWaitEvent, tmpPrompt, newPromptUser );
                } while ( (promptuser != newPromptUser) );
            }
        }

        public void RefreshStdDoc()
        {
            // Replaces the wrapper with a fresh one; CloseDoc is not called on the previous
            // wrapper here.
            mStdDoc = null;
            mStdDoc = new WrappedBCStdDoc();
        }


        protected void DoPrompt( MeasurementEventArgs m )
        {
            // Handlers run synchronously on the calling thread, so the test continues only after
            // every handler returns; with no handler attached the prompt is skipped.
            if ( PromptUserAndWaitEvent != null )
            {
                PromptUserAndWaitEvent( m );
            }
        }

        public event PromptUserEvent OnInitialPrompt
        {
            add
            {
                // Same lock-free add and remove as OnPromptUserAndWait, applied to the initial
                // prompt list.
                PromptUserEvent initialPrompt = this.InitialPromptEvent;
                PromptUserEvent newInitialPrompt;

                do
                {
                    newInitialPrompt = initialPrompt;
                    PromptUserEvent tmpPrompt = (PromptUserEvent)Delegate.Combine( newInitialPrompt, value );
                    initialPrompt = System.Threading.Interlocked.CompareExchange<PromptUserEvent>( ref this.InitialPromptEvent, tmpPrompt, newInitialPrompt );
                } while ( (initialPrompt != newInitialPrompt) );
            }
            remove
            {
                PromptUserEvent initialPrompt = this.InitialPromptEvent;
                PromptUserEvent newInitialPrompt;

                do
                {
                    newInitialPrompt = initialPrompt;
                    PromptUserEvent tmpPrompt = (PromptUserEvent)Delegate.Remove( newInitialPrompt, value );
                    initialPrompt = System.Threading.Interlocked.CompareExchange<PromptUserEvent>( ref this.InitialPromptEvent, tmpPrompt, newInitialPrompt );
                } while ( (initialPrompt != newInitialPrompt) );
            }
        }

        protected void DoInitialPrompt( MeasurementEventArgs m )
        {
            // Nothing happens when no handler is attached.
            if ( InitialPromptEvent != null )
            {
                InitialPromptEvent( m );
            }
        }

        public bool PolyFlipperEnabled
        {
            get
            {
                return mPolyFlipperEnabled;
            }
            set
            {
                mPolyFlipperEnabled = value;
            }
        }

        #endregion Dependant members

        #region Hardware control helper functions

        // Common helper routines must be defined for this class

        /// <summary>
        /// used if PolyFlipperEnabled is set to true.  Moves PolyFlipper in or out.  Performs no action if PolyFlipperEnabled
        /// is falsed, or when mScan has not been populated/instantiated.
        /// </summary>
        /// <param name="flippedIn"></param>
        protected void PolyFlipperIn( bool flippedIn )
        {
            if ( mScan != null && PolyFlipperEnabled )
            {
                mScan.PolyFlipperIn = flippedIn ? 1 : 0;
            }
        }
        #endregion Hardware Control helper functions

        #region File and Folder Name functions

        public virtual string ResultsFileName()
        {
            // Results are saved as the test name plus .bsp, so test name T gives T.bsp;
            // PreCollect, PostCollectSaveBSP and both reprocessing methods build paths from this.
            return this.TestName + PerformanceValidationMeasurement.BSP_FILE_EXT;
        }

        #endregion


        /// <summary>
        /// Data provided by the specification.
        /// </summary>
        public virtual int DefaultTestTime
        {
            get
            {
                // Comes from the report's specification with no null check, so it throws if the
                // report is unassigned.
                return mBaseReport.baseSpecification.DefaultTestTime;
            }
        }
        #region timeremaining fuctionality

        /// <summary>
        /// Estimate for collecting all the data being requested by derived test class.
        /// </summary>
        public TimeSpan HowLongForTest
        {
            get
            {
                // mTimePerTest is created in Initialize, so reading this before Initialize runs
                // throws.
                return mTimePerTest.HowLongForTest();
            }
        }

        #endregion timeremaining fuctionality

        public string GetBSPFolder
        {
            get
            {
                // Set by Run from its argument, or by LoadBSPFile from the loaded file's
                // directory.
                return mstrBSPFolder;
            }
        }

        public string GetCLMFolder()
        {
            return RunDirectories.ValidationMethodsFolder;
        }

        protected string ModelAsFileName()
        {
            string modelName;
            // Method file names carry this suffix. The obe6 case asks VerifyUser for the exact
            // variant, and an unknown variant gives an empty suffix plus an error log. Every model
            // other than obe6 and obe2 gets 7K.
            switch ( ModelType )
            {
                case FTIRConsts.InstrumentType.obe6:
                    // Vortex HardwareMfgLib dll needs access to multiple HW databases, but it does not configure it's
                    // access properly until that dll is loaded.  Use VerifyUser to prime that dll then work w/ your query.
                    VerifyUserWrapper.VerifyUser vv = new VerifyUserWrapper.VerifyUser();
                    if ( vv.Is670 || vv.Is680 )
                    {
                        modelName = "670680";
                    }
                    else if ( vv.Is640 || vv.Is660 )
                    {
                        modelName = "640660";
                    }
                    else
                    {
                        modelName = "";
                        logger.Error( "PerformanceValidationMeasurement.ModelAsFileName(): Unknown vortex instrument modal, not High or Mid range!" );
                    }
                    break;
                case FTIRConsts.InstrumentType.obe2:
                    modelName = "ExcSci";
                    break;
                default:
                    modelName = "7K";
                    break;
            }
            return modelName;
        }

        public void LoadCLMFile( string pathAndFileName, string docListPathAndFileName )
        {
            // Both paths are made absolute, relative to the current working directory, before the
            // wrapper loads them.
            pathAndFileName = Path.GetFullPath(pathAndFileName);
            docListPathAndFileName = Path.GetFullPath(docListPathAndFileName);
            mStdDoc.LoadCLMFile(pathAndFileName, docListPathAndFileName);
        }
        public void LoadBSPFile(string pathAndFileName)
        {
            mStdDoc.LoadBspFile(pathAndFileName);
            FileInfo fileinfo = new FileInfo(pathAndFileName);
            // Remembers the loaded file's folder, so GetBSPFolder and later saves point at it.
            this.mstrBSPFolder = fileinfo.DirectoryName;
        }

        /// <summary>
        /// Returns the data of a spectrum as an array
        /// </summary>
        internal static double[] GetArrayFromSpectrum( ISpectrum Spect )
        {
            IYData iyData = (IYData)Spect.Spectrum;
            return WrappedBCStdDoc.GetArrayFromYData( iyData );
        }

        protected static double[] GetArrayFromSpectrum( WinIRPro.ISpectrum Spect, double startWavenumber, double stopWavenumber )
        {
            IYData iyData = (IYData)Spect.Spectrum;
            return GetArrayFromYData( iyData, startWavenumber, stopWavenumber );
        }

        protected static double[] GetArrayFromYData( IYData iyData, double startWavenumber, double stopWavenumber )
        {
            System.Diagnostics.Trace.Assert( startWavenumber < stopWavenumber );
            // Indices are the wavenumbers divided by PtSep, rounded, with both ends included. For
            // example, 1000 to 1010 with PtSep 2 gives indices 500 to 505, six values. A range
            // outside the data makes Array.Copy throw.
            int startIndex = (int)Math.Round( startWavenumber / iyData.PtSep );
            int stopIndex = (int)Math.Round( stopWavenumber / iyData.PtSep );
            int length = stopIndex - startIndex + 1;

            System.Array fullyData = (System.Array)iyData.get_DataArray( (object)null, null );
            double[] destinationArray = new double[length];
            System.Array.Copy( fullyData, (int)startIndex, (System.Array)destinationArray, (int)0, (int)length );

            return destinationArray;
        }


        /// <summary>
        /// Fills a PointF list from an array
        /// </summary>
        /// <param name="spectrum"></param>
        /// <param name="spectArray"></param>
        /// <param name="pointSeparation"></param>
        /// <param name="startWavenumber"></param>
        protected static void GenerateGraph( List<PointF> spectrum, double[] spectArray, double pointSeparation, double startWavenumber )
        {
            // The list is emptied first, so a null array leaves it empty.
            spectrum.Clear();
            if ( spectArray != null )
            {
                for ( int i = 0; i < spectArray.GetLength( 0 ); ++i )
                {
                    // X steps from startWavenumber by pointSeparation; for example, start 400 with
                    // separation 2 gives 400, 402, 404.
                    PointF p = new PointF( (float)( i * pointSeparation + startWavenumber ), (float)spectArray[i] );
                    spectrum.Add( p );
                }
            }
        }

        protected virtual string GetMethodName()
        {
            // The method file is TestName, then the model suffix, then .clm; for example, test
            // name T on an obe2 gives TExcSci.clm.
            StringBuilder sb = new StringBuilder( TestName );
            sb.Append( ModelAsFileName() );
            sb.Append( METHOD_EXT );
            return sb.ToString();
        }

        public virtual string GetReportText( string reportType )
        {
            return mBaseReport.GetReportText( reportType );
        }

        public virtual string GetReportSummary()
        {
            // Fills a one-row HTML table fragment with the report title and the pass state.
            StringBuilder sb = new StringBuilder( @"<tr><td>%Title%</td><td>%Pass%</td></tr>" );
            sb.Replace( "%Title%", mBaseReport.ReportTitle );
            sb.Replace( "%Pass%", this.ReportPassed.ToString() );
            return sb.ToString();
        }

        public virtual TestPassed ReportPassed
        {
            get
            {
                return this.mBaseReport.ReportPassed;
            }
        }

        public virtual void ResetStopScan()
        {
            // Clears a stop request so that a later Run or reprocess can proceed.
            this.mStopTest = false;
        }

        public FTIRConsts.InstrumentType ModelType
        {
            get { return mModel; }
        }

        /// <summary>
        /// Use this to end the scan after it starts.
        /// </summary>
        public volatile bool mStopTest = false;
        private string mstrBSPFolder;

        /// <summary>
        /// Public void Run( string )
        /// 
        /// Use strBSPOutputFolder to direct where to save the results of a test.  If the test generates other files (report, etc) those should go either here as well, or in a sub
        /// folder.  
        /// </summary>
        /// <param name="strBSPOutputFolder"></param>
        public virtual void Run( string strBSPOutputFolder )
        {
            try
            {
                // The folder is stored before PreCollect, which builds the results path from it.
                mstrBSPFolder = strBSPOutputFolder;
                mTimePerTest.Start();

                if ( !mStopTest )
                {
                    PreCollect();

                    if ( !mStopTest )
                    {
                        // Saving follows Collect without a stop check, so whatever was collected
                        // before a stop is still written to the results file.
                        Collect();

                        // Save BSP
                        PostCollectSaveBSP();

                        if ( !mStopTest )
                        {
                            PostCollect();

                            if ( !mStopTest )
                            {
                                CalculateReportResults();
                                if ( !mStopTest )
                                {
                                    ExtractModelDetails();
                                    GetVersionNumberFromBSP();
                                    SaveBSP( mstrBSPFolder );
                                }
                            }
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                // Run returns normally after any failure; the exception is only logged.
                logger.ErrorException( "There is problem in PerformanceValidationMeasurement.Run()", ex );
                mStopTest = false;
            }
            finally
            {
                // Always clears the stop flag and stops the timer, so the next Run starts fresh
                // even after a stop or an error.
                mStopTest = false;
                mTimePerTest.Stop();
            }
        }

        private void ExtractModelDetails()
        {
            // Without a document or at least one spectrum, the NotAvailable defaults stay.
            if ( !mStdDoc.HasDocument() )
            {
                return;
            }
            if ( mStdDoc.Count() < 1 )
            {
                return;
            }
            try
            {
                // Model and serial number come from the first spectrum's properties; on failure
                // the fields keep their previous values.
                ISpectrum currentSpectrum = mStdDoc.GetSpectra( 1 );

                IProperty modelprop = (IProperty)currentSpectrum.get_Properties( "Spectrometer Model" );
                this.mModelName = (string)modelprop.Value;

                modelprop = (IProperty)currentSpectrum.get_Properties( "Spectrometer Serial Number" );
                this.mSerialNumber = (string)modelprop.Value;
            }
            catch ( Exception ex )
            {
                logger.ErrorException( "PerformanceValidationMeasurement.ExtractModelDetails(): Could not get details from BSP document", ex );
            }
        }

        /// <summary>
        /// Derived classes that must use an older version number when reprocessing data should override
        /// this method.
        /// </summary>
        /// <returns></returns>
        public virtual string GetVersionNumberFromBSP()
        {
            // A live scan's version is used first; only when no scan is held does it come from the
            // first spectrum of the loaded document. Only COMException is caught, and when it
            // occurs the cached value is returned unchanged.
            if ( mScan != null )
            {
                try
                {
                    mSoftwareVerNumber = mScan.SoftwareVersion;
                }
                catch ( COMException ex )
                {
                    logger.DebugException( "PerformanceValidationMeasurement.GetVersionNumberFromBSP(): Could not get Software Version from scan", ex );
                }
            }
            else
            {
                try
                {
                    if ( mStdDoc == null || !mStdDoc.HasDocument() || mStdDoc.Count() < 1 )
                    {
                        return mSoftwareVerNumber;
                    }
                    ISpectrum spect = mStdDoc.GetSpectra( 1 );
                    mSoftwareVerNumber = spect.SoftwareVersion;
                }
                catch ( COMException ex )
                {
                    logger.TraceException( "PerformanceValidationMeasurement.GetVersionNumberFromBSP(): Did not get Version Number", ex );
                }
            }
            return mSoftwareVerNumber;
        }



        protected virtual void PostCollectSaveBSP()
        {
            // The path is GetBSPFolder plus ResultsFileName, the same file that ReprocessTest
            // later reads.
            string bspPathAndFileName = GetBSPFolder + "\\" + ResultsFileName();
            mStdDoc.Save( bspPathAndFileName, true );
        }

        /// <summary>
        /// Closes the document while the application is still running.
        /// </summary>
        /// <param name="strDirectory"></param>
        protected virtual void SaveBSP( string strDirectory )
        {
            // Closes the document, passing true, only while the host application is reachable;
            // otherwise nothing is done.
            if ( WirpExe != null && mStdDoc != null && TalkToResProFactory.talkToResPro.IsWirpAlive() )
            {
                mStdDoc.CloseDoc( true, null );
            }
        }

        /// <summary>
        /// Determines appropriate location to retrieve already collected test results for calculations.
        /// Checks for the results file.
        /// </summary>
        /// <param name="bspPath"></param>
        /// <returns></returns>
        public virtual bool ReprocessTestExists( string bspPath )
        {
            // Only the folder of bspPath is used, and the file checked is always ResultsFileName()
            // in that folder.
            string fileName = Path.GetDirectoryName( bspPath ) + "\\" + this.ResultsFileName();
            return ( File.Exists( fileName ) );
        }

        /// <summary>
        /// Given the path to the bsp, identify file to reprocess and call calculate functions.
        ///    orders of function calls for test:
        ///      Declare/Init obj, set mStdDoc et al
        ///      ReporcessExists( path )     <-- make sure file referenced by bspPath exists
        ///      ReprocessTest( path )       <-- Load bsp, getversion, extractmodelname, calculateandreport
        /// </summary>
        /// <param name="bspPath"></param>
        public virtual void ReprocessTest( string bspPath )
        {
            string fileName = Path.GetDirectoryName( bspPath ) + "\\" + this.ResultsFileName();
            // Loading sets GetBSPFolder to that folder; the version is then read from the loaded
            // document whenever no scan is held.
            LoadBSPFile( fileName );
            GetVersionNumberFromBSP();
            ExtractModelDetails();
            CalculateAndReport();
        }
        /// <summary>
        ///  called from ReprocessTest, to drive core calculate/campare functionality.
        /// </summary>
        public void CalculateAndReport()
        {
            // Calculate fills in the measured values before CalculateReportResults evaluates them,
            // and the stop flag is cleared afterwards.
            Calculate();
            CalculateReportResults();
            mStopTest = false;
        }

        public void MockShutdown()
        {
            Dispose();
        }

        /// <summary>
        /// Closes the document and releases it.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Closes with false, unlike SaveBSP, which passes true. The wrapper is dropped on
                // both the success and the failure path, so a second Dispose skips the close.
                if ( WirpExe != null && mStdDoc != null && TalkToResProFactory.talkToResPro.IsWirpAlive() )
                {
                    mStdDoc.CloseDoc( false, null );
                }
                mStdDoc = null;
            }
            catch ( Exception ex )
            {
                // Reset to null so that we don't further try to close the document.
                mStdDoc = null;
                logger.ErrorException( "PerformanceValidationMeasurement.Dispose(): Can't Close a document", ex );
            }
        }

        public virtual void StopScan()
        {
            // The flag is set before aborting, so Run's remaining checks skip later steps even if
            // the abort throws. The field is volatile, so a Run on another thread sees the change.
            // An abort failure is logged and rethrown.
            mStopTest = true;
            try
            {
                if ( mStdDoc.HasDocument() )
                {
                    mStdDoc.AbortScan();
                }
            }
            catch ( Exception ex )
            {
                logger.ErrorException( "PerformanceValidationMeasurement.StopScan(): There is problem stopping scan", ex );
                mStopTest = true;
                throw;
            }
        }
    }
}
