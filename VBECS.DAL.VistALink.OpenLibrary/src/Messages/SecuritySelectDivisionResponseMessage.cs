/*
 * Represents the answer to a division selection: it is built with any status and an optional
 * message, but parsing accepts only Success or Failure and reads the optional message.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.Messages
{
	/// <summary>
	/// The server's answer to a division selection.
	/// </summary>
	public sealed class SecuritySelectDivisionResponseMessage : SecuritySimpleResponseMessage
	{
		/// <summary>
		/// Written as the Response element's type attribute, and checked against it when parsing.
		/// </summary>
		internal const string ResponseTypeName = "AV.SelectDivision";

		/// <summary>
		/// Only null is refused here; parsing alone limits the status.
		/// </summary>
		public SecuritySelectDivisionResponseMessage(ResponseStatus responseStatus, string message)
			: base(ResponseTypeName, responseStatus, message)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		internal SecuritySelectDivisionResponseMessage(XmlDocument sourceDoc)
			: base(ResponseTypeName, sourceDoc, ResponseStatus.Success, ResponseStatus.Failure)
		{
		}
	}
}
