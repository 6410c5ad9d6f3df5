using System;
using System.Net;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Endpoint of one server: handle, alias, IP and/or domain, and port. Every instance has at
	/// least an IP or a domain.
	/// </summary>
	public class ServerConnectionInfo
	{
		public const int MinPort = 1;
		public const int MaxPort = 65534;

		// constants used to guide XML serialization/deserialization
		private const string XMLCONSTS_SERVER_CONNECTION_INFO_NODE_NAME = "Server";
		private const string XMLCONSTS_HANDLE_ATTRIBUTE_NAME = "handle";
		private const string XMLCONSTS_ALIAS_ATTRIBUTE_NAME = "alias";
		private const string XMLCONSTS_IP_ATTRIBUTE_NAME = "ip";
		private const string XMLCONSTS_DOMAIN_ATTRIBUTE_NAME = "domain";
		private const string XMLCONSTS_PORT_ATTRIBUTE_NAME = "port";
	
		// properties (see accessors below)
		private string _handle = null;
		private string _alias = null;
		private IPAddress _ip = null;
		private string _domain = null;
		private int _portNumber = 0;
	
		/// <summary>
		/// Private default c'tor.
		/// </summary>
		private ServerConnectionInfo()
		{
		}
	
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="handle">A unique string used to identify the server within
		/// the process. Typically this is the name of the VistA server (e.g.,
		/// BCMA, ADT, etc.).</param>
		/// <param name="alias">A human-readable description of the connection.</param>
		/// <param name="IP">IP address of the target server.</param>
		/// <param name="domain">domain name of the peer server for validation purposes; optional - pass null if not needed.</param>
		/// <param name="portNumber">The port number used to communicate with the
		/// server.  This should be an integer value in the range MinPort..MaxPort.</param>
		public ServerConnectionInfo(string handle, string alias, IPAddress IP, string domain, int portNumber)
		{
			// Either the IP or the domain may be null, but not both.
			if(IP == null && domain == null)
				throw new ArgumentNullException("IPAddress and Domain name");

			// The bounds MinPort and MaxPort are inclusive: 1 and 65534 pass, while 0 and 65535 throw.
			if(portNumber < MinPort || portNumber > MaxPort)
				throw new ArgumentOutOfRangeException("portNumber", SR.Exceptions.ServerConnectionInfoPortNumberIsOutOfRange(MinPort, MaxPort));

			_handle = handle;
			_alias = alias;
			_ip = IP;
			_domain = domain;
			_portNumber = portNumber;
		}
		
		/// <summary>
		/// Constructor with string parameter for IP address.
		/// </summary>
		/// <param name="handle">See documentation in primary Constructor</param>
		/// <param name="alias">See documentation in primary Constructor</param>
		/// <param name="ipString">String representing the IP Address of the target server -- passed to System.Net.IPAddress.Parse().</param>
		/// <param name="domain">domain name of the peer server for validation purposes; optional - pass null if not needed.</param>
		/// <param name="portNumber">The port number used to communicate with the server.</param>
		public ServerConnectionInfo(string handle, string alias, string ipString, string domain, int portNumber)
			: this(handle, alias, IPAddress.Parse(ipString), domain, portNumber)
		{
		}

		/// <summary>
		/// Handle and alias stay null. ServerConnectionInfoCollection.Add rejects a null handle, so
		/// this instance cannot be stored there.
		/// </summary>
		public ServerConnectionInfo(IPAddress IP, int portNumber)
			: this(null, null, IP, null, portNumber)
		{
		}

		/// <summary>
		/// ipString goes through IPAddress.Parse before the main constructor runs, so null or
		/// malformed text throws here.
		/// </summary>
		public ServerConnectionInfo(string ipString, int portNumber)
			: this(null, null, ipString, null /*domain*/, portNumber)
		{
		}

		/// <summary>
		/// The IP is still required and parsed here, even though a domain is supplied.
		/// </summary>
		public ServerConnectionInfo(string ipString, string domain, int portNumber)
			: this(null, null, ipString, domain, portNumber)
		{
		}

		/// <summary>
		/// Parses a node from which a <c>ServerConnectionInfo</c> can be instantiated.
		/// </summary>
		/// <param name="serverConnectionInfoNode">Node to be parsed; should be a Server element.</param>
		/// <returns><c>ServerConnectionInfo</c> object hydrated with information from the node, if valid.</returns>
		/// <exception cref="ArgumentNullException">If input parameter <paramref name="serverConnectionInfoNode" /> is null.</exception>
		/// <exception cref="XmlParseException">If an error occurs parsing the XML; please check the inner exception.</exception>
		public static ServerConnectionInfo Parse(XmlNode serverConnectionInfoNode)
		{
			if(serverConnectionInfoNode == null)
				throw new ArgumentNullException("serverConnectionInfoNode");

			XmlElement serverConnectionInfoElement = XmlUtility.ParseValidateConvertNodeToElement(serverConnectionInfoNode, XMLCONSTS_SERVER_CONNECTION_INFO_NODE_NAME);
			try
			{
				// All five attributes are required, so instances loaded from configuration always
				// carry a domain, and Equals then compares them by domain.
				return new ServerConnectionInfo(
					XmlUtility.ParseGetRequiredAttributeValue(serverConnectionInfoElement, XMLCONSTS_HANDLE_ATTRIBUTE_NAME),
					XmlUtility.ParseGetRequiredAttributeValue(serverConnectionInfoElement, XMLCONSTS_ALIAS_ATTRIBUTE_NAME),
					XmlUtility.ParseGetRequiredAttributeValue(serverConnectionInfoElement, XMLCONSTS_IP_ATTRIBUTE_NAME),
					XmlUtility.ParseGetRequiredAttributeValue(serverConnectionInfoElement, XMLCONSTS_DOMAIN_ATTRIBUTE_NAME),
					Int32.Parse(XmlUtility.ParseGetRequiredAttributeValue(serverConnectionInfoElement, XMLCONSTS_PORT_ATTRIBUTE_NAME)));
			}
			catch(FlatMediumParseException)
			{
				// Parse errors already in the FlatMediumParseException family propagate unchanged.
				throw;
			}
			catch(Exception e)
			{
				// Only argument, format and overflow errors are wrapped. Examples are bad IP text,
				// port "abc", port "99999999999", or a port outside MinPort..MaxPort. Any other exception
				// propagates as is.
				if(!(e is ArgumentException) && !(e is FormatException) && !(e is OverflowException))
					throw;

				throw new XmlParseException(SR.Exceptions.XmlDeserializationFailedDueToInnerException(typeof(ServerConnectionInfo).Name, serverConnectionInfoElement.Name), e);
			}
		}

		/// <summary>
		/// Converts the instance into an XmlElement node with required attributes populated, and inserts it as a child into the provided node.
		/// </summary>
		/// <param name="parentNode">Node into which the resulting Xml Element child node for the instance should be inserted.</param>
		/// <returns>The XmlElement node for the instance.</returns>
		public XmlElement ToChildXmlElement(XmlNode parentNode)
		{
			if(parentNode == null)
				throw new ArgumentNullException("parentNode");

			// see if an element already exists with the same name and our unique id attribute value
			XmlNode curNode = null;
			// The descendant axis matches Server elements at any depth, and the first match in
			// document order wins.
			foreach(XmlNode candidateNode in parentNode.SelectNodes(string.Format("descendant::{0}", XMLCONSTS_SERVER_CONNECTION_INFO_NODE_NAME)))
			{
				XmlElement candidateElement = candidateNode as XmlElement;
				// A null handle matches an element whose handle attribute is present but empty.
				if(candidateElement != null && candidateElement.HasAttribute(XMLCONSTS_HANDLE_ATTRIBUTE_NAME) && candidateElement.GetAttribute(XMLCONSTS_HANDLE_ATTRIBUTE_NAME) == (_handle == null ? string.Empty : _handle))
				{
					curNode = candidateNode;
					break;
				}
			}
			// A new element goes in as the first child. An existing match is reused and its
			// attributes overwritten, so repeated calls never add duplicates.
			if(curNode == null)
				curNode = parentNode.InsertBefore(parentNode.OwnerDocument.CreateElement(XMLCONSTS_SERVER_CONNECTION_INFO_NODE_NAME), parentNode.FirstChild);

			XmlElement childElement = (XmlElement)curNode;
			childElement.SetAttribute(XMLCONSTS_HANDLE_ATTRIBUTE_NAME, _handle);
			childElement.SetAttribute(XMLCONSTS_ALIAS_ATTRIBUTE_NAME, _alias);
			childElement.SetAttribute(XMLCONSTS_IP_ATTRIBUTE_NAME, _ip == null ? null : _ip.ToString());
			childElement.SetAttribute(XMLCONSTS_DOMAIN_ATTRIBUTE_NAME, _domain);
			childElement.SetAttribute(XMLCONSTS_PORT_ATTRIBUTE_NAME, _portNumber.ToString());

			return childElement;
		}

		/// <summary>
		/// Compare for equality another object with this one using overridable definition of equality.
		/// </summary>
		/// <param name="obj">Object to test for equality with this one. May be null.</param>
		/// <returns>true if the objects are equal, otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Types must match exactly, so a subclass instance never equals a base instance.
			if((obj == null) || (GetType() != obj.GetType()))
				return false;

			ServerConnectionInfo sci = (ServerConnectionInfo)obj;
			
			// Alias, port, handle and endpoint must all match.
			return CheckEquals(this.Alias, sci.Alias) &&
				CheckEquals(this.PortNumber, sci.PortNumber) &&
				CheckEquals(this.Handle, sci.Handle) &&
				CheckDomainAndIPEquality(this.Domain, sci.Domain, this.IPAddress, sci.IPAddress);
		}

		private bool CheckEquals(object obj1, object obj2)
		{
			return obj1 == null ? obj2 == null : obj1.Equals(obj2);
		}

		private bool CheckDomainAndIPEquality(object domain, object domainTwo, object IP, object IPTwo)
		{
			// When both sides have a domain, only the domains are compared. For example, the same
			// domain with different IPs counts as equal. IPs are compared only when a domain is
			// missing on either side, and the result is false if neither pair is complete.
			if(domain != null && domainTwo != null)
			{
				if(domain.Equals(domainTwo))
					return true;
				else
					return false;
			}
			else if(IP != null && IPTwo != null)
			{
				if(IP.Equals(IPTwo))
					return true;
				else
					return false;
			}
			else
				return false;
		}

		/// <summary>
		/// Hashcode implementation for this class; built from alias, handle and port.
		/// </summary>
		/// <returns>hashcode consistent with Equals</returns>
		public override int GetHashCode()
		{
			return _portNumber ^ (_alias == null ? 0 : _alias.GetHashCode()) ^ (_handle == null ? 0 : _handle.GetHashCode());
		}
		
		/// <summary>
		/// Gets unique string handle that identifies the instance.
		/// </summary>
		public string Handle
		{
			get
			{
				return _handle;
			}
		}
		
		/// <summary>
		/// Gets the human-readable description for the server.
		/// </summary>
		public string Alias
		{
			get
			{
				return _alias;
			}
		}
		
		/// <summary>
		/// Gets the IP address for the server.
		/// </summary>
		public IPAddress IPAddress
		{
			get
			{
				return _ip;
			}
		}

		public string Domain
		{
			get
			{
				return _domain;
			}
		}
		
		/// <summary>
		/// Gets the port number for the server.
		/// </summary>
		public int PortNumber
		{
			get
			{
				return _portNumber;
			}
		}
	}
}
