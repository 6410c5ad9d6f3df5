using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The antigen typings of blood units.
	/// </summary>
	public class BloodUnitAntigen
	{
		/// <summary>
		/// The columns dbo.spInsertBloodUnitAntigen (and its update, with the row version) take.
		/// </summary>
		public static DataTable GetEmptyBloodUnitAntigenTable(bool isUpdate)
		{
			DataTable table = new DataTable("BloodUnitAntigen");
			table.Columns.Add("BloodUnitGuid", typeof(Guid));
			table.Columns.Add("AntigenTypeId", typeof(int));
			table.Columns.Add("Positive", typeof(bool));
			table.Columns.Add("DivisionCode", typeof(string));
			table.Columns.Add("RecordStatusCode", typeof(string));
			if (isUpdate)
				table.Columns.Add("RowVersion", typeof(byte[]));
			return table;
		}
	}
}
