// Stand-in for Spring.NET's XmlApplicationContext (Spring.Core is not served here): the
// application context type that VBECS.Common's DiContext holds, with only what the project calls.
// It reads each object definition file as XML when made (a missing or malformed file fails as
// XmlDocument.Load fails) and makes no objects of them.
using System.Xml;

namespace Spring.Context.Support
{
	/// <summary>
	/// An application context built from object definition files.
	/// </summary>
	public class XmlApplicationContext
	{
		public XmlApplicationContext(params string[] configurationLocations)
		{
			foreach (string location in configurationLocations)
				new XmlDocument().Load(location);
		}
	}
}
