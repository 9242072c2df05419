/*
 * Shows spectrometer diagnostics and configuration in two tree views that a background polling
 * loop keeps current. The form starts hidden and becomes visible only after Show(true). Once
 * Running is set, the worker thread refreshes the shared SpectrometerStatus about once a second
 * and reports progress. The progress event runs on the UI thread and rewrites tree node text and
 * icons while the form is shown. Closing the window hides it, and Shutdown ends the loop.
 */
using System;
using System.IO.Ports;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Resources;

using NLog;
using Peltetec.FTIR.AccessoryRecognition;
using Peltetec.FTIR.VortexDiagnostics.Properties;

namespace Peltetec.FTIR.VortexDiagnostics
{
	public partial class MainForm : Form
	{
		private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Only the polling loop uses this, to write the detected components to the registry on
		/// every pass while running.
		/// </summary>
		private readonly ComponentDetector componentDetector = new ComponentDetector();
		/// <summary>
		/// Volatile because the UI thread sets these flags and the worker thread reads them on
		/// every pass of its loop.
		/// </summary>
		private volatile bool running = false;
		private volatile bool shutdown = false;

		public MainForm()
		{
			InitializeComponent();

			// Reads the hardware once at construction, because the loop only re-reads hardware
			// while the form is visible.
			status.RefreshHardware();
		}

		public bool Running
		{
			get { return running; }
			set { running = value; }
		}

		/// <summary>
		/// Stays true until Show(true) is called, so MainForm_VisibleChanged forces the form hidden
		/// until then, including on its first display.
		/// </summary>
		private bool stayHidden = true;

		/// <summary>
		/// The worker thread refreshes this object and the UI thread reads it in RefreshForm.
		/// </summary>
		private readonly SpectrometerStatus status = new SpectrometerStatus();

		public int ResproMainWindowHandle
		{
			set { status.ResproMainWindowHandle = value; }
		}

		private delegate void TabPageDisplayedDelegate(int page);
		/// <summary>
		/// Can be called from any thread. Off the UI thread, the call is queued to the UI thread
		/// with BeginInvoke and does not wait.
		/// </summary>
		public void TabPageDisplayed(int page)
		{
			if (tabControl1.InvokeRequired)
			{
				tabControl1.BeginInvoke(new TabPageDisplayedDelegate(TabPageDisplayed), page);
			}
			else
			{
				tabControl1.SelectedIndex = page;
			}
		}

