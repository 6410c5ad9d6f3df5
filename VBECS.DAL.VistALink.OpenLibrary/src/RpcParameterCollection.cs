using System;
using System.Collections;
using System.Xml;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// The parameters of an RPC request, one per position, serialized in position order.
	/// </summary>
	public class RpcParameterCollection : IEnumerable
	{
		private const string XMLCONSTS_PARAMS_NODE_NAME = "Params";

		private readonly SortedList _parameters = new SortedList();

		/// <summary>
		/// Adds a parameter.
		/// </summary>
		/// <exception cref="ArgumentException">If a parameter holds that position already, or the collection is full.</exception>
		public void Add(RpcParameter parameter)
		{
			if(parameter == null)
				throw new ArgumentNullException("parameter");
			if(_parameters.Count >= GlobalConfig.MaxRpcParametersNumber)
				throw new ArgumentException(SR.Exceptions.MaxNumberOfRpcParametersReached(GlobalConfig.MaxRpcParametersNumber), "parameter");
			if(_parameters.ContainsKey(parameter.Position.ToInt32()))
				throw new ArgumentException(SR.Exceptions.RpcParameterCollectionDuplicateParameterPosition(parameter.Position), "parameter");

			_parameters.Add(parameter.Position.ToInt32(), parameter);
		}

		public int Count
		{
			get
			{
				return _parameters.Count;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _parameters.Values.GetEnumerator();
		}

		/// <summary>
		/// Deserializes the parameters of the Params element under the given element, if any.
		/// </summary>
		public static RpcParameterCollection Parse(XmlElement rootElement, RpcParameterXmlFactory parameterFactory)
		{
			if(rootElement == null)
				throw new ArgumentNullException("rootElement");
			if(parameterFactory == null)
				throw new ArgumentNullException("parameterFactory");

			RpcParameterCollection result = new RpcParameterCollection();
			XmlElement paramsElement = XmlUtility.ParseGetOptionalElementByUniqueTagName(rootElement, XMLCONSTS_PARAMS_NODE_NAME);
			if(paramsElement == null)
				return result;

			foreach(XmlElement paramElement in XmlUtility.ParseGetChildElements(paramsElement))
			{
				try
				{
					result.Add(parameterFactory.CreateRpcParameterFromXml(paramElement));
				}
				catch(ArgumentException e)
				{
					throw new XmlParseException(SR.Exceptions.RpcParametersCollectionInconsistencyFound(e.Message), e);
				}
			}

			return result;
		}

		/// <summary>
		/// Serializes the parameters as a Params element.
		/// </summary>
		public void WriteCollectionToXml(XmlWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");

			writer.WriteStartElement(XMLCONSTS_PARAMS_NODE_NAME);
			foreach(RpcParameter parameter in this)
				parameter.WriteParameterToXml(writer);
			writer.WriteEndElement();
		}
	}
}
