/*
 * Base user control for method editor sub-pages. Docking and undocking go to a shared presenter
 * base; leaving, closing and the help id do nothing unless a subclass overrides them.
 */
using System.Windows.Forms;
using Peltetec.FTIR.Common.MethodEditorInterfaces;

namespace Peltetec.FTIR.FTIRPresentation
{
    public class UnConvertedUserControl : UserControl, IMethodEditorPresenterBase
    {
        private readonly MethodEditorPresenterBase mPresenterBase;

        public UnConvertedUserControl()
        {
            // The as-cast gives null unless the concrete subclass also implements
            // IMethodSubPageView.
            mPresenterBase = new MethodEditorPresenterBase(this as IMethodSubPageView);
        }

        public virtual void Dock(Panel dockPanel)
        {
            mPresenterBase.Dock(dockPanel);
        }

        public virtual void FormLeave()
        {
            //intentionally blank
        }

        public virtual void UnDock()
        {
            mPresenterBase.UnDock();
        }

        /// <summary>
        /// Zero by default; a subclass overrides it to give its own help topic.
        /// </summary>
        public virtual uint HelpId
        {
            get { return 0; }
        }

        public virtual void Close()
        {
            //intentionally blank
        }
    }
}
