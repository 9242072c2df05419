/*
 * Shows a text file in a rich text box and can append lines to that file. The constructor stores
 * the path and uses it as the window caption. On load, the box is cleared and, if the file exists,
 * LoadAligntextFileIntoRichEdit reads the whole file and passes it through AppendText1.
 * WriteLnToFile writes only to the file and does not refresh the box. Failures are logged and
 * shown in message boxes.
 */
using System;
using System.Windows.Forms;
using System.IO;
using NLog;

namespace Peltetec.FTIR.MonoAlign
{
    public partial class DisplayAutoAlignTextFileForm : Form
    {
        string mFileName;
        private static readonly Logger Logger = LogManager.GetLogger("MethodEditor");

        public DisplayAutoAlignTextFileForm(string FileNameToDisplay)
        {
            InitializeComponent();
            mFileName = FileNameToDisplay;
            this.Text = FileNameToDisplay;
        }
        public void AppendText1(string text)
        {
            // When called from a worker thread, this re-invokes itself on the UI thread and
            // returns, so the text is appended only once, on the thread that owns the control.
            if (rtbAutoAlignText.InvokeRequired == true)             //Required when we are working in another thread
            {
                // Append to RichText after work is completed in another thread.
                Action<string> action = AppendText1;
                rtbAutoAlignText.Invoke(action, new object[] { text });
                return;
            }
            rtbAutoAlignText.AppendText(text);
            // Moving the caret to the end before scrolling keeps the newest text in view.
            rtbAutoAlignText.SelectionStart = rtbAutoAlignText.TextLength;
            rtbAutoAlignText.ScrollToCaret();
        }

        public void Clear()
        {
            rtbAutoAlignText.Clear();
        }

        public void WriteLnToFile(string line)
        {
            try
            {
                // FileMode.Open throws if the file is missing, and the catch below handles it;
                // FileShare.ReadWrite lets other handles keep the file open meanwhile.
                using (FileStream stream = File.Open(mFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    // Seeking to the end makes the line append rather than overwrite the start of
                    // the file.
                    stream.Seek(0, SeekOrigin.End);
                    // Disposing the writer flushes the line to the file.
                    using (var writer = new StreamWriter(stream))
                    {
                        writer.WriteLine(line);
                    }
                    
                }
            }
            catch (Exception Ex)
            {
                Logger.FatalException("WriteLnToFile failed", Ex);
                MessageBox.Show("Failed to write the line.", Application.ProductName);
            }
        }

        public void LoadAligntextFileIntoRichEdit()
        {
            FileStream fsSourceFile = null;
            StreamReader streamReaderToRead = null;
            try
            {
                // FileShare.ReadWrite lets the file be read while another handle is writing to it.
                fsSourceFile = File.Open(mFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                streamReaderToRead = new StreamReader(fsSourceFile);
                string AutoAlignText = streamReaderToRead.ReadToEnd();
                AppendText1(AutoAlignText);
            }
            catch (Exception Ex)
            {
                Logger.FatalException("LoadAligntextFileIntoRichEdit ", Ex);
                MessageBox.Show("Failed to read and load the autoalign.txt.", Application.ProductName);
            }
            finally
            {
                if (streamReaderToRead != null)
                    streamReaderToRead.Close();
                if (fsSourceFile != null)
                    fsSourceFile.Close();
            }
        }

        private void DisplayAutoAlignTextFileForm_Load(object sender, EventArgs e)
        {
            rtbAutoAlignText.Clear();

            // If the file is missing, the box stays empty and only a message is shown.
            if (File.Exists(mFileName))
            {
                    try
                    {
                        rtbAutoAlignText.Clear();
                        LoadAligntextFileIntoRichEdit();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format("Failed to open autoalign file {0}. Reason: {1}", mFileName, ex));
                    }
            }
            else
            {
                MessageBox.Show("Cannot open " + mFileName);
            }
        }

        private void DisplayAutoAlignTextFileForm_FormClosed(object sender, FormClosedEventArgs e)
        {
       
        }

        private void DisplayAutoAlignTextFileForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            rtbAutoAlignText.Clear();
        }
    }
}
