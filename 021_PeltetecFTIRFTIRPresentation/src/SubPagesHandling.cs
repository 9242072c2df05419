/*
 * Keeps a fixed table of method-editor pages indexed by page ID, each holding a title, a tip, a
 * parent page ID and up to three page interfaces, and docks one page at a time onto a panel. The
 * constructor builds the parent tree and texts, while pages register and unregister later.
 * Swapping in a page undocks the current one, rebuilds the new page's summary HTML from its child
 * pages, docks it and sets the header and tip labels. Method selection and RefreshAll rebuild the
 * summary of the last swapped-in page, and FormsLeave, RefreshAll and Close fan out to every
 * registered presenter.
 */
using System;
using System.Windows.Forms;


using Peltetec.FTIR.Common.MethodEditorInterfaces;
using Peltetec.FTIRPresentation.CommonLib;
using Peltetec.FTIR.FTIRPresentation.Properties;

namespace Peltetec.FTIR.FTIRPresentation
{
    public class SubPagesHandling : ISubPagesHandling
   {
        /// <summary>
        /// Per-page record. Because it is a struct, fields are changed in place through the array
        /// element, while the indexer hands callers a copy.
        /// </summary>
        public struct DockedPageRecord
      {
         public string title;
         public IMethodEditorPresenterBase methodEditorControl;
         public IMakePageSummary setupDataPage;
         public IUpdateSummaryPageHtml updateSummaryPageHtml;
         // so that we can have a separate Tool Tip for each page
         public string pageTip;
         /// <summary>
         /// Page whose summary includes this page's GeneratePageSummary output; -1 marks the root,
         /// and entries the constructor does not set keep the default of 0.
         /// </summary>
         public int parentPageID;
      }

      public static int ChArrayMax = 100;

      readonly SummaryText mSummary = new SummaryText();
      IMethodEditorPresenterBase mCurrentDockedPage = null;
      /// <summary>
      /// Page IDs index this array directly, so an ID outside 0 to PAGEID_MAX-1 throws
      /// IndexOutOfRangeException.
      /// </summary>
      readonly DockedPageRecord[] mDockedPageRecord = new DockedPageRecord[MEGlobalConstants.PAGEID_MAX];

      readonly Panel mDockOnThisPanel;
      readonly Label mPageHeaderText;
      readonly Label mTopTipLabel;

      public SummaryText Summary { get { return mSummary; } }
      public IMethodEditorPresenterBase CurrentDockedPage
      {
         get { return mCurrentDockedPage; }
      }
      /// <summary>
      /// Reports the table capacity, not the number of registered pages.
      /// </summary>
      public int Count { get { return MEGlobalConstants.PAGEID_MAX; } }

      /// <summary>
      /// Returns a copy, so changes made to the returned record do not reach the table.
      /// </summary>
      public DockedPageRecord this[int iPage] { get { return mDockedPageRecord[iPage]; } }
      static readonly private NLog.Logger logger = NLog.LogManager.GetLogger("MethodEditor");