		private delegate void ShowDelegate(bool show);
		/// <summary>
		/// Marshals to the UI thread like TabPageDisplayed. A true argument clears stayHidden for
		/// good, so later visibility changes are no longer reverted.
		/// </summary>
		public void Show(bool show)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ShowDelegate(Show), show);
			}
			else
			{
				Activate();
				if (show)
				{
					stayHidden = false;
				}
				Visible = show;
			}
		}

		/// <summary>
		/// Only sets a flag. The worker exits after finishing its current pass and the one-second
		/// sleep.
		/// </summary>
		public void Shutdown()
		{
			shutdown = true;
		}
		
		private void Form1_Load(object sender, EventArgs e)
		{
			diagnosticsTree.ExpandAll();
			configurationTree.ExpandAll();
			//the BackGroundWorker polling, reporting progress that calls RefreshForm()
			BKWorkerPolling.RunWorkerAsync();

		}

		private void RefreshForm()
		{
			try
			{
	            // diagnostics
                UpdateValue(diagnosticsTree, "", status.OverallSpectStatus);
                // Each call gives a value, whether it is within limits, and the child-key path
                // under the "Spectrometer" root. Values shown with true never get the Bad icon.
                UpdateValue(diagnosticsTree, status.AnalogSupplyPlus, status.AnalogSupplyPlusOK, "Power", "AnalogSupplyPlus");
                UpdateValue(diagnosticsTree, status.AnalogSupplyMinus, status.AnalogSupplyMinusOK, "Power", "AnalogSupplyMinus");
                UpdateValue(diagnosticsTree, status.LaserSupply, status.LaserSupplyOK, "Power", "LaserSupply");
                UpdateValue(diagnosticsTree, status.MirrorSupply, status.MirrorSupplyOK, "Power", "MirrorSupply");

                UpdateValue(diagnosticsTree, status.MirCurrent, status.MirCurrentOK, "Source", "MIRCurrent");
                UpdateValue(diagnosticsTree, status.MirPowerLevel, true, "Source", "MIRPowerLevel");

                UpdateValue(diagnosticsTree, status.LaserCurrent, status.LaserCurrentOK, "Laser", "LaserCurrent");
                UpdateValue(diagnosticsTree, status.ALaserGain, true, "Laser", "AGainValue");
                UpdateValue(diagnosticsTree, status.BLaserGain, true, "Laser", "BGainValue");
                UpdateValue(diagnosticsTree, status.RLaserGain, true, "Laser", "RGainValue");

                UpdateValue(diagnosticsTree, status.DTGSCoolerTemp, status.DTGSCoolerTempOK, "Detector", "DTGSTemp");
                UpdateValue(diagnosticsTree, status.DTGSCoolerCurrent, status.DTGSCoolerCurrentOK, "Detector", "DTGSCurrent");

                UpdateValue(diagnosticsTree, "", status.GasFlowOk, "GasFlow");

                // configuration
                UpdateValue(configurationTree, "", status.OverallSpectStatus);
                UpdateValue(configurationTree, status.SpectrometerSerialNumber, true, "SerialNumber");
                UpdateValue(configurationTree, status.BearingType, true, "InterferometerType");
                UpdateValue(configurationTree, status.SpectrometerResolution, true, "InterferometerResolution");

                UpdateValue(configurationTree, status.DetectorInternal1, true, "Optics", "Detectors", "Internal1");
                UpdateValue(configurationTree, status.DetectorInternal2, true, "Optics", "Detectors", "Internal2");
                UpdateValue(configurationTree, status.DetectorSAM, true, "Optics", "Detectors", "SampleCompartment");
                UpdateValue(configurationTree, status.DetectorExternal1, true, "Optics", "Detectors", "External1");
                UpdateValue(configurationTree, status.DetectorExternal2, true, "Optics", "Detectors", "External2");

                UpdateValue(configurationTree, status.IRSource1, true, "Optics", "Sources", "Source1");
                UpdateValue(configurationTree, status.IRSource2, true, "Optics", "Sources", "Source2");
                UpdateValue(configurationTree, status.IRSource3, true, "Optics", "Sources", "Source3");

                UpdateValue(configurationTree, status.BeamSplitterInstalled, true, "Optics", "BeamSplitters", "DefaultPort");

                UpdateValue(configurationTree, status.LeftBeamFlipper, true, "BeamAdjustment", "BeamFlipperLeft");
                UpdateValue(configurationTree, status.RightBeamFlipper, true, "BeamAdjustment", "BeamFlipperRight");
                UpdateValue(configurationTree, status.BeamAttenuatorInstalled, true, "BeamAdjustment", "BeamAttenuator");
                UpdateValue(configurationTree, status.ApertureWheel1Installed, true, "BeamAdjustment", "ApertureWheel1");
                UpdateValue(configurationTree, status.ApertureWheel2Installed, true, "BeamAdjustment", "ApertureWheel2");
                UpdateValue(configurationTree, status.DetectorFlipperInstalled, true, "BeamAdjustment", "DetectorFlipper");
                UpdateValue(configurationTree, status.SourceFlipperInstalled, true, "BeamAdjustment", "SourceFlipper");
                UpdateValue(configurationTree, status.RamanEmmissionFlipperInstalled, true, "BeamAdjustment", "RamanEmmissionFlipper");

                UpdateValue(configurationTree, status.SampleCompartmentAccy, true, "Accessories", "SampleCompartment");
                UpdateValue(configurationTree, status.DualADC, true, "Accessories", "DualADC");
			}
			catch (Exception)
			{
				// Catches any failure from the walks, including a path key with no matching node.
				// Any updates after the failing one are skipped until the next progress report.
				logger.Debug("Unable to construct tree nodes");
			}
		}

        private static void UpdateValue(TreeView tree, string text, bool statusOK, params string[] path)
        {
            // Each path entry selects a child by its key. A missing key makes node null, and the
            // next access throws.
            TreeNode node = tree.Nodes["Spectrometer"];
            foreach (string p in path)
            {
                node = node.Nodes[p];
            }
            // An empty text leaves the label alone and updates only the icon. Otherwise everything
            // before the first colon is kept, so "LaserCurrent: 1.2" with text "1.3" becomes
            // "LaserCurrent: 1.3".
            if (text.Length > 0)
            {
                var tmp = node.Text.Split(':');
                node.Text = tmp[0] + ": " + text;
            }
            var i = node.ImageKey;
            // Removing "Bad" first makes the toggle idempotent. For example, "laser.ico" or
            // "laserBad.ico" becomes "laser.ico", and if statusOK is false it becomes
            // "laserBad.ico", matching the image list keys.
            i = i.Replace("Bad", "");
            if (!statusOK)
            {
                i = i.Replace(".ico", "Bad.ico");
            }
            node.ImageKey = i;
            node.SelectedImageKey = i;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a user close is cancelled and turned into a hide. Other close reasons, such as
			// a shutdown, let the form close.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				Visible = false;
				e.Cancel = true;
			}
		}

		private void BKWorkerPolling_DoWork(object sender, DoWorkEventArgs e)
		{
			var worker = sender as BackgroundWorker;
			bool wasRunning = false;
			int count = 0;
			while (!shutdown)
			{
			    try
			    {
			        // Restarts the progress count whenever Running changes, so the first report
			        // after a start or stop carries 0.
			        if (wasRunning != running)
			        {
			            wasRunning = running;
			            count = 0;
			        }
			        if (running)
			        {
			            status.RefreshStatus();
			            // Hardware is re-read only while the form is shown, whereas the status is
			            // refreshed on every running pass.
			            if (Visible)
			            {
			                status.RefreshHardware();
			            }
			            if (worker != null)
			            {
			                worker.ReportProgress(count++);
			            }
			            componentDetector.FillRegistryWithInstalledComponents();
			        }
			    }
			    catch (Exception ex)
			    {
			        logger.ErrorException("VortexDiagnostics loop", ex);
			        // Resetting the count makes the next successful report 0, which clears the
			        // status label.
			        count = 0;
			    }
			    // The sleep also runs when Running is false, so an idle loop checks the flags once
			    // a second.
			    Thread.Sleep(TimeSpan.FromSeconds(1));
			}
		}

		private void BKWorkerPolling_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// A count of 0 marks the first report after a start, stop or error, and it clears the
			// status text.
			if (e.ProgressPercentage == 0)
			{
				toolStripStatusLabel1.Text = "";
			}
			if (Visible)
			{
				RefreshForm();
			}
		}

		private void MainForm_VisibleChanged(object sender, EventArgs e)
		{
			if (stayHidden)
			{
				// Setting Visible here raises this event again, but then Visible is already false,
				// so the handler does not loop.
				Visible = false;
			}
		}
	}
}
