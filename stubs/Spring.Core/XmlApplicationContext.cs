// Stand-in for Spring.NET's XmlApplicationContext (Spring.Core is not served here): the
// application context type that VBECS.Common's DiContext holds, with only what the project calls.
namespace Spring.Context.Support
{
	/// <summary>
	/// An application context built from object definition files.
	/// </summary>
	public class XmlApplicationContext
	{
		private readonly string[] _configurationLocations;

		public XmlApplicationContext(params string[] configurationLocations)
		{
			_configurationLocations = configurationLocations;
		}
	}
}
