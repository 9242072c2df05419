using System.Windows.Forms;
using Xheo.Licensing;

namespace PELRIDEX.Core.Licensing.Wizard.Interfaces
{
	/// <summary>
	/// The registration wizard as a licence limit sees it: the limit fills in the licence and
	/// product details, shows the wizard and reads how it was closed.
	/// </summary>
	public interface IWizardView
	{
		ExtendedLicense License { set; }
		string LicenseServerURL { set; }
		string MajorVersionNumber { set; }
		string ProductName { set; }
		string VersionNumber { set; }
		int ToleranceLevel { set; }
		DialogResult DialogResult { get; }
		void ShowDialog(TrialLimit trialLimit);
	}
}
