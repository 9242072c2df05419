/*
 * Runs an online product registration behind a modal progress dialog, then activates the license
 * locally with the returned unlock key. Showing the form calls Register. Register checks the
 * product key, records the machine profile hash and starts an asynchronous server call, which
 * RegisterViaWeb polls while pumping window messages. The cancel button and a 40-second timer both
 * end the polling through the shared _canceled flag; the timer also sets _timedOut so the wait
 * ends in an error. Failures go to a SOAP error message, a retry prompt or a failure dialog, and
 * the form closes when Register ends.
 */
using System;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Xheo.Licensing;
using Xheo.Licensing.ExternalLicenseServer;
using Xheo.Licensing.RegistrationWizard;
using PELRIDEX.Core.Licensing.Wizard.Properties;
using PELRIDEX.Core.Licensing.RegistrationServices;
using PELRIDEX.Core.Licensing.Interfaces;
using PELRIDEX.Core.Licensing.Shared;
using System.ComponentModel;

namespace PELRIDEX.Core.Licensing.Wizard
{
	public class RegistrationProcessingForm : Form
	{

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationProcessingForm));
			this._webRegistrationProgressBar = new System.Windows.Forms.ProgressBar();
			this._cancelBtn = new System.Windows.Forms.Button();
			this.regTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// _webRegistrationProgressBar
			// 
			resources.ApplyResources(this._webRegistrationProgressBar, "_webRegistrationProgressBar");
			this._webRegistrationProgressBar.Name = "_webRegistrationProgressBar";
			// 
			// _cancelBtn
			// 
			this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			resources.ApplyResources(this._cancelBtn, "_cancelBtn");
			this._cancelBtn.Name = "_cancelBtn";
			this._cancelBtn.UseVisualStyleBackColor = true;
			this._cancelBtn.Click += new System.EventHandler(this._cancelBtn_Click);
			// 
			// regTimer
			// 
			this.regTimer.Interval = 40000;
			this.regTimer.Tick += new System.EventHandler(this.regTimer_Tick);
			// 
			// RegistrationProcessingForm
			// 
			this.AcceptButton = this._cancelBtn;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._cancelBtn;
			this.ControlBox = false;
			this.Controls.Add(this._cancelBtn);
			this.Controls.Add(this._webRegistrationProgressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "RegistrationProcessingForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Shown += new System.EventHandler(this.WebRegistrationProcessingForm_Shown);
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Shared stop flag. It is set by the cancel button, the timer and a rejected product key,
		/// and read by the polling loop and by Register before activation.
		/// </summary>
		private bool _canceled;
		private readonly LicenseValuesCollection mValues;
		private bool _timedOut;
		private readonly Registration mRegistration;
		private readonly ExtendedLicense extendedLicense;
		private readonly string licenseServerURL;
		/// <summary>
		/// Largest machine-profile hash difference ActivateLicense accepts.
		/// </summary>
		private readonly int tolerance;
		private readonly string productMajorVersionNumber;
		private ProgressBar _webRegistrationProgressBar;
		private Button _cancelBtn;
		private System.Windows.Forms.Timer regTimer;
		
		/// <summary>
		/// Only stores the arguments; registration starts from the Shown event.
		/// </summary>
		public RegistrationProcessingForm(LicenseValuesCollection values, Registration regInstance,
            ExtendedLicense license, string licenseServerURL,
            int tolerance, string productMajorVersionNumber)
		{
			InitializeComponent();
			mValues = values;
			mRegistration = regInstance;
			extendedLicense = license;
			this.licenseServerURL = licenseServerURL;
			this.tolerance = tolerance;
			this.productMajorVersionNumber = productMajorVersionNumber;
		}

		private string RegisterViaWeb(XheoLicensingServer server, string assemblyName)
		{
			try
			{
                object state = new object();
				_timedOut = false;
				// The timer interval of 40 000 ms is set in InitializeComponent; its tick marks
				// the call canceled and timed out.
				regTimer.Start();
				server.Proxy = WebRequest.DefaultWebProxy;
				IAsyncResult result = server.BeginRegisterEx(null, assemblyName, "", false,
					mValues.ToXmlString(), null, state);
				// WaitOne(0) checks completion without blocking. DoEvents lets the cancel click
				// and timer tick run on this UI thread. The 100 ms sleep paces the bar, which
				// wraps to zero when full.
				while (!result.AsyncWaitHandle.WaitOne(0, false) && !_canceled)
				{
					this._webRegistrationProgressBar.Increment(1);
					if (this._webRegistrationProgressBar.Value == this._webRegistrationProgressBar.Maximum)
					{
						this._webRegistrationProgressBar.Value = 0;
					}
					this._webRegistrationProgressBar.Refresh();
					Application.DoEvents();
					Thread.Sleep(100);
				}
				// A finished call is ended to get the unlock key; a timeout throws the localized
				// timeout text, and a plain cancel returns null.
				if (!_canceled)
				{
					return server.EndRegisterEx(result);
				}
				if (_timedOut)
				{
					throw new Exception(Resources.RegistrationTimeout);
				}
				return null;
			}
			finally
			{
				regTimer.Stop();
			}
		}

		private void DisplayMessageBox(string message)
		{
			// Passes the server name resource and the detail as the format arguments of the
			// could-not-register text.
			message = string.Format(Resources.ER_CouldNotRegister, Resources.ER_PeltetecRegServer, message);
			DisplayError(message);
		}

		private void DisplayError(string message)
		{
			MessageBox.Show(this, message, Resources.FailedRegistrationCaption,
			                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void Register()
		{
			Refresh();
			XheoLicensingServer server = new XheoLicensingServer();
			server.Proxy = ExtendedLicense.Proxy;
			try
			{
				string activationUnlockKey = null;
				bool retryCondition = false;
                bool exceptionCondition = false;
				do
				{
					// Reset on each pass so only the latest attempt decides about retrying and
					// activation.
					retryCondition = false;
					exceptionCondition = false;
					server.Timeout = 60000;
					server.Url = licenseServerURL;
					server.LicenseCultureSoapHeaderValue = new LicenseCultureSoapHeader();
					server.LicenseCultureSoapHeaderValue.CultureName =
						CultureInfo.CurrentUICulture.Name;

                    try
                    {
                        string message = "";
                        if (IsUpgradeProductKeyValid(mValues[RegistrationConstants.PRODUCT_KEY], ref message))
                        {
                            // The current machine hash is saved before the request;
                            // ActivateLicense later checks the unlock key against this saved hash.
                            extendedLicense.MetaValues[RegistrationConstants.OLD_PROFILE_HASH] =
                                MachineProfile.Profile.Hash;
                            activationUnlockKey =
                                RegisterViaWeb(server, extendedLicense.LicensedType.Assembly.GetName(). 
                                                           Name);
                        }
                        else
                        {
                            DisplayError(message);
                            DialogResult = DialogResult.Ignore;
                            _canceled = true;
                        }
                    }
                    catch (SoapException soapExc)
                    {
                        // SOAP faults are reported without retrying, and the dialog result becomes
                        // Ignore.
                        exceptionCondition = true;
                        DisplayMessageBox(SoapExceptionProcessor.Process(soapExc));
                        DialogResult = DialogResult.Ignore;
                    }
                    catch (Exception ex)
                    {
                        exceptionCondition = true;
                        IWebProxy proxy = null;
                        // Other failures, including the timeout thrown by RegisterViaWeb, go to a
                        // retry prompt that may also hand back a proxy.
                        retryCondition = ProxyForm.RetryException(this, ex, server.Url, out proxy);
                        if (!retryCondition)
                        {
                            WebRegistrationFailureForm form = new
                                WebRegistrationFailureForm(ex, mValues);
                            // Accepting the failure dialog, outside the web-instructions type,
                            // leaves the license unregistered with the new key pending and returns
                            // OK.
                            if (form.ShowDialog() == DialogResult.OK && mRegistration.RegType != RegistrationType.WebInstructionsReg)
                            {
                                extendedLicense.MetaValues[RegistrationConstants.REGISTERED] =
                                    RegistrationConstants.FALSE;
                                extendedLicense.MetaValues[RegistrationConstants.NEW_PRODUCT_KEY] =
                                    mValues[RegistrationConstants.PRODUCT_KEY];
                                DialogResult = DialogResult.OK;
                            }
                            else
                            {
                                DialogResult = DialogResult.Cancel;
                            }
                        }
                        else if (proxy != null)
                        {
                            server.Proxy = proxy;
                        }
                    }
                } while (retryCondition);

                // Activation runs only after an uncanceled, exception-free pass, and never for the
                // web-instructions registration type.
                if (!_canceled && !exceptionCondition && mRegistration.RegType != RegistrationType.WebInstructionsReg)
				{
					if ((activationUnlockKey == null) || (activationUnlockKey == ""))
					{
						throw new Exception(string.Format(Resources.ActivationUnlockKeyInvalid, Resources.PleaseTryToRegisterAgain));
					}
					// ActivateLicense reads the pending key from the meta values, so it must be
					// stored first.
					extendedLicense.MetaValues[RegistrationConstants.NEW_PRODUCT_KEY] = mValues[RegistrationConstants.PRODUCT_KEY];
					ActivateLicense(extendedLicense, activationUnlockKey, tolerance);
					DialogResult = DialogResult.OK;
				}
			}
			catch (Exception ex)
			{
				// Errors from this block, such as an empty unlock key or a failed activation, are
				// shown in a plain message box.
				MessageBox.Show(ex.Message);
			}
			finally
			{
				Close();
			}
		}

		/// <summary>
		/// Applies a server unlock key to the license meta values. Callers must first store
		/// NEW_PRODUCT_KEY and, for a new key, OLD_PROFILE_HASH.
		/// </summary>
		public static void ActivateLicense(ExtendedLicense extendedLicense, string activationUnlockKeyPlusHash, int toleranceLevel)
		{
			string productKeyHistory = extendedLicense.MetaValues[RegistrationConstants.PRODUCT_KEY_HISTORY];
			string newProductKey = extendedLicense.MetaValues[RegistrationConstants.NEW_PRODUCT_KEY];

			// History is pipe-separated. A key already present, found as a substring, marks the
			// license registered again without checking the unlock key.
			if ((productKeyHistory != null) && (productKeyHistory.IndexOf(newProductKey) >= 0))
			{
				extendedLicense.MetaValues[RegistrationConstants.OLD_PROFILE_HASH] = "";
				extendedLicense.MetaValues[RegistrationConstants.REGISTERED] = RegistrationConstants.TRUE;
			}
			else
			{
				string profileHash = extendedLicense.MetaValues[RegistrationConstants.OLD_PROFILE_HASH];
				string activationUnlockKey = SWRegCryptography.
					GetActivationUnlockKey(activationUnlockKeyPlusHash);
				if (extendedLicense.PublicKey.ValidateActivationUnlockKey(profileHash, activationUnlockKey))
				{
					// Even with a valid key, the current machine must be within toleranceLevel of
					// the hash saved at registration.
					if (MachineProfile.CompareHash(profileHash, MachineProfile.Profile.Hash) > toleranceLevel)
					{
						throw new Exception(string.Format(Resources.ProfileHashMismatchAtActivation, Resources.PleaseTryToRegisterAgain));
					}

					string currentProductKey = extendedLicense.MetaValues[RegistrationConstants.PRODUCT_KEY];
					// For a first key, the key and the unlock key plus hash are stored as they
					// are.
					if ((currentProductKey == null) || (currentProductKey == ""))
					{
						extendedLicense.MetaValues[RegistrationConstants.PRODUCT_KEY] = newProductKey;
						extendedLicense.MetaValues[RegistrationConstants.ACTIVATION_UNLOCK_KEY] = activationUnlockKeyPlusHash;
					}
					else
					{
						// A later key is merged with the existing key and unlock key. The stored
						// unlock key becomes the new unlock key encrypted with the combined
						// product key.
						string newCombinedProductKey = SWRegCryptography.CombineProductKeys
							(currentProductKey, extendedLicense.MetaValues[RegistrationConstants.ACTIVATION_UNLOCK_KEY], newProductKey,
							 activationUnlockKeyPlusHash);

						extendedLicense.MetaValues[RegistrationConstants.PRODUCT_KEY] = newCombinedProductKey;

						string actualSymmKey = SWRegCryptography.Encrypt
							(SWRegCryptography.GetActivationUnlockKey(activationUnlockKeyPlusHash),
							 newCombinedProductKey);
						extendedLicense.MetaValues[RegistrationConstants.ACTIVATION_UNLOCK_KEY] = actualSymmKey;
					}
					extendedLicense.MetaValues[RegistrationConstants.PROFILE_HASH] = profileHash;
					extendedLicense.MetaValues[RegistrationConstants.OLD_PROFILE_HASH] = "";
					extendedLicense.MetaValues[RegistrationConstants.REGISTERED] = RegistrationConstants.TRUE;
					// A null history gives "K2"; "K1" gives "K1|K2".
					if (productKeyHistory == null)
					{
						productKeyHistory = "";
					}
					else
					{
						productKeyHistory = productKeyHistory + "|";
					}
					extendedLicense.MetaValues[RegistrationConstants.PRODUCT_KEY_HISTORY] = productKeyHistory + newProductKey;
				}
				else
				{
					throw new Exception(string.Format(Resources.ProfileHashAndActivationKeyMismatch, Resources.PleaseTryToRegisterAgain));
				}
			}
			// Cleared on both success paths; failures throw before this and leave the pending key
			// set.
			extendedLicense.MetaValues[RegistrationConstants.NEW_PRODUCT_KEY] = "";
		}

		private bool IsUpgradeProductKeyValid(string productKey, ref string message)
		{
			// Rejects a key whose major version differs from the product's. It also rejects an
			// upgrade key when the license has no earlier product key, returning the reason
			// through message.
			if (SWRegCryptography.GetMajorVersionNumber(productKey) != productMajorVersionNumber)
			{
				message = string.Format(Resources.InvalidProductKeyMajorVersion, Resources.CheckProductKey);
				return false;
			}
			SWConfigInfo configInfo = new SWConfigInfo(SWRegCryptography.
				ExtractSoftwareConfigInfo(productKey));
			bool isUpgradeKey = configInfo.GetUpgradeFlag();
			string prevProductKey = extendedLicense.MetaValues[RegistrationConstants.PRODUCT_KEY];
			
			if (isUpgradeKey)
			{
				if ((prevProductKey == null) || (prevProductKey == ""))
				{
					message = string.Format(Resources.UpgradeKeyExceptionMsg, Resources.CheckProductKey);
					return false;
				}
			}
			return true;
		}

		private void _cancelBtn_Click(object sender, EventArgs e)
		{
			_canceled = true;
		}

		private void WebRegistrationProcessingForm_Shown(object sender, EventArgs e)
		{
			Register();
		}

		/// <summary>
		/// Ends the polling loop and makes RegisterViaWeb throw the timeout error.
		/// </summary>
		private void regTimer_Tick(object sender, EventArgs e)
		{
			_canceled = true;
			_timedOut = true;
		}
	}
}
