// Stand-in for PELRIDEX.Core.Licensing.RegistrationServices.SWRegCryptography and SWConfigInfo,
// the key cryptography of the licence system, which can't be had. It decodes no key: no unlock key
// ever comes out of it, and product keys are read only for the plain major version they start with.
using System;

namespace PELRIDEX.Core.Licensing.RegistrationServices
{
	public static class SWRegCryptography
	{
		/// <summary>Decodes no unlock key from the activation unlock key and hash: always null.</summary>
		public static string GetActivationUnlockKey(string activationUnlockKeyPlusHash)
		{
			return null;
		}

		/// <summary>The digits a product key starts with, or "" when it starts with none.</summary>
		public static string GetMajorVersionNumber(string productKey)
		{
			int digits = 0;
			while (productKey != null && digits < productKey.Length && char.IsDigit(productKey[digits]))
			{
				digits++;
			}
			return digits == 0 ? "" : productKey.Substring(0, digits);
		}

		/// <summary>The configuration part of a product key; the stand-in keeps the key whole.</summary>
		public static string ExtractSoftwareConfigInfo(string productKey)
		{
			return productKey;
		}

		public static string CombineProductKeys(string currentProductKey, string currentActivationUnlockKey,
			string newProductKey, string newActivationUnlockKey)
		{
			throw new NotSupportedException("No key cryptography here: product keys can't be combined.");
		}

		public static string Encrypt(string plainText, string key)
		{
			throw new NotSupportedException("No key cryptography here: nothing can be encrypted.");
		}
	}

	public class SWConfigInfo
	{
		private readonly string mConfigInfo;

		public SWConfigInfo(string configInfo)
		{
			mConfigInfo = configInfo;
		}

		/// <summary>No upgrade flag can be read without the key cryptography: never an upgrade key.</summary>
		public bool GetUpgradeFlag()
		{
			return false;
		}
	}
}
