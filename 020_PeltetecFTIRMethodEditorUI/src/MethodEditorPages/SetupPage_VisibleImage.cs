/*
 * A user control for the visible-image setup page that builds a VisibleImagePresenter over itself,
 * passes button and menu actions to it, and exposes properties the presenter uses to drive two
 * image controls, one live and one captured. Scale, length and header setters write into those
 * controls, with the size values going to both at once. When the page gains a parent, its
 * stage-control panel moves into a host panel, and it leaves that panel when the page loses its
 * parent. For this to work, VisImageControlPanelParent should be set before the page is parented.
 */
using System;
using System.Windows.Forms;

using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.ResproInterfaces;

namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    public partial class SetupPage_VisibleImage : UserControl, IVisibleImageView, IMethodSubPageView, Common.MethodEditorInterfaces.IUpdateSummaryPageHtml
    {
        private const int VisibleImageWidthPixels = 650;
        private const int VisibleImageHeightPixels = 500;
        /// <summary>
        /// The cast makes this a floating-point division: 650/500.0 gives 1.3, where integer
        /// division would give 1.
        /// </summary>
        private const double VisibleImageAspectRatio = VisibleImageWidthPixels/(double)VisibleImageHeightPixels;
        public readonly VisibleImagePresenter VisibleImagePresenter;

        private Panel _visImageControlParent;

        /// <summary>
        /// InitializeComponent has to run first, because every later line reaches designer-created
        /// controls. The presenter must exist before its resize callback and MicroscopeStage are
        /// wired in.
        /// </summary>
        public SetupPage_VisibleImage(IScanResproService resproservice, StingrayParameters stingrayParameters)
        {
            InitializeComponent();

            VisibleImagePresenter = new VisibleImagePresenter(this);
            LiveVisibleImageControl.ImageBoxContextMenu = LiveImageContextMenuStrip;
            LiveVisibleImageControl.AspectRatio = VisibleImageAspectRatio;
            // Resizing the live picture box calls the presenter's ReSizeVisCaptureObject.
            LiveVisibleImageControl.SetPictureBoxResizeEvent(VisibleImagePresenter.ReSizeVisCaptureObject);

            CapturedImageControl.AspectRatio = VisibleImageAspectRatio;
            // Clears the sample coordinate text set in the designer, so the captured image starts
            // with no header label.
            CapturedImageControl.ImageHeaderLabel = string.Empty;

            microscopeStageControlView1.Configure(VisibleImagePresenter.MicroscopeStage);
            // CheckedChanged fires only when the value changes, so the starting visibility is
            // applied here. The checkbox starts unchecked, so the corner buttons start hidden.
            SetVisibleMosaicControlVisibility(SetVisibleMosaicModeCheckbox.Checked);

            // Splits the container evenly. For example, a height of 690 puts the splitter at 345,
            // replacing the designer's 251.
            VisibleImageSplitContainer.SplitterDistance = VisibleImageSplitContainer.Height/2;
            SetTextResources();
        }

        /// <summary>
        /// These resource strings replace the designer texts for the headers and four menu items.
        /// The "Move Stage To..." item keeps its designer text.
        /// </summary>
        private void SetTextResources()
        {
            VisibleImageheaderTextControl1.headerText = Properties.Resources.VisibleImagePageHeadingLiveImage;
            VisibleImageheaderTextControl2.headerText = Properties.Resources.VisibleImagePageHeadingCapturedImage;
            setStageMoveDeltaToolStripMenuItem.Text = Properties.Resources.VisibleImageContextMenu_AdjustStageSensitivity;
            saveCurrentStagePositionToolStripMenuItem.Text = Properties.Resources.VisibleImageContextMenu_SaveStagePos;
            driveToSavedStagePositionToolStripMenuItem.Text = Properties.Resources.VisibleImageContextMenu_DriveToSavedStagePos;
            zeroStageCoOrdinatesToolStripMenuItem.Text = Properties.Resources.VisibleImageContextMenu_ZeroStageCoOrdinates;
        }

        /// <summary>
        /// The mosaic grid descriptor is held only by the captured image control. The live control
        /// is not involved.
        /// </summary>
        public DrawMosaicGrid VisibleMosaicDrawMosaicGridDescriptor
        {
            get { return (CapturedImageControl.VisDrawMosaicGridDraw); }
            set { CapturedImageControl.VisDrawMosaicGridDraw = value; }
        }

        /// <summary>
        /// HaveScaleInfo, Xsize and Ysize are write-only. Each one pushes the same value into both
        /// image controls, so the two images share the same axis scale.
        /// </summary>
        public bool HaveScaleInfo
        {
            set
            {
                LiveVisibleImageControl.HaveAxisScaleInfo = value;
                CapturedImageControl.HaveAxisScaleInfo = value;
            }
        }

        public double Xsize
        {
            set
            {
                LiveVisibleImageControl.Xlength = value;
                CapturedImageControl.Xlength = value;
            }
        }

        public double Ysize
        {
            set
            {
                LiveVisibleImageControl.Ylength = value;
                CapturedImageControl.Ylength = value;
            }
        }

        /// <summary>
        /// The corner toggles can be read and set through these properties, so the presenter can
        /// check or reset them after handling a click.
        /// </summary>
        public bool SetCorner1VisibleMosaicCheckButtonState
        {
            get { return (SetCorner1VisMosaicCheckButton.Checked); }
            set { SetCorner1VisMosaicCheckButton.Checked = value; }
        }

        public bool SetCorner2VisibleMosaicCheckButtonState
        {
            get { return (SetCorner2VisMosaicCheckButton.Checked); }
            set { SetCorner2VisMosaicCheckButton.Checked = value; }
        }

        /// <summary>
        /// MosaicCollect is a plain stored flag, and no code in this file reads it.
        /// </summary>
        public bool MosaicCollect { get; set; }

        public void InvalidateCapturedImage()
        {
            CapturedImageControl.ImagePictureBox.Invalidate();
        }

        public PictureBox LiveImagePictureBox
        {
            get { return (LiveVisibleImageControl.ImagePictureBox); }
        }

        public PictureBox CapturedImagePictureBox
        {
            get { return (CapturedImageControl.ImagePictureBox); }
        }

        public Panel VisImageControlPanelParent
        {
            set { _visImageControlParent = value; }
        }

        /// <summary>
        /// Showing the panel moves it into the host panel, docks it to fill that panel, and then
        /// centres the stage components for the new size. Hiding it detaches the panel and undocks
        /// it, so the host no longer lists it.
        /// </summary>
        private void DisplayVisImageControl(bool show)
        {
            if (show)
            {
                VisImageControlsPanel.Parent = _visImageControlParent;
                VisImageControlsPanel.Dock = DockStyle.Fill;
                microscopeStageControlView1.CenterComponents();
            }
            else
            {
                VisImageControlsPanel.Parent = null;
                VisImageControlsPanel.Dock = DockStyle.None;
            }
        }

        public string LiveStageCoOrdinatesDisplay
        {
            get { return (LiveVisibleImageControl.ImageHeaderLabel); }
            set { LiveVisibleImageControl.ImageHeaderLabel = value; }
        }

        public string CapturedStageCoOrdinatesDisplay
        {
            get { return (CapturedImageControl.ImageHeaderLabel); }
            set { CapturedImageControl.ImageHeaderLabel = value; }
        }

        /// <summary>
        /// The visible-image page has no child pages, so there is no summary of its own to show.
        /// </summary>
        public void UpdateSummaryText(string htmlCode)
        {
        }

        /// <summary>
        /// Explicit interface implementation that passes straight through to the control's own
        /// Parent.
        /// </summary>
        Control IMethodSubPageView.Parent
        {
            get { return Parent; }
            set { Parent = value; }
        }


        /// <summary>
        /// After painting, a grab handle is drawn over the splitter rectangle so the splitter is
        /// visible as something to drag.
        /// </summary>
        private void SplitContainer1Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawGrabHandle(e.Graphics, VisibleImageSplitContainer.SplitterRectangle, true, true);
        }

        private void SetStageMoveDeltaToolStripMenuItemClick(object sender, EventArgs e)
        {
            microscopeStageControlView1.SetStageSensitivity();
        }

        /// <summary>
        /// Runs when the page is attached to a parent or detached from one, and shows or hides the
        /// stage-control panel to match.
        /// </summary>
        private void SetupPageVisibleImageParentChanged(object sender, EventArgs e)
        {
            DisplayVisImageControl(Parent != null);
        }

        private void SetupPageVisibleImageLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enabled states are worked out again on every opening. "Drive to Saved Stage Position"
        /// needs coordinates already saved, while "Save" and "Move Stage To" need a connected
        /// stage. The sensitivity and zero items are never disabled here.
        /// </summary>
        private void LiveImageContextMenuStripOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            driveToSavedStagePositionToolStripMenuItem.Enabled = VisibleImagePresenter.AreStageCoOrdinatesSaved();
            saveCurrentStagePositionToolStripMenuItem.Enabled = VisibleImagePresenter.MicroscopeStage.IsConnected;
            moveStageToToolStripMenuItem.Enabled = VisibleImagePresenter.MicroscopeStage.IsConnected;
        }

        private void SaveCurrentStagePositionToolStripMenuItemClick(object sender, EventArgs e)
        {
            VisibleImagePresenter.SaveStageCoOrdinates();
        }

        private void DriveToSavedStagePositionToolStripMenuItemClick(object sender, EventArgs e)
        {
            VisibleImagePresenter.LoadStageCoOrdinates();
        }

        private void MoveStageToToolStripMenuItemClick(object sender, EventArgs e)
        {
            VisibleImagePresenter.MoveStageToDialog();
        }

        private void BnCaptureClick(object sender, EventArgs e)
        {
            VisibleImagePresenter.CaptureLiveSingleImage();
        }

        private void BnClearClick(object sender, EventArgs e)
        {
            VisibleImagePresenter.ClearCapturedImage();
        }

        private void ZeroStageCoOrdinatesToolStripMenuItemClick(object sender, EventArgs e)
        {
            VisibleImagePresenter.ZeroStageCoOrdinates();
        }

        /// <summary>
        /// Keeps each mosaic panel 15 pixels in from the top-right of its image area. For example,
        /// with a Panel1 width of 806 and a panel width of 135, Left becomes 806 - 135 - 15 = 656.
        /// With the live control at Top 29, Top becomes 44.
        /// </summary>
        private void VisibleImageSplitContainerResize(object sender, EventArgs e)
        {
            SetVisibleMosaicPanel.Top = LiveVisibleImageControl.Top + 15;
            SetVisibleMosaicPanel.Left = VisibleImageSplitContainer.Panel1.Width - SetVisibleMosaicPanel.Width - 15;
            SetIrMosiacPanel.Top = CapturedImageControl.Top + 15;
            SetIrMosiacPanel.Left = VisibleImageSplitContainer.Panel2.Width - SetIrMosiacPanel.Width - 15;
        }

        private void SetVisibleMosaicModeCheckboxCheckedChanged(object sender, EventArgs e)
        {
            bool checkState = SetVisibleMosaicModeCheckbox.Checked;
            SetVisibleMosaicControlVisibility(checkState);
        }

        /// <summary>
        /// These CheckBoxes look like buttons. Clicking one toggles its Checked state, and the
        /// presenter then sets the corner.
        /// </summary>
        private void SetCorner1VisMosaicCheckButtonClick(object sender, EventArgs e)
        {
            VisibleImagePresenter.SetCorner1VisibleMosaic();
        }

        private void SetCorner2VisMosaicCheckButtonClick(object sender, EventArgs e)
        {
            VisibleImagePresenter.SetCorner2VisibleMosaic();
        }

        private void ClearCornersVisMosaicButtonClick(object sender, EventArgs e)
        {
            VisibleImagePresenter.ClearCornersVisibleMosaic();
        }

        /// <summary>
        /// Only the three corner controls are toggled here. The mosaic checkbox itself always stays
        /// visible, so the user can turn them back on.
        /// </summary>
        private void SetVisibleMosaicControlVisibility(bool visible)
        {
            SetCorner1VisMosaicCheckButton.Visible = visible;
            SetCorner2VisMosaicCheckButton.Visible = visible;
            ClearCornersVisMosaicButton.Visible = visible;
        }
    }
}
