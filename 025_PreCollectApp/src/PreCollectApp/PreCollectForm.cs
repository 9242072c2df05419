/*
 * Hosts the PreCollect tools in three tabs over one shared PreCollect model. The constructor
 * creates the model first, hands it to the centerburst view model and the imaging parameters view,
 * and gives the stage view its own MicroscopeStageControl. The Find Centerburst button calls the
 * view model, which reports into the rich text box and status label. Closing the form disconnects
 * the stage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Peltetec.FTIR.FTIRPresentation;
using PreCollectApp.PreCollectModel;
using PreCollectApp.View;
using PreCollectApp.ViewModel;

namespace PreCollectApp
{
    /// <summary>
    /// The host form: one page each for finding the centerburst, the imaging parameters and the
    /// microscope stage, all working on one PreCollect model.
    /// </summary>
    public class PreCollectForm : Form
    {
        private readonly PreCollect _preCollect;
        private readonly MicroscopeStageControl _stageControl = new MicroscopeStageControl();
        private readonly PreCollectFindCenterburstViewModel _findCenterburstViewModel;

        public PreCollectForm()
        {
            Text = "PreCollect";
            ClientSize = new Size(640, 480);
            _preCollect = new PreCollect();

            FindCenterburstButton = new Button { Text = "Find Centerburst", Location = new Point(8, 8), Size = new Size(120, 25) };
            FindCenterburstStatusLabel = new Label { Location = new Point(136, 8), Size = new Size(460, 30) };
            FindCenterburstRichTextBox = new RichTextBox { Dock = DockStyle.Fill };
            // The view model writes its progress into these two controls, so they must exist
            // before it is built.
            _findCenterburstViewModel = new PreCollectFindCenterburstViewModel(_preCollect, FindCenterburstRichTextBox, FindCenterburstStatusLabel);
            FindCenterburstButton.Click += (sender, e) => _findCenterburstViewModel.FindCenterBurstSequence();

            ImagingParametersView = new PreCollectImagingParametersView { Dock = DockStyle.Fill };
            ImagingParametersView.Config(_preCollect.Stingray, _preCollect.StingrayRapidScan);

            StageControlView = new PreCollectMicroscopeStageControlView { Dock = DockStyle.Fill };
            StageControlView.Configure(_stageControl);

            var findCenterburstPage = new TabPage("Find Centerburst");
            var findCenterburstBar = new Panel { Dock = DockStyle.Top, Height = 44 };
            findCenterburstBar.Controls.AddRange(new Control[] { FindCenterburstButton, FindCenterburstStatusLabel });
            // Docking is laid out from the last-added control backward, so the bar added after the
            // text box takes the top 44 pixels and the Fill text box gets the rest; swapping the
            // order would let the text box cover the bar.
            findCenterburstPage.Controls.AddRange(new Control[] { FindCenterburstRichTextBox, findCenterburstBar });
            var imagingParametersPage = new TabPage("Imaging Parameters");
            imagingParametersPage.Controls.Add(ImagingParametersView);
            var stagePage = new TabPage("Microscope Stage");
            stagePage.Controls.Add(StageControlView);
            Pages = new TabControl { Dock = DockStyle.Fill };
            Pages.TabPages.AddRange(new[] { findCenterburstPage, imagingParametersPage, stagePage });
            Controls.Add(Pages);
            // Releases the stage connection when the window closes, whether the user or code
            // closes it.
            FormClosed += (sender, e) => _stageControl.Disconnect();
        }

        /// <summary>
        /// These page and control properties are set only in the constructor and expose the built
        /// controls.
        /// </summary>
        public TabControl Pages { get; private set; }
        public Button FindCenterburstButton { get; private set; }
        public Label FindCenterburstStatusLabel { get; private set; }
        public RichTextBox FindCenterburstRichTextBox { get; private set; }
        public PreCollectImagingParametersView ImagingParametersView { get; private set; }
        public PreCollectMicroscopeStageControlView StageControlView { get; private set; }
    }
}
