using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// A VistA division: its internal entry number (IEN), name and station number.
	/// </summary>
	public class DivisionInfo
	{
		internal const string XMLCONSTS_DIVISION_NODE_NAME = "Division";
		private const string XMLCONSTS_IEN_ATTRIBUTE_NAME = "ien";
		private const string XMLCONSTS_NAME_ATTRIBUTE_NAME = "divName";
		private const string XMLCONSTS_NUMBER_ATTRIBUTE_NAME = "divNumber";

		private readonly string _ien;
		private readonly string _name;
		private readonly string _number;

		/// <summary>
		/// Constructor
		/// </summary>
		public DivisionInfo(string ien, string name, string number)
		{
			if(ien == null)
				throw new ArgumentNullException("ien");
			if(name == null)
				throw new ArgumentNullException("name");
			if(number == null)
				throw new ArgumentNullException("number");

			_ien = ien;
			_name = name;
			_number = number;
		}

		/// <summary>
		/// Deserializes a division from its Division element.
		/// </summary>
		public static DivisionInfo Parse(XmlNode divisionNode)
		{
			XmlElement division = XmlUtility.ParseValidateConvertNodeToElement(divisionNode, XMLCONSTS_DIVISION_NODE_NAME);

			return new DivisionInfo(
				XmlUtility.ParseGetRequiredAttributeValue(division, XMLCONSTS_IEN_ATTRIBUTE_NAME),
				XmlUtility.ParseGetRequiredAttributeValue(division, XMLCONSTS_NAME_ATTRIBUTE_NAME),
				XmlUtility.ParseGetRequiredAttributeValue(division, XMLCONSTS_NUMBER_ATTRIBUTE_NAME));
		}

		/// <summary>
		/// Writes the start of the Division element with the division's attributes; the caller
		/// may add attributes before ending it.
		/// </summary>
		internal void WriteDivisionStartToXml(XmlWriter writer)
		{
			writer.WriteStartElement(XMLCONSTS_DIVISION_NODE_NAME);
			writer.WriteAttributeString(XMLCONSTS_IEN_ATTRIBUTE_NAME, _ien);
			writer.WriteAttributeString(XMLCONSTS_NAME_ATTRIBUTE_NAME, _name);
			writer.WriteAttributeString(XMLCONSTS_NUMBER_ATTRIBUTE_NAME, _number);
		}

		/// <summary>
		/// Serializes the division as a Division element.
		/// </summary>
		public void WriteDivisionInfoToXml(XmlWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			WriteDivisionStartToXml(writer);
			writer.WriteEndElement();
		}

		public string Ien
		{
			get { return _ien; }
		}

		public string Name
		{
			get { return _name; }
		}

		public string Number
		{
			get { return _number; }
		}
	}
}
