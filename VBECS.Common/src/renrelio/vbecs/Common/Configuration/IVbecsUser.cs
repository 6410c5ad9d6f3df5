namespace renrelio.vbecs.Common.Configuration
{
	/// <summary>
	/// The signed-in user as the settings readers see it.
	/// </summary>
	public interface IVbecsUser
	{
		string UserDuz { get; set; }
		string UserVistAName { get; set; }
		string CurrentDivisionCode { get; set; }
	}
}
