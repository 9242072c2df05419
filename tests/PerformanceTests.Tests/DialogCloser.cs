using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PerformanceTests.Tests
{
    /// <summary>
    /// Closes the modal dialogs the program opens on the test's thread (no report viewer here, so
    /// ReportWriter says so in a message box) and keeps their texts.
    /// </summary>
    internal sealed class DialogCloser : IDisposable
    {
        private readonly Timer mTimer = new Timer { Interval = 200 };
        public readonly List<string> Texts = new List<string>();

        public DialogCloser()
        {
            mTimer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Texts.Add(form.Text + ": " + string.Join(" ", Controls(form).Select(c => c.Text)));
                    form.Close();
                }
            };
            mTimer.Start();
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        public void Dispose()
        {
            mTimer.Dispose();
        }
    }
}
