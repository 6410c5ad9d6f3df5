namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Database a StoredProcedure connects to.
	/// </summary>
	public enum ConnectionType
	{
		/// <summary>
		/// The VBECS database named by the configuration's PrimaryDbConnectionString.
		/// </summary>
		VBECS,
		/// <summary>
		/// A database whose connection string the caller supplies (the settings reader's).
		/// </summary>
		SettingsReader
	}
}
