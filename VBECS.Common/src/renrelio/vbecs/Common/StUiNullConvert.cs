namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Tests of values typed by the user.
	/// </summary>
	public sealed class StUiNullConvert
	{
		private StUiNullConvert()
		{
		}

		/// <summary>
		/// True for null, an empty string or blanks only.
		/// </summary>
		public static bool IsZeroString(string value)
		{
			return value == null || value.Trim().Length == 0;
		}
	}
}
