/*
 * Gives the admin tool's texts by name from the assembly's embedded resources through one shared
 * ResourceManager, looking each text up again on every read.
 */
using System.Resources;

namespace renrelio.vbecs.AdminApp.Properties
{
	/// <summary>
	/// The admin tool's texts (Resources.resx).
	/// </summary>
	internal static class Resources
	{
		/// <summary>
		/// The base name must match the embedded resource's full name.
		/// </summary>
		internal static ResourceManager ResourceManager { get; } = new ResourceManager("renrelio.vbecs.AdminApp.Properties.Resources", typeof(Resources).Assembly);

		internal static string AnotherInstanceOfVbecsAdminIsRunning
		{
			// Gives null where the resource set has no text of this name.
			get { return ResourceManager.GetString("AnotherInstanceOfVbecsAdminIsRunning"); }
		}

		internal static string VbecsIsRunningOnTheServer
		{
			get { return ResourceManager.GetString("VbecsIsRunningOnTheServer"); }
		}

		internal static string UserLoggedInVBECSAdmin
		{
			get { return ResourceManager.GetString("UserLoggedInVBECSAdmin"); }
		}
	}
}
