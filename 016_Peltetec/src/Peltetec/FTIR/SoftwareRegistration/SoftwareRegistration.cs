/*
 * Subclass of Registration whose two constructors pass their arguments straight to the base. Its
 * LicenseProvider attribute names Xheo's ExtendedLicenseProvider as the component-model license
 * provider for the type.
 */
using System.ComponentModel;
using PELRIDEX.Core.Licensing;
using PELRIDEX.Core.Licensing.Interfaces;

namespace Peltetec.FTIR.SoftwareRegistration
{
    [LicenseProvider(typeof(Xheo.Licensing.ExtendedLicenseProvider))]
    public class SoftwareRegistration : Registration
    {
        public SoftwareRegistration(string prodNum, string verNum) : base(prodNum, verNum)
        {
        }

        public SoftwareRegistration(string prodNum, string verNum, bool checkUpdates,RegistrationType regType)
            : base(prodNum, verNum, checkUpdates, regType)
        {
        }
    }
}
