namespace renrelio.vbecs.Common.Configuration
{
	/// <summary>
	/// Tells which database the application uses.
	/// </summary>
	public interface IDbSettingsReader
	{
		string PrimaryDbConnectionString { get; }
	}
}
