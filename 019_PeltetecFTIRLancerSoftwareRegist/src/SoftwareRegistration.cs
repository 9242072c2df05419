/*
 * Registers the FTIR imaging product through COM, building on a Registration base class from the
 * licensing library. The COM wrapper's Register first reads the Windows FIPS algorithm policy from
 * the local machine registry. If that policy is set to 1, it reports success without registering.
 * Otherwise it runs a version 5.2 registration, and any exception is shown in a message box and
 * turned into false. Upgrade runs an upgrade-type registration with update checking turned off,
 * and an NUnit fixture checks construction and registration for version 5.0.
 */
#region Using Directives

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using Xheo.Licensing;
using PELRIDEX.Core.Licensing;
using PELRIDEX.Core.Licensing.Interfaces;
using NUnit.Framework;
using Microsoft.Win32;

#endregion

namespace Peltetec.FTIR.LancerSoftwareRegistration
{
    [LicenseProvider(typeof(ExtendedLicenseProvider))]
    public class SoftwareRegistration : Registration
    {
        public SoftwareRegistration(String prodNum, String verNum) : base(prodNum,verNum) {}

        public SoftwareRegistration(String prodNum, String verNum, bool checkUpdates, RegistrationType regType) : base (prodNum, verNum, checkUpdates, regType)  {}
 
    }


    /// <summary>
    /// AutoDual makes COM generate a class interface that supports both late-bound and early-bound
    /// callers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]    
    [ComVisible(true)]
    public class SoftwareRegCOMWrapper
    {
        /// <summary>
        /// Each Register or Upgrade call replaces this with a new registration object.
        /// </summary>
        private SoftwareRegistration mReg;
        [ComVisible(true)]
        public bool Register()
        {
            try
            {
                if (IsFipsEnabled())
                {
                    return (true);
                }
                mReg = new SoftwareRegistration("FTIR-Imaging", "5.2");
                bool retval = mReg.Register();
                return (retval);
            }
            catch (Exception ex)
            {
                MessageBox.Show("There is a problem registering FTIR Reolution Pro Imaging. Reason: " + ex.Message);
                return (false);
            }
            
        }

        /// <summary>
        /// Returns true only when the policy key opens and its value is exactly 1, so a missing key
        /// means false. A missing or non-integer value makes the cast throw, and inside Register
        /// the catch block then reports it.
        /// </summary>
        private static bool IsFipsEnabled()
        {
            string strPath = "";
            string strName = "";
            GetFIPSPath(ref strPath, ref strName);

            RegistryKey FIPS = Registry.LocalMachine.OpenSubKey(strPath);
            if (FIPS != null)
            {
                int nFipsEnabled = (int)FIPS.GetValue(strName);
                return nFipsEnabled == 1 ? true : false;
            }
            return (false);
        }

        /// <summary>
        /// Windows XP keeps the policy as a value directly under Lsa, while any other result,
        /// including an empty name, uses the FipsAlgorithmPolicy subkey and its Enabled value.
        /// </summary>
        private static void GetFIPSPath(ref string subkey, ref string name)
        {
            string strOsInfo = GetOsInfo();
            if (strOsInfo.Equals("Windows XP"))
            {
                subkey = "SYSTEM\\CurrentControlSet\\Control\\Lsa";
                name = "fipsalgorithmpolicy";
            }
            else
            {
                subkey = "SYSTEM\\CurrentControlSet\\Control\\Lsa\\FipsAlgorithmPolicy";
                name = "Enabled";
            }
        }

        private static string GetOsInfo()
        {
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            System.Version version = osInfo.Version;

            string operatingSystem = "";
            if (osInfo.Platform == System.PlatformID.Win32NT)
            {
                // For example, version 5.1 gives "XP" and so "Windows XP", and 6.1 gives "7".
                // Non-NT platforms and other major versions leave the name empty.
                switch (version.Major)
                {
                    case 5:
                        operatingSystem = version.Minor == 0 ? "2000" : "XP";
                        break;
                    case 6:
                        operatingSystem = version.Minor == 0 ? "Vista" : "7";
                        break;
                }
            }

            if (operatingSystem != "")
            {
                operatingSystem = "Windows " + operatingSystem;
            }

            return operatingSystem;
        }


        /// <summary>
        /// Unlike Register, this skips the FIPS check and catches nothing, so exceptions reach the
        /// COM caller.
        /// </summary>
        [ComVisible(true)]
        public bool Upgrade()
        {
            mReg = new SoftwareRegistration("FTIR-Imaging", "5.2", false, RegistrationType.Upgrade);
            bool retval = mReg.Register();
            return (retval);
        }
    }

    [TestFixture]
    public class TestSoftwareRegistration
    {
        private SoftwareRegistration myRegistration;

        /// <summary>
        /// NUnit runs this before each test, so every test gets a fresh version 5.0 registration.
        /// </summary>
        [SetUp]
        public void Setup()
        {
            myRegistration = new SoftwareRegistration("FTIR-Imaging", "5.0");
        }

        [Test]
        public void CanInstantiate()
        {
            Assert.IsNotNull(myRegistration);
            Assert.AreEqual("5.0", myRegistration.VersionNumber);
            Assert.AreEqual("FTIR-Imaging", myRegistration.ProductName);
        }

        [Test]
        public void TestRegistration()
        {
            Assert.IsTrue(myRegistration.Register());
        }

    }

}
