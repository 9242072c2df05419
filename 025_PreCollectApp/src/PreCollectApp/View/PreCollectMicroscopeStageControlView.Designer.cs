#pragma warning disable 1591

namespace PreCollectApp.View
{
    partial class PreCollectMicroscopeStageControlView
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
            this.StageMoveLeftButton = new System.Windows.Forms.Button();
            this.StageMoveRightButton = new System.Windows.Forms.Button();
            this.StageMoveForwardButton = new System.Windows.Forms.Button();
            this.StageMoveBackButton = new System.Windows.Forms.Button();
            this.StageMoveUpButton = new System.Windows.Forms.Button();
            this.StageMoveDownButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.XyzCoOrdinatesLabel = new System.Windows.Forms.Label();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.StageDeltaNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ButtonRepeatTimer = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StageDeltaNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // StageMoveLeftButton
            // 
            this.StageMoveLeftButton.BackColor = System.Drawing.Color.Transparent;
            this.StageMoveLeftButton.BackgroundImage = global::PreCollectApp.Properties.Resources._112_LeftArrowShort_Grey_24x24_72;
            this.StageMoveLeftButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.StageMoveLeftButton.FlatAppearance.BorderSize = 0;
            this.StageMoveLeftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StageMoveLeftButton.ForeColor = System.Drawing.Color.Transparent;
            this.StageMoveLeftButton.Location = new System.Drawing.Point(3, 126);
            this.StageMoveLeftButton.Name = "StageMoveLeftButton";
            this.StageMoveLeftButton.Size = new System.Drawing.Size(40, 34);
            this.StageMoveLeftButton.TabIndex = 0;
            this.StageMoveLeftButton.UseVisualStyleBackColor = false;
            this.StageMoveLeftButton.Click += new System.EventHandler(this.StageMoveLeftButtonClick);
            this.StageMoveLeftButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseDown);
            this.StageMoveLeftButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseUp);
            // 
            // StageMoveRightButton
            // 
            this.StageMoveRightButton.BackColor = System.Drawing.Color.Transparent;
            this.StageMoveRightButton.BackgroundImage = global::PreCollectApp.Properties.Resources._112_RightArrowShort_Grey_24x24_72;
            this.StageMoveRightButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.StageMoveRightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StageMoveRightButton.ForeColor = System.Drawing.Color.Transparent;
            this.StageMoveRightButton.Location = new System.Drawing.Point(384, 125);
            this.StageMoveRightButton.Name = "StageMoveRightButton";
            this.StageMoveRightButton.Size = new System.Drawing.Size(37, 34);
            this.StageMoveRightButton.TabIndex = 1;
            this.StageMoveRightButton.UseVisualStyleBackColor = false;
            this.StageMoveRightButton.Click += new System.EventHandler(this.StageMoveRightButtonClick);
            this.StageMoveRightButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseDown);
            this.StageMoveRightButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseUp);
            // 
            // StageMoveForwardButton
            // 
            this.StageMoveForwardButton.BackColor = System.Drawing.Color.Transparent;
            this.StageMoveForwardButton.BackgroundImage = global::PreCollectApp.Properties.Resources._112_DownArrowShort_Grey_24x24_72;
            this.StageMoveForwardButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.StageMoveForwardButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StageMoveForwardButton.ForeColor = System.Drawing.Color.Transparent;
            this.StageMoveForwardButton.Location = new System.Drawing.Point(197, 265);
            this.StageMoveForwardButton.Name = "StageMoveForwardButton";
            this.StageMoveForwardButton.Size = new System.Drawing.Size(37, 35);
            this.StageMoveForwardButton.TabIndex = 2;
            this.StageMoveForwardButton.UseVisualStyleBackColor = false;
            this.StageMoveForwardButton.Click += new System.EventHandler(this.StageMoveForwardButtonClick);
            this.StageMoveForwardButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseDown);
            this.StageMoveForwardButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseUp);
            // 
            // StageMoveBackButton
            // 
            this.StageMoveBackButton.BackColor = System.Drawing.Color.Transparent;
            this.StageMoveBackButton.BackgroundImage = global::PreCollectApp.Properties.Resources._112_UpArrowShort_Grey_24x24_72;
            this.StageMoveBackButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.StageMoveBackButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StageMoveBackButton.ForeColor = System.Drawing.Color.Transparent;
            this.StageMoveBackButton.Location = new System.Drawing.Point(197, 0);
            this.StageMoveBackButton.Name = "StageMoveBackButton";
            this.StageMoveBackButton.Size = new System.Drawing.Size(37, 34);
            this.StageMoveBackButton.TabIndex = 3;
            this.StageMoveBackButton.UseVisualStyleBackColor = false;
            this.StageMoveBackButton.Click += new System.EventHandler(this.StageMoveBackButtonClick);
            this.StageMoveBackButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseDown);
            this.StageMoveBackButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseUp);
            // 
            // StageMoveUpButton
            // 
            this.StageMoveUpButton.BackColor = System.Drawing.SystemColors.Control;
            this.StageMoveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StageMoveUpButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.StageMoveUpButton.Image = global::PreCollectApp.Properties.Resources._112_UpArrowShort_Grey_24x24_72;
            this.StageMoveUpButton.Location = new System.Drawing.Point(3, 36);
            this.StageMoveUpButton.Name = "StageMoveUpButton";
            this.StageMoveUpButton.Size = new System.Drawing.Size(36, 34);
            this.StageMoveUpButton.TabIndex = 4;
            this.StageMoveUpButton.UseVisualStyleBackColor = false;
            this.StageMoveUpButton.Click += new System.EventHandler(this.StageMoveUpButtonClick);
            this.StageMoveUpButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseDown);
            this.StageMoveUpButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseUp);
            // 
            // StageMoveDownButton
            // 
            this.StageMoveDownButton.BackColor = System.Drawing.SystemColors.Control;
            this.StageMoveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StageMoveDownButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.StageMoveDownButton.Image = global::PreCollectApp.Properties.Resources._112_DownArrowShort_Grey_24x24_72;
            this.StageMoveDownButton.Location = new System.Drawing.Point(3, 71);
            this.StageMoveDownButton.Name = "StageMoveDownButton";
            this.StageMoveDownButton.Size = new System.Drawing.Size(36, 34);
            this.StageMoveDownButton.TabIndex = 5;
            this.StageMoveDownButton.UseVisualStyleBackColor = false;
            this.StageMoveDownButton.Click += new System.EventHandler(this.StageMoveDownButtonClick);
            this.StageMoveDownButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseDown);
            this.StageMoveDownButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StageMoveButtonMouseUp);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(433, 353);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Image";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.414239F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 91.58576F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(427, 334);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::PreCollectApp.Properties.Resources.wii_chip;
            this.panel1.Controls.Add(this.StageMoveForwardButton);
            this.panel1.Controls.Add(this.StageMoveLeftButton);
            this.panel1.Controls.Add(this.StageMoveBackButton);
            this.panel1.Controls.Add(this.StageMoveRightButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(421, 300);
            this.panel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 57.75657F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 42.24343F));
            this.tableLayoutPanel2.Controls.Add(this.XyzCoOrdinatesLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.hScrollBar1, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(421, 22);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // XyzCoOrdinatesLabel
            // 
            this.XyzCoOrdinatesLabel.AutoSize = true;
            this.XyzCoOrdinatesLabel.Location = new System.Drawing.Point(5, 2);
            this.XyzCoOrdinatesLabel.Name = "XyzCoOrdinatesLabel";
            this.XyzCoOrdinatesLabel.Size = new System.Drawing.Size(90, 13);
            this.XyzCoOrdinatesLabel.TabIndex = 5;
            this.XyzCoOrdinatesLabel.Text = "XYZ Co-ordinates";
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hScrollBar1.Location = new System.Drawing.Point(243, 2);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(176, 18);
            this.hScrollBar1.TabIndex = 6;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.StageMoveUpButton);
            this.groupBox2.Controls.Add(this.StageMoveDownButton);
            this.groupBox2.Location = new System.Drawing.Point(442, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(61, 116);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Stage Height";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.StageDeltaNumericUpDown);
            this.groupBox4.Location = new System.Drawing.Point(442, 130);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(61, 80);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Delta";
            // 
            // StageDeltaNumericUpDown
            // 
            this.StageDeltaNumericUpDown.DecimalPlaces = 2;
            this.StageDeltaNumericUpDown.Location = new System.Drawing.Point(6, 31);
            this.StageDeltaNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.StageDeltaNumericUpDown.Name = "StageDeltaNumericUpDown";
            this.StageDeltaNumericUpDown.Size = new System.Drawing.Size(49, 20);
            this.StageDeltaNumericUpDown.TabIndex = 0;
            this.StageDeltaNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.StageDeltaNumericUpDown.ValueChanged += new System.EventHandler(this.StageDeltaNumericUpDownValueChanged);
            // 
            // ButtonRepeatTimer
            // 
            this.ButtonRepeatTimer.Interval = 300;
            this.ButtonRepeatTimer.Tick += new System.EventHandler(this.ButtonRepeatTimerTick);
            // 
            // PreCollectMicroscopeStageControlView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox4);
            this.Name = "PreCollectMicroscopeStageControlView";
            this.Size = new System.Drawing.Size(581, 421);
            this.Load += new System.EventHandler(this.PreCollectMicroscopeStageControlViewLoad);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.StageDeltaNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button StageMoveLeftButton;
        private System.Windows.Forms.Button StageMoveRightButton;
        private System.Windows.Forms.Button StageMoveForwardButton;
        private System.Windows.Forms.Button StageMoveBackButton;
        private System.Windows.Forms.Button StageMoveUpButton;
        private System.Windows.Forms.Button StageMoveDownButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.NumericUpDown StageDeltaNumericUpDown;
        private System.Windows.Forms.Label XyzCoOrdinatesLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.Timer ButtonRepeatTimer;
    }
}
