using System;
using System.Collections.Generic;

namespace VBECS.Common2.Message
{
	/// <summary>
	/// A value a back-end call gives back.
	/// </summary>
	public abstract class DtoBase
	{
	}

	/// <summary>
	/// A call's result with the response: its notices, warnings and exception.
	/// </summary>
	public interface IDtoResponseEnvelop<T>
	{
		Response Response { get; }

		T Result { get; }
	}

	public class DtoResponse<T> : IDtoResponseEnvelop<T>
	{
		public DtoResponse()
		{
			Response = new Response();
		}

		public Response Response { get; private set; }

		public T Result { get; set; }
	}

	public class Response
	{
		public Response()
		{
			ClientNotices = new List<ClientNotice>();
			BusinessWarnings = new List<BusinessWarning>();
		}

		public List<ClientNotice> ClientNotices { get; private set; }

		public bool HasClientNotices
		{
			get { return ClientNotices.Count > 0; }
		}

		public List<BusinessWarning> BusinessWarnings { get; private set; }

		public bool HasWarning
		{
			get { return BusinessWarnings.Count > 0; }
		}

		public BusinessException BusinessException { get; private set; }

		public bool HasException
		{
			get { return BusinessException != null; }
		}

		public void AddBusinessException(BusinessException businessException)
		{
			BusinessException = businessException;
		}
	}

	public enum ClientNoticeEnum
	{
		VistA
	}

	/// <summary>
	/// Something the back-end tells the client itself (a new VistA token).
	/// </summary>
	public class ClientNotice
	{
		public ClientNoticeEnum NoticeType { get; set; }

		public string Value { get; set; }
	}

	public enum BusinessWarningEnum
	{
		Informational,
		Warning
	}

	public class BusinessWarning
	{
		public BusinessWarningEnum ExceptionType { get; set; }

		public string Message { get; set; }
	}

	public enum BusinessExceptionEnum
	{
		Error,
		ConfirmationRequired
	}

	/// <summary>
	/// Why a call failed, with the failure's details where it came from an exception.
	/// </summary>
	public class BusinessException
	{
		public BusinessException(string message, Exception exception)
		{
			Message = message;
			Details = exception == null ? null : exception.ToString();
		}

		public string Message { get; private set; }

		public string Details { get; private set; }

		public BusinessExceptionEnum ExceptionType { get; set; }
	}
}
