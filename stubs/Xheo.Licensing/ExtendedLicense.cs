// Stand-in for Xheo.Licensing.ExtendedLicense, LicensePack and PublicKey of the commercial
// licensing library: a licence that holds its limits and meta values and saves them to its pack
// file. Its public key validates no activation unlock key.
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;

namespace Xheo.Licensing
{
	public class ExtendedLicense : System.ComponentModel.License
	{
		private readonly List<Limit> mLimits = new List<Limit>();

		public ExtendedLicense(LicensePack pack, Type licensedType)
		{
			LicensePack = pack;
			LicensedType = licensedType;
			MetaValues = new LicenseValuesCollection();
			PublicKey = new PublicKey();
			pack.License = this;
		}

		/// <summary>Proxy used to reach the licence server.</summary>
		public static IWebProxy Proxy { get; set; }

		public LicensePack LicensePack { get; private set; }
		public Type LicensedType { get; private set; }
		public LicenseValuesCollection MetaValues { get; private set; }
		public PublicKey PublicKey { get; private set; }
		public string InvalidReason { get; set; }

		public IList<Limit> Limits
		{
			get { return mLimits; }
		}

		/// <summary>Adds a limit to this licence and ties the limit to it.</summary>
		public void AddLimit(Limit limit)
		{
			limit.License = this;
			mLimits.Add(limit);
		}

		public override string LicenseKey
		{
			get { return null; }
		}

		public override void Dispose()
		{
		}
	}

	/// <summary>The file a licence is kept in.</summary>
	public class LicensePack
	{
		public LicensePack(string location)
		{
			Location = location;
		}

		public string Location { get; private set; }
		internal ExtendedLicense License { get; set; }

		/// <summary>Writes the licence's limits and meta values to Location.</summary>
		public void Save()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("License");
			doc.AppendChild(root);
			XmlElement limits = doc.CreateElement("Limits");
			root.AppendChild(limits);
			foreach (Limit limit in License.Limits)
			{
				limit.SaveToXml(limits);
			}
			License.MetaValues.SaveToXml(root);
			doc.Save(Location);
		}
	}

	public class PublicKey
	{
		/// <summary>No unlock key is valid here: the key cryptography can't be had.</summary>
		public bool ValidateActivationUnlockKey(string profileHash, string activationUnlockKey)
		{
			return false;
		}
	}
}
