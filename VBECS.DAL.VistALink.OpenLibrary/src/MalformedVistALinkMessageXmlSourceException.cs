using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// The source of a VistALink message is not well-formed XML.
	/// </summary>
	public class MalformedVistALinkMessageXmlSourceException : XmlParseException
	{
		/// <summary>
		/// Constructs the exception around the XML parser's error.
		/// </summary>
		/// <param name="inner">The XML parser's exception; may be null.</param>
		public MalformedVistALinkMessageXmlSourceException(XmlException inner)
			: base(SR.Exceptions.MalformedVistALinkMessageXmlString(), inner)
		{
		}
	}
}