      /// <summary>
      /// Constructor that loads settings needed to operate the subpages
      /// </summary>
      /// <param name="dockPanel">Panel that control will use to dock windows</param>
      /// <param name="pageHeaderText">Label that the control will use to put the formatted Header Title</param>
      /// <param name="topToolTip">The label that the control will use as a Tooltip</param>
      public SubPagesHandling(Panel dockPanel, Label pageHeaderText, Label topToolTip)
      {
          mDockOnThisPanel = dockPanel;
          mPageHeaderText = pageHeaderText;
          mTopTipLabel = topToolTip;

          // With parent -1 the root never matches a pageID in
          // TellAllChildPagesToContributeSummaryText, so its own summary is never pulled into
          // another page.
          mDockedPageRecord[MEGlobalConstants.PAGEID_ROOT].parentPageID = -1;
          mDockedPageRecord[MEGlobalConstants.PAGEID_METHOD].parentPageID = MEGlobalConstants.PAGEID_ROOT;
          mDockedPageRecord[MEGlobalConstants.PAGEID_BASIC].parentPageID = MEGlobalConstants.PAGEID_ROOT;
          mDockedPageRecord[MEGlobalConstants.PAGEID_BG].parentPageID = MEGlobalConstants.PAGEID_ROOT;
          mDockedPageRecord[MEGlobalConstants.PAGEID_ADV].parentPageID = MEGlobalConstants.PAGEID_ROOT;
          mDockedPageRecord[MEGlobalConstants.PAGEID_MULTISCAN].parentPageID = MEGlobalConstants.PAGEID_ROOT;

          // These three hang under the advanced page, so their summaries appear on the advanced
          // summary rather than the root one.
          mDockedPageRecord[MEGlobalConstants.PAGEID_COLLECT].parentPageID = MEGlobalConstants.PAGEID_ADV;
          mDockedPageRecord[MEGlobalConstants.PAGEID_SCANTYPE].parentPageID = MEGlobalConstants.PAGEID_ADV;
          mDockedPageRecord[MEGlobalConstants.PAGEID_CONFIGURE].parentPageID = MEGlobalConstants.PAGEID_ADV;

          mDockedPageRecord[MEGlobalConstants.PAGEID_MICROSCOPE_CONFIGURE].parentPageID = MEGlobalConstants.PAGEID_ROOT;


          mDockedPageRecord[MEGlobalConstants.PAGEID_ROOT].title = Properties.Resources.MethodSummary;
          mDockedPageRecord[MEGlobalConstants.PAGEID_BASIC].title = Properties.Resources.CommonSettings;
          mDockedPageRecord[MEGlobalConstants.PAGEID_METHOD].title = Properties.Resources.Notes;
          mDockedPageRecord[MEGlobalConstants.PAGEID_BG].title = Properties.Resources.BackgroundScan;
          mDockedPageRecord[MEGlobalConstants.PAGEID_ADV].title = Properties.Resources.AdvSetSummary;
          mDockedPageRecord[MEGlobalConstants.PAGEID_MULTISCAN].title = Properties.Resources.SlowKinetics;
          mDockedPageRecord[MEGlobalConstants.PAGEID_COLLECT].title = Properties.Resources.Collect;
          mDockedPageRecord[MEGlobalConstants.PAGEID_SCANTYPE].title = Properties.Resources.SpectProcessing;
          mDockedPageRecord[MEGlobalConstants.PAGEID_CONFIGURE].title = Properties.Resources.SpectConfig;
          mDockedPageRecord[MEGlobalConstants.PAGEID_MICROSCOPE_CONFIGURE].title = Properties.Resources.MicroscopeConfiguration;
          // The visible image page gets a title and tip here but no parent assignment, so its
          // parent stays 0.
          mDockedPageRecord[MEGlobalConstants.PAGEID_VISIBLE_IMAGE].title = Properties.Resources.VisibleImage;

          mSummary.Load();
          //tips
          mDockedPageRecord[MEGlobalConstants.PAGEID_ROOT].pageTip = Resources.MethodSumSettingsText;
          mDockedPageRecord[MEGlobalConstants.PAGEID_BASIC].pageTip = Resources.CommonlyUsedSettingsText;
          mDockedPageRecord[MEGlobalConstants.PAGEID_METHOD].pageTip = Resources.MethodScansText;
          mDockedPageRecord[MEGlobalConstants.PAGEID_BG].pageTip = Resources.BackgroundScanText;
          mDockedPageRecord[MEGlobalConstants.PAGEID_ADV].pageTip = Properties.Resources.SetupDlg_PageTip_Root;
          mDockedPageRecord[MEGlobalConstants.PAGEID_MULTISCAN].pageTip = Resources.EnableMultiScanText;
          mDockedPageRecord[MEGlobalConstants.PAGEID_SCANTYPE].pageTip = Resources.SameScanTypeText;
          mDockedPageRecord[MEGlobalConstants.PAGEID_COLLECT].pageTip = Resources.CollectionSettingsText;
          mDockedPageRecord[MEGlobalConstants.PAGEID_CONFIGURE].pageTip = Resources.SpectConfigSettingsText;
          mDockedPageRecord[MEGlobalConstants.PAGEID_MICROSCOPE_CONFIGURE].pageTip = Resources.MicroscopeConfigureHeadingText;
          mDockedPageRecord[MEGlobalConstants.PAGEID_VISIBLE_IMAGE].pageTip = Resources.VisibleImageText;

          logger.Trace("SubPagesHandling.SubPagesHandling(): Successful Common Startup");
      }

