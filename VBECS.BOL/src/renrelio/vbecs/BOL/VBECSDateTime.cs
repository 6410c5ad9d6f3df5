using System;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// VBECS's date and time formats, and the time of day in the logged-on division.
	/// </summary>
	public class VBECSDateTime : Common.VBECSDateTime
	{
		protected VBECSDateTime()
		{
		}

		/// <summary>
		/// The date and time now in the logged-on division's time zone.
		/// </summary>
		public static DateTime GetDivisionCurrentDateTime()
		{
			return DAL.Division.GetDivisionCurrentDateTime(LogonUser.LogonUserDivisionCode);
		}
	}
}
