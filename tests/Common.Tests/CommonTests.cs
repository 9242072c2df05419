/*
 * Covers two helpers. One copies camera settings kept in the current user's registry under the
 * host executable's name to a key named after the running process. The other shows a message box
 * that stays on top and returns the button pressed. Each test undoes its side effects in a finally
 * block.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using Peltetec.FTIR.Common;

namespace Peltetec.FTIR.Common.Tests
{
    [TestFixture]
    public class CommonTests
    {
        private const string Videum = "Software\\Winnov\\Videum\\";
        private static readonly string[] CameraValues = { "Compression", "Grayscale", "Height", "HFlip", "MicrosoftYUY2", "Quality", "Source", "VFlip", "Width" };

        [Test]
        public void CopyGivesThisProcessTheHostsCameraConfiguration()
        {
            // The target key takes the process name up to its first dot and adds .exe0, the same
            // form as the source key's name.
            var target = Videum + Process.GetCurrentProcess().ProcessName.Split('.')[0] + ".exe0";
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(Videum + "ResPro.exe0"))
                {
                    // Each of the nine values gets a distinct DWORD from 1 to 9, so a value copied
                    // under the wrong name shows up in the comparison.
                    for (var i = 0; i < CameraValues.Length; i++) key.SetValue(CameraValues[i], i + 1, RegistryValueKind.DWord);
                }

                new ResproWinovConfiguration().Copy();

                using (var key = Registry.CurrentUser.OpenSubKey(target))
                {
                    CollectionAssert.AreEqual(Enumerable.Range(1, 9).ToArray(), CameraValues.Select(v => (int)key.GetValue(v)).ToArray());
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(Videum + "ResPro.exe0", false);
                Registry.CurrentUser.DeleteSubKeyTree(target, false);
            }
        }

        [Test]
        public void MessageBoxStaysOnTopAndAnswersWithTheButtonPressed()
        {
            var topMost = false;
            // Application.Idle fires while the modal box runs its message loop. The handler waits
            // until the box is visible, records its TopMost flag and clicks its Cancel button, and
            // the assertion expects that to give No for a Yes/No box.
            EventHandler answerNo = (s, e) =>
            {
                var box = Application.OpenForms.OfType<TopMostMessageBox>().FirstOrDefault();
                if (box == null || !box.Visible) return;
                topMost = box.TopMost;
                ((Button)box.CancelButton).PerformClick();
            };
            Application.Idle += answerNo;
            try
            {
                Assert.AreEqual(DialogResult.No, TopMostMessageBox.Show("Continue?", "Question", MessageBoxButtons.YesNo));
                Assert.IsTrue(topMost);
            }
            finally
            {
                // Without unhooking, the handler would keep running on later idle events on this
                // thread.
                Application.Idle -= answerNo;
            }
        }
    }
}
