namespace Peltetec.FTIR.MethodBrowserControl
{
    partial class MethodBrowser_UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodBrowser_UserControl));
            this.browserTV = new System.Windows.Forms.TreeView();
            this.contextMenuStrip_Browser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tvMnuOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tvMnuRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList_tv = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip_Browser.SuspendLayout();
            this.SuspendLayout();
            //
            // browserTV
            //
            this.browserTV.ContextMenuStrip = this.contextMenuStrip_Browser;
            resources.ApplyResources(this.browserTV, "browserTV");
            this.browserTV.FullRowSelect = true;
            this.browserTV.HideSelection = false;
            this.browserTV.HotTracking = true;
            this.browserTV.ImageList = this.imageList_tv;
            this.browserTV.ItemHeight = 16;
            this.browserTV.LabelEdit = true;
            this.browserTV.LineColor = System.Drawing.Color.Silver;
            this.browserTV.Name = "browserTV";
            this.browserTV.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("browserTV.Nodes")))});
            this.browserTV.ShowNodeToolTips = true;
            this.browserTV.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.browserTV_AfterCollapse);
            this.browserTV.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.browserTV_BeforeChange);
            this.browserTV.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.browserTV_BeforeChange);
            this.browserTV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.browserTV_AfterSelect);
            this.browserTV.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.browserTV_BeforeLabelEdit);
            this.browserTV.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.browserTV_BeforeSelect);
            this.browserTV.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.browserTV_AfterExpand);
            this.browserTV.Leave += new System.EventHandler(this.browserTV_Leave);
            //
            // contextMenuStrip_Browser
            //
            this.contextMenuStrip_Browser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tvMnuOpenFolder,
            this.toolStripSeparator4,
            this.tvMnuRefresh});
            this.contextMenuStrip_Browser.Name = "contextMenuStrip_tv";
            resources.ApplyResources(this.contextMenuStrip_Browser, "contextMenuStrip_Browser");
            //
            // tvMnuOpenFolder
            //
            this.tvMnuOpenFolder.AutoToolTip = true;
            this.tvMnuOpenFolder.Name = "tvMnuOpenFolder";
            resources.ApplyResources(this.tvMnuOpenFolder, "tvMnuOpenFolder");
            this.tvMnuOpenFolder.Click += new System.EventHandler(this.tvMnuOpenFolder_Click);
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            //
            // tvMnuRefresh
            //
            this.tvMnuRefresh.Name = "tvMnuRefresh";
            resources.ApplyResources(this.tvMnuRefresh, "tvMnuRefresh");
            this.tvMnuRefresh.Click += new System.EventHandler(this.tvMnuRefresh_Click);
            //
            // imageList_tv
            //
            this.imageList_tv.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_tv.ImageStream")));
            this.imageList_tv.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList_tv.Images.SetKeyName(0, "");
            this.imageList_tv.Images.SetKeyName(1, "");
            this.imageList_tv.Images.SetKeyName(2, "");
            //
            // MethodBrowser_UserControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.browserTV);
            this.Name = "MethodBrowser_UserControl";
            this.Load += new System.EventHandler(this.MethodBrowser_UserControl_Load);
            this.contextMenuStrip_Browser.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList_tv;
        public System.Windows.Forms.TreeView browserTV;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Browser;
        private System.Windows.Forms.ToolStripMenuItem tvMnuOpenFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem tvMnuRefresh;
    }
}
