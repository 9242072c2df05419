/*
 * Runs a multi-page registration and activation wizard. The controls from the pages of a tab
 * control are moved onto the form and shown one page at a time. Next and Previous call a delegate
 * that updates the buttons and then shows the new page, and each data page is checked first by
 * ValidatePage. Register writes the collected values to a registry key under the current user and
 * to a values XML file, with the choice fields mapped to English when the interface language is
 * not English, and then passes them to RegistrationProcessingForm. When the license still needs an
 * unlock code, the final page takes a twelve-part code to activate it. Choice lists come from a
 * registration-fields XML file for the current language, and License and the Registration must be
 * set before ShowDialog(TrialLimit) runs InitialiseWizard.
 */
namespace PELRIDEX.Core.Licensing.Wizard
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using System.Xml;
    using System.IO;
    using Xheo.Licensing;
    using System.Text;
	using System.Reflection;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using PELRIDEX.Core.Licensing.Wizard.Interfaces;
    using PELRIDEX.Core.Licensing.Interfaces;
    using PELRIDEX.Core.Licensing.Wizard.Properties;
    using PELRIDEX.Core.Licensing.Shared;
    using Xceed.Grid;
    using System.Runtime.InteropServices;
    using GridComboBox = Xceed.Grid.Editors.GridComboBox;
    using Regex = System.Text.RegularExpressions.Regex;

	/// <summary>
	/// The public string and bool properties are the data surface of the form. Their string setters
	/// ignore null, so a stored value that is missing leaves the control as it was.
	/// </summary>
	public class WizardForm : Form, IWizardView
	{
		/// <summary>
		/// Initialise builds the controls and loads the choice lists before mRegistration is
		/// assigned. Nothing reached from Initialise can rely on the registration yet.
		/// </summary>
		public WizardForm(Registration registrationInstance)
		{
			Initialise();
			mRegistration = registrationInstance;
		}

		/// <summary>
		/// Must run after License and mRegistration are set. GetValuesXmlFileFullName, IsUpgrading
		/// and the caption logic all read them directly.
		/// </summary>
		private void InitialiseWizard(TrialLimit trialLimit)
		{
			// Sets the static paths, including VALUES_XML_FILE_PATH, that the Load handler uses
			// later to choose between the values file and the registry.
			GetValuesXmlFileFullName();
            
			// An upgrade hides the trial countdown on the activation page, and the remaining-days
			// calculation below is skipped.
			bool upgrading = IsUpgrading();
			activationTrialExpiryLbl.Visible = !upgrading;
			activationDaysProgressBar.Visible = !upgrading;

		    if (!upgrading)
			{
				// The trial has expired once now is past Started plus Duration days. For example,
				// if it started 31 days ago with a Duration of 30, it has expired.
				if (DateTime.UtcNow > trialLimit.Started.AddDays(trialLimit.Duration))
				{
					// With the trial over, the Cancel button is disabled so the dialog cannot be
					// dismissed through it. Both expiry labels show the expired text in bold
					// Arial.
					_oCancelBtn.Enabled = false;
					trialExpiryLbl.Text = Resources.TrialPeriodExpired;
					activationTrialExpiryLbl.Text = Resources.ActivateTrialPeriodExpired;
					Font font = new Font(EXPIRED_FONT_STYLE, EXPIRED_FONT_SIZE, FontStyle.Bold);
					trialExpiryLbl.Font = font;
					activationTrialExpiryLbl.Font = font;
				}
				else
				{
					TimeSpan totalTimeSoFar = DateTime.UtcNow - trialLimit.Started;
					TimeSpan totalDuration = new TimeSpan(trialLimit.Duration, 0, 0, 0);
					// MaxDuration is set first because the Duration setter clamps to it and writes
					// the progress bar values, which must not exceed their Maximum.
					MaxDuration = Convert.ToInt32(totalDuration.TotalDays);
					// Convert.ToInt32 rounds to the nearest whole day. For example, a Duration of
					// 30 with 10.4 days used gives 19.6, which becomes 20 days remaining.
					this.Duration = Convert.ToInt32(totalDuration.TotalDays - totalTimeSoFar.TotalDays);
				}
			}

			// mRegistration is null only when the parameterless constructor was used. In that case
			// the caption and product key boxes are left as designed.
			if (mRegistration != null)
			{
				if (mRegistration.RegType == RegistrationType.Upgrade)
				{
					this.Text += Resources.UpgradeCaption;
				}
				else if (mRegistration.RegType == RegistrationType.UpdateDetails)
				{
					this.Text += Resources.UpdateDetailsCaption;
				}

				// Update Details keeps the registered product key fixed by disabling all four key
				// boxes. The other registration types leave them editable.
				bool enableProdKeyTBs = !(mRegistration.RegType == RegistrationType.UpdateDetails);
				_prodKey1TextBox.Enabled = enableProdKeyTBs;
				_prodKey2TextBox.Enabled = enableProdKeyTBs;
				_prodKey3TextBox.Enabled = enableProdKeyTBs;
				_prodKey4TextBox.Enabled = enableProdKeyTBs;
			}
		}

		/// <summary>
		/// mRegistration stays null here. EnablePrevNextButton, GetValuesXmlFileFullName and
		/// WizardForm_Load read it without a null check, so those paths need the Registration
		/// constructor.
		/// </summary>
		public WizardForm() 
		{
			Initialise();
		}

		/// <summary>
		/// Native call that fills the passed structure. AddValues reads dwTotalPhys from it to
		/// report the total physical memory.
		/// </summary>
		[DllImport("kernel32")]
		private static extern void GlobalMemoryStatus(ref MEMORYSTATUS buf);

		/// <summary>
		/// Keeps the Maximum of both countdown bars in step. The getter reads the trial page bar as
		/// the shared value.
		/// </summary>
		public int MaxDuration
		{
			get { return daysProgressBar.Maximum; }
			set 
			{ 
				daysProgressBar.Maximum = value;
				activationDaysProgressBar.Maximum = value;
			}
		}


		/// <summary>
		/// Write-only. Values above MaxDuration are cut down to it, and the same text and bar
		/// position go to both the trial page and the activation page.
		/// </summary>
		public int Duration
		{
			set
			{
				if ( value > MaxDuration)
				{
					value = MaxDuration;
				}

				string info = value.ToString() + " " + Resources.DaysRemaining;
				trialExpiryLbl.Text = info;
				activationTrialExpiryLbl.Text = info;
				daysProgressBar.Value = value;
				activationDaysProgressBar.Value = value;
				// Below 20 remaining days, only the trial page label gets the warning suffix in
				// bold red. The activation page label keeps the plain count.
				if (value < 20)
				{
					trialExpiryLbl.Text = trialExpiryLbl.Text + Resources.SoftwareExpires;
					Font font = trialExpiryLbl.Font;
					trialExpiryLbl.Font = new Font(font, FontStyle.Bold);
					trialExpiryLbl.ForeColor = Color.Red;
				}

			}
		}

		/// <summary>
		/// As with the other plain text fields, null is ignored so a missing stored entry keeps the
		/// current text.
		/// </summary>
		public string Title
		{
			get { return this._titleTextBox.Text; }
			set
			{
				if (value != null)
				{
					this._titleTextBox.Text = value;
				}
			}
		}

		public string FirstName
		{
			get { return _firstNameTextBox.Text; }
			set
			{
				if (value != null)
				{
					_firstNameTextBox.Text = value;
				}
			}
		}

		public string LastName
		{
			get { return _lastNameTextBox.Text; }
			set
			{
				if (value != null)
				{
					_lastNameTextBox.Text = value;
				}
			}
		}

		public string Organization
		{
			get { return _orgTextBox.Text; }
			set
			{
				if (value != null)
				{
					_orgTextBox.Text = value;
				}
			}
		}

		/// <summary>
		/// The getter joins the four boxes with hyphens and upper-cases the result. For example,
		/// "abcde", "12345", "fghij" and "67890" give "ABCDE-12345-FGHIJ-67890".
		/// </summary>
		public string ProductKey
		{
			get
			{
				return (this._prodKey1TextBox.Text + "-"
					+ this._prodKey2TextBox.Text + "-"
					+ this._prodKey3TextBox.Text + "-"
					+ this._prodKey4TextBox.Text).ToUpper();
			}
			// A value with fewer than four hyphen-separated parts changes nothing. Any parts after
			// the fourth are dropped.
			set
			{
				if (value != null)
				{
					String[] keys = value.Split('-');
					if ( keys.Length >= 4)
					{
						this._prodKey1TextBox.Text = keys[0];
						this._prodKey2TextBox.Text = keys[1];
						this._prodKey3TextBox.Text = keys[2];
						this._prodKey4TextBox.Text = keys[3];
					}
				}
			}
		}

		/// <summary>
		/// The getter joins the three boxes with single spaces, so an empty country code gives a
		/// leading space. For example, "", "20" and "7946 0000" give " 20 7946 0000".
		/// </summary>
		public string Phone
		{
			get { return _phoneCountryCodeTextBox.Text + " " +
					_phoneAreaCodeTextBox.Text + " " + _phoneNumTextBox.Text; }
			set
			{
				if (value != null)
				{
					// the number itself may contain spaces, so keep the remainder together
					String[] phones = value.Split(new char[] { ' ' }, 3);
					// Split keeps empty entries, so " 20 7946 0000" gives "", "20" and "7946 0000"
					// and round-trips. A value with fewer than three parts is ignored.
					if ( phones.Length >= 3)
					{
						this._phoneCountryCodeTextBox.Text = phones[0];
						this._phoneAreaCodeTextBox.Text = phones[1];
						this._phoneNumTextBox.Text = phones[2];
					}
				}
			}
		}

		/// <summary>
		/// Fax uses the same three-part space format as Phone. Splitting into at most three parts
		/// keeps any spaces inside the number.
		/// </summary>
		public string Fax
		{
			get { return _faxCountryCodeTextBox.Text + " " +
					   _faxAreaCodeTextBox.Text + " " + _faxNumTextBox.Text; }
			set
			{
				if (value != null)
				{
					String[] phones = value.Split(new char[] { ' ' }, 3);
					if ( phones.Length >= 3)
					{
						this._faxCountryCodeTextBox.Text = phones[0];
						this._faxAreaCodeTextBox.Text = phones[1];
						this._faxNumTextBox.Text = phones[2];
					}
				}
			}
		}

		public string Email
		{
			get { return _emailTextBox.Text; }
			set
			{
				if (value != null)
				{
					_emailTextBox.Text = value;
				}
			}
		}

		/// <summary>
		/// These single-part setters write one box directly and, like the others, ignore null.
		/// </summary>
		public string FaxCountryCode
		{
			get { return _faxCountryCodeTextBox.Text; }
			set 
			{ 
				if (value != null)
				{
					_faxCountryCodeTextBox.Text = value;
				}
			}
		}

		public string FaxAreaCode
		{
			get { return _faxAreaCodeTextBox.Text; }
			set
			{
				if (value != null)
				{
					_faxAreaCodeTextBox.Text = value;
				}
			}
		}

		public string FaxNumber
		{
			get { return _faxNumTextBox.Text; }
			set
			{
				if (value != null)
				{
					_faxNumTextBox.Text = value;
				}
			}

		}

		public string PhoneCountryCode
		{
			get { return _phoneCountryCodeTextBox.Text; }
			set 
			{ 
				if (value != null)
				{
					_phoneCountryCodeTextBox.Text = value;
				}
			}
		}

		public string PhoneAreaCode
		{
			get { return _phoneAreaCodeTextBox.Text; }
			set
			{
				if (value != null)
				{
					_phoneAreaCodeTextBox.Text = value;
				}
			}
		}

		public string PhoneNumber
		{
			get { return _phoneNumTextBox.Text; }
			set
			{
				if (value != null)
				{
					_phoneNumTextBox.Text = value;
				}
			}
		}

		public string Zip
		{
			get { return _zipTextBox.Text; }
			set
			{
				if (value != null)
				{
					_zipTextBox.Text = value;
				}
			}

		}

		public string StateProvince
		{
			get { return _stateTextBox.Text; }
			set
			{
				if (value != null)
				{
					_stateTextBox.Text = value;
				}
			}
		}

		/// <summary>
		/// When the stored country is not in the list, the combo shows "Other" and the name goes
		/// into the free-text box. The getter reads the text box back in that case.
		/// </summary>
		public string Country
		{
			get	{ return GetComboBoxValue(_countryComboBox, _countryOtherTextBox); 	}
			set
			{
				if (value != null)
				{
					//_countryOtherTextBox is supplied so in the case when the Other country was
					//selected it can be set in the textbox.
					SetComboBoxValue(_countryComboBox, _countryOtherTextBox, value);
				}
			}
		}


		/// <summary>
		/// The value is the delimited instrument string built by GetInstrumentDetails and parsed by
		/// SetInstrumentDetails.
		/// </summary>
		public string Instruments
		{
			get { return GetInstrumentDetails(); }
			set
			{
				if (value != null)
				{
					SetInstrumentDetails(value);
				}
			}
		}

		public string City
		{
			get { return _cityTextBox.Text; }
			set
			{
				if (value != null)
				{
					_cityTextBox.Text = value;
				}
			}
		}

		public string StreetAddress
		{
			get { return _streetAddressTextBox.Text; }
			set
			{
				if (value != null)
				{
					_streetAddressTextBox.Text = value;
				}
			}
		}

		/// <summary>
		/// The value is a ';'-joined list of the selected work fields plus any free text. See
		/// GetWorkFields and SetWorkFields.
		/// </summary>
		public string WorkField
		{
			get { return GetWorkFields(); }
			set
			{
				if (value != null)
				{
					SetWorkFields(value);
				}
			}
		}

		public string WorkFocus
		{
			get { return GetComboBoxValue(_wkFocusComboBox, _workFocusOtherTextBox); }
			set
			{
				if (value != null)
				{
					SetComboBoxValue(_wkFocusComboBox, _workFocusOtherTextBox, value);
				}
			}
		}

		public string JobFunction
		{
			get { return GetComboBoxValue(_jobFuncComboBox, _jobFunctionOtherTextBox); }
			set
			{
				if (value != null)
				{
					SetComboBoxValue(_jobFuncComboBox, _jobFunctionOtherTextBox, value);
				}
			}
		}

		// Added for non-english wizard
		public string JobFunctionNew
		{
			// The getter matches JobFunction. Only the setter differs: it maps the stored value
			// against the translated list items.
			get { return GetComboBoxValue(_jobFuncComboBox, _jobFunctionOtherTextBox); }
			set
			{
				if (value != null)
				{
					SetComboBoxValueNew(_RegistrationJobType, _jobFuncComboBox, _jobFunctionOtherTextBox, value);
				}
			}
		}

		// Added for non-english wizard
		public string WorkFocusNew
		{
			get { return GetComboBoxValue(_wkFocusComboBox, _workFocusOtherTextBox); }
			set
			{
				if (value != null)
				{
					SetComboBoxValueNew(_RegistrationWorkFocus, _wkFocusComboBox, _workFocusOtherTextBox, value);
				}
			}
		}

		// Added for non-english wizard
		public string WorkFieldNew
		{
			get { return GetWorkFields(); }
			set
			{
				if (value != null)
				{
					SetWorkFieldsNew(value);
				}
			}
		}

		/// <summary>
		/// Sets the work fields to non-english language whose
		/// english translation is provided in the value.
		/// </summary>
		/// <param name="value">work field from the language agnostic xml, and should be in english</param>
		public void SetWorkFieldsNew(string value)
		{
			// Each ';'-separated entry is matched with ListBox.FindString, which finds the first
			// item starting with the entry and ignores case. An unmatched entry selects the
			// translated "Other" item instead.
			String[] workFields = value.Split(';');
			int index;
			try
			{
				// Each work field can be "Other"
				foreach (String workField in workFields)
				{
					index = _wkFieldListBox.FindString(workField);
					if (index >= 0)
					{
						_wkFieldListBox.SetSelected(_wkFieldListBox.FindString(workField), true);
					}
					else
					{
						// "Other" is looked up by its English key to get the displayed item text.
						// With several unmatched entries, the last one is what remains in the
						// free-text box.
						string value1 = mLanguageHelper.GetNonEnglishWorkFieldValue(_RegistrationWorkType, OTHER);

						_wkFieldListBox.SetSelected(_wkFieldListBox.FindString(value1), true);
						_wkFieldsOtherTextBox.Text = workField;
					}
				}
			}
			catch (Exception exp)
			{
				// An exception, such as a selection index of -1 when no item matches, is shown in
				// a message box. The remaining entries are then not processed.
				MessageBox.Show(exp.Message);
			}
		}

		// Added for non-english wizard
		public string IndustryNew
		{
			get { return GetComboBoxValue(_industryComboBox, _industryOtherTextBox); }
			set
			{
				if (value != null)
				{
					SetComboBoxValueNew(_RegistrationFieldOrganizationType, _industryComboBox, _industryOtherTextBox, value);
				}
			}
		}

		/// <summary>
		/// Sets the combobox item based on the english value. cmbox is populated with non-english values
		/// </summary>
		/// <param name="nodepath"></param>
		/// <param name="cmBox"></param>
		/// <param name="tBox"></param>
		/// <param name="value"></param>
		private void SetComboBoxValueNew(string nodepath, ComboBox cmBox, TextBox tBox, string value)
		{
			// The list holds translated items. A value found there is selected directly. Otherwise
			// the translated "Other" item is selected and the language helper's result for the
			// value goes into the text box.
			try
			{
				if (!cmBox.Items.Contains(value)) //In the non-english wizard value will be english
				{
					cmBox.SelectedItem = mLanguageHelper.GetNonEnglishValue(nodepath, OTHER);
					tBox.Text = mLanguageHelper.GetNonEnglishValue(nodepath, value);
				}
				else
				{
					cmBox.SelectedItem = value;
				}
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message);
			}
		}

		public bool InfoSoftwareUpgrades
		{
			get { return _softUpgCheckBox.Checked; }
			set { _softUpgCheckBox.Checked = value; }
		}

		public bool InfoPeltetecProducts
		{
			get { return _infoPeltetecProductsCheckBox.Checked; }
			set { _infoPeltetecProductsCheckBox.Checked = value; }
		}

		public bool InfoTraining
		{
			get { return _infoPeltetecTrainingCheckBox.Checked;  }
			set { _infoPeltetecTrainingCheckBox.Checked = value; }
		}

		public bool JoinUserGroups
		{
			get { return _joinUserGroupsCheckBox.Checked; }
			set { _joinUserGroupsCheckBox.Checked = value; }
		}

		public bool JoinSurveys
		{
			get { return _joinSurveysCheckBox.Checked; }
			set { _joinSurveysCheckBox.Checked = value; }
		}

		public string Accessories
		{
			get { return GetAccessoryDetails(); }
			set
			{
				if (value != null)
				{
					SetAccessoryDetails(value);
				}
			}
		}

		public string Industry
		{
			get	{ return GetComboBoxValue(_industryComboBox, _industryOtherTextBox); 	}
			set
			{
				if (value != null)
				{
					SetComboBoxValue(_industryComboBox, _industryOtherTextBox, value);
				}
			}
		}

		/// <summary>
		/// Yes and No are carried as the strings "True" and "False" from bool.ToString. The getter
		/// gives "True" only when the combo text is the literal "Yes".
		/// </summary>
		public string CFREnvironment
		{
			get	
			{ 
				if (_cfrEnvComboBox.Text.Equals("Yes"))
					return true.ToString(); 
				else
					return false.ToString();
			}
			set
			{
				if (value != null)
				{
					// Any non-null value other than "True", including "", selects "No".
					if (value == true.ToString())
					{
						this._cfrEnvComboBox.SelectedItem = "Yes";
					}
					else
					{
						this._cfrEnvComboBox.SelectedItem = "No";
					}
						
				}

			}
		}

		// Added for non-english wizard
		public string CFREnvironmentNew
		{
			// Relies on item order rather than text: index 0 stands for Yes and index 1 for No, so
			// translated item texts work. Empty or any other text gives "False".
			get
			{
				if (_cfrEnvComboBox.Text.Equals(_cfrEnvComboBox.Items[0])) //"Yes"
					return true.ToString();
				else if (_cfrEnvComboBox.Text.Equals(string.Empty))
					return false.ToString();
				else
					return false.ToString();
			}
			set
			{
				if (value != null)
				{
					if (value == true.ToString())
					{
						// Index 1 is read for every value other than "True". The combo must hold
						// at least two items, which the designer code adds from resources.
						_cfrEnvComboBox.SelectedItem = _cfrEnvComboBox.Items[0];
					}
					else
					{
						_cfrEnvComboBox.SelectedItem = _cfrEnvComboBox.Items[1];
					}

				}
			}
		}

		public bool IsSoftwareOnlyProduct
		{
			get { return _softOnlyProdCheckBox.Checked; }
			set { _softOnlyProdCheckBox.Checked = value; }
		}


		/// <summary>
		/// This method initialises everything.
		/// </summary>
		private void Initialise()
		{
			// license the grid control
			Xceed.Grid.Licenser.LicenseKey = "<XCEED_GRID_LICENSE_KEY>";

			// InitializeComponent must come first because everything after it uses the controls.
			// The language helper is created before InitXmlDoc because LoadRegDoc loads nothing
			// while the helper is null.
			InitializeComponent();
			InitialiseDelegates();
			mLanguageHelper = new LanguageHelper(System.Windows.Forms.Application.StartupPath);
			InitXmlDoc();
			
			b_formInitialiseComplete = true;
		}

		/// <summary>
		/// Read by EnablePrevNextButton when deciding whether Previous is enabled past the first
		/// page, and set through AllowBack.
		/// </summary>
		protected bool _bAllowBack = true;

		#region COLLECTION_CONSTANTS

        /// <summary>
        /// Relative to HKEY_CURRENT_USER. SaveCustomerDetailsToRegistryAndValuesXml writes here and
        /// LoadCustomerDetailsFromRegistry reads here.
        /// </summary>
        public static string CUSTOMER_DETAILS_REGISTRY_LOCATION = @"Software\Peltetec\Software Reg\Customer Details\";
        
        /// <summary>
        /// These strings serve as both registry value names and values-collection keys. Renaming
        /// one stops entries saved under the old name from loading.
        /// </summary>
        private string TITLE = "Title";
		private string FIRST_NAME = "FirstName";
		private string LAST_NAME = "LastName";
		private string ORGANIZATION = "Organization";
		private string PRODUCT_KEY = "ProductKey";
        private string INSTRUMENTS = "Instruments";
        private string ACCESSORIES = "Accessories";
        private string COUNTRY = "Country";
        private string CITY = "City";
        private string STREET_ADDRESS = "StreetAddress";
		private string STATE_PROVINCE = "StateProvince";
        private string ZIP = "Zip";
        private string PHONE = "Phone";
        private string FAX = "Fax";
        private string EMAIL = "Email";
        private string INDUSTRY = "Industry";
        private string WORK_FIELD = "WorkField";
        private string WORK_FOCUS = "WorkFocus";
        private string JOB_FUNCTION = "JobFunction";
        private string INFO_SOFTWARE_UPGRADE = "InfoSoftwareUpgrades";
        private string INFO_PELTETEC_PRODUCTS = "InfoPeltetecProducts";
        private string INFO_TRAINING = "InfoTraining";
        private string JOIN_USER_GROUPS = "JoinUserGroups";
		private string JOIN_SURVEYS = "JoinSurveys";
		private string MACHINE_KEY = "MachineKey";
        private string MEMORY_SIZE = "MemorySize";
        private string OPERATING_SYSTEM = "OperatingSystem";
		private string CFR_ENV = "CFREnvironment";
		private string PRODUCT_NAME = "ProductName";
		private string PRODUCT_VERSION = "ProductVersion";
		private string REGISTRATION_TYPE = "RegistrationType";
		private string COMPUTER_NAME = "ComputerName";
		private string INSTALL_PATH = "InstallPath";

		#endregion

		#region XMLSTRING_CONSTANTS
		/// <summary>
		/// XPath paths into the registration-fields document. They are also passed to the language
		/// helper as the lookup context for translating values.
		/// </summary>
		private readonly string _RegistrationFieldOrganizationType = "RegistrationFields/SoftwareUsageFields/Organization/OrganizationType";
		private readonly string _RegistrationJobType = "RegistrationFields/SoftwareUsageFields/JobFunction/JobType";
		private readonly string _RegistrationWorkType = "RegistrationFields/SoftwareUsageFields/Workfields/WorkType";
		private readonly string _RegistrationWorkFocus = "RegistrationFields/SoftwareUsageFields/WorkFocus/WorkFocusType";
		#endregion
        
        /// <summary>
        /// Virtual page step used by the Next button. The base version moves exactly one page
        /// forward.
        /// </summary>
        public virtual int ForwardOffset(int piCurrentPage)
		{
			piCurrentPage = piCurrentPage + 1;
			return piCurrentPage;
		}
			
		public virtual int PreviousOffset(int piCurrentPage)
		{
			piCurrentPage = piCurrentPage - 1;
			return piCurrentPage;
		}

		/// <summary>
		/// The current page must pass validation before the delegate runs EnablePrevNextButton and
		/// then DisplayCurrentPage with the next index.
		/// </summary>
		private void _oNextBtn_Click(object sender, EventArgs e)
		{	
			if (ValidatePage(_iCurrentPage))
			{	
				PageIndexChangedDelegate.Invoke(ForwardOffset(_iCurrentPage));
			}
		}

		private void _oPreviousBtn_Click(object sender, EventArgs e)
		{
			// The activation page renames Previous to PreviousBtnTextInActivateScreen, so matching
			// that text identifies the page. Going back from there needs a Yes confirmation.
			if (this._oPreviousBtn.Text.Equals(Resources.PreviousBtnTextInActivateScreen))
			{
				DialogResult err = MessageBox.Show(this, Resources.ConfirmReRegistration,
					Resources.ReregisterCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if( err == DialogResult.Yes )
				{
					PageIndexChangedDelegate.Invoke(PreviousOffset(_iCurrentPage));
				}
			}
			else
			{
				PageIndexChangedDelegate.Invoke(PreviousOffset(_iCurrentPage));
			}
		}

	
		/// <summary>
		/// Runs twice per page change: once as the first delegate target and again at the end of
		/// DisplayCurrentPage.
		/// </summary>
		protected void EnablePrevNextButton(int piPageIndex)
		{
			// Page 0 always disables Previous. Other pages follow _bAllowBack.
			if (piPageIndex == 0)
			{
				_oPreviousBtn.Enabled = false;
			}
			else if (_bAllowBack)
			{
				_oPreviousBtn.Enabled = true;
			}
			else
			{
				_oPreviousBtn.Enabled = false;
			}

			// Next is disabled on the last page, which is the activation page in the designer's
			// tab order.
			if (piPageIndex == _oMainTabControl.TabCount -1)
			{
				_oNextBtn.Enabled = false;
			}
			else
			{
				_oNextBtn.Enabled = true;
			}

			// Pages are identified by comparing tab page objects, not index numbers. The usage
			// page puts Register where Next sits, and the activation page puts Activate there and
			// renames Previous and Cancel.
			if (_oMainTabControl.TabPages[piPageIndex] == _usageDetailsTabPage)
			{
				// Place registration button on the next button
				_oRegisterBtn.Location = _oNextBtn.Location;
				_oNextBtn.Visible = false;
				_oRegisterBtn.Visible = true;
				_activateButton.Visible = false;
				_oPreviousBtn.Text = Resources.PreviousBtnText;
				_oCancelBtn.Text = Resources.CancelBtnText;
			}
			else if (_oMainTabControl.TabPages[piPageIndex] == _activationTabPage)
			{
				// Place activation button on the next button
				_activateButton.Location = _oNextBtn.Location;
				_oNextBtn.Visible = false;
				_oRegisterBtn.Visible = false;
				_activateButton.Visible = true;
				_oPreviousBtn.Text = Resources.PreviousBtnTextInActivateScreen;
				_oCancelBtn.Text = Resources.CancelBtnTextInActivateScreen;
			}
			else
			{
				// The other pages restore Next and hide Register. The Activate button and the
				// Previous and Cancel captions are left as they are.
				_oNextBtn.Visible = true;
				_oRegisterBtn.Visible = false;
			}

            // Upgrade and Update Details runs open on the customer details page, so Previous is
            // disabled there to keep the trial page out of reach.
            if (mRegistration.RegType == RegistrationType.Upgrade ||
                mRegistration.RegType == RegistrationType.UpdateDetails)
            {
                if (_oMainTabControl.TabPages[piPageIndex] == _customerDetailsTabPage)
                {
                    _oPreviousBtn.Enabled = false;
                }
            }
		}

		/// <summary>
		/// Needs _oControlsInPage from InitializePages. A negative index only records the page
		/// number and shows nothing.
		/// </summary>
		protected virtual void DisplayCurrentPage(int piPageIndex)
		{
			_iCurrentPage = piPageIndex;
			if (_iCurrentPage >= 0)
			{
				// The help keyword is stored per tab page, but F1 help is resolved for the form,
				// so it is copied each time the page changes.
				string helpString = _swRegHelpProvider.GetHelpKeyword(_oMainTabControl.TabPages[piPageIndex]);
				// The form itself must carry the keyword of the current page, otherwise help doesn't show up.
				_swRegHelpProvider.SetHelpKeyword(this, helpString);

				// activate controls for current page
				int iPageCount = 0;
				foreach (ArrayList oControls in _oControlsInPage)
				{
					foreach (Control oControl in oControls)
					{
						// Setting Parent moves the control off its tab page onto the form. The
						// loop walks the stored ArrayList, not a Controls collection, so the move
						// does not disturb iteration.
						oControl.Parent = this;
						
						if (iPageCount == piPageIndex)
						{
							oControl.Show();
						}
						else
						{
							oControl.Hide();
						}
					}
					// iPageCount follows the list position, which InitializePages filled in tab
					// page order, so it matches piPageIndex.
					iPageCount++;
				}

				// check if page needs activation
				if (!(bool)_oPagesActivated[piPageIndex])
				{
					// The flag is set before ActivatePage runs, so each page activates once until
					// UnActivatePage clears its flag.
					_oPagesActivated[piPageIndex] = true;
					ActivatePage(piPageIndex);
				}   
				EnablePrevNextButton(piPageIndex);
			}
		}

		/// <summary>
		/// Register appears only on the usage page, so this validates usage details before saving
		/// and sending the registration.
		/// </summary>
		private void _oRegisterBtn_Click(object sender, EventArgs e)
		{
			if (ValidatePage(_iCurrentPage))
			{	
				ProcessRegistration();
			}
		}

		/// <summary>
		/// When upgrading, cancelling still reports OK so the existing values are kept.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _oCancelBtn_Click(object sender, EventArgs e)
		{
			// Sets the result and closes. WizardForm_FormClosing then applies the same upgrade
			// rule again.
			if (IsUpgrading())
				base.DialogResult = DialogResult.OK;
			else
				base.DialogResult = this._oCancelBtn.DialogResult;

			Close();
		}

		private bool IsEmailEmpty()
		{
			if (this._emailTextBox.Text == null || this._emailTextBox.Text.Length == 0)
			{
				return true;
			}
			return false;
		}

		private bool IsEmailValid(ref string msg)
		{
			if (_emailTextBox.Text.IndexOf("@") <= 0)
			{
				msg += Resources.IncorrectEmailFormat + '\n';
				return false;
			}
			return true;
		}

		/// <summary>
		/// Counts as empty only when all three fax parts are blank. A partly filled fax is then
		/// checked by IsFaxValid.
		/// </summary>
		private bool IsFaxEmpty()
		{
			if (this._faxCountryCodeTextBox.Text == null || _faxCountryCodeTextBox.Text == "")
			{
				if (this._faxAreaCodeTextBox.Text == null || this._faxAreaCodeTextBox.Text == "")
				{
					if (this._faxNumTextBox.Text == null || this._faxNumTextBox.Text == "")
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Stops at the first bad part, so at most one fax line is added. Spaces are removed from
		/// the number before the check, so "555 0100" is tested as "5550100".
		/// </summary>
		private bool IsFaxValid(ref string msg)
		{
			if (!IsInteger(this._faxCountryCodeTextBox.Text))
			{
				msg += this._faxLabel.Text + " " + this._countryCode2Label.Text + '\n';
				return false;
			}
				
			if (!IsInteger(this._faxAreaCodeTextBox.Text))
			{
				msg +=  this._faxLabel.Text + " " + _areaCode2Label.Text + '\n';
				return false;
			}

            if (!IsInteger(System.Text.RegularExpressions.Regex.Replace(_faxNumTextBox.Text, "[ ]", "")))
			{
				msg += this._faxLabel.Text + " " + _number2Label.Text + '\n';
				return false;
			}
			return true;
		}

		/// <summary>
		/// Uses Int64 parsing: "" or non-digits throw and give false, and a sign like "-44" passes.
		/// A value over 19 digits overflows and gives false, while a null string converts to 0 and
		/// passes.
		/// </summary>
		private static bool IsInteger(String str)
		{
			try
			{
				Convert.ToInt64(str);
			}
			catch( Exception )
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Collects the label text of each missing or bad field, one per line. An empty result
		/// means the page is valid, and ValidatePage puts the text into its message.
		/// </summary>
		public string ValidateCustomerDetails()
		{
			string msg = "";
				
			if ( _firstNameTextBox.Text == null || _firstNameTextBox.Text.Length == 0)
			{
				msg += this._firstNameLabel.Text + '\n';
			}

			if ( _lastNameTextBox == null || _lastNameTextBox.Text.Length == 0)
			{
				msg += this._lastNameLabel.Text + '\n';
			}

			if ( _orgTextBox.Text == null || _orgTextBox.Text.Length == 0)
			{
				msg += this._orgLabel.Text + '\n';
			}

			// Each product key part must be exactly five characters. For example,
			// "ABCDE-1234-FGHIJ-67890" fails on its second part.
			if (_prodKey1TextBox.Text.Length != 5 ||
				_prodKey2TextBox.Text.Length != 5 ||
				_prodKey3TextBox.Text.Length != 5 ||
				_prodKey4TextBox.Text.Length != 5)
			{
				msg += this._productKeyLabel.Text + '\n';
			}

			// The placeholder item counts as no selection. When the "Other" text box is enabled it
			// must also hold text.
			if ( _countryComboBox.Text == null || _countryComboBox.Text.Length == 0 || _countryComboBox.Text.Equals(Resources.PleaseSelectStr))
			{
				msg += _countryLabel.Text + '\n';
			}
			else if ( _countryOtherTextBox.Enabled && _countryOtherTextBox.Text.Length == 0)
			{
				msg += _countryLabel.Text + '\n';
			}


			if ( _streetAddressTextBox.Text == null || _streetAddressTextBox.Text.Length == 0)
			{
				msg += _streetAddressLabel.Text + '\n';
			}
			
			if ( _cityTextBox.Text == null || _cityTextBox.Text.Length == 0)
			{
				msg += _cityLabel.Text + '\n';
			}

			if ( _zipTextBox.Text == null || _zipTextBox.Text.Length == 0)
			{
				msg += _postCodeLabel.Text + '\n';
			}

			if ( _stateTextBox.Text == null || _stateTextBox.Text.Length == 0)
			{
				msg += _stateProvinceLabel.Text + '\n';
			}

			// All three phone parts must parse as integers, so an empty country or area code is
			// reported. Only spaces are removed from the number before the check.
			if (!IsInteger(this._phoneCountryCodeTextBox.Text))
			{
				msg += this._phoneGroupBox.Text + " " + _countryCodeLabel.Text + '\n';
			}
				
			if (!IsInteger(this._phoneAreaCodeTextBox.Text))
			{
				msg += this._phoneGroupBox.Text + " " + _areaCodeLabel.Text +'\n';
			}
				
			if (!IsInteger(System.Text.RegularExpressions.Regex.Replace(_phoneNumTextBox.Text, "[ ]", "")))
			{
				msg += this._phoneGroupBox.Text + " " + _numberLabel.Text + '\n';
			}
			
			bool faxEmpty = IsFaxEmpty();
			bool emailEmpty = IsEmailEmpty();
            // At least one of fax or email is needed. When both are given, both are checked, and
            // each check appends its own line.
            if(faxEmpty && emailEmpty != false) // If both are empty
            {
                msg += _faxLabel.Text + " or " + _emailLabel.Text+'\n';
            }
            else if (faxEmpty)
            {
                IsEmailValid(ref msg);
            }
            else if (emailEmpty)
            {
                IsFaxValid(ref msg);
            }
            else
			{
				IsEmailValid(ref msg);
				IsFaxValid(ref msg);
			}

			// Required-field labels contain "*". Removing every asterisk keeps the marker out of
			// the message list.
			return msg.Replace("*", "");
		}

		/// <summary>
		/// For each instrument row, finds the document node whose Name is the row's type and reads
		/// its serial pattern and readable format. It stops at the first mismatch and appends one
		/// line. An empty serial is not checked.
		/// </summary>
		private bool IsSerialNumCorrect(GridControl gridControl, ref string msg)
		{
			string instrumentType = "";
			XmlNode instrumentElement;
			string regex = "";
			string correctFormat = "";
			string gridISN = "";
			Regex regx;

			foreach (DataRow dr in gridControl.DataRows)
			{
				// Calls ToString on cell values without a null check. ValidateProductDetails only
				// calls this after IsInstrumentEmptyCells finds no null cells.
				instrumentType = dr.Cells[_instTypeColumn.Index].Value.ToString();
                instrumentElement = this.mRegDoc.SelectSingleNode("RegistrationFields/InstrumentDetailsFields/InstrumentTypes/Instrument[@Name='" + instrumentType + "']");
				regex = instrumentElement.Attributes["InstrumentSerialNumberRegEx"].Value;
				correctFormat = instrumentElement.Attributes["IsnRightFormat"].Value;
				regx = new Regex(regex);
				
				gridISN = dr.Cells[_instSNColumn.Index].Value.ToString();
				// After this step, "AB-123" is matched as "AB_123", so the document's patterns
				// must expect "_" wherever a user types "-".
				gridISN = ReplaceHephenWithUnderScore(gridISN);
				if (gridISN != null && gridISN != "" && !regx.IsMatch(gridISN))
				{
					msg += "Incorrect Instrument Model Serial Number format (Correct format: " + correctFormat + ")\n";
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// This is an important piece necessary for localized instrument types. The hidden pipe character and comma character may no longer
		/// be found with a regex match because these items have been deserialized from the local language. Changing the hyphen to an 
		/// underscore seems to be the most prudent approach because it will require no changes to existing strings.
		/// </summary>
		/// <param name="serialNum"></param>
		/// <returns></returns>
		private static string ReplaceHephenWithUnderScore(string serialNum)
		{
			// validate input
			if (string.IsNullOrEmpty(serialNum))
				return serialNum;
 
			return serialNum.Replace('-', '_');
		}

		/// <summary>
		/// True as soon as any row lacks a type, a model or a serial. An empty serial string also
		/// counts as missing.
		/// </summary>
		private bool IsInstrumentEmptyCells()
		{
			foreach (DataRow dr in this._instrumentGridControl.DataRows)
			{
				if (dr.Cells[_instTypeColumn.Index].Value == null
					|| dr.Cells[_instModelNameColumn.Index].Value == null
					|| dr.Cells[_instSNColumn.Index].Value == null
					|| dr.Cells[_instSNColumn.Index].Value.ToString().Length == 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// An accessory row needs its instrument and its accessory. The accessory serial is
		/// optional.
		/// </summary>
		private bool IsAccessoryEmptyCells()
		{

			foreach (DataRow dr in this._accessoryGridControl.DataRows)
			{

				if (dr.Cells[_accInstModelColumn.Index].Value == null
					|| dr.Cells[_accessoryColumn.Index].Value == null )
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Instrument and accessory checks apply only when the software-only box is unchecked. The
		/// CFR choice is required in every case.
		/// </summary>
		public string ValidateProductDetails()
		{
			string msg = "";

			if (!this._softOnlyProdCheckBox.Checked)
			{
			    // Without any instrument rows, the instrument label is reported. The empty-cell
			    // and serial checks are skipped.
			    if (this._instrumentGridControl.DataRows.Count <= 0)
			    {
				    msg += this._instrumentModelLabel.Text + '\n';
			    }
			    else
			    {				
					if (IsInstrumentEmptyCells())
					{
						msg += Resources.MissingInstrumentDetails + '\n';
					}
					else
					{
						IsSerialNumCorrect(this._instrumentGridControl, ref msg);
					}
			    }

				if (IsAccessoryEmptyCells())
				{
					msg += Resources.MissingAccessoryDetails + '\n';
				}
			}

			if (this._cfrEnvComboBox.Text == null || this._cfrEnvComboBox.Text.Length == 0)
			{
				msg += this._cfrEnvLabel.Text + '\n';
			}

			return msg.Replace("*", "");;
		}

		/// <summary>
		/// Industry and WorkFocus go through the properties, so when "Other" is chosen the free
		/// text is what gets tested. Job function is not required.
		/// </summary>
		public string ValidateUsageDetails()
		{
			string msg = "";

			if (Industry.Length == 0 || Industry.Equals(Resources.PleaseSelectStr))
			{
				msg += this._industryLabel.Text + '\n';
			}

			if (WorkField.Length == 0)
			{
				msg += this._workFieldsLabel.Text + '\n';
			}

			if (WorkFocus.Length == 0)
			{
				msg += _workFocusLabel.Text + '\n';
			}

			return msg.Replace("*", "");
		}

		/// <summary>
		/// Only the customer, product and usage pages have checks. Any other page, such as trial or
		/// activation, passes.
		/// </summary>
		protected virtual bool ValidatePage(int piPageNumber)
		{
			// A resource format string whose {0} receives the list of missing fields built by the
			// page's check.
			string err = Resources.SpecifyFollowingFields;

			// set actions for individual form
			if (_oMainTabControl.TabPages[piPageNumber] == _customerDetailsTabPage)
			{
				string customerstr = ValidateCustomerDetails();
				if (customerstr == "")
					return true;
				else
				{
					MessageBox.Show(this, String.Format(err, customerstr), Resources.MissingCustomerDetails,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			else if (_oMainTabControl.TabPages[piPageNumber] == _productDetailsTabPage)
			{
				string productstr = ValidateProductDetails();
				if (productstr == "")
					return true;
				else
				{
					MessageBox.Show(this, String.Format(err, productstr), Resources.MissingProductDetails,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			else if (_oMainTabControl.TabPages[piPageNumber] == _usageDetailsTabPage)
			{
				string usagestr = ValidateUsageDetails();
				if (usagestr == "")
					return true;
				else
				{
					MessageBox.Show(this, String.Format(err, usagestr), Resources.MissingUsageDetails,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}

			return true;
		}

		#region PROPERTIES

		public int CurrentPage 
		{
			get { return _iCurrentPage; }
		}

		/// <summary>
		/// These plain values are set by the caller. RegistrationProcessingForm receives
		/// LicenseServerURL, ToleranceLevel and MajorVersionNumber, and ToleranceLevel also goes to
		/// ActivateLicense.
		/// </summary>
		public String ProductName
		{
			get { return productName; }
			set { productName = value; }
		}

		public String VersionNumber
		{
			get { return versionNumber; }
			set { versionNumber = value; }
		}

		public String MajorVersionNumber
		{
			get { return majorVersionNumber; }
			set { majorVersionNumber = value; }
		}

		public String LicenseServerURL
		{
			get { return licenseServerURL; }
			set { licenseServerURL = value; }
		}

		public int ToleranceLevel
		{
			get { return toleranceLevel; }
			set { toleranceLevel = value; }
		}

		/// <summary>
		/// Must be assigned before ShowDialog(TrialLimit). GetValuesXmlFileFullName, IsUpgrading,
		/// IsActivationRequired and FormClosing read it without a null check.
		/// </summary>
		public ExtendedLicense License
		{
			get { return license; }
			set { license = value; }
		}

		/// <summary>
		/// Hides Form.DialogResult with a read-only version, so callers using a WizardForm
		/// reference can only read it. This class writes it through base.DialogResult.
		/// </summary>
		public new DialogResult DialogResult
		{
			get { return base.DialogResult; }
		}

		#endregion
		#region VAR_COLLECTIONS

		protected Button _oRegisterBtn;
		protected Button _oNextBtn;
		protected Button _oPreviousBtn;
		protected Button _oCancelBtn;
		protected TabControl _oMainTabControl;
		protected PageIndexChangedDlgt _dPageIndexChanged;
		/// <summary>
		/// Holds one ArrayList per tab page in tab order, each with that page's controls. The list
		/// position is the page index used everywhere.
		/// </summary>
		protected ArrayList _oControlsInPage; // Contains ArrayLists with controls on them
		/// <summary>
		/// Current page index. It is set by ShowDialog(owner, page) before showing and then by
		/// DisplayCurrentPage.
		/// </summary>
		private int _iCurrentPage;

		protected System.Windows.Forms.Panel panel1;

		private String productName;
		private String versionNumber;
		private String majorVersionNumber;
		private String licenseServerURL;
		private int toleranceLevel;
		private ExtendedLicense license;
		/// <summary>
		/// Holds one bool per page, parallel to _oControlsInPage. An entry is true once
		/// ActivatePage has run for that page.
		/// </summary>
		private ArrayList _oPagesActivated;
		private TabPage _trialTabPage;
		private TabPage _customerDetailsTabPage;
		private ProgressBar daysProgressBar;
		private Label trialExpiryLbl;
		private TabPage _productDetailsTabPage;
		private TabPage _usageDetailsTabPage;
		private TextBox _lastNameTextBox;
		private TextBox _firstNameTextBox;
		private TextBox _titleTextBox;
		private Label _lastNameLabel;
		private Label _firstNameLabel;
		private Label _titleLabel;
		private TextBox _orgTextBox;
		private Label _orgLabel;
		private TextBox _countryOtherTextBox;
		private ComboBox _countryComboBox;
		private Label _countryLabel;
		private Label _productKeyLabel;
		private TextBox _zipTextBox;
		private Label _postCodeLabel;
		private TextBox _stateTextBox;
		private Label _stateProvinceLabel;
		private TextBox _cityTextBox;
		private Label _cityLabel;
		private TextBox _streetAddressTextBox;
		private Label _streetAddressLabel;
		private Label _countryOtherLabel;
		private TextBox _faxNumTextBox;
		private TextBox _faxAreaCodeTextBox;
		private Label _number2Label;
		private Label _areaCode2Label;
		private Label _countryCode2Label;
		private TextBox _faxCountryCodeTextBox;
		private TextBox _phoneNumTextBox;
		private TextBox _phoneAreaCodeTextBox;
		private Label _numberLabel;
		private Label _areaCodeLabel;
		private Label _countryCodeLabel;
		private TextBox _emailTextBox;
		private Label _emailLabel;
		private TextBox _phoneCountryCodeTextBox;
		private Label _faxLabel;
		private GroupBox groupBox1;
		private GroupBox GRP_InstrumentDetails;
		private ComboBox _cfrEnvComboBox;
		private Label _cfrEnvLabel;
		private Label _accessoriesLabel;
		private Label _instrumentModelLabel;
		private GroupBox groupBox2;
		private ComboBox _wkFocusComboBox;
		private TextBox _jobFunctionOtherTextBox;
		private TextBox _workFocusOtherTextBox;
		private TextBox _industryOtherTextBox;
		private TextBox _wkFieldsOtherTextBox;
		private ComboBox _jobFuncComboBox;
		private Label _jobFunctionLabel;
		private Label _workFocusLabel;
		private ListBox _wkFieldListBox;
		private ComboBox _industryComboBox;
		private Label _workFieldsLabel;
		private Label _industryLabel;
		private CheckBox _softUpgCheckBox;
		private CheckBox _infoPeltetecTrainingCheckBox;
		private CheckBox _joinUserGroupsCheckBox;
		private CheckBox _joinSurveysCheckBox;
		private CheckBox _infoPeltetecProductsCheckBox;
		/// <summary>
		/// Supplies the registration type, product name and version. It steers captions, button
		/// state, product key handling and the start page.
		/// </summary>
		private Registration mRegistration;
		private TabPage _activationTabPage;
		private TextBox _machineKeyTextBox;
		private Label _machineKeyLabel;
		private Label _unlockCodeLabel;
		private TextBox textBox2;
		private Label label1;
		private TextBox textBox3;
		private Label label2;
		private GroupBox _aukGroupBox;
		private LinkLabel _helpLinkLabel;
		private LinkLabel _privacyStatementLinkLabel;
		/// <summary>
		/// Created in InitXmlDoc before the load is attempted. If loading fails it stays empty, and
		/// later lookups in it find no nodes.
		/// </summary>
		private XmlDocument mRegDoc;

		private bool b_formInitialiseComplete = false;
		private GroupBox groupBox4;
		private ToolTip toolTip1;
		private Label _productDetailsLabel;
		private Label _wkFieldOtherLabel;
		private Label _industryOtherLabel;
		private Label _jobFuncOtherLabel;
		private Label _workFocusOtherLabel;
		private Label label3;

		private Button _activateButton;
		private Label label4;
		private GridControl _accessoryGridControl;
		private Column _accInstModelColumn;
		private Column _accessoryColumn;
		private Column _accSNColumn;
		private DataRow dataRowTemplate2;
		private DataCell celldataRowTemplate2column1;
		private DataCell celldataRowTemplate2column2;
		private DataCell celldataRowTemplate2column3;
		private GroupByRow groupByRow2;
		private ColumnManagerRow columnManagerRow2;
		private ColumnManagerCell cellcolumnManagerRow2column1;
		private ColumnManagerCell cellcolumnManagerRow2column2;
		private ColumnManagerCell cellcolumnManagerRow2column3;
		private GridControl _instrumentGridControl;
		private Column _instTypeColumn;
		private Column _instModelNameColumn;
		private Column _instSNColumn;
		private DataRow dataRowTemplate1;
		private DataCell _instTypeDataCell;
		private DataCell celldataRowTemplate1column2;
		private DataCell celldataRowTemplate1column3;
		private GroupByRow groupByRow1;
		private ColumnManagerRow columnManagerRow1;
		private ColumnManagerCell cellcolumnManagerRow1column1;
		private ColumnManagerCell cellcolumnManagerRow1column2;
		private ColumnManagerCell cellcolumnManagerRow1column3;
		private Button _addAccButton;
		private Button _addInstButton;
		private CheckBox _softOnlyProdCheckBox;
		private Button _removeAccButton;
		private Button _removeInstButton;
		private RegistrationTextBox _prodKey4TextBox;
		private RegistrationTextBox _prodKey3TextBox;
		private RegistrationTextBox _prodKey2TextBox;
		private RegistrationTextBox _prodKey1TextBox;
		private ProgressBar activationDaysProgressBar;
		private Label activationTrialExpiryLbl;
		private RegistrationTextBox _aukTextBox9;
		private RegistrationTextBox _aukTextBox10;
		private RegistrationTextBox _aukTextBox11;
		private RegistrationTextBox _aukTextBox12;
		private RegistrationTextBox _aukTextBox5;
		private RegistrationTextBox _aukTextBox6;
		private RegistrationTextBox _aukTextBox7;
		private RegistrationTextBox _aukTextBox8;
		private RegistrationTextBox _aukTextBox4;
		private RegistrationTextBox _aukTextBox3;
		private RegistrationTextBox _aukTextBox2;
		private RegistrationTextBox _aukTextBox1;
		private HelpProvider _swRegHelpProvider;
		/// <summary>
		/// Chooses the language of the registration-fields file and help file, and maps values
		/// between displayed and English text.
		/// </summary>
		private LanguageHelper mLanguageHelper;
        private LinkLabel _aboutLinkLabel;
        private GroupBox _phoneGroupBox;
        private Label label5;
        private PictureBox pictureBox1;
        private Label label6;
        private System.ComponentModel.IContainer components;

        private const string EXPIRED_FONT_STYLE = "Arial";

		private const int EXPIRED_FONT_SIZE = 9;

		/// <summary>
		/// other is English so it is a constant. It is used extensively in the logic but only text that the user sees has to be localized
		/// </summary>
		private const string OTHER = "Other";
		// This is not a localized respretment
		private const string INST_SEP = "|";

		// This is not a localized respretment
		private const string SN_SEP = ";";

		#endregion

		#region VAR_DELEGATES

		/// <summary>
		/// The page-change delegate. Its targets receive the index of the page to show.
		/// </summary>
		public delegate void PageIndexChangedDlgt(int piPageIndex);
		private WizardForm.PageIndexChangedDlgt PageIndexChangedDelegate
		{
			get { return _dPageIndexChanged; }
		}

		
		/// <summary>
		/// Multicast targets run in the order added, so the buttons are set for the new index
		/// before DisplayCurrentPage shows it.
		/// </summary>
		private void InitialiseDelegates()
		{
			_dPageIndexChanged = new WizardForm.PageIndexChangedDlgt(EnablePrevNextButton);
			_dPageIndexChanged += new WizardForm.PageIndexChangedDlgt(DisplayCurrentPage);
		}

		#endregion

		#region FUNCTIONALITY

		/// <summary>
		/// Needs at least one tab page. The tab control is detached so its tabs are never shown,
		/// and each page's controls are recorded with their positions shifted to form coordinates.
		/// </summary>
		protected void InitializePages()
		{
			if (_oMainTabControl.TabCount > 0)
			{
				_oMainTabControl.Parent = null;
				// Adjust for height of tab headers
				_oMainTabControl.Scale(1f, (float)(_oMainTabControl.ClientSize.Height + _oMainTabControl.GetTabRect(0).Height) / _oMainTabControl.ClientSize.Height);
			
				// Collect all controls from each page
				_oControlsInPage = new ArrayList(_oMainTabControl.TabPages.Count);
				_oPagesActivated = new ArrayList();

				// Move controls to this form and hide them
				foreach (TabPage oPage in _oMainTabControl.TabPages)
				{
					ArrayList oControls = new ArrayList(oPage.Controls.Count);

					foreach (Control oControl in oPage.Controls)
					{
						// Adding the tab control's location keeps each control in the same place
						// on screen once it is reparented to the form.
						oControl.Location = new Point(_oMainTabControl.Location.X + oControl.Location.X, _oMainTabControl.Location.Y + oControl.Location.Y);
						oControls.Add(oControl);
					}

					_oControlsInPage.Add(oControls);
					// Every page starts out not activated, so the first DisplayCurrentPage of each
					// one calls ActivatePage.
					_oPagesActivated.Add(false);
				}

				// Start
				PageIndexChangedDelegate(CurrentPage);
			}
		}

		#endregion
		#region CODE

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's component container, which owns the tooltip, only when
			// called from Dispose and not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
			this._oRegisterBtn = new System.Windows.Forms.Button();
			this._oNextBtn = new System.Windows.Forms.Button();
			this._oPreviousBtn = new System.Windows.Forms.Button();
			this._oCancelBtn = new System.Windows.Forms.Button();
			this._oMainTabControl = new System.Windows.Forms.TabControl();
			this._trialTabPage = new System.Windows.Forms.TabPage();
			this.label6 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.daysProgressBar = new System.Windows.Forms.ProgressBar();
			this.trialExpiryLbl = new System.Windows.Forms.Label();
			this._customerDetailsTabPage = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._phoneGroupBox = new System.Windows.Forms.GroupBox();
			this._phoneNumTextBox = new System.Windows.Forms.TextBox();
			this._phoneCountryCodeTextBox = new System.Windows.Forms.TextBox();
			this._countryCodeLabel = new System.Windows.Forms.Label();
			this._areaCodeLabel = new System.Windows.Forms.Label();
			this._numberLabel = new System.Windows.Forms.Label();
			this._phoneAreaCodeTextBox = new System.Windows.Forms.TextBox();
			this._prodKey4TextBox = new RegistrationTextBox();
			this._prodKey3TextBox = new RegistrationTextBox();
			this._prodKey2TextBox = new RegistrationTextBox();
			this._prodKey1TextBox = new RegistrationTextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this._faxNumTextBox = new System.Windows.Forms.TextBox();
			this._faxAreaCodeTextBox = new System.Windows.Forms.TextBox();
			this._number2Label = new System.Windows.Forms.Label();
			this._areaCode2Label = new System.Windows.Forms.Label();
			this._countryCode2Label = new System.Windows.Forms.Label();
			this._faxCountryCodeTextBox = new System.Windows.Forms.TextBox();
			this._emailTextBox = new System.Windows.Forms.TextBox();
			this._emailLabel = new System.Windows.Forms.Label();
			this._faxLabel = new System.Windows.Forms.Label();
			this._countryOtherLabel = new System.Windows.Forms.Label();
			this._zipTextBox = new System.Windows.Forms.TextBox();
			this._postCodeLabel = new System.Windows.Forms.Label();
			this._stateTextBox = new System.Windows.Forms.TextBox();
			this._stateProvinceLabel = new System.Windows.Forms.Label();
			this._cityTextBox = new System.Windows.Forms.TextBox();
			this._cityLabel = new System.Windows.Forms.Label();
			this._streetAddressTextBox = new System.Windows.Forms.TextBox();
			this._streetAddressLabel = new System.Windows.Forms.Label();
			this._productKeyLabel = new System.Windows.Forms.Label();
			this._orgTextBox = new System.Windows.Forms.TextBox();
			this._orgLabel = new System.Windows.Forms.Label();
			this._countryOtherTextBox = new System.Windows.Forms.TextBox();
			this._countryComboBox = new System.Windows.Forms.ComboBox();
			this._countryLabel = new System.Windows.Forms.Label();
			this._lastNameTextBox = new System.Windows.Forms.TextBox();
			this._firstNameTextBox = new System.Windows.Forms.TextBox();
			this._titleTextBox = new System.Windows.Forms.TextBox();
			this._lastNameLabel = new System.Windows.Forms.Label();
			this._firstNameLabel = new System.Windows.Forms.Label();
			this._titleLabel = new System.Windows.Forms.Label();
			this._productDetailsTabPage = new System.Windows.Forms.TabPage();
			this.GRP_InstrumentDetails = new System.Windows.Forms.GroupBox();
			this._removeAccButton = new System.Windows.Forms.Button();
			this._removeInstButton = new System.Windows.Forms.Button();
			this._softOnlyProdCheckBox = new System.Windows.Forms.CheckBox();
			this._addAccButton = new System.Windows.Forms.Button();
			this._addInstButton = new System.Windows.Forms.Button();
			this._accessoryGridControl = new Xceed.Grid.GridControl();
			this._accInstModelColumn = new Xceed.Grid.Column();
			this._accessoryColumn = new Xceed.Grid.Column();
			this._accSNColumn = new Xceed.Grid.Column();
			this.dataRowTemplate2 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate2column1 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate2column2 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate2column3 = new Xceed.Grid.DataCell();
			this.groupByRow2 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow2 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow2column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow2column2 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow2column3 = new Xceed.Grid.ColumnManagerCell();
			this._instrumentGridControl = new Xceed.Grid.GridControl();
			this._instTypeColumn = new Xceed.Grid.Column();
			this._instModelNameColumn = new Xceed.Grid.Column();
			this._instSNColumn = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this._instTypeDataCell = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
			this.groupByRow1 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
			this._productDetailsLabel = new System.Windows.Forms.Label();
			this._cfrEnvComboBox = new System.Windows.Forms.ComboBox();
			this._cfrEnvLabel = new System.Windows.Forms.Label();
			this._accessoriesLabel = new System.Windows.Forms.Label();
			this._instrumentModelLabel = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._usageDetailsTabPage = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this._jobFuncOtherLabel = new System.Windows.Forms.Label();
			this._workFocusOtherLabel = new System.Windows.Forms.Label();
			this._wkFieldOtherLabel = new System.Windows.Forms.Label();
			this._industryOtherLabel = new System.Windows.Forms.Label();
			this._softUpgCheckBox = new System.Windows.Forms.CheckBox();
			this._infoPeltetecTrainingCheckBox = new System.Windows.Forms.CheckBox();
			this._joinUserGroupsCheckBox = new System.Windows.Forms.CheckBox();
			this._joinSurveysCheckBox = new System.Windows.Forms.CheckBox();
			this._infoPeltetecProductsCheckBox = new System.Windows.Forms.CheckBox();
			this._wkFocusComboBox = new System.Windows.Forms.ComboBox();
			this._jobFunctionOtherTextBox = new System.Windows.Forms.TextBox();
			this._workFocusOtherTextBox = new System.Windows.Forms.TextBox();
			this._industryOtherTextBox = new System.Windows.Forms.TextBox();
			this._wkFieldsOtherTextBox = new System.Windows.Forms.TextBox();
			this._jobFuncComboBox = new System.Windows.Forms.ComboBox();
			this._jobFunctionLabel = new System.Windows.Forms.Label();
			this._workFocusLabel = new System.Windows.Forms.Label();
			this._wkFieldListBox = new System.Windows.Forms.ListBox();
			this._industryComboBox = new System.Windows.Forms.ComboBox();
			this._workFieldsLabel = new System.Windows.Forms.Label();
			this._industryLabel = new System.Windows.Forms.Label();
			this._activationTabPage = new System.Windows.Forms.TabPage();
			this._aukGroupBox = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this._aukTextBox9 = new RegistrationTextBox();
			this._aukTextBox10 = new RegistrationTextBox();
			this._aukTextBox11 = new RegistrationTextBox();
			this._aukTextBox12 = new RegistrationTextBox();
			this._aukTextBox5 = new RegistrationTextBox();
			this._aukTextBox6 = new RegistrationTextBox();
			this._aukTextBox7 = new RegistrationTextBox();
			this._aukTextBox8 = new RegistrationTextBox();
			this._aukTextBox4 = new RegistrationTextBox();
			this._aukTextBox3 = new RegistrationTextBox();
			this._aukTextBox2 = new RegistrationTextBox();
			this._aukTextBox1 = new RegistrationTextBox();
			this.activationDaysProgressBar = new System.Windows.Forms.ProgressBar();
			this.activationTrialExpiryLbl = new System.Windows.Forms.Label();
			this._unlockCodeLabel = new System.Windows.Forms.Label();
			this._machineKeyTextBox = new System.Windows.Forms.TextBox();
			this._machineKeyLabel = new System.Windows.Forms.Label();
			this._helpLinkLabel = new System.Windows.Forms.LinkLabel();
			this._privacyStatementLinkLabel = new System.Windows.Forms.LinkLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._activateButton = new System.Windows.Forms.Button();
			this._swRegHelpProvider = new System.Windows.Forms.HelpProvider();
			this._aboutLinkLabel = new System.Windows.Forms.LinkLabel();
			this._oMainTabControl.SuspendLayout();
			this._trialTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this._customerDetailsTabPage.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this._phoneGroupBox.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this._productDetailsTabPage.SuspendLayout();
			this.GRP_InstrumentDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._accessoryGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._instrumentGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this._usageDetailsTabPage.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this._activationTabPage.SuspendLayout();
			this._aukGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _oRegisterBtn
			// 
			resources.ApplyResources(this._oRegisterBtn, "_oRegisterBtn");
			this._oRegisterBtn.Name = "_oRegisterBtn";
			this._oRegisterBtn.Click += new System.EventHandler(this._oRegisterBtn_Click);
			// 
			// _oNextBtn
			// 
			resources.ApplyResources(this._oNextBtn, "_oNextBtn");
			this._oNextBtn.Name = "_oNextBtn";
			this._oNextBtn.Click += new System.EventHandler(this._oNextBtn_Click);
			// 
			// _oPreviousBtn
			// 
			resources.ApplyResources(this._oPreviousBtn, "_oPreviousBtn");
			this._oPreviousBtn.Name = "_oPreviousBtn";
			this._oPreviousBtn.Click += new System.EventHandler(this._oPreviousBtn_Click);
			// 
			// _oCancelBtn
			// 
			resources.ApplyResources(this._oCancelBtn, "_oCancelBtn");
			this._oCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._oCancelBtn.Name = "_oCancelBtn";
			this._oCancelBtn.Click += new System.EventHandler(this._oCancelBtn_Click);
			// 
			// _oMainTabControl
			// 
			resources.ApplyResources(this._oMainTabControl, "_oMainTabControl");
			this._oMainTabControl.Controls.Add(this._trialTabPage);
			this._oMainTabControl.Controls.Add(this._customerDetailsTabPage);
			this._oMainTabControl.Controls.Add(this._productDetailsTabPage);
			this._oMainTabControl.Controls.Add(this._usageDetailsTabPage);
			this._oMainTabControl.Controls.Add(this._activationTabPage);
			this._oMainTabControl.Name = "_oMainTabControl";
			this._oMainTabControl.SelectedIndex = 0;
			// 
			// _trialTabPage
			// 
			this._trialTabPage.BackColor = System.Drawing.Color.White;
			this._trialTabPage.Controls.Add(this.label6);
			this._trialTabPage.Controls.Add(this.pictureBox1);
			this._trialTabPage.Controls.Add(this.daysProgressBar);
			this._trialTabPage.Controls.Add(this.trialExpiryLbl);
			this._swRegHelpProvider.SetHelpKeyword(this._trialTabPage, resources.GetString("_trialTabPage.HelpKeyword"));
			this._swRegHelpProvider.SetHelpNavigator(this._trialTabPage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_trialTabPage.HelpNavigator"))));
			resources.ApplyResources(this._trialTabPage, "_trialTabPage");
			this._trialTabPage.Name = "_trialTabPage";
			this._swRegHelpProvider.SetShowHelp(this._trialTabPage, ((bool)(resources.GetObject("_trialTabPage.ShowHelp"))));
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// pictureBox1
			// 
			this._swRegHelpProvider.SetHelpKeyword(this.pictureBox1, resources.GetString("pictureBox1.HelpKeyword"));
			this._swRegHelpProvider.SetHelpNavigator(this.pictureBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox1.HelpNavigator"))));
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this._swRegHelpProvider.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
			this.pictureBox1.TabStop = false;
			// 
			// daysProgressBar
			// 
			resources.ApplyResources(this.daysProgressBar, "daysProgressBar");
			this.daysProgressBar.Name = "daysProgressBar";
			// 
			// trialExpiryLbl
			// 
			resources.ApplyResources(this.trialExpiryLbl, "trialExpiryLbl");
			this.trialExpiryLbl.Name = "trialExpiryLbl";
			// 
			// _customerDetailsTabPage
			// 
			this._customerDetailsTabPage.Controls.Add(this.groupBox1);
			this._swRegHelpProvider.SetHelpKeyword(this._customerDetailsTabPage, resources.GetString("_customerDetailsTabPage.HelpKeyword"));
			this._swRegHelpProvider.SetHelpNavigator(this._customerDetailsTabPage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_customerDetailsTabPage.HelpNavigator"))));
			resources.ApplyResources(this._customerDetailsTabPage, "_customerDetailsTabPage");
			this._customerDetailsTabPage.Name = "_customerDetailsTabPage";
			this._swRegHelpProvider.SetShowHelp(this._customerDetailsTabPage, ((bool)(resources.GetObject("_customerDetailsTabPage.ShowHelp"))));
			this._customerDetailsTabPage.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this._phoneGroupBox);
			this.groupBox1.Controls.Add(this._prodKey4TextBox);
			this.groupBox1.Controls.Add(this._prodKey3TextBox);
			this.groupBox1.Controls.Add(this._prodKey2TextBox);
			this.groupBox1.Controls.Add(this._prodKey1TextBox);
			this.groupBox1.Controls.Add(this.groupBox4);
			this.groupBox1.Controls.Add(this._countryOtherLabel);
			this.groupBox1.Controls.Add(this._zipTextBox);
			this.groupBox1.Controls.Add(this._postCodeLabel);
			this.groupBox1.Controls.Add(this._stateTextBox);
			this.groupBox1.Controls.Add(this._stateProvinceLabel);
			this.groupBox1.Controls.Add(this._cityTextBox);
			this.groupBox1.Controls.Add(this._cityLabel);
			this.groupBox1.Controls.Add(this._streetAddressTextBox);
			this.groupBox1.Controls.Add(this._streetAddressLabel);
			this.groupBox1.Controls.Add(this._productKeyLabel);
			this.groupBox1.Controls.Add(this._orgTextBox);
			this.groupBox1.Controls.Add(this._orgLabel);
			this.groupBox1.Controls.Add(this._countryOtherTextBox);
			this.groupBox1.Controls.Add(this._countryComboBox);
			this.groupBox1.Controls.Add(this._countryLabel);
			this.groupBox1.Controls.Add(this._lastNameTextBox);
			this.groupBox1.Controls.Add(this._firstNameTextBox);
			this.groupBox1.Controls.Add(this._titleTextBox);
			this.groupBox1.Controls.Add(this._lastNameLabel);
			this.groupBox1.Controls.Add(this._firstNameLabel);
			this.groupBox1.Controls.Add(this._titleLabel);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _phoneGroupBox
			// 
			this._phoneGroupBox.Controls.Add(this._phoneNumTextBox);
			this._phoneGroupBox.Controls.Add(this._phoneCountryCodeTextBox);
			this._phoneGroupBox.Controls.Add(this._countryCodeLabel);
			this._phoneGroupBox.Controls.Add(this._areaCodeLabel);
			this._phoneGroupBox.Controls.Add(this._numberLabel);
			this._phoneGroupBox.Controls.Add(this._phoneAreaCodeTextBox);
			resources.ApplyResources(this._phoneGroupBox, "_phoneGroupBox");
			this._phoneGroupBox.Name = "_phoneGroupBox";
			this._phoneGroupBox.TabStop = false;
			// 
			// _phoneNumTextBox
			// 
			resources.ApplyResources(this._phoneNumTextBox, "_phoneNumTextBox");
			this._phoneNumTextBox.Name = "_phoneNumTextBox";
			// 
			// _phoneCountryCodeTextBox
			// 
			resources.ApplyResources(this._phoneCountryCodeTextBox, "_phoneCountryCodeTextBox");
			this._phoneCountryCodeTextBox.Name = "_phoneCountryCodeTextBox";
			// 
			// _countryCodeLabel
			// 
			resources.ApplyResources(this._countryCodeLabel, "_countryCodeLabel");
			this._countryCodeLabel.Name = "_countryCodeLabel";
			// 
			// _areaCodeLabel
			// 
			resources.ApplyResources(this._areaCodeLabel, "_areaCodeLabel");
			this._areaCodeLabel.Name = "_areaCodeLabel";
			// 
			// _numberLabel
			// 
			resources.ApplyResources(this._numberLabel, "_numberLabel");
			this._numberLabel.Name = "_numberLabel";
			// 
			// _phoneAreaCodeTextBox
			// 
			resources.ApplyResources(this._phoneAreaCodeTextBox, "_phoneAreaCodeTextBox");
			this._phoneAreaCodeTextBox.Name = "_phoneAreaCodeTextBox";
			// 
			// _prodKey4TextBox
			// 
			resources.ApplyResources(this._prodKey4TextBox, "_prodKey4TextBox");
			this._prodKey4TextBox.Name = "_prodKey4TextBox";
			this._prodKey4TextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._prodKey4TextBox.PasteOccurred += new ClipboardPasteOccurred(this._prodKey1TextBox_PasteOccurred);
			// 
			// _prodKey3TextBox
			// 
			resources.ApplyResources(this._prodKey3TextBox, "_prodKey3TextBox");
			this._prodKey3TextBox.Name = "_prodKey3TextBox";
			this._prodKey3TextBox.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._prodKey3TextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._prodKey3TextBox.PasteOccurred += new ClipboardPasteOccurred(this._prodKey1TextBox_PasteOccurred);
			// 
			// _prodKey2TextBox
			// 
			resources.ApplyResources(this._prodKey2TextBox, "_prodKey2TextBox");
			this._prodKey2TextBox.Name = "_prodKey2TextBox";
			this._prodKey2TextBox.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._prodKey2TextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._prodKey2TextBox.PasteOccurred += new ClipboardPasteOccurred(this._prodKey1TextBox_PasteOccurred);
			// 
			// _prodKey1TextBox
			// 
			resources.ApplyResources(this._prodKey1TextBox, "_prodKey1TextBox");
			this._prodKey1TextBox.Name = "_prodKey1TextBox";
			this._prodKey1TextBox.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._prodKey1TextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._prodKey1TextBox.PasteOccurred += new ClipboardPasteOccurred(this._prodKey1TextBox_PasteOccurred);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this._faxNumTextBox);
			this.groupBox4.Controls.Add(this._faxAreaCodeTextBox);
			this.groupBox4.Controls.Add(this._number2Label);
			this.groupBox4.Controls.Add(this._areaCode2Label);
			this.groupBox4.Controls.Add(this._countryCode2Label);
			this.groupBox4.Controls.Add(this._faxCountryCodeTextBox);
			this.groupBox4.Controls.Add(this._emailTextBox);
			this.groupBox4.Controls.Add(this._emailLabel);
			this.groupBox4.Controls.Add(this._faxLabel);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// _faxNumTextBox
			// 
			resources.ApplyResources(this._faxNumTextBox, "_faxNumTextBox");
			this._faxNumTextBox.Name = "_faxNumTextBox";
			// 
			// _faxAreaCodeTextBox
			// 
			resources.ApplyResources(this._faxAreaCodeTextBox, "_faxAreaCodeTextBox");
			this._faxAreaCodeTextBox.Name = "_faxAreaCodeTextBox";
			// 
			// _number2Label
			// 
			resources.ApplyResources(this._number2Label, "_number2Label");
			this._number2Label.Name = "_number2Label";
			// 
			// _areaCode2Label
			// 
			resources.ApplyResources(this._areaCode2Label, "_areaCode2Label");
			this._areaCode2Label.Name = "_areaCode2Label";
			// 
			// _countryCode2Label
			// 
			resources.ApplyResources(this._countryCode2Label, "_countryCode2Label");
			this._countryCode2Label.Name = "_countryCode2Label";
			// 
			// _faxCountryCodeTextBox
			// 
			resources.ApplyResources(this._faxCountryCodeTextBox, "_faxCountryCodeTextBox");
			this._faxCountryCodeTextBox.Name = "_faxCountryCodeTextBox";
			// 
			// _emailTextBox
			// 
			resources.ApplyResources(this._emailTextBox, "_emailTextBox");
			this._emailTextBox.Name = "_emailTextBox";
			// 
			// _emailLabel
			// 
			resources.ApplyResources(this._emailLabel, "_emailLabel");
			this._emailLabel.Name = "_emailLabel";
			// 
			// _faxLabel
			// 
			resources.ApplyResources(this._faxLabel, "_faxLabel");
			this._faxLabel.Name = "_faxLabel";
			// 
			// _countryOtherLabel
			// 
			resources.ApplyResources(this._countryOtherLabel, "_countryOtherLabel");
			this._countryOtherLabel.Name = "_countryOtherLabel";
			// 
			// _zipTextBox
			// 
			resources.ApplyResources(this._zipTextBox, "_zipTextBox");
			this._zipTextBox.Name = "_zipTextBox";
			// 
			// _postCodeLabel
			// 
			resources.ApplyResources(this._postCodeLabel, "_postCodeLabel");
			this._postCodeLabel.Name = "_postCodeLabel";
			// 
			// _stateTextBox
			// 
			resources.ApplyResources(this._stateTextBox, "_stateTextBox");
			this._stateTextBox.Name = "_stateTextBox";
			// 
			// _stateProvinceLabel
			// 
			resources.ApplyResources(this._stateProvinceLabel, "_stateProvinceLabel");
			this._stateProvinceLabel.Name = "_stateProvinceLabel";
			// 
			// _cityTextBox
			// 
			resources.ApplyResources(this._cityTextBox, "_cityTextBox");
			this._cityTextBox.Name = "_cityTextBox";
			// 
			// _cityLabel
			// 
			resources.ApplyResources(this._cityLabel, "_cityLabel");
			this._cityLabel.Name = "_cityLabel";
			// 
			// _streetAddressTextBox
			// 
			this._streetAddressTextBox.AcceptsReturn = true;
			resources.ApplyResources(this._streetAddressTextBox, "_streetAddressTextBox");
			this._streetAddressTextBox.Name = "_streetAddressTextBox";
			// 
			// _streetAddressLabel
			// 
			resources.ApplyResources(this._streetAddressLabel, "_streetAddressLabel");
			this._streetAddressLabel.Name = "_streetAddressLabel";
			// 
			// _productKeyLabel
			// 
			resources.ApplyResources(this._productKeyLabel, "_productKeyLabel");
			this._productKeyLabel.Name = "_productKeyLabel";
			// 
			// _orgTextBox
			// 
			resources.ApplyResources(this._orgTextBox, "_orgTextBox");
			this._orgTextBox.Name = "_orgTextBox";
			// 
			// _orgLabel
			// 
			resources.ApplyResources(this._orgLabel, "_orgLabel");
			this._orgLabel.Name = "_orgLabel";
			// 
			// _countryOtherTextBox
			// 
			resources.ApplyResources(this._countryOtherTextBox, "_countryOtherTextBox");
			this._countryOtherTextBox.Name = "_countryOtherTextBox";
			// 
			// _countryComboBox
			// 
			this._countryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this._countryComboBox, "_countryComboBox");
			this._countryComboBox.Name = "_countryComboBox";
			this._countryComboBox.SelectedIndexChanged += new System.EventHandler(this._countryComboBox_SelectedIndexChanged);
			// 
			// _countryLabel
			// 
			resources.ApplyResources(this._countryLabel, "_countryLabel");
			this._countryLabel.Name = "_countryLabel";
			// 
			// _lastNameTextBox
			// 
			resources.ApplyResources(this._lastNameTextBox, "_lastNameTextBox");
			this._lastNameTextBox.Name = "_lastNameTextBox";
			// 
			// _firstNameTextBox
			// 
			resources.ApplyResources(this._firstNameTextBox, "_firstNameTextBox");
			this._firstNameTextBox.Name = "_firstNameTextBox";
			// 
			// _titleTextBox
			// 
			resources.ApplyResources(this._titleTextBox, "_titleTextBox");
			this._titleTextBox.Name = "_titleTextBox";
			// 
			// _lastNameLabel
			// 
			resources.ApplyResources(this._lastNameLabel, "_lastNameLabel");
			this._lastNameLabel.Name = "_lastNameLabel";
			// 
			// _firstNameLabel
			// 
			resources.ApplyResources(this._firstNameLabel, "_firstNameLabel");
			this._firstNameLabel.Name = "_firstNameLabel";
			// 
			// _titleLabel
			// 
			resources.ApplyResources(this._titleLabel, "_titleLabel");
			this._titleLabel.Name = "_titleLabel";
			// 
			// _productDetailsTabPage
			// 
			this._productDetailsTabPage.Controls.Add(this.GRP_InstrumentDetails);
			this._swRegHelpProvider.SetHelpKeyword(this._productDetailsTabPage, resources.GetString("_productDetailsTabPage.HelpKeyword"));
			this._swRegHelpProvider.SetHelpNavigator(this._productDetailsTabPage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_productDetailsTabPage.HelpNavigator"))));
			resources.ApplyResources(this._productDetailsTabPage, "_productDetailsTabPage");
			this._productDetailsTabPage.Name = "_productDetailsTabPage";
			this._swRegHelpProvider.SetShowHelp(this._productDetailsTabPage, ((bool)(resources.GetObject("_productDetailsTabPage.ShowHelp"))));
			this._productDetailsTabPage.UseVisualStyleBackColor = true;
			// 
			// GRP_InstrumentDetails
			// 
			resources.ApplyResources(this.GRP_InstrumentDetails, "GRP_InstrumentDetails");
			this.GRP_InstrumentDetails.Controls.Add(this._removeAccButton);
			this.GRP_InstrumentDetails.Controls.Add(this._removeInstButton);
			this.GRP_InstrumentDetails.Controls.Add(this._softOnlyProdCheckBox);
			this.GRP_InstrumentDetails.Controls.Add(this._addAccButton);
			this.GRP_InstrumentDetails.Controls.Add(this._addInstButton);
			this.GRP_InstrumentDetails.Controls.Add(this._accessoryGridControl);
			this.GRP_InstrumentDetails.Controls.Add(this._instrumentGridControl);
			this.GRP_InstrumentDetails.Controls.Add(this._productDetailsLabel);
			this.GRP_InstrumentDetails.Controls.Add(this._cfrEnvComboBox);
			this.GRP_InstrumentDetails.Controls.Add(this._cfrEnvLabel);
			this.GRP_InstrumentDetails.Controls.Add(this._accessoriesLabel);
			this.GRP_InstrumentDetails.Controls.Add(this._instrumentModelLabel);
			this.GRP_InstrumentDetails.Controls.Add(this.label4);
			this.GRP_InstrumentDetails.Name = "GRP_InstrumentDetails";
			this.GRP_InstrumentDetails.TabStop = false;
			// 
			// _removeAccButton
			// 
			resources.ApplyResources(this._removeAccButton, "_removeAccButton");
			this._removeAccButton.Name = "_removeAccButton";
			this._removeAccButton.UseVisualStyleBackColor = true;
			this._removeAccButton.Click += new System.EventHandler(this._removeAccButton_Click);
			// 
			// _removeInstButton
			// 
			resources.ApplyResources(this._removeInstButton, "_removeInstButton");
			this._removeInstButton.Name = "_removeInstButton";
			this._removeInstButton.UseVisualStyleBackColor = true;
			this._removeInstButton.Click += new System.EventHandler(this._removeInstButton_Click);
			// 
			// _softOnlyProdCheckBox
			// 
			resources.ApplyResources(this._softOnlyProdCheckBox, "_softOnlyProdCheckBox");
			this._softOnlyProdCheckBox.Name = "_softOnlyProdCheckBox";
			this._softOnlyProdCheckBox.UseVisualStyleBackColor = true;
			this._softOnlyProdCheckBox.CheckStateChanged += new System.EventHandler(this._softOnlyProdCheckBox_CheckStateChanged);
			// 
			// _addAccButton
			// 
			resources.ApplyResources(this._addAccButton, "_addAccButton");
			this._addAccButton.Name = "_addAccButton";
			this._addAccButton.UseVisualStyleBackColor = true;
			this._addAccButton.Click += new System.EventHandler(this._addAccButton_Click);
			// 
			// _addInstButton
			// 
			resources.ApplyResources(this._addInstButton, "_addInstButton");
			this._addInstButton.Name = "_addInstButton";
			this._addInstButton.UseVisualStyleBackColor = true;
			this._addInstButton.Click += new System.EventHandler(this._addInstButton_Click);
			// 
			// _accessoryGridControl
			// 
			this._accessoryGridControl.Columns.Add(this._accInstModelColumn);
			this._accessoryGridControl.Columns.Add(this._accessoryColumn);
			this._accessoryGridControl.Columns.Add(this._accSNColumn);
			this._accessoryGridControl.DataRowTemplate = this.dataRowTemplate2;
			this._accessoryGridControl.FixedHeaderRows.Add(this.groupByRow2);
			this._accessoryGridControl.FixedHeaderRows.Add(this.columnManagerRow2);
			resources.ApplyResources(this._accessoryGridControl, "_accessoryGridControl");
			this._accessoryGridControl.Name = "_accessoryGridControl";
			this._accessoryGridControl.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this._accessoryGridControl.SingleClickEdit = true;
			// 
			// _accInstModelColumn
			// 
			resources.ApplyResources(this._accInstModelColumn, "_accInstModelColumn");
			this._accInstModelColumn.Initialize("column1", typeof(string));
			// 
			// _accessoryColumn
			// 
			resources.ApplyResources(this._accessoryColumn, "_accessoryColumn");
			this._accessoryColumn.Initialize("column2", typeof(string));
			// 
			// _accSNColumn
			// 
			resources.ApplyResources(this._accSNColumn, "_accSNColumn");
			this._accSNColumn.Initialize("column3", typeof(string));
			// 
			// dataRowTemplate2
			// 
			this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column1);
			this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column2);
			this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column3);
			this.celldataRowTemplate2column1.Initialize("column1");
			this.celldataRowTemplate2column2.Initialize("column2");
			this.celldataRowTemplate2column3.Initialize("column3");
			// 
			// groupByRow2
			// 
			this.groupByRow2.Visible = false;
			// 
			// columnManagerRow2
			// 
			this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column1);
			this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column2);
			this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column3);
			this.cellcolumnManagerRow2column1.Initialize("column1");
			this.cellcolumnManagerRow2column2.Initialize("column2");
			this.cellcolumnManagerRow2column3.Initialize("column3");
			// 
			// _instrumentGridControl
			// 
			this._instrumentGridControl.Columns.Add(this._instTypeColumn);
			this._instrumentGridControl.Columns.Add(this._instModelNameColumn);
			this._instrumentGridControl.Columns.Add(this._instSNColumn);
			this._instrumentGridControl.DataRowTemplate = this.dataRowTemplate1;
			this._instrumentGridControl.FixedHeaderRows.Add(this.groupByRow1);
			this._instrumentGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
			resources.ApplyResources(this._instrumentGridControl, "_instrumentGridControl");
			this._instrumentGridControl.Name = "_instrumentGridControl";
			this._instrumentGridControl.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this._instrumentGridControl.SingleClickEdit = true;
			// 
			// _instTypeColumn
			// 
			resources.ApplyResources(this._instTypeColumn, "_instTypeColumn");
			this._instTypeColumn.Initialize("column1", typeof(string));
			// 
			// _instModelNameColumn
			// 
			resources.ApplyResources(this._instModelNameColumn, "_instModelNameColumn");
			this._instModelNameColumn.Initialize("column2", typeof(string));
			// 
			// _instSNColumn
			// 
			resources.ApplyResources(this._instSNColumn, "_instSNColumn");
			this._instSNColumn.Initialize("column3", typeof(string));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Cells.Add(this._instTypeDataCell);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
			this.dataRowTemplate1.ReadOnly = false;
			this._instTypeDataCell.Initialize("column1");
			this.celldataRowTemplate1column2.Initialize("column2");
			this.celldataRowTemplate1column3.Initialize("column3");
			// 
			// groupByRow1
			// 
			this.groupByRow1.Visible = false;
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
			this.cellcolumnManagerRow1column1.Initialize("column1");
			this.cellcolumnManagerRow1column2.Initialize("column2");
			this.cellcolumnManagerRow1column3.Initialize("column3");
			// 
			// _productDetailsLabel
			// 
			resources.ApplyResources(this._productDetailsLabel, "_productDetailsLabel");
			this._productDetailsLabel.Name = "_productDetailsLabel";
			// 
			// _cfrEnvComboBox
			// 
			this._cfrEnvComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cfrEnvComboBox.FormattingEnabled = true;
			this._cfrEnvComboBox.Items.AddRange(new object[] {
				resources.GetString("_cfrEnvComboBox.Items"),
				resources.GetString("_cfrEnvComboBox.Items1")});
			resources.ApplyResources(this._cfrEnvComboBox, "_cfrEnvComboBox");
			this._cfrEnvComboBox.Name = "_cfrEnvComboBox";
			// 
			// _cfrEnvLabel
			// 
			resources.ApplyResources(this._cfrEnvLabel, "_cfrEnvLabel");
			this._cfrEnvLabel.Name = "_cfrEnvLabel";
			// 
			// _accessoriesLabel
			// 
			resources.ApplyResources(this._accessoriesLabel, "_accessoriesLabel");
			this._accessoriesLabel.Name = "_accessoriesLabel";
			// 
			// _instrumentModelLabel
			// 
			resources.ApplyResources(this._instrumentModelLabel, "_instrumentModelLabel");
			this._instrumentModelLabel.Name = "_instrumentModelLabel";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// _usageDetailsTabPage
			// 
			this._usageDetailsTabPage.Controls.Add(this.groupBox2);
			this._swRegHelpProvider.SetHelpKeyword(this._usageDetailsTabPage, resources.GetString("_usageDetailsTabPage.HelpKeyword"));
			this._swRegHelpProvider.SetHelpNavigator(this._usageDetailsTabPage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_usageDetailsTabPage.HelpNavigator"))));
			resources.ApplyResources(this._usageDetailsTabPage, "_usageDetailsTabPage");
			this._usageDetailsTabPage.Name = "_usageDetailsTabPage";
			this._swRegHelpProvider.SetShowHelp(this._usageDetailsTabPage, ((bool)(resources.GetObject("_usageDetailsTabPage.ShowHelp"))));
			this._usageDetailsTabPage.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this._jobFuncOtherLabel);
			this.groupBox2.Controls.Add(this._workFocusOtherLabel);
			this.groupBox2.Controls.Add(this._wkFieldOtherLabel);
			this.groupBox2.Controls.Add(this._industryOtherLabel);
			this.groupBox2.Controls.Add(this._softUpgCheckBox);
			this.groupBox2.Controls.Add(this._infoPeltetecTrainingCheckBox);
			this.groupBox2.Controls.Add(this._joinUserGroupsCheckBox);
			this.groupBox2.Controls.Add(this._joinSurveysCheckBox);
			this.groupBox2.Controls.Add(this._infoPeltetecProductsCheckBox);
			this.groupBox2.Controls.Add(this._wkFocusComboBox);
			this.groupBox2.Controls.Add(this._jobFunctionOtherTextBox);
			this.groupBox2.Controls.Add(this._workFocusOtherTextBox);
			this.groupBox2.Controls.Add(this._industryOtherTextBox);
			this.groupBox2.Controls.Add(this._wkFieldsOtherTextBox);
			this.groupBox2.Controls.Add(this._jobFuncComboBox);
			this.groupBox2.Controls.Add(this._jobFunctionLabel);
			this.groupBox2.Controls.Add(this._workFocusLabel);
			this.groupBox2.Controls.Add(this._wkFieldListBox);
			this.groupBox2.Controls.Add(this._industryComboBox);
			this.groupBox2.Controls.Add(this._workFieldsLabel);
			this.groupBox2.Controls.Add(this._industryLabel);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// _jobFuncOtherLabel
			// 
			resources.ApplyResources(this._jobFuncOtherLabel, "_jobFuncOtherLabel");
			this._jobFuncOtherLabel.Name = "_jobFuncOtherLabel";
			// 
			// _workFocusOtherLabel
			// 
			resources.ApplyResources(this._workFocusOtherLabel, "_workFocusOtherLabel");
			this._workFocusOtherLabel.Name = "_workFocusOtherLabel";
			// 
			// _wkFieldOtherLabel
			// 
			resources.ApplyResources(this._wkFieldOtherLabel, "_wkFieldOtherLabel");
			this._wkFieldOtherLabel.Name = "_wkFieldOtherLabel";
			// 
			// _industryOtherLabel
			// 
			resources.ApplyResources(this._industryOtherLabel, "_industryOtherLabel");
			this._industryOtherLabel.Name = "_industryOtherLabel";
			// 
			// _softUpgCheckBox
			// 
			resources.ApplyResources(this._softUpgCheckBox, "_softUpgCheckBox");
			this._softUpgCheckBox.Name = "_softUpgCheckBox";
			// 
			// _infoPeltetecTrainingCheckBox
			// 
			resources.ApplyResources(this._infoPeltetecTrainingCheckBox, "_infoPeltetecTrainingCheckBox");
			this._infoPeltetecTrainingCheckBox.Name = "_infoPeltetecTrainingCheckBox";
			// 
			// _joinUserGroupsCheckBox
			// 
			resources.ApplyResources(this._joinUserGroupsCheckBox, "_joinUserGroupsCheckBox");
			this._joinUserGroupsCheckBox.Name = "_joinUserGroupsCheckBox";
			// 
			// _joinSurveysCheckBox
			// 
			resources.ApplyResources(this._joinSurveysCheckBox, "_joinSurveysCheckBox");
			this._joinSurveysCheckBox.Name = "_joinSurveysCheckBox";
			// 
			// _infoPeltetecProductsCheckBox
			// 
			resources.ApplyResources(this._infoPeltetecProductsCheckBox, "_infoPeltetecProductsCheckBox");
			this._infoPeltetecProductsCheckBox.Name = "_infoPeltetecProductsCheckBox";
			// 
			// _wkFocusComboBox
			// 
			this._wkFocusComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this._wkFocusComboBox, "_wkFocusComboBox");
			this._wkFocusComboBox.Name = "_wkFocusComboBox";
			this._wkFocusComboBox.SelectedIndexChanged += new System.EventHandler(this._wkFocusComboBox_SelectedIndexChanged);
			// 
			// _jobFunctionOtherTextBox
			// 
			resources.ApplyResources(this._jobFunctionOtherTextBox, "_jobFunctionOtherTextBox");
			this._jobFunctionOtherTextBox.Name = "_jobFunctionOtherTextBox";
			// 
			// _workFocusOtherTextBox
			// 
			resources.ApplyResources(this._workFocusOtherTextBox, "_workFocusOtherTextBox");
			this._workFocusOtherTextBox.Name = "_workFocusOtherTextBox";
			// 
			// _industryOtherTextBox
			// 
			resources.ApplyResources(this._industryOtherTextBox, "_industryOtherTextBox");
			this._industryOtherTextBox.Name = "_industryOtherTextBox";
			// 
			// _wkFieldsOtherTextBox
			// 
			resources.ApplyResources(this._wkFieldsOtherTextBox, "_wkFieldsOtherTextBox");
			this._wkFieldsOtherTextBox.Name = "_wkFieldsOtherTextBox";
			// 
			// _jobFuncComboBox
			// 
			this._jobFuncComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this._jobFuncComboBox, "_jobFuncComboBox");
			this._jobFuncComboBox.Name = "_jobFuncComboBox";
			this._jobFuncComboBox.SelectedIndexChanged += new System.EventHandler(this._jobFuncComboBox_SelectedIndexChanged);
			// 
			// _jobFunctionLabel
			// 
			resources.ApplyResources(this._jobFunctionLabel, "_jobFunctionLabel");
			this._jobFunctionLabel.Name = "_jobFunctionLabel";
			// 
			// _workFocusLabel
			// 
			resources.ApplyResources(this._workFocusLabel, "_workFocusLabel");
			this._workFocusLabel.Name = "_workFocusLabel";
			// 
			// _wkFieldListBox
			// 
			resources.ApplyResources(this._wkFieldListBox, "_wkFieldListBox");
			this._wkFieldListBox.Name = "_wkFieldListBox";
			this._wkFieldListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this._wkFieldListBox.SelectedIndexChanged += new System.EventHandler(this._wkFieldListBox_SelectedIndexChanged);
			// 
			// _industryComboBox
			// 
			this._industryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this._industryComboBox, "_industryComboBox");
			this._industryComboBox.Name = "_industryComboBox";
			this._industryComboBox.SelectedIndexChanged += new System.EventHandler(this._industryComboBox_SelectedIndexChanged);
			// 
			// _workFieldsLabel
			// 
			resources.ApplyResources(this._workFieldsLabel, "_workFieldsLabel");
			this._workFieldsLabel.Name = "_workFieldsLabel";
			// 
			// _industryLabel
			// 
			resources.ApplyResources(this._industryLabel, "_industryLabel");
			this._industryLabel.Name = "_industryLabel";
			// 
			// _activationTabPage
			// 
			this._activationTabPage.Controls.Add(this._aukGroupBox);
			this._swRegHelpProvider.SetHelpNavigator(this._activationTabPage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_activationTabPage.HelpNavigator"))));
			resources.ApplyResources(this._activationTabPage, "_activationTabPage");
			this._activationTabPage.Name = "_activationTabPage";
			this._swRegHelpProvider.SetShowHelp(this._activationTabPage, ((bool)(resources.GetObject("_activationTabPage.ShowHelp"))));
			this._activationTabPage.UseVisualStyleBackColor = true;
			// 
			// _aukGroupBox
			// 
			resources.ApplyResources(this._aukGroupBox, "_aukGroupBox");
			this._aukGroupBox.Controls.Add(this.label5);
			this._aukGroupBox.Controls.Add(this._aukTextBox9);
			this._aukGroupBox.Controls.Add(this._aukTextBox10);
			this._aukGroupBox.Controls.Add(this._aukTextBox11);
			this._aukGroupBox.Controls.Add(this._aukTextBox12);
			this._aukGroupBox.Controls.Add(this._aukTextBox5);
			this._aukGroupBox.Controls.Add(this._aukTextBox6);
			this._aukGroupBox.Controls.Add(this._aukTextBox7);
			this._aukGroupBox.Controls.Add(this._aukTextBox8);
			this._aukGroupBox.Controls.Add(this._aukTextBox4);
			this._aukGroupBox.Controls.Add(this._aukTextBox3);
			this._aukGroupBox.Controls.Add(this._aukTextBox2);
			this._aukGroupBox.Controls.Add(this._aukTextBox1);
			this._aukGroupBox.Controls.Add(this.activationDaysProgressBar);
			this._aukGroupBox.Controls.Add(this.activationTrialExpiryLbl);
			this._aukGroupBox.Controls.Add(this._unlockCodeLabel);
			this._aukGroupBox.Controls.Add(this._machineKeyTextBox);
			this._aukGroupBox.Controls.Add(this._machineKeyLabel);
			this._aukGroupBox.Name = "_aukGroupBox";
			this._aukGroupBox.TabStop = false;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// _aukTextBox9
			// 
			resources.ApplyResources(this._aukTextBox9, "_aukTextBox9");
			this._aukTextBox9.Name = "_aukTextBox9";
			this._aukTextBox9.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox9.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox9.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// _aukTextBox10
			// 
			resources.ApplyResources(this._aukTextBox10, "_aukTextBox10");
			this._aukTextBox10.Name = "_aukTextBox10";
			this._aukTextBox10.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox10.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox10.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// _aukTextBox11
			// 
			resources.ApplyResources(this._aukTextBox11, "_aukTextBox11");
			this._aukTextBox11.Name = "_aukTextBox11";
			this._aukTextBox11.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox11.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox11.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// _aukTextBox12
			// 
			resources.ApplyResources(this._aukTextBox12, "_aukTextBox12");
			this._aukTextBox12.Name = "_aukTextBox12";
			this._aukTextBox12.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox12.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox12.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// _aukTextBox5
			// 
			resources.ApplyResources(this._aukTextBox5, "_aukTextBox5");
			this._aukTextBox5.Name = "_aukTextBox5";
			this._aukTextBox5.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox5.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox5.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// _aukTextBox6
			// 
			resources.ApplyResources(this._aukTextBox6, "_aukTextBox6");
			this._aukTextBox6.Name = "_aukTextBox6";
			this._aukTextBox6.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox6.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox6.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// _aukTextBox7
			// 
			resources.ApplyResources(this._aukTextBox7, "_aukTextBox7");
			this._aukTextBox7.Name = "_aukTextBox7";
			this._aukTextBox7.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox7.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox7.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// _aukTextBox8
			// 
			resources.ApplyResources(this._aukTextBox8, "_aukTextBox8");
			this._aukTextBox8.Name = "_aukTextBox8";
			this._aukTextBox8.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox8.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox8.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// _aukTextBox4
			// 
			resources.ApplyResources(this._aukTextBox4, "_aukTextBox4");
			this._aukTextBox4.Name = "_aukTextBox4";
			this._aukTextBox4.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox4.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox4.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// _aukTextBox3
			// 
			resources.ApplyResources(this._aukTextBox3, "_aukTextBox3");
			this._aukTextBox3.Name = "_aukTextBox3";
			this._aukTextBox3.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox3.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// _aukTextBox2
			// 
			resources.ApplyResources(this._aukTextBox2, "_aukTextBox2");
			this._aukTextBox2.Name = "_aukTextBox2";
			this._aukTextBox2.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox2.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// _aukTextBox1
			// 
			resources.ApplyResources(this._aukTextBox1, "_aukTextBox1");
			this._aukTextBox1.Name = "_aukTextBox1";
			this._aukTextBox1.TextChanged += new System.EventHandler(this._keyTextBox_TextChanged);
			this._aukTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this._prodKeyTextBox_KeyDown);
			this._aukTextBox1.PasteOccurred += new ClipboardPasteOccurred(this._aukTextBox1_PasteOccurred);
			// 
			// activationDaysProgressBar
			// 
			resources.ApplyResources(this.activationDaysProgressBar, "activationDaysProgressBar");
			this.activationDaysProgressBar.Name = "activationDaysProgressBar";
			// 
			// activationTrialExpiryLbl
			// 
			resources.ApplyResources(this.activationTrialExpiryLbl, "activationTrialExpiryLbl");
			this.activationTrialExpiryLbl.Name = "activationTrialExpiryLbl";
			// 
			// _unlockCodeLabel
			// 
			resources.ApplyResources(this._unlockCodeLabel, "_unlockCodeLabel");
			this._unlockCodeLabel.Name = "_unlockCodeLabel";
			// 
			// _machineKeyTextBox
			// 
			resources.ApplyResources(this._machineKeyTextBox, "_machineKeyTextBox");
			this._machineKeyTextBox.Name = "_machineKeyTextBox";
			this._machineKeyTextBox.ReadOnly = true;
			// 
			// _machineKeyLabel
			// 
			resources.ApplyResources(this._machineKeyLabel, "_machineKeyLabel");
			this._machineKeyLabel.Name = "_machineKeyLabel";
			// 
			// _helpLinkLabel
			// 
			resources.ApplyResources(this._helpLinkLabel, "_helpLinkLabel");
			this._swRegHelpProvider.SetHelpKeyword(this._helpLinkLabel, resources.GetString("_helpLinkLabel.HelpKeyword"));
			this._helpLinkLabel.LinkColor = System.Drawing.Color.RoyalBlue;
			this._helpLinkLabel.Name = "_helpLinkLabel";
			this._swRegHelpProvider.SetShowHelp(this._helpLinkLabel, ((bool)(resources.GetObject("_helpLinkLabel.ShowHelp"))));
			this._helpLinkLabel.TabStop = true;
			this._helpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._aboutLinkLabel_LinkClicked);
			// 
			// _privacyStatementLinkLabel
			// 
			resources.ApplyResources(this._privacyStatementLinkLabel, "_privacyStatementLinkLabel");
			this._swRegHelpProvider.SetHelpKeyword(this._privacyStatementLinkLabel, resources.GetString("_privacyStatementLinkLabel.HelpKeyword"));
			this._swRegHelpProvider.SetHelpNavigator(this._privacyStatementLinkLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("_privacyStatementLinkLabel.HelpNavigator"))));
			this._privacyStatementLinkLabel.LinkColor = System.Drawing.Color.RoyalBlue;
			this._privacyStatementLinkLabel.Name = "_privacyStatementLinkLabel";
			this._swRegHelpProvider.SetShowHelp(this._privacyStatementLinkLabel, ((bool)(resources.GetObject("_privacyStatementLinkLabel.ShowHelp"))));
			this._privacyStatementLinkLabel.TabStop = true;
			this._privacyStatementLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._privacyStatementLinkLabel_LinkClicked);
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackgroundImage = global::PELRIDEX.Core.Licensing.Wizard.Properties.Resources.border;
			this.panel1.Name = "panel1";
			// 
			// textBox2
			// 
			resources.ApplyResources(this.textBox2, "textBox2");
			this.textBox2.Name = "textBox2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// textBox3
			// 
			resources.ApplyResources(this.textBox3, "textBox3");
			this.textBox3.Name = "textBox3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			// 
			// _activateButton
			// 
			resources.ApplyResources(this._activateButton, "_activateButton");
			this._activateButton.Name = "_activateButton";
			this._activateButton.UseVisualStyleBackColor = true;
			this._activateButton.Click += new System.EventHandler(this._activateButton_Click);
			// 
			// _swRegHelpProvider
			// 
			resources.ApplyResources(this._swRegHelpProvider, "_swRegHelpProvider");
			// 
			// _aboutLinkLabel
			// 
			resources.ApplyResources(this._aboutLinkLabel, "_aboutLinkLabel");
			this._aboutLinkLabel.LinkColor = System.Drawing.Color.RoyalBlue;
			this._aboutLinkLabel.Name = "_aboutLinkLabel";
			this._aboutLinkLabel.TabStop = true;
			this._aboutLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._aboutLinkLabel_LinkClicked_1);
			// 
			// WizardForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this._aboutLinkLabel);
			this.Controls.Add(this._activateButton);
			this.Controls.Add(this._privacyStatementLinkLabel);
			this.Controls.Add(this._helpLinkLabel);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this._oCancelBtn);
			this.Controls.Add(this._oNextBtn);
			this.Controls.Add(this._oRegisterBtn);
			this.Controls.Add(this._oPreviousBtn);
			this.Controls.Add(this._oMainTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this._swRegHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this._swRegHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.MaximizeBox = false;
			this.Name = "WizardForm";
			this._swRegHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.WizardForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardForm_FormClosing);
			this._oMainTabControl.ResumeLayout(false);
			this._trialTabPage.ResumeLayout(false);
			this._trialTabPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this._customerDetailsTabPage.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this._phoneGroupBox.ResumeLayout(false);
			this._phoneGroupBox.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this._productDetailsTabPage.ResumeLayout(false);
			this.GRP_InstrumentDetails.ResumeLayout(false);
			this.GRP_InstrumentDetails.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._accessoryGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._instrumentGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this._usageDetailsTabPage.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this._activationTabPage.ResumeLayout(false);
			this._aukGroupBox.ResumeLayout(false);
			this._aukGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        /// <summary>
        /// Writes all field values to the registry key, which is created if missing. For a
        /// non-English interface it then swaps the choice fields to English before writing the
        /// values file, and returns that collection.
        /// </summary>
        public LicenseValuesCollection SaveCustomerDetailsToRegistryAndValuesXml()
        {
            RegistryKey key = Registry.CurrentUser;
            key = key.CreateSubKey(CUSTOMER_DETAILS_REGISTRY_LOCATION);
            LicenseValuesCollection collectionValues = AddValues();
            foreach(string keyStr in collectionValues.Keys)
            {
                // The registry receives the displayed values because this runs before
                // SwapToEnglishValues changes the same collection. LoadCustomerDetailsFromRegistry
                // relies on that when it passes registry text straight to the translated-list
                // setters.
                key.SetValue(keyStr, collectionValues[keyStr]);
            }
            key.Close();

			// An English interface already holds English item text, so the swap is skipped.
			if (!mLanguageHelper.GetLanguage2LetterCode().Equals("en"))
			{
				SwapToEnglishValues(collectionValues);
			}
			SaveCollectionDetails(collectionValues);
			return collectionValues;
        }

		/// <summary>
		/// Replaces Industry, WorkFocus and JobFunction with the English text for their first
		/// stored value. Each ';'-separated work field is mapped the same way.
		/// </summary>
		private void SwapToEnglishValues(LicenseValuesCollection values)
		{
			// Industry
			string[] industryvalues = values.GetValues(INDUSTRY);
			string industryEnglish = mLanguageHelper.GetEnglishValue(_RegistrationFieldOrganizationType, industryvalues[0]);
			values[INDUSTRY] = industryEnglish;

			// WorkFocus
			string[] workFocusvalues = values.GetValues(WORK_FOCUS);
			values[WORK_FOCUS] = mLanguageHelper.GetEnglishValue(_RegistrationWorkFocus, workFocusvalues[0]);

			// JobFunction
			string[] jobfunctionvalues = values.GetValues(JOB_FUNCTION);
			values[JOB_FUNCTION] = mLanguageHelper.GetEnglishValue(_RegistrationJobType, jobfunctionvalues[0]);

			// WorkField Need to make sure multiple work fields are handled
			string[] workfieldsvalues = values.GetValues(WORK_FIELD);
			string wstr = workfieldsvalues[0];
			string[] workfields = wstr.Split(';');
			string lstr = "";
			foreach (string str in workfields)
			{
				// Free text typed after choosing "Other" is passed to the helper along with the
				// list items.
				lstr += mLanguageHelper.GetEnglishValue(_RegistrationWorkType, str) + ";";
			}
			// Removes the trailing separator left by the loop. For example, entries "A" and "B"
			// build "A;B;", which becomes "A;B".
			lstr = lstr.TrimEnd(";".ToCharArray()); 
			values[WORK_FIELD] = lstr;
		}

        /// <summary>
        /// Copies the HTML file that ships next to the executing assembly to HTML_FILE_PATH, but
        /// only when the target does not exist yet. File.Copy throws if the source is missing.
        /// </summary>
        private static void CreateHTMLLinkFile()
        {
            if (!System.IO.File.Exists(RegistrationConstants.HTML_FILE_PATH))
            {
                string executingPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                string startMenuHtmlFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(executingPath), "Agilent Software Registration.html");
                System.IO.File.Copy(startMenuHtmlFilePath, RegistrationConstants.HTML_FILE_PATH);
            }
        }

        /// <summary>
        /// Serialises the collection, adds a UTF-8 declaration in front of the root element, and
        /// overwrites the values file. It then sets a new access control list on the file.
        /// </summary>
        private static void SaveCollectionDetails(LicenseValuesCollection collection)
        {
            XmlDocument document = new XmlDocument();
            collection.SaveToXml(document);
            XmlDeclaration xmldeclaration = document.CreateXmlDeclaration("1.0", "utf-8", null);
            document.InsertBefore(xmldeclaration, document.DocumentElement);
            document.Save(RegistrationConstants.VALUES_XML_FILE_PATH);

            //Create HTML_FILE if it doesn't exist.
            //This is done because there is a copy-on-write behavior in Vista.
            //Not creating HTML_FILE used to cause the entire registration process to crash. 
            CreateHTMLLinkFile();

            // http://www.dotnetperls.com/filesecurity
            FileInfo fileinfo = new FileInfo(RegistrationConstants.VALUES_XML_FILE_PATH);
            FileSecurity fileSecurity = new FileSecurity();
            // Grant everyone full control of the values file
            SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            // The world SID is translated to an account name before it is used in the rule.
            // Translate throws if the SID cannot be mapped.
            IdentityReference everyones = everyone.Translate(typeof(System.Security.Principal.NTAccount));
            fileSecurity.AddAccessRule(new FileSystemAccessRule(everyones, FileSystemRights.FullControl, AccessControlType.Allow));
            // The new FileSecurity holds only the single allow rule added here. SetAccessControl
            // writes that list to the file.
            fileinfo.SetAccessControl(fileSecurity);
        }

		/// <summary>
		/// Derives the product folder from the license pack's location, creating the folder if
		/// needed. For example, a license at C:\L\a.lic with product "Suite" and version "2.1"
		/// gives "C:\L\\Suite 2.1\values.xml", because @"\\" is two backslashes.
		/// </summary>
		private void GetValuesXmlFileFullName()
		{
			// This code is if the user is upgrading or activating their license
            string fullPathLicenseFile = this.License.LicensePack.Location;
			string licenseDirectory = Path.GetDirectoryName(fullPathLicenseFile);
			// The product directory name is set here because mRegistration is only available after the form has been initialised
			RegistrationConstants.PRODUCT_DIR_NAME = mRegistration.ProductName + " " + mRegistration.VersionNumber;
            string productDirectory = licenseDirectory + @"\\" + RegistrationConstants.PRODUCT_DIR_NAME;
            RegistrationConstants.PRODUCT_DIR_PATH = productDirectory;
			if (!Directory.Exists(productDirectory))
			{
                Directory.CreateDirectory(productDirectory);
			}
			RegistrationConstants.VALUES_XML_FILE_PATH = productDirectory + "\\values.xml";
		}

		/// <summary>
		/// Non-English load: the values file wins when it exists, otherwise the registry is used.
		/// Both pass true so the translated-list setters are used.
		/// </summary>
		public void LoadCustomerDetailsNew(string langcode)
		{
           if (File.Exists(RegistrationConstants.VALUES_XML_FILE_PATH))
            {
                LoadCustomerDetailsFromValuesXML(true);
            }
            else
            {
                LoadCustomerDetailsFromRegistry(true);
            }
		}

        /// <summary>
        /// Reads the Values element of the values file into a collection and fills every field from
        /// it. Choice fields are translated first when nonenglish is true.
        /// </summary>
        private void LoadCustomerDetailsFromValuesXML(bool nonenglish)
        {
            XmlDocument valuesdoc = new XmlDocument();
            valuesdoc.Load(RegistrationConstants.VALUES_XML_FILE_PATH);
            LicenseValuesCollection valuescol = new LicenseValuesCollection();
            valuescol.LoadFromXml(valuesdoc.SelectSingleNode("//Values"));

            Title = valuescol[TITLE];
            FirstName = valuescol[FIRST_NAME];
            LastName = valuescol[LAST_NAME];
            Organization = valuescol[ORGANIZATION];
            // The product key is restored only for Update Details, or taken from the license's new
            // key when activation is pending. In other cases the key boxes stay as typed.
            if (mRegistration != null && mRegistration.RegType == RegistrationType.UpdateDetails)
            {
                ProductKey = valuescol[PRODUCT_KEY];
            }
            else if ((License != null && IsActivationRequired()))
            {
                ProductKey = License.MetaValues[RegistrationConstants.NEW_PRODUCT_KEY];
            }
            Country = valuescol[COUNTRY];
            StreetAddress = valuescol[STREET_ADDRESS];
            City = valuescol[CITY];
            StateProvince = valuescol[STATE_PROVINCE];
            Zip = valuescol[ZIP];
            Phone = valuescol[PHONE];
            Fax = valuescol[FAX];
            Email = valuescol[EMAIL];
            Instruments = valuescol[INSTRUMENTS];
            Accessories = valuescol[ACCESSORIES];

            // Langauge specific properties should use non-english based properties
            if (nonenglish)
            {
				// CFR does not need translation
				CFREnvironmentNew = valuescol[CFR_ENV];
                try
                {
					// The file holds English values, so each is translated before reaching the
					// setters, which then look for it among the translated items. The first
					// failure shows a message and skips the rest.
					IndustryNew = mLanguageHelper.GetNonEnglishValue(_RegistrationFieldOrganizationType, valuescol[INDUSTRY]);
					WorkFieldNew = mLanguageHelper.GetNonEnglishWorkFieldValue(_RegistrationWorkType, valuescol[WORK_FIELD]);
					WorkFocusNew = mLanguageHelper.GetNonEnglishValue(_RegistrationWorkFocus, valuescol[WORK_FOCUS]);
					JobFunctionNew = mLanguageHelper.GetNonEnglishValue(_RegistrationJobType, valuescol[JOB_FUNCTION]);
				}
				catch (Exception exp)
				{
					MessageBox.Show(exp.Message);
				}
            }
            else //if English only need to call multiple select
            {
                CFREnvironment = valuescol[CFR_ENV];
                Industry = valuescol[INDUSTRY];
                WorkField = valuescol[WORK_FIELD];
                WorkFocus = valuescol[WORK_FOCUS];
                JobFunction = valuescol[JOB_FUNCTION];
            }            

            // Convert.ToBoolean accepts "True" or "False" in any case and turns a null entry into
            // false. Other text throws, and the exception reaches the catch in WizardForm_Load.
            InfoSoftwareUpgrades = Convert.ToBoolean(valuescol[INFO_SOFTWARE_UPGRADE]);
            InfoPeltetecProducts = Convert.ToBoolean(valuescol[INFO_PELTETEC_PRODUCTS]);
            InfoTraining = Convert.ToBoolean(valuescol[INFO_TRAINING]);
            JoinUserGroups = Convert.ToBoolean(valuescol[JOIN_USER_GROUPS]);
            JoinSurveys = Convert.ToBoolean(valuescol[JOIN_SURVEYS]);
        }

		/// <summary>
		/// Loads nothing when the key is absent. Each missing value comes back as "" through the
		/// GetValue default.
		/// </summary>
		private void LoadCustomerDetailsFromRegistry(bool nonenglish)
		{
			RegistryKey key = Registry.CurrentUser;
			key = key.OpenSubKey(CUSTOMER_DETAILS_REGISTRY_LOCATION);
			if (key != null)
			{
				Title = (string)key.GetValue(TITLE, "");
				FirstName = (string)key.GetValue(FIRST_NAME, "");
				LastName = (string)key.GetValue(LAST_NAME, "");
				Organization = (string)key.GetValue(ORGANIZATION, "");
				if (mRegistration != null && mRegistration.RegType == RegistrationType.UpdateDetails)
				{
					ProductKey = (string)key.GetValue(PRODUCT_KEY, "");
				}
				else if ((License != null && IsActivationRequired()))
				{
					ProductKey = License.MetaValues[RegistrationConstants.NEW_PRODUCT_KEY];
				}
				Country = (string)key.GetValue(COUNTRY, "");
				StreetAddress = (string)key.GetValue(STREET_ADDRESS, "");
				City = (string)key.GetValue(CITY, "");
				StateProvince = (string)key.GetValue(STATE_PROVINCE, "");
				Zip = (string)key.GetValue(ZIP, "");
				Phone = (string)key.GetValue(PHONE, "");
				Fax = (string)key.GetValue(FAX, "");
				Email = (string)key.GetValue(EMAIL, "");
				Instruments = (string)key.GetValue(INSTRUMENTS, "");
				Accessories = (string)key.GetValue(ACCESSORIES, "");

				// Langauge specific properties should use non-english based properties
                if (nonenglish)
				{
					// The registry holds the displayed values written before the English swap, so
					// they are passed on without translation.
					CFREnvironmentNew = (string)key.GetValue(CFR_ENV, "");
					IndustryNew = (string)key.GetValue(INDUSTRY, "");
					WorkFieldNew = (string)key.GetValue(WORK_FIELD, "");
					WorkFocusNew = (string)key.GetValue(WORK_FOCUS, "");
					JobFunctionNew = (string)key.GetValue(JOB_FUNCTION, "");
				}
				else
				{
					CFREnvironment = (string)key.GetValue(CFR_ENV, "");
					Industry = (string)key.GetValue(INDUSTRY, "");
					WorkField = (string)key.GetValue(WORK_FIELD, "");
					WorkFocus = (string)key.GetValue(WORK_FOCUS, "");
					JobFunction = (string)key.GetValue(JOB_FUNCTION, "");
				}
				// A missing flag gives "", which Convert.ToBoolean rejects with a FormatException.
				// The remaining flags are then not loaded, and the exception is caught in
				// WizardForm_Load.
				InfoSoftwareUpgrades = Convert.ToBoolean(key.GetValue(INFO_SOFTWARE_UPGRADE, ""));
				InfoPeltetecProducts = Convert.ToBoolean(key.GetValue(INFO_PELTETEC_PRODUCTS, ""));
				InfoTraining = Convert.ToBoolean(key.GetValue(INFO_TRAINING, ""));
				JoinUserGroups = Convert.ToBoolean(key.GetValue(JOIN_USER_GROUPS, ""));
				JoinSurveys = Convert.ToBoolean(key.GetValue(JOIN_SURVEYS, ""));
			}
		}


		/// <summary>
		/// English load: the values file wins when it exists, otherwise the registry is used, and
		/// the plain setters are used for the choice fields.
		/// </summary>
		public void LoadCustomerDetails()
		{
			if (File.Exists(RegistrationConstants.VALUES_XML_FILE_PATH))
			{
				LoadCustomerDetailsFromValuesXML(false);
			}
			else
			{
				LoadCustomerDetailsFromRegistry(false);
			}
		}

		#endregion

		/// <summary>
		/// Loads the registration fields document and fills the selection controls from it.
		/// </summary>
		private void InitXmlDoc()
		{
			// Load or parse errors from both steps end up in one message box. The form still
			// opens, with whatever lists were filled before the failure.
			mRegDoc = new XmlDocument();
			try
			{
				LoadRegDoc(mRegDoc);

				LoadWorkEnvironmentDetails(mRegDoc);
			}
			catch (Exception exc)
			{
				MessageBox.Show(Resources.LoadRegFieldsException + exc.Message);
			}
		}

		/// <summary>
		/// The language helper gives the file path for the current language. A missing file throws
		/// FileNotFoundException, and a parse failure is replaced by FileLoadException without the
		/// original exception.
		/// </summary>
		private void LoadRegDoc(XmlDocument RegDoc)
		{
			if (mLanguageHelper != null)
			{
				string regDocFilePath = mLanguageHelper.GetCurrentRegFieldsXMLFile();
				if( File.Exists(regDocFilePath))
				{
					try
					{
						RegDoc.Load(regDocFilePath);
					}
					catch (Exception)
					{
						throw new FileLoadException("Can not load the xml file: " + regDocFilePath);
					}
				}
				else
				{
					throw new FileNotFoundException("can not find the file : " + regDocFilePath);
				}
			}
		}

		/// <summary>
		/// The instrument grid editors are set up first. Countries are then filled from Name
		/// attributes, and the four usage lists come from inner text for English or from the
		/// translated attributes otherwise.
		/// </summary>
		private void LoadWorkEnvironmentDetails(XmlDocument regDoc)
		{
			SetupInstrumentDetails();

			XmlNodeList countOpts = regDoc.SelectNodes("RegistrationFields/ContactDetailsFields/Countries/Country");
			PopulateComboBox(_countryComboBox, countOpts, true);

			// If language is English we don't need to populate from the language-specific xml file
			if (mLanguageHelper.GetLanguage2LetterCode().Equals("en"))
			{
				PopulateEnglishControls(regDoc);
				return;
			}
			PopulateComboBoxNonEnglish(regDoc);
		}

		// Created for non-english
		private void PopulateEnglishControls(XmlDocument xmlDoc)
		{
			// industry
			XmlNodeList orgtype = xmlDoc.SelectNodes(_RegistrationFieldOrganizationType);
			PopulateComboBox(_industryComboBox, orgtype, false);

			// jobfunction
			XmlNodeList jobtype = xmlDoc.SelectNodes(_RegistrationJobType);
			PopulateComboBox(_jobFuncComboBox, jobtype, false);

			// Work Fields
			XmlNodeList workfields = xmlDoc.SelectNodes(_RegistrationWorkType);
			PopulateListBox(_wkFieldListBox, workfields);

			// work focus
			XmlNodeList workfocus = xmlDoc.SelectNodes(_RegistrationWorkFocus);
			PopulateComboBox(_wkFocusComboBox, workfocus, false);
		}
		//Created for non-english
		private void PopulateComboBoxNonEnglish(XmlDocument xmlDoc)
		{
			if (xmlDoc != null)
			{
				// industry
				XmlNodeList orgtype = xmlDoc.SelectNodes(_RegistrationFieldOrganizationType);
				PopulateComboBoxNew(_industryComboBox, orgtype);

				// jobfunction
				XmlNodeList jobtype = xmlDoc.SelectNodes(_RegistrationJobType);
				PopulateComboBoxNew(_jobFuncComboBox, jobtype);

				// Work Fields
				XmlNodeList workfields = xmlDoc.SelectNodes(_RegistrationWorkType);
				PopulateListBoxNew(_wkFieldListBox, workfields);

				// work focus
				XmlNodeList workfocus = xmlDoc.SelectNodes(_RegistrationWorkFocus);
				PopulateComboBoxNew(_wkFocusComboBox, workfocus);
			}
		}
		//Created for non-english
		private static void PopulateListBoxNew(ListBox listBox, XmlNodeList nodeList)
		{
			// Each node needs at least two attributes. The second holds the translation, and the
			// first is used when the second is empty.
			listBox.Items.Clear();

			if (nodeList != null)
			{
				if (nodeList.Count > 0)
				{
					foreach (XmlNode oNode in nodeList)
					{
						// Attributes are read by position, not by name, so attribute order in the
						// XML decides which text is shown.
						if(oNode.Attributes[1].Value.Equals(""))
							listBox.Items.Add(oNode.Attributes[0].Value);
						else
						listBox.Items.Add(oNode.Attributes[1].Value);
					}
				}
			}
		}
		//Created for non-english
		private static void PopulateComboBoxNew(ComboBox cmBox, XmlNodeList nodeList)
		{
			// Uses the same rule as PopulateListBoxNew: the second attribute, or the first when
			// the second is empty.
			cmBox.Items.Clear();
			cmBox.Text = "";

			if (nodeList != null)
			{
				if (nodeList.Count > 0)
				{
					foreach (XmlNode oNode in nodeList)
					{
						if(oNode.Attributes[1].Value.Equals(""))
							cmBox.Items.Add(oNode.Attributes[0].Value);
						else
						cmBox.Items.Add(oNode.Attributes[1].Value);
						
					}
				}
			}
		}


		/// <summary>
		/// useAttribute picks the Name attribute, as for countries. Otherwise the node's inner text
		/// is used.
		/// </summary>
		private void PopulateComboBox(ComboBox cmBox, XmlNodeList nodeList, bool useAttribute)
		{
			cmBox.Items.Clear();
			cmBox.Text = "";

			if (nodeList != null)
			{
				if (nodeList.Count > 0)
				{
					foreach (XmlNode oNode in nodeList)
					{
						if (useAttribute)
						{
							cmBox.Items.Add(oNode.Attributes["Name"].Value);
						}
						else
						{
							cmBox.Items.Add(oNode.InnerText);
						}
						
					}
				}
			}
		}

		private static void PopulateListBox(ListBox listBox, XmlNodeList nodeList)
		{
			listBox.Items.Clear();

			if (nodeList != null)
			{
				if (nodeList.Count > 0)
				{
					foreach (XmlNode oNode in nodeList)
					{
						listBox.Items.Add(oNode.InnerText);
					}
				}
			}
		}

		/// <summary>
		/// The free-text box is enabled only for the literal "Other". The chosen country's
		/// CountryCode attribute then overwrites the phone country code box.
		/// </summary>
		private void _countryComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox comboBox = (ComboBox) sender;
			string v = comboBox.Text;
			if (v.Equals(OTHER))
			{
				_countryOtherTextBox.Enabled = true;
			}
			else
			{
				_countryOtherTextBox.Enabled = false;
			}
			// The name is wrapped in double quotes in the XPath predicate. Nothing is written when
			// no node matches, as with "Other".
			XmlNode countryEl = mRegDoc.SelectSingleNode("RegistrationFields/ContactDetailsFields/Countries/Country[@Name=\"" + v + "\"]");
			
            if (countryEl != null)
            {
                _phoneCountryCodeTextBox.Text = countryEl.Attributes["CountryCode"].Value;
            }
		}


        /// <summary>
		/// Assuming the dataroaw is the include accesory datarow, we need to enable the 
		/// serial number call
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _includeAccessoryCellDataRow_ValueChanged(object sender, EventArgs e)
		{

			// The sender cell's value must be a bool. The serial cell in the same row is read-only
			// while it is false.
			DataCell dc = (DataCell) sender;
			DataCell snCell = (DataCell)dc.ParentRow.Cells[this._accSNColumn.Index];
			bool include= (bool) dc.Value;
			snCell.ReadOnly = !include;
		}

		/// <summary>
		/// In a non-English interface the displayed text is mapped back to English so it can be
		/// compared with "Other".
		/// </summary>
		private void _industryComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Language agnostic nodepath
			if (mLanguageHelper.GetLanguage2LetterCode().Equals("en"))
			{
				EnableIndustryOther(_industryComboBox.Text);
			}
			else
				EnableIndustryOther(mLanguageHelper.GetEnglishValue(_RegistrationFieldOrganizationType, _industryComboBox.Text));
		}

		private void EnableIndustryOther(string value)
		{
			// Other is an English keyword so it is ok to hardcode it
			if (value.Equals(OTHER))
			{
				_industryOtherTextBox.Enabled = true;
			}
			else
			{
				_industryOtherTextBox.Enabled = false;
			}
		}

		/// <summary>
		/// Uses the same English mapping as the industry handler before deciding whether the work
		/// focus "Other" box is enabled.
		/// </summary>
		private void _wkFocusComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mLanguageHelper.GetLanguage2LetterCode().Equals("en"))
			{
				EnableWkFocusOther(_wkFocusComboBox.Text);
			}
			else
				EnableWkFocusOther(mLanguageHelper.GetEnglishValue(_RegistrationWorkFocus, _wkFocusComboBox.Text));
		}
		private void EnableWkFocusOther(string value)
		{
			if (value.Equals(OTHER))
			{
				_workFocusOtherTextBox.Enabled = true;
			}
			else
			{
				_workFocusOtherTextBox.Enabled = false;
			}
		}

		/// <summary>
		/// Uses the same English mapping before deciding whether the job function "Other" box is
		/// enabled.
		/// </summary>
		private void _jobFuncComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mLanguageHelper.GetLanguage2LetterCode().Equals("en"))
			{
				EnableJobFuncOther(_jobFuncComboBox.Text);
			}
			else
				EnableJobFuncOther(mLanguageHelper.GetEnglishValue(_RegistrationJobType, _jobFuncComboBox.Text));
		}

		private void EnableJobFuncOther (string value)
		{
			if (value.Equals(OTHER))
			{
				_jobFunctionOtherTextBox.Enabled = true;
			}
			else
			{
				_jobFunctionOtherTextBox.Enabled = false;
			}
		}

		private void _wkFieldListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Takes the last list item to be "Other", so selecting it enables the free-text box.
			// GetWorkFields includes that text only while the box is enabled.
			if (_wkFieldListBox.SelectedIndices.Contains(_wkFieldListBox.Items.Count-1))
			{
				_wkFieldsOtherTextBox.Enabled = true;
			}
			else
			{
				_wkFieldsOtherTextBox.Enabled = false;
			}
		}

		/// <summary>
		/// Help files are per language, so the namespace is set on every click. The current page's
		/// keyword is copied to the form and F1 is simulated to open help.
		/// </summary>
		private void _aboutLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
            // Must always set the namespace since this uses the IE Browser. Language based help files must match current language
			_swRegHelpProvider.HelpNamespace = mLanguageHelper.GetLangHelpFilePath();
			string helpString = _swRegHelpProvider.GetHelpKeyword(_oMainTabControl.TabPages[CurrentPage]);
			_swRegHelpProvider.SetHelpKeyword(this, helpString);
			SendKeys.Send("{F1}");
		}


		private void _privacyStatementLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Must always set the namespace since this uses the IE Browser. Language based help files must match current language
			_swRegHelpProvider.HelpNamespace = mLanguageHelper.GetLangHelpFilePath();
			// Uses the link label's own keyword rather than the current page's, so the privacy
			// topic opens.
			string helpString = _swRegHelpProvider.GetHelpKeyword(this._privacyStatementLinkLabel);
			_swRegHelpProvider.SetHelpKeyword(this, helpString);
			SendKeys.Send("{F1}");
		}

		/// <summary>
		/// Once a box reaches MaxLength, a Tab keystroke moves focus to the next control. Automatic
		/// advancing therefore depends on the tab order of the key boxes.
		/// </summary>
		private void _keyTextBox_TextChanged(object sender, EventArgs e)
		{
			TextBox tb = (TextBox) sender;
			if (tb.Text.Length == tb.MaxLength)
			{
				SendKeys.SendWait("{TAB}");
			}
		}

		/// <summary>
		/// Hyphens are inserted by the code between parts and used as the separator when pasting,
		/// so typed ones are discarded to keep each part free of them.
		/// </summary>
		private void _prodKeyTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// this is a dash that may be belching out from numeric keypad (7th key in section) or the numeric keypad value
			if (e.KeyCode == Keys.OemMinus || e.KeyValue == 109)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Hides both grids, their add and remove buttons and their labels while software-only is
		/// checked. Validation and the getters skip the grids in the same case.
		/// </summary>
		private void _softOnlyProdCheckBox_CheckStateChanged(object sender, EventArgs e)
		{
			_instrumentGridControl.Visible = !this._softOnlyProdCheckBox.Checked;
			_accessoryGridControl.Visible = !this._softOnlyProdCheckBox.Checked;
			_addInstButton.Visible = !this._softOnlyProdCheckBox.Checked;
			_removeInstButton.Visible = !this._softOnlyProdCheckBox.Checked;
			_addAccButton.Visible = !this._softOnlyProdCheckBox.Checked;
			_removeAccButton.Visible = !this._softOnlyProdCheckBox.Checked;
			_instrumentModelLabel.Visible = !this._softOnlyProdCheckBox.Checked;
			_accessoriesLabel.Visible = !this._softOnlyProdCheckBox.Checked;
		}

		/// <summary>
		/// AddNew followed by EndEdit commits an empty row at once. IsInstrumentEmptyCells reports
		/// it until its cells are filled.
		/// </summary>
		private void _addInstButton_Click(object sender, EventArgs e)
		{
			DataRow dr = _instrumentGridControl.DataRows.AddNew();
			dr.EndEdit(); 
		}

		private void _addAccButton_Click(object sender, EventArgs e)
		{
			DataRow dr = _accessoryGridControl.DataRows.AddNew();
			dr.EndEdit(); 
		}

		/// <summary>
		/// The grid allows a single selected row, so only that row is removed. Nothing happens when
		/// no row is selected.
		/// </summary>
		private void _removeInstButton_Click(object sender, EventArgs e)
		{
			if ( this._instrumentGridControl.SelectedRows.Count > 0)
			{
				this._instrumentGridControl.SelectedRows[0].Remove();
			}
		}

		private void _removeAccButton_Click(object sender, EventArgs e)
		{
			if ( this._accessoryGridControl.SelectedRows.Count > 0)
			{
				this._accessoryGridControl.SelectedRows[0].Remove();
			}
		}

        /// <summary>
        /// Runs on every close, including the one after SuccessfulRegistration. It sets
        /// DialogResult to OK when upgrading, otherwise to the Cancel button's result, then saves
        /// the license pack.
        /// </summary>
        private void WizardForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsUpgrading())
                base.DialogResult = DialogResult.OK;
            else
                base.DialogResult = this._oCancelBtn.DialogResult;

            try
            {
                this.License.LicensePack.Save();
            }
            catch (Exception exception)
            {
                MessageBox.Show("There is problem saving info: " + exception.Message);
            }
        }

		/// <summary>
		/// Handles pastes into any of the four product key boxes. After trimming, exactly four
		/// hyphen parts fill all boxes, and any other shape goes into the box that was pasted into.
		/// </summary>
		private void _prodKey1TextBox_PasteOccurred(RegistrationTextBox textBox, string text)
		{
			text = TrimKey(text);

			string[] keys = text.Split('-');
			if (keys.Length == 4)
			{
				this._prodKey1TextBox.Text = keys[0];
				this._prodKey2TextBox.Text = keys[1];
				this._prodKey3TextBox.Text = keys[2];
				this._prodKey4TextBox.Text = keys[3];
			}
			else
			{
				textBox.Text = text;
			}
		}

		/// <summary>
		/// Removes only the environment newline sequence and plain spaces. A lone line feed or a
		/// tab stays in the text.
		/// </summary>
		private static string TrimKey(string text)
		{
			text = text.Replace(System.Environment.NewLine, "");
			text = text.Replace(" ", "");
			return text;
		}

		/// <summary>
		/// Same as the product key paste, but the code needs exactly twelve hyphen-separated parts
		/// to fill all twelve unlock boxes.
		/// </summary>
		private void _aukTextBox1_PasteOccurred(RegistrationTextBox textBox, string text)
		{
			text = TrimKey(text);

			string[] keys = text.Split('-');
			if (keys.Length == 12)
			{
				this._aukTextBox1.Text = keys[0];
				this._aukTextBox2.Text = keys[1];
				this._aukTextBox3.Text = keys[2];
				this._aukTextBox4.Text = keys[3];
				this._aukTextBox5.Text = keys[4];
				this._aukTextBox6.Text = keys[5];
				this._aukTextBox7.Text = keys[6];
				this._aukTextBox8.Text = keys[7];
				this._aukTextBox9.Text = keys[8];
				this._aukTextBox10.Text = keys[9];
				this._aukTextBox11.Text = keys[10];
				this._aukTextBox12.Text = keys[11];
			}
			else
			{
				textBox.Text = text;
			}
		}

		#region "Setup Instrument grid and combobox co-ordination"

		/// <summary>
		/// Connects the grids to the registration document. Instrument types are fixed choices,
		/// while model, accessory instrument and accessory lists are rebuilt each time their editor
		/// gains focus.
		/// </summary>
		private void SetupInstrumentDetails()
		{
            //add localization support to instrumentTypeGrid
            XmlNodeList instrumenttypelist = this.mRegDoc.SelectNodes("RegistrationFields/InstrumentDetailsFields/InstrumentTypes/Instrument");
            
            GridComboBox instrumentTypeGridcombobox = new GridComboBox();
            foreach (XmlNode instrumenttypenode in instrumenttypelist)
            {
                instrumentTypeGridcombobox.Items.Add(instrumenttypenode.Attributes["Name"].Value);
            }

            // Column 0 is the type column, which the designer code adds first.
            _instrumentGridControl.Columns[0].CellEditor = instrumentTypeGridcombobox;
            instrumentTypeGridcombobox.SelectionChangeCommitted +=new EventHandler(instrumentTypeGridComboBox_SelectionChangeCommitted);

            GridComboBox accInstrumentModelGridcombobox = new GridComboBox();
            _instrumentGridControl.Columns[_instModelNameColumn.Index].CellEditor = accInstrumentModelGridcombobox;
            accInstrumentModelGridcombobox.Enter += new EventHandler(instModeNameGridComboBox_Enter);

            GridComboBox accInstrumentModelGridComboBox = new GridComboBox();
            _accessoryGridControl.Columns[_accInstModelColumn.Index].CellEditor = accInstrumentModelGridComboBox;
            accInstrumentModelGridComboBox.Enter+=new EventHandler(accInstModelNameGridComboBox_Enter);
            accInstrumentModelGridComboBox.SelectionChangeCommitted += new EventHandler(accInstModelNameGridComboBox_SelectionChangeCommitted);

            GridComboBox accessoryGridComboBox = new GridComboBox();
            _accessoryGridControl.Columns[_accessoryColumn.Index].CellEditor = accessoryGridComboBox;
            accessoryGridComboBox.Enter +=new EventHandler(accGridComboBox_Enter);

        }

		/// <summary>
        /// When the instrument inst/serialnum changes, this intercepts the selection and changes the accessory selection
        /// Stop them from selecting inappropriate accessories
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void accInstModelNameGridComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Xceed.Grid.Editors.GridComboBox b = (Xceed.Grid.Editors.GridComboBox)sender;
            Xceed.Grid.DataRow drr = (Xceed.Grid.DataRow)((GridControl)b.Parent).CurrentCell.ParentRow;
            // The accessory list depends on the instrument and model, so changing the instrument
            // clears the accessory already chosen in that row.
            drr.Cells[this._accessoryColumn.Index].Value = "";
        }

        private void instrumentTypeGridComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Xceed.Grid.Editors.GridComboBox b = (Xceed.Grid.Editors.GridComboBox)sender;
            Xceed.Grid.DataRow dr = (Xceed.Grid.DataRow)((GridControl)b.Parent).CurrentCell.ParentRow;
            // Models are listed per instrument type, so a new type clears the model. The empty
            // string is not null, so IsInstrumentEmptyCells does not report it.
            dr.Cells[this._instModelNameColumn.Index].Value = "";
        }

		/// <summary>
		/// Lists the accessories of the instrument and model chosen in the current row, then
		/// re-selects the current accessory if it is still offered.
		/// </summary>
		private void accGridComboBox_Enter(object sender, EventArgs e)
		{
            GridComboBox accessoryGridComboBox = (GridComboBox)sender;

			DataRow dr = (DataRow)((GridControl)accessoryGridComboBox.Parent).CurrentCell.ParentRow;
			
			object currentAccessory = dr.Cells[this._accessoryColumn.Index].Value;
			((System.Windows.Forms.ComboBox)accessoryGridComboBox).Items.Clear();

			object currentaccInstrument = dr.Cells[this._accInstModelColumn.Index].Value;

			if (currentaccInstrument != null)
			{
				// The accessory row's instrument text has the "type, model" form built in
				// accInstModelNameGridComboBox_Enter. It is split at the comma and both halves are
				// trimmed.
				string[] instgrp = currentaccInstrument.ToString().Split(',');

				string instType = instgrp[0].Trim();
				string instModelName = instgrp[1].Trim();

				string xpath = "RegistrationFields/InstrumentDetailsFields/InstrumentTypes/Instrument[@Name='"
					+ instType + "']/InstrumentModel[@Name='" + instModelName + "']/Accessories/Accessory";

				XmlNodeList accessoriesList = mRegDoc.SelectNodes(xpath);

				foreach (XmlNode oNode in accessoriesList)
				{
                    ((System.Windows.Forms.ComboBox)accessoryGridComboBox).Items.Add(oNode.InnerText);
				}

				if (currentAccessory != null)
				{
                    ((System.Windows.Forms.ComboBox)accessoryGridComboBox).SelectedItem = currentAccessory;
				}

			}
		}

		/// <summary>
		/// Lists the Name of each model under the row's instrument type, then re-selects the row's
		/// current model if present.
		/// </summary>
		private void instModeNameGridComboBox_Enter(object sender, EventArgs e)
		{
			GridComboBox instModeNameGridComboBox = (GridComboBox) sender;
			DataRow dr = (DataRow) ((GridControl)instModeNameGridComboBox.Parent).CurrentCell.ParentRow;
			object currentInstModelName = (string) dr.Cells[this._instModelNameColumn.Index].Value;

			((ComboBox)instModeNameGridComboBox).Items.Clear();
			object currentInstType =  (string)dr.Cells[this._instTypeColumn.Index].Value;

			if (currentInstType != null)
			{
				//version 2.0.34 changes the comboboxes in the instrument section which were linked to xml
				// to be localized
				string xpath = "RegistrationFields/InstrumentDetailsFields/InstrumentTypes/Instrument[@Name='" + 
                    currentInstType + "']/InstrumentModel";

				XmlNodeList instrumentModelList = mRegDoc.SelectNodes(xpath);

				foreach (XmlNode oNode in instrumentModelList)
				{
					((ComboBox)instModeNameGridComboBox).Items.Add(oNode.Attributes["Name"].Value);
				}
				
				if (currentInstModelName != null)
				{
					((ComboBox)instModeNameGridComboBox).SelectedItem = currentInstModelName;
				}
				
			}
		}

		/// <summary>
		/// Offers each distinct "type, model" pair from instrument rows that have both values set,
		/// so accessories can only be linked to instruments already entered.
		/// </summary>
		private void accInstModelNameGridComboBox_Enter(object sender, EventArgs e)
		{
			GridComboBox accInstrumentModelGridComboBox = (GridComboBox) sender;
			object currentAccInstModel = ((GridControl)accInstrumentModelGridComboBox.Parent).CurrentCell.ParentRow.Cells[this._accInstModelColumn.Index].Value;
			((ComboBox)accInstrumentModelGridComboBox).Items.Clear();

			// Need to go through all the instruments and populate it into the combo box
			string instrumentType = "";
			string instModelName = "";
			string instrumentAndModel = "";
			foreach (Xceed.Grid.DataRow instrumentsdatarow in this._instrumentGridControl.DataRows)
			{
				instrumentType = (string)instrumentsdatarow.Cells[this._instTypeColumn.Index].Value;
				instModelName = (string)instrumentsdatarow.Cells[this._instModelNameColumn.Index].Value;

				if (instrumentType != null && instModelName != null)
				{
					instrumentAndModel = instrumentType + ", " + instModelName;
					if (accInstrumentModelGridComboBox.Items.IndexOf(instrumentAndModel) < 0)
					{
						accInstrumentModelGridComboBox.Items.Add(instrumentAndModel);
					}
				}
				if (currentAccInstModel != null)
				{
					// Re-selected inside the loop, once per instrument row. The result is the same
					// as setting it once after the loop.
					accInstrumentModelGridComboBox.SelectedItem = currentAccInstModel;
				}
			}
		}
        #endregion
		#endregion

		/// <summary>
		/// Returns the value of the combobox or the textbox (in case the other option is selected.
		/// </summary>
		/// <param name="cmBox"></param>
		/// <param name="tBox"></param>
		/// <returns></returns>
		private static string GetComboBoxValue(ComboBox cmBox, TextBox tBox)
		{
			// Compares with the English literal "Other". For example, a combo showing "Other" with
			// "Forestry" in the box returns "Forestry".
			string rs;
			if (cmBox.Text == OTHER)
			{
				rs = tBox.Text;
			}
			else
			{
				rs = cmBox.Text;
			}
			return rs;
		}

		/// <summary>
		/// sets the correct value into the combobox or textbox in case Other is selected in the combobox.
		/// </summary>
		/// <param name="cmBox"></param>
		/// <param name="tBox"></param>
		/// <param name="value"></param>
		private static void SetComboBoxValue(ComboBox cmBox, TextBox tBox, string value)
		{
			// A value not in the list selects "Other" and goes into the text box. For example,
			// "Forestry" gives "Other" plus "Forestry", and "" selects "Other" with an empty box.
			if (cmBox.Items.IndexOf(value) < 0)
			{
				cmBox.SelectedItem = OTHER;
				tBox.Text = value;
			}
			else
			{
				cmBox.SelectedItem = value;
			}
		}
		/// <summary>
		/// This method returns the instrument details from the datagrid in a PIPE and comma sep format for the xml file.
		/// </summary>
		/// <returns></returns>
		private string GetInstrumentDetails()
		{
			// Each complete row becomes type;model;serial, and rows are joined with "|". For
			// example, two rows give "A;M1;123|B;M2;456". Software-only gives "".
			if (!_softOnlyProdCheckBox.Checked)
			{
				string sb = "";
				foreach (DataRow dr in this._instrumentGridControl.DataRows)
				{
					object instType = dr.Cells[this._instTypeColumn.Index].Value;
					object instModelName = dr.Cells[this._instModelNameColumn.Index].Value;
					object instSN = dr.Cells[this._instSNColumn.Index].Value;

					if (instType != null
						&& instModelName != null
						&& instSN != null)
					{
						// A row with any null cell is left out instead of failing.
						sb += instType.ToString() + SN_SEP + instModelName.ToString() + SN_SEP + instSN.ToString() + INST_SEP;
					}
				}
				return sb.TrimEnd(INST_SEP.ToCharArray());
			}
			return "";
		}
		/// <summary>
		/// Sets the grid with the information from the xml.
		/// </summary>
		/// <param name="instDetailStr"></param>
		private void SetInstrumentDetails(string instDetailStr)
		{
			// Make sure to empty the grid before populating it.
			this._instrumentGridControl.DataRows.Clear();
			// An empty string is taken to mean no instruments, so the software-only box is
			// checked. Its state-change handler then hides the grids.
			if (!instDetailStr.Equals(""))
			{
				string[] parts = instDetailStr.Split(INST_SEP.ToCharArray());
				foreach (string s in parts)
				{
					// Fields are placed by column Index, so the stored order must stay type,
					// model, serial, matching column positions 0 to 2. Parts with fewer than three
					// fields are skipped.
					string[] ss = s.Split(SN_SEP.ToCharArray());
					if (ss.Length >= 3)
					{
						DataRow dr = this._instrumentGridControl.DataRows.AddNew();
						dr.Cells[_instTypeColumn.Index].Value = ss[_instTypeColumn.Index];
						dr.Cells[this._instModelNameColumn.Index].Value = ss[_instModelNameColumn.Index];
						dr.Cells[this._instSNColumn.Index].Value = ss[_instSNColumn.Index];
						dr.EndEdit();
					}
				}
			}
			else
			{
				this.IsSoftwareOnlyProduct = true;
			}
		}
		/// <summary>
		/// This method returns the accessory details from the datagrid in a PIPE and comma sep format for the xml file.
		/// </summary>
		/// <returns></returns>
		private string GetAccessoryDetails()
		{
			// Rows become "type, model;accessory;serial" joined with "|". A missing serial becomes
			// "", and rows without an instrument or accessory are left out.
			if (!_softOnlyProdCheckBox.Checked)
			{
				string sb = "";
				foreach (DataRow dr in this._accessoryGridControl.DataRows)
				{
					object instTypeModelObj = dr.Cells[_accInstModelColumn.Index].Value;
					
					object accessoryObj = dr.Cells[this._accessoryColumn.Index].Value;

					if (accessoryObj != null && instTypeModelObj != null)
					{
						object snObj = dr.Cells[this._accSNColumn.Index].Value;
						string sn;
						if (snObj == null)
							sn = "";
						else
							sn = snObj.ToString();

						sb += instTypeModelObj.ToString() + SN_SEP
							+ accessoryObj.ToString() + SN_SEP
							+ sn + INST_SEP;
					}
				}
				sb = sb.TrimEnd(INST_SEP.ToCharArray()); 
				return sb;
			}
			return "";
		}

		/// <summary>
		/// "" splits into one empty part with fewer than three fields, so it just clears the grid.
		/// Unlike instruments, the software-only box is not touched.
		/// </summary>
		private void SetAccessoryDetails(string value)
		{
			this._accessoryGridControl.DataRows.Clear();
			string[] parts = value.Split(INST_SEP.ToCharArray());
			foreach (string s in parts)
			{
				string[] ss = s.Split(SN_SEP.ToCharArray());
				if (ss.Length >= 3)
				{
					DataRow dr = this._accessoryGridControl.DataRows.AddNew();
					dr.Cells[this._accInstModelColumn.Index].Value = ss[this._accInstModelColumn.Index];
					dr.Cells[this._accessoryColumn.Index].Value = ss[this._accessoryColumn.Index];
					dr.Cells[this._accSNColumn.Index].Value = ss[this._accSNColumn.Index];
					dr.EndEdit();
				}
			}
		}
		


		/// <summary>
		/// Joins the selected items except "Other", plus the free text while its box is enabled.
		/// For example, "Chemistry" and "Other" with "Forestry" typed give "Chemistry;Forestry".
		/// </summary>
		private string GetWorkFields()
		{
			string pipestr = "";
			foreach (string listSelItem in this._wkFieldListBox.SelectedItems)
			{
				if (!listSelItem.Equals(OTHER))
				{
					pipestr += listSelItem + ";";
				}
			}
			if (this._wkFieldsOtherTextBox.Enabled)
			{
                pipestr += this._wkFieldsOtherTextBox.Text + ";";
			}

            pipestr = pipestr.TrimEnd(";".ToCharArray()); 
			return pipestr;
		}

		/// <summary>
		/// Uses the same prefix matching as SetWorkFieldsNew, but finds "Other" by its English
		/// text. Only the last unmatched entry stays in the free-text box.
		/// </summary>
		private void SetWorkFields(string value)
		{
			string[] wks = value.Split(';');
			foreach (string s in wks)
			{
				int index = this._wkFieldListBox.FindString(s);
				if (index >= 0)
				{
                    this._wkFieldListBox.SetSelected(this._wkFieldListBox.FindString(s), true);
				}
				else
				{
					this._wkFieldListBox.SetSelected(this._wkFieldListBox.FindString(OTHER), true);

					this._wkFieldsOtherTextBox.Text = s;
				}
			}
		}

		/// <summary>
		/// Returns true only for the exact, case-sensitive text "Yes".
		/// </summary>
		private bool ToBoolean(string yesNoStr)
		{
			if (yesNoStr.Equals("Yes"))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds the registration record from the English-named properties. Their keys match the
		/// registry names and values-file names, and machine, product and license data are added
		/// when available.
		/// </summary>
		private LicenseValuesCollection AddValues()
		{
			LicenseValuesCollection values = new LicenseValuesCollection();

			values.Add(TITLE, this.Title);
			values.Add(FIRST_NAME, FirstName);
			values.Add(LAST_NAME, LastName);
			values.Add(ORGANIZATION, Organization);
			values.Add(PRODUCT_KEY, this.ProductKey);
			values.Add(COUNTRY, Country);
			values.Add(STREET_ADDRESS, StreetAddress);
			values.Add(CITY, City);
			values.Add(STATE_PROVINCE, StateProvince);
			values.Add(ZIP, Zip);
			values.Add(PHONE, Phone);
			values.Add(FAX, Fax);
			values.Add(EMAIL, Email);
			values.Add(INSTRUMENTS, this.Instruments);
			values.Add(ACCESSORIES, this.Accessories);
			values.Add(CFR_ENV, this.CFREnvironment);
			values.Add(INDUSTRY, this.Industry);
			values.Add(WORK_FIELD, this.WorkField);
			values.Add(WORK_FOCUS, this.WorkFocus);
			values.Add(JOB_FUNCTION, this.JobFunction);
			values.Add(INFO_SOFTWARE_UPGRADE, this.InfoSoftwareUpgrades.ToString());
			values.Add(INFO_PELTETEC_PRODUCTS, this.InfoPeltetecProducts.ToString());
			values.Add(INFO_TRAINING, this.InfoTraining.ToString());
			values.Add(JOIN_USER_GROUPS, this.JoinUserGroups.ToString());
			values.Add(JOIN_SURVEYS, this.JoinSurveys.ToString());
			values.Add(OPERATING_SYSTEM, Environment.OSVersion.ToString());
			values.Add(COMPUTER_NAME, SystemInformation.ComputerName);
            values.Add(INSTALL_PATH, System.Windows.Forms.Application.StartupPath);

			MEMORYSTATUS MyMemoryStatus;
			MyMemoryStatus = new MEMORYSTATUS();
			GlobalMemoryStatus(ref MyMemoryStatus);
			
			// Total physical memory is stored as a decimal string taken from the native structure.
			values.Add(MEMORY_SIZE, MyMemoryStatus.dwTotalPhys.ToString());
			// The machine key is added only when a license is set. Product name, version and
			// registration type are added only when a registration is set.
			if (this.License != null)
				values.Add(MACHINE_KEY, LicenseSigningKey.MakeActivationKey(License));

			

			if ( this.mRegistration != null)
			{
				values.Add(PRODUCT_NAME, this.mRegistration.ProductName);
				values.Add(PRODUCT_VERSION, mRegistration.VersionNumber);
				values.Add(REGISTRATION_TYPE, this.mRegistration.RegType.ToString());
			}

			return values;
		}

		
		/// <summary>
		/// Activation is pending when the registered flag equals the FALSE constant and a non-empty
		/// new product key is stored. License must not be null.
		/// </summary>
		private bool IsActivationRequired()
		{
			return License.MetaValues[RegistrationConstants.REGISTERED] == RegistrationConstants.FALSE && 
				License.MetaValues[RegistrationConstants.NEW_PRODUCT_KEY] != null &&
				License.MetaValues[RegistrationConstants.NEW_PRODUCT_KEY] != "";
		}

		/// <summary>
		/// An upgrade is recognised when both the profile hash and the activation unlock key are
		/// stored and non-empty.
		/// </summary>
		private bool IsUpgrading()
		{
			return (License.MetaValues[RegistrationConstants.PROFILE_HASH] != null && 
				License.MetaValues[RegistrationConstants.PROFILE_HASH] != "" && 
				License.MetaValues[RegistrationConstants.ACTIVATION_UNLOCK_KEY] != null &&
				(License.MetaValues[RegistrationConstants.ACTIVATION_UNLOCK_KEY] != ""));
		}

		/// <summary>
		/// Loads the saved details, builds the pages, and displays every page from 0 up to the
		/// start page, validating each after the first. For example, a start page of 2 shows 0,
		/// shows and checks 1, then shows and checks 2.
		/// </summary>
		private void WizardForm_Load(object sender, System.EventArgs e)
		{
			if (_oMainTabControl.TabCount > 0)
			{
				try
				{
                    // Populate each component separately with content from a language specific string table pack
                    if (mLanguageHelper.GetLanguage2LetterCode().Equals("en"))
                    {
                        LoadCustomerDetails();
                    }
                    else
                    {
                        LoadCustomerDetailsNew(mLanguageHelper.GetLanguage2LetterCode());
                    }
				}
				catch (Exception exp)
				{
					MessageBox.Show(exp.Message);
				}
				InitializePages();
				// Read once, because DisplayCurrentPage changes _iCurrentPage on each pass of the
				// loop.
				int ipage = this.CurrentPage;
				for (int i = 0; i <= ipage; i++)
				{
					DisplayCurrentPage(i);
					if (i > 0)
					{
						ValidatePage(i);
					}
				}
			}

			// A pending activation jumps to the last page. Upgrade and Update Details runs open on
			// page 1, the customer details page.
			if (IsActivationRequired())
			{
				DisplayCurrentPage(_oMainTabControl.TabCount - 1);
			}
			else if (mRegistration.RegType == RegistrationType.Upgrade ||
                    mRegistration.RegType == RegistrationType.UpdateDetails)
            {
                DisplayCurrentPage(1);
            }
		}

		/// <summary>
		/// Clears the flags from piPageNumber to the end, so ActivatePage runs again on the next
		/// visit. Nothing happens before InitializePages or for an index past the last page.
		/// </summary>
		public void UnActivatePage(int piPageNumber)
		{
			if (_oPagesActivated != null && _oPagesActivated.Count > piPageNumber)
			{
				for (int i = piPageNumber; i < this._oPagesActivated.Count; i++)
				{
					_oPagesActivated[i] = false;
				}
			}
		}

		public void AllowBack(bool pbAllowBack)
		{
			_bAllowBack = pbAllowBack;

		}

		/// <summary>
		/// InitialiseWizard must run before the modal loop starts, because the Load handler relies
		/// on the paths and captions it sets.
		/// </summary>
		public void ShowDialog(TrialLimit trialLimit)
		{
            InitialiseWizard(trialLimit);
            ShowDialog();
		}

		/// <summary>
		/// Only the product page has set-up work: its heading combines name and version. For
		/// example, "Suite" and "2.1" give "Suite V2.1".
		/// </summary>
		protected virtual void ActivatePage(int piPageNumber)
		{
			if (_oMainTabControl.TabPages[piPageNumber] == this._productDetailsTabPage)
			{
				this._productDetailsLabel.Text = String.Format("{0} {1}",
					mRegistration.ProductName, ("V" + mRegistration.VersionNumber) );
			}
		}

		/// <summary>
		/// Sets the start page used by InitializePages and WizardForm_Load, then shows the form
		/// modally. This overload does not call InitialiseWizard.
		/// </summary>
		public new DialogResult ShowDialog(IWin32Window poOwner, int piPageNumber)
		{
			_iCurrentPage = piPageNumber;
			return base.ShowDialog(poOwner);
		}

		/// <summary>
		/// Sets OK and closes after the message. WizardForm_FormClosing then assigns DialogResult
		/// again.
		/// </summary>
		private void SuccessfulRegistration()
		{	
				MessageBox.Show(this, Resources.SuccessfulRegistrationMsg, Resources.SuccessfulRegistrationCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
				base.DialogResult = DialogResult.OK;
				Close();
		}

		private void ProcessRegistration()
		{
			// Details are saved before processing, so they are kept even when processing fails or
			// is cancelled.
			LicenseValuesCollection values = SaveCustomerDetailsToRegistryAndValuesXml();

			RegistrationProcessingForm form = new RegistrationProcessingForm(values, mRegistration, 
                License, LicenseServerURL, ToleranceLevel, MajorVersionNumber);

			form.ShowDialog(this);

			if (form.DialogResult == DialogResult.OK)
			{
				// The license is still unregistered but now holds a new product key, so the wizard
				// moves to the activation page instead of closing.
				if (License.MetaValues[RegistrationConstants.REGISTERED] == RegistrationConstants.FALSE &&
					License.MetaValues[RegistrationConstants.NEW_PRODUCT_KEY] != "")
				{
					DisplayCurrentPage(this._oMainTabControl.TabCount -1 );
				}
				else
				{
					SuccessfulRegistration();
				}
			}
			else if (form.DialogResult == DialogResult.Cancel)
			{
				// Setting DialogResult on this modal form ends its dialog loop, so a cancelled
				// processing step also closes the wizard.
				base.DialogResult = DialogResult.Cancel;
			}
		}

		#region Validate Unlock Code
		/// <summary>
		/// Checks only that each of the twelve boxes holds exactly eight characters. The first
		/// failing box is shown in yellow while the message is open, gets focus, and its colour is
		/// then restored.
		/// </summary>
		private bool IsUnlockCodeValid()
		{
			TextBox result = null;

			if (this._aukTextBox1 == null || this._aukTextBox1.Text.Length != 8)
			{
				result = this._aukTextBox1;
			}
			else if (this._aukTextBox2 == null || this._aukTextBox2.Text.Length != 8)
			{
				result = this._aukTextBox2;
			}
			else if (this._aukTextBox3 == null || this._aukTextBox3.Text.Length != 8)
			{
				result = this._aukTextBox3;
			}
			else if (this._aukTextBox4 == null || this._aukTextBox4.Text.Length != 8)
			{
				result = this._aukTextBox4;
			}
			else if (this._aukTextBox5 == null || this._aukTextBox5.Text.Length != 8)
			{
				result = this._aukTextBox5;
			}
			else if (this._aukTextBox6 == null || this._aukTextBox6.Text.Length != 8)
			{
				result = this._aukTextBox6;
			}
			else if (this._aukTextBox7 == null || this._aukTextBox7.Text.Length != 8)
			{
				result = this._aukTextBox7;
			}
			else if (this._aukTextBox8 == null || this._aukTextBox8.Text.Length != 8)
			{
				result = this._aukTextBox8;
			}
			else if (this._aukTextBox9 == null || this._aukTextBox9.Text.Length != 8)
			{
				result = this._aukTextBox9;
			}
			else if (this._aukTextBox10 == null || this._aukTextBox10.Text.Length != 8)
			{
				result = this._aukTextBox10;
			}
			else if (this._aukTextBox11 == null || this._aukTextBox11.Text.Length != 8)
			{
				result = this._aukTextBox11;
			}
			else if (this._aukTextBox12 == null || this._aukTextBox12.Text.Length != 8)
			{
				result = this._aukTextBox12;
			}

			if (result != null)
			{
				// Holds the box's original background colour so it can be restored after the
				// message closes.
				System.Drawing.Color foreCol = result.BackColor;
				result.BackColor = System.Drawing.Color.Yellow;
                MessageBox.Show(this, "Incorrect unlock code", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result.Focus();
				result.BackColor = foreCol;
				return false;
			}

			return true;

		}

		private void _activateButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (IsUnlockCodeValid())
				{
					// Joins the twelve parts with hyphens, the same shape the paste handler
					// splits.
					string keyStr =
						this._aukTextBox1.Text
						+ "-" + this._aukTextBox2.Text
						+ "-" + this._aukTextBox3.Text
						+ "-" + this._aukTextBox4.Text
						+ "-" + this._aukTextBox5.Text
						+ "-" + this._aukTextBox6.Text
						+ "-" + this._aukTextBox7.Text
						+ "-" + this._aukTextBox8.Text
						+ "-" + this._aukTextBox9.Text
						+ "-" + this._aukTextBox10.Text
						+ "-" + this._aukTextBox11.Text
						+ "-" + this._aukTextBox12.Text;

					// Any exception from activation is shown as an activation error and the wizard
					// stays open. Success shows the message and closes.
					RegistrationProcessingForm.ActivateLicense(License,
						keyStr, ToleranceLevel);
					SuccessfulRegistration();
					
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(this, exc.Message,
					Resources.ActivationError, MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}
		#endregion

		/// <summary>
		/// Lists the executing assembly and each assembly it references, with versions, in a
		/// RegistrationSummary dialog. References are read from metadata, whether or not they are
		/// loaded.
		/// </summary>
		private void _aboutLinkLabel_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Assembly oAsm;

			oAsm = Assembly.GetExecutingAssembly();

			StringBuilder aboutInfo = new StringBuilder();
			
			aboutInfo.AppendLine("\"Installed Assemblies in this Version:\"" + "\n");
			// get assembly name and version
			AssemblyName name = oAsm.GetName();
			aboutInfo.AppendLine(name.Name + ", " + "Version = " + name.Version);

			// get referenced assemblies
			AssemblyName[] refAsms = oAsm.GetReferencedAssemblies();

			foreach(AssemblyName refName in refAsms)
			{
				aboutInfo.AppendLine(refName.Name + ", " + "Version = " + refName.Version);
			}
			
			string instAsmStr = aboutInfo.ToString();

			RegistrationSummary summary = new RegistrationSummary(instAsmStr);
			summary.Text = "About Agilent Software Registration";
			summary.ShowDialog();
		}


    }
}
