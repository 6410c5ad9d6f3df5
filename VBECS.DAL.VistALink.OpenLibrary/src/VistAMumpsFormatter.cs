using System;
using System.Collections;
using System.Data;
using System.Text;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Formats lists as M (MUMPS) arrays: fields delimited by '^', lines by '\n'.
	/// </summary>
	public sealed class VistAMumpsFormatter
	{
		private const char FieldDelimiter = '^';
		private const char LineDelimiter = '\n';
		private static readonly char[] DisallowedChars = new char[] { FieldDelimiter, LineDelimiter, '\r' };

		private VistAMumpsFormatter() {}

		/// <summary>
		/// Joins the items' strings into one '^'-delimited line.
		/// </summary>
		/// <exception cref="ArgumentException">If an item holds '^' or a line break.</exception>
		public static string ToMArray(IEnumerable items)
		{
			if(items == null)
				throw new ArgumentNullException("items");

			StringBuilder result = new StringBuilder();
			foreach(object item in items)
			{
				if(result.Length > 0)
					result.Append(FieldDelimiter);
				result.Append(CheckValue(item));
			}
			return result.ToString();
		}

		/// <summary>
		/// Writes each row as a '^'-delimited line of its fields, lines delimited by '\n'.
		/// </summary>
		/// <exception cref="ArgumentException">If a field holds '^' or a line break.</exception>
		public static string ToMArray(DataTable table)
		{
			if(table == null)
				throw new ArgumentNullException("table");

			StringBuilder result = new StringBuilder();
			foreach(DataRow row in table.Rows)
			{
				if(result.Length > 0)
					result.Append(LineDelimiter);
				result.Append(ToMArray(row.ItemArray));
			}
			return result.ToString();
		}

		private static string CheckValue(object item)
		{
			string value = item == null ? String.Empty : item.ToString();
			int badCharPosition = value.IndexOfAny(DisallowedChars);

			if(badCharPosition >= 0)
				throw new ArgumentException(SR.Exceptions.VistAMFormatterDisallowedCharEncountered(value[badCharPosition], value));

			return value;
		}
	}
}
