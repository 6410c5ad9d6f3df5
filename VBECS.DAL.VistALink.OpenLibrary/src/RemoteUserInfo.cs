/*
 * Carries a VistA user's sign-on details and moves them to and from a UserInfo element. Parse
 * checks the node against the UserInfo name, reads five required attributes and builds the object
 * through the constructor. WriteUserInfoToXml writes the same attributes back. Only the DUZ is
 * exposed as a property, so the other values leave the object only through serialization.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// A VistA user's DUZ, title, service/section, language and timeout.
	/// </summary>
	public class RemoteUserInfo
	{
		internal const string XMLCONSTS_USER_INFO_NODE_NAME = "UserInfo";
		private const string XMLCONSTS_DUZ_ATTRIBUTE_NAME = "duz";
		private const string XMLCONSTS_TITLE_ATTRIBUTE_NAME = "title";
		private const string XMLCONSTS_SERVICE_SECTION_ATTRIBUTE_NAME = "serviceSection";
		private const string XMLCONSTS_LANGUAGE_ATTRIBUTE_NAME = "language";
		private const string XMLCONSTS_DTIME_ATTRIBUTE_NAME = "dtime";

		private readonly string _duz;
		private readonly string _title;
		private readonly string _serviceSection;
		private readonly string _language;
		private readonly Timeout _timeout;

		/// <summary>
		/// Constructor
		/// </summary>
		public RemoteUserInfo(string duz, string title, string serviceSection, string language, Timeout timeout)
		{
			// Only null is rejected; empty strings pass the constructor.
			if(duz == null)
				throw new ArgumentNullException("duz");
			if(title == null)
				throw new ArgumentNullException("title");
			if(serviceSection == null)
				throw new ArgumentNullException("serviceSection");
			if(language == null)
				throw new ArgumentNullException("language");
			if(timeout == null)
				throw new ArgumentNullException("timeout");

			_duz = duz;
			_title = title;
			_serviceSection = serviceSection;
			_language = language;
			_timeout = timeout;
		}

		/// <summary>
		/// Deserializes the info from its UserInfo element.
		/// </summary>
		public static RemoteUserInfo Parse(XmlNode userInfoNode)
		{
			// The node is passed with the expected name UserInfo and comes back as an XmlElement
			// for attribute reads; unlike RemoteServerSetupAndIntroInfo.Parse, no lookup of a
			// child element is done.
			XmlElement userInfo = XmlUtility.ParseValidateConvertNodeToElement(userInfoNode, XMLCONSTS_USER_INFO_NODE_NAME);

			// A dtime that is empty, not all digits, zero or above 2147483 seconds throws
			// StringParseException from Timeout.ParseStringInSeconds.
			return new RemoteUserInfo(
				XmlUtility.ParseGetRequiredAttributeValue(userInfo, XMLCONSTS_DUZ_ATTRIBUTE_NAME),
				XmlUtility.ParseGetRequiredAttributeValue(userInfo, XMLCONSTS_TITLE_ATTRIBUTE_NAME),
				XmlUtility.ParseGetRequiredAttributeValue(userInfo, XMLCONSTS_SERVICE_SECTION_ATTRIBUTE_NAME),
				XmlUtility.ParseGetRequiredAttributeValue(userInfo, XMLCONSTS_LANGUAGE_ATTRIBUTE_NAME),
				Timeout.ParseStringInSeconds(XmlUtility.ParseGetRequiredAttributeValue(userInfo, XMLCONSTS_DTIME_ATTRIBUTE_NAME)));
		}

		/// <summary>
		/// Serializes the info as a UserInfo element.
		/// </summary>
		public void WriteUserInfoToXml(XmlWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			writer.WriteStartElement(XMLCONSTS_USER_INFO_NODE_NAME);
			writer.WriteAttributeString(XMLCONSTS_DUZ_ATTRIBUTE_NAME, _duz);
			writer.WriteAttributeString(XMLCONSTS_TITLE_ATTRIBUTE_NAME, _title);
			writer.WriteAttributeString(XMLCONSTS_SERVICE_SECTION_ATTRIBUTE_NAME, _serviceSection);
			writer.WriteAttributeString(XMLCONSTS_LANGUAGE_ATTRIBUTE_NAME, _language);
			// Milliseconds are rounded up to whole seconds, so 60001 ms is written as 61.
			writer.WriteAttributeString(XMLCONSTS_DTIME_ATTRIBUTE_NAME, _timeout.ToStringSeconds());
			writer.WriteEndElement();
		}

		public string Duz
		{
			get { return _duz; }
		}
	}
}
