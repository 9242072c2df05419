/*
 * A Windows Forms window that opens the spectrometer hardware through a COM object and reads its
 * three mono signals (A, B and R) on a background polling loop. It shows those signals as bar
 * graphs, and shows gains, piezo stacks and phase angles in a table. Auto align and the servo
 * dialog both need polling to stop first: a button sets alignIsSet or aServOff and calls
 * StopPolling, and RefreshGains_Completed then starts the requested step. Auto align restarts
 * polling after its last run. Readings move from the worker thread to the UI through
 * UpdateUIManager and Invoke, and the shared A/B/R fields are read by the paint handlers. On close
 * the form waits for the polling loop to end before it closes the device.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Timers;
using Interop.VORTEXHARDWARELib;


namespace Peltetec.FTIR.MonoAlign
{
    public partial class MonoAlignmentForm : Form
    {
        /// <summary>
        /// Both paths are appended to the common application data folder, so they begin with a
        /// backslash. The first is opened once in the constructor, and the history file is opened
        /// again on every history button click.
        /// </summary>
        const string AutoAlignFileName = @"\Peltetec\FTIR Spectrometer\autoalign.txt";
        const string AutoAlignHistoryFileName = @"\Peltetec\FTIR Spectrometer\autoalignhistory.txt";
        /// <summary>
        /// A larger reading is clamped to a full bar in SizePictureBox, but its number is still
        /// drawn. For example, 150 fills the bar and is printed as 150.
        /// </summary>
        const double maxMonoValue = 100.0;   // used to calc percent gain bar height. Range = 0 - 100
        const int NumberOfDecimalPlaces = 2;
        /// <summary>
        /// Stays null if the COM class cannot be created. Every hardware call below checks this
        /// field together with fInstrumentConnected.
        /// </summary>
        HardwareConfigClass mSpectrometer = null;
        /// <summary>
        /// Chosen on the UI thread in btnAutoAlign_Click and read on the auto-align worker thread
        /// in autoAlign_DoWork.
        /// </summary>
        private Interop.VORTEXHARDWARELib.ALIGNMODE AlignMode;
        /// <summary>
        /// Request flags that RefreshGains_Completed reads once polling has stopped, to decide what
        /// runs next. Each flag is cleared once it has been handled.
        /// </summary>
        bool alignIsSet = false;
        bool aServOff = false;
        /// <summary>
        /// Counts the runs in the current auto-align batch and is compared with
        /// SelectAlignWindow.NumOfAligns after each run.
        /// </summary>
        int numOfAlignsDone = 0;
        /// <summary>
        /// Written by the polling thread and read by the paint handlers on the UI thread. The bars
        /// only change when UpdateInstrumentStatus invalidates the picture boxes.
        /// </summary>
        double AMonoValue = 0;
        double BMonoValue = 0;
        double RMonoValue = 0;
        UpdateUIManager uiManager = new UpdateUIManager();

        /// <summary>
        /// Becomes true only when DeviceOpen returns without throwing.
        /// </summary>
        bool fInstrumentConnected = false;
        /// <summary>
        /// Set in FormClosed so that RefreshGains_Completed no longer starts either worker.
        /// </summary>
        bool fClosing = false;

        /// <summary>
        /// These dialogs are assigned only when the COM object exists. If a constructor call inside
        /// the try throws, the dialogs after it stay null.
        /// </summary>
        readonly DisplayAutoAlignTextFileForm displayAutoAlignTextFile;
        readonly MonoGainsForm monoGainsWindow;
        readonly PiezoStacksForm piezoStacksWindow;
        readonly SelectAlignForm SelectAlignWindow;
        readonly ServoOffForm serverOffWindow;

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public MonoAlignmentForm()
        {
            // Must run before InitializeSpectrometer, which writes to monoAlignStripStatusLabel
            // when the device fails to open.
            InitializeComponent();
            InitializeSpectrometer();
            if (mSpectrometer != null)
            {
                try
                {
                    // Does nothing when DeviceOpen failed, but the dialogs below are still built
                    // whenever the COM object exists.
                    SetTrackBarValueFromMonoGain();
                    serverOffWindow = new ServoOffForm(mSpectrometer);
                    piezoStacksWindow = new PiezoStacksForm(mSpectrometer);
                    monoGainsWindow = new MonoGainsForm(mSpectrometer);
                    SelectAlignWindow = new SelectAlignForm();
                    InstrumentStatus.SetNumberOfDecimalsToDisplay(NumberOfDecimalPlaces);
                }
                catch
                {
                    MessageBox.Show("Spectrometer failed to open", "Spectrometer InstrumentStatus Failed");
                }
                // Sits outside the try, so the alignment text dialog is created even when one of
                // the dialogs above failed.
                displayAutoAlignTextFile = new DisplayAutoAlignTextFileForm(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + AutoAlignFileName);
            }
        }

        /// <summary>
        /// Joins the live readings to the screen and the auto-align progress to the status strip,
        /// shows the instrument's dynamic alignment state and starts polling.
        /// </summary>
        private void MonoAlignmentForm_Load(object sender, EventArgs e)
        {
            this.Text += " " + GetVersionString();
            uiManager.OnMeasurementevent += UpdateTheUIFromTheValues;
            // When the device is offline, neither the hardware events nor polling are wired, so
            // the form keeps its designer defaults.
            if (mSpectrometer != null && fInstrumentConnected)
            {
                mSpectrometer.AutoAlignOptimizeEvent += spectrometer_AutoAlignOptimizeEvent;
                mSpectrometer.AutoAlignCourseEvent += spectrometer_AutoAlignCourseEvent;
                mSpectrometer.AutoAlignIREvent += spectrometer_AutoAlignIREvent;
                mSpectrometer.AutoAlignLaserSignalEvent += spectrometer_AutoAlignLaserSignalEvent;
                // Reads the status on the UI thread before the polling worker starts, so the two
                // reads cannot overlap.
                UpdateDynAlignStatus();
                RefreshGainsbackgroundWorker.RunWorkerAsync();
            }
        }

        void SetTrackBarValueFromMonoGain()
        {
            if (mSpectrometer != null && fInstrumentConnected)
            {
                try
                {
                    // Detaches the handler so that loading the hardware gain into the slider does
                    // not fire trackBar_ValueChanged and write the same gain straight back through
                    // SetAllMonoGains.
                    trackBar.ValueChanged -= new EventHandler(trackBar_ValueChanged);
                    try
                    {
                        uint uGain = 0;
                        mSpectrometer.GetMonoGain(ref uGain);
                        // The designer limits the slider to 0 to 100. A hardware gain outside that
                        // range makes the Value setter throw, which lands in the outer catch.
                        trackBar.Value = Convert.ToInt32(uGain);
                    }
                    finally
                    {
                        trackBar.ValueChanged += new EventHandler(trackBar_ValueChanged);
                    }
                }
                catch
                {
                    trackBar.ValueChanged += new EventHandler(trackBar_ValueChanged);
                    MessageBox.Show("Failed to get gain value from mSpectrometer. Is it plugged in?", "Spectrometer Read Failed");
                }
            }
        }

        void InitializeSpectrometer()
        {
            try
            {
                // Only FileLoadException is caught here. Its message tells the user that another
                // program may hold the instrument.
                mSpectrometer = new Interop.VORTEXHARDWARELib.HardwareConfigClass();
            }
            catch (System.IO.FileLoadException ex)
            {
                MessageBox.Show("Unable to load " + ex.FileName + " \rPlease ensure that another application is not currently connected to the instrument.\rClose both applications and restart", "FileLoadException");
            }
            if (mSpectrometer != null)
            {
                try
                {
                    // The flag is set before DeviceOpen and cleared in the catch, so it stays true
                    // only when the open succeeds.
                    fInstrumentConnected = true;
                    mSpectrometer.DeviceOpen();
                }
                catch
                {
                    fInstrumentConnected = false;
                    monoAlignStripStatusLabel.Text = "Spectrometer OFF LINE";
                    MessageBox.Show("Spectrometer failed to open Is it plugged in?", "Spectrometer failed to open");
                }
            }
        }

        void SetDefaultPiezos()
        {
            if (mSpectrometer != null && fInstrumentConnected)
            {
                try
                {
                    mSpectrometer.SetDefaultPiezos();
                }
                catch
                {
                    MessageBox.Show("Failed to get gain values from mSpectrometer. Is it plugged in?", "Spectrometer Read Failed");
                }
            }
        }

        void RefreshGains_OnWork(object sender, DoWorkEventArgs e)
        {
            if (mSpectrometer != null && fInstrumentConnected)
            {
                // A single MONO_SCANS struct is reused and refilled by each ReadMonos call.
                Interop.VORTEXHARDWARELib.MONO_SCANS monoData = new Interop.VORTEXHARDWARELib.MONO_SCANS();
                try
                {
                    // The loop has no delay, so its pace is set by how long ReadMonos and
                    // GetNewStatusFromInstrument take. It ends only on CancelAsync or an
                    // exception.
                    while (!RefreshGainsbackgroundWorker.CancellationPending)
                    {
                        mSpectrometer.ReadMonos(ref monoData);
                        // The three fields feed the bar graphs, and the InstrumentStatus copies
                        // feed the table labels.
                        RMonoValue = monoData.MonoR;
                        BMonoValue = monoData.MonoB;
                        AMonoValue = monoData.MonoA;
                        InstrumentStatus.MonoSignalA = monoData.MonoA;
                        InstrumentStatus.MonoSignalB = monoData.MonoB;
                        InstrumentStatus.MonoSignalR = monoData.MonoR;
                        InstrumentStatus.GetNewStatusFromInstrument();
                        // OnMeasurementevent was subscribed in Load to UpdateTheUIFromTheValues,
                        // which moves the label update onto the UI thread.
                        uiManager.UpdateUI();
                    }
                }
                catch (Exception ex)
                {
                    // These boxes are shown from the worker thread. After they close, the worker
                    // ends and RefreshGains_Completed does not start polling again.
                    e.Result = ex;
                    MessageBox.Show(ex.Message);
                    MessageBox.Show("Failed to read mono values from mSpectrometer. Is it plugged in?", "Spectrometer Read Failed");
                }
            }
        }

        /// <summary>
        /// Cancelling the polling worker is how the form hands the hardware to another job. This
        /// handler runs once the read loop has exited, then starts auto align, shows the servo
        /// dialog, or simply restarts polling. Any exit from the loop ends up here, including a
        /// read failure, after which polling is not started again.
        /// </summary>
        void RefreshGains_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Without this check, the cancel sent from FormClosed would lead here and restart
            // polling against a device that is being closed.
            if (fClosing)
            {
                return;
            }
            if (alignIsSet)
            {
                // Polling is not restarted here. autoAlign_Completed restarts it after the last
                // run of the batch.
                autoAlignBackgroundWorker.RunWorkerAsync();
                alignIsSet = false;
            }
            else
            {
                if(aServOff)
                {
                    serverOffWindow.ShowDialog();
                    aServOff = false;
                }
                // A null result means the loop was cancelled, or StopPolling called this method
                // directly, so polling resumes once any servo dialog has closed.
                if (e.Result == null)
                {
                    RefreshGainsbackgroundWorker.RunWorkerAsync();
                }
            }
        }


        /// <summary>
        /// Called from the polling thread. Control.Invoke is synchronous, so the worker waits until
        /// the labels are updated before it reads again.
        /// </summary>
        void UpdateTheUIFromTheValues()
        {
            if (this.InvokeRequired)
            {
                UpdateUIManager.MeasurementEvent method = new UpdateUIManager.MeasurementEvent(UpdateTheUIFromTheValues);
                this.Invoke(method);
                return;
            }
                // make sure we are on the GUI thread
                UpdateInstrumentStatus();
        }

        void UpdateInstrumentStatus()
        {
            // Invalidating the boxes makes their Paint handlers redraw the bars from the latest A,
            // B and R fields.
            pictureBox1.Invalidate();
            pictureBox2.Invalidate();
            pictureBox3.Invalidate();

            lblGA.Text = InstrumentStatus.GetMonoGainA();
            lblGB.Text = InstrumentStatus.GetMonoGainB();
            lblGR.Text = InstrumentStatus.GetMonoGainR();

            lblEA.Text = InstrumentStatus.GetMonoElectronicGainA();
            lblEB.Text = InstrumentStatus.GetMonoElectronicGainB();
            lblER.Text = InstrumentStatus.GetMonoElectronicGainR();

            lblPA.Text = InstrumentStatus.GetPiezoStackA();
            lblPB.Text = InstrumentStatus.GetPiezoStackB();
            lblPR.Text = InstrumentStatus.GetPiezoStackR();

            lblVA.Text = InstrumentStatus.GetPiezoStackVoltageA();
            lblVB.Text = InstrumentStatus.GetPiezoStackVoltageB();
            lblVR.Text = InstrumentStatus.GetPiezoStackVoltageR();

            // The R phase angle is always blanked. A and B are shown with two decimals using the
            // "F2" format.
            lblPhaseAngleR.Text = "";
            lblPhaseAngleA.Text = InstrumentStatus.Status.PhaseAngle_A.ToString("F2");
            lblPhaseAngleB.Text = InstrumentStatus.Status.PhaseAngle_B.ToString("F2");
        }

        private void btnAutoAlign_Click(object sender, EventArgs e)
        {
            // The count resets even if the selection dialog is then cancelled.
            numOfAlignsDone = 0; // reset # of aligns
            if (DialogResult.OK == SelectAlignWindow.ShowDialog())
            {
                // The three checks run in order, so if more than one returns true the last one
                // wins. If none is true, AlignMode keeps its previous value.
                if (SelectAlignWindow.SelectAlignIRAlignChecked())
                {
                    AlignMode = ALIGNMODE.ALIGNMODE_FULL_AUTO;
                }
                if (SelectAlignWindow.SelectAlignOuickIrChecked())
                {
                    AlignMode = ALIGNMODE.ALIGNMODE_IR;
                }
                if (SelectAlignWindow.SelectAlignLaserAlignChecked())
                {
                    AlignMode = ALIGNMODE.ALIGNMODE_LASER;
                }
                alignIsSet = true;  // set flag to indicate that the AutoAlign button was pressed
                monoAlignStripStatusLabel.Text = "Auto Align started";
                SetButtons(false); // Disable all the buttons while auto align is processing

                // StopPolling either cancels the loop, so that RefreshGains_Completed later starts
                // auto align, or calls that handler at once when polling is idle.
                StopPolling();  // stop polling for new gain values while do autoalign process
            }
        }

        private void autoAlign_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on the auto-align worker thread, and its progress reaches the status strip
                // through the hardware events. The exception is caught, so autoAlign_Completed
                // still runs and the batch carries on to its next run.
                mSpectrometer.DoAutoAlign(AlignMode);
            }
            catch (Exception ex)
            {
                MessageBox.Show("DoAutoAlign failed" + ex.Message, Application.ProductName);
            }
        }

        void startMonitoringTimer_Elapsed(object sender, ElapsedEventArgs e)
        {

        }

        private void autoAlign_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after each run. With NumOfAligns set to 3, counts 1 and 2
            // start another run; count 3 re-enables the buttons, refreshes the dynamic align state
            // and restarts polling.
            numOfAlignsDone++;
            // The separator lines and the run count are appended through displayAutoAlignTextFile
            // after each run.
            displayAutoAlignTextFile.WriteLnToFile(" ");
            displayAutoAlignTextFile.WriteLnToFile(" ");
            displayAutoAlignTextFile.WriteLnToFile(string.Format("\n Num Of Aligns: {0}\n", numOfAlignsDone));
            displayAutoAlignTextFile.WriteLnToFile(" ");
            displayAutoAlignTextFile.WriteLnToFile(" ");

            if (numOfAlignsDone < SelectAlignWindow.NumOfAligns)
            {
                autoAlignBackgroundWorker.RunWorkerAsync();
            }
            else
            {
                monoAlignStripStatusLabel.Text = "Auto Align completed";
                SetButtons(true);  // Enable all the buttons after auto align has completed
                UpdateDynAlignStatus();
                RefreshGainsbackgroundWorker.RunWorkerAsync();  // restart polling for gain values
            }
        }

        /// <summary>
        /// The designer sets the slider's Value before attaching this handler, so no gain is
        /// written while the form is being built.
        /// </summary>
        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            SetGainFromTrackBar();
        }

        private void SetGainFromTrackBar()
        {
            if (mSpectrometer != null && fInstrumentConnected)
            {
                try
                {
                    // One slider value, from 0 to 100, is written to all mono gains at once. The
                    // value is never negative, so the conversion to uint cannot overflow.
                    mSpectrometer.SetAllMonoGains(Convert.ToUInt32(trackBar.Value));
                }
                catch
                {
                    MessageBox.Show("Failed to set gain values from mSpectrometer. Is it plugged in?", "Spectrometer Read Failed");
                }
            }
        }



        private void UpdateDynAlignStatus()
        {
            // Fresh status is fetched first, so the radio buttons match the instrument rather than
            // the user's last click. Setting Checked in code does not raise Click, so no command
            // is sent again.
            InstrumentStatus.GetNewStatusFromInstrument();
            if (InstrumentStatus.DynamicAlignmentEnabled)
            {
                rbtnDynAlignOn.Checked = true;
            }
            else
            {
                rbtnDynAlignOff.Checked = true;
            }
        }

        private static string GetVersionString()
        {
            // Reads the file version resource of the running assembly. Load appends it to the
            // window title.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return fvi.FileVersion.ToString();
        }

        /// <summary>
        /// The hardware object raises this during DoAutoAlign and supplies the Index and Limit
        /// strings that are shown as "n of m".
        /// </summary>
        private void spectrometer_AutoAlignOptimizeEvent(string Index, string Limit)
        {
            SetStripLabelText("Laser fine alignment " + Index + " of " + Limit);
        }

        private void spectrometer_AutoAlignCourseEvent(string Index, string Limit)
        {
            SetStripLabelText("Laser Course alignment " + Index + " of " + Limit);
        }

        private void spectrometer_AutoAlignIREvent(string Index, string Limit)
        {
            string str = "IR  alignment " + Index + " of " + Limit;
            SetStripLabelText(str);

        }

        private void SetStripLabelText(string text)
        {
            // The hardware events can arrive off the UI thread. The status strip is the Invoke
            // target because a ToolStripStatusLabel is not a Control.
            if (this.alignStatusStrip.InvokeRequired)
            {
                this.alignStatusStrip.Invoke(new Action<string>(SetStripLabelText), new object[] { text });
            }
            else
            {
                this.monoAlignStripStatusLabel.Text = text;
            }
        }

        /// <summary>
        /// Index and Limit are ignored; a fixed message is shown instead.
        /// </summary>
        private void spectrometer_AutoAlignLaserSignalEvent(string Index, string Limit)
        {
            SetStripLabelText("Adjusting Laser Signal level");
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            SetDefaultPiezos();
        }

        #region Paint routines

        /// <summary>
        /// The boxes map to channels as follows: pictureBox1 shows R in red, pictureBox2 shows B in
        /// green, and pictureBox3 shows A in blue. Each reading is truncated to an int before
        /// drawing.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            const string name = "R";
            SizePictureBox(pictureBox1, e, name, (int)RMonoValue, Brushes.Red);
        }

        private void pictureBox2_Paint(object sender, PaintEventArgs e)
        {
            const string name = "B";
            SizePictureBox(pictureBox2, e, name, (int)BMonoValue, Brushes.Green);
        }

        private void pictureBox3_Paint(object sender, PaintEventArgs e)
        {
            const string name = "A";
            SizePictureBox(pictureBox3, e, name, (int)(AMonoValue), Brushes.Blue);
        }

        /// <summary>
        /// Draws the value and the channel name near the bottom and fills the bar from a 40-pixel
        /// top margin downward. With Height 400, iHeight 20 and a value of 50: totalHeight is
        /// 400-160-40=200 and the bar is 100 high, from y=140 to 240. The value text sits at y=280
        /// and the name at y=340.
        /// </summary>
        void SizePictureBox(PictureBox box, PaintEventArgs e, string name, int iValue, Brush theBrush)
        {
            Graphics g = e.Graphics;

            Font aFont;
            int iHeight;
            // The font is chosen so that "100" fits in the box width minus 40. SizePictureBox owns
            // the returned font and disposes it once both strings are drawn.
            GetFontThatFitsWidth(g, box.Width - 40, out aFont, out iHeight);
            SizeF s = g.MeasureString(iValue.ToString(), aFont);
            g.DrawString(iValue.ToString(), aFont, Brushes.Black, (box.Width - s.Width) / 2, box.Height - (((40 + iHeight) * 2)));
            SizeF sName = g.MeasureString(name, aFont);
            g.DrawString(name, aFont, Brushes.Black, (box.Width - sName.Width) / 2, box.Height - ((40 + iHeight)));
            aFont.Dispose();
            float fHBH = 40f;
            float totalHeight = box.Height - 4f * fHBH - 2 * iHeight;
            // The int is divided by a double, so the fraction is not truncated. For example, 37
            // gives 0.37.
            float percentOfBar = (float)(iValue / maxMonoValue);
            if (percentOfBar > 1f)
            {
                percentOfBar = 1f;
            }
            float heightFromPercentBar = totalHeight * percentOfBar;
            float notUsedBarHeight = totalHeight - heightFromPercentBar;
            RectangleF r = new RectangleF(box.Location.X, fHBH + notUsedBarHeight, box.Width, heightFromPercentBar);
            g.FillRectangle(theBrush, r);
        }

        /// <summary>
        /// Tries sizes 6 to 40 in regular style and stops at the first size whose "100" is wider
        /// than iWidth. It returns a bold font one size smaller. If even size 6 is too wide it
        /// returns size 5, and if no size is too wide it returns size 40.
        /// </summary>
        void GetFontThatFitsWidth(Graphics g, int iWidth, out Font aFont, out int iHeight)
        {
            // find the font that fits
            for (int test = 6; test <= 40; test++)
            {
                SizeF s1;
                using (Font testFont = new Font("Microsoft Sans Serif", test))
                {
                    s1 = g.MeasureString("100", testFont);
                }
                if (s1.Width > iWidth)
                {
                    aFont = new Font("Microsoft Sans Serif", test - 1, FontStyle.Bold);
                    iHeight = (int)g.MeasureString("100", aFont).Height;
                    return;
                }
            }

            aFont = new Font("Microsoft Sans Serif", 40f, FontStyle.Bold);
            iHeight = (int)g.MeasureString("100", aFont).Height;
        }

        #endregion

        #region Draw Panels - resizing

        private void MonoAlignmentForm_Resize(object sender, EventArgs e)
        {
            // The width left after the slider and button panels is split into three equal columns.
            // For example, (900-100-200)/3 gives 200, and integer division drops any remainder.
            int iPanelWidth = (int)((this.Width - panelSlider.Width - panelButtons.Width) / 3);

            // position and size panels for R, B, A
            SizePanel(panelR, panelButtons.Right, iPanelWidth);
            // Each panel starts at the previous panel's Right, so R must be placed before B, and B
            // before A.
            SizePanel(panelB, panelR.Right, iPanelWidth);
            SizePanel(panelA, panelB.Right, iPanelWidth);
        }

        private void SizePanel(Panel thePanel, int iLeft, int iWidth)
        {
            thePanel.Left = iLeft;
            thePanel.Width = iWidth;
            thePanel.Top = 0;
            // Leaves room at the bottom for the status strip and the value table.
            thePanel.Height = this.ClientSize.Height - alignStatusStrip.Height - tableLayoutSignalGainStackPanel3.Height;
        }
        #endregion

        private void btnSetPiezoStacks_Click(object sender, EventArgs e)
        {
            // Dynamic alignment is turned off before the piezo stack dialog opens.
            SetrbtnDynAlignOff(sender, e);
            piezoStacksWindow.ShowDialog();
        }

        private void btnViewAlignText_Click(object sender, EventArgs e)
        {
            displayAutoAlignTextFile.Clear();
            displayAutoAlignTextFile.ShowDialog();
        }

        void SetButtons(bool fState)
        {
            btnServoOff.Enabled = fState;
            btnSetPiezoStacks.Enabled = fState;
            btnMonoGains.Enabled = fState;
            btnAutoAlign.Enabled = fState;
            btnViewAlignHistoryText.Enabled = fState;
            rbtnDynAlignOff.Enabled = fState;
            rbtnDynAlignOn.Enabled = fState;
        }

        private void btnServoOff_Click(object sender, EventArgs e)
        {
            SetrbtnDynAlignOff(sender, e);
            // The servo dialog opens from RefreshGains_Completed once polling has stopped.
            aServOff = true;
            StopPolling();
        }

        /// <summary>
        /// Hands the hardware from polling to the step that alignIsSet or aServOff asks for. After a
        /// read failure polling has already stopped, so that step is taken at once.
        /// </summary>
        private void StopPolling()
        {
            // When connected and idle, the completion handler is called directly with a null
            // result, so the requested step runs now and polling restarts after it. Otherwise the
            // cancel is requested and the handler runs when the loop notices it.
            if (fInstrumentConnected && !RefreshGainsbackgroundWorker.IsBusy)
            {
                RefreshGains_Completed(this, new RunWorkerCompletedEventArgs(null, null, false));
            }
            else
            {
                RefreshGainsbackgroundWorker.CancelAsync();
            }
        }

        private void btnMonoGains_Click(object sender, EventArgs e)
        {
            monoGainsWindow.ShowDialog();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void MonoAlignmentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Prevent race conditions with the background threads,  cancel background threads so they quit
            fClosing = true;
            RefreshGainsbackgroundWorker.CancelAsync();
            autoAlignBackgroundWorker.CancelAsync();
            // Wait for the polling loop to leave its current read before the device is closed.
            while (RefreshGainsbackgroundWorker.IsBusy)
            {
                // DoEvents lets a pending Invoke from the polling thread run. Without it the
                // worker could stay blocked in Invoke, waiting for this thread, and the loop would
                // never finish.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }

            // Release the Piezo interface so that other currently running applications (SpectrometerSystem) can communicate with the Vortex Driver.
            // Apps and Dlls need the Vortex driver to talk to the Spectrometer
            if (mSpectrometer != null && fInstrumentConnected)
            {
                mSpectrometer.DeviceClose();
            }
        }

        private void btnViewAlignHistoryText_Click(object sender, EventArgs e)
        {
            // A new dialog is built on every click, so the history file is opened fresh each time.
            DisplayAutoAlignTextFileForm displayAutoAlignHistoryTextFile = new DisplayAutoAlignTextFileForm(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + AutoAlignHistoryFileName);
            displayAutoAlignHistoryTextFile.ShowDialog();
        }

        public void SetrbtnDynAlignOff(object sender, EventArgs e)
        {
            // The click handler is called directly because setting Checked in code does not raise
            // Click.
            rbtnDynAlignOff.Checked = true;
            rbtnDynAlignOff_Clicked(sender, e);
        }

        private void rbtnDynAlignOff_Clicked(object sender, EventArgs e)
        {
            if (mSpectrometer != null && fInstrumentConnected)
            {
                try
                {
                    // Status is read first, so the power-off command is sent only when dynamic
                    // alignment is actually on.
                    InstrumentStatus.GetNewStatusFromInstrument();
                    if (InstrumentStatus.DynamicAlignmentEnabled)
                    {
                        monoAlignStripStatusLabel.Text = "Turning off dynamic align...";
                        // DoEvents repaints the status text before the hardware command, which
                        // holds the UI thread.
                        Application.DoEvents();
                        mSpectrometer.VortexHardwareCmd(VORTEXHARDWARECMDS.VORTEXHARDWARECMDS_POWER_OFF);
                    }
                }
                catch
                {
                    monoAlignStripStatusLabel.Text = "Failed to enable/disable Dynamic Alignment";
                }
                finally
                {
                    // Runs whether or not the command succeeded, so the radio buttons always end
                    // up matching the instrument.
                    UpdateDynAlignStatus();
                    monoAlignStripStatusLabel.Text = "";
                }
            }
        }

        private void rbtnDynAlignOn_Clicked(object sender, EventArgs e)
        {
            if (mSpectrometer != null && fInstrumentConnected)
            {
                try
                {
                    InstrumentStatus.GetNewStatusFromInstrument();
                    // The enable command is sent only when status shows dynamic alignment is off.
                    if (!InstrumentStatus.DynamicAlignmentEnabled)
                    {
                        monoAlignStripStatusLabel.Text = "Turning on dynamic align...";
                        Application.DoEvents();
                        mSpectrometer.VortexHardwareCmd(VORTEXHARDWARECMDS.VORTEXHARDWARECMDS_ENABLE_HIGH_POWERLOOP);
                    }
                }
                catch
                {
                    monoAlignStripStatusLabel.Text = "Failed to enable/disable Dynamic Alignment";
                }
                finally
                {
                    UpdateDynAlignStatus();
                    monoAlignStripStatusLabel.Text = "";
                }
            }
        }


        private void MonoAlignmentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // if the user is exiting the program check and see if the Turn off dynamic alignment is on
            if (rbtnDynAlignOff.Checked && fInstrumentConnected)
            {
                //if so, confirm that they want to exit
                DialogResult ret = DisplayConfirmExitWithDAOffDialogBox();

                //if they cancel then cancel the form close
                if (DialogResult.Cancel == ret)
                {
                    e.Cancel = true;
                }
            }
        }

        private DialogResult DisplayConfirmExitWithDAOffDialogBox()
        {
            string messageBoxText = "Dynamic Aligment is off and it will stay off after exit.\nAre you sure that you want to exit with Dynamic Alignment off?";
            MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
            DialogResult result = DialogResult.OK;

            result = MessageBox.Show(messageBoxText, Application.ProductName, buttons, MessageBoxIcon.Warning);
            return result;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // A new help dialog is created on every click.
            HelpForm helpWindow = new HelpForm();
            helpWindow.ShowDialog();
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Two workers share the hardware in turn: this one polls the readings, and
        /// autoAlignBackgroundWorker runs DoAutoAlign.
        /// </summary>
        private System.ComponentModel.BackgroundWorker RefreshGainsbackgroundWorker;
        private System.Windows.Forms.TrackBar trackBar;
        private System.Windows.Forms.Panel panelR;
        private System.Windows.Forms.Panel panelSlider;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panelB;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel panelA;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btnServoOff;
        private System.Windows.Forms.Button btnSetPiezoStacks;
        private System.Windows.Forms.Button btnViewAlignText;
        private System.Windows.Forms.Button btnAutoAlign;
        private System.Windows.Forms.StatusStrip alignStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel monoAlignStripStatusLabel;
        private System.ComponentModel.BackgroundWorker autoAlignBackgroundWorker;
        private System.Windows.Forms.Button btnMonoGains;
        private System.Windows.Forms.TableLayoutPanel tableLayoutSignalGainStackPanel3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblGR;
        private System.Windows.Forms.Label lblGB;
        private System.Windows.Forms.Label lblPR;
        private System.Windows.Forms.Label lblPB;
        private System.Windows.Forms.Label lblER;
        private System.Windows.Forms.Label lblEB;
        private System.Windows.Forms.Label lblVR;
        private System.Windows.Forms.Label lblVB;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblGA;
        private System.Windows.Forms.Label lblEA;
        private System.Windows.Forms.Label lblPA;
        private System.Windows.Forms.Label lblVA;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnViewAlignHistoryText;
        private System.Windows.Forms.GroupBox gbxDynAlign;
        private System.Windows.Forms.RadioButton rbtnDynAlignOn;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.RadioButton rbtnDynAlignOff;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblPhaseAngleA;
        private System.Windows.Forms.Label lblPhaseAngleB;
        private System.Windows.Forms.Label lblPhaseAngleR;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires every handler. The polling worker supports cancellation,
        /// which StopPolling relies on. The Off radio button starts checked. Both radio buttons are
        /// wired to Click rather than CheckedChanged, so only user clicks send hardware commands.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonoAlignmentForm));
            this.RefreshGainsbackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.trackBar = new System.Windows.Forms.TrackBar();
            this.panelR = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelSlider = new System.Windows.Forms.Panel();
            this.panelB = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panelA = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.gbxDynAlign = new System.Windows.Forms.GroupBox();
            this.rbtnDynAlignOn = new System.Windows.Forms.RadioButton();
            this.rbtnDynAlignOff = new System.Windows.Forms.RadioButton();
            this.btnViewAlignHistoryText = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnMonoGains = new System.Windows.Forms.Button();
            this.btnAutoAlign = new System.Windows.Forms.Button();
            this.btnViewAlignText = new System.Windows.Forms.Button();
            this.btnSetPiezoStacks = new System.Windows.Forms.Button();
            this.btnServoOff = new System.Windows.Forms.Button();
            this.alignStatusStrip = new System.Windows.Forms.StatusStrip();
            this.monoAlignStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.autoAlignBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.label8 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutSignalGainStackPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblPhaseAngleA = new System.Windows.Forms.Label();
            this.lblPhaseAngleB = new System.Windows.Forms.Label();
            this.lblVB = new System.Windows.Forms.Label();
            this.lblPB = new System.Windows.Forms.Label();
            this.lblEB = new System.Windows.Forms.Label();
            this.lblGB = new System.Windows.Forms.Label();
            this.lblGA = new System.Windows.Forms.Label();
            this.lblGR = new System.Windows.Forms.Label();
            this.lblEA = new System.Windows.Forms.Label();
            this.lblER = new System.Windows.Forms.Label();
            this.lblPA = new System.Windows.Forms.Label();
            this.lblPR = new System.Windows.Forms.Label();
            this.lblVA = new System.Windows.Forms.Label();
            this.lblVR = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblPhaseAngleR = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
            this.panelR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelSlider.SuspendLayout();
            this.panelB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panelA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.gbxDynAlign.SuspendLayout();
            this.alignStatusStrip.SuspendLayout();
            this.tableLayoutSignalGainStackPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // RefreshGainsbackgroundWorker
            // 
            this.RefreshGainsbackgroundWorker.WorkerSupportsCancellation = true;
            this.RefreshGainsbackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.RefreshGains_OnWork);
            this.RefreshGainsbackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RefreshGains_Completed);
            // 
            // trackBar
            // 
            resources.ApplyResources(this.trackBar, "trackBar");
            this.trackBar.Maximum = 100;
            this.trackBar.Name = "trackBar";
            this.trackBar.TickFrequency = 2;
            this.trackBar.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trackBar.Value = 20;
            this.trackBar.ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
            // 
            // panelR
            // 
            resources.ApplyResources(this.panelR, "panelR");
            this.panelR.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelR.Controls.Add(this.pictureBox1);
            this.panelR.Name = "panelR";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // panelSlider
            // 
            resources.ApplyResources(this.panelSlider, "panelSlider");
            this.panelSlider.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSlider.Controls.Add(this.trackBar);
            this.panelSlider.Name = "panelSlider";
            // 
            // panelB
            // 
            resources.ApplyResources(this.panelB, "panelB");
            this.panelB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelB.Controls.Add(this.pictureBox2);
            this.panelB.Name = "panelB";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox2_Paint);
            // 
            // panelA
            // 
            resources.ApplyResources(this.panelA, "panelA");
            this.panelA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelA.Controls.Add(this.pictureBox3);
            this.panelA.Name = "panelA";
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox3_Paint);
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.btnHelp);
            this.panelButtons.Controls.Add(this.gbxDynAlign);
            this.panelButtons.Controls.Add(this.btnViewAlignHistoryText);
            this.panelButtons.Controls.Add(this.btnExit);
            this.panelButtons.Controls.Add(this.btnMonoGains);
            this.panelButtons.Controls.Add(this.btnAutoAlign);
            this.panelButtons.Controls.Add(this.btnViewAlignText);
            this.panelButtons.Controls.Add(this.btnSetPiezoStacks);
            this.panelButtons.Controls.Add(this.btnServoOff);
            this.panelButtons.Name = "panelButtons";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // gbxDynAlign
            // 
            resources.ApplyResources(this.gbxDynAlign, "gbxDynAlign");
            this.gbxDynAlign.Controls.Add(this.rbtnDynAlignOn);
            this.gbxDynAlign.Controls.Add(this.rbtnDynAlignOff);
            this.gbxDynAlign.Name = "gbxDynAlign";
            this.gbxDynAlign.TabStop = false;
            // 
            // rbtnDynAlignOn
            // 
            resources.ApplyResources(this.rbtnDynAlignOn, "rbtnDynAlignOn");
            this.rbtnDynAlignOn.Name = "rbtnDynAlignOn";
            this.rbtnDynAlignOn.TabStop = true;
            this.rbtnDynAlignOn.UseVisualStyleBackColor = true;
            this.rbtnDynAlignOn.Click += new System.EventHandler(this.rbtnDynAlignOn_Clicked);
            // 
            // rbtnDynAlignOff
            // 
            resources.ApplyResources(this.rbtnDynAlignOff, "rbtnDynAlignOff");
            this.rbtnDynAlignOff.Checked = true;
            this.rbtnDynAlignOff.Name = "rbtnDynAlignOff";
            this.rbtnDynAlignOff.TabStop = true;
            this.rbtnDynAlignOff.UseVisualStyleBackColor = true;
            this.rbtnDynAlignOff.Click += new System.EventHandler(this.rbtnDynAlignOff_Clicked);
            // 
            // btnViewAlignHistoryText
            // 
            resources.ApplyResources(this.btnViewAlignHistoryText, "btnViewAlignHistoryText");
            this.btnViewAlignHistoryText.Name = "btnViewAlignHistoryText";
            this.btnViewAlignHistoryText.UseVisualStyleBackColor = true;
            this.btnViewAlignHistoryText.Click += new System.EventHandler(this.btnViewAlignHistoryText_Click);
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnMonoGains
            // 
            resources.ApplyResources(this.btnMonoGains, "btnMonoGains");
            this.btnMonoGains.Name = "btnMonoGains";
            this.btnMonoGains.UseVisualStyleBackColor = true;
            this.btnMonoGains.Click += new System.EventHandler(this.btnMonoGains_Click);
            // 
            // btnAutoAlign
            // 
            resources.ApplyResources(this.btnAutoAlign, "btnAutoAlign");
            this.btnAutoAlign.Name = "btnAutoAlign";
            this.btnAutoAlign.UseVisualStyleBackColor = true;
            this.btnAutoAlign.Click += new System.EventHandler(this.btnAutoAlign_Click);
            // 
            // btnViewAlignText
            // 
            resources.ApplyResources(this.btnViewAlignText, "btnViewAlignText");
            this.btnViewAlignText.Name = "btnViewAlignText";
            this.btnViewAlignText.UseVisualStyleBackColor = true;
            this.btnViewAlignText.Click += new System.EventHandler(this.btnViewAlignText_Click);
            // 
            // btnSetPiezoStacks
            // 
            resources.ApplyResources(this.btnSetPiezoStacks, "btnSetPiezoStacks");
            this.btnSetPiezoStacks.Name = "btnSetPiezoStacks";
            this.btnSetPiezoStacks.UseVisualStyleBackColor = true;
            this.btnSetPiezoStacks.Click += new System.EventHandler(this.btnSetPiezoStacks_Click);
            // 
            // btnServoOff
            // 
            resources.ApplyResources(this.btnServoOff, "btnServoOff");
            this.btnServoOff.Name = "btnServoOff";
            this.btnServoOff.UseVisualStyleBackColor = true;
            this.btnServoOff.Click += new System.EventHandler(this.btnServoOff_Click);
            // 
            // alignStatusStrip
            // 
            this.alignStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.monoAlignStripStatusLabel});
            resources.ApplyResources(this.alignStatusStrip, "alignStatusStrip");
            this.alignStatusStrip.Name = "alignStatusStrip";
            // 
            // monoAlignStripStatusLabel
            // 
            this.monoAlignStripStatusLabel.Name = "monoAlignStripStatusLabel";
            resources.ApplyResources(this.monoAlignStripStatusLabel, "monoAlignStripStatusLabel");
            // 
            // autoAlignBackgroundWorker
            // 
            this.autoAlignBackgroundWorker.WorkerReportsProgress = true;
            this.autoAlignBackgroundWorker.WorkerSupportsCancellation = true;
            this.autoAlignBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.autoAlign_DoWork);
            this.autoAlignBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.autoAlign_Completed);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tableLayoutSignalGainStackPanel3
            // 
            this.tableLayoutSignalGainStackPanel3.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.tableLayoutSignalGainStackPanel3, "tableLayoutSignalGainStackPanel3");
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblPhaseAngleA, 3, 4);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblPhaseAngleB, 2, 4);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.label8, 0, 3);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblVB, 2, 3);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblPB, 2, 2);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblEB, 2, 1);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblGB, 2, 0);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblGA, 3, 0);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblGR, 1, 0);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblEA, 3, 1);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblER, 1, 1);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblPA, 3, 2);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblPR, 1, 2);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblVA, 3, 3);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblVR, 1, 3);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.label3, 0, 1);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.label4, 0, 2);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.label2, 0, 0);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.label1, 0, 4);
            this.tableLayoutSignalGainStackPanel3.Controls.Add(this.lblPhaseAngleR, 1, 4);
            this.tableLayoutSignalGainStackPanel3.Name = "tableLayoutSignalGainStackPanel3";
            // 
            // lblPhaseAngleA
            // 
            resources.ApplyResources(this.lblPhaseAngleA, "lblPhaseAngleA");
            this.lblPhaseAngleA.Name = "lblPhaseAngleA";
            // 
            // lblPhaseAngleB
            // 
            resources.ApplyResources(this.lblPhaseAngleB, "lblPhaseAngleB");
            this.lblPhaseAngleB.Name = "lblPhaseAngleB";
            // 
            // lblVB
            // 
            resources.ApplyResources(this.lblVB, "lblVB");
            this.lblVB.Name = "lblVB";
            // 
            // lblPB
            // 
            resources.ApplyResources(this.lblPB, "lblPB");
            this.lblPB.Name = "lblPB";
            // 
            // lblEB
            // 
            resources.ApplyResources(this.lblEB, "lblEB");
            this.lblEB.Name = "lblEB";
            // 
            // lblGB
            // 
            resources.ApplyResources(this.lblGB, "lblGB");
            this.lblGB.Name = "lblGB";
            // 
            // lblGA
            // 
            resources.ApplyResources(this.lblGA, "lblGA");
            this.lblGA.Name = "lblGA";
            // 
            // lblGR
            // 
            resources.ApplyResources(this.lblGR, "lblGR");
            this.lblGR.Name = "lblGR";
            // 
            // lblEA
            // 
            resources.ApplyResources(this.lblEA, "lblEA");
            this.lblEA.Name = "lblEA";
            // 
            // lblER
            // 
            resources.ApplyResources(this.lblER, "lblER");
            this.lblER.Name = "lblER";
            // 
            // lblPA
            // 
            resources.ApplyResources(this.lblPA, "lblPA");
            this.lblPA.Name = "lblPA";
            // 
            // lblPR
            // 
            resources.ApplyResources(this.lblPR, "lblPR");
            this.lblPR.Name = "lblPR";
            // 
            // lblVA
            // 
            resources.ApplyResources(this.lblVA, "lblVA");
            this.lblVA.Name = "lblVA";
            // 
            // lblVR
            // 
            resources.ApplyResources(this.lblVR, "lblVR");
            this.lblVR.Name = "lblVR";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblPhaseAngleR
            // 
            resources.ApplyResources(this.lblPhaseAngleR, "lblPhaseAngleR");
            this.lblPhaseAngleR.Name = "lblPhaseAngleR";
            // 
            // MonoAlignmentForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutSignalGainStackPanel3);
            this.Controls.Add(this.alignStatusStrip);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelA);
            this.Controls.Add(this.panelB);
            this.Controls.Add(this.panelSlider);
            this.Controls.Add(this.panelR);
            this.DoubleBuffered = true;
            this.Name = "MonoAlignmentForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MonoAlignmentForm_FormClosed);
            this.Resize += new System.EventHandler(this.MonoAlignmentForm_Resize);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MonoAlignmentForm_FormClosing);
            this.Load += new System.EventHandler(this.MonoAlignmentForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
            this.panelR.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelSlider.ResumeLayout(false);
            this.panelSlider.PerformLayout();
            this.panelB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panelA.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.gbxDynAlign.ResumeLayout(false);
            this.gbxDynAlign.PerformLayout();
            this.alignStatusStrip.ResumeLayout(false);
            this.alignStatusStrip.PerformLayout();
            this.tableLayoutSignalGainStackPanel3.ResumeLayout(false);
            this.tableLayoutSignalGainStackPanel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
