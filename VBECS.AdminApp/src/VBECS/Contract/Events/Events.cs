using Prism.Events;
using VBECS.Common2.ClientContext;
using VBECS.Contract.Models.ToastMessage;

namespace VBECS.Contract.Events
{
	/// <summary>
	/// A toast to show.
	/// </summary>
	public class AddToastMessageEvent : PubSubEvent<AddToastMessageEventPayload>
	{
	}

	public class AddToastMessageEventPayload
	{
		public AddToastMessageEventPayload(ToastMessageBase toastMessage)
		{
			ToastMessage = toastMessage;
		}

		public ToastMessageBase ToastMessage { get; private set; }
	}

	/// <summary>
	/// The Windows user was logged on to VBECS, in production or test.
	/// </summary>
	public class VbecsLoginEvent : PubSubEvent<VbecsLoginEventPayload>
	{
	}

	public class VbecsLoginEventPayload
	{
		public VbecsLoginEventPayload(IPrincipal principal, bool isProd)
		{
			Principal = principal;
			IsProd = isProd;
		}

		public IPrincipal Principal { get; private set; }

		public bool IsProd { get; private set; }
	}

	/// <summary>
	/// The user was logged on to VistA.
	/// </summary>
	public class VistALinkLoginEvent : PubSubEvent<VistALinkLoginEventPayload>
	{
	}

	public class VistALinkLoginEventPayload
	{
		public VistALinkLoginEventPayload(IVistAUserIdentity userIdentity)
		{
			UserIdentity = userIdentity;
		}

		public IVistAUserIdentity UserIdentity { get; private set; }
	}

	/// <summary>
	/// The VistALink connection was lost.
	/// </summary>
	public class VistALinkConnectionLostEvent : PubSubEvent<VistALinkConnectionLostEventPayload>
	{
	}

	public class VistALinkConnectionLostEventPayload
	{
	}
}
