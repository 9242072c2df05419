using System.ComponentModel;
using System.Windows.Forms;
using Peltetec.FTIR.PerformanceValidationTest;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationUI
{
    partial class Form1
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.btnStop = new Button();
            this.energyTestBackgroundWorker = new BackgroundWorker();
            this.progressbarTimer = new Timer(this.components);
            this.treeView1 = new TreeView();
            this.lblSelectTests = new Label();
            this.statusStrip1 = new StatusStrip();
            this.labelStatus = new Label();
            this.labelTimeRemaining = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.picBoxResults = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.btnFakeReport = new Button();
            this.openFileDialog1 = new OpenFileDialog();
            this.resultsfolder = new TextBox();
            this.gbOptions = new GroupBox();
            this.btnReprocessReport = new Button();
            this.btnGenerateReferenceSpectra = new Button();
            this.label1 = new Label();
            this.waitBeforeRunOfMethodnumeric = new NumericUpDown();
            this.cbResetInstrument = new CheckBox();
            this.cbxPolyFlipper = new CheckBox();
            this.accuracyAndPrecisionPolyMeasurementBindingSource = new BindingSource(this.components);
            this.lblResultsFolder = new Label();
            this.btnOptions = new Button();
            this.checkBoxSelectAll = new CheckBox();
            this.btnRunCollects = new Button();
            this.checkBoxTropicalSystem = new CheckBox();
            this.checkBoxCustConfigSystem = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.gbOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitBeforeRunOfMethodnumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accuracyAndPrecisionPolyMeasurementBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // btnStop
            // 
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.CausesValidation = false;
            this.btnStop.Image = global::Peltetec.FTIR.PerformanceValidationTest.Properties.Resources.stop_16;
            this.btnStop.Name = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.BtnStopClick);
            // 
            // energyTestBackgroundWorker
            // 
            this.energyTestBackgroundWorker.WorkerReportsProgress = true;
            this.energyTestBackgroundWorker.WorkerSupportsCancellation = true;
            // 
            // progressbarTimer
            // 
            this.progressbarTimer.Interval = 1000;
            this.progressbarTimer.Tick += new System.EventHandler(this.ProgressbarTimerTick);
            // 
            // treeView1
            // 
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.CheckBoxes = true;
            this.treeView1.Name = "treeView1";
            this.treeView1.Nodes.AddRange(new TreeNode[] {
            ((TreeNode)(resources.GetObject("treeView1.Nodes"))),
            ((TreeNode)(resources.GetObject("treeView1.Nodes1"))),
            ((TreeNode)(resources.GetObject("treeView1.Nodes2"))),
            ((TreeNode)(resources.GetObject("treeView1.Nodes3")))});
            // 
            // lblSelectTests
            // 
            resources.ApplyResources(this.lblSelectTests, "lblSelectTests");
            this.lblSelectTests.Name = "lblSelectTests";
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // labelTimeRemaining
            // 
            resources.ApplyResources(this.labelTimeRemaining, "labelTimeRemaining");
            this.labelTimeRemaining.Name = "labelTimeRemaining";
            // 
            // picBoxResults
            // 
            resources.ApplyResources(this.picBoxResults, "picBoxResults");
            this.picBoxResults.BackColor = System.Drawing.Color.Transparent;
            this.picBoxResults.ErrorImage = null;
            this.picBoxResults.InitialImage = null;
            this.picBoxResults.Name = "picBoxResults";
            this.picBoxResults.TabStop = false;
            this.toolTip1.SetToolTip(this.picBoxResults, resources.GetString("picBoxResults.ToolTip"));
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.ErrorImage = null;
            this.pictureBox2.InitialImage = null;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.ErrorImage = null;
            this.pictureBox3.InitialImage = null;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox3, resources.GetString("pictureBox3.ToolTip"));
            // 
            // btnFakeReport
            // 
            resources.ApplyResources(this.btnFakeReport, "btnFakeReport");
            this.btnFakeReport.Name = "btnFakeReport";
            this.btnFakeReport.TabStop = false;
            this.toolTip1.SetToolTip(this.btnFakeReport, resources.GetString("btnFakeReport.ToolTip"));
            this.btnFakeReport.UseVisualStyleBackColor = true;
            this.btnFakeReport.Click += new System.EventHandler(this.FakeReportClick);
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // resultsfolder
            // 
            resources.ApplyResources(this.resultsfolder, "resultsfolder");
            this.resultsfolder.Name = "resultsfolder";
            this.resultsfolder.ReadOnly = true;
            this.resultsfolder.TabStop = false;
            // 
            // gbOptions
            // 
            resources.ApplyResources(this.gbOptions, "gbOptions");
            this.gbOptions.Controls.Add(this.btnFakeReport);
            this.gbOptions.Controls.Add(this.pictureBox2);
            this.gbOptions.Controls.Add(this.pictureBox3);
            this.gbOptions.Controls.Add(this.btnReprocessReport);
            this.gbOptions.Controls.Add(this.btnGenerateReferenceSpectra);
            this.gbOptions.Controls.Add(this.label1);
            this.gbOptions.Controls.Add(this.waitBeforeRunOfMethodnumeric);
            this.gbOptions.Controls.Add(this.cbResetInstrument);
            this.gbOptions.Controls.Add(this.cbxPolyFlipper);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.TabStop = false;
            // 
            // btnReprocessReport
            // 
            this.btnReprocessReport.AllowDrop = true;
            resources.ApplyResources(this.btnReprocessReport, "btnReprocessReport");
            this.btnReprocessReport.Name = "btnReprocessReport";
            this.btnReprocessReport.UseVisualStyleBackColor = true;
            this.btnReprocessReport.Click += new System.EventHandler(this.BtnReprocessReportClick);
            // 
            // btnGenerateReferenceSpectra
            // 
            this.btnGenerateReferenceSpectra.AllowDrop = true;
            resources.ApplyResources(this.btnGenerateReferenceSpectra, "btnGenerateReferenceSpectra");
            this.btnGenerateReferenceSpectra.Name = "btnGenerateReferenceSpectra";
            this.btnGenerateReferenceSpectra.UseVisualStyleBackColor = true;
            this.btnGenerateReferenceSpectra.Click += new System.EventHandler(this.BtnGenerateReferenceSpectraClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // waitBeforeRunOfMethodnumeric
            // 
            resources.ApplyResources(this.waitBeforeRunOfMethodnumeric, "waitBeforeRunOfMethodnumeric");
            this.waitBeforeRunOfMethodnumeric.Maximum = new decimal(new int[] {
            12000,
            0,
            0,
            0});
            this.waitBeforeRunOfMethodnumeric.Name = "waitBeforeRunOfMethodnumeric";
            // 
            // cbResetInstrument
            // 
            resources.ApplyResources(this.cbResetInstrument, "cbResetInstrument");
            this.cbResetInstrument.Name = "cbResetInstrument";
            this.cbResetInstrument.UseVisualStyleBackColor = true;
            // 
            // cbxPolyFlipper
            // 
            resources.ApplyResources(this.cbxPolyFlipper, "cbxPolyFlipper");
            this.cbxPolyFlipper.Checked = true;
            this.cbxPolyFlipper.CheckState = CheckState.Checked;
            this.cbxPolyFlipper.DataBindings.Add(new Binding("Checked", this.accuracyAndPrecisionPolyMeasurementBindingSource, "PolyFlipperEnabled", true));
            this.cbxPolyFlipper.Name = "cbxPolyFlipper";
            this.cbxPolyFlipper.UseVisualStyleBackColor = true;
            // 
            // accuracyAndPrecisionPolyMeasurementBindingSource
            // 
            this.accuracyAndPrecisionPolyMeasurementBindingSource.DataSource = typeof(AccuracyAndPrecisionPolyMeasurement);
            // 
            // lblResultsFolder
            // 
            resources.ApplyResources(this.lblResultsFolder, "lblResultsFolder");
            this.lblResultsFolder.Name = "lblResultsFolder";
            // 
            // btnOptions
            // 
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.UseVisualStyleBackColor = true;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // checkBoxSelectAll
            // 
            resources.ApplyResources(this.checkBoxSelectAll, "checkBoxSelectAll");
            this.checkBoxSelectAll.Name = "checkBoxSelectAll";
            this.checkBoxSelectAll.UseVisualStyleBackColor = true;
            this.checkBoxSelectAll.CheckedChanged += new System.EventHandler(this.checkBoxSelectAll_CheckedChanged);
            // 
            // btnRunCollects
            // 
            resources.ApplyResources(this.btnRunCollects, "btnRunCollects");
            this.btnRunCollects.Image = global::Peltetec.FTIR.PerformanceValidationTest.Properties.Resources.start_16;
            this.btnRunCollects.Name = "btnRunCollects";
            this.btnRunCollects.UseVisualStyleBackColor = true;
            this.btnRunCollects.Click += new System.EventHandler(this.BtnRunCollectsClick);
            // 
            // checkBoxTropicalSystem
            // 
            resources.ApplyResources(this.checkBoxTropicalSystem, "checkBoxTropicalSystem");
            this.checkBoxTropicalSystem.Name = "checkBoxTropicalSystem";
            this.checkBoxTropicalSystem.UseVisualStyleBackColor = true;
            this.checkBoxTropicalSystem.CheckedChanged += new System.EventHandler(this.checkBoxTropicalSystem_CheckedChanged);
            // 
            // checkBoxCustConfigSystem
            // 
            resources.ApplyResources(this.checkBoxCustConfigSystem, "checkBoxCustConfigSystem");
            this.checkBoxCustConfigSystem.Name = "checkBoxCustConfigSystem";
            this.checkBoxCustConfigSystem.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxCustConfigSystem);
            this.Controls.Add(this.checkBoxTropicalSystem);
            this.Controls.Add(this.checkBoxSelectAll);
            this.Controls.Add(this.btnOptions);
            this.Controls.Add(this.picBoxResults);
            this.Controls.Add(this.gbOptions);
            this.Controls.Add(this.resultsfolder);
            this.Controls.Add(this.labelTimeRemaining);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.lblResultsFolder);
            this.Controls.Add(this.lblSelectTests);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnRunCollects);
            this.Name = "Form1";
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1Load);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.gbOptions.ResumeLayout(false);
            this.gbOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitBeforeRunOfMethodnumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accuracyAndPrecisionPolyMeasurementBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button btnRunCollects;
        private Button btnStop;
        private BackgroundWorker energyTestBackgroundWorker;
        private Timer progressbarTimer;
        private TreeView treeView1;
        private Label lblSelectTests;
        private BindingSource accuracyAndPrecisionPolyMeasurementBindingSource;
        private StatusStrip statusStrip1;
        private Label labelStatus;
        private Label labelTimeRemaining;
        private ToolTip toolTip1;
        private OpenFileDialog openFileDialog1;
        private TextBox resultsfolder;
        private GroupBox gbOptions;
        private NumericUpDown waitBeforeRunOfMethodnumeric;
        private Label label1;
        private Label lblResultsFolder;
        private CheckBox cbResetInstrument;
        private PictureBox picBoxResults;
        private Button btnOptions;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private Button btnReprocessReport;
        private Button btnGenerateReferenceSpectra;
        private CheckBox checkBoxSelectAll;
        private CheckBox cbxPolyFlipper;
        private CheckBox checkBoxTropicalSystem;
        private CheckBox checkBoxCustConfigSystem;
        private Button btnFakeReport;
    }
}
