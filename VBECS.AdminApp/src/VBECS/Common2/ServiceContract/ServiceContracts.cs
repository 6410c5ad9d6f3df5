using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VBECS.Common2.Dto.GlobalConfiguration;
using VBECS.Common2.Dto.User;
using VBECS.Common2.Message;
using VBECS.Contract;

namespace VBECS.Common2.ServiceContract
{
	/// <summary>
	/// Calls a back-end service for the client, now or on a pool thread, and reports what the
	/// call gives back (toasts or message boxes).
	/// </summary>
	public interface IServiceAdapter<TService> where TService : class, IContract
	{
		Task<IDictionary<Guid, IDtoResponseEnvelop<TResult>>> ExecuteAsync<TResult>(IDictionary<Guid, Func<TService, TResult>> commands, bool silent = false) where TResult : DtoBase;

		Task<IDtoResponseEnvelop<TResult>> ExecuteAsync<TResult>(Func<TService, TResult> command, bool silent = false) where TResult : DtoBase;

		Task<IDtoResponseEnvelop<IEnumerable<TResult>>> ExecuteAsync<TResult>(Func<TService, IEnumerable<TResult>> command, bool silent = false) where TResult : DtoBase;

		IDtoResponseEnvelop<TResult> Execute<TResult>(Func<TService, TResult> command, bool silent = false) where TResult : DtoBase;

		IDtoResponseEnvelop<IEnumerable<TResult>> Execute<TResult>(Func<TService, IEnumerable<TResult>> command, bool silent = false) where TResult : DtoBase;
	}

	public interface IVbecsAuthenticationService : IContract
	{
		UserAuthenticationResultDto Authenticate(UserAuthenticationRequestDto request);
	}

	public interface IGlobalConfigurationService : IContract
	{
		GlobalConfigurationDtos GetByApplicationName(string applicationName);
	}

	/// <summary>
	/// The VistALink services, called through the VistALink dispatcher.
	/// </summary>
	public interface IVistALinkService : IContract
	{
	}

	public interface IVistAAuthenticationService : IContract
	{
	}
}
