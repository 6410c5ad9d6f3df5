using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The address of a facility, as the row it was read with holds it (AddressGuid,
	/// AddressLine1..3, AddressCity, StateCode, AddressZipCode); new where there was none.
	/// </summary>
	public class Address
	{
		private readonly DataRow _addressRow;

		public Address(DataRow addressRow)
		{
			_addressRow = addressRow;
			IsNew = addressRow == null || !addressRow.Table.Columns.Contains("AddressGuid") || addressRow.IsNull("AddressGuid");
			AddressGuid = IsNew ? Guid.NewGuid() : (Guid)addressRow["AddressGuid"];
		}

		public bool IsNew { get; private set; }

		public Guid AddressGuid { get; private set; }

		/// <summary>
		/// Writes the address into the columns the row has of it.
		/// </summary>
		public DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			foreach (DataColumn column in dtRow.Table.Columns)
			{
				if (_addressRow != null && column.ColumnName.StartsWith("Address") && _addressRow.Table.Columns.Contains(column.ColumnName))
					dtRow[column] = _addressRow[column.ColumnName];
			}
			if (dtRow.Table.Columns.Contains("AddressGuid"))
				dtRow["AddressGuid"] = AddressGuid;
			return dtRow;
		}
	}
}
