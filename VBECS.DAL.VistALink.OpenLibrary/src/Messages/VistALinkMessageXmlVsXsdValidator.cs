using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Checks message XML against the message XSDs embedded in this library.
	/// </summary>
	public sealed class VistALinkMessageXmlVsXsdValidator
	{
		private const string XsdResourcePrefix = "renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages.Xsd.";
		private static readonly Hashtable _schemas = Hashtable.Synchronized(new Hashtable());

		private VistALinkMessageXmlVsXsdValidator() {}

		/// <summary>
		/// Validates the XML string against the named XSD.
		/// </summary>
		/// <exception cref="ArgumentException">If no XSD of that name is embedded.</exception>
		/// <exception cref="XmlParseException">If the XML does not meet the XSD or is not well-formed.</exception>
		public static void ValidateXmlStringVsVistALinkMessageXsd(string xsdName, string sourceXml)
		{
			if(xsdName == null)
				throw new ArgumentNullException("xsdName");
			if(sourceXml == null)
				throw new ArgumentNullException("sourceXml");

			XmlReaderSettings settings = new XmlReaderSettings();
			settings.ValidationType = ValidationType.Schema;
			settings.Schemas.Add(GetSchema(xsdName));

			try
			{
				using(XmlReader reader = XmlReader.Create(new StringReader(sourceXml), settings))
					while(reader.Read()) {}
			}
			catch(XmlSchemaException e)
			{
				throw new XmlParseException(SR.Exceptions.VistALinkMessageXmlCannotBeXsdValidated(e.Message), e);
			}
			catch(XmlException e)
			{
				throw new MalformedVistALinkMessageXmlSourceException(e);
			}
		}

		private static XmlSchema GetSchema(string xsdName)
		{
			XmlSchema schema = (XmlSchema)_schemas[xsdName];
			if(schema != null)
				return schema;

			using(Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(XsdResourcePrefix + xsdName))
			{
				if(stream == null)
					throw new ArgumentException(SR.Exceptions.UnableToFindXSDSchemaInResources(xsdName), "xsdName");

				schema = XmlSchema.Read(stream, null);
			}

			_schemas[xsdName] = schema;
			return schema;
		}
	}
}