      // Designed to allow adding and removing pages when microscope not on
      public void AddPageToGlobalList(int pageId, IMakePageSummary setupDataPage, IUpdateSummaryPageHtml updateSummaryPageHtml, IMethodEditorPresenterBase methodEditorPresenterBase)
      {
         // Overwrites any earlier registration for the ID; the title, tip and parent set in the
         // constructor are left unchanged.
         mDockedPageRecord[pageId].setupDataPage = setupDataPage;
         mDockedPageRecord[pageId].updateSummaryPageHtml = updateSummaryPageHtml;
         mDockedPageRecord[pageId].methodEditorControl = methodEditorPresenterBase;
      }

      public bool PageExists(int pageId)
      {
          // Uses non-short-circuit & so all three checks run; the result is true only when all
          // three interfaces are set, so a partly registered page counts as absent.
          return (mDockedPageRecord[pageId].setupDataPage != null)
            & (mDockedPageRecord[pageId].updateSummaryPageHtml != null)
          & (mDockedPageRecord[pageId].methodEditorControl != null);
      }
      public void RemovePageFromGlobalList(int pageId)
      {
         // A page with only some interfaces set fails PageExists and is therefore left as it is.
         if (PageExists(pageId))
         {
            mDockedPageRecord[pageId].setupDataPage = null;
            mDockedPageRecord[pageId].updateSummaryPageHtml = null;
            mDockedPageRecord[pageId].methodEditorControl = null;
         }
      }
      public void SaveState()
      {
         // The summary is saved before the registry-backed store is flushed, so the flush includes
         // it.
         mSummary.Save();
         MEGlobalConstants._persistDataToRegistry.Flush();
      }
      /// <summary>
      /// Stays -1 until the first successful swap, which makes BrowserSelectMethod skip the summary
      /// reload until then.
      /// </summary>
      int mLastPageIdx = -1;

      void LoadSummary(int iPage)
      {
         // Pages registered without a summary-HTML target get no summary.
         if (mDockedPageRecord[iPage].updateSummaryPageHtml != null)
         {
            // Format template whose {0} becomes the link target; each page appends its own link
            // text and closing anchor.
            string sOtherHalfofSeeAlsoLink =
                    "<br/><b>" + Properties.Resources.SeeAlso + "</b>" +
                    "<br/> <a href=\"{0}\">"
                     ;

            string summaryText = TellAllChildPagesToContributeSummaryText(iPage);
            summaryText = mSummary.ExpandSummaryBodyText(summaryText);
            string footer = "";

            if (iPage == MEGlobalConstants.PAGEID_ROOT)
            {
               // Root and advanced pages cross-link: the root footer points at "xxxPage" plus the
               // advanced page ID, and the advanced footer points back at the root ID. Every other
               // page's footer is just CRLF.
               footer = string.Format(sOtherHalfofSeeAlsoLink + Resources.AdvSetSummaryPage + "</a>", "xxxPage" + MEGlobalConstants.PAGEID_ADV);
            }
            if (iPage == MEGlobalConstants.PAGEID_ADV)
            {
               footer = string.Format(sOtherHalfofSeeAlsoLink + Resources.MethodSetSummaryPage + "</a>", "xxxPage" + MEGlobalConstants.PAGEID_ROOT);
            }
            footer += MEGlobalConstants.CRLF;
            // The footer appears only if the expanded text contains the %footer% placeholder.
            summaryText = summaryText.Replace("%footer%", footer);

            mDockedPageRecord[iPage].updateSummaryPageHtml.UpdateSummaryText(summaryText);
         }
      }


