using System;
using System.Configuration;
using System.Net.Mail;

namespace renrelio.vbecs.DAL.HL7AL
{
	/// <summary>
	/// Mails an alert about an HL7 interface to its administrator.
	/// </summary>
	public class HL7MailMessage
	{
		/// <summary>
		/// Sends the mail to the address of the named setting through the configured mail server.
		/// </summary>
		/// <exception cref="ConfigurationErrorsException">If the address or the mail server is not configured.</exception>
		public void SendMessage(string toAddressSettingName, string fromAddress, string subject, string body)
		{
			string toAddress = ConfigurationManager.AppSettings[toAddressSettingName];
			string smtpServer = ConfigurationManager.AppSettings[Hl7ServerParameterNames.VBECS_SmtpServer];
			if (String.IsNullOrEmpty(toAddress) || String.IsNullOrEmpty(smtpServer))
			{
				throw new ConfigurationErrorsException(String.Format("Alert mail needs the settings {0} and {1}.", toAddressSettingName, Hl7ServerParameterNames.VBECS_SmtpServer));
			}

			using (SmtpClient client = new SmtpClient(smtpServer))
			{
				client.Send(fromAddress, toAddress, subject, body);
			}
		}
	}
}
