namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Action that a verification asks of its caller.
	/// </summary>
	public enum VerifyAction
	{
		Unknown
	}
}
