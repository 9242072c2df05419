using System.ComponentModel;
using System.Windows.Forms;
using Peltetec.FTIR.Common;
using Peltetec.FTIR.MethodEditorUI.Properties;

namespace Peltetec.FTIR.MethodEditorUI
{
    partial class SetupPageScanType
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupPageScanType));
            this.editTransformButton = new System.Windows.Forms.Button();
            this.ScanTypeLV = new global::Peltetec.FTIR.Common.MyListView();
            this.checkedHeader = new System.Windows.Forms.ColumnHeader();
            this.transformNameHeader = new System.Windows.Forms.ColumnHeader();
            this.descriptionHeader = new System.Windows.Forms.ColumnHeader();
            this.label43 = new System.Windows.Forms.Label();
            this.userControlHeaderText1 = new Peltetec.FTIR.MethodEditorUI.HeaderTextControl();
            this.SetToDefaultButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // editTransformButton
            // 
            resources.ApplyResources(this.editTransformButton, "editTransformButton");
            this.editTransformButton.Name = "editTransformButton";
            this.editTransformButton.UseVisualStyleBackColor = true;
            this.editTransformButton.Click += new System.EventHandler(this.EditTransformButtonClick);
            // 
            // ScanTypeLV
            // 
            resources.ApplyResources(this.ScanTypeLV, "ScanTypeLV");
            this.ScanTypeLV.BackColor = System.Drawing.SystemColors.Window;
            this.ScanTypeLV.CheckBoxes = true;
            this.ScanTypeLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.checkedHeader,
            this.transformNameHeader,
            this.descriptionHeader});
            this.ScanTypeLV.DoubleClickDoesCheck = false;
            this.ScanTypeLV.FullRowSelect = true;
            this.ScanTypeLV.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ScanTypeLV.MultiSelect = false;
            this.ScanTypeLV.Name = "ScanTypeLV";
            this.ScanTypeLV.ShowItemToolTips = true;
            this.ScanTypeLV.UseCompatibleStateImageBehavior = false;
            this.ScanTypeLV.View = System.Windows.Forms.View.Details;
            this.ScanTypeLV.ItemActivate += new System.EventHandler(this.ScanTypeLvItemActivate);
            this.ScanTypeLV.SelectedIndexChanged += new System.EventHandler(this.ScanTypeLvSelectedIndexChanged);
            this.ScanTypeLV.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(ScanTypeLV_ItemCheck);
            // 
            // checkedHeader
            // 
            this.checkedHeader.Text = global::Peltetec.FTIR.MethodEditorUI.Properties.Resources.SetupDlg_PageTip_BG;
            resources.ApplyResources(this.checkedHeader, "checkedHeader");
            // 
            // transformNameHeader
            // 
            resources.ApplyResources(this.transformNameHeader, "transformNameHeader");
            // 
            // descriptionHeader
            // 
            resources.ApplyResources(this.descriptionHeader, "descriptionHeader");
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // userControlHeaderText1
            // 
            this.userControlHeaderText1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.userControlHeaderText1, "userControlHeaderText1");
            this.userControlHeaderText1.headerText = "Custom Scan Type";
            this.userControlHeaderText1.Name = "userControlHeaderText1";
            this.userControlHeaderText1.ShowUnderline = true;
            this.userControlHeaderText1.TabStop = false;
            // 
            // SetToDefaultButton
            // 
            resources.ApplyResources(this.SetToDefaultButton, "SetToDefaultButton");
            this.SetToDefaultButton.Name = "SetToDefaultButton";
            this.SetToDefaultButton.UseVisualStyleBackColor = true;
            this.SetToDefaultButton.Click += new System.EventHandler(this.SetToDefaultButtonClick);
            // 
            // SetupPageScanType
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SetToDefaultButton);
            this.Controls.Add(this.editTransformButton);
            this.Controls.Add(this.ScanTypeLV);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.userControlHeaderText1);
            this.Name = "SetupPageScanType";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private HeaderTextControl userControlHeaderText1;
        private MyListView ScanTypeLV;
        private ColumnHeader checkedHeader;
        private ColumnHeader transformNameHeader;
        private ColumnHeader descriptionHeader;
        private Label label43;
        private Button editTransformButton;
        private Button SetToDefaultButton;
    }
}
