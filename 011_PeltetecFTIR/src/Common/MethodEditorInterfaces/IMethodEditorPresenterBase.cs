/*
 * Contract for a method editor presenter that docks into and undocks from a Windows Forms Panel
 * and exposes a help id.
 */
using System.Windows.Forms;

namespace Peltetec.FTIR.Common.MethodEditorInterfaces
{
    public interface IMethodEditorPresenterBase
    {
        uint HelpId { get; }

        void Dock(Panel dockPanel);

        void FormLeave();

        void Refresh();

        void UnDock();
        
        void Close();

    }
}
