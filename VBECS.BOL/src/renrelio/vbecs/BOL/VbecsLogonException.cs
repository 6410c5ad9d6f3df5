using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The user may not log on to VBECS or to the division; the message says why.
	/// </summary>
	public class VbecsLogonException : BaseApplicationException
	{
		public VbecsLogonException(string message)
			: base(message)
		{
		}
	}
}
