/*
 * Restricts a license to one product and major version. LoadFromXml fills the product name and
 * version from the attributes of a Limit element, SaveToXml writes the same three attributes back,
 * and Validate compares them with the Registration passed as the instance. Only the part of the
 * version before the first dot is compared, so minor releases still pass. On a mismatch, Validate
 * sets the license's InvalidReason when a license is attached and returns false.
 */
using System;
using System.Xml;
using System.ComponentModel;
using PELRIDEX.Core.Licensing.Wizard.Interfaces;


namespace PELRIDEX.Core.Licensing.Limits
{
	/// <summary>
	/// ProductLimit Limit class Child of Xheo.Licensing.Limit class
	/// This limit specifies what products can use this component 
	/// </summary>
	public class ProductLimit : Xheo.Licensing.Limit
	{
		#region member variables
		private string productName;
		private string versionNumber;
		#endregion

		#region Definitions

		public override string Description
		{
			get {return "This limit specifies what products can use the component.";}
		}

		public override string Name
		{
			get {return "ProductNameLimit";}
		}
		#endregion

		#region Properties

		public string ProductName {
			get {return productName;}
			set {productName = value;}
		}

		public string VersionNumber  {
			get {return versionNumber;}
			set {versionNumber = value;}
		}
		/// <summary>
		/// Takes the text before the first dot, so "3.2.1" gives "3"; a version with no dot is
		/// returned whole.
		/// </summary>
		public string MajorVersionNumber {
			get {
				return versionNumber.Split('.')[0];
			}
		}
		#endregion

		/// <summary>
		/// Expects instance to be a Registration, since any other object makes the cast throw. The
		/// product name is checked first, so a wrong product reports the product message even if
		/// the version also differs.
		/// </summary>
		public override bool Validate(LicenseContext context, Type type, object instance)
		{
			string prodName=((Registration)instance).ProductName;
			string verNo=((Registration)instance).VersionNumber;
			string majorVerNo=verNo.Split('.')[0];
			string thisMajorVerNo=this.MajorVersionNumber;
			if (prodName==this.ProductName) {
				if(majorVerNo==thisMajorVerNo)
					return true;
				else {
					if(License!=null) {
						License.InvalidReason="The current license is only valid for version '"+
							this.VersionNumber+"'.If you have updated the application then delete the license file returned by the server and re-register.";
					}
					return false;
				}
			}
			if(License!=null){
				License.InvalidReason="This license can only be used with '"+
					this.ProductName+"'";
			}
			return false;
		}

		public override bool LoadFromXml(XmlNode node)
		{
			// Returns false without changing any state when the element's type is not exactly
			// "ProductLimit" (the comparison is case sensitive) or when productName is missing.
			if (string.Compare(node.Attributes["type"].Value, 
					"ProductLimit", false, 
					System.Globalization.CultureInfo.InvariantCulture) != 0) {
				return false;
			}
			if(node.Attributes["productName"] == null) {
				return false;
			}
			this.ProductName = node.Attributes["productName"].Value;
			this.VersionNumber=node.Attributes["versionNumber"].Value;
			return true;
		}

		public override XmlNode SaveToXml(XmlNode parent)
		{
			XmlNode limit = parent.OwnerDocument.CreateElement("Limit");
			XmlAttribute type;

			type = parent.OwnerDocument.CreateAttribute("type");
			type.Value = "ProductLimit";
			limit.Attributes.Append(type);

			type = parent.OwnerDocument.CreateAttribute("productName");
			type.Value = this.ProductName;
			limit.Attributes.Append(type);

			type=parent.OwnerDocument.CreateAttribute("versionNumber");
			type.Value=this.VersionNumber;
			limit.Attributes.Append(type);
			parent.AppendChild(limit);
			return limit;
		}
	}
}
