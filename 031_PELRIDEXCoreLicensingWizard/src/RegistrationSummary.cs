/*
 * Shows registration instructions in a read-only rich text box, with quoted passages in bold. From
 * there the user can print them as a one-column report, browse for the values file or open
 * localized help. The constructor builds the formatted text once. Printing turns each text line
 * into a OneColumn row; the page handler walks the lines with the linesPrinted counter and resets
 * it after the last page.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using PELRIDEX.Printing.SimpleReport;
using PELRIDEX.Core.Licensing.Shared;


namespace PELRIDEX.Core.Licensing.Wizard
{
	public class RegistrationSummary : Form
	{
		private bool webInstructionsMode;
		private readonly LanguageHelper mLangHelper;

		public RegistrationSummary(string instructions)
		{
			InitializeComponent();
			mLangHelper = new LanguageHelper(Application.StartupPath);
			bool wasAQuotationMark = false;

			summaryRichTextBox.Clear();
			summaryRichTextBox.SelectionColor = Color.Black;
			for (int i = 0; i < instructions.Length; i++)
			{
				char c = instructions[i];

				// Quote marks are not shown; each one toggles bold for what follows, so Key: "ABC"
				// shows ABC in bold.
				if (c == '"')
				{
					wasAQuotationMark = !wasAQuotationMark;
					continue;
				}

				if (!wasAQuotationMark)
				{
					summaryRichTextBox.SelectionFont = new Font(FontFamily.GenericSansSerif, 8.25f);
				}
				else
				{
					summaryRichTextBox.SelectionFont = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Bold);
				}

				// A carriage return before a line feed is dropped so the pair becomes one newline;
				// a lone one is kept, and one at the very end is dropped.
				if (c == '\r')
				{
					if (i < instructions.Length - 1)
					{
						if (instructions[i + 1] != '\n')
						{
							summaryRichTextBox.AppendText(c.ToString());
						}
					}
				}
				else
				{
					summaryRichTextBox.AppendText(c.ToString());
				}
			}
		}

		public bool WebInstructionsMode
		{
			get { return webInstructionsMode; }
			// The offline-help link and the open-values-file button appear only in
			// web-instructions mode.
			set
			{
				webInstructionsMode = value;
				noInternetConnectionLinkLabel.Visible = value;
                openButton.Visible = value;			
			}
		}

		private int linesPrinted = 0;
		private int linesToPrint = 0;
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void printButton_Click(object sender, EventArgs e)
		{
            PELRIDEX.Printing.SimpleReport.ReportDocument report = new PELRIDEX.Printing.SimpleReport.ReportDocument();

			report.Title = this.Text;
			report.SubTitleLeft = DateTime.Now.ToString();
			report.FooterLeft = "Confidential";
			report.Font = new Font("Ariel", 12, FontStyle.Bold);
			report.DefaultPageSettings.Margins = new Margins(80, 100, 80, 80);	//This is in hundredths of na inch
			// Kept for the page handler, which prints up to this count.
			linesToPrint = summaryRichTextBox.Lines.Length;
			report.AutoDiscover = true;
			report.PrintDottedLine = false;
			ArrayList data = CreateData();
			report.DataSource = data;
			report.PrintReport();
		}

		private void AddFilesForFaxing(ArrayList list)
		{
			// A PrintingOn command goes first, then one row per line of the values file, or a
			// single not-found row.
			Command cmd = new Command();
			cmd.ExecuteCommandType = Command.CommandType.PrintingOn;
			list.Add(cmd);

			string filename = RegistrationConstants.VALUES_XML_FILE_PATH;
			if (File.Exists(filename))
			{
				StreamReader outfile = File.OpenText(filename);
				string line;
				while ((line = outfile.ReadLine()) != null)
				{
					list.Add(new OneColumn(line));
				}
			}
			else
			{
				list.Add(new OneColumn(filename + " not found."));
			}
		}

		private ArrayList CreateData()
		{
			ArrayList list = new ArrayList();
			foreach (string line in summaryRichTextBox.Lines)
			{
				string newLine = line.Replace("\t", "    ");
				list.Add(new OneColumn(newLine));
			}
			return list;
		}
		
		private void report_PrintPageBodyStart(object sender, ReportPageEventArgs e)
		{
			while (linesPrinted < linesToPrint)
			{
				string line = summaryRichTextBox.Lines[linesPrinted];
				// Finds the line by its first occurrence in the text and uses the font of its
				// first character, so bold text prints bold.
				int indexToLine = summaryRichTextBox.Text.IndexOf(line);
				summaryRichTextBox.Select(indexToLine, 1);
				e.TextFont = summaryRichTextBox.SelectionFont;
				e.WriteLineWrap(line);
				
				linesPrinted++;
				// EndOfPage(1) stops when another line will not fit; HasMorePages then requests a
				// page that resumes at linesPrinted.
				if (e.EndOfPage(1))
				{
					break;
				}
			}
			if (linesPrinted < linesToPrint)
			{
				e.HasMorePages = true;
			}
			else
			{
				// Reset after the last page so the next print starts from the top.
				linesPrinted = 0;
			}
		}

		#region Components
		private Button cancelButton;
		private readonly Container components;
		private Button okButton;
		private LinkLabel noInternetConnectionLinkLabel;
		private RichTextBox summaryRichTextBox;
		private Button printButton;
		private OpenFileDialog valuesXMLOpenFolderDialog;
		private Button openButton;
		private bool mPrintFilesForFaxing;
		private HelpProvider regSummaryHelpProvider;
		#endregion

		#region Windows Form Designer generated code
		private void valuesXMLOpenButton_Click(object sender, EventArgs e)
		{
			// Reset restores the dialog defaults before the start folder is set.
			valuesXMLOpenFolderDialog.Reset();
			valuesXMLOpenFolderDialog.InitialDirectory =
                RegistrationConstants.PRODUCT_DIR_PATH;
			valuesXMLOpenFolderDialog.ShowDialog();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationSummary));
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.summaryRichTextBox = new System.Windows.Forms.RichTextBox();
			this.printButton = new System.Windows.Forms.Button();
			this.valuesXMLOpenFolderDialog = new System.Windows.Forms.OpenFileDialog();
			this.openButton = new System.Windows.Forms.Button();
			this.noInternetConnectionLinkLabel = new System.Windows.Forms.LinkLabel();
			this.regSummaryHelpProvider = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			// 
			// summaryRichTextBox
			// 
			this.summaryRichTextBox.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.summaryRichTextBox, "summaryRichTextBox");
			this.summaryRichTextBox.Name = "summaryRichTextBox";
			this.summaryRichTextBox.ReadOnly = true;
			// 
			// printButton
			// 
			resources.ApplyResources(this.printButton, "printButton");
			this.printButton.Name = "printButton";
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			// 
			// valuesXMLOpenFolderDialog
			// 
			this.valuesXMLOpenFolderDialog.FileName = "values.xml";
			// 
			// openButton
			// 
			resources.ApplyResources(this.openButton, "openButton");
			this.openButton.Name = "openButton";
			this.openButton.UseVisualStyleBackColor = true;
			this.openButton.Click += new System.EventHandler(this.valuesXMLOpenButton_Click);
			// 
			// noInternetConnectionLinkLabel
			// 
			resources.ApplyResources(this.noInternetConnectionLinkLabel, "noInternetConnectionLinkLabel");
			this.regSummaryHelpProvider.SetHelpKeyword(this.noInternetConnectionLinkLabel, resources.GetString("noInternetConnectionLinkLabel.HelpKeyword"));
			this.regSummaryHelpProvider.SetHelpNavigator(this.noInternetConnectionLinkLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("noInternetConnectionLinkLabel.HelpNavigator"))));
			this.noInternetConnectionLinkLabel.Name = "noInternetConnectionLinkLabel";
			this.regSummaryHelpProvider.SetShowHelp(this.noInternetConnectionLinkLabel, ((bool)(resources.GetObject("noInternetConnectionLinkLabel.ShowHelp"))));
			this.noInternetConnectionLinkLabel.TabStop = true;
			this.noInternetConnectionLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.noInternetConnectionLinkLabel_LinkClicked);
			// 
			// regSummaryHelpProvider
			// 
			resources.ApplyResources(this.regSummaryHelpProvider, "regSummaryHelpProvider");
			// 
			// RegistrationSummary
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.cancelButton;
			this.ControlBox = false;
			this.Controls.Add(this.openButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.noInternetConnectionLinkLabel);
			this.Controls.Add(this.printButton);
			this.Controls.Add(this.summaryRichTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.regSummaryHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.regSummaryHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegistrationSummary";
			this.regSummaryHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void noInternetConnectionLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Uses the help file for the current language and copies the link's keyword to the
			// form. Sending F1 then makes the provider open help at that topic.
			regSummaryHelpProvider.HelpNamespace = mLangHelper.GetLangHelpFilePath();
			string keyword = regSummaryHelpProvider.GetHelpKeyword(noInternetConnectionLinkLabel);
			regSummaryHelpProvider.SetHelpKeyword(this, keyword);
			SendKeys.Send("{F1}");
		}
	}

	/// <summary>
	/// Wraps one text line as a report row; the attribute on Line marks it as the printed column.
	/// </summary>
	class OneColumn
	{
		private string mLine;

		public OneColumn(string theLine)
		{
			mLine = theLine;
		}
		#region Properties
		[AddColumnSimpleReportAttribute("","", true, 1)]
		public string Line
		{
			get { return mLine; }
			set { mLine = value; }
		}
		#endregion
	}


}
