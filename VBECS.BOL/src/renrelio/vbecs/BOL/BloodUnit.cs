using System;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Extensions;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A blood unit of the inventory, read in one row with its product, status, media, costs and
	/// incoming shipment; and the lists the reports read and the product code of a label.
	/// </summary>
	public class BloodUnit : BaseBusinessObject
	{
		private decimal _originalVolume;
		private decimal _discardedPlasmaVolume;
		private int _donationTypeId;
		private char _donationTypeCode;
		private string _divisionCode;
		private DonationType _donationType;

		public event EventHandler OriginalVolumeChanged;

		public event EventHandler DiscardedPlasmaVolumeChanged;

		/// <summary>
		/// The unit of the GUID; a new unit of that GUID where there is none.
		/// </summary>
		public BloodUnit(Guid bloodUnitGuid)
		{
			DataTable bloodUnit = DAL.BloodUnit.GetBloodUnitByGuid(bloodUnitGuid);
			IsNew = bloodUnit.Rows.Count == 0;
			LoadFromDataRow(IsNew ? bloodUnit.NewRow() : bloodUnit.Rows[0]);
			BloodUnitGuid = bloodUnitGuid;
		}

		/// <summary>
		/// The unit of a row already read.
		/// </summary>
		public BloodUnit(DataRow bloodUnitRow)
		{
			LoadFromDataRow(bloodUnitRow);
		}

		public Guid BloodUnitGuid { get; set; }

		public string EyeReadableUnitId { get; private set; }

		public string LabelUnitId { get; private set; }

		public string UnitDivisionId { get; set; }

		public Guid BloodProductGuid { get; private set; }

		public string ProductCode { get; private set; }

		/// <summary>
		/// ISBT 128 labels (label type I) are read by their product code and division id, Codabar
		/// labels by the unit id.
		/// </summary>
		public BarcodeType BarcodeType { get; private set; }

		public string FullProductCode
		{
			get { return GetFullProductCode(BarcodeType, ProductCode, _donationTypeCode, UnitDivisionId); }
		}

		public decimal OriginalVolume
		{
			get { return _originalVolume; }
			set
			{
				_originalVolume = value;
				OriginalVolumeChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The plasma a volume reduction took off the unit.
		/// </summary>
		public decimal DiscardedPlasmaVolume
		{
			get { return _discardedPlasmaVolume; }
			set
			{
				_discardedPlasmaVolume = value;
				DiscardedPlasmaVolumeChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public DonationType DonationType
		{
			get { return _donationType ?? (_donationType = ReferenceData.DonationTypeList.Find(x => x.DonationTypeId == _donationTypeId)); }
		}

		public ProductType ProductType { get; private set; }

		public BloodUnitStatus BloodUnitStatus { get; private set; }

		public BloodUnitMedia BloodUnitMedia { get; private set; }

		public BloodUnitFinance BloodUnitFinance { get; private set; }

		public Shipment IncomingShipment { get; private set; }

		/// <summary>
		/// The unit is on an outgoing invoice not yet shipped.
		/// </summary>
		public bool PendingTransferIndicator { get; private set; }

		public bool ContainsRedBloodCells { get; private set; }

		public void SetEyeReadableUnitId(string eyeReadableUnitId, bool markDirty)
		{
			EyeReadableUnitId = eyeReadableUnitId;
			IsDirty |= markDirty;
		}

		public void SetLabelUnitId(string labelUnitId, bool markDirty)
		{
			LabelUnitId = labelUnitId;
			IsDirty |= markDirty;
		}

		protected override void LoadFromDataRow(DataRow dtRow)
		{
			BloodUnitGuid = Division.Value(dtRow, "BloodUnitGuid").ToGuid();
			EyeReadableUnitId = Division.Value(dtRow, "EyeReadableUnitId").ToString();
			LabelUnitId = Division.Value(dtRow, "LabelUnitId").ToString();
			UnitDivisionId = Division.Value(dtRow, "UnitDivisionId").ToString();
			BloodProductGuid = Division.Value(dtRow, "BloodProductGuid").ToGuid();
			ProductCode = Division.Value(dtRow, "ProductCode").ToString();
			BarcodeType = Division.Value(dtRow, "LabelTypeCode").ToChar() == 'I' ? BarcodeType.Label : BarcodeType.Eye;
			_originalVolume = Division.Value(dtRow, "OriginalVolume").ToDecimal(0);
			_discardedPlasmaVolume = Division.Value(dtRow, "DiscardedPlasmaVolume").ToDecimal(0);
			_donationTypeId = Division.Value(dtRow, "DonationTypeId").ToInt32();
			_donationTypeCode = Division.Value(dtRow, "DonationTypeCode").ToChar();
			_divisionCode = StDbNullConvert.ToString(Division.Value(dtRow, "DivisionCode")) ?? LogonUser.LogonUserDivisionCode;
			PendingTransferIndicator = Division.Value(dtRow, "PendingTransferIndicator").ToBool(false);
			ContainsRedBloodCells = Division.Value(dtRow, "ContainsRedBloodCells").ToBool(false);
			RowVersion = Division.Value(dtRow, "RowVersion").ToRowversion();
			ProductType = new ProductType(dtRow);
			BloodUnitStatus = new BloodUnitStatus(dtRow);
			BloodUnitMedia = new BloodUnitMedia(dtRow);
			BloodUnitFinance = new BloodUnitFinance(dtRow);
			IncomingShipment = new Shipment(dtRow);
		}

		/// <summary>
		/// The unit's own columns (dbo.spInsertBloodUnit / dbo.spUpdateBloodUnit).
		/// </summary>
		public override DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			dtRow.SetColumnValueIfExists("BloodUnitGuid", BloodUnitGuid);
			dtRow.SetColumnValueIfExists("EyeReadableUnitId", EyeReadableUnitId);
			dtRow.SetColumnValueIfExists("LabelUnitId", LabelUnitId);
			dtRow.SetColumnValueIfExists("BloodProductGuid", BloodProductGuid);
			dtRow.SetColumnValueIfExists("DonationTypeId", _donationTypeId);
			dtRow.SetColumnValueIfExists("UnitDivisionId", UnitDivisionId);
			dtRow.SetColumnValueIfExists("OriginalVolume", OriginalVolume);
			dtRow.SetColumnValueIfExists("DiscardedPlasmaVolume", DiscardedPlasmaVolume);
			dtRow.SetColumnValueIfExists("LabelTypeCode", BarcodeType == BarcodeType.Label ? "I" : "C");
			dtRow.SetColumnValueIfExists("DivisionCode", _divisionCode);
			dtRow.SetColumnValueIfExists("RecordStatusCode", Utility.GetRecordStatusCodeCharFromBoolean(true));
			dtRow.SetColumnValueIfExists("RowVersion", RowVersion);
			return dtRow;
		}

		/// <summary>
		/// The units of the logged-on division discarded between the dates.
		/// </summary>
		public static DataTable GetDiscardedUnits(DateTime startDate, DateTime endDate)
		{
			return DAL.BloodUnit.GetDiscardedUnits(startDate, endDate);
		}

		/// <summary>
		/// The units of the logged-on division inactivated between the dates.
		/// </summary>
		public static DataTable GetInactivatedUnitsList(DateTime startDate, DateTime endDate)
		{
			return DAL.BloodUnit.GetInactivatedUnits(startDate, endDate);
		}

		/// <summary>
		/// The full product code of a unit: an ISBT 128 label's product code followed by the
		/// donation type and the division id (E0336V00), a Codabar label's product code alone.
		/// </summary>
		public static string GetFullProductCode(BarcodeType barcodeType, string productCode, char donationTypeCode, string unitDivisionId)
		{
			return barcodeType == BarcodeType.Label ? productCode.Trim() + donationTypeCode + unitDivisionId.Trim() : productCode.Trim();
		}
	}
}
