using System.Windows.Forms;
using Peltetec.FTIR.Common.MethodEditorInterfaces;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.MethodEditorUI.Properties;
using Peltetec.FTIR.ResproInterfaces;
using Peltetec.FTIRPresentation.CommonLib;

namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    /// <summary>
    /// The Notes page: method, sample and background notes. It writes its own summary, since its
    /// presenter only carries the notes to and from the scan.
    /// </summary>
    public partial class SetupPage_Notes : UserControl, INotesView, IMethodSubPageView, IMakePageSummary, IUpdateSummaryPageHtml
    {
        public readonly NotesPresenter NotesPresenter;

        public SetupPage_Notes(IScanResproService scanService)
        {
            InitializeComponent();
            _methodLabel.Text = Resources.SetupDlg_page_Notes_MethodNotes;
            _sampleLabel.Text = Resources.SetupDlg_page_Notes_SampleNotes;
            _backgroundLabel.Text = Resources.SetupDlg_page_Notes_BKGNotes;
            _header.headerText = Resources.SetupDlg_PageTip_Method;
            NotesPresenter = new NotesPresenter(this, scanService, this);
        }

        public string MethodNotes
        {
            get { return _methodNotes.Text; }
            set { _methodNotes.Text = value; }
        }

        public string SampleScanNotes
        {
            get { return _sampleNotes.Text; }
            set { _sampleNotes.Text = value; }
        }

        public string BackgroundScanNotes
        {
            get { return _backgroundNotes.Text; }
            set { _backgroundNotes.Text = value; }
        }

        public bool BackGroundEnabled
        {
            set { _backgroundNotes.Enabled = value; }
        }

        Control IMethodSubPageView.Parent
        {
            get { return Parent; }
            set { Parent = value; }
        }

        public string GeneratePageSummary()
        {
            var handling = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling;
            return handling.Summary.FormatSummaryPageText(MEGlobalConstants.PAGEID_METHOD,
                                                          handling[MEGlobalConstants.PAGEID_METHOD].title,
                                                          _methodLabel.Text.Replace("&", "") + '|' + MethodNotes,
                                                          _sampleLabel.Text.Replace("&", "") + '|' + SampleScanNotes,
                                                          _backgroundLabel.Text.Replace("&", "") + '|' + BackgroundScanNotes);
        }

        /// <summary>
        /// The Notes page has no child pages, so there is no summary of its own to show.
        /// </summary>
        public void UpdateSummaryText(string htmlCode)
        {
        }
    }
}
