using System;
using System.IO;
using System.Windows.Forms;
using NLog;
using Peltetec.FTIR.ApplicationDirectories;
using Peltetec.FTIR.TalkToResPro;
using WinIRPro;

namespace PreCollectApp.PreCollectModel
{
    /// <summary>
    /// Main PreCollect class for handling FTIR operations
    /// </summary>
    public class PreCollect
    {
        private ITalkToRespro _talkToResPro;
        private IBCApplication _wirpExe;
        /// <summary>
        /// Static and shared by every instance. Protected so subclasses log under the same
        /// "PreCollect" logger name.
        /// </summary>
        protected static Logger Logger = LogManager.GetLogger("PreCollect");

        /// <summary>
        /// Constructor for PreCollect
        /// </summary>
        public PreCollect()
        {
            // LoadClmFile passes this through Path.GetFullPath, so a relative ResolutionsFolder is
            // resolved against the process working directory.
            GetCenterBurstMethodPathName = DataDirectories.ResolutionsFolder + "\\CenterBurst\\findcenterburst.clm";
            // Empty means no method has been saved yet. RestoreCurrentMethod tests for exactly
            // this value.
            CurrentMethodPathName = "";
            
            // A failure here is logged and shown but not rethrown. The object is still created,
            // with _talkToResPro and _wirpExe left null, so later calls fail.
            try
            {
                InitResProInterface();
            }
            catch (Exception ex)
            {
                Logger.FatalException("PreCollect: Unable to instantiate PreCollect Object", ex);
                MessageBox.Show("Unable to instantiate PreCollect Object:\n" + ex);
            }
        }

        /// <summary>
        /// Gets the current scan object
        /// </summary>
        public IScan TheScan { get; set; }
        
        /// <summary>
        /// Gets the Stingray object
        /// </summary>
        public IStingrayObj Stingray { get; set; }

        /// <summary>
        /// Gets the Stingray rapid scan object
        /// </summary>
        public IStingrayRapidScan StingrayRapidScan { get; set; }
        
        /// <summary>
        /// Gets the current method path and filename
        /// </summary>
        public string CurrentMethodPathName { get; private set; }

        /// <summary>
        /// Gets the centerburst method path and name
        /// </summary>
        public string GetCenterBurstMethodPathName { get; private set; }

        #region Public Methods

        /// <summary>
        /// Updates the scan data
        /// </summary>
        public void Update()
        {
            try
            {
                // Replaces TheScan with a newly created "Rapid Scan" object, so it need not be the
                // scan taken from _talkToResPro at start-up.
                TheScan = (IScan)_wirpExe.CreateScan("Rapid Scan");
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Update Scan Data", ex);
                throw;
            }
        }
        
        /// <summary>
        /// Restores the current method
        /// </summary>
        public void RestoreCurrentMethod()
        {
            if (CurrentMethodPathName != "")
            {
                Console.WriteLine("Restore Current File Name={0}", CurrentMethodPathName);
                LoadClmFile(CurrentMethodPathName);
            }
            else
            {
                Logger.Error("No Current Method File Was Saved");
                MessageBox.Show("No Current Method File Was Saved.", "Find Centerburst", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }
        
        /// <summary>
        /// Saves the current method
        /// </summary>
        public void SaveCurrentMethod()
        {
            try
            {
                Update();
                // The name is read from the scan just created by Update, while SaveClmFile writes
                // through _talkToResPro.TheScan. If the name is empty, nothing is written and the
                // stored name stays empty, so a later restore only warns.
                CurrentMethodPathName = TheScan.ScanFileName;
                if (CurrentMethodPathName != string.Empty)
                {
                    // Writes the current settings back to their own file, so the restore can
                    // reload them after the search method has replaced them.
                    SaveClmFile(CurrentMethodPathName);
                    Console.WriteLine("Save Current File Name={0}", CurrentMethodPathName);
                }
                else
                {
                    Console.WriteLine("Current File Does not exist.");
                }
            }
            catch (Exception ex)
            {
                // Errors from Update or SaveClmFile are already logged there and are logged again
                // here, so one failure gives two log entries.
                Logger.ErrorException($"Save current method:{CurrentMethodPathName}", ex);
                throw;
            }
        }
        
        /// <summary>
        /// Loads the FPA Find Centerburst method
        /// </summary>
        public void LoadFpaFindCenterBurstMethod()
        {
            LoadClmFile(GetCenterBurstMethodPathName);
        }
        
        /// <summary>
        /// Finds the centerburst in the interferogram
        /// </summary>
        /// <returns>True if centerburst found, false otherwise</returns>
        public bool FindCenterburst()
        {
            var record = _wirpExe.FindCenterburst();
            // Only a result of exactly -1 counts as found. Any other value, including 1, reports
            // not found.
            return record == -1;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the ResPro interface
        /// </summary>
        private void InitResProInterface()
        {
            if (_talkToResPro == null)
            {
                _talkToResPro = TalkToResProFactory.talkToResPro;
                _wirpExe = _talkToResPro.WirpExe;
                _wirpExe.Visible = 1;

                TheScan = _talkToResPro.TheScan;
                StingrayRapidScan = (IStingrayRapidScan)_wirpExe.CreateScan("RapidStingray");
                Stingray = (IStingrayObj)StingrayRapidScan.StingrayObject;
            }
        }
        
        /// <summary>
        /// Loads a CLM file
        /// </summary>
        /// <param name="pathAndFileName">Path and filename of the CLM file</param>
        private void LoadClmFile(string pathAndFileName)
        {
            try
            {
                pathAndFileName = Path.GetFullPath(pathAndFileName);
                // Loading and saving both go through _talkToResPro.TheScan rather than the TheScan
                // property.
                _talkToResPro.TheScan.LoadCLMFile(pathAndFileName, out var errMsg);
                _talkToResPro.TheScan.Save();
            }
            catch (Exception ex)
            {
                Logger.ErrorException("LoadClmFile", ex);
                throw;
            }
        }
        
        /// <summary>
        /// Saves a CLM file
        /// </summary>
        /// <param name="pathAndFileName">Path and filename to save the CLM file</param>
        /// <param name="notes">Optional notes to include with the file</param>
        private void SaveClmFile(string pathAndFileName, string notes = null)
        {
            try
            {
                pathAndFileName = Path.GetFullPath(pathAndFileName);
                _talkToResPro.TheScan.SaveCLMFile(pathAndFileName, notes);
            }
            catch (Exception ex)
            {
                Logger.ErrorException($"SaveClmFile:{pathAndFileName}", ex);
                throw;
            }
        }
        #endregion
    }
}
