/*
 * Maps the current thread culture to a per-language folder and builds the registration-fields XML
 * path and help file path from it. It also translates field values between the English and the
 * localized attribute of that XML. The constructor fixes the XML path once. If the culture matches
 * no supported language, the constructor latches the helper to "en", so later language lookups
 * agree with the root fallback file. Each translation call reloads the XML and scans the nodes an
 * XPath selects.
 */
using System;
using System.Threading;
using System.Xml;
using Xheo.Licensing;
using Xheo.Licensing.RegistrationWizard;
using PELRIDEX.Core.Licensing.Shared;

namespace PELRIDEX.Core.Licensing.Wizard
{
	public class LanguageHelper
	{
		private readonly string mAppStartPath;
		/// <summary>
		/// Set only in the default branch of DoGetRegFieldsXMLFile; once true,
		/// GetLanguage2LetterCode stops reading the culture.
		/// </summary>
		private bool mDefaultLang;
		private readonly string mDefaultLangCode = "en";
		private readonly string mCurrentLangaugeRegFieldsXMLFile;

		public LanguageHelper(string appstartpath)
		{
			mAppStartPath = appstartpath;
			mCurrentLangaugeRegFieldsXMLFile = DoGetRegFieldsXMLFile();
		}

		private string DoGetRegFieldsXMLFile()
		{
			string filepath;
			// "pt-BR" gives "pt" and the pt folder; "fr-FR" gives "fr", falls to the default
			// branch and latches English.
			switch (GetLanguage2LetterCode())
			{
				case "pt":
					filepath = mAppStartPath + "\\pt\\RegistrationFields.xml";
					break;

				case "es":
					filepath = mAppStartPath + "\\es\\RegistrationFields.xml";
					break;

				case "jp":
                case "ja":
					filepath = mAppStartPath + "\\ja\\RegistrationFields.xml";
					break;
					
				case "zh":
					filepath = mAppStartPath + "\\zh-CHS\\RegistrationFields.xml";
					break;

				default :
					filepath = mAppStartPath + "\\RegistrationFields.xml";
					mDefaultLang = true;
					break;
			}
			return filepath;
		}

		public string GetLangHelpFilePath()
		{
			// Returned relative to the application folder, unlike the XML path, which has the
			// startup path prepended.
			string langHelpFilePath;
			switch (GetLanguage2LetterCode())
			{
				case "pt":
                    langHelpFilePath = "pt\\Help\\registration.chm";
					break;

				case "es":
					langHelpFilePath = "es\\Help\\registration.chm";
					break;

				case "jp":
				case "ja":
					langHelpFilePath = "ja\\Help\\registration.chm";
					break;

				case "zh":
					langHelpFilePath = "zh-CHS\\Help\\registration.chm";
					break;

				default :
                    langHelpFilePath = "Help\\registration.chm";
					break;
			}
			return langHelpFilePath;
		}

		public string GetCurrentRegFieldsXMLFile()
		{
			return mCurrentLangaugeRegFieldsXMLFile;
		}

		public string GetLanguage2LetterCode()
		{
			if (mDefaultLang)
			{
				return mDefaultLangCode;
			}
			string[] lang;
			try
			{	
				lang = Thread.CurrentThread.CurrentCulture.Name.Split('-');
			}
			catch (Exception)
			{
				return "en";
			}
			// The invariant culture has an empty name, so Split yields one empty element and the
			// default branch applies.
			return lang[0];

		}

		public string GetEnglishValue(string nodepath, string value)
		{
			System.Xml.XmlNode node;
			const int ENGLISHATTRIBUTE = 0;
			const int NONENGLISHATTRIBUTE = 1;
			string globalEngValue = string.Empty;
			XmlDocument doc = new XmlDocument();
			// A null resolver keeps loading from fetching external DTDs or entities.
			doc.XmlResolver = null;

			try
			{
				doc.Load(GetCurrentRegFieldsXMLFile());
				XmlNodeList list = doc.SelectNodes(nodepath);
				
				if ((list != null) && (list.Count > 0))
				{
					foreach (XmlNode node_loopVariable in list)
					{
						node = node_loopVariable;
						// Attribute position decides the direction: index 1 is localized, index 0
						// English. Scanning continues, so the last match wins, and no match leaves
						// an empty string.
						if (node.Attributes[NONENGLISHATTRIBUTE].Value.Equals(value))
						{
							globalEngValue = node.Attributes[ENGLISHATTRIBUTE].Value;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Load, XPath and attribute failures surface as ArgumentException mentioning the
				// value.
				throw new ArgumentException("Can't find english value for : " + value, ex.Message);
			}
			return globalEngValue;
		}
		
		public string GetNonEnglishValue(string nodepath, string value)
		{
			System.Xml.XmlNode node;
			const int ENGLISHATTRIBUTE = 0;
			const int NONENGLISHATTRIBUTE = 1;
			string globalNonEngValue = string.Empty;

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				doc.Load(GetCurrentRegFieldsXMLFile());
				XmlNodeList list = doc.SelectNodes(nodepath);
				
				if ((list != null) && (list.Count > 0))
				{
					foreach (XmlNode node_loopVariable in list)
					{
						node = node_loopVariable;
						if (node.Attributes[ENGLISHATTRIBUTE].Value.Equals(value))
						{
							globalNonEngValue = node.Attributes[NONENGLISHATTRIBUTE].Value;
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new ArgumentException("Can't find non english value for : " + value, ex.Message);
			}
			return globalNonEngValue;
		}

		public string GetNonEnglishWorkFieldValue(string nodepath, string value)
		{
			// "A;B" becomes "a1;b1". An unmatched word adds an empty string, and TrimEnd strips
			// every trailing semicolon, so "A;Z" with Z unmatched gives "a1". Each word reloads
			// the file.
			string[] words = value.Split(';');
			string nonEnglishWords = "";
			foreach (string word in words)
			{
				nonEnglishWords = nonEnglishWords + GetNonEnglishValue(nodepath, word) + ";";
			}
			return nonEnglishWords.TrimEnd(';');
		}
	}
}
