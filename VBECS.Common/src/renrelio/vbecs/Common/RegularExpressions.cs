using System.Text.RegularExpressions;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The patterns values must match.
	/// </summary>
	public sealed class RegularExpressions
	{
		private RegularExpressions()
		{
		}

		/// <summary>
		/// A VistA user's DUZ: a whole number of up to 19 digits.
		/// </summary>
		public static Regex VistADuz()
		{
			return new Regex(@"^\d{1,19}$");
		}

		/// <summary>
		/// An e-mail address: name, @, and a domain with at least one dot.
		/// </summary>
		public static Regex EmailAddress()
		{
			return new Regex(@"^[\w.%+'-]+@[\w-]+(\.[\w-]+)+$");
		}

		/// <summary>
		/// The letter that ends the eye-readable id of a unit split from a Codabar unit.
		/// </summary>
		public static Regex EyeReadableSuffixAlpha()
		{
			return new Regex("^[A-Z]$");
		}

		/// <summary>
		/// A transfusion complication's threshold given as a numeric limit, such as "&gt;= 10" or "&lt;7.5".
		/// </summary>
		public static Regex Threshold()
		{
			return new Regex(@"^\s*(<=|>=|<|>|=)?\s*\d+(\.\d+)?\s*$");
		}

		/// <summary>
		/// A transfusion complication's threshold given as positive result text, such as "POS" or "Positive".
		/// </summary>
		public static Regex ThresholdText()
		{
			return new Regex("^\\s*(POS|POSITIVE)\\s*$", RegexOptions.IgnoreCase);
		}
	}
}
