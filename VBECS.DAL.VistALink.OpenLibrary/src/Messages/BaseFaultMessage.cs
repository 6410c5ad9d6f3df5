/*
 * Base for messages whose body is one Fault element. That element is held as a FaultInfo, either
 * passed in or read from the document's root element, and it is written out by
 * FaultInfo.WriteFaultInfoToXml.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// A message whose body is a Fault element.
	/// </summary>
	public abstract class BaseFaultMessage : VistALinkMessage
	{
		private readonly FaultInfo _faultInfo;

		protected BaseFaultMessage(string messageType, string xsdName, FaultInfo faultInfo)
			: base(messageType, xsdName)
		{
			if(faultInfo == null)
				throw new ArgumentNullException("faultInfo");

			_faultInfo = faultInfo;
		}

		protected BaseFaultMessage(string messageType, string xsdName, XmlDocument sourceDoc)
			: base(messageType, xsdName, sourceDoc)
		{
			// FaultInfo takes the root element as it is if it is named Fault; otherwise it finds
			// Fault beneath it.
			_faultInfo = new FaultInfo(sourceDoc.DocumentElement);
		}

		public FaultInfo FaultInfo
		{
			get
			{
				return _faultInfo;
			}
		}

		protected override void WriteXmlMessageBody(XmlWriter writer)
		{
			_faultInfo.WriteFaultInfoToXml(writer);
		}
	}
}
