using System;

namespace VBECS.Contract.Models.ToastMessage
{
	/// <summary>
	/// A message the shell shows in its toast area: closed after the time given (in
	/// milliseconds), or by the user where none is; a modal toast holds the window until closed.
	/// </summary>
	public abstract class ToastMessageBase
	{
		protected ToastMessageBase(Guid id, string title, string message, double? closeAfterMilliseconds, bool isModal)
		{
			Id = id;
			Title = title;
			Message = message;
			CloseAfterMilliseconds = closeAfterMilliseconds;
			IsModal = isModal;
		}

		public Guid Id { get; private set; }

		public string Title { get; private set; }

		public string Message { get; private set; }

		public double? CloseAfterMilliseconds { get; private set; }

		public bool IsModal { get; private set; }
	}

	/// <summary>
	/// An error, with the exception whose details the toast can show.
	/// </summary>
	public class ErrorToastMessage : ToastMessageBase
	{
		public ErrorToastMessage(Guid id, string title, string message, double? closeAfterMilliseconds = null, bool isModal = false, Exception exception = null)
			: base(id, title, message, closeAfterMilliseconds, isModal)
		{
			Exception = exception;
		}

		public Exception Exception { get; private set; }
	}

	public class SuccessToastMessage : ToastMessageBase
	{
		public SuccessToastMessage(Guid id, string title, string message, double? closeAfterMilliseconds, bool isModal)
			: base(id, title, message, closeAfterMilliseconds, isModal)
		{
		}
	}

	public class InformToastMessage : ToastMessageBase
	{
		public InformToastMessage(Guid id, string title, string message, double? closeAfterMilliseconds = null)
			: base(id, title, message, closeAfterMilliseconds, false)
		{
		}
	}

	public class WarningToastMessage : ToastMessageBase
	{
		public WarningToastMessage(Guid id, string title, string message)
			: base(id, title, message, null, false)
		{
		}
	}
}
