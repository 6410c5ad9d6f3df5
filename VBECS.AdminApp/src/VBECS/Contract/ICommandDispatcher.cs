using System;
using System.Collections.Generic;
using VBECS.Common2.ClientContext;
using VBECS.Common2.Message;

namespace VBECS.Contract
{
	/// <summary>
	/// Runs a call of a back-end service for the user and gives back its result in an envelope
	/// with the notices, warnings and exception of the call.
	/// </summary>
	public interface ICommandDispatcher
	{
		IDtoResponseEnvelop<TResult> ExecuteCommand<TService, TResult>(Func<TService, TResult> command, IUserContext userContext);

		IDtoResponseEnvelop<IEnumerable<TResult>> ExecuteCommand<TService, TResult>(Func<TService, IEnumerable<TResult>> command, IUserContext userContext);
	}
}
