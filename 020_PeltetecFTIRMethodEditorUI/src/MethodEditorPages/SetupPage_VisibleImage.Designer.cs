namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    partial class SetupPage_VisibleImage
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.bnCapture = new System.Windows.Forms.Button();
            this.bnClear = new System.Windows.Forms.Button();
            this.VisibleImageSplitContainer = new System.Windows.Forms.SplitContainer();
            this.SetVisibleMosaicPanel = new System.Windows.Forms.Panel();
            this.SetCorner2VisMosaicCheckButton = new System.Windows.Forms.CheckBox();
            this.SetCorner1VisMosaicCheckButton = new System.Windows.Forms.CheckBox();
            this.ClearCornersVisMosaicButton = new System.Windows.Forms.Button();
            this.SetVisibleMosaicModeCheckbox = new System.Windows.Forms.CheckBox();
            this.SetIrMosiacPanel = new System.Windows.Forms.Panel();
            this.ClearIrCollectAreaButton = new System.Windows.Forms.Button();
            this.DefineIrCollectAreaButton = new System.Windows.Forms.Button();
            this.VisImageControlsPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.setStageMoveDeltaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LiveImageContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveCurrentStagePositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.driveToSavedStagePositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.moveStageToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zeroStageCoOrdinatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VisImageToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.LiveVisibleImageControl = new ImageControl();
            this.VisibleImageheaderTextControl1 = new HeaderTextControl();
            this.microscopeStageControlView1 = new Peltetec.FTIR.FTIRPresentation.MicroscopeStageControlView();
            this.CapturedImageControl = new ImageControl();
            this.VisibleImageheaderTextControl2 = new HeaderTextControl();
            ((System.ComponentModel.ISupportInitialize)(this.VisibleImageSplitContainer)).BeginInit();
            this.VisibleImageSplitContainer.Panel1.SuspendLayout();
            this.VisibleImageSplitContainer.Panel2.SuspendLayout();
            this.VisibleImageSplitContainer.SuspendLayout();
            this.SetVisibleMosaicPanel.SuspendLayout();
            this.SetIrMosiacPanel.SuspendLayout();
            this.VisImageControlsPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.LiveImageContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // bnCapture
            // 
            this.bnCapture.Location = new System.Drawing.Point(6, 19);
            this.bnCapture.Name = "bnCapture";
            this.bnCapture.Size = new System.Drawing.Size(120, 23);
            this.bnCapture.TabIndex = 5;
            this.bnCapture.Text = "Capture";
            this.VisImageToolTip.SetToolTip(this.bnCapture, "Capture a Live Visible Image");
            this.bnCapture.UseVisualStyleBackColor = true;
            this.bnCapture.Click += new System.EventHandler(this.BnCaptureClick);
            // 
            // bnClear
            // 
            this.bnClear.Location = new System.Drawing.Point(6, 48);
            this.bnClear.Name = "bnClear";
            this.bnClear.Size = new System.Drawing.Size(120, 23);
            this.bnClear.TabIndex = 6;
            this.bnClear.Text = "Clear";
            this.VisImageToolTip.SetToolTip(this.bnClear, "Clear the Captured Image");
            this.bnClear.UseVisualStyleBackColor = true;
            this.bnClear.Click += new System.EventHandler(this.BnClearClick);
            // 
            // VisibleImageSplitContainer
            // 
            this.VisibleImageSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VisibleImageSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.VisibleImageSplitContainer.MinimumSize = new System.Drawing.Size(614, 667);
            this.VisibleImageSplitContainer.Name = "VisibleImageSplitContainer";
            this.VisibleImageSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.VisibleImageSplitContainer.Panel1.Controls.Add(this.SetVisibleMosaicPanel);
            this.VisibleImageSplitContainer.Panel1.Controls.Add(this.LiveVisibleImageControl);
            this.VisibleImageSplitContainer.Panel1.Controls.Add(this.VisibleImageheaderTextControl1);
            this.VisibleImageSplitContainer.Panel1MinSize = 130;
            this.VisibleImageSplitContainer.Panel2.Controls.Add(this.SetIrMosiacPanel);
            this.VisibleImageSplitContainer.Panel2.Controls.Add(this.VisImageControlsPanel);
            this.VisibleImageSplitContainer.Panel2.Controls.Add(this.CapturedImageControl);
            this.VisibleImageSplitContainer.Panel2.Controls.Add(this.VisibleImageheaderTextControl2);
            this.VisibleImageSplitContainer.Panel2MinSize = 130;
            this.VisibleImageSplitContainer.Size = new System.Drawing.Size(806, 690);
            this.VisibleImageSplitContainer.SplitterDistance = 251;
            this.VisibleImageSplitContainer.TabIndex = 93;
            this.VisibleImageSplitContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.SplitContainer1Paint);
            this.VisibleImageSplitContainer.Resize += new System.EventHandler(this.VisibleImageSplitContainerResize);
            // 
            // SetVisibleMosaicPanel
            // 
            this.SetVisibleMosaicPanel.Controls.Add(this.SetCorner2VisMosaicCheckButton);
            this.SetVisibleMosaicPanel.Controls.Add(this.SetCorner1VisMosaicCheckButton);
            this.SetVisibleMosaicPanel.Controls.Add(this.ClearCornersVisMosaicButton);
            this.SetVisibleMosaicPanel.Controls.Add(this.SetVisibleMosaicModeCheckbox);
            this.SetVisibleMosaicPanel.Location = new System.Drawing.Point(652, 87);
            this.SetVisibleMosaicPanel.Name = "SetVisibleMosaicPanel";
            this.SetVisibleMosaicPanel.Size = new System.Drawing.Size(135, 161);
            this.SetVisibleMosaicPanel.TabIndex = 3;
            // 
            // SetCorner2VisMosaicCheckButton
            // 
            this.SetCorner2VisMosaicCheckButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.SetCorner2VisMosaicCheckButton.Location = new System.Drawing.Point(16, 64);
            this.SetCorner2VisMosaicCheckButton.Name = "SetCorner2VisMosaicCheckButton";
            this.SetCorner2VisMosaicCheckButton.Size = new System.Drawing.Size(108, 33);
            this.SetCorner2VisMosaicCheckButton.TabIndex = 5;
            this.SetCorner2VisMosaicCheckButton.Text = "Set Corner 2";
            this.SetCorner2VisMosaicCheckButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SetCorner2VisMosaicCheckButton.UseVisualStyleBackColor = true;
            this.SetCorner2VisMosaicCheckButton.Click += new System.EventHandler(this.SetCorner2VisMosaicCheckButtonClick);
            // 
            // SetCorner1VisMosaicCheckButton
            // 
            this.SetCorner1VisMosaicCheckButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.SetCorner1VisMosaicCheckButton.Location = new System.Drawing.Point(16, 26);
            this.SetCorner1VisMosaicCheckButton.Name = "SetCorner1VisMosaicCheckButton";
            this.SetCorner1VisMosaicCheckButton.Size = new System.Drawing.Size(108, 33);
            this.SetCorner1VisMosaicCheckButton.TabIndex = 4;
            this.SetCorner1VisMosaicCheckButton.Text = "Set Corner 1";
            this.SetCorner1VisMosaicCheckButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SetCorner1VisMosaicCheckButton.UseVisualStyleBackColor = true;
            this.SetCorner1VisMosaicCheckButton.Click += new System.EventHandler(this.SetCorner1VisMosaicCheckButtonClick);
            // 
            // ClearCornersVisMosaicButton
            // 
            this.ClearCornersVisMosaicButton.Location = new System.Drawing.Point(16, 103);
            this.ClearCornersVisMosaicButton.Name = "ClearCornersVisMosaicButton";
            this.ClearCornersVisMosaicButton.Size = new System.Drawing.Size(108, 31);
            this.ClearCornersVisMosaicButton.TabIndex = 3;
            this.ClearCornersVisMosaicButton.Text = "Clear Set Corners";
            this.ClearCornersVisMosaicButton.UseVisualStyleBackColor = true;
            this.ClearCornersVisMosaicButton.Click += new System.EventHandler(this.ClearCornersVisMosaicButtonClick);
            // 
            // SetVisibleMosaicModeCheckbox
            // 
            this.SetVisibleMosaicModeCheckbox.AutoSize = true;
            this.SetVisibleMosaicModeCheckbox.Location = new System.Drawing.Point(16, 3);
            this.SetVisibleMosaicModeCheckbox.Name = "SetVisibleMosaicModeCheckbox";
            this.SetVisibleMosaicModeCheckbox.Size = new System.Drawing.Size(93, 17);
            this.SetVisibleMosaicModeCheckbox.TabIndex = 0;
            this.SetVisibleMosaicModeCheckbox.Text = "Visible Mosaic";
            this.SetVisibleMosaicModeCheckbox.UseVisualStyleBackColor = true;
            this.SetVisibleMosaicModeCheckbox.CheckedChanged += new System.EventHandler(this.SetVisibleMosaicModeCheckboxCheckedChanged);
            // 
            // SetIrMosiacPanel
            // 
            this.SetIrMosiacPanel.Controls.Add(this.ClearIrCollectAreaButton);
            this.SetIrMosiacPanel.Controls.Add(this.DefineIrCollectAreaButton);
            this.SetIrMosiacPanel.Location = new System.Drawing.Point(652, 85);
            this.SetIrMosiacPanel.Name = "SetIrMosiacPanel";
            this.SetIrMosiacPanel.Size = new System.Drawing.Size(135, 115);
            this.SetIrMosiacPanel.TabIndex = 45;
            // 
            // ClearIrCollectAreaButton
            // 
            this.ClearIrCollectAreaButton.Location = new System.Drawing.Point(16, 57);
            this.ClearIrCollectAreaButton.Name = "ClearIrCollectAreaButton";
            this.ClearIrCollectAreaButton.Size = new System.Drawing.Size(108, 37);
            this.ClearIrCollectAreaButton.TabIndex = 3;
            this.ClearIrCollectAreaButton.Text = "Clear IR Collect Area";
            this.ClearIrCollectAreaButton.UseVisualStyleBackColor = true;
            // 
            // DefineIrCollectAreaButton
            // 
            this.DefineIrCollectAreaButton.Location = new System.Drawing.Point(16, 12);
            this.DefineIrCollectAreaButton.Name = "DefineIrCollectAreaButton";
            this.DefineIrCollectAreaButton.Size = new System.Drawing.Size(108, 39);
            this.DefineIrCollectAreaButton.TabIndex = 2;
            this.DefineIrCollectAreaButton.Text = "Define IR Collect Area";
            this.DefineIrCollectAreaButton.UseVisualStyleBackColor = true;
            // 
            // VisImageControlsPanel
            // 
            this.VisImageControlsPanel.Controls.Add(this.tableLayoutPanel1);
            this.VisImageControlsPanel.Location = new System.Drawing.Point(460, 35);
            this.VisImageControlsPanel.Name = "VisImageControlsPanel";
            this.VisImageControlsPanel.Size = new System.Drawing.Size(145, 397);
            this.VisImageControlsPanel.TabIndex = 44;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.microscopeStageControlView1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(145, 397);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bnClear);
            this.groupBox1.Controls.Add(this.bnCapture);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 203);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(139, 191);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Capture Image";
            // 
            // setStageMoveDeltaToolStripMenuItem
            // 
            this.setStageMoveDeltaToolStripMenuItem.Name = "setStageMoveDeltaToolStripMenuItem";
            this.setStageMoveDeltaToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.setStageMoveDeltaToolStripMenuItem.Text = "Adjust Stage Sensitivity...";
            this.setStageMoveDeltaToolStripMenuItem.Click += new System.EventHandler(this.SetStageMoveDeltaToolStripMenuItemClick);
            // 
            // LiveImageContextMenuStrip
            // 
            this.LiveImageContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setStageMoveDeltaToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveCurrentStagePositionToolStripMenuItem,
            this.driveToSavedStagePositionToolStripMenuItem,
            this.toolStripSeparator2,
            this.moveStageToToolStripMenuItem,
            this.zeroStageCoOrdinatesToolStripMenuItem});
            this.LiveImageContextMenuStrip.Name = "LiveImageContextMenuStrip";
            this.LiveImageContextMenuStrip.Size = new System.Drawing.Size(228, 126);
            this.LiveImageContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.LiveImageContextMenuStripOpening);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(224, 6);
            // 
            // saveCurrentStagePositionToolStripMenuItem
            // 
            this.saveCurrentStagePositionToolStripMenuItem.Name = "saveCurrentStagePositionToolStripMenuItem";
            this.saveCurrentStagePositionToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.saveCurrentStagePositionToolStripMenuItem.Text = "Save Current Stage Position";
            this.saveCurrentStagePositionToolStripMenuItem.Click += new System.EventHandler(this.SaveCurrentStagePositionToolStripMenuItemClick);
            // 
            // driveToSavedStagePositionToolStripMenuItem
            // 
            this.driveToSavedStagePositionToolStripMenuItem.Name = "driveToSavedStagePositionToolStripMenuItem";
            this.driveToSavedStagePositionToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.driveToSavedStagePositionToolStripMenuItem.Text = "Drive to Saved Stage Position";
            this.driveToSavedStagePositionToolStripMenuItem.Click += new System.EventHandler(this.DriveToSavedStagePositionToolStripMenuItemClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(224, 6);
            // 
            // moveStageToToolStripMenuItem
            // 
            this.moveStageToToolStripMenuItem.Name = "moveStageToToolStripMenuItem";
            this.moveStageToToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.moveStageToToolStripMenuItem.Text = "Move Stage To...";
            this.moveStageToToolStripMenuItem.Click += new System.EventHandler(this.MoveStageToToolStripMenuItemClick);
            // 
            // zeroStageCoOrdinatesToolStripMenuItem
            // 
            this.zeroStageCoOrdinatesToolStripMenuItem.Name = "zeroStageCoOrdinatesToolStripMenuItem";
            this.zeroStageCoOrdinatesToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.zeroStageCoOrdinatesToolStripMenuItem.Text = "Zero Stage Co-Ordinates";
            this.zeroStageCoOrdinatesToolStripMenuItem.Click += new System.EventHandler(this.ZeroStageCoOrdinatesToolStripMenuItemClick);
            // 
            // VisImageToolTip
            // 
            this.VisImageToolTip.IsBalloon = true;
            this.VisImageToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.VisImageToolTip.ToolTipTitle = "Visible Image Control";
            // 
            // LiveVisibleImageControl
            // 
            this.LiveVisibleImageControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LiveVisibleImageControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LiveVisibleImageControl.ImageHeaderLabel = "x=4.1 ; y=5.111 ; z=20.444";
            this.LiveVisibleImageControl.Location = new System.Drawing.Point(0, 29);
            this.LiveVisibleImageControl.Name = "LiveVisibleImageControl";
            this.LiveVisibleImageControl.Size = new System.Drawing.Size(284, 219);
            this.LiveVisibleImageControl.TabIndex = 2;
            this.LiveVisibleImageControl.VisDrawMosaicGridDraw = null;
            // 
            // VisibleImageheaderTextControl1
            // 
            this.VisibleImageheaderTextControl1.BackColor = System.Drawing.Color.Transparent;
            this.VisibleImageheaderTextControl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.VisibleImageheaderTextControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.VisibleImageheaderTextControl1.headerText = "";
            this.VisibleImageheaderTextControl1.Location = new System.Drawing.Point(0, 0);
            this.VisibleImageheaderTextControl1.Name = "VisibleImageheaderTextControl1";
            this.VisibleImageheaderTextControl1.ShowUnderline = true;
            this.VisibleImageheaderTextControl1.Size = new System.Drawing.Size(806, 29);
            this.VisibleImageheaderTextControl1.TabIndex = 1;
            this.VisibleImageheaderTextControl1.TabStop = false;
            // 
            // microscopeStageControlView1
            // 
            this.microscopeStageControlView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.microscopeStageControlView1.Location = new System.Drawing.Point(3, 3);
            this.microscopeStageControlView1.Name = "microscopeStageControlView1";
            this.microscopeStageControlView1.Size = new System.Drawing.Size(139, 194);
            this.microscopeStageControlView1.TabIndex = 0;
            this.VisImageToolTip.SetToolTip(this.microscopeStageControlView1, "Microscope Stage Control\r\nIncludes X-Y and Stage Height Control");
            // 
            // CapturedImageControl
            // 
            this.CapturedImageControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CapturedImageControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CapturedImageControl.ImageHeaderLabel = "x=4.1 ; y=5.111 ; z=20.444";
            this.CapturedImageControl.Location = new System.Drawing.Point(0, 29);
            this.CapturedImageControl.Name = "CapturedImageControl";
            this.CapturedImageControl.Size = new System.Drawing.Size(284, 406);
            this.CapturedImageControl.TabIndex = 7;
            this.CapturedImageControl.VisDrawMosaicGridDraw = null;
            // 
            // VisibleImageheaderTextControl2
            // 
            this.VisibleImageheaderTextControl2.BackColor = System.Drawing.Color.Transparent;
            this.VisibleImageheaderTextControl2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.VisibleImageheaderTextControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.VisibleImageheaderTextControl2.headerText = "";
            this.VisibleImageheaderTextControl2.Location = new System.Drawing.Point(0, 0);
            this.VisibleImageheaderTextControl2.Name = "VisibleImageheaderTextControl2";
            this.VisibleImageheaderTextControl2.ShowUnderline = true;
            this.VisibleImageheaderTextControl2.Size = new System.Drawing.Size(806, 29);
            this.VisibleImageheaderTextControl2.TabIndex = 43;
            this.VisibleImageheaderTextControl2.TabStop = false;
            // 
            // SetupPage_VisibleImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(614, 667);
            this.AutoSize = true;
            this.Controls.Add(this.VisibleImageSplitContainer);
            this.Name = "SetupPage_VisibleImage";
            this.Size = new System.Drawing.Size(806, 690);
            this.Load += new System.EventHandler(this.SetupPageVisibleImageLoad);
            this.ParentChanged += new System.EventHandler(this.SetupPageVisibleImageParentChanged);
            this.VisibleImageSplitContainer.Panel1.ResumeLayout(false);
            this.VisibleImageSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VisibleImageSplitContainer)).EndInit();
            this.VisibleImageSplitContainer.ResumeLayout(false);
            this.SetVisibleMosaicPanel.ResumeLayout(false);
            this.SetVisibleMosaicPanel.PerformLayout();
            this.SetIrMosiacPanel.ResumeLayout(false);
            this.VisImageControlsPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.LiveImageContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private HeaderTextControl VisibleImageheaderTextControl1;
        private HeaderTextControl VisibleImageheaderTextControl2;
        private ImageControl LiveVisibleImageControl;
        private ImageControl CapturedImageControl;
        private System.Windows.Forms.Button bnCapture;
        private System.Windows.Forms.Button bnClear;
        private System.Windows.Forms.SplitContainer VisibleImageSplitContainer;
        private System.Windows.Forms.ToolStripMenuItem setStageMoveDeltaToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip LiveImageContextMenuStrip;
        private System.Windows.Forms.Panel VisImageControlsPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Peltetec.FTIR.FTIRPresentation.MicroscopeStageControlView microscopeStageControlView1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolTip VisImageToolTip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem saveCurrentStagePositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem driveToSavedStagePositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem moveStageToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zeroStageCoOrdinatesToolStripMenuItem;
        private System.Windows.Forms.Panel SetVisibleMosaicPanel;
        private System.Windows.Forms.Button ClearCornersVisMosaicButton;
        private System.Windows.Forms.CheckBox SetVisibleMosaicModeCheckbox;
        private System.Windows.Forms.Panel SetIrMosiacPanel;
        private System.Windows.Forms.Button ClearIrCollectAreaButton;
        private System.Windows.Forms.Button DefineIrCollectAreaButton;
        private System.Windows.Forms.CheckBox SetCorner1VisMosaicCheckButton;
        private System.Windows.Forms.CheckBox SetCorner2VisMosaicCheckButton;
    }
}
