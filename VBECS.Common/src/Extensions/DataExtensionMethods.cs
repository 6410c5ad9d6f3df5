using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace renrelio.vbecs.Common.Extensions
{
	/// <summary>
	/// Reading and writing the columns of rows and tables that stored procedures take and give.
	/// </summary>
	public static class DataExtensionMethods
	{
		/// <summary>
		/// Sets the column, which the row's table must have; null is stored as DBNull.
		/// </summary>
		public static void SetColumnValue(this DataRow dataRow, string columnName, object value)
		{
			dataRow[columnName] = value ?? DBNull.Value;
		}

		/// <summary>
		/// Sets the column where the row's table has it, and leaves the row as it is otherwise.
		/// </summary>
		public static void SetColumnValueIfExists(this DataRow dataRow, string columnName, object value)
		{
			if (dataRow.Table.Columns.Contains(columnName))
			{
				dataRow.SetColumnValue(columnName, value);
			}
		}

		/// <summary>
		/// The column's value as T; T's default where it is DBNull.
		/// </summary>
		public static T GetColumnValue<T>(this DataRow dataRow, string columnName)
		{
			object value = dataRow[columnName];
			return value.IsNull() ? default(T) : (T)value;
		}

		/// <summary>
		/// One T for each row, its properties set from the columns of the same name (DBNull
		/// leaves a property at its default).
		/// </summary>
		public static List<T> ToList<T>(this DataTable dataTable) where T : new()
		{
			List<T> list = new List<T>();
			foreach (DataRow dataRow in dataTable.Rows)
			{
				T item = new T();
				foreach (DataColumn column in dataTable.Columns)
				{
					PropertyInfo property = typeof(T).GetProperty(column.ColumnName);
					if (property != null && property.CanWrite && !dataRow.IsNull(column))
					{
						Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
						property.SetValue(item, type.IsInstanceOfType(dataRow[column]) ? dataRow[column] : Convert.ChangeType(dataRow[column], type), null);
					}
				}
				list.Add(item);
			}
			return list;
		}
	}
}
