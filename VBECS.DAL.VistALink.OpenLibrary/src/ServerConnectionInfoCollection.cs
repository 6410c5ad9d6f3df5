using System;
using System.Xml;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Servers are keyed by Handle. The NameObjectCollectionBase default constructor makes keys
	/// case-insensitive, so "BCMA" and "bcma" collide.
	/// </summary>
	public class ServerConnectionInfoCollection : NameObjectCollectionBase
	{
		// constants used to guide XML serialization/deserialization
		internal const string CollectionXmlRootElementName = "ServerList";

		/// <summary>
		/// Private default c'tor.
		/// </summary>
		private ServerConnectionInfoCollection()
		{
		}

		/// <summary>
		/// Gets valid <c>ServerConnectionInfoCollection</c> object from an Xml node in a valid format.
		/// </summary>
		/// <param name="serverInfoCollectionNode">Xml Node holding the server list, which will be validated as an element and parsed into a server info collection.</param>
		/// <returns>Valid ServerConnectionInfoCollection object hydrated with information from the node.</returns>
		/// <exception cref="ArgumentNullException">If input parameter <paramref name="serverInfoCollectionNode" /> is null.</exception>
		/// <exception cref="XmlParseException">If an error occurs parsing the XML; please check the inner exception.</exception>
		public static ServerConnectionInfoCollection Parse(XmlNode serverInfoCollectionNode)
		{
			if(serverInfoCollectionNode == null)
				throw new ArgumentNullException("serverInfoCollectionNode");

			// This only validates that the node is a ServerList element; the converted element is
			// not used.
			XmlUtility.ParseValidateConvertNodeToElement(serverInfoCollectionNode, ServerConnectionInfoCollection.CollectionXmlRootElementName);

			ServerConnectionInfoCollection retVal = new ServerConnectionInfoCollection();
			// Entries are added in document order, and an empty ServerList yields an empty
			// collection.
			foreach(XmlNode curNode in serverInfoCollectionNode.ChildNodes)
			{
				// ignore whitespace and comments
				if(curNode.NodeType != XmlNodeType.Element)
					continue;

				try
				{
					retVal.Add(ServerConnectionInfo.Parse(curNode));
				}
				catch(ArgumentException e)
				{
					// An ArgumentException from Add, such as a duplicate or null handle, is
					// rewrapped with the name of the offending child element.
					throw new XmlParseException(SR.Exceptions.XmlDeserializationFailedDueToInnerException(typeof(ServerConnectionInfoCollection).Name, curNode.Name), e);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Gets the value of the element with the specified handle.
		/// </summary>
		/// <param name="handle">The handle of the item to get.</param>
		/// <return>Matching element (or null if it doesn't exist).</return>
		public ServerConnectionInfo GetServerConnectionInfoByHandle(string handle)
		{
			if(handle == null)
				throw new ArgumentNullException("handle");

			// Returns null when no entry has this handle. The lookup ignores case.
			return (ServerConnectionInfo)BaseGet(handle);
		}

		/// <summary>
		/// Adds the given object to the server list.
		/// </summary>
		/// <param name="serverConnectionInfo">The <see cref="ServerConnectionInfo"/> to add.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="serverConnectionInfo"/> is
		/// null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">If
		/// <paramref name="serverConnectionInfo"/>.<see cref="ServerConnectionInfo.Handle"/> is null.</exception>
		/// <exception cref="ArgumentException">If the collection contains an object with a handle value that equals <paramref name="serverConnectionInfo"/>.<see cref="ServerConnectionInfo.Handle"/>.</exception>
		private ServerConnectionInfo Add(ServerConnectionInfo serverConnectionInfo)
		{
			// Add is private, so the collection can only be filled by Parse.
			if(serverConnectionInfo == null)
				throw new ArgumentNullException("serverConnectionInfo");

			if(serverConnectionInfo.Handle == null)
				throw new ArgumentOutOfRangeException("serverConnectionInfo", SR.Exceptions.ServerConnectionInfoCollectionNullHandle(typeof(ServerConnectionInfo).Name));

			// A null result means "absent", because Add never stores a null value.
			if(BaseGet(serverConnectionInfo.Handle) != null)
				throw new ArgumentException(SR.Exceptions.ServerConnectionInfoCollectionDuplicateHandle(typeof(ServerConnectionInfo).Name, serverConnectionInfo.Handle), "serverConnectionInfo");

			BaseAdd(serverConnectionInfo.Handle, serverConnectionInfo);
			return serverConnectionInfo;
		}
	}
}
