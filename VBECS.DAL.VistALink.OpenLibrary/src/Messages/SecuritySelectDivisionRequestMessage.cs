/*
 * Builds or reads the security request that picks a division by its IEN. The public constructor
 * takes the IEN from the caller and rejects a null or blank one. The deserialization constructor
 * reads it from the ien attribute of the Division element under Request.
 * WriteXmlRequestNodeContent writes it back in that same shape, so a written message reads back
 * with the same IEN.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// Chooses the division the user works in, by its IEN.
	/// </summary>
	public sealed class SecuritySelectDivisionRequestMessage : BaseRequestMessage
	{
		internal const string RequestTypeName = "AV.SelectDivision";
		private const string XMLCONSTS_DIVISION_NODE_NAME = "Division";
		private const string XMLCONSTS_IEN_ATTRIBUTE_NAME = "ien";

		private readonly string _divisionIen;

		public SecuritySelectDivisionRequestMessage(string divisionIen)
			: base(SecurityRequestMessageType, "secDivisionRequest.xsd", RequestTypeName)
		{
			if(divisionIen == null)
				throw new ArgumentNullException("divisionIen");
			// Trim is used only to test for blankness: "  " is rejected, but " 12 " is kept with
			// its spaces.
			if(divisionIen.Trim().Length == 0)
				throw new ArgumentOutOfRangeException("divisionIen", SR.Exceptions.SecDivisionRequestMessageInvalidIEN(divisionIen));

			_divisionIen = divisionIen;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecuritySelectDivisionRequestMessage(XmlDocument sourceDoc)
			: base(SecurityRequestMessageType, "secDivisionRequest.xsd", RequestTypeName, sourceDoc)
		{
			_divisionIen = XmlUtility.ParseGetRequiredAttributeValue(
				XmlUtility.ParseGetRequiredElementByUniqueTagName(GetRequestElement(sourceDoc), XMLCONSTS_DIVISION_NODE_NAME), XMLCONSTS_IEN_ATTRIBUTE_NAME);
		}

		public string DivisionIen
		{
			get
			{
				return _divisionIen;
			}
		}

		protected override void WriteXmlRequestNodeContent(XmlWriter writer)
		{
			writer.WriteStartElement(XMLCONSTS_DIVISION_NODE_NAME);
			writer.WriteAttributeString(XMLCONSTS_IEN_ATTRIBUTE_NAME, _divisionIen);
			writer.WriteEndElement();
		}
	}
}
