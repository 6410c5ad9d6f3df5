namespace renrelio.vbecs.Common.Configuration
{
	/// <summary>
	/// Reads one application's settings.
	/// </summary>
	public interface IAppSettingsReader
	{
		string AppName { get; }
		bool IsService { get; }
		string DataSourceString { get; }
		T GetValue<T>(string key);
	}
}
