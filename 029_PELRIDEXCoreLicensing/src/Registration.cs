using System;
using System.ComponentModel;
using PELRIDEX.Core.Licensing.Interfaces;

namespace PELRIDEX.Core.Licensing
{
    public abstract class Registration : IRegistration
    {
        ///<summary>A reference to the License object obtained when registering the software
        ///</summary>
        protected License _license;

        private readonly string mProductName;
        private readonly string mVersionNumber;
        protected Registration(string productName, string productVersion)
        {
            mProductName = productName;
            mVersionNumber = productVersion;
        }

        /// <summary>
        /// The shorter constructor leaves CheckUpdates false and RegType at its default value,
        /// Normal.
        /// </summary>
        protected Registration(string productName, string productVersion, bool checkUpdates, RegistrationType regType) : this(productName, productVersion)
        {
            mCheckUpdates = checkUpdates;
            mRegistrationType = regType;
        }

        public string ProductName
        {
            get { return mProductName; }
        }

        public string VersionNumber
        {
            get { return mVersionNumber; }
        }

        /// <summary>
        /// Method used to register software
        /// </summary>
        /// <returns>Boolean value indicating result of registering (true == registered successfully, false otherwise)</returns>
        public bool Register()
        {
            try
            {
                // GetType() gives the concrete subclass, so the licence provider declared on the
                // derived product class is the one consulted, not one on this base. Validate
                // throws when no valid licence is granted.
                _license = LicenseManager.Validate(GetType(), this);
            }
            catch (Exception ex)
            {
                // Any failure, not only a licence refusal, is shown to the user and reported as
                // false. _license keeps whatever it held before, which is null if no call has yet
                // succeeded.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        private bool mCheckUpdates = false;
        /// <summary>
        /// Used to set/get whether the product using this to register should check for updates automatically. (NOTE: This is not used. At the moment, designed to be for future use)
        /// </summary>
        public bool CheckUpdates
        {
            get { return mCheckUpdates; }
            set { mCheckUpdates = value; }
        }

        private RegistrationType mRegistrationType;
        /// <summary>
        /// Used to set/get the kind of registration being attempted on the product using this interface
        /// </summary>
        public RegistrationType RegType
        {
            get { return mRegistrationType; }
            set { mRegistrationType = value; }
        }
    }

}
