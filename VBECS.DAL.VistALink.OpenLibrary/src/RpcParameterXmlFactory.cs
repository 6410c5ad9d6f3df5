using System;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Creates RPC parameters from their Param elements by the element's type attribute.
	/// </summary>
	public class RpcParameterXmlFactory
	{
		/// <summary>
		/// Deserializes one Param element.
		/// </summary>
		/// <exception cref="XmlParseException">If the element is no parameter this factory knows.</exception>
		public virtual RpcParameter CreateRpcParameterFromXml(XmlElement paramElement)
		{
			XmlUtility.ParseValidateConvertNodeToElement(paramElement, RpcParameter.XMLCONSTS_PARAM_NODE_NAME);
			string parameterType = XmlUtility.ParseGetRequiredAttributeValue(paramElement, RpcParameter.XMLCONSTS_TYPE_ATTRIBUTE_NAME);

			switch(parameterType)
			{
				case RpcStringParameter.ParameterTypeName:
					return RpcStringParameter.Parse(paramElement);
				case RpcArrayParameter.ParameterTypeName:
					return RpcArrayParameter.Parse(paramElement);
				default:
					throw new XmlParseException(SR.Exceptions.UnknownRpcParameterXmlFound(paramElement.Name, parameterType));
			}
		}
	}
}
