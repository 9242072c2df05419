/*
 * Shows a window for creating and editing a CLM method: a contents tree of setup pages, a
 * method-file browser, and a docking area where the selected page appears. The constructor builds
 * the designer layout and then prunes or extends the contents tree for access rights and imaging
 * mode. Load then creates the registry store, the SubPagesHandling object, the setup pages for the
 * current mode and the MethodEditorPresenter, in that order. Nearly every menu, button and tree
 * event is forwarded to that presenter. Static fields keep some pages reachable for the Scan,
 * Restore Default and Load handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Peltetec.FTIR.Common.CommonLib;
using Peltetec.FTIR.Common.MethodEditorInterfaces;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.MethodBrowserControl;
using Peltetec.FTIR.MethodEditorUI.MethodEditorPages;
using Peltetec.FTIR.ResproInterfaces;
using Peltetec.FTIR.TalkToResPro;
using Peltetec.FTIRPresentation.CommonLib;
using Peltetec.FTIR.MethodEditorInterfaces;

namespace Peltetec.FTIR.MethodEditorUI {
  #region class MethodEditorForm
  /// <summary>
  /// Form that is shown to create or edit a CLM.
  /// </summary>
  public class MethodEditorForm : Form, IMethodEditorForm {
    #region variable
    // presenter
    MethodEditorPresenter _methodEditorPresenter;
    private IContainer components;
    private ImageList imageList_Misc;
    private Button buttonCancel;
    private Button buttonOK;
    private SplitContainer splitContainerVertical;
    private Panel Panel_EditBase;
    private Panel Panel_Edit;
    private Panel dockPanel;
    private PictureBox pictureBox1;
    private Label topTipLabel;
    /// <summary>
    /// Created in Load around dockPanel and the two header labels, filled by CreateSubForms, then
    /// handed to the presenter, which swaps pages in through it.
    /// </summary>
    private SubPagesHandling _subPageHandling;
    private Panel backPanel;
    private Panel panel_Right;
    
    // all the subpages
    // holders for received scans
    private FindCenterburstView _findCenterburstView;
    /// <summary>
    /// Assigned only by CreateImagingSubforms. Because it is static it is shared by all instances
    /// of the form and keeps its value after the form closes, so Load tests it for null rather than
    /// testing the mode.
    /// </summary>
    private static SetupPage_VisibleImage _visibleImage;
    /// <summary>
    /// Set in both page-creation paths; Restore Default calls it to reset the background file.
    /// </summary>
    private static SetupPageBg _backgroundForm;
    /// <summary>
    /// Set in both page-creation paths; the imaging Scan handler reads its MosaicMode.
    /// </summary>
    private static MethodEditorPages.SetupPageCollect _collect = null;
    private static Uma600Control _garreno = null;
    #endregion
    /// <summary>
    /// Passed to every setup page, the page handler and the presenter.
    /// </summary>
    private readonly IScanResproService _iScanService;
    private ToolStripButton tbButton_FileNew;
    private ToolStripButton tbButton_FileOpen;
    private ToolStripButton tbButton_FileSave;
    private ToolStrip toolStrip_Right;
    private ToolStripButton tbButton_FileSaveAs;
    private ContextMenuStrip contextMenuStrip_Browser;
    private ToolStripMenuItem tvMnuRefresh;
    private ToolStripMenuItem tvMnuOpenFolder;
    private ImageList imageList_24x;
    private Button ButtonHelp;
    private Label pageHeaderText;
    private TreeView contentsTreeView;
    private SplitContainer splitContainerHorizontal;
    private Panel panel1;
    private Panel panel2;
    private ContextMenuStrip contextMenuStrip_Index;
    private ToolStripMenuItem tvMnuShowFolders2;
    private Panel panel3;
    private Label contentsLabel;
    private Panel panel4;
    private Label label1;
    private ToolStripMenuItem fileToolStripMenuItem;
    private ToolStripMenuItem newToolStripMenuItem;
    private ToolStripMenuItem openToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem saveToolStripMenuItem;
    private ToolStripMenuItem saveAsToolStripMenuItem;
    private ToolStripMenuItem viewToolStripMenuItem;
    private ToolStripMenuItem showFileBrowserToolStripMenuItem;
    private ToolStripMenuItem helpToolStripMenuItem;
    private ToolStripMenuItem onlineHelpToolStripMenuItem;
    private Panel panel6;
    private Panel panelButtons;
    private Button buttonMScope;
    private Button buttonSigMon;
    private Button buttonBGScan;
    private Button buttonScan;
    private ToolStripMenuItem showScanButtonsToolStripMenuItem;
    private ToolStripMenuItem showPageInfoPaneToolStripMenuItem;
    private Panel panelPageInfo;
    public MethodBrowser_UserControl methodBrowser1;
    private ImageList imageList_tv;
    public MenuStrip menuStrip1;
    private ResProHelpProvider TheHelpProvider;
    private Button buttonRestoreDefault;
    private Panel panel_buttons;
    private Button FindCenterburstButton;
    private Panel PageSpecificPanel;

    #region Construction/Initialization/Destruction

    /// <summary>
    /// Registers one of two page sets, chosen by CmdLineParser.ImagingMode; the choice must agree
    /// with the contents tree nodes kept by ManageControlStatesForImagingMethodEditor.
    /// </summary>
    private static void CreateSubForms(ISubPagesHandling subPageHandling, IScanResproService service) {
      if (CmdLineParser.ImagingMode) {
        CreateImagingSubforms(subPageHandling, service);
      } else {
        CreateOriginalSubforms(subPageHandling, service);
      }
    }

    /// <summary>
    /// Each AddPageToGlobalList call gets a page id, the object that makes the page summary, the
    /// object that updates summary HTML and the page's presenter. Arguments cast with "as" become
    /// null when the object lacks that interface.
    /// </summary>
    private static void CreateImagingSubforms(ISubPagesHandling subPageHandling, IScanResproService service) {
      // One StingrayParameters instance is shared by the collect page and the visible-image page,
      // and one LancerFpaConfig by the collect page and the microscope configuration page, so
      // these pages work on the same objects.
      var stingrayParameters = new StingrayParameters(service);
      var lancerFpaConfig = new LancerFpaConfig();
      
      SetupPageInfo setupPageRoot = new SetupPageBasicSummary();
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_ROOT,
                                            setupPageRoot as  IMakePageSummary, setupPageRoot, setupPageRoot);
      
      var basicPage = new SetupPageBasic(service);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_BASIC,
                                              basicPage.CommonSettingsPresenter as IMakePageSummary, basicPage as IUpdateSummaryPageHtml,
                                              basicPage.CommonSettingsPresenter);

      _backgroundForm = new SetupPageBg(service);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_BG,
                                              _backgroundForm.Presenter as IMakePageSummary, _backgroundForm.Presenter as IUpdateSummaryPageHtml,
                                              _backgroundForm.Presenter);


      _collect = new SetupPageCollect(service, stingrayParameters, lancerFpaConfig);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_COLLECT,
                                              _collect.Presenter as IMakePageSummary, _collect.Presenter as IUpdateSummaryPageHtml,
                                              _collect.Presenter);


      var scanType = new SetupPageScanType(service);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_SCANTYPE,
                                              scanType as IMakePageSummary, scanType as IUpdateSummaryPageHtml,
                                              scanType);

      SetupPageInfo advancedPage = new SetupPageAdvancedSummary();
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_ADV,
                                              advancedPage as IMakePageSummary, advancedPage, advancedPage);

      // The true argument selects the imaging variant; CreateOriginalSubforms passes false.
      var setupPageConfigureImaging = new SetupPageConfigure(service, true);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_CONFIGURE,
                                              setupPageConfigureImaging.ConfigurePresenter as IMakePageSummary, setupPageConfigureImaging,
                                              setupPageConfigureImaging.ConfigurePresenter);
      
      // The microscope configuration page is registered only outside debug mode.
      if (!CmdLineParser.DebugMode) {
        var setupMicroConfigPage = new SetupPage_MicroConfig(service, lancerFpaConfig);
        subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_MICROSCOPE_CONFIGURE,
                                                setupMicroConfigPage.microScopeConfigPresenter as IMakePageSummary,
                                                setupMicroConfigPage, setupMicroConfigPage.microScopeConfigPresenter);
      }

      _visibleImage = new SetupPage_VisibleImage(service, stingrayParameters);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_VISIBLE_IMAGE,
                                          _visibleImage.VisibleImagePresenter as IMakePageSummary, _visibleImage,
                                          _visibleImage.VisibleImagePresenter);
    }

    /// <summary>
    /// Unlike the imaging set, this set registers the notes page (PAGEID_METHOD) and the multiscan
    /// page, and no microscope or visible-image page.
    /// </summary>
    private static void CreateOriginalSubforms(ISubPagesHandling subPageHandling, IScanResproService service) {
      SetupPageInfo setupPageRoot = new SetupPageBasicSummary();
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_ROOT,
                                            setupPageRoot as IMakePageSummary, setupPageRoot, setupPageRoot);

      var notesPage = new SetupPage_Notes(service);                                        
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_METHOD,
                                              notesPage as IMakePageSummary, notesPage as IUpdateSummaryPageHtml,
                                              notesPage.NotesPresenter );

      var basicPage = new SetupPageBasic(service);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_BASIC,
                                              basicPage.CommonSettingsPresenter as IMakePageSummary, basicPage as IUpdateSummaryPageHtml,
                                              basicPage.CommonSettingsPresenter);

      _backgroundForm = new SetupPageBg(service);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_BG,
                                              _backgroundForm.Presenter as IMakePageSummary, _backgroundForm.Presenter as IUpdateSummaryPageHtml,
                                              _backgroundForm.Presenter);

      SetupPageInfo advancedPage = new SetupPageAdvancedSummary();
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_ADV,
                                              advancedPage as IMakePageSummary, advancedPage, advancedPage);

      var multiscan = new SetupPage_MultiScan(service);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_MULTISCAN,
                                              multiscan.MultiScanPresenter as IMakePageSummary,
                                              multiscan.MultiScanPresenter as IUpdateSummaryPageHtml,
                                              multiscan.MultiScanPresenter);

      // The two imaging-only parameters are null here.
      _collect = new SetupPageCollect(service, null, null);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_COLLECT,
                                              _collect.Presenter as IMakePageSummary, _collect.Presenter as IUpdateSummaryPageHtml,
                                              _collect.Presenter);

      var scanType = new SetupPageScanType(service);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_SCANTYPE,
                                              scanType as IMakePageSummary, scanType as IUpdateSummaryPageHtml,
                                              scanType);

      var setupPageConfigure = new SetupPageConfigure(service, false);
      subPageHandling.AddPageToGlobalList(MEGlobalConstants.PAGEID_CONFIGURE,
                                              setupPageConfigure.ConfigurePresenter as IMakePageSummary, setupPageConfigure,
                                              setupPageConfigure.ConfigurePresenter);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public MethodEditorForm(IScanResproService scanService) {
      // Must run first, because the contents tree nodes edited below come from the form resources
      // loaded here.
      InitializeComponent();
      _iScanService = scanService;
      
      // Resources supply two top-level nodes, and this removes the second. The insert at index 1
      // in the next call happens afterwards. In imaging mode without advanced access the roots
      // become [root, visible image]; with access they are [root, visible image, second node].
      if (!FTIRUserAccessControl.CanUseAdvancedMethodEditor()) {        
        contentsTreeView.Nodes.RemoveAt(1);       
      }

      // Only adjusts the tree nodes. The pages those nodes refer to are registered later, in Load.
      ManageControlStatesForImagingMethodEditor();
    }

    /// <summary>
    /// Keeps the contents tree in step with the page set that CreateSubForms registers for the same
    /// mode.
    /// </summary>
    private void ManageControlStatesForImagingMethodEditor() {
      if (CmdLineParser.ImagingMode) {
        // The constructor string becomes Text, which the initializer immediately replaces; Name is
        // not set, and the page is identified by Tag.
        contentsTreeView.Nodes.Insert(1, new TreeNode("NodeVisibleImage  ") {
                                                                                Tag = MEGlobalConstants.PAGEID_VISIBLE_IMAGE,
                                                                                Text = Properties.Resources.VisibleImage
                                                                            });
        contentsTreeView.Nodes[0].Nodes.Insert(0, new TreeNode("NodeMicroscopeConfig") {
                                                                               Tag = MEGlobalConstants.PAGEID_MICROSCOPE_CONFIGURE,
                                                                               Text = Properties.Resources.MicroscopeConfiguration
                                                                           });
        // These pages are not registered by CreateImagingSubforms, so their nodes are removed.
        // RemoveByKey matches the node Name and does nothing when no node has that name.
        contentsTreeView.Nodes[0].Nodes.RemoveByKey("NodeMethod");
        contentsTreeView.Nodes[0].Nodes.RemoveByKey("NodeMulti");

      } else {
        // Drops the imaging-only nodes from the resource tree when the imaging pages are not
        // created.
        contentsTreeView.Nodes.RemoveByKey("NodeVisibleImage");
        contentsTreeView.Nodes[0].Nodes.RemoveByKey("NodeMicroscopeConfig");
      }
    } 

    #endregion

    /// <summary>
    /// Initialize this form
    /// </summary>
    private void MethodEditorFormLoad(object sender, EventArgs e) {
      // Stored in a static global before any page is created, under the UI registry key plus
      // "\SetupDialog", so pages built next can reach it.
      MEGlobalConstants._persistDataToRegistry = new PersistDataToRegistry(MEGlobalConstants._UIDataRegKey + "\\" + "SetupDialog");

      // create the presenters
      _subPageHandling = new SubPagesHandling(dockPanel, pageHeaderText, topTipLabel);

      // Pages must be registered before the presenter is constructed from the same handler.
      CreateSubForms(_subPageHandling, _iScanService);

      // From here on the tree and button handlers can run; IndexTvAfterSelect1 dereferences this
      // field.
      _methodEditorPresenter = new MethodEditorPresenter(this, _iScanService, _subPageHandling);
      methodBrowser1.BrowserPRESENTERCode.BuildTreeView();

      // create context-sensitive help system for this form
      TheHelpProvider.methodEditorPresenter = _methodEditorPresenter;
      // The help file path is resolved relative to the application startup folder.
      TheHelpProvider.HelpNamespace = Application.StartupPath + @"\..\Resolutions\bin\ResPro.chm" ;

      // Built once per Load and reused by every Find Centerburst click.
      _findCenterburstView = new FindCenterburstView(_methodEditorPresenter);

      // select a method in the treeview if one isn't selected
      if (methodBrowser1.browserTV.SelectedNode == null && methodBrowser1.browserTV.Nodes.Count > 0) {
        // Picks the first child of the first browser root. The form's own AfterSelect subscription
        // comes after this, so this initial selection is not routed through
        // MethodBrowser1TreeViewAfterSelect.
        if (methodBrowser1.browserTV.Nodes[0].FirstNode != null) {
          methodBrowser1.browserTV.SelectedNode = methodBrowser1.browserTV.Nodes[0].FirstNode;
        }
      }

      //
      // get notication when a new method was selected in the method-browser-tree-view
      // so that it can be loaded by presenter
      //
      methodBrowser1.TreeView_AfterSelect += MethodBrowser1TreeViewAfterSelect;
      //
      // Choose Properties as the first page.
      //
      contentsTreeView.SelectedNode = contentsTreeView.Nodes[0].Nodes[0];

      // Runs after the pages exist; it only sets the visibility and labels of the main buttons.
      ConfigureMainButtons();
      // Non-null only if imaging pages have been created at some point; it then gets the form's
      // page-specific panel as the parent for its control panel.
      if (_visibleImage!=null) {
        _visibleImage.VisImageControlPanelParent = PageSpecificPanel;
      }
    }

    /// <summary>
    /// FindCenterburstButton is visible only in imaging mode, and the signal-monitor button takes
    /// the label for the current mode.
    /// </summary>
    private void ConfigureMainButtons() {
      if (CmdLineParser.ImagingMode) {
        FindCenterburstButton.Visible = true;
        buttonSigMon.Text = Properties.Resources.MethodEditorForm_ImagingSignalMonitorButtonLabel;
      } else {
        FindCenterburstButton.Visible = false;
        buttonSigMon.Text = Properties.Resources.MethodEditorForm_SignalMonitorButtonLabel;
      }
    }

    #region treeview events

    /// <summary>
    /// Also fires for programmatic selection, as in Load and ChangeSelectedPage. Folder nodes have
    /// a null Tag and leave the current page in place.
    /// </summary>
    private void IndexTvAfterSelect1(object sender, TreeViewEventArgs e) {
      if (e.Node.Tag != null) {
        // swap page only if it is a setup page and not a folder
        _methodEditorPresenter.SubPagesHandling.SwapInSetupPage(e.Node);
      }
    }

    /// <summary>
    /// Both context menus subscribe to this handler, but it only updates the contents-tree menu
    /// item.
    /// </summary>
    private void ContextMenuStripTvOpening(object sender, CancelEventArgs e) {
      // set check state
      tvMnuShowFolders2.Checked = BrowserOn;
    }
    #endregion

    /// <summary>
    /// Check marks are refreshed each time the menu opens, because the same states can also be
    /// changed from the context menu.
    /// </summary>
    private void ViewToolStripMenuItemDropDownOpening(object sender, EventArgs e) {
      showFileBrowserToolStripMenuItem.Checked = BrowserOn;
      showScanButtonsToolStripMenuItem.Checked = ExtraButtonsOn;
      showPageInfoPaneToolStripMenuItem.Checked = PageInfoOn;
    }

    private void ShowPageInfoPaneToolStripMenuItemClick(object sender, EventArgs e) {
      PageInfoOn = !PageInfoOn;
    }

    private void ShowScanButtonsToolStripMenuItemClick(object sender, EventArgs e) {
      ExtraButtonsOn = !ExtraButtonsOn;
    }

    private void TvMnuShowFoldersClick(object sender, EventArgs e) {
      // toggle the state
      BrowserOn = !BrowserOn;
    }

    /// <summary>
    /// The method browser sits in Panel2 of the horizontal splitter, so hiding the browser
    /// collapses that panel.
    /// </summary>
    public bool BrowserOn {
      get { return splitContainerHorizontal.Panel2Collapsed == false; }
      //set it to show/hide
      set { splitContainerHorizontal.Panel2Collapsed = !value; }
    }

    public bool PageInfoOn {
      get { return panelPageInfo.Visible; }
      set { panelPageInfo.Visible = value; }
    }

    public bool ExtraButtonsOn {
      get { return panelButtons.Visible; }
      set { panelButtons.Visible = value; }
    }

    /// <summary>
    /// Lets the presenter enable or disable the Save menu item. The Save toolbar button and Ctrl+S
    /// are not covered by this property.
    /// </summary>
    public bool SaveMenuEnabled {
      get { return saveToolStripMenuItem.Enabled; }
      set { saveToolStripMenuItem.Enabled = value; }
    }

    /// <summary>
    /// Minimize the form.
    /// </summary>
    public void Minimise() {
      WindowState = FormWindowState.Minimized;
    }

    /// <summary>
    /// Revert to the minimized state.
    /// </summary>
    public void UndoMinimise() {
      WindowState = FormWindowState.Normal;
    }

    /// <summary>
    /// Tell the form to update the selected item.
    /// </summary>
    /// <param name="num">tag of menu item selected</param>
    public void ChangeSelectedPage(int num) {
      // iterate over the menu and select the item that was given
      SelectNodeForPage(contentsTreeView.Nodes, num);
    }

    /// <summary>
    /// Sets the form title to be the name of the wrapper.
    /// </summary>
    /// <value></value>
    public string PageTitle {
      set { Text = value; }
      get { return Text; }
    }

    /// <summary>
    /// May be called off the UI thread. In that case it queues itself on the browser's thread with
    /// BeginInvoke and returns without waiting, and the queued call runs the body.
    /// </summary>
    public void RefreshMethodList() {
      // Cross-thread 
      if (methodBrowser1.InvokeRequired) {
        methodBrowser1.BeginInvoke(new MethodInvoker(RefreshMethodList));
        return;
      }
      
      // The finally block restores the cursor even if the refresh throws.
      try {
        //show busy cursor
        Cursor = Cursors.WaitCursor;
        // Reuses the browser's own Refresh menu handler, which receives null sender and event
        // arguments.
        methodBrowser1.tvMnuRefresh_Click(null, null);
      } finally {
        //set back to default cursor
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// select the node that corresponds to the page number.
    /// </summary>
    /// <param name="parent">parent node collection to iterate thru</param>
    /// <param name="iPage">tag of node that was selected</param>
    private void SelectNodeForPage(TreeNodeCollection parent, int iPage) {
      // iterate over the menu and select the item that was given
      foreach (TreeNode t in parent) {
        // Convert.ToInt32 turns a null Tag into 0, so folder nodes compare as page 0. Returning
        // ends only this level; after a recursive call the caller's loop keeps checking later
        // siblings.
        if (Convert.ToInt32(t.Tag) == iPage) {
          contentsTreeView.SelectedNode = t;
          return;
        }

        // recurse thru sub-level nodes
        if (t.Nodes.Count > 0) {
          SelectNodeForPage(t.Nodes, iPage);
        }
      }
    }

    #region Brower and Open/Save handling code
    // browser event handling 
    private void TvMnuOpenFolderClick(object sender, EventArgs e) {
      // Asks Toolbox for the level-0 node of the current browser selection and has the browser
      // presenter open that node's folder in the shell.
      var selectedNode = methodBrowser1.browserTV.SelectedNode;

      TreeNode subRootNode = Toolbox.TreeView_GetNodeAtLevel(selectedNode, 0);

      methodBrowser1.BrowserPRESENTERCode.ShellOpenFolder(subRootNode);
    }
    #endregion


    #region Menu and Button event handling

    /// <summary>
    /// Open button cradle to open dialog which lets user select method file
    /// </summary>
    private void TbButtonFileOpenClick(object sender, EventArgs e) {
      _methodEditorPresenter.LoadMethod();
    }

    /// <summary>
    /// New button cradle, to create a new method
    /// </summary>
    private void TbButtonFileNewClick(object sender, EventArgs e) {
      // deselect any item in the browser tree
      // so that ES&H , as well as any other subscriber to the OnTreeView_AfterSelect event, gets the 
      // kick in the pants to make the change
      methodBrowser1.browserTV.SelectedNode = null;
      // Runs after the browser selection has been cleared, so subscribers to that selection change
      // have reacted first.
      _methodEditorPresenter.CreateNewMethod();
    }

    /// <summary>
    /// Save button cradle
    /// </summary>
    private void TbButtonFileSaveClick(object sender, EventArgs e) {
      // The toolbar button, the File menu item and Ctrl+S all go through DoSave.
      DoSave();
    }

    private void TbButtonFileSaveAsClick(object sender, EventArgs e) {
      DoSaveAs();
    }

    private void DoSave() {
      _methodEditorPresenter.DoSave();
    }

    private void DoSaveAs() {
      // The tree is rebuilt even if the Save As is cancelled, because the outcome of DoSaveAs is
      // not checked.
      _methodEditorPresenter.DoSaveAs();
      // update the browser to see the new file
      methodBrowser1.BrowserPRESENTERCode.BuildTreeView();
    }

    #endregion

    #region button event handlers

    /// <summary>
    /// Called when the OK button is clicked.  Act like the apply button was clicked and then
    /// close the form.
    /// </summary>
    private void ButtonOkClick(object sender, EventArgs e) {
      // buttonOK is also the AcceptButton and carries DialogResult.OK, so Enter triggers it, and a
      // modally shown form also ends once this handler returns.
      _methodEditorPresenter.OnOKPressed();
    }

    /// <summary>
    /// Called when the cancel button is pressed - cancel everything!
    /// </summary>
    private void ButtonCancelClick(object sender, EventArgs e) {
      // Closing raises FormClosing, which tells the presenter to close.
      Close();
    }

    private void SetupFrmKeyDown(object sender, KeyEventArgs e) {
      // KeyPreview is on, so the form sees Ctrl+S before the focused control does.
      if (e.Control && e.KeyCode == Keys.S) {
        DoSave();
      }
    }      

    /// <summary>
    /// A method has been selected in the method-browser tree view
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// <param name="selectedFile"></param>
    private void MethodBrowser1TreeViewAfterSelect(object sender, TreeViewEventArgs e, string selectedFile)   {
      // The handler has the browser's own signature, with the selected file path as an extra
      // argument. The finally block resets the wait cursor if loading throws.
      try {
        Cursor = Cursors.WaitCursor; //show busy cursor
        // if it is a node that has no name then this is not a setup page and hence ignore it
        if (e.Node.Tag != null) {
          // The page handler is told about the selection before the presenter loads that file.
          _methodEditorPresenter.SubPagesHandling.BrowserSelectMethod(selectedFile);

          _methodEditorPresenter.LoadCLMMethod(selectedFile);
        }
      }finally {
        Cursor = Cursors.Default; //set back to default cursor
      }
    }
 
    /// <summary>
    /// Called when the Scan button is pressed; start scanning with the supplied settings.
    /// </summary>
    private void ButtonScanClick(object sender, EventArgs e) {
      // buttonScan carries DialogResult.OK, like the other scan buttons, so on a modally shown
      // form the click also ends the dialog.
      if (CmdLineParser.ImagingMode) {
        // _collect is always set by CreateSubForms in Load, so it exists here in either mode.
        _methodEditorPresenter.OnImagingScanPressed(_collect.MosaicMode);
      } else {
        _methodEditorPresenter.OnScanPressed();
      }
    }

    /// <summary>
    /// Called when the BgScan button is pressed; start background scanning with the supplied settings.
    /// </summary>
    private void ButtonBgScanClick(object sender, EventArgs e) {
      _methodEditorPresenter.OnBackGroundPressed();
    }

    /// <summary>
    /// Called when Signal Monitor button is pressed;
    /// </summary>
    private void ButtonSigMonClick(object sender, EventArgs e) {
      _methodEditorPresenter.OnSignalMonitorOrLiveFpaPressed();
    }

    private void TvMnuRefreshClick(object sender, EventArgs e) {
      // create a new tree view object
      methodBrowser1.BrowserPRESENTERCode.BuildTreeView();
    }
    #endregion

    #region UMA event handlers

    /// <summary>
    /// Launch the Microscope dialgo
    /// </summary>
    private void ButtonMScopeClick(object sender, EventArgs e) {
      _methodEditorPresenter.OnMicrosopePressed();
    }

    #endregion

    /// <summary>
    /// Called when the Help button is clicked.  Display the help
    /// file for the current page.
    /// </summary>
    private void ButtonHelpClick(object sender, EventArgs e) {
      // An empty string is passed; the presenter chooses the help topic.
      _methodEditorPresenter.ShowHelp("");
    }

    /// <summary>
    /// Called when the form is being closed.  Close any open dialogs properly.
    /// </summary>
    private void MethodEditorFormFormClosing(object sender, FormClosingEventArgs e) {
      // Runs for every close path, including Cancel, the OK dialog result and
      // IMethodEditorForm.Close.
      _methodEditorPresenter.Close();
    }

    /// <summary>
    /// Loads the default CLM, resets the show-again setting of the checkbox message box, and resets
    /// the background page's file.
    /// </summary>
    private void ButtonRestoreDefaultClick(object sender, EventArgs e) {
      // remove registry setting
      _methodEditorPresenter.LoadDefaultCLM();

      // set the dont show
      MessageBoxWithCheckBox.WriteShowAgain();
      _backgroundForm.ResetBackGroundFile();
    }

    /// <summary>
    /// Write-only. It colours the third child of the first root node by position, so it depends on
    /// the order of that child list, which ManageControlStatesForImagingMethodEditor changes in
    /// imaging mode.
    /// </summary>
    public bool BackGroundEnabled {
      set {
        
        buttonBGScan.Enabled = value;
        // The colour follows the button's Enabled state, which was set on the line above.
        if (buttonBGScan.Enabled) contentsTreeView.Nodes[0].Nodes[2].ForeColor = Color.Black;
        else contentsTreeView.Nodes[0].Nodes[2].ForeColor = Color.Gray;
      }
    }

    private void FindCenterburstButtonClick(object sender, EventArgs e) {
      // Opens modally; the view was created in Load with the presenter.
      _findCenterburstView.ShowDialog();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      // Only designer components in the container are disposed here; the presenter and pages are
      // not.
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodEditorForm));
      this.tvMnuShowFolders2 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStrip_Right = new System.Windows.Forms.ToolStrip();
      this.tbButton_FileNew = new System.Windows.Forms.ToolStripButton();
      this.tbButton_FileOpen = new System.Windows.Forms.ToolStripButton();
      this.tbButton_FileSave = new System.Windows.Forms.ToolStripButton();
      this.tbButton_FileSaveAs = new System.Windows.Forms.ToolStripButton();
      this.splitContainerVertical = new System.Windows.Forms.SplitContainer();
      this.splitContainerHorizontal = new System.Windows.Forms.SplitContainer();
      this.contentsTreeView = new System.Windows.Forms.TreeView();
      this.contextMenuStrip_Index = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.imageList_tv = new System.Windows.Forms.ImageList(this.components);
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel3 = new System.Windows.Forms.Panel();
      this.contentsLabel = new System.Windows.Forms.Label();
      this.methodBrowser1 = new Peltetec.FTIR.MethodBrowserControl.MethodBrowser_UserControl();
      this.panel2 = new System.Windows.Forms.Panel();
      this.panel4 = new System.Windows.Forms.Panel();
      this.contextMenuStrip_Browser = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.tvMnuOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
      this.tvMnuRefresh = new System.Windows.Forms.ToolStripMenuItem();
      this.label1 = new System.Windows.Forms.Label();
      this.Panel_EditBase = new System.Windows.Forms.Panel();
      this.Panel_Edit = new System.Windows.Forms.Panel();
      this.dockPanel = new System.Windows.Forms.Panel();
      this.panelPageInfo = new System.Windows.Forms.Panel();
      this.pageHeaderText = new System.Windows.Forms.Label();
      this.topTipLabel = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.panel_Right = new System.Windows.Forms.Panel();
      this.panel_buttons = new System.Windows.Forms.Panel();
      this.PageSpecificPanel = new System.Windows.Forms.Panel();
      this.panel6 = new System.Windows.Forms.Panel();
      this.buttonRestoreDefault = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.ButtonHelp = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.panelButtons = new System.Windows.Forms.Panel();
      this.FindCenterburstButton = new System.Windows.Forms.Button();
      this.imageList_24x = new System.Windows.Forms.ImageList(this.components);
      this.buttonMScope = new System.Windows.Forms.Button();
      this.buttonSigMon = new System.Windows.Forms.Button();
      this.buttonBGScan = new System.Windows.Forms.Button();
      this.buttonScan = new System.Windows.Forms.Button();
      this.imageList_Misc = new System.Windows.Forms.ImageList(this.components);
      this.backPanel = new System.Windows.Forms.Panel();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.showFileBrowserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.showPageInfoPaneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.showScanButtonsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.onlineHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.TheHelpProvider = new Peltetec.FTIR.MethodEditorUI.ResProHelpProvider();
      this.toolStrip_Right.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerVertical)).BeginInit();
      this.splitContainerVertical.Panel1.SuspendLayout();
      this.splitContainerVertical.Panel2.SuspendLayout();
      this.splitContainerVertical.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerHorizontal)).BeginInit();
      this.splitContainerHorizontal.Panel1.SuspendLayout();
      this.splitContainerHorizontal.Panel2.SuspendLayout();
      this.splitContainerHorizontal.SuspendLayout();
      this.contextMenuStrip_Index.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panel3.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel4.SuspendLayout();
      this.contextMenuStrip_Browser.SuspendLayout();
      this.Panel_EditBase.SuspendLayout();
      this.Panel_Edit.SuspendLayout();
      this.panelPageInfo.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.panel_Right.SuspendLayout();
      this.panel_buttons.SuspendLayout();
      this.panel6.SuspendLayout();
      this.panelButtons.SuspendLayout();
      this.backPanel.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tvMnuShowFolders2
      // 
      this.tvMnuShowFolders2.AutoToolTip = true;
      this.tvMnuShowFolders2.Checked = true;
      this.tvMnuShowFolders2.CheckOnClick = true;
      this.tvMnuShowFolders2.CheckState = System.Windows.Forms.CheckState.Checked;
      this.tvMnuShowFolders2.Name = "tvMnuShowFolders2";
      resources.ApplyResources(this.tvMnuShowFolders2, "tvMnuShowFolders2");
      this.tvMnuShowFolders2.Click += new System.EventHandler(this.TvMnuShowFoldersClick);
      // 
      // toolStrip_Right
      // 
      this.toolStrip_Right.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStrip_Right.ImageScalingSize = new System.Drawing.Size(24, 24);
      this.toolStrip_Right.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbButton_FileNew,
            this.tbButton_FileOpen,
            this.tbButton_FileSave,
            this.tbButton_FileSaveAs});
      this.toolStrip_Right.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
      resources.ApplyResources(this.toolStrip_Right, "toolStrip_Right");
      this.toolStrip_Right.Name = "toolStrip_Right";
      this.TheHelpProvider.SetShowHelp(this.toolStrip_Right, ((bool)(resources.GetObject("toolStrip_Right.ShowHelp"))));
      // 
      // tbButton_FileNew
      // 
      resources.ApplyResources(this.tbButton_FileNew, "tbButton_FileNew");
      this.tbButton_FileNew.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
      this.tbButton_FileNew.Name = "tbButton_FileNew";
      this.tbButton_FileNew.Click += new System.EventHandler(this.TbButtonFileNewClick);
      // 
      // tbButton_FileOpen
      // 
      resources.ApplyResources(this.tbButton_FileOpen, "tbButton_FileOpen");
      this.tbButton_FileOpen.Name = "tbButton_FileOpen";
      this.tbButton_FileOpen.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
      this.tbButton_FileOpen.Click += new System.EventHandler(this.TbButtonFileOpenClick);
      // 
      // tbButton_FileSave
      // 
      resources.ApplyResources(this.tbButton_FileSave, "tbButton_FileSave");
      this.tbButton_FileSave.Name = "tbButton_FileSave";
      this.tbButton_FileSave.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
      this.tbButton_FileSave.Click += new System.EventHandler(this.TbButtonFileSaveClick);
      // 
      // tbButton_FileSaveAs
      // 
      resources.ApplyResources(this.tbButton_FileSaveAs, "tbButton_FileSaveAs");
      this.tbButton_FileSaveAs.Name = "tbButton_FileSaveAs";
      this.tbButton_FileSaveAs.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
      this.tbButton_FileSaveAs.Click += new System.EventHandler(this.TbButtonFileSaveAsClick);
      // 
      // splitContainerVertical
      // 
      this.splitContainerVertical.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.splitContainerVertical, "splitContainerVertical");
      this.splitContainerVertical.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainerVertical.Name = "splitContainerVertical";
      // 
      // splitContainerVertical.Panel1
      // 
      this.splitContainerVertical.Panel1.Controls.Add(this.splitContainerHorizontal);
      this.TheHelpProvider.SetShowHelp(this.splitContainerVertical.Panel1, ((bool)(resources.GetObject("splitContainerVertical.Panel1.ShowHelp"))));
      // 
      // splitContainerVertical.Panel2
      // 
      this.splitContainerVertical.Panel2.BackColor = System.Drawing.Color.Transparent;
      this.splitContainerVertical.Panel2.Controls.Add(this.Panel_EditBase);
      this.splitContainerVertical.Panel2.Controls.Add(this.panel_Right);
      this.TheHelpProvider.SetShowHelp(this.splitContainerVertical.Panel2, ((bool)(resources.GetObject("splitContainerVertical.Panel2.ShowHelp"))));
      this.TheHelpProvider.SetShowHelp(this.splitContainerVertical, ((bool)(resources.GetObject("splitContainerVertical.ShowHelp"))));
      this.splitContainerVertical.TabStop = false;
      // 
      // splitContainerHorizontal
      // 
      resources.ApplyResources(this.splitContainerHorizontal, "splitContainerHorizontal");
      this.splitContainerHorizontal.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainerHorizontal.Name = "splitContainerHorizontal";
      // 
      // splitContainerHorizontal.Panel1
      // 
      this.splitContainerHorizontal.Panel1.Controls.Add(this.contentsTreeView);
      this.splitContainerHorizontal.Panel1.Controls.Add(this.panel1);
      this.TheHelpProvider.SetShowHelp(this.splitContainerHorizontal.Panel1, ((bool)(resources.GetObject("splitContainerHorizontal.Panel1.ShowHelp"))));
      // 
      // splitContainerHorizontal.Panel2
      // 
      this.splitContainerHorizontal.Panel2.Controls.Add(this.methodBrowser1);
      this.splitContainerHorizontal.Panel2.Controls.Add(this.panel2);
      this.TheHelpProvider.SetShowHelp(this.splitContainerHorizontal.Panel2, ((bool)(resources.GetObject("splitContainerHorizontal.Panel2.ShowHelp"))));
      this.TheHelpProvider.SetShowHelp(this.splitContainerHorizontal, ((bool)(resources.GetObject("splitContainerHorizontal.ShowHelp"))));
      this.splitContainerHorizontal.TabStop = false;
      // 
      // contentsTreeView
      // 
      this.contentsTreeView.ContextMenuStrip = this.contextMenuStrip_Index;
      resources.ApplyResources(this.contentsTreeView, "contentsTreeView");
      this.contentsTreeView.FullRowSelect = true;
      this.contentsTreeView.HideSelection = false;
      this.contentsTreeView.ImageList = this.imageList_tv;
      this.contentsTreeView.ItemHeight = 16;
      this.contentsTreeView.LineColor = System.Drawing.Color.Silver;
      this.contentsTreeView.Name = "contentsTreeView";
      this.contentsTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("contentsTreeView.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("contentsTreeView.Nodes1")))});
      this.TheHelpProvider.SetShowHelp(this.contentsTreeView, ((bool)(resources.GetObject("contentsTreeView.ShowHelp"))));
      this.contentsTreeView.ShowNodeToolTips = true;
      this.contentsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.IndexTvAfterSelect1);
      // 
      // contextMenuStrip_Index
      // 
      this.contextMenuStrip_Index.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tvMnuShowFolders2});
      this.contextMenuStrip_Index.Name = "contextMenuStrip_tv";
      this.TheHelpProvider.SetShowHelp(this.contextMenuStrip_Index, ((bool)(resources.GetObject("contextMenuStrip_Index.ShowHelp"))));
      resources.ApplyResources(this.contextMenuStrip_Index, "contextMenuStrip_Index");
      this.contextMenuStrip_Index.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStripTvOpening);
      // 
      // imageList_tv
      // 
      this.imageList_tv.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_tv.ImageStream")));
      this.imageList_tv.TransparentColor = System.Drawing.Color.Fuchsia;
      this.imageList_tv.Images.SetKeyName(0, "");
      this.imageList_tv.Images.SetKeyName(1, "");
      this.imageList_tv.Images.SetKeyName(2, "");
      this.imageList_tv.Images.SetKeyName(3, "");
      this.imageList_tv.Images.SetKeyName(4, "");
      this.imageList_tv.Images.SetKeyName(5, "");
      this.imageList_tv.Images.SetKeyName(6, "");
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.panel3);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      this.TheHelpProvider.SetShowHelp(this.panel1, ((bool)(resources.GetObject("panel1.ShowHelp"))));
      // 
      // panel3
      // 
      this.panel3.BackColor = System.Drawing.Color.DodgerBlue;
      this.panel3.BackgroundImage = global::Peltetec.FTIR.MethodEditorUI.Properties.Resources.BlueGradientHoriz;
      resources.ApplyResources(this.panel3, "panel3");
      this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel3.ContextMenuStrip = this.contextMenuStrip_Index;
      this.panel3.Controls.Add(this.contentsLabel);
      this.panel3.Name = "panel3";
      this.TheHelpProvider.SetShowHelp(this.panel3, ((bool)(resources.GetObject("panel3.ShowHelp"))));
      // 
      // contentsLabel
      // 
      resources.ApplyResources(this.contentsLabel, "contentsLabel");
      this.contentsLabel.BackColor = System.Drawing.Color.Transparent;
      this.contentsLabel.ForeColor = System.Drawing.Color.Black;
      this.contentsLabel.Name = "contentsLabel";
      this.TheHelpProvider.SetShowHelp(this.contentsLabel, ((bool)(resources.GetObject("contentsLabel.ShowHelp"))));
      // 
      // methodBrowser1
      // 
      resources.ApplyResources(this.methodBrowser1, "methodBrowser1");
      this.methodBrowser1.Name = "methodBrowser1";
      this.TheHelpProvider.SetShowHelp(this.methodBrowser1, ((bool)(resources.GetObject("methodBrowser1.ShowHelp"))));
      this.methodBrowser1.TabStop = false;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.panel4);
      resources.ApplyResources(this.panel2, "panel2");
      this.panel2.Name = "panel2";
      this.TheHelpProvider.SetShowHelp(this.panel2, ((bool)(resources.GetObject("panel2.ShowHelp"))));
      // 
      // panel4
      // 
      this.panel4.BackColor = System.Drawing.Color.DodgerBlue;
      this.panel4.BackgroundImage = global::Peltetec.FTIR.MethodEditorUI.Properties.Resources.BlueGradientHoriz;
      resources.ApplyResources(this.panel4, "panel4");
      this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel4.ContextMenuStrip = this.contextMenuStrip_Browser;
      this.panel4.Controls.Add(this.label1);
      this.panel4.Name = "panel4";
      this.TheHelpProvider.SetShowHelp(this.panel4, ((bool)(resources.GetObject("panel4.ShowHelp"))));
      // 
      // contextMenuStrip_Browser
      // 
      this.contextMenuStrip_Browser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tvMnuOpenFolder,
            this.tvMnuRefresh});
      this.contextMenuStrip_Browser.Name = "contextMenuStrip_tv";
      this.TheHelpProvider.SetShowHelp(this.contextMenuStrip_Browser, ((bool)(resources.GetObject("contextMenuStrip_Browser.ShowHelp"))));
      resources.ApplyResources(this.contextMenuStrip_Browser, "contextMenuStrip_Browser");
      this.contextMenuStrip_Browser.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStripTvOpening);
      // 
      // tvMnuOpenFolder
      // 
      this.tvMnuOpenFolder.AutoToolTip = true;
      this.tvMnuOpenFolder.Name = "tvMnuOpenFolder";
      resources.ApplyResources(this.tvMnuOpenFolder, "tvMnuOpenFolder");
      this.tvMnuOpenFolder.Click += new System.EventHandler(this.TvMnuOpenFolderClick);
      // 
      // tvMnuRefresh
      // 
      this.tvMnuRefresh.Name = "tvMnuRefresh";
      resources.ApplyResources(this.tvMnuRefresh, "tvMnuRefresh");
      this.tvMnuRefresh.Click += new System.EventHandler(this.TvMnuRefreshClick);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.ForeColor = System.Drawing.Color.Black;
      this.label1.Name = "label1";
      this.TheHelpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
      // 
      // Panel_EditBase
      // 
      this.Panel_EditBase.BackColor = System.Drawing.Color.White;
      this.Panel_EditBase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Panel_EditBase.Controls.Add(this.Panel_Edit);
      resources.ApplyResources(this.Panel_EditBase, "Panel_EditBase");
      this.Panel_EditBase.Name = "Panel_EditBase";
      this.TheHelpProvider.SetShowHelp(this.Panel_EditBase, ((bool)(resources.GetObject("Panel_EditBase.ShowHelp"))));
      // 
      // Panel_Edit
      // 
      resources.ApplyResources(this.Panel_Edit, "Panel_Edit");
      this.Panel_Edit.Controls.Add(this.dockPanel);
      this.Panel_Edit.Controls.Add(this.panelPageInfo);
      this.Panel_Edit.Name = "Panel_Edit";
      this.TheHelpProvider.SetShowHelp(this.Panel_Edit, ((bool)(resources.GetObject("Panel_Edit.ShowHelp"))));
      // 
      // dockPanel
      // 
      this.dockPanel.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.dockPanel, "dockPanel");
      this.dockPanel.Name = "dockPanel";
      this.TheHelpProvider.SetShowHelp(this.dockPanel, ((bool)(resources.GetObject("dockPanel.ShowHelp"))));
      // 
      // panelPageInfo
      // 
      this.panelPageInfo.BackColor = System.Drawing.Color.Transparent;
      this.panelPageInfo.Controls.Add(this.pageHeaderText);
      this.panelPageInfo.Controls.Add(this.topTipLabel);
      this.panelPageInfo.Controls.Add(this.pictureBox1);
      resources.ApplyResources(this.panelPageInfo, "panelPageInfo");
      this.panelPageInfo.Name = "panelPageInfo";
      this.TheHelpProvider.SetShowHelp(this.panelPageInfo, ((bool)(resources.GetObject("panelPageInfo.ShowHelp"))));
      // 
      // pageHeaderText
      // 
      resources.ApplyResources(this.pageHeaderText, "pageHeaderText");
      this.pageHeaderText.BackColor = System.Drawing.Color.Transparent;
      this.pageHeaderText.ForeColor = System.Drawing.Color.RoyalBlue;
      this.pageHeaderText.Name = "pageHeaderText";
      this.TheHelpProvider.SetShowHelp(this.pageHeaderText, ((bool)(resources.GetObject("pageHeaderText.ShowHelp"))));
      // 
      // topTipLabel
      // 
      resources.ApplyResources(this.topTipLabel, "topTipLabel");
      this.topTipLabel.BackColor = System.Drawing.Color.Transparent;
      this.topTipLabel.ForeColor = System.Drawing.Color.RoyalBlue;
      this.topTipLabel.Name = "topTipLabel";
      this.TheHelpProvider.SetShowHelp(this.topTipLabel, ((bool)(resources.GetObject("topTipLabel.ShowHelp"))));
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Name = "pictureBox1";
      this.TheHelpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
      this.pictureBox1.TabStop = false;
      // 
      // panel_Right
      // 
      this.panel_Right.Controls.Add(this.toolStrip_Right);
      resources.ApplyResources(this.panel_Right, "panel_Right");
      this.panel_Right.Name = "panel_Right";
      this.TheHelpProvider.SetShowHelp(this.panel_Right, ((bool)(resources.GetObject("panel_Right.ShowHelp"))));
      // 
      // panel_buttons
      // 
      this.panel_buttons.Controls.Add(this.PageSpecificPanel);
      this.panel_buttons.Controls.Add(this.panel6);
      this.panel_buttons.Controls.Add(this.panelButtons);
      resources.ApplyResources(this.panel_buttons, "panel_buttons");
      this.panel_buttons.Name = "panel_buttons";
      this.TheHelpProvider.SetShowHelp(this.panel_buttons, ((bool)(resources.GetObject("panel_buttons.ShowHelp"))));
      // 
      // PageSpecificPanel
      // 
      resources.ApplyResources(this.PageSpecificPanel, "PageSpecificPanel");
      this.PageSpecificPanel.Name = "PageSpecificPanel";
      this.TheHelpProvider.SetShowHelp(this.PageSpecificPanel, ((bool)(resources.GetObject("PageSpecificPanel.ShowHelp"))));
      // 
      // panel6
      // 
      this.panel6.Controls.Add(this.buttonRestoreDefault);
      this.panel6.Controls.Add(this.buttonOK);
      this.panel6.Controls.Add(this.ButtonHelp);
      this.panel6.Controls.Add(this.buttonCancel);
      resources.ApplyResources(this.panel6, "panel6");
      this.panel6.Name = "panel6";
      this.TheHelpProvider.SetShowHelp(this.panel6, ((bool)(resources.GetObject("panel6.ShowHelp"))));
      // 
      // buttonRestoreDefault
      // 
      resources.ApplyResources(this.buttonRestoreDefault, "buttonRestoreDefault");
      this.buttonRestoreDefault.Name = "buttonRestoreDefault";
      this.TheHelpProvider.SetShowHelp(this.buttonRestoreDefault, ((bool)(resources.GetObject("buttonRestoreDefault.ShowHelp"))));
      this.buttonRestoreDefault.UseVisualStyleBackColor = true;
      this.buttonRestoreDefault.Click += new System.EventHandler(this.ButtonRestoreDefaultClick);
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.Name = "buttonOK";
      this.TheHelpProvider.SetShowHelp(this.buttonOK, ((bool)(resources.GetObject("buttonOK.ShowHelp"))));
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.ButtonOkClick);
      // 
      // ButtonHelp
      // 
      resources.ApplyResources(this.ButtonHelp, "ButtonHelp");
      this.ButtonHelp.Name = "ButtonHelp";
      this.TheHelpProvider.SetShowHelp(this.ButtonHelp, ((bool)(resources.GetObject("ButtonHelp.ShowHelp"))));
      this.ButtonHelp.UseVisualStyleBackColor = true;
      this.ButtonHelp.Click += new System.EventHandler(this.ButtonHelpClick);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Name = "buttonCancel";
      this.TheHelpProvider.SetShowHelp(this.buttonCancel, ((bool)(resources.GetObject("buttonCancel.ShowHelp"))));
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
      // 
      // panelButtons
      // 
      this.panelButtons.Controls.Add(this.FindCenterburstButton);
      this.panelButtons.Controls.Add(this.buttonMScope);
      this.panelButtons.Controls.Add(this.buttonSigMon);
      this.panelButtons.Controls.Add(this.buttonBGScan);
      this.panelButtons.Controls.Add(this.buttonScan);
      resources.ApplyResources(this.panelButtons, "panelButtons");
      this.panelButtons.Name = "panelButtons";
      this.TheHelpProvider.SetShowHelp(this.panelButtons, ((bool)(resources.GetObject("panelButtons.ShowHelp"))));
      // 
      // FindCenterburstButton
      // 
      this.FindCenterburstButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.FindCenterburstButton, "FindCenterburstButton");
      this.FindCenterburstButton.ImageList = this.imageList_24x;
      this.FindCenterburstButton.Name = "FindCenterburstButton";
      this.TheHelpProvider.SetShowHelp(this.FindCenterburstButton, ((bool)(resources.GetObject("FindCenterburstButton.ShowHelp"))));
      this.FindCenterburstButton.UseVisualStyleBackColor = true;
      this.FindCenterburstButton.Click += new System.EventHandler(this.FindCenterburstButtonClick);
      // 
      // imageList_24x
      // 
      this.imageList_24x.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_24x.ImageStream")));
      this.imageList_24x.TransparentColor = System.Drawing.Color.Fuchsia;
      this.imageList_24x.Images.SetKeyName(0, "_24xMethodSignal.bmp");
      this.imageList_24x.Images.SetKeyName(1, "_24xMethodBGScan.bmp");
      this.imageList_24x.Images.SetKeyName(2, "_24xMethodEdit.bmp");
      this.imageList_24x.Images.SetKeyName(3, "_24xMethodMicroscope.bmp");
      this.imageList_24x.Images.SetKeyName(4, "_24xMethodScan.bmp");
      // 
      // buttonMScope
      // 
      this.buttonMScope.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.buttonMScope, "buttonMScope");
      this.buttonMScope.Name = "buttonMScope";
      this.TheHelpProvider.SetShowHelp(this.buttonMScope, ((bool)(resources.GetObject("buttonMScope.ShowHelp"))));
      this.buttonMScope.UseVisualStyleBackColor = true;
      this.buttonMScope.Click += new System.EventHandler(this.ButtonMScopeClick);
      // 
      // buttonSigMon
      // 
      this.buttonSigMon.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.buttonSigMon, "buttonSigMon");
      this.buttonSigMon.ImageList = this.imageList_24x;
      this.buttonSigMon.Name = "buttonSigMon";
      this.TheHelpProvider.SetShowHelp(this.buttonSigMon, ((bool)(resources.GetObject("buttonSigMon.ShowHelp"))));
      this.buttonSigMon.UseVisualStyleBackColor = true;
      this.buttonSigMon.Click += new System.EventHandler(this.ButtonSigMonClick);
      // 
      // buttonBGScan
      // 
      this.buttonBGScan.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.buttonBGScan, "buttonBGScan");
      this.buttonBGScan.ImageList = this.imageList_24x;
      this.buttonBGScan.Name = "buttonBGScan";
      this.TheHelpProvider.SetShowHelp(this.buttonBGScan, ((bool)(resources.GetObject("buttonBGScan.ShowHelp"))));
      this.buttonBGScan.UseVisualStyleBackColor = true;
      this.buttonBGScan.Click += new System.EventHandler(this.ButtonBgScanClick);
      // 
      // buttonScan
      // 
      this.buttonScan.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.buttonScan, "buttonScan");
      this.buttonScan.ImageList = this.imageList_24x;
      this.buttonScan.Name = "buttonScan";
      this.TheHelpProvider.SetShowHelp(this.buttonScan, ((bool)(resources.GetObject("buttonScan.ShowHelp"))));
      this.buttonScan.UseVisualStyleBackColor = true;
      this.buttonScan.Click += new System.EventHandler(this.ButtonScanClick);
      // 
      // imageList_Misc
      // 
      this.imageList_Misc.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_Misc.ImageStream")));
      this.imageList_Misc.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList_Misc.Images.SetKeyName(0, "info16x16.gif");
      // 
      // backPanel
      // 
      this.backPanel.Controls.Add(this.splitContainerVertical);
      resources.ApplyResources(this.backPanel, "backPanel");
      this.backPanel.Name = "backPanel";
      this.TheHelpProvider.SetShowHelp(this.backPanel, ((bool)(resources.GetObject("backPanel.ShowHelp"))));
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
      resources.ApplyResources(this.menuStrip1, "menuStrip1");
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
      this.TheHelpProvider.SetShowHelp(this.menuStrip1, ((bool)(resources.GetObject("menuStrip1.ShowHelp"))));
      // 
      // fileToolStripMenuItem
      // 
      this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem});
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
      // 
      // newToolStripMenuItem
      // 
      this.newToolStripMenuItem.Name = "newToolStripMenuItem";
      resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
      this.newToolStripMenuItem.Click += new System.EventHandler(this.TbButtonFileNewClick);
      // 
      // openToolStripMenuItem
      // 
      this.openToolStripMenuItem.Name = "openToolStripMenuItem";
      resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
      this.openToolStripMenuItem.Click += new System.EventHandler(this.TbButtonFileOpenClick);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // saveToolStripMenuItem
      // 
      this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
      resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
      this.saveToolStripMenuItem.Click += new System.EventHandler(this.TbButtonFileSaveClick);
      // 
      // saveAsToolStripMenuItem
      // 
      this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
      resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
      this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.TbButtonFileSaveAsClick);
      // 
      // viewToolStripMenuItem
      // 
      this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showFileBrowserToolStripMenuItem,
            this.showPageInfoPaneToolStripMenuItem,
            this.showScanButtonsToolStripMenuItem});
      this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
      resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
      this.viewToolStripMenuItem.DropDownOpening += new System.EventHandler(this.ViewToolStripMenuItemDropDownOpening);
      // 
      // showFileBrowserToolStripMenuItem
      // 
      this.showFileBrowserToolStripMenuItem.Checked = true;
      this.showFileBrowserToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this.showFileBrowserToolStripMenuItem.Name = "showFileBrowserToolStripMenuItem";
      resources.ApplyResources(this.showFileBrowserToolStripMenuItem, "showFileBrowserToolStripMenuItem");
      this.showFileBrowserToolStripMenuItem.Click += new System.EventHandler(this.TvMnuShowFoldersClick);
      // 
      // showPageInfoPaneToolStripMenuItem
      // 
      this.showPageInfoPaneToolStripMenuItem.Checked = true;
      this.showPageInfoPaneToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this.showPageInfoPaneToolStripMenuItem.Name = "showPageInfoPaneToolStripMenuItem";
      resources.ApplyResources(this.showPageInfoPaneToolStripMenuItem, "showPageInfoPaneToolStripMenuItem");
      this.showPageInfoPaneToolStripMenuItem.Click += new System.EventHandler(this.ShowPageInfoPaneToolStripMenuItemClick);
      // 
      // showScanButtonsToolStripMenuItem
      // 
      this.showScanButtonsToolStripMenuItem.Checked = true;
      this.showScanButtonsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this.showScanButtonsToolStripMenuItem.Name = "showScanButtonsToolStripMenuItem";
      resources.ApplyResources(this.showScanButtonsToolStripMenuItem, "showScanButtonsToolStripMenuItem");
      this.showScanButtonsToolStripMenuItem.Click += new System.EventHandler(this.ShowScanButtonsToolStripMenuItemClick);
      // 
      // helpToolStripMenuItem
      // 
      this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.onlineHelpToolStripMenuItem});
      this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
      resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
      // 
      // onlineHelpToolStripMenuItem
      // 
      this.onlineHelpToolStripMenuItem.Name = "onlineHelpToolStripMenuItem";
      resources.ApplyResources(this.onlineHelpToolStripMenuItem, "onlineHelpToolStripMenuItem");
      // 
      // MethodEditorForm
      // 
      this.AcceptButton = this.buttonOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.backPanel);
      this.Controls.Add(this.menuStrip1);
      this.Controls.Add(this.panel_buttons);
      this.HelpButton = true;
      this.KeyPreview = true;
      this.MainMenuStrip = this.menuStrip1;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MethodEditorForm";
      this.TheHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MethodEditorFormFormClosing);
      this.Load += new System.EventHandler(this.MethodEditorFormLoad);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SetupFrmKeyDown);
      this.toolStrip_Right.ResumeLayout(false);
      this.toolStrip_Right.PerformLayout();
      this.splitContainerVertical.Panel1.ResumeLayout(false);
      this.splitContainerVertical.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerVertical)).EndInit();
      this.splitContainerVertical.ResumeLayout(false);
      this.splitContainerHorizontal.Panel1.ResumeLayout(false);
      this.splitContainerHorizontal.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerHorizontal)).EndInit();
      this.splitContainerHorizontal.ResumeLayout(false);
      this.contextMenuStrip_Index.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.panel3.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel4.ResumeLayout(false);
      this.panel4.PerformLayout();
      this.contextMenuStrip_Browser.ResumeLayout(false);
      this.Panel_EditBase.ResumeLayout(false);
      this.Panel_Edit.ResumeLayout(false);
      this.panelPageInfo.ResumeLayout(false);
      this.panelPageInfo.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.panel_Right.ResumeLayout(false);
      this.panel_Right.PerformLayout();
      this.panel_buttons.ResumeLayout(false);
      this.panel6.ResumeLayout(false);
      this.panelButtons.ResumeLayout(false);
      this.backPanel.ResumeLayout(false);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    #region IMethodEditorForm Members

    /// <summary>
    /// Explicit interface member that lets the presenter close the form, which also raises
    /// FormClosing.
    /// </summary>
    void IMethodEditorForm.Close() {
      Close();
    }

    #endregion
  }
  #endregion
}
