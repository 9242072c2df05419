/*
 * A fixed tool-window dialog that runs a centerburst search through a presenter and shows that
 * presenter's status text, progress and OK-button state. The constructor builds the controls
 * before creating the presenter with this view, so the controls exist before the presenter can use
 * them. When the form first appears, the Shown handler sets the title and starts the search.
 * Progress passes through as a percent mapped onto a bar whose maximum is 1000.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Peltetec.FTIR.FTIRPresentation.Properties;

namespace Peltetec.FTIR.FTIRPresentation
{
    public class FindCenterburstView : Form, IFindCenterburstView
    {
        private readonly FindCenterburstPresenter _findCenterburstPresenter;
        private IContainer components;
        private Button FindCenterburstOkButton;
        private Label FindCenterburstStatus;
        private ProgressBar FindCbProgressBar;

        public FindCenterburstView(MethodEditorPresenter methodEditorPresenter)
        {
            InitializeComponent();
            _findCenterburstPresenter = new FindCenterburstPresenter(this,methodEditorPresenter);
            TopMost = true;
        }
        #region Properties
        public string FindCenterburstStatusText
        {
            get { return FindCenterburstStatus.Text; }
            set { FindCenterburstStatus.Text = value; }            
        }

        public double FindCenterburstProgressPercent
        {
            // Casting before dividing avoids integer division: a bar value of 250 gives
            // 250/1000*100 = 25.0.
            get { return (double)FindCbProgressBar.Value/FindCbProgressBar.Maximum*100; }
            set
            {
                // Truncates: 42.57 gives (int)425.7 = 425. Callers must keep the value within 0 to
                // 100, because the bar rejects values outside its range.
                FindCbProgressBar.Value = (int)((value/100)*FindCbProgressBar.Maximum);
                BringToFront();
            }
        }

        public bool EnableOkButton
        {
            get { return FindCenterburstOkButton.Enabled; }
            set { FindCenterburstOkButton.Enabled = value; }
        }

        #endregion Properties
        #region Public Methods

        public void ShowCenterburstNotFoundStatus(bool cbNotFound)
        {
            // Only the label colour changes; callers supply the status text separately.
            FindCenterburstStatus.ForeColor = cbNotFound ? Color.Red : Color.Black;
        }

        public void FindCenterBurst()
        {
            _findCenterburstPresenter.FindCenterBurstSequence();
        }

        private void FindCenterburstViewShown(object sender, EventArgs e)
        {
            Text = Resources.FindCenterburst_Title;
            FindCenterBurst();
        }


        #endregion Public Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            FindCenterburstOkButton = new Button();
            FindCenterburstStatus = new Label();
            FindCbProgressBar = new ProgressBar();
            SuspendLayout();
            // 
            // FindCenterburstOkButton
            // 
            FindCenterburstOkButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            FindCenterburstOkButton.DialogResult = DialogResult.OK;
            FindCenterburstOkButton.Location = new Point(290, 68);
            FindCenterburstOkButton.Name = "FindCenterburstOkButton";
            FindCenterburstOkButton.Size = new Size(82, 29);
            FindCenterburstOkButton.TabIndex = 0;
            FindCenterburstOkButton.Text = "OK";
            FindCenterburstOkButton.UseVisualStyleBackColor = true;
            // 
            // FindCenterburstStatus
            // 
            FindCenterburstStatus.AutoSize = true;
            FindCenterburstStatus.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FindCenterburstStatus.Location = new Point(32, 20);
            FindCenterburstStatus.Name = "FindCenterburstStatus";
            FindCenterburstStatus.Size = new Size(157, 16);
            FindCenterburstStatus.TabIndex = 1;
            FindCenterburstStatus.Text = "Find Centerburst Status....";
            // 
            // FindCbProgressBar
            // 
            FindCbProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            FindCbProgressBar.Location = new Point(35, 39);
            FindCbProgressBar.Maximum = 1000;
            FindCbProgressBar.Name = "FindCbProgressBar";
            FindCbProgressBar.Size = new Size(337, 17);
            FindCbProgressBar.Step = 1;
            FindCbProgressBar.Style = ProgressBarStyle.Continuous;
            FindCbProgressBar.TabIndex = 2;
            // 
            // FindCenterburstView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(415, 109);
            ControlBox = false;
            Controls.Add(FindCbProgressBar);
            Controls.Add(FindCenterburstStatus);
            Controls.Add(FindCenterburstOkButton);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FindCenterburstView";
            ShowIcon = false;
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "Find Centerburst";
            Shown += new EventHandler(FindCenterburstViewShown);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
