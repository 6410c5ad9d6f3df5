using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A record could not be locked; the message says by whom or why.
	/// </summary>
	public class LockRecordException : BaseApplicationException
	{
		public LockRecordException(string message)
			: base(message)
		{
		}
	}
}
