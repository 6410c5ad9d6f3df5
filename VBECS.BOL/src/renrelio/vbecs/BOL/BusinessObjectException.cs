using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A business object was used against its rules, or loaded from data that breaks them.
	/// </summary>
	public class BusinessObjectException : BaseApplicationException
	{
		public BusinessObjectException(string message)
			: base(message)
		{
		}
	}
}
