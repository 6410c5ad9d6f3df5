using System;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Thrown where a value breaks a rule that must stop the change at once; the message is the
	/// rule's text.
	/// </summary>
	public class BrokenRuleException : BusinessObjectException
	{
		public BrokenRuleException(string message) : base(message)
		{
		}
	}
}
