// Stand-in for Xheo.Licensing.RegistrationWizard, the helper dialogs of the commercial licensing
// library's registration wizard, in their plainest form.
using System;
using System.Drawing;
using System.Net;
using System.Web.Services.Protocols;
using System.Windows.Forms;

namespace Xheo.Licensing.RegistrationWizard
{
	public static class ProxyForm
	{
		/// <summary>Offers no proxy set-up here, so it never asks to retry.</summary>
		public static bool RetryException(IWin32Window owner, Exception exception, string url, out IWebProxy proxy)
		{
			proxy = null;
			return false;
		}
	}

	public static class SoapExceptionProcessor
	{
		public static string Process(SoapException exception)
		{
			return exception.Message;
		}
	}

	/// <summary>Tells of a failed web registration; OK keeps the values to register later.</summary>
	public class WebRegistrationFailureForm : Form
	{
		public WebRegistrationFailureForm(Exception exception, LicenseValuesCollection values)
		{
			Text = "Registration failed";
			ClientSize = new Size(420, 130);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Label message = new Label();
			message.Text = exception.Message;
			message.SetBounds(12, 12, 396, 70);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(252, 92, 75, 25);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(333, 92, 75, 25);
			Controls.AddRange(new Control[] { message, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}
}
