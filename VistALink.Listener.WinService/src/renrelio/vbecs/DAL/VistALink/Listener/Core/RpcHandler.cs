using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;

namespace renrelio.vbecs.DAL.VistALink.Listener.Core
{
	/// <summary>
	/// One RPC of the config's RpcList: the method of a type in an assembly that answers it. Its
	/// string parameters (and arrays, as Hashtables) are passed by position; its string result is
	/// the answer. In singleton mode one instance serves all calls, in single-call mode each call
	/// gets a new one.
	/// </summary>
	public class RpcHandler
	{
		private readonly string _rpcName;
		private readonly string _assemblyNameLocation;
		private readonly string _typeName;
		private readonly string _methodName;
		private readonly HandlerMode _handlerMode;
		private object _singleton;

		/// <summary>
		/// The handler of an Rpc element: its name, assemblyNameLocation (relative paths are taken
		/// from the program's folder), typeName, methodName and handlerMode attributes.
		/// </summary>
		public RpcHandler(XmlElement rpcElement)
		{
			_rpcName = XmlUtility.ParseGetRequiredAttributeValue(rpcElement, "name");
			_assemblyNameLocation = XmlUtility.ParseGetRequiredAttributeValue(rpcElement, "assemblyNameLocation");
			_typeName = XmlUtility.ParseGetRequiredAttributeValue(rpcElement, "typeName");
			_methodName = XmlUtility.ParseGetRequiredAttributeValue(rpcElement, "methodName");
			_handlerMode = HandlerMode.Parse(XmlUtility.ParseGetRequiredAttributeValue(rpcElement, "handlerMode"));
		}

		public string RpcName
		{
			get { return _rpcName; }
		}

		/// <summary>
		/// Runs the handler's method with the request's parameters and returns its result. An
		/// exception of the method comes out as itself.
		/// </summary>
		public string Invoke(RpcRequest request)
		{
			ArrayList arguments = new ArrayList();
			foreach (RpcParameter parameter in request.Parameters)
			{
				arguments.Add(parameter is RpcArrayParameter ? (object)((RpcArrayParameter)parameter).Values : ((RpcStringParameter)parameter).Value);
			}

			object handler;
			lock (this)
			{
				handler = _handlerMode == HandlerMode.Singleton && _singleton != null ? _singleton : CreateHandler();
				if (_handlerMode == HandlerMode.Singleton)
					_singleton = handler;
			}

			try
			{
				return (string)handler.GetType().InvokeMember(_methodName, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, handler, arguments.ToArray());
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		private object CreateHandler()
		{
			string location = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _assemblyNameLocation);
			return Assembly.LoadFrom(location).CreateInstance(_typeName, false);
		}
	}
}
