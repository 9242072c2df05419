namespace Peltetec.FTIR.VortexDiagnostics
{
	partial class MainForm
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.BKWorkerPolling = new System.ComponentModel.BackgroundWorker();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.DiagnosticsPage = new System.Windows.Forms.TabPage();
			this.diagnosticsTree = new System.Windows.Forms.TreeView();
			this.ConfigPage = new System.Windows.Forms.TabPage();
			this.configurationTree = new System.Windows.Forms.TreeView();
			this.menuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.DiagnosticsPage.SuspendLayout();
			this.ConfigPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem});
			resources.ApplyResources(this.menuStrip1, "menuStrip1");
			this.menuStrip1.Name = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "spect.ico");
			this.imageList1.Images.SetKeyName(1, "power.ico");
			this.imageList1.Images.SetKeyName(2, "source.ico");
			this.imageList1.Images.SetKeyName(3, "laser.ico");
			this.imageList1.Images.SetKeyName(4, "detector.ico");
			this.imageList1.Images.SetKeyName(5, "gasrange.ico");
			this.imageList1.Images.SetKeyName(6, "spectBad.ico");
			this.imageList1.Images.SetKeyName(7, "powerBad.ico");
			this.imageList1.Images.SetKeyName(8, "sourceBad.ico");
			this.imageList1.Images.SetKeyName(9, "laserBad.ico");
			this.imageList1.Images.SetKeyName(10, "detectorBad.ico");
			this.imageList1.Images.SetKeyName(11, "gasrangeBad.ico");
			this.imageList1.Images.SetKeyName(12, "optics.ico");
			this.imageList1.Images.SetKeyName(13, "accessories.ico");
			this.imageList1.Images.SetKeyName(14, "beamadjust.ico");
			this.imageList1.Images.SetKeyName(15, "serialnumber.ico");
			this.imageList1.Images.SetKeyName(16, "resolution.ico");
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel1});
			resources.ApplyResources(this.statusStrip1, "statusStrip1");
			this.statusStrip1.Name = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
			// 
			// BKWorkerPolling
			// 
			this.BKWorkerPolling.WorkerReportsProgress = true;
			this.BKWorkerPolling.WorkerSupportsCancellation = true;
			this.BKWorkerPolling.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BKWorkerPolling_DoWork);
			this.BKWorkerPolling.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BKWorkerPolling_ProgressChanged);
			// 
			// tabControl1
			// 
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Controls.Add(this.DiagnosticsPage);
			this.tabControl1.Controls.Add(this.ConfigPage);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// DiagnosticsPage
			// 
			this.DiagnosticsPage.Controls.Add(this.diagnosticsTree);
			resources.ApplyResources(this.DiagnosticsPage, "DiagnosticsPage");
			this.DiagnosticsPage.Name = "DiagnosticsPage";
			this.DiagnosticsPage.UseVisualStyleBackColor = true;
			// 
			// diagnosticsTree
			// 
			this.diagnosticsTree.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			resources.ApplyResources(this.diagnosticsTree, "diagnosticsTree");
			this.diagnosticsTree.ImageList = this.imageList1;
			this.diagnosticsTree.Name = "diagnosticsTree";
			this.diagnosticsTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
			((System.Windows.Forms.TreeNode)(resources.GetObject("diagnosticsTree.Nodes")))});
			// 
			// ConfigPage
			// 
			this.ConfigPage.Controls.Add(this.configurationTree);
			resources.ApplyResources(this.ConfigPage, "ConfigPage");
			this.ConfigPage.Name = "ConfigPage";
			this.ConfigPage.UseVisualStyleBackColor = true;
			// 
			// configurationTree
			// 
			resources.ApplyResources(this.configurationTree, "configurationTree");
			this.configurationTree.ImageList = this.imageList1;
			this.configurationTree.Name = "configurationTree";
			this.configurationTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
			((System.Windows.Forms.TreeNode)(resources.GetObject("configurationTree.Nodes")))});
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.DiagnosticsPage.ResumeLayout(false);
			this.ConfigPage.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.ComponentModel.BackgroundWorker BKWorkerPolling;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage DiagnosticsPage;
		private System.Windows.Forms.TabPage ConfigPage;
		private System.Windows.Forms.TreeView diagnosticsTree;
		private System.Windows.Forms.TreeView configurationTree;
	}
}
