using System;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The date and time formats VBECS shows and prints.
	/// </summary>
	public class VBECSDateTime
	{
		/// <summary>
		/// Format of a date alone.
		/// </summary>
		public const string DateFormat = "MM/dd/yyyy";

		/// <summary>
		/// Format of a date with its time of day (24-hour).
		/// </summary>
		public const string DateTimeFormat = "MM/dd/yyyy HH:mm";

		protected VBECSDateTime()
		{
		}

		/// <summary>
		/// A date, as a DateTime or a column value, in <see cref="DateFormat"/>; no value (null
		/// or DBNull) gives an empty string.
		/// </summary>
		public static string FormatDateString(object date)
		{
			if (date == null || date == DBNull.Value)
			{
				return string.Empty;
			}
			return Convert.ToDateTime(date).ToString(DateFormat);
		}

		/// <summary>
		/// A date and time, as a DateTime or a column value, in <see cref="DateTimeFormat"/>;
		/// no value (null or DBNull) gives an empty string.
		/// </summary>
		public static string FormatDateTimeString(object dateTime)
		{
			if (dateTime == null || dateTime == DBNull.Value)
			{
				return string.Empty;
			}
			return Convert.ToDateTime(dateTime).ToString(DateTimeFormat);
		}
	}
}
