/*
 * A tree of method folders and files backed by a MethodBrowserPresenter, which is created on Load
 * and does the file work. The control passes selection, renaming, refresh, open-folder and
 * focus-loss events on to it. It swaps open and closed folder icons on top-level nodes and mirrors
 * expand state into each folder's tag. Before every selection change it asks whether to discard
 * unsaved work, using a dialog the user can silence.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Peltetec.FTIR.MethodBrowser;
using Peltetec.FTIR.Common.CommonLib;

namespace Peltetec.FTIR.MethodBrowserControl
{
    public partial class MethodBrowser_UserControl : UserControl
    {
        /// <summary>
        /// Cleared while the discard dialog is open, so a selection event raised during it does not
        /// prompt again.
        /// </summary>
        bool showWarningMessage = true;

        public MethodBrowser_UserControl()
        {
            InitializeComponent();
        }

        #region Declaration

        /// <summary>
        /// Null until the Load event runs; the handlers below assume it exists.
        /// </summary>
        private MethodBrowserPresenter _browserPRESENTERCode;
        public MethodBrowserPresenter BrowserPRESENTERCode
        {
            get { return _browserPRESENTERCode; }
        }

        /// <summary>
        /// The third argument is the file path the presenter derives from the selected node.
        /// </summary>
        public delegate void afterSelectDelegate(object sender, TreeViewEventArgs e, string selectedMethod);
        [Description("Exposes the TreeView AfterSelect event")]
        public event afterSelectDelegate TreeView_AfterSelect;

        #endregion

        #region Event

        private void MethodBrowser_UserControl_Load(object sender, EventArgs e)
        {
            _browserPRESENTERCode = new MethodBrowserPresenter(browserTV);
        }

        private void browserTV_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.TreeView_AfterSelect != null)
            {
                string selectedMethod = BrowserPRESENTERCode.FilePathFromFileNode(e.Node);
                // Nodes with no file path, for which the presenter returns "", raise no event.
                if (selectedMethod != "")
                    this.TreeView_AfterSelect(sender, e, selectedMethod);
            }
        }

        private void browserTV_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Only top-level folder nodes change icon. SelectedImageIndex is set to match so a
            // selected node keeps the same icon.
            if (e.Node.Level == 0)
            {
                e.Node.ImageIndex = MethodBrowserPresenter.tvIcon_Folder;
                e.Node.SelectedImageIndex = e.Node.ImageIndex;
            }
        }

        private void browserTV_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                e.Node.ImageIndex = MethodBrowserPresenter.tvIcon_FolderO;
                e.Node.SelectedImageIndex = e.Node.ImageIndex;
            }
        }

        private void browserTV_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Only top-level nodes that the presenter reports as normal folders can be renamed;
            // every other edit is cancelled.
            e.CancelEdit = !(e.Node.Level == 0 && 
                            _browserPRESENTERCode.IsFolderType_Normal(e.Node));
        }

        private void tvMnuOpenFolder_Click(object sender, EventArgs e)
        {
            // Climbs to the level-0 ancestor, so a file node opens its containing folder.
            TreeNode selectedTN = Peltetec.FTIR.Common.CommonLib.Toolbox.TreeView_GetNodeAtLevel(browserTV.SelectedNode, 0);
            _browserPRESENTERCode.ShellOpenFolder(selectedTN);
        }

        public void tvMnuRefresh_Click(object sender, EventArgs e)
        {
            _browserPRESENTERCode.BuildTreeView();
        }

        private void browserTV_Leave(object sender, EventArgs e)
        {
            _browserPRESENTERCode.SaveExpandedState();
        }

        /// <summary>
        /// Wired to both BeforeExpand and BeforeCollapse, so it stores the state the node is about
        /// to enter. For example, a collapsed node gets IsExpanded = true.
        /// </summary>
        private void browserTV_BeforeChange(object sender, TreeViewCancelEventArgs e)
        {
            MethodBrowser_Folders folder = e.Node.Tag as MethodBrowser_Folders;
            if (folder != null)
            {
                folder.IsExpanded = !e.Node.IsExpanded;
            }
        }

        private void browserTV_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (showWarningMessage)
            {
                showWarningMessage = false;
                // Cancel keeps the current selection. Once the user ticks the box and presses OK,
                // the dialog returns OK without showing.
                if (System.Windows.Forms.DialogResult.Cancel == MessageBoxWithCheckBox.ShowCheckBoxDialog(Peltetec.FTIR.MethodBrowser.Properties.Resources.DiscardWithoutSaving, Peltetec.FTIR.MethodBrowser.Properties.Resources.DisgardWithoutSavingText))
                    e.Cancel = true;
                showWarningMessage = true;
            }
        }
        #endregion
    }


}
