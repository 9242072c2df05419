/*
 * Builds a performance-validation report as one HTML string, then writes it out as an HTML file
 * and as a PDF. BuildReport appends three parts in order: a header read from a template file with
 * its placeholders filled, each selected measurement's report text, and a footer. It then fills
 * the placeholders that do not depend on any one test across the whole buffer. The HTML copy has
 * its PageBreak tags removed. The PDF copy turns hr and PageBreak tags into marker paragraphs,
 * which WriteToPdf recognises while it adds the output of iTextSharp's HTML parser to the
 * document. MyPageEvents stamps "Page N of" on each page and writes the total into a shared
 * template when the document closes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using System.Security.Principal;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;

using NLog;

using Peltetec.FTIR.ApplicationDirectories;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// Settings passed to the ReportWriter constructor. CustomConfigSystem and FactoryReport add
    /// the "C" and "F" suffixes to template names, and CustomConfigSystem also blanks pass/fail
    /// text. TropicalSystem adds a footnote. ReportFolder receives the output files and holds
    /// Lancer Params.txt.
    /// </summary>
    public class ReportWriterData
    {
        public bool TropicalSystem;
        public bool CustomConfigSystem;
        public string InstrumentModel;
        public string SerialNumber;
        public string DataVersionNumber;
        public string ReportFolder;
        public bool FactoryReport;
    }

    public class ReportWriter
    {
        private readonly ReportWriterData reportWriterData;
        /// <summary>
        /// The caller must assign this before calling BuildReport. The constructor never sets it,
        /// and a foreach over a null list throws NullReferenceException.
        /// </summary>
        public List<PerformanceValidationMeasurement> mSelectedMeasurements;
        /// <summary>
        /// Captured once when the writer is created, using the current culture's format, so the
        /// header's %ReportTime% and the PDF footer show the same text.
        /// </summary>
        private readonly string currentTime = DateTime.Now.ToString();
        /// <summary>
        /// FilterToPdf puts this marker in its own paragraph in place of each hr tag, and
        /// WriteToPdf swaps that paragraph for a struck-through line of spaces.
        /// </summary>
        const string HORIZONTAL_RULE = "%HorizontalRule%";
        /// <summary>
        /// A paragraph whose whole content is this marker becomes a new page in the PDF;
        /// FilterToPdf creates such paragraphs from PageBreak tags.
        /// </summary>
        const string PAGE_BREAK = "%PageBreak%";
        private static readonly Logger logger = LogManager.GetLogger("PerformanceValidation");

        public ReportWriter(ReportWriterData reportWriterData)
        {
            this.reportWriterData = reportWriterData;
        }

        /// <summary>
        /// Order matters: the header, test sections and footer must all be in the buffer before
        /// TransferTestIndependentDataToReport runs, because its placeholders may appear in any of
        /// them. The HTML file is written before the PDF, whose viewer falls back to it.
        /// </summary>
        public void BuildReport(string fileName)
        {
            var report = new StringBuilder();

            AppendHeader(report);

            foreach (PerformanceValidationMeasurement test in mSelectedMeasurements)
            {
                // Built the same way as the header suffix in GetHeaderFileName, giving "", "C",
                // "F" or "CF", and passed to each test's GetReportText.
                string reportTestName = "";
                if (reportWriterData.CustomConfigSystem)
                {
                    reportTestName += "C";
                }
                if (reportWriterData.FactoryReport)
                {
                    reportTestName += "F";
                }
                report.AppendLine(test.GetReportText(reportTestName));
            }
            AppendFooter(report);

            // The header has already had %ResultsDirectory% set to ReportFolder, so the
            // replacement done here only reaches occurrences left in test sections or the footer.
            TransferTestIndependentDataToReport(report);

            // The HTML and PDF writers get the same assembled string and each applies its own
            // filter. The PDF step can fall back to opening the HTML file, so the HTML file is
            // written first.
            WriteToHtml(report.ToString(), fileName);
            WriteToPdf(report.ToString(), fileName);
        }

        private string GetHeaderFileName()
        {
            // For example, with both flags set the name is SpecificationFilePath plus
            // \HeaderCF.html, and with neither flag set it is \Header.html.
            string headerFileName = XSpecifications.SpecificationFilePath + @"\Header";
            if (reportWriterData.CustomConfigSystem)
            {
                headerFileName += "C";
            }
            if (reportWriterData.FactoryReport)
            {
                headerFileName += "F";
            }
            headerFileName += ".html";

            // The fallback is not checked for existence; if Header.html is missing too, the
            // StreamReader in AppendHeader throws and BuildReport stops.
            if (!File.Exists(headerFileName))
            {
                // In case the header file for factory or custom does not exist, revert to default
                headerFileName = XSpecifications.SpecificationFilePath + @"\Header.html";
            }

            return headerFileName;
        }

        private void AppendHeader(StringBuilder report)
        {
            // The template's content goes inside BODY; AppendFooter writes the matching closing
            // tags.
            report.AppendLine("<HTML>");
            report.AppendLine("<HEAD/>");
            report.AppendLine("<BODY>");

            StreamReader streamReader = new StreamReader(GetHeaderFileName());
            string fileData = streamReader.ReadToEnd();
            streamReader.Close();

            StringBuilder header = new StringBuilder(fileData);
            header.Replace("%InstrumentModel%", reportWriterData.InstrumentModel);
            header.Replace("%SerialNumber%", reportWriterData.SerialNumber);
            header.Replace("%SoftwareVersionNumber%", ResolutionVersionNumber.GetVersionNumber());
            header.Replace("%DataVersionNumber%", reportWriterData.DataVersionNumber);
            header.Replace("%ReportTime%", currentTime);
            header.Replace("%User%", WindowsIdentity.GetCurrent().Name);
            header.Replace("%ResultsDirectory%", reportWriterData.ReportFolder);
            // CreateReportSummary iterates mSelectedMeasurements, so the list must be set before
            // this point.
            header.Replace("%ReportSummary%", CreateReportSummary());

            report.AppendLine(header.ToString());
        }

        private string CreateReportSummary()
        {
            StringBuilder reportSummary = new StringBuilder();

            reportSummary.AppendLine("<TABLE>");
            // Custom-configuration systems show a blank overall result, and their per-test
            // pass/fail strings are blanked below, so no verdict appears anywhere in the summary.
            if (reportWriterData.CustomConfigSystem)
            {
                reportSummary.AppendLine("<tr>" +
                                            "<td>" + "<strong>" + "Overall result" + "</strong>" + "</td>" +
                                            "<td>" + "<strong>" + " " + "</strong>" + "</td>" +
                                            "</tr>");
            }
            else
            {
                reportSummary.AppendLine("<tr>" +
                            "<td>" + "<strong>" + "Overall result" + "</strong>" + "</td>" +
                            "<td>" + "<strong>" + CalcOverallResult() + "</strong>" + "</td>" +
                            "</tr>");
            }
            reportSummary.AppendLine("</TABLE>");
            reportSummary.AppendLine("<HR />");
            reportSummary.AppendLine("<TABLE>");

            reportSummary.AppendLine("<tr>" +
                                     "<td>" + "<strong>" + "Test" + "</strong>" + "</td>" +
                                     "<td>" + "<strong>" + "Result" + "</strong>" + "</td>" +
                                     "</tr>");

            foreach (PerformanceValidationMeasurement test in mSelectedMeasurements)
            {
                // Each test's summary is placed between the Test/Result heading row and the
                // closing TABLE tag, so it is expected to consist of table rows.
                StringBuilder summary = new StringBuilder(test.GetReportSummary());

                if (reportWriterData.CustomConfigSystem)
                {
                    // Replace on a StringBuilder is case-sensitive and covers every occurrence, so
                    // only the exact resource strings become a space.
                    summary.Replace(Properties.Resources._Pass, " ");
                    summary.Replace(Properties.Resources._Fail, " ");
                }
                reportSummary.AppendLine(summary.ToString());
            }
            reportSummary.AppendLine("</TABLE>");

            return reportSummary.ToString();
        }
     
        private void AppendFooter(StringBuilder report)
        {
            // The tropical footnote is written after all test sections, just before the closing
            // tags.
            if (reportWriterData.TropicalSystem)
            {
                report.AppendLine("<BR />");
                report.AppendLine(Properties.Resources.TropicalReportFootNote);
            }
            report.AppendLine("</BODY>");
            report.AppendLine("</HTML>");
        }

        private void TransferTestIndependentDataToReport(StringBuilder report)
        {
            report.Replace("%SpecificationsDirectory%", XSpecifications.SpecificationFilePath);
            report.Replace("%FpaDescription%", GetFpaDescription());
            // With no measurements there is no folder to take, and any remaining
            // %ResultsDirectory% text stays as it is.
            if (mSelectedMeasurements.Count > 0)
            {
                // Only the first measurement's folder is used, even when several tests are
                // selected.
                report.Replace("%ResultsDirectory%", mSelectedMeasurements[0].GetBSPFolder);
            }
        }

        private string GetFpaDescription()
        {
            char[] delimiters = { '\t' };
            // When the file is missing the result is an empty string, so %FpaDescription%
            // disappears from the report.
            string file = reportWriterData.ReportFolder + @"\Lancer Params.txt";
            if (!File.Exists(file)) return ""; //file doesn't exist

            StringBuilder description;
            using (StreamReader sr = new StreamReader(file))
            {
                description = new StringBuilder();
                description.AppendLine("<TABLE>");

                try
                {
                    // ReadLine returns null at end of file; the pattern test both stops the loop
                    // on null and binds the line for use.
                    while (sr.ReadLine() is string sourceLine)
                        description.AppendLine(MakeTableRow(sourceLine, delimiters));
                }
                finally
                {
                    // Runs even if a read throws, but the exception still propagates out of the
                    // method after this.
                    description.AppendLine("</TABLE>");
                }
            }

            return description.ToString();
        }

        private string MakeTableRow(string S, char[] delimiters)
        {
            StringBuilder row = new StringBuilder();
            // With a count of 2, only the first tab splits the line: "Gain\t5\tx" gives "Gain" and
            // "5\tx". A line without a tab gives one element, and the second cell stays empty.
            string[] parsedParams = S.Split(delimiters, 2);
            row.Append("<tr>");
            row.Append("<td>");
            if (parsedParams.GetLength(0) > 0)
                row.Append(parsedParams[0]); //first part goes in 1st column
            row.Append("</td>");
            row.Append("<td>");
            if (parsedParams.GetLength(0) > 1)
                row.Append(parsedParams[1]); //(optional)second part -- 2nd column
            row.Append("</td>");
            row.Append("</tr>");

            return row.ToString();
        }

        /// <summary>
        /// Any exception is logged and shown instead of thrown.
        /// </summary>
        private void WriteToPdf(string report, string fileName)
        {
            try
            {
                report = FilterToPdf(report);
                string sPdfPathName = reportWriterData.ReportFolder + @"\" + fileName + ".pdf";
                Document doc = new Document();

                PdfWriter writer = null;
                // The footer text is three lines: report time, user name and report title.
                string footer = "Report Time " + currentTime + "\nReport printed by " + WindowsIdentity.GetCurrent().Name + "\nFT-IR Performance Test Report";
                Phrase ph = new Phrase(footer);
                ph.Font.Size = 6;

                // Starts at Yes so the loop runs at least once, and a successful open sets No to
                // end it. On an IOException the user is asked whether to retry, and No returns
                // without writing the PDF; the HTML file has already been written.
                DialogResult result = DialogResult.Yes;
                while(result == DialogResult.Yes)
                {
                    try
                    {
                        writer = PdfWriter.GetInstance(doc, new FileStream(sPdfPathName, FileMode.Create));
                        result = DialogResult.No;
                    }
                    catch (IOException)
                    {
                        result = MessageBox.Show("Could not open " + sPdfPathName + ". Try again?", "File Error", MessageBoxButtons.YesNo);
                        if (result != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                }

                // The page events are attached before doc.Open so that OnOpenDocument runs and
                // creates the font, content byte and template that OnEndPage relies on.
                MyPageEvents eventHandler = new MyPageEvents();
                // Keeps images in their place in the text flow instead of letting iTextSharp move
                // them to fit the page.
                writer.StrictImageSequence = true;
                writer.PageEvent = eventHandler;

                // The false argument means iTextSharp adds no page number of its own; MyPageEvents
                // draws the page numbers.
                HeaderFooter footerEvent = new HeaderFooter(ph, false);
                doc.Footer = footerEvent;

                doc.Open();

                TextReader reader = new StringReader(report);
                var al = HtmlWorker.ParseToList(reader, new StyleSheet());

                foreach (object o in al)
                {
                    // An exact type match, so only plain Paragraph objects are checked for the
                    // markers; subclasses are added unchanged.
                    if (o.GetType() == typeof(Paragraph))
                    {
                        Paragraph p = (Paragraph)o;

                        // The marker must be the paragraph's whole content, which FilterToPdf
                        // ensures by wrapping each marker in its own p element.
                        if (p.Content == PAGE_BREAK)
                        {
                            doc.NewPage();
                            continue;
                        }

                        if (p.Content == HORIZONTAL_RULE)
                        {
                            // Font style 8 is strikethrough, so the run of spaces is drawn as a
                            // horizontal line.
                            iTextSharp.text.Font f = FontFactory.GetFont("Helvetica", 12, 8);
                            // Helvetica's space is 278/1000 of the font size, about 3.34 points at
                            // 12 points. On a 595-point page with 36-point margins, the line gets
                            // floor(523 / 3.34) = 156 spaces.
                            float spaceWidth = f.BaseFont.GetWidthPoint(" ", 12);

                            float availableWidth = doc.PageSize.Width - doc.LeftMargin - doc.RightMargin;

                            StringBuilder spaces = new StringBuilder();
                            for (int i = 0; i < Math.Floor(availableWidth / spaceWidth); i++)
                            {
                                spaces.Append(" ");
                            }

                            Chunk lineChunk = new Chunk(spaces.ToString(), f);

                            Paragraph line = new Paragraph(lineChunk);
                            doc.Add(line);
                            continue;
                        }

                    }

                    // Every element that is not a marker paragraph is added as the parser produced
                    // it.
                    doc.Add((IElement)o);
                }

                reader.Close();
                doc.Close();

                // Tries the PDF in the shell's default viewer first, then the HTML file with the
                // same base name, and shows a message only when both fail.
                try
                {
                    OpenReport(sPdfPathName);
                }
                catch
                {
                    string sHtmlPathName = Path.ChangeExtension(sPdfPathName, "html");
                    try
                    {
                        OpenReport(sHtmlPathName);
                    }
                    catch
                    {
                        MessageBox.Show("Cannot display report. Please install a pdf or html viewer.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the PDF is logged and shown in a dialog rather than
                // passed to the caller.
                logger.ErrorException("ReportWriter.WriteToPdf(): Report failed to write.", ex);
                MessageBox.Show("Report failed to write.\n" + ex.Message, "Report Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void OpenReport(string pathName)
        {
            // Using shell execute with the open verb lets Windows choose the program by file
            // extension; Process.Start throws when no program is associated.
            ProcessStartInfo p = new ProcessStartInfo(pathName);
            p.UseShellExecute = true;
            p.Verb = "open";
            Process.Start(p);
        }

        private void WriteToHtml(string report, string fileName)
        {
            report = FilterToHtml(report);
            // An existing file with the same name is overwritten.
            TextWriter tw = new StreamWriter(reportWriterData.ReportFolder + @"\" + fileName + ".html");
            tw.Write(report);
            tw.Close();
        }

        private string FilterToHtml(string report)
        {
            StringBuilder filteredReport = new StringBuilder(report);
            // Removes PageBreak tags in two spellings, with any letter case, since the HTML viewer
            // has no use for them.
            ReplaceEx(filteredReport, "<PageBreak/>", "");
            ReplaceEx(filteredReport, "<PageBreak />", "");

            return filteredReport.ToString();
        }

        private string FilterToPdf(string report)
        {
            StringBuilder filteredReport = new StringBuilder(report);
            // Because ReplaceEx ignores case, the "<HR />" written by CreateReportSummary also
            // matches. Forms such as "<hr>" are left for the HTML parser.
            ReplaceEx(filteredReport, "<hr/>", "<p>" + HORIZONTAL_RULE + "</p>");
            ReplaceEx(filteredReport, "<hr />", "<p>" + HORIZONTAL_RULE + "</p>");
            ReplaceEx(filteredReport, "<PageBreak/>", "<p>" + PAGE_BREAK + "</p>");
            ReplaceEx(filteredReport, "<PageBreak />", "<p>" + PAGE_BREAK + "</p>");

            return filteredReport.ToString();
        }

        // Based on suggestion in Stack Overflow http://stackoverflow.com/questions/244531/is-there-an-alternative-to-string-replace-that-is-case-insensitive
        private static void ReplaceEx(StringBuilder original, string pattern, string replacement)
        {
            // Searches a lowercase shadow copy and applies the same remove and insert to both
            // strings, so positions stay aligned. For example, "A<HR />B" with pattern "<hr />"
            // becomes "A<p>%HorizontalRule%</p>B". Each search restarts at index 0, so a
            // replacement must not itself contain the pattern.
            string sOriginal = original.ToString().ToLower();
            string sPattern = pattern.ToLower();

            int count;
            do
            {
                count = sOriginal.IndexOf(sPattern);
                if (count != -1)
                {
                    original.Remove(count, pattern.Length);
                    original.Insert(count, replacement);

                    sOriginal = sOriginal.Remove(count, pattern.Length);
                    sOriginal = sOriginal.Insert(count, replacement);
                }
            } while (count != -1);
        }

        public TestPassed CalcOverallResult()
        {
            // Starts from the value cast from true and combines each measurement's ReportPassed
            // into it with &. With no measurements, that starting value is the result.
            TestPassed overallResult = (TestPassed)true;
            foreach (PerformanceValidationMeasurement measurement in mSelectedMeasurements)
            {
                overallResult = (TestPassed)(overallResult & measurement.ReportPassed);
            }
            return overallResult;
        }

    }

    //******************************************************************************
    // MyPageEvents, which extends PdfPageEventHelper, defines what to do at the end of each page.
    //******************************************************************************
    class MyPageEvents : PdfPageEventHelper
    {
        /// <summary>
        /// Point size of the "Page N of" text and of the page total.
        /// </summary>
        readonly float fontSize = 5.8f;
        PdfContentByte cb;
        /// <summary>
        /// A 50 by 50 template placed after "Page N of" on every page. It is filled only in
        /// OnCloseDocument, once the total number of pages is known.
        /// </summary>
        PdfTemplate template;
        public BaseFont bf;

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            try
            {
                bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                cb = writer.DirectContent;
                template = cb.CreateTemplate(50, 50);
            }
            catch (DocumentException)
            {
            }
            catch (IOException)
            {
            }
        }

        public override void OnEndPage(PdfWriter writer, Document document)
        {
            // Coordinates are in points from the bottom-left corner of the page.
            float leftX = 122;
            float y = 36;
            int pageN = writer.PageNumber;
            // The width of this text sets where the template goes: "Page 3 of " is followed
            // directly by the total.
            string text = "Page " + pageN + " of ";
            float textSize = bf.GetWidthPoint(text, fontSize);
            cb.BeginText();
            cb.SetFontAndSize(bf, fontSize);
            cb.SetTextMatrix(leftX, y);
            cb.ShowText(text);
            cb.EndText();

            cb.AddTemplate(template, leftX + textSize, y);

            cb.BeginText();
            cb.SetFontAndSize(bf, fontSize);
            cb.SetTextMatrix(leftX, 820);
            cb.EndText();
        }

        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            template.BeginText();
            template.SetFontAndSize(bf, fontSize);
            // When the document closes, the writer's page number is one past the last page, so
            // five pages give PageNumber 6 and the text "5".
            template.ShowText((writer.PageNumber - 1).ToString());
            template.EndText();
        }

    }
}
