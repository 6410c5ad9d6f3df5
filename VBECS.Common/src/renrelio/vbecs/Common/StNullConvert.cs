using System;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// The values that stand for "no value" in business objects: null, DBNull, DateTimeNull,
	/// an empty GUID and the zero character.
	/// </summary>
	public sealed class StNullConvert
	{
		/// <summary>
		/// A date and time that is not set.
		/// </summary>
		public static readonly DateTime DateTimeNull = DateTime.MinValue;

		private StNullConvert()
		{
		}

		public static bool IsNull(object value)
		{
			return value == null || value == DBNull.Value ||
				(value is DateTime && (DateTime)value == DateTimeNull) ||
				(value is Guid && (Guid)value == Guid.Empty) ||
				(value is char && (char)value == '\0');
		}
	}
}
