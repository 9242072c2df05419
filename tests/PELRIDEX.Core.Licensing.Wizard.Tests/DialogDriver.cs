using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace PELRIDEX.Core.Licensing.Tests
{
	/// <summary>
	/// Answers the dialogs a test opens: each form that shows up is handed to the next step (or
	/// closed when no step is left), and its text (a message box's message, else its caption) is kept.
	/// </summary>
	internal sealed class DialogDriver : IDisposable
	{
		private readonly Queue<Action<Form>> mSteps;
		private readonly HashSet<Form> mSeen = new HashSet<Form>();
		private readonly Timer mTimer = new Timer();
		public readonly List<string> Texts = new List<string>();

		public DialogDriver(params Action<Form>[] steps)
		{
			mSteps = new Queue<Action<Form>>(steps);
			mTimer.Interval = 300;
			mTimer.Tick += Tick;
			mTimer.Start();
		}

		private void Tick(object sender, EventArgs e)
		{
			Form top = null;
			foreach (Form form in Application.OpenForms)
			{
				if (form.Visible && !mSeen.Contains(form))
				{
					top = form;
				}
			}
			if (top != null && mSeen.Add(top))
			{
				FieldInfo message = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				Texts.Add(message != null ? (string)message.GetValue(top) : top.Text);
				// Run outside the tick, so the timer goes on answering the dialogs the step opens.
				top.BeginInvoke(mSteps.Count > 0 ? mSteps.Dequeue() : (Action<Form>)(form => form.Close()), top);
			}
		}

		public void Dispose()
		{
			mTimer.Stop();
			mTimer.Dispose();
		}
	}
}
