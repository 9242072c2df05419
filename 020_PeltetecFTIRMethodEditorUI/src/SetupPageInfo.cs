/*
 * Shows a method summary as HTML in an embedded web browser inside a WinForms user control. On
 * Load the browser is passed to the shared presenter's summary handler for setup, and
 * UpdateSummaryText later sends new HTML through the same handler. Both calls dereference the
 * static presenter, so it must be set before the control loads.
 */
namespace Peltetec.FTIR.MethodEditorUI
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Peltetec.FTIR.Common;
    using Peltetec.FTIR.Common.MethodEditorInterfaces;
    using Peltetec.FTIR.FTIRPresentation;
    
    /// <summary>   Setup page info. </summary>
    public class SetupPageInfo :
        Peltetec.FTIR.FTIRPresentation.UnConvertedUserControl,
        IUpdateSummaryPageHtml,
        Peltetec.FTIR.FTIRPresentation.IMethodSubPageView
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser webBrowser1;

        #region IMethodSubPageView Members

        /// <summary>
        /// Explicit interface member that forwards to the control's own Parent, so setting it
        /// through the view interface re-parents this control.
        /// </summary>
        Control IMethodSubPageView.Parent
        {
            get { return Parent; }
            set { Parent = value; }
        }
        #endregion

        /// <summary>   Default constructor. </summary>
        public SetupPageInfo()
        {
            InitializeComponent();
        }

        private void SetupPageInfoLoad(object sender, EventArgs e)
        {
            // Done on Load rather than in the constructor, after InitializeComponent has created
            // the browser and added it to Controls.
            MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary.InitSummaryWebBrowser(webBrowser1);
        }

        #region IUpdateSummaryPageHtml Members
        /// <summary>   Updates the summary text. </summary>
        /// <param name="htmlCode"> The HTML code. </param>
        public void UpdateSummaryText(string htmlCode)
        {
            MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary.SetBrowser1Text(webBrowser1, htmlCode);
        }
        #endregion
        
        /// <summary>   Clean up any resources being used. </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupPageInfo));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
			// 
			// webBrowser1
			// 
            this.webBrowser1.AllowWebBrowserDrop = false;
			resources.ApplyResources(this.webBrowser1, "webBrowser1");
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.WebBrowserShortcutsEnabled = false;
			// 
			// SetupPageInfo
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.webBrowser1);
			this.Name = "SetupPageInfo";
			this.Load += new System.EventHandler(this.SetupPageInfoLoad);
			this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Subclasses change only HelpId, giving basic and advanced views distinct help topics.
    /// </summary>
    public class SetupPageBasicSummary : SetupPageInfo
    {
        public override uint HelpId
        {
            get { return Peltetec.FTIR.TalkToResPro.FTIRConsts.HelpId.BasicSummaryPage; }
        } 
    }

    public class SetupPageAdvancedSummary : SetupPageInfo
    {
        public override uint HelpId
        {
            get { return Peltetec.FTIR.TalkToResPro.FTIRConsts.HelpId.AdvancedSummaryPage; }
        } 
    }
}
