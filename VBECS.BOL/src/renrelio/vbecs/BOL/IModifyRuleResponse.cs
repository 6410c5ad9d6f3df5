using System;
using renrelio.vbecs.Common;
using static renrelio.vbecs.Common.StrRes;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The answer of one modification rule for a unit: go on, warn, let the user override (the
	/// action runs when he does, and the exception is recorded) or stop.
	/// </summary>
	public interface IModifyRuleResponse
	{
		BloodUnit TestBloodUnit { get; }
		ExceptionType OverrideException { get; }
		Action<IModifyRuleResponse> OverrideAction { get; }
		StringResourceItem ErrorResource { get; }
		ModifyBusinessRule BusinessRule { get; }
	}
}
