/*
 * Method editor window contract: close, minimise and restore, page switching by number, page
 * title, save-menu state, method list refresh and write-only background enable.
 */
namespace Peltetec.FTIR.MethodEditorInterfaces
{
    public interface IMethodEditorForm
    {
        void Close();
        bool SaveMenuEnabled { get; set; }
        void Minimise();
        void UndoMinimise();
        void ChangeSelectedPage(int num);
        string PageTitle { get; set; }
        void RefreshMethodList();
        bool BackGroundEnabled { set; }
    }
}
