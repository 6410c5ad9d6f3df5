using System;

namespace renrelio.vbecs.DAL.HL7.OpenLibrary
{
	/// <summary>
	/// An HL7 message that cannot be handled.
	/// </summary>
	[Serializable]
	public class HL7Exception : ApplicationException
	{
		public HL7Exception(string message)
			: base(message)
		{
		}

		public HL7Exception(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
