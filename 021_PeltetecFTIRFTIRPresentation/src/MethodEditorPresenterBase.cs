/*
 * Base presenter for method editor sub pages: it docks its page view into a panel and declares the
 * members each page overrides. HelpId, FormLeave and Refresh throw NotImplementedException unless
 * a subclass overrides them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using VerifyUserWrapper;
using Peltetec.FTIR.Common.MethodEditorInterfaces;

namespace Peltetec.FTIR.FTIRPresentation
{
    public class MethodEditorPresenterBase : IMethodEditorPresenterBase
    {
        private readonly IMethodSubPageView mControl;
        public readonly VerifyUser verifyUser = new VerifyUser();
        public MethodEditorPresenterBase(IMethodSubPageView form)
        {
            mControl = form;
        }
        public virtual void Dock(Panel dockPanel)
        {
            // The view fills the panel, scrolls its own content and lets the panel background show
            // through.
            mControl.AutoScroll = true;
            mControl.BackColor = Color.Transparent;
            mControl.Parent = dockPanel;
            mControl.Dock = DockStyle.Fill;
        }
        public virtual void UnDock()
        {
            // Only detaches the view; the scroll, colour and dock settings stay for the next Dock
            // call.
            mControl.Parent = null;
        }
        public virtual uint HelpId { get { throw new NotImplementedException(); } }
        public virtual void Close() { }
        public virtual void FormLeave() { throw new NotImplementedException("This needs to be implemented in child classes so pages save properly"); }
        public virtual void Refresh() { throw new NotImplementedException("This needs to be implemented in child classes so pages load properly"); }
    }
}
