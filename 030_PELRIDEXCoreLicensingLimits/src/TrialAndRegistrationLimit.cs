/*
 * Extends the trial limit with a registration step. Validate first runs the trial check, then
 * passes any registration whose RegType is not DirtyApp. For DirtyApp, a license marked Registered
 * is accepted only if its stored profile hash and activation unlock key verify and the machine
 * profile is within Tolerance; otherwise the registration wizard is shown and an OK result accepts
 * the license. Granted shows the wizard for non-DirtyApp registrations before the base grant.
 * LoadFromXml and SaveToXml read and write duration, server address and tolerance as attributes of
 * a Limit element.
 */
using System;
using System.ComponentModel;
using System.Xml;

using Xheo.Licensing;

using System.Windows.Forms;
using PELRIDEX.Core.Licensing.Wizard;
using PELRIDEX.Core.Licensing.RegistrationServices;
using PELRIDEX.Core.Licensing.Wizard.Interfaces;
using PELRIDEX.Core.Licensing.Limits.Properties;

namespace PELRIDEX.Core.Licensing.Limits {
	public class TrialAndRegistrationLimit : TrialLimit {
		private string mLicenseServerURL;
		private int mToleranceLevel;
		#region Definitions

		public override string Description {
			get { return "Trial and Registration limit"; }
		}
		public override string Name {
			get { return "TrialAndRegistrationLimit"; }
		}
		#endregion

		public string LicenseServerURL {
			get { return mLicenseServerURL; }
			set { mLicenseServerURL = value; }
		}
		public int Tolerance {
			get { return mToleranceLevel; }
			set { mToleranceLevel = value; }
		}

		/// <summary>
		/// Starts true and is cleared by Validate once a registered license passes the hash and key
		/// check, so IsTimeSensitive then reports false; a failed check sets it back to true.
		/// </summary>
		private bool isTimeCheckNeeded=true;
		public override bool IsTimeSensitive {
			get { return isTimeCheckNeeded; }
		}
		private bool IsHashAndAUKValid() {		
			string hash = (string)License.MetaValues["ProfileHash"];
			string auk = (string)License.MetaValues["ActivationUnlockKey"];
			if(hash==null || auk==null) {
				return false;
			}
			if(License.PublicKey.ValidateActivationUnlockKey(hash, SWRegCryptography.GetActivationUnlockKey(auk))==false) {
				License.InvalidReason=Resources.LicenseActivationMismatch;
				return false;
			}
			// The value from CompareHash must not exceed Tolerance: with a Tolerance of 2, a
			// result of 3 fails with the profile mismatch reason.
			if(MachineProfile.CompareHash(hash, MachineProfile.Profile.Hash)>this.Tolerance) {
				License.InvalidReason=Resources.LicenseProfileMismatch;
				return false;
			}
			return true;
		}


		public override bool Validate(LicenseContext context, Type type, object instance) {
			bool licFlag=base.Validate(context, type, instance);
			// A zero Duration forces the trial result to false, so on the wizard path only an OK
			// result can make Validate succeed.
			if(base.Duration==0)
				licFlag=false;
			Registration reg=(Registration)instance;
			if(reg.RegType!=PELRIDEX.Core.Licensing.Interfaces.RegistrationType.DirtyApp) {
				// Non-DirtyApp registrations pass here whatever the trial result was.
				return true;
			}
			string registeredString=(string)License.MetaValues["Registered"];
			if(registeredString=="True") {
				bool isAUKValid=IsHashAndAUKValid();
				isTimeCheckNeeded=!isAUKValid;
				return isAUKValid;
			}
			this.UseGui=false;
			IWizardView wizard=CreateAndShowWizard(reg);
			if(wizard.DialogResult==DialogResult.OK)
				licFlag=true;
			return licFlag;
		}
		private IWizardView CreateAndShowWizard(Registration regObj) {
			IWizardView wizard=new WizardForm(regObj);
			wizard.License=this.License;
			wizard.LicenseServerURL=this.LicenseServerURL;
			// Assumes the license's first limit is a ProductLimit, since the cast throws
			// otherwise; the wizard takes its product name and version data from that limit.
			ProductLimit limit=(ProductLimit)this.License.Limits[0];
			wizard.MajorVersionNumber=limit.MajorVersionNumber;
			wizard.ProductName=limit.ProductName;
			wizard.ToleranceLevel=this.Tolerance;
			wizard.VersionNumber=limit.VersionNumber;
			wizard.ShowDialog(this);
			return wizard;
		}
		public override void Granted(LicenseContext context, Type type, object instance) {
			Registration reg=(Registration)instance;
			if(reg.RegType!=PELRIDEX.Core.Licensing.Interfaces.RegistrationType.DirtyApp) {
				CreateAndShowWizard(reg);
			}	
			base.Granted(context, type, instance);
		}
		public override bool LoadFromXml(XmlNode node) {
			if (string.Compare((node.Attributes["type"].Value),
				"TrialAndRegistrationLimit",
				false,
				System.Globalization.CultureInfo.InvariantCulture) != 0) 
			{
				return false;
			}
			if(node.Attributes["duration"] == null || 
				node.Attributes["licenseServerURL"]==null ||
				node.Attributes["tolerance"]==null) {
				return false;
			}
			base.Duration = Convert.ToInt32(node.Attributes["duration"].Value);
			LicenseServerURL= node.Attributes["licenseServerURL"].Value;
			Tolerance		= Convert.ToInt32(node.Attributes["tolerance"].Value);
			
			return true;
		}

		public override XmlNode SaveToXml(XmlNode parent) {
			XmlNode limit = parent.OwnerDocument.CreateElement("Limit");
			XmlAttribute type;

			type = parent.OwnerDocument.CreateAttribute("type");
			type.Value = "TrialAndRegistrationLimit";
			limit.Attributes.Append(type);

			type = parent.OwnerDocument.CreateAttribute("duration");
			type.Value = Duration.ToString();
			limit.Attributes.Append(type);

			type = parent.OwnerDocument.CreateAttribute("licenseServerURL");
			type.Value = LicenseServerURL;
			limit.Attributes.Append(type);

			type = parent.OwnerDocument.CreateAttribute("tolerance");
			type.Value = Tolerance.ToString();
			limit.Attributes.Append(type);

			parent.AppendChild(limit);
			return limit;
		}
	}
}
