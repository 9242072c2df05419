/*
 * Contract for an object that holds a WinForms TreeView, fills its nodes from Measurements and
 * mode flags, and refreshes selections.
 */
using System.Windows.Forms;

using SharedValidationTests = Peltetec.FTIR.PerformanceValidationTest;

namespace Peltetec.FTIR.PerformanceValidation.UI.Controls
{
    public interface ITreeViewPresenter
    {
        TreeView MyTreeView { get; set; }
        void UpdateUISelections();
        void SetupNodes(SharedValidationTests.Measurements measurements, bool bFactoryMode, bool bServiceMode);
    }
}
