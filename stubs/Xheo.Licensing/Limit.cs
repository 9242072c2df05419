// Stand-in for Xheo.Licensing.Limit and TrialLimit of the commercial licensing library: the base
// classes of licence limits. The trial limit grants nothing here; its trial starts when it is made.
using System;
using System.ComponentModel;
using System.Xml;

namespace Xheo.Licensing
{
	public abstract class Limit
	{
		public abstract string Description { get; }
		public abstract string Name { get; }
		public ExtendedLicense License { get; internal set; }

		public virtual bool IsTimeSensitive
		{
			get { return false; }
		}

		public abstract bool Validate(LicenseContext context, Type type, object instance);

		public virtual void Granted(LicenseContext context, Type type, object instance)
		{
		}

		public abstract bool LoadFromXml(XmlNode node);
		public abstract XmlNode SaveToXml(XmlNode parent);
	}

	public abstract class TrialLimit : Limit
	{
		protected TrialLimit()
		{
			Started = DateTime.UtcNow;
		}

		/// <summary>Length of the trial in days.</summary>
		public int Duration { get; set; }
		public DateTime Started { get; private set; }
		public bool UseGui { get; set; }

		public override bool IsTimeSensitive
		{
			get { return true; }
		}

		/// <summary>The stand-in grants no trial.</summary>
		public override bool Validate(LicenseContext context, Type type, object instance)
		{
			return false;
		}
	}
}
