/*
 * Registry of docked method-editor setup pages keyed by integer id, each registered with summary
 * and presenter collaborators. Pages are swapped in by tree node or index, and child pages
 * contribute summary text per page id.
 */
using Peltetec.FTIR.Common.MethodEditorInterfaces;
using System.Windows.Forms;

namespace Peltetec.FTIR.FTIRPresentation
{
    public interface ISubPagesHandling
    {
        int Count { get; }
        SubPagesHandling.DockedPageRecord this[int iPage] { get; }
        /// <summary>
        /// Takes four collaborators per page id; PageExists lets a caller check an id before adding
        /// or removing it.
        /// </summary>
        void AddPageToGlobalList(int pageId, IMakePageSummary setupDataPage, IUpdateSummaryPageHtml updateSummaryPageHtml, IMethodEditorPresenterBase methodEditorPresenterBase);
        bool PageExists(int pageId);
        void RemovePageFromGlobalList(int pageId);
        void SaveState();
        void FormsLeave();
        void SwapInSetupPage(TreeNode aNode);
        void SwapInSetupPage(int iPage);
        void BrowserSelectMethod(string selectedFile);
        void RefreshAll();
        string TellAllChildPagesToContributeSummaryText(int pageID);
        SummaryText Summary { get; }
        IMethodEditorPresenterBase CurrentDockedPage { get; }
        void Close();
    }
}
