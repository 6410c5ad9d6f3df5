using System;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Conversions of column values (DBNull for no value) to the values of models, and back.
	/// </summary>
	public static class DataValueExtensions
	{
		public static bool IsNull(this object value)
		{
			return value == null || value == DBNull.Value;
		}

		public static int ToInt32(this object value)
		{
			return value.ToInt32(0);
		}

		public static int ToInt32(this object value, int valueIfNull)
		{
			return value.IsNull() ? valueIfNull : Convert.ToInt32(value);
		}

		public static decimal ToDecimal(this object value, decimal valueIfNull)
		{
			return value.IsNull() ? valueIfNull : Convert.ToDecimal(value);
		}

		public static Guid ToGuid(this object value)
		{
			return value.IsNull() ? Guid.Empty : (Guid)value;
		}

		public static bool ToBool(this object value, bool valueIfNull)
		{
			return value.IsNull() ? valueIfNull : Convert.ToBoolean(value);
		}

		public static char ToChar(this object value)
		{
			return StDbNullConvert.ToChar(value);
		}

		public static DateTime ToDateTime(this object value)
		{
			return StDbNullConvert.ToDateTime(value);
		}

		public static byte[] ToRowversion(this object value)
		{
			return value.IsNull() ? null : (byte[])value;
		}

		/// <summary>
		/// The enum value of the column's name or number; valueIfNull where it has none.
		/// </summary>
		public static T ToEnum<T>(this object value, T valueIfNull) where T : struct
		{
			if (value.IsNull())
			{
				return valueIfNull;
			}
			return (T)Enum.Parse(typeof(T), value.ToString().Trim(), true);
		}

		/// <summary>
		/// The column value of a model's value: DBNull for null.
		/// </summary>
		public static object ToDb<T>(this T value)
		{
			return value == null ? (object)DBNull.Value : value;
		}
	}
}
