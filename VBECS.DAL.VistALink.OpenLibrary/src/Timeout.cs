using System;
using System.Globalization;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// A positive timeout; messages carry it in whole seconds.
	/// </summary>
	public class Timeout
	{
		private readonly int _milliseconds;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="milliseconds">Timeout in milliseconds; must be positive.</param>
		public Timeout(int milliseconds)
		{
			if(milliseconds <= 0)
				throw new ArgumentOutOfRangeException("milliseconds", SR.Exceptions.TimeoutSuppliedValueIsInvalid(milliseconds));

			_milliseconds = milliseconds;
		}

		/// <summary>
		/// Parses a timeout given in whole seconds, as ToStringSeconds writes it.
		/// </summary>
		/// <exception cref="ArgumentNullException">If the string is null.</exception>
		/// <exception cref="StringParseException">If it is not a positive whole number of seconds that fits.</exception>
		public static Timeout ParseStringInSeconds(string secondsString)
		{
			if(secondsString == null)
				throw new ArgumentNullException("secondsString", SR.Exceptions.TimeoutInputStringIsNull());

			if(secondsString.Length == 0 || !IsAllDigits(secondsString))
				throw new StringParseException(SR.Exceptions.TimeoutInputStringIsNotNumeric());

			long seconds;
			if(!Int64.TryParse(secondsString, NumberStyles.None, CultureInfo.InvariantCulture, out seconds) || seconds > Int32.MaxValue / 1000)
				throw new StringParseException(SR.Exceptions.TimeoutInputStringSecondsValueIsTooLarge(secondsString));

			if(seconds == 0)
				throw new StringParseException(SR.Exceptions.TimeoutInputValueIsNotPositiveInteger());

			return new Timeout((int)seconds * 1000);
		}

		private static bool IsAllDigits(string value)
		{
			foreach(char c in value)
				if(c < '0' || c > '9')
					return false;

			return true;
		}

		/// <summary>
		/// The timeout in milliseconds.
		/// </summary>
		public int ToInt32Milliseconds()
		{
			return _milliseconds;
		}

		/// <summary>
		/// The timeout in whole seconds, rounded up.
		/// </summary>
		public string ToStringSeconds()
		{
			return ((_milliseconds + 999) / 1000).ToString(CultureInfo.InvariantCulture);
		}
	}
}
