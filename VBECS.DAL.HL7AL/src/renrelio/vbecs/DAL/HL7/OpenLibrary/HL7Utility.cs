using System;
using System.Text;

namespace renrelio.vbecs.DAL.HL7.OpenLibrary
{
	/// <summary>
	/// Reads HL7 messages: segments end with a carriage return, and MSH-1 and MSH-2 give the field
	/// separator and the encoding characters (component, repetition, escape, subcomponent).
	/// </summary>
	public sealed class HL7Utility
	{
		private const char SegmentTerminator = '\r';

		private HL7Utility()
		{
		}

		/// <summary>
		/// The message's delimiters: [0] field, [1] component, [2] repetition, [3] escape,
		/// [4] subcomponent.
		/// </summary>
		/// <exception cref="HL7Exception">If the message does not start with an MSH segment that defines them.</exception>
		public static char[] ParseGetMessageDelimiters(string message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			if (!message.StartsWith("MSH") || message.Length < 8)
			{
				throw new HL7Exception("The message does not start with an MSH segment.");
			}

			return message.Substring(3, 5).ToCharArray();
		}

		/// <summary>
		/// The message's segments, split at each carriage return; a message that ends with one
		/// gives an empty last entry.
		/// </summary>
		public static string[] ParseGetAllMessageSegments(string message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}

			return message.Split(SegmentTerminator);
		}

		/// <summary>
		/// The text split at each occurrence of the delimiter.
		/// </summary>
		public static string[] ParseGetStringArray(string text, string delimiter)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}
			if (delimiter == null || delimiter.Length == 0)
			{
				throw new ArgumentNullException("delimiter");
			}

			return text.Split(new string[] { delimiter }, StringSplitOptions.None);
		}

		/// <summary>
		/// The fields of the MSH segment; index n holds MSH-(n+1), since MSH-1 is the separator itself.
		/// </summary>
		private static string[] GetMshFields(string message)
		{
			char[] delimiters = ParseGetMessageDelimiters(message);
			return ParseGetAllMessageSegments(message)[0].Split(delimiters[0]);
		}

		/// <summary>
		/// The message type and trigger event of MSH-9 joined by '~', as "ADT~A40".
		/// </summary>
		public static string ParseGetHL7MessageTypeAndTriggerEventString(string message)
		{
			char[] delimiters = ParseGetMessageDelimiters(message);
			string[] mshFields = GetMshFields(message);
			if (mshFields.Length < 9)
			{
				throw new HL7Exception("The MSH segment has no message type.");
			}

			string[] type = mshFields[8].Split(delimiters[1]);
			return type.Length > 1 ? type[0] + "~" + type[1] : type[0];
		}

		/// <summary>
		/// The message control ID of MSH-10.
		/// </summary>
		public static string GetMessageControlID(string message)
		{
			string[] mshFields = GetMshFields(message);
			if (mshFields.Length < 10)
			{
				throw new HL7Exception("The MSH segment has no message control ID.");
			}

			return mshFields[9];
		}

		/// <summary>
		/// A field value as text: the HL7 null ("") becomes empty, and the escape sequences of the
		/// default encoding characters (\F\ \S\ \T\ \R\ \E\) become the characters they stand for.
		/// </summary>
		public static string ConvertString(string hl7Value)
		{
			if (hl7Value == null || hl7Value == "\"\"")
			{
				return hl7Value == null ? null : string.Empty;
			}

			return hl7Value.Replace("\\F\\", "|").Replace("\\S\\", "^").Replace("\\T\\", "&").Replace("\\R\\", "~").Replace("\\E\\", "\\");
		}

		/// <summary>
		/// The messages of the exception and its inner exceptions, innermost last.
		/// </summary>
		public static string GetInnerExceptionFromException(Exception exception)
		{
			if (exception == null)
			{
				throw new ArgumentNullException("exception");
			}

			StringBuilder text = new StringBuilder(exception.Message);
			for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
			{
				text.Append(" ---> ").Append(inner.Message);
			}
			return text.ToString();
		}
	}
}
