// Stand-in for Xheo.Licensing.LicenseValuesCollection of the commercial licensing library: named
// string values, saved to and loaded from a <Values> XML element.
using System.Collections.Specialized;
using System.Xml;

namespace Xheo.Licensing
{
	public class LicenseValuesCollection : NameValueCollection
	{
		/// <summary>Appends a Values element holding every value to parent (a document or an element).</summary>
		public XmlNode SaveToXml(XmlNode parent)
		{
			XmlDocument doc = parent as XmlDocument ?? parent.OwnerDocument;
			XmlElement values = doc.CreateElement("Values");
			foreach (string key in AllKeys)
			{
				XmlElement value = doc.CreateElement("Value");
				value.SetAttribute("Name", key);
				value.InnerText = this[key] ?? "";
				values.AppendChild(value);
			}
			parent.AppendChild(values);
			return values;
		}

		/// <summary>Adds the values of a Values element written by SaveToXml.</summary>
		public void LoadFromXml(XmlNode node)
		{
			foreach (XmlNode value in node.SelectNodes("Value"))
			{
				this[value.Attributes["Name"].Value] = value.InnerText;
			}
		}

		public string ToXmlString()
		{
			return SaveToXml(new XmlDocument()).OuterXml;
		}
	}
}
