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
    public class SetupPage_Notes : UserControl, INotesView, IMethodSubPageView, IMakePageSummary, IUpdateSummaryPageHtml
    {
        public readonly NotesPresenter NotesPresenter;
        private readonly TextBox _methodNotes = NewNotesBox();
        private readonly TextBox _sampleNotes = NewNotesBox();
        private readonly TextBox _backgroundNotes = NewNotesBox();
        private readonly Label _methodLabel;
        private readonly Label _sampleLabel;
        private readonly Label _backgroundLabel;

        public SetupPage_Notes(IScanResproService scanService)
        {
            Name = "SetupPage_Notes";
            var rows = new TableLayoutPanel { ColumnCount = 1, Dock = DockStyle.Fill, AutoScroll = true };
            _methodLabel = AddNotes(rows, Resources.SetupDlg_page_Notes_MethodNotes, _methodNotes);
            _sampleLabel = AddNotes(rows, Resources.SetupDlg_page_Notes_SampleNotes, _sampleNotes);
            _backgroundLabel = AddNotes(rows, Resources.SetupDlg_page_Notes_BKGNotes, _backgroundNotes);
            Controls.Add(rows);
            PageLayout.AddHeader(this, Resources.SetupDlg_PageTip_Method);
            NotesPresenter = new NotesPresenter(this, scanService, this);
        }

        private static TextBox NewNotesBox()
        {
            return new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Width = 440, Height = 80, AcceptsReturn = true };
        }

        private static Label AddNotes(TableLayoutPanel rows, string caption, TextBox box)
        {
            var label = new Label { Text = caption, AutoSize = true, Margin = new Padding(3, 10, 3, 3) };
            rows.Controls.Add(label);
            rows.Controls.Add(box);
            return label;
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