      public void SwapInSetupPage(TreeNode aNode)
      {
         // Convert.ToInt32 turns a null Tag into 0 and throws on non-numeric text.
         int iPage = Convert.ToInt32(aNode.Tag);
         this.SwapInSetupPage(iPage);
      }
      public void SwapInSetupPage(int iPage)
      {
         // The current page is undocked before the new ID is checked, so an unregistered ID leaves
         // the panel without a docked page while mCurrentDockedPage still refers to the old one.
         if (mCurrentDockedPage != null)
         {
            mCurrentDockedPage.UnDock();
         }
         if (mDockedPageRecord[iPage].methodEditorControl != null)
         {
            mLastPageIdx = iPage;
            // The summary is rebuilt before docking, so the page shows current text when it
            // appears.
            LoadSummary(iPage);
            mCurrentDockedPage = mDockedPageRecord[iPage].methodEditorControl;
            mDockedPageRecord[iPage].methodEditorControl.Dock(mDockOnThisPanel);
            mTopTipLabel.Text = mDockedPageRecord[iPage].pageTip;
            mPageHeaderText.Text = mDockedPageRecord[iPage].title;
         }
      }

      /// <summary>
      /// Remembered only so that RefreshAll can replay the last selection.
      /// </summary>
      string mSelectedCLM;

      public void BrowserSelectMethod(string selectedFile)
      {
         mSelectedCLM = selectedFile;
         if (mLastPageIdx >= 0)
         {
            LoadSummary(mLastPageIdx);
         }
      }



      /// <summary>
      /// Concatenates the summaries of direct children only, in page ID order. For example, the
      /// advanced page gets COLLECT, SCANTYPE and CONFIGURE but no grandchildren, and a page with
      /// no children yields "".
      /// </summary>
      public string TellAllChildPagesToContributeSummaryText(int pageID)
      {
         string summary = "";
         for (int iPage = 0; iPage < MEGlobalConstants.PAGEID_MAX; iPage++)
         {
            if (mDockedPageRecord[iPage].parentPageID == pageID)
            {
               if (mDockedPageRecord[iPage].setupDataPage != null)
               {
                  summary += mDockedPageRecord[iPage].setupDataPage.GeneratePageSummary();
               }
            }
         }
         return summary;
      }

      public void FormsLeave()
      {

         // The loop variable is a copy of each record, which is enough here because only methods
         // on the referenced presenter are called.
         foreach (var page in mDockedPageRecord)
         {
            if (page.methodEditorControl != null)
            {
               page.methodEditorControl.FormLeave();
            }
         }
      }
      public void RefreshAll()
      {
         // The mediator stays disabled while every presenter refreshes and is re-enabled after the
         // current page is docked again.
         PresenterMediator.enabled = false;

         foreach (var page in mDockedPageRecord)
         {
            if (page.methodEditorControl != null)
            {
               page.methodEditorControl.Refresh();
               // Rebuilds the summary of mLastPageIdx, not of this page, and repeats this once for
               // each registered page.
               BrowserSelectMethod(mSelectedCLM); // refreshes the Summary
            }
         }
         if (mCurrentDockedPage != null)
         {
            // Re-docks the current page so that it shows on the panel after the refresh.
            mCurrentDockedPage.Dock(mDockOnThisPanel);
         }
         PresenterMediator.enabled = true;
      }
      public void Close()
      {
         // Closes each registered presenter without clearing its record, so PageExists still
         // reports the page afterwards.
         foreach (var page in mDockedPageRecord)
         {
            if (page.methodEditorControl != null)
            {
               page.methodEditorControl.Close();
            }
         }
      }
   }
}
