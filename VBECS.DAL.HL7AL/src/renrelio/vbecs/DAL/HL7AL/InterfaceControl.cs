using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL.HL7AL
{
	/// <summary>
	/// Switches of the HL7 interfaces.
	/// </summary>
	public sealed class InterfaceControl
	{
		private InterfaceControl()
		{
		}

		/// <summary>
		/// Whether the interface is active, from its interface control settings.
		/// </summary>
		public static InterfaceActiveStatus GetInterfaceActiveIndicator(InterfaceName interfaceName)
		{
			return new HL7Interface(interfaceName).InterfaceActiveIndicator ? InterfaceActiveStatus.ACTIVE : InterfaceActiveStatus.INACTIVE;
		}
	}
}
