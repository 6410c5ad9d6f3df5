using System.Collections;
using System.Configuration;
using System.Xml;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;

namespace renrelio.vbecs.DAL.VistALink.Listener.Core
{
	/// <summary>
	/// Reads the VistALink section: the RPCs of its RpcList, as a Hashtable of
	/// <see cref="RpcHandler"/>s by RPC name.
	/// </summary>
	public class RpcListConfigSectionHandler : IConfigurationSectionHandler
	{
		/// <summary>
		/// The section's name in configSections.
		/// </summary>
		public const string SectionName = "VistALink";

		public object Create(object parent, object configContext, XmlNode section)
		{
			Hashtable handlers = new Hashtable();
			XmlElement rpcList = XmlUtility.ParseGetRequiredElementByUniqueTagName((XmlElement)section, "RpcList");
			foreach (XmlElement rpc in XmlUtility.ParseGetChildElements(rpcList))
			{
				RpcHandler handler = new RpcHandler(rpc);
				handlers.Add(handler.RpcName, handler);
			}
			return handlers;
		}
	}
}
