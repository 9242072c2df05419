namespace PELRIDEX.Core.Licensing.Wizard.Properties
{
	/// <summary>The wizard's strings and images, read from Resources.resx.</summary>
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceMan;
		private static System.Globalization.CultureInfo resourceCulture;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new System.Resources.ResourceManager("PELRIDEX.Core.Licensing.Wizard.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string ActivateTrialPeriodExpired
		{
			get { return ResourceManager.GetString("ActivateTrialPeriodExpired", resourceCulture); }
		}

		internal static string ActivationError
		{
			get { return ResourceManager.GetString("ActivationError", resourceCulture); }
		}

		internal static string ActivationUnlockKeyInvalid
		{
			get { return ResourceManager.GetString("ActivationUnlockKeyInvalid", resourceCulture); }
		}

		internal static string CancelBtnText
		{
			get { return ResourceManager.GetString("CancelBtnText", resourceCulture); }
		}

		internal static string CancelBtnTextInActivateScreen
		{
			get { return ResourceManager.GetString("CancelBtnTextInActivateScreen", resourceCulture); }
		}

		internal static string CheckProductKey
		{
			get { return ResourceManager.GetString("CheckProductKey", resourceCulture); }
		}

		internal static string ConfirmReRegistration
		{
			get { return ResourceManager.GetString("ConfirmReRegistration", resourceCulture); }
		}

		internal static string DaysRemaining
		{
			get { return ResourceManager.GetString("DaysRemaining", resourceCulture); }
		}

		internal static string ER_CouldNotRegister
		{
			get { return ResourceManager.GetString("ER_CouldNotRegister", resourceCulture); }
		}

		internal static string ER_PeltetecRegServer
		{
			get { return ResourceManager.GetString("ER_PeltetecRegServer", resourceCulture); }
		}

		internal static string FailedRegistrationCaption
		{
			get { return ResourceManager.GetString("FailedRegistrationCaption", resourceCulture); }
		}

		internal static string IncorrectEmailFormat
		{
			get { return ResourceManager.GetString("IncorrectEmailFormat", resourceCulture); }
		}

		internal static string InvalidProductKeyMajorVersion
		{
			get { return ResourceManager.GetString("InvalidProductKeyMajorVersion", resourceCulture); }
		}

		internal static string LoadRegFieldsException
		{
			get { return ResourceManager.GetString("LoadRegFieldsException", resourceCulture); }
		}

		internal static string MissingAccessoryDetails
		{
			get { return ResourceManager.GetString("MissingAccessoryDetails", resourceCulture); }
		}

		internal static string MissingCustomerDetails
		{
			get { return ResourceManager.GetString("MissingCustomerDetails", resourceCulture); }
		}

		internal static string MissingInstrumentDetails
		{
			get { return ResourceManager.GetString("MissingInstrumentDetails", resourceCulture); }
		}

		internal static string MissingProductDetails
		{
			get { return ResourceManager.GetString("MissingProductDetails", resourceCulture); }
		}

		internal static string MissingUsageDetails
		{
			get { return ResourceManager.GetString("MissingUsageDetails", resourceCulture); }
		}

		internal static string PleaseSelectStr
		{
			get { return ResourceManager.GetString("PleaseSelectStr", resourceCulture); }
		}

		internal static string PleaseTryToRegisterAgain
		{
			get { return ResourceManager.GetString("PleaseTryToRegisterAgain", resourceCulture); }
		}

		internal static string PreviousBtnText
		{
			get { return ResourceManager.GetString("PreviousBtnText", resourceCulture); }
		}

		internal static string PreviousBtnTextInActivateScreen
		{
			get { return ResourceManager.GetString("PreviousBtnTextInActivateScreen", resourceCulture); }
		}

		internal static string ProfileHashAndActivationKeyMismatch
		{
			get { return ResourceManager.GetString("ProfileHashAndActivationKeyMismatch", resourceCulture); }
		}

		internal static string ProfileHashMismatchAtActivation
		{
			get { return ResourceManager.GetString("ProfileHashMismatchAtActivation", resourceCulture); }
		}

		internal static string RegistrationTimeout
		{
			get { return ResourceManager.GetString("RegistrationTimeout", resourceCulture); }
		}

		internal static string ReregisterCaption
		{
			get { return ResourceManager.GetString("ReregisterCaption", resourceCulture); }
		}

		internal static string SoftwareExpires
		{
			get { return ResourceManager.GetString("SoftwareExpires", resourceCulture); }
		}

		internal static string SpecifyFollowingFields
		{
			get { return ResourceManager.GetString("SpecifyFollowingFields", resourceCulture); }
		}

		internal static string SuccessfulRegistrationCaption
		{
			get { return ResourceManager.GetString("SuccessfulRegistrationCaption", resourceCulture); }
		}

		internal static string SuccessfulRegistrationMsg
		{
			get { return ResourceManager.GetString("SuccessfulRegistrationMsg", resourceCulture); }
		}

		internal static string TrialPeriodExpired
		{
			get { return ResourceManager.GetString("TrialPeriodExpired", resourceCulture); }
		}

		internal static string UpdateDetailsCaption
		{
			get { return ResourceManager.GetString("UpdateDetailsCaption", resourceCulture); }
		}

		internal static string UpgradeCaption
		{
			get { return ResourceManager.GetString("UpgradeCaption", resourceCulture); }
		}

		internal static string UpgradeKeyExceptionMsg
		{
			get { return ResourceManager.GetString("UpgradeKeyExceptionMsg", resourceCulture); }
		}

		internal static System.Drawing.Bitmap border
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("border", resourceCulture); }
		}
	}
}
