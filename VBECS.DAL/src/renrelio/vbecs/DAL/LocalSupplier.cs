using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Local suppliers (the facilities a division deals with) and the national facility table.
	/// </summary>
	public class LocalSupplier
	{
		/// <summary>
		/// The local supplier of the FDA (or, with iccbbaRegistrationNumber, ICCBBA) registration
		/// number, with its address columns; null where there is none.
		/// </summary>
		public static DataRow GetLocalSupplierByRegistrationNumber(string registrationNumber, bool iccbbaRegistrationNumber)
		{
			DataTable supplier = StoredProcedure.GetDataTable(iccbbaRegistrationNumber ? "dbo.spGetLocalSupplierByIccbbaRegNum" : "dbo.spGetLocalSupplierByFdaRegNum",
				StoredProcedure.MakeParameter("@registrationnumber", registrationNumber),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode, SqlDbType.VarChar));
			return supplier.Rows.Count == 0 ? null : supplier.Rows[0];
		}

		/// <summary>
		/// The facilities of the national table (FacilityGuid, FacilityName, FdaRegistrationNumber).
		/// </summary>
		public static DataTable GetFacilityNationalLookupList()
		{
			return StoredProcedure.GetDataTable("dbo.spGetFacilityNationalLookupList");
		}

		public static DataRow GetFacilityDefinitionByGuid(Guid facilityGuid)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetFacilityDefinition", StoredProcedure.MakeParameter("@facilityguid", facilityGuid));
		}

		/// <summary>
		/// An empty table of the columns a local supplier is saved with.
		/// </summary>
		public static DataTable GetEmptyLocalSupplierTableSchema(bool isUpdate)
		{
			DataTable dt = new DataTable("LocalSupplier");
			dt.Columns.Add("LocalSupplierGuid", typeof(Guid));
			dt.Columns.Add("FacilityGuid", typeof(Guid));
			dt.Columns.Add("FacilityName", typeof(string));
			dt.Columns.Add("FdaRegistrationNumber", typeof(string));
			dt.Columns.Add("IccbbaRegistrationNumber", typeof(string));
			dt.Columns.Add("AddressGuid", typeof(Guid));
			dt.Columns.Add("RecordStatusCode", typeof(string));
			dt.Columns.Add("DivisionCode", typeof(string));
			if (isUpdate)
			{
				dt.Columns.Add("RowVersion", typeof(byte[]));
			}
			return dt;
		}

		/// <summary>
		/// Saves a local supplier and its address in one transaction, each inserted where it is
		/// new and updated otherwise.
		/// </summary>
		public static void SaveLocalSupplier(DataTable localSupplier, bool isNewSupplier, DataTable address, bool isNewAddress)
		{
			new StoredProcedure().TransactionalGetValue(
				new string[] { isNewAddress ? "dbo.spInsertAddress" : "dbo.spUpdateAddress", isNewSupplier ? "dbo.spInsertLocalSupplier" : "dbo.spUpdateLocalSupplier" },
				new DataTable[] { address, localSupplier });
		}
	}
}
