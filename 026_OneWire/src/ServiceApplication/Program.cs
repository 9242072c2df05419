using System;
using System.Windows.Forms;
using OBE6_CmdResponse;

namespace ServiceApplication
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            cDoCmds doCmds = new cDoCmds();
            Application.Run(CreateMainForm(doCmds));
            doCmds.CloseUSB();
        }

        /// <summary>
        /// Connects to the instrument (the firmware download needs the connection) and joins the
        /// main form to the firmware download controller.
        /// </summary>
        internal static MainForm CreateMainForm(cDoCmds doCmds)
        {
            MainForm form = new MainForm();
            if (!doCmds.AttemptToConnectToInstrument())
            {
                MessageBox.Show(doCmds.GetLastErrorString, form.Text);
            }
            new FWDownloadController(form, doCmds);
            return form;
        }
    }
}
