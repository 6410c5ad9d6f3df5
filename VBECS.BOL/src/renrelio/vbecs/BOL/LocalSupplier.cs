using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A facility the division deals with, found by its FDA (or ICCBBA) registration number. One
	/// the division does not have yet is new: its status is New when the national facility table
	/// holds the number, and unset otherwise.
	/// </summary>
	public class LocalSupplier : BaseBusinessObject
	{
		public LocalSupplier(string registrationNumber, bool iccbbaRegistrationNumber)
		{
			DataRow supplierRow = DAL.LocalSupplier.GetLocalSupplierByRegistrationNumber(registrationNumber, iccbbaRegistrationNumber);
			if (supplierRow != null)
			{
				LoadFromDataRow(supplierRow);
				return;
			}

			IsNew = IsDirty = true;
			LocalSupplierGuid = Guid.NewGuid();
			Address = new Address(null);
			foreach (DataRow facility in GetFacilityNationalLookupList().Rows)
			{
				if (!iccbbaRegistrationNumber && facility["FdaRegistrationNumber"].ToString().Trim() == registrationNumber)
				{
					FacilityGuid = (Guid)facility["FacilityGuid"];
					FacilityName = facility["FacilityName"].ToString().Trim();
					FDARegistrationNumber = registrationNumber;
					RecordStatusCode = RecordStatusCode.New;
				}
			}
		}

		public Guid LocalSupplierGuid { get; private set; }

		public Guid FacilityGuid { get; private set; }

		public string FacilityName { get; private set; }

		public string FDARegistrationNumber { get; private set; }

		public RecordStatusCode RecordStatusCode { get; set; }

		public Address Address { get; private set; }

		/// <summary>
		/// The facilities of the national table (FacilityGuid, FacilityName, FdaRegistrationNumber).
		/// </summary>
		public static DataTable GetFacilityNationalLookupList()
		{
			return DAL.LocalSupplier.GetFacilityNationalLookupList();
		}

		public static DataRow GetFacilityDefinitionByGuid(Guid facilityGuid)
		{
			return DAL.LocalSupplier.GetFacilityDefinitionByGuid(facilityGuid);
		}

		protected override void LoadFromDataRow(DataRow dtRow)
		{
			LocalSupplierGuid = (Guid)dtRow["LocalSupplierGuid"];
			FacilityGuid = StDbNullConvert.ToGuid(dtRow["FacilityGuid"]);
			FacilityName = StDbNullConvert.ToString(dtRow["FacilityName"]);
			FDARegistrationNumber = StDbNullConvert.ToString(dtRow["FdaRegistrationNumber"]);
			RecordStatusCode = Utility.GetRecordStatusCodeFromString(dtRow["RecordStatusCode"].ToString());
			RowVersion = StDbNullConvert.ToRowversion(dtRow["RowVersion"]);
			Address = new Address(dtRow);
			IsNew = IsDirty = false;
		}

		/// <summary>
		/// Writes the supplier and its address into the columns the row has of them.
		/// </summary>
		public override DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			Address.LoadDataRowFromThis(dtRow);
			SetIfPresent(dtRow, "LocalSupplierGuid", LocalSupplierGuid);
			SetIfPresent(dtRow, "FacilityGuid", StDbNullConvert.From(FacilityGuid));
			SetIfPresent(dtRow, "FacilityName", StDbNullConvert.From(FacilityName));
			SetIfPresent(dtRow, "FdaRegistrationNumber", StDbNullConvert.From(FDARegistrationNumber));
			SetIfPresent(dtRow, "RecordStatusCode", Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode));
			SetIfPresent(dtRow, "DivisionCode", StDbNullConvert.From(LogonUser.LogonUserDivisionCode));
			SetIfPresent(dtRow, "RowVersion", StDbNullConvert.From(RowVersion));
			return dtRow;
		}

		private static void SetIfPresent(DataRow dtRow, string columnName, object value)
		{
			if (dtRow.Table.Columns.Contains(columnName))
				dtRow[columnName] = value;
		}
	}
}
