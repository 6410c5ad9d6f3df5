using System;
using System.Xml;
using System.Configuration;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Configuration section handler class for VistALink Servers.
	/// </summary>
	public class ServerListConfigSectionHandler : IConfigurationSectionHandler
	{
		/// <summary>
		/// Name of the root element that encloses the server list configuration section.
		/// </summary>
		public static string SectionRootElementName
		{
			get
			{
				return ServerConnectionInfoCollection.CollectionXmlRootElementName;
			}
		}

		/// <summary>
		/// Required by <c>IConfigurationSectionHandler</c> interface.
		/// </summary>
		/// <param name="parent">ignored.</param>
		/// <param name="configContext">ignored (may be null).</param>
		/// <param name="section">Configuration section XML node to parse.</param>
		/// <returns>Instance of <c>ServerConnectionInfoCollection</c>.</returns>
		public Object Create(Object parent, Object configContext, XmlNode section)
		{
			// parent and configContext are ignored, so each section is parsed on its own without
			// merging inherited server lists. A null section throws ArgumentNullException from
			// Parse.
			return ServerConnectionInfoCollection.Parse(section);
		}
	}
}
