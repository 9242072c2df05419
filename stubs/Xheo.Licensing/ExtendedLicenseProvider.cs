// Stand-in for Xheo.Licensing.ExtendedLicenseProvider, the licence provider of the commercial
// licensing library. It grants no licence: LicenseManager.Validate throws for every type.
using System;
using System.ComponentModel;

namespace Xheo.Licensing
{
	public class ExtendedLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
			{
				throw new LicenseException(type, instance, "No licence is granted for " + type.FullName + ".");
			}
			return null;
		}
	}
}
