namespace renrelio.vbecs.DAL.HL7AL
{
	/// <summary>
	/// Names of the settings (appSettings of the program's config) that the HL7 services read.
	/// </summary>
	public sealed class Hl7ServerParameterNames
	{
		/// <summary>
		/// Address that interface errors are mailed to.
		/// </summary>
		public const string VBECS_EmailAlertAddress = "VBECS_EmailAlertAddress";

		/// <summary>
		/// Mail server the alerts go through.
		/// </summary>
		public const string VBECS_SmtpServer = "SmtpServer";

		private Hl7ServerParameterNames()
		{
		}
	}
}
