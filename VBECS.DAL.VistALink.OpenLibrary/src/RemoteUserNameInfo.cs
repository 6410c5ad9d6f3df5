using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// The parts of a VistA user's name; a part the user does not have is null.
	/// </summary>
	public class RemoteUserNameInfo
	{
		internal const string XMLCONSTS_NAME_INFO_NODE_NAME = "NameInfo";
		private static readonly string[] XMLCONSTS_PART_ATTRIBUTE_NAMES = new string[] {
			"prefix", "givenFirst", "middle", "familyLast", "suffix", "newPerson01Name", "degree", "standardConcatenated" };

		private readonly string[] _parts;

		/// <summary>
		/// Constructor; each part may be null.
		/// </summary>
		public RemoteUserNameInfo(string prefix, string givenFirst, string middle, string familyLast, string suffix,
			string newPerson01Name, string degree, string standardConcatenated)
		{
			_parts = new string[] { prefix, givenFirst, middle, familyLast, suffix, newPerson01Name, degree, standardConcatenated };
		}

		/// <summary>
		/// Deserializes the name from its NameInfo element.
		/// </summary>
		public static RemoteUserNameInfo Parse(XmlNode nameInfoNode)
		{
			XmlElement nameInfo = XmlUtility.ParseValidateConvertNodeToElement(nameInfoNode, XMLCONSTS_NAME_INFO_NODE_NAME);
			string[] parts = new string[XMLCONSTS_PART_ATTRIBUTE_NAMES.Length];

			for(int i = 0; i < parts.Length; i++)
				parts[i] = nameInfo.HasAttribute(XMLCONSTS_PART_ATTRIBUTE_NAMES[i]) ? nameInfo.GetAttribute(XMLCONSTS_PART_ATTRIBUTE_NAMES[i]) : null;

			return new RemoteUserNameInfo(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5], parts[6], parts[7]);
		}

		/// <summary>
		/// Serializes the name as a NameInfo element; absent parts are left out.
		/// </summary>
		public void WriteUserNameInfoToXml(XmlWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			writer.WriteStartElement(XMLCONSTS_NAME_INFO_NODE_NAME);
			for(int i = 0; i < _parts.Length; i++)
				if(_parts[i] != null)
					writer.WriteAttributeString(XMLCONSTS_PART_ATTRIBUTE_NAMES[i], _parts[i]);
			writer.WriteEndElement();
		}
	}
}
