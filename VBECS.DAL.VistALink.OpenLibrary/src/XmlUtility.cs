using System;
using System.Collections.Generic;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Helpers for reading (Parse*) and writing (Gen*) the XML of VistALink messages. Every
	/// Parse* method reports a missing or malformed part with <c>XmlParseException</c>.
	/// </summary>
	public sealed class XmlUtility
	{
		private XmlUtility() {}

		/// <summary>
		/// Checks that the element has the attribute.
		/// </summary>
		public static void ParseCheckRequiredAttribute(XmlElement element, string attributeName)
		{
			if(element == null)
				throw new ArgumentNullException("element");
			if(attributeName == null)
				throw new ArgumentNullException("attributeName");

			if(!element.HasAttribute(attributeName))
				throw new XmlParseException(SR.Exceptions.XmlParseRequiredAttributeMissing(element.Name, attributeName));
		}

		/// <summary>
		/// Checks that the element has the attribute with exactly the expected value.
		/// </summary>
		public static void ParseCheckRequiredAttributeValue(XmlElement element, string attributeName, string expectedValue)
		{
			string actualValue = ParseGetRequiredAttributeValue(element, attributeName);

			if(actualValue != expectedValue)
				throw new XmlParseException(SR.Exceptions.XmlParseCheckAttributeValueMismatch(element.Name, attributeName, expectedValue, actualValue));
		}

		/// <summary>
		/// Returns the value of a required attribute.
		/// </summary>
		public static string ParseGetRequiredAttributeValue(XmlElement element, string attributeName)
		{
			ParseCheckRequiredAttribute(element, attributeName);

			return element.GetAttribute(attributeName);
		}

		/// <summary>
		/// Returns the only element of the given name in the document.
		/// </summary>
		public static XmlElement ParseGetRequiredElementByUniqueTagName(XmlDocument document, string elementName)
		{
			if(document == null)
				throw new ArgumentNullException("document");

			return GetRequired(document.GetElementsByTagName(ValidateName(elementName)), elementName, document.Name);
		}

		/// <summary>
		/// Returns the only descendant element of the given name.
		/// </summary>
		public static XmlElement ParseGetRequiredElementByUniqueTagName(XmlElement element, string elementName)
		{
			if(element == null)
				throw new ArgumentNullException("element");

			return GetRequired(element.GetElementsByTagName(ValidateName(elementName)), elementName, element.Name);
		}

		/// <summary>
		/// Returns the only document element of the given name, or null where there is none.
		/// </summary>
		public static XmlElement ParseGetOptionalElementByUniqueTagName(XmlDocument document, string elementName)
		{
			if(document == null)
				throw new ArgumentNullException("document");

			return GetOptional(document.GetElementsByTagName(ValidateName(elementName)), elementName, document.Name);
		}

		/// <summary>
		/// Returns the only descendant element of the given name, or null where there is none.
		/// </summary>
		public static XmlElement ParseGetOptionalElementByUniqueTagName(XmlElement element, string elementName)
		{
			if(element == null)
				throw new ArgumentNullException("element");

			return GetOptional(element.GetElementsByTagName(ValidateName(elementName)), elementName, element.Name);
		}

		/// <summary>
		/// Returns the CDATA text held by the only descendant element of the given name.
		/// </summary>
		public static string ParseGetRequiredElementWithUniqueNameCDataValue(XmlElement element, string elementName)
		{
			XmlElement valueElement = ParseGetRequiredElementByUniqueTagName(element, elementName);

			foreach(XmlNode childNode in valueElement.ChildNodes)
				if(childNode.NodeType == XmlNodeType.CDATA)
					return childNode.Value;

			throw new XmlParseException(SR.Exceptions.XmlParseCDataNotFoundWhereExpected(elementName));
		}

		/// <summary>
		/// Writes &lt;elementName&gt;&lt;![CDATA[value]]&gt;&lt;/elementName&gt;.
		/// </summary>
		public static void GenWriteElementWithCData(XmlWriter writer, string elementName, string value)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");
			if(elementName == null)
				throw new ArgumentNullException("elementName");
			if(value == null)
				throw new ArgumentNullException("value");

			writer.WriteStartElement(elementName);
			writer.WriteCData(value);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Returns the node as an element after checking that it is an element of the given name.
		/// </summary>
		public static XmlElement ParseValidateConvertNodeToElement(XmlNode node, string elementName)
		{
			if(node == null)
				throw new ArgumentNullException("node");
			if(elementName == null)
				throw new ArgumentNullException("elementName");

			XmlElement element = node as XmlElement;

			if(element == null || element.Name != elementName)
				throw new XmlParseException(SR.Exceptions.VlMessageFormatIncorrectDocumentElement(elementName, node.Name));

			return element;
		}

		/// <summary>
		/// Returns the child elements of the node, leaving out text, CDATA and comments.
		/// </summary>
		public static List<XmlElement> ParseGetChildElements(XmlNode node)
		{
			if(node == null)
				throw new ArgumentNullException("node");

			List<XmlElement> result = new List<XmlElement>();

			foreach(XmlNode childNode in node.ChildNodes)
				if(childNode.NodeType == XmlNodeType.Element)
					result.Add((XmlElement)childNode);

			return result;
		}

		private static string ValidateName(string elementName)
		{
			if(elementName == null)
				throw new ArgumentNullException("elementName");

			return elementName;
		}

		private static XmlElement GetRequired(XmlNodeList elements, string elementName, string parentName)
		{
			XmlElement result = GetOptional(elements, elementName, parentName);

			if(result == null)
				throw new XmlParseException(SR.Exceptions.XmlParseRequiredElementNotFound(elementName));

			return result;
		}

		private static XmlElement GetOptional(XmlNodeList elements, string elementName, string parentName)
		{
			if(elements.Count > 1)
				throw new XmlParseException(SR.Exceptions.XmlParseMoreThanOneElementWasFound(elementName, parentName));

			return (XmlElement)elements.Item(0);
		}
	}
}
