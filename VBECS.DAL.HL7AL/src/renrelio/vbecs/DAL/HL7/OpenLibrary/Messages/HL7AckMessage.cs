using System;
using System.Text;

namespace renrelio.vbecs.DAL.HL7.OpenLibrary.Messages
{
	/// <summary>
	/// A general acknowledgment (ACK): MSH and MSA.
	/// </summary>
	public class HL7AckMessage : HL7ProtocolMessage
	{
		public HL7AckMessage(string message)
			: base(message)
		{
		}

		/// <summary>
		/// MSA-1, the acknowledgment code ("AA", "AE" or "AR").
		/// </summary>
		public string AckCode
		{
			get
			{
				string[] msa = GetSegment("MSA");
				return msa.Length > 1 ? msa[1] : string.Empty;
			}
		}

		/// <summary>
		/// Acknowledges a message: the MSH answers the original's (applications and facilities
		/// swapped, type ACK with the original trigger event, same processing ID and version) and
		/// MSA carries the code, the original's control ID and the error text.
		/// </summary>
		public static HL7AckMessage BuildAckMessage(string originalMessage, AckCodes ackCode, string errorText)
		{
			if (ackCode == null)
			{
				throw new ArgumentNullException("ackCode");
			}

			char[] delimiters = HL7Utility.ParseGetMessageDelimiters(originalMessage);
			string field = delimiters[0].ToString();
			string[] msh = HL7Utility.ParseGetAllMessageSegments(originalMessage)[0].Split(delimiters[0]);
			if (msh.Length < 12)
			{
				throw new HL7Exception("The MSH segment of the message to acknowledge is incomplete.");
			}
			string[] messageType = msh[8].Split(delimiters[1]);

			StringBuilder ack = new StringBuilder();
			ack.Append(String.Join(field, new string[] { "MSH", msh[1], msh[4], msh[5], msh[2], msh[3],
				DateTime.Now.ToString("yyyyMMddHHmmsszzz").Replace(":", ""), string.Empty,
				"ACK" + (messageType.Length > 1 ? delimiters[1] + messageType[1] : string.Empty),
				"VBECS" + DateTime.Now.ToString("yMMddHHmmssffff"), msh[10], msh[11] }));
			ack.Append('\r');
			ack.Append(String.Join(field, new string[] { "MSA", ackCode.ToString(), msh[9], errorText ?? string.Empty }));
			ack.Append('\r');
			return new HL7AckMessage(ack.ToString());
		}
	}
}
