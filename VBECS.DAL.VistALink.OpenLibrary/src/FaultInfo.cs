/*
 * Holds a fault's code, string, actor and error details, and moves them to and from XML. One
 * constructor takes the values directly. The other reads them from a Fault element, or from an
 * element that contains one. Both constructors reject a null or empty fault string, so FaultString
 * is never empty. WriteFaultInfoToXml writes the error values inside Detail/Error, while the XML
 * constructor looks up Error by tag name under Fault. ToString puts all six values on one line.
 */
using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Contents of a fault message: the fault code and string, and the optional actor and error
	/// details.
	/// </summary>
	public class FaultInfo
	{
		/// <summary>
		/// These names are shared by the XML constructor and WriteFaultInfoToXml, so changing one
		/// changes both the read and the written form.
		/// </summary>
		private const string XMLCONSTS_FAULT_NODE_NAME = "Fault";
		private const string XMLCONSTS_FAULT_CODE_NODE_NAME = "FaultCode";
		private const string XMLCONSTS_FAULT_STRING_NODE_NAME = "FaultString";
		private const string XMLCONSTS_FAULT_ACTOR_NODE_NAME = "FaultActor";
		private const string XMLCONSTS_DETAIL_NODE_NAME = "Detail";
		private const string XMLCONSTS_ERROR_NODE_NAME = "Error";
		private const string XMLCONSTS_ERROR_CODE_ATTRIBUTE_NAME = "code";
		private const string XMLCONSTS_ERROR_TYPE_ATTRIBUTE_NAME = "type";
		private const string XMLCONSTS_MESSAGE_NODE_NAME = "Message";
		/// <summary>
		/// ToString prints this text in place of each optional value that is null.
		/// </summary>
		private const string NOT_AVAILABLE = "N/A";

		private readonly FaultCode _faultCode;
		private readonly string _faultString;
		private readonly string _faultActor;
		private readonly string _errorCode;
		private readonly string _errorType;
		/// <summary>
		/// These fields are set only in the constructors. The three error fields stay null when the
		/// XML has no Error element.
		/// </summary>
		private readonly string _errorMessage;

		/// <summary>
		/// Constructor; the actor and the error details may be null.
		/// </summary>
		public FaultInfo(FaultCode faultCode, string faultString, string faultActor, string errorCode, string errorType, string errorMessage)
		{
			if(faultCode == null)
				throw new ArgumentNullException("faultCode");
			if(faultString == null)
				throw new ArgumentNullException("faultString");
			// An empty string fails here just as null does above, so FaultString always has at
			// least one character.
			if(faultString.Length == 0)
				throw new ArgumentOutOfRangeException("faultString", SR.Exceptions.FaultMessageFaultStringCannotBeEmpty());

			_faultCode = faultCode;
			_faultString = faultString;
			_faultActor = faultActor;
			_errorCode = errorCode;
			_errorType = errorType;
			_errorMessage = errorMessage;
		}

		/// <summary>
		/// Deserializes a fault from its Fault element, or from an element that holds one.
		/// </summary>
		public FaultInfo(XmlElement faultElement)
		{
			if(faultElement == null)
				throw new ArgumentNullException("faultElement");

			// An element already named Fault is used as it is. Otherwise the one Fault element
			// under it is looked up with the required variant.
			XmlElement fault = faultElement.Name == XMLCONSTS_FAULT_NODE_NAME ? faultElement :
				XmlUtility.ParseGetRequiredElementByUniqueTagName(faultElement, XMLCONSTS_FAULT_NODE_NAME);

			try
			{
				// FaultCode.Parse matches only the strings of Server and Client. Its
				// StringParseException is rewrapped as an XmlParseException that names the
				// FaultCode element.
				_faultCode = FaultCode.Parse(XmlUtility.ParseGetRequiredElementByUniqueTagName(fault, XMLCONSTS_FAULT_CODE_NODE_NAME).InnerText);
			}
			catch(StringParseException e)
			{
				throw new XmlParseException(SR.Exceptions.XmlDeserializationFailedDueToInnerException(GetType().Name, XMLCONSTS_FAULT_CODE_NODE_NAME), e);
			}

			_faultString = XmlUtility.ParseGetRequiredElementByUniqueTagName(fault, XMLCONSTS_FAULT_STRING_NODE_NAME).InnerText;
			// This is the same non-empty rule the value constructor keeps.
			if(_faultString.Length == 0)
				throw new XmlParseException(SR.Exceptions.FaultMessageFaultStringCannotBeEmpty());

			XmlElement actor = XmlUtility.ParseGetOptionalElementByUniqueTagName(fault, XMLCONSTS_FAULT_ACTOR_NODE_NAME);
			// A missing FaultActor gives null, while one that is present but empty gives an empty
			// string.
			_faultActor = actor == null ? null : actor.InnerText;

			XmlElement error = XmlUtility.ParseGetOptionalElementByUniqueTagName(fault, XMLCONSTS_ERROR_NODE_NAME);
			if(error != null)
			{
				// XmlElement.GetAttribute returns an empty string for a missing attribute.
				// Checking HasAttribute first keeps a missing attribute as null, distinct from one
				// that is present but empty.
				_errorCode = error.HasAttribute(XMLCONSTS_ERROR_CODE_ATTRIBUTE_NAME) ? error.GetAttribute(XMLCONSTS_ERROR_CODE_ATTRIBUTE_NAME) : null;
				_errorType = error.HasAttribute(XMLCONSTS_ERROR_TYPE_ATTRIBUTE_NAME) ? error.GetAttribute(XMLCONSTS_ERROR_TYPE_ATTRIBUTE_NAME) : null;
				// Message is optional, so its presence is checked first, and only then is its
				// CDATA text read with the required call.
				_errorMessage = XmlUtility.ParseGetOptionalElementByUniqueTagName(error, XMLCONSTS_MESSAGE_NODE_NAME) == null ? null :
					XmlUtility.ParseGetRequiredElementWithUniqueNameCDataValue(error, XMLCONSTS_MESSAGE_NODE_NAME);
			}
		}

		/// <summary>
		/// Serializes the fault as a Fault element.
		/// </summary>
		public void WriteFaultInfoToXml(XmlWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			// Detail and Error are written every time, even when all three error values are null;
			// that case yields an empty Error element.
			writer.WriteStartElement(XMLCONSTS_FAULT_NODE_NAME);
			writer.WriteElementString(XMLCONSTS_FAULT_CODE_NODE_NAME, _faultCode.ToString());
			writer.WriteElementString(XMLCONSTS_FAULT_STRING_NODE_NAME, _faultString);
			if(_faultActor != null)
				writer.WriteElementString(XMLCONSTS_FAULT_ACTOR_NODE_NAME, _faultActor);

			writer.WriteStartElement(XMLCONSTS_DETAIL_NODE_NAME);
			writer.WriteStartElement(XMLCONSTS_ERROR_NODE_NAME);
			// Both attributes must come before the Message child, because XmlWriter throws on an
			// attribute once element content has been written.
			if(_errorCode != null)
				writer.WriteAttributeString(XMLCONSTS_ERROR_CODE_ATTRIBUTE_NAME, _errorCode);
			if(_errorType != null)
				writer.WriteAttributeString(XMLCONSTS_ERROR_TYPE_ATTRIBUTE_NAME, _errorType);
			if(_errorMessage != null)
				XmlUtility.GenWriteElementWithCData(writer, XMLCONSTS_MESSAGE_NODE_NAME, _errorMessage);
			// This closes Error, then the next call closes Detail, and the last closes Fault.
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteEndElement();
		}

		/// <summary>
		/// All the fault's values; "N/A" stands for each absent optional one.
		/// </summary>
		public override string ToString()
		{
			// For example, a fault with only a code and a string prints "N/A" for the actor and
			// for all three error values.
			return String.Format("Fault code: {0}; fault string: {1}; fault actor: {2}; error code: {3}; error type: {4}; error message: {5}",
				_faultCode, _faultString, _faultActor ?? NOT_AVAILABLE, _errorCode ?? NOT_AVAILABLE, _errorType ?? NOT_AVAILABLE, _errorMessage ?? NOT_AVAILABLE);
		}

		public FaultCode FaultCode
		{
			get
			{
				return _faultCode;
			}
		}

		public string FaultString
		{
			get
			{
				return _faultString;
			}
		}

		/// <summary>
		/// This value is null when no actor was given or read.
		/// </summary>
		public string FaultActor
		{
			get
			{
				return _faultActor;
			}
		}

		public string ErrorCode
		{
			get
			{
				return _errorCode;
			}
		}

		public string ErrorType
		{
			get
			{
				return _errorType;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return _errorMessage;
			}
		}
	}
}
