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
	}
}
