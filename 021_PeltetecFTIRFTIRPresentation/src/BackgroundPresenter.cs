/*
 * Keeps a background page view and a scan service in step while the user chooses the background
 * spectrum for a method. Refresh copies the file name, spectrum properties and collect-after-scan
 * flag from the service into the view, and FormLeave writes the flag and file name back. When the
 * flag is set, EnableDisableButton disables both background group boxes and points the view at the
 * current document. OpenBackgroundDlg and SaveAs let the user pick or name a background file.
 * GeneratePageSummary builds this page's text for the summary pages.
 */
using System;
using System.Windows.Forms;
using System.IO;

using NLog;

using Peltetec.FTIR.ResproInterfaces;
using Peltetec.FTIR.Common.MethodEditorInterfaces;
using Peltetec.FTIRPresentation.CommonLib;

using VerifyUserWrapper;

namespace Peltetec.FTIR.FTIRPresentation
{
    using FTIRPresentation.Properties;
    using TalkToResPro;
    using FTIRConsts = TalkToResPro.FTIRConsts;

    public class BackgroundPresenter : MethodEditorPresenterBase, IMakePageSummary, IUpdateSummaryPageHtml
    {
        private readonly IBackgroundView mBackgroundView;
        private readonly IScanResproService mResproService;
        private readonly bool _imagingMode;

        /// <summary>
        /// The constructor subscribes OnDualAdcChanged to this mediator's Dual ADC event.
        /// </summary>
        private readonly PresenterMediator _presenterMediator = PresenterMediator.Create();

        #region Presenter Base Class Methods

        public BackgroundPresenter(IBackgroundView form, IScanResproService resproservice, IMethodSubPageView form1) : base(form1)
        {
            mBackgroundView = form;
            mResproService = resproservice;
            _presenterMediator.OnDualADCChanged += OnDualAdcChanged;
            // Read once here: CmdLineParser.Parse must run before this presenter is built, or
            // imaging mode stays false for its lifetime.
            _imagingMode = CmdLineParser.ImagingMode;
            mBackgroundView.ImagingView = _imagingMode;
        }

        /// <summary>
        /// This method will Enable/Disable group box if DualADC checkbox is checked/unchecked
        /// </summary>
        /// <param name="changed">Dual ADC checkbox checked/unchecked</param>
        private void OnDualAdcChanged(bool changed)
        {
            // Inverted: true (checked) disables the view's Dual ADC area, false enables it.
            mBackgroundView.EnabledDualADC = !changed;
        }        

        public override void Refresh()
        {
            mBackgroundView.BackgroundFileName = mResproService.BackgroundFileName;
            mBackgroundView.BackgroundSpectrumProperties = mResproService.SpectrumProperties;
            mBackgroundView.CollectBackgoundAfterScan = mResproService.BackgroundAfterMode;
            // Runs after the file name is loaded, so when the flag is set the service's file name
            // shown in the view is replaced by the current-document entry.
            EnableDisableButton(mBackgroundView.CollectBackgoundAfterScan);
        }

		public override void FormLeave()
        {
            // If the flag is set, the view's file name holds the current-document entry at this
            // point, so that entry is what reaches the service.
            mResproService.BackgroundAfterMode = mBackgroundView.CollectBackgoundAfterScan;
            mResproService.BackgroundFileName = mBackgroundView.BackgroundFileName;
        }

		public override uint HelpId { get { return FTIRConsts.HelpId.BackgroundPage;} }

        #endregion
		
        public void EnableDisableButton(bool btnState)
		{
			mBackgroundView.NewBackgroundGroupBox.Enabled = !btnState;
			mBackgroundView.ExistingBackgroundGroupBox.Enabled = !btnState;

			if (btnState)
				UseCurrentDocumentForBackground();
		}

        public void OpenBackgroundDlg()
        {
            try
            {
                // The finally block restores the method editor even if the dialog call throws; the
                // view is only updated when the call returns normally.
                MethodEditorPresenter._MethodEditorPresenter.Minimise();
                mResproService.OpenBackgroundDlg();
                mBackgroundView.BackgroundFileName = mResproService.BackgroundFileName;
                mBackgroundView.BackgroundSpectrumProperties = mResproService.SpectrumProperties;
            }
            finally
            {
                MethodEditorPresenter._MethodEditorPresenter.UndoMinimise();
            }
        }

		public void UseCurrentDocumentForBackground()
		{
			// Written as the file name, with the properties text reset, whenever
			// collect-after-scan is turned on.
			mBackgroundView.BackgroundFileName = "CURRENT(1)";
			mBackgroundView.BackgroundSpectrumProperties = Resources.NeedsCollection;
		}

		public string GeneratePageSummary()
		{
			string summary;

			string value;
			// '&' marks are stripped from the label text, then '|' joins it to the properties,
			// e.g. "&Props" and "X" give "Props|X".
			string bgProperties = mBackgroundView.bgPropertiesLabelText.Replace("&", "") + '|' + mBackgroundView.BackgroundSpectrumProperties;
            string title = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling[MEGlobalConstants.PAGEID_BG].title;

            // In imaging mode the summary omits the auto-collect yes/no value and passes only the
            // properties pair.
            if (_imagingMode)
			{
                summary = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary.FormatSummaryPageText(MEGlobalConstants.PAGEID_BG,
                                                                                                                       title,
                                                                                                                       bgProperties);
			}
			else
			{
				value = mBackgroundView.CollectBackgoundAfterScan ? Resources.AutoCollectBKGYes : Resources.AutoCollectBKGNo;
                summary = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary.FormatSummaryPageText(MEGlobalConstants.PAGEID_BG,
                                                                                                                       title,
                                                                                                                       value, bgProperties);
			}

			return summary;
		}

        public bool SaveAs()
        {
            bool saved = false;
            var saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Title = Resources.BackgroundSaveAsDialgTitle;
            // The dialog opens in the resolution experiment directory and returns there after
            // closing.
            saveFileDialog1.InitialDirectory = ApplicationDirectories.DataDirectories.GetResolutionExperimentDirectory();
            saveFileDialog1.FileName = "";
            saveFileDialog1.Filter = "Spectral Document (*.bsp)|*.bsp";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;

            // On cancel nothing changes and the method returns false.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The chosen name goes to labelBkgFileNameText and the service; the properties are
                // reset because no spectrum has been collected for that file yet.
                mBackgroundView.labelBkgFileNameText = saveFileDialog1.FileName;
                mBackgroundView.BackgroundSpectrumProperties = Resources.NeedsCollection;
                mResproService.BackgroundFileName = saveFileDialog1.FileName;
                saved = true;
            }
            return saved;
        }

        /// <summary>The page shows no summary of its own; its text goes into the summary pages.</summary>
        public void UpdateSummaryText(string htmlCode)
        {
        }
    }
}
