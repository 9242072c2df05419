// Stand-in for Xheo.Licensing.MachineProfile and LicenseSigningKey of the commercial licensing
// library. The profile hash is made from this machine's details; no two hashes ever compare as
// close enough, and no activation key is made.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Xheo.Licensing
{
	public class MachineProfile
	{
		private static MachineProfile sProfile;

		private MachineProfile(string hash)
		{
			Hash = hash;
		}

		public string Hash { get; private set; }

		/// <summary>The profile of this machine.</summary>
		public static MachineProfile Profile
		{
			get
			{
				if (sProfile == null)
				{
					string details = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion;
					using (SHA1 sha = SHA1.Create())
					{
						sProfile = new MachineProfile(BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(details))).Replace("-", ""));
					}
				}
				return sProfile;
			}
		}

		/// <summary>Difference between two profile hashes: here always beyond any tolerance.</summary>
		public static int CompareHash(string hash1, string hash2)
		{
			return int.MaxValue;
		}
	}

	public static class LicenseSigningKey
	{
		/// <summary>Makes no key: the signing key can't be had.</summary>
		public static string MakeActivationKey(ExtendedLicense license)
		{
			return string.Empty;
		}
	}
}
