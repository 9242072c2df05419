using System.Windows.Forms;

using Peltetec.FTIR.FTIRPresentation;

namespace Peltetec.FTIR.MethodEditorUI
{
    /// <summary>
    /// This class is used to instantiate a global help Provider for the application.  This
    /// is part of our provision for help for keyboard help using F1.  
    /// </summary>
    public class ResProHelpProvider : System.Windows.Forms.HelpProvider
    {
        private MethodEditorPresenter mMethodEditorPresenter;
        
        // override of the HelpProvider GetShowHelp method - this method is called
        // when a control has the focus and F1 is presses.  The help string mapped
        // to the control is returned and used to determine what help should be
        // displayed
        public override bool GetShowHelp(Control ctl)
        {
            // Returning false stops the base provider from showing its own help for this control,
            // so the presenter is the only place help appears while one is set.
            if (mMethodEditorPresenter != null)
            {
                // call the ShowHelp method of the presenter with the help string
                mMethodEditorPresenter.ShowHelp(GetHelpString(ctl));
                // indicate the action has been handled - show no message box         
                return false;
            }
            else  // this would be a very unusual circumstance
            {
                // With no presenter, the standard HelpProvider behaviour decides whether help is
                // shown.
                bool result = base.GetShowHelp(ctl);
                return result;
            }
        }

        /// <summary>
        /// We need to update the help provider when the instance of our FTIR presenter changes
        /// </summary>
        public MethodEditorPresenter methodEditorPresenter
        {
            // Write-only, so the provider always follows the latest presenter it was given;
            // setting null returns F1 to the standard behaviour.
            set
            {
                mMethodEditorPresenter = value;
            }
        }
    }
}
