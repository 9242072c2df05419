namespace PreCollectApp.View {
  partial class PreCollectImagingParametersView {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.richTextBox1 = new System.Windows.Forms.RichTextBox();
      this.CollectButton = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.SingleFileRadioButton = new System.Windows.Forms.RadioButton();
      this.SetButton = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.AggregatePixelsComboBox = new System.Windows.Forms.ComboBox();
      this.MultiFileRadioButton = new System.Windows.Forms.RadioButton();
      this.label2 = new System.Windows.Forms.Label();
      this.HorizontalTilesTextBox = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.VerticalTilesTextBox = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.HorizontalFilesTextBox = new System.Windows.Forms.TextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.VerticalFilesTextBox = new System.Windows.Forms.TextBox();
      this.MosaicDatabaseDirectoryTextBox = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // richTextBox1
      // 
      this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.richTextBox1.Location = new System.Drawing.Point(32, 17);
      this.richTextBox1.Name = "richTextBox1";
      this.richTextBox1.Size = new System.Drawing.Size(536, 123);
      this.richTextBox1.TabIndex = 0;
      this.richTextBox1.Text = "";
      // 
      // CollectButton
      // 
      this.CollectButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.CollectButton.Location = new System.Drawing.Point(516, 146);
      this.CollectButton.Name = "CollectButton";
      this.CollectButton.Size = new System.Drawing.Size(52, 30);
      this.CollectButton.TabIndex = 1;
      this.CollectButton.Text = "Get";
      this.CollectButton.UseVisualStyleBackColor = true;
      this.CollectButton.Click += new System.EventHandler(this.CollectButtonClick);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.MosaicDatabaseDirectoryTextBox);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Controls.Add(this.VerticalFilesTextBox);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.HorizontalFilesTextBox);
      this.groupBox1.Controls.Add(this.VerticalTilesTextBox);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.HorizontalTilesTextBox);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.MultiFileRadioButton);
      this.groupBox1.Controls.Add(this.AggregatePixelsComboBox);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.SingleFileRadioButton);
      this.groupBox1.Location = new System.Drawing.Point(32, 146);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(421, 201);
      this.groupBox1.TabIndex = 2;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Imaging";
      // 
      // SingleFileRadioButton
      // 
      this.SingleFileRadioButton.AutoSize = true;
      this.SingleFileRadioButton.Checked = true;
      this.SingleFileRadioButton.Location = new System.Drawing.Point(31, 55);
      this.SingleFileRadioButton.Name = "SingleFileRadioButton";
      this.SingleFileRadioButton.Size = new System.Drawing.Size(108, 17);
      this.SingleFileRadioButton.TabIndex = 0;
      this.SingleFileRadioButton.TabStop = true;
      this.SingleFileRadioButton.Text = "Single File Output";
      this.SingleFileRadioButton.UseVisualStyleBackColor = true;
      // 
      // SetButton
      // 
      this.SetButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.SetButton.Location = new System.Drawing.Point(516, 176);
      this.SetButton.Name = "SetButton";
      this.SetButton.Size = new System.Drawing.Size(52, 30);
      this.SetButton.TabIndex = 3;
      this.SetButton.Text = "Set";
      this.SetButton.UseVisualStyleBackColor = true;
      this.SetButton.Click += new System.EventHandler(this.SetButtonClick);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(28, 30);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(144, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Number of Pixels Aggregated";
      // 
      // AggregatePixelsComboBox
      // 
      this.AggregatePixelsComboBox.FormattingEnabled = true;
      this.AggregatePixelsComboBox.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "16",
            "256",
            "1024",
            "4096"});
      this.AggregatePixelsComboBox.Location = new System.Drawing.Point(178, 27);
      this.AggregatePixelsComboBox.Name = "AggregatePixelsComboBox";
      this.AggregatePixelsComboBox.Size = new System.Drawing.Size(76, 21);
      this.AggregatePixelsComboBox.TabIndex = 2;
      // 
      // MultiFileRadioButton
      // 
      this.MultiFileRadioButton.AutoSize = true;
      this.MultiFileRadioButton.Location = new System.Drawing.Point(242, 55);
      this.MultiFileRadioButton.Name = "MultiFileRadioButton";
      this.MultiFileRadioButton.Size = new System.Drawing.Size(137, 17);
      this.MultiFileRadioButton.TabIndex = 3;
      this.MultiFileRadioButton.Text = "Multifile Mosaic Dataset";
      this.MultiFileRadioButton.UseVisualStyleBackColor = true;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(46, 117);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(67, 13);
      this.label2.TabIndex = 4;
      this.label2.Text = "Vertical Tiles";
      // 
      // HorizontalTilesTextBox
      // 
      this.HorizontalTilesTextBox.Location = new System.Drawing.Point(131, 87);
      this.HorizontalTilesTextBox.Name = "HorizontalTilesTextBox";
      this.HorizontalTilesTextBox.Size = new System.Drawing.Size(70, 20);
      this.HorizontalTilesTextBox.TabIndex = 5;
      this.HorizontalTilesTextBox.Text = "1";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(46, 90);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(79, 13);
      this.label3.TabIndex = 6;
      this.label3.Text = "Horizontal Tiles";
      // 
      // VerticalTilesTextBox
      // 
      this.VerticalTilesTextBox.Location = new System.Drawing.Point(131, 113);
      this.VerticalTilesTextBox.Name = "VerticalTilesTextBox";
      this.VerticalTilesTextBox.Size = new System.Drawing.Size(70, 20);
      this.VerticalTilesTextBox.TabIndex = 7;
      this.VerticalTilesTextBox.Text = "1";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(255, 90);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(78, 13);
      this.label4.TabIndex = 9;
      this.label4.Text = "Horizontal Files";
      // 
      // HorizontalFilesTextBox
      // 
      this.HorizontalFilesTextBox.Location = new System.Drawing.Point(340, 87);
      this.HorizontalFilesTextBox.Name = "HorizontalFilesTextBox";
      this.HorizontalFilesTextBox.Size = new System.Drawing.Size(70, 20);
      this.HorizontalFilesTextBox.TabIndex = 8;
      this.HorizontalFilesTextBox.Text = "1";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(255, 117);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(66, 13);
      this.label5.TabIndex = 11;
      this.label5.Text = "Vertical Files";
      // 
      // VerticalFilesTextBox
      // 
      this.VerticalFilesTextBox.Location = new System.Drawing.Point(340, 114);
      this.VerticalFilesTextBox.Name = "VerticalFilesTextBox";
      this.VerticalFilesTextBox.Size = new System.Drawing.Size(70, 20);
      this.VerticalFilesTextBox.TabIndex = 10;
      this.VerticalFilesTextBox.Text = "1";
      // 
      // MosaicDatabaseDirectoryTextBox
      // 
      this.MosaicDatabaseDirectoryTextBox.Location = new System.Drawing.Point(49, 164);
      this.MosaicDatabaseDirectoryTextBox.Name = "MosaicDatabaseDirectoryTextBox";
      this.MosaicDatabaseDirectoryTextBox.Size = new System.Drawing.Size(330, 20);
      this.MosaicDatabaseDirectoryTextBox.TabIndex = 12;
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(46, 148);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(166, 13);
      this.label6.TabIndex = 13;
      this.label6.Text = "Mosaic Database Directory Name";
      // 
      // PreCollectImagingParametersView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.SetButton);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.CollectButton);
      this.Controls.Add(this.richTextBox1);
      this.Name = "PreCollectImagingParametersView";
      this.Size = new System.Drawing.Size(599, 400);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.RichTextBox richTextBox1;
    private System.Windows.Forms.Button CollectButton;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton MultiFileRadioButton;
    private System.Windows.Forms.ComboBox AggregatePixelsComboBox;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.RadioButton SingleFileRadioButton;
    private System.Windows.Forms.Button SetButton;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.TextBox VerticalFilesTextBox;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox HorizontalFilesTextBox;
    private System.Windows.Forms.TextBox VerticalTilesTextBox;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox HorizontalTilesTextBox;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.TextBox MosaicDatabaseDirectoryTextBox;
  }
}
