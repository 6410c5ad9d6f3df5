namespace renrelio.vbecs.UI.Resources
{
	/// <summary>
	/// The texts of the admin tool's resources by name.
	/// </summary>
	public static class ResourceManagerHelper
	{
		public static string GetProperty(string name)
		{
			return renrelio.vbecs.AdminApp.Properties.Resources.ResourceManager.GetString(name);
		}
	}
}
