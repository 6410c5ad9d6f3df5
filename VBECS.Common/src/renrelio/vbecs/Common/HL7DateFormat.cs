using System;
using System.Globalization;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Converts between DateTime and the HL7 date/time form YYYYMMDD[HHMM[SS]][+/-ZZZZ].
	/// </summary>
	public sealed class HL7DateFormat
	{
		private static readonly string[] HL7Formats = { "yyyyMMdd", "yyyyMMddHHmm", "yyyyMMddHHmmss" };

		private HL7DateFormat()
		{
		}

		/// <summary>
		/// Reads an HL7 date/time; a time zone offset at the end is ignored.
		/// </summary>
		/// <exception cref="FormatException">If the text is no HL7 date/time.</exception>
		public static DateTime ConvertHL7DateTime(string hl7DateTime)
		{
			if (hl7DateTime == null)
			{
				throw new ArgumentNullException("hl7DateTime");
			}

			int offset = hl7DateTime.IndexOfAny(new char[] { '+', '-' });
			string local = offset < 0 ? hl7DateTime : hl7DateTime.Substring(0, offset);
			return DateTime.ParseExact(local, HL7Formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
		}

		/// <summary>
		/// Writes a date/time in HL7 form: the date alone at midnight, otherwise date and time to
		/// the second.
		/// </summary>
		public static string ConvertDateTimeToHL7(DateTime dateTime)
		{
			return dateTime.ToString(dateTime.TimeOfDay == TimeSpan.Zero ? HL7Formats[0] : HL7Formats[2], CultureInfo.InvariantCulture);
		}
	}
}
