using System;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Converts between column values, where DBNull stands for no value, and business object
	/// values, where the null values of StNullConvert do.
	/// </summary>
	public sealed class StDbNullConvert
	{
		private StDbNullConvert()
		{
		}

		/// <summary>
		/// The column value of a business object value: DBNull for a null value.
		/// </summary>
		public static object From(object value)
		{
			return StNullConvert.IsNull(value) ? DBNull.Value : value;
		}

		public static string ToString(object value)
		{
			return value == null || value == DBNull.Value ? null : value.ToString();
		}

		public static int ToInt32(object value)
		{
			return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
		}

		public static DateTime ToDateTime(object value)
		{
			return value == null || value == DBNull.Value ? StNullConvert.DateTimeNull : Convert.ToDateTime(value);
		}

		public static Guid ToGuid(object value)
		{
			return value == null || value == DBNull.Value ? Guid.Empty : (Guid)value;
		}

		public static char ToChar(object value)
		{
			return value == null || value == DBNull.Value || value.ToString().Length == 0 ? '\0' : value.ToString()[0];
		}

		public static byte[] ToRowversion(object value)
		{
			return value == null || value == DBNull.Value ? null : (byte[])value;
		}

		public static bool ToBool(object value, bool valueIfNull)
		{
			return value == null || value == DBNull.Value ? valueIfNull : Convert.ToBoolean(value);
		}
	}
}
