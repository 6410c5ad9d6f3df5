using System;
using System.Collections.Specialized;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Divisions by IEN, one of them the default.
	/// </summary>
	public class DivisionInfoCollection : NameObjectCollectionBase
	{
		private const string XMLCONSTS_DIVISIONS_NODE_NAME = "Divisions";
		private const string XMLCONSTS_DEFAULT_ATTRIBUTE_NAME = "default";

		private DivisionInfo _defaultDivisionInfo;

		/// <summary>
		/// Adds a division; one added as default replaces the earlier default.
		/// </summary>
		/// <exception cref="ArgumentException">If a division of that IEN is there already.</exception>
		public DivisionInfo Add(string ien, string name, string number, bool isDefault)
		{
			DivisionInfo division = new DivisionInfo(ien, name, number);

			if(BaseGet(ien) != null)
				throw new ArgumentException(SR.Exceptions.DivisionInfoCollectionDuplicateIEN(ien), "ien");

			BaseAdd(ien, division);
			if(isDefault)
				_defaultDivisionInfo = division;

			return division;
		}

		/// <summary>
		/// The division of the IEN; null where there is none.
		/// </summary>
		public DivisionInfo GetDivisionByIen(string ien)
		{
			if(ien == null)
				throw new ArgumentNullException("ien");

			return (DivisionInfo)BaseGet(ien);
		}

		/// <summary>
		/// The default division; null where none was marked.
		/// </summary>
		public DivisionInfo DefaultDivisionInfo
		{
			get
			{
				return _defaultDivisionInfo;
			}
		}

		/// <summary>
		/// Deserializes the divisions of the only Divisions element under the given one.
		/// </summary>
		public static DivisionInfoCollection Parse(XmlElement rootElement)
		{
			XmlElement divisionsElement = XmlUtility.ParseGetRequiredElementByUniqueTagName(rootElement, XMLCONSTS_DIVISIONS_NODE_NAME);
			DivisionInfoCollection result = new DivisionInfoCollection();

			foreach(XmlElement divisionElement in XmlUtility.ParseGetChildElements(divisionsElement))
			{
				DivisionInfo division = DivisionInfo.Parse(divisionElement);
				try
				{
					result.Add(division.Ien, division.Name, division.Number, divisionElement.GetAttribute(XMLCONSTS_DEFAULT_ATTRIBUTE_NAME) == "true");
				}
				catch(ArgumentException e)
				{
					throw new XmlParseException(SR.Exceptions.XmlDeserializationFailedDueToInnerException(typeof(DivisionInfoCollection).Name, divisionElement.Name), e);
				}
			}

			return result;
		}

		/// <summary>
		/// Serializes the divisions as a Divisions element; the default one is marked.
		/// </summary>
		public void WriteDivisionsToXml(XmlWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			writer.WriteStartElement(XMLCONSTS_DIVISIONS_NODE_NAME);
			foreach(string ien in Keys)
			{
				DivisionInfo division = GetDivisionByIen(ien);
				division.WriteDivisionStartToXml(writer);
				if(division == _defaultDivisionInfo)
					writer.WriteAttributeString(XMLCONSTS_DEFAULT_ATTRIBUTE_NAME, "true");
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
