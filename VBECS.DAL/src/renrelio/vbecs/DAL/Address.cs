/*
 * Fetches one facility's address as a single row through a stored procedure keyed by the facility
 * Guid, and builds an empty Address table with matching columns for callers to fill. The update
 * variant of that table differs from the insert variant only by one extra column.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Get Address Information.
	/// </summary>
	public class Address
	{

		/// <summary>
		/// GetAddress
		/// </summary>
		/// <param name="facilityGuid">Guid</param>
		/// <returns>DataRow</returns>
		public static DataRow GetAddress(System.Guid facilityGuid)
		{
			SqlParameter parameterFacilityGuid = new SqlParameter("@facilityguid", System.Data.SqlDbType.UniqueIdentifier);
			parameterFacilityGuid.Value = facilityGuid;

			return StoredProcedure.GetSingleDataRow("dbo.spGetAddress", parameterFacilityGuid);
		}

		/// <summary>
		/// The isUpdate flag selects the column set, so an insert table has seven columns and an
		/// update table has eight.
		/// </summary>
		public static DataTable GetEmptyAddressTableSchema(bool isUpdate)
		{
			DataTable dt = new DataTable("Address");
			dt.Columns.Add("AddressGuid", typeof(System.Guid));
			dt.Columns.Add("AddressLine1", typeof(string));
			dt.Columns.Add("AddressLine2", typeof(string));
			dt.Columns.Add("AddressLine3", typeof(string));
			dt.Columns.Add("AddressZipCode", typeof(string));
			dt.Columns.Add("AddressCity", typeof(string));
			dt.Columns.Add("StateCode", typeof(string));
			if (isUpdate)
			{
				// This byte array column exists only when isUpdate is true, so insert tables never
				// carry a row version.
				dt.Columns.Add("addressrowversion", typeof(byte[]));
			}
			return dt;
		}
	}
}
