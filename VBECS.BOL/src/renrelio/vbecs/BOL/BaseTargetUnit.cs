using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using renrelio.vbecs.BOL.Models.Modify;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Extensions;
using static renrelio.vbecs.Common.StrRes;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A unit a modification makes (NewUnit, begun as a copy of its source unit) with the
	/// product it becomes, the supplies and equipment used, its label verification, and the rows
	/// its save writes.
	/// </summary>
	public abstract class BaseTargetUnit : BaseBusinessObject
	{
		private bool _originalContainerIndicator;
		private DateTime _sourceExpirationDate;
		private BloodProduct _targetBloodProduct;

		/// <summary>
		/// Raised when the unit's rules go from kept to broken or back.
		/// </summary>
		public event EventHandler ValidInvalidChanged;

		/// <summary>
		/// Raised when the new unit's volume changes.
		/// </summary>
		public event EventHandler UnitVolumeChanged;

		protected BaseTargetUnit(ModificationSettings modSettings)
		{
			ModifySettings = modSettings;
			TargetBloodProduct = new BloodProduct();
			Container = new Supply(Supply.GetEmptySupplyTable().NewRow());
			SCDWafer = new Supply(Supply.GetEmptySupplyTable().NewRow());
			SupplyList = new List<Supply>();
			EquipmentList = new List<Equipment>();
			LabelVerificationExceptions = new List<ExceptionReport>();
		}

		protected ModificationSettings ModifySettings { get; private set; }

		public BloodUnit NewUnit { get; protected set; }

		public Guid TargetBloodUnitGuid { get; protected set; }

		public Guid ModificationTargetGuid { get; protected set; }

		/// <summary>
		/// The product chosen for the new unit; choosing one gives the new unit the expiration
		/// the modification gives for it.
		/// </summary>
		public BloodProduct TargetBloodProduct
		{
			get { return _targetBloodProduct; }
			set
			{
				_targetBloodProduct = value;
				if (NewUnit != null && value.BloodProductGuid != Guid.Empty)
					NewUnit.BloodUnitMedia.UnitExpirationDate = CalculatedTargetExpirationDate;
			}
		}

		/// <summary>
		/// The product the new unit becomes: the chosen one, or the only one; none otherwise.
		/// </summary>
		private Guid TargetProductGuid
		{
			get
			{
				if (TargetBloodProduct.BloodProductGuid != Guid.Empty)
					return TargetBloodProduct.BloodProductGuid;
				return TargetBloodProducts.Count() == 1 ? TargetBloodProducts.Single().BloodProductGUID : Guid.Empty;
			}
		}

		/// <summary>
		/// The products the modification can make of the source.
		/// </summary>
		public IEnumerable<GetTargetProductsDao> TargetBloodProducts { get; protected set; }

		public Supply Container { get; set; }

		public Supply SCDWafer { get; set; }

		public List<Supply> SupplyList { get; private set; }

		public List<Equipment> EquipmentList { get; private set; }

		public bool LabelVerificationFailed { get; set; }

		public List<ExceptionReport> LabelVerificationExceptions { get; private set; }

		/// <summary>
		/// When the new unit's label was verified; DateTime.MinValue until it is.
		/// </summary>
		public DateTime LabelVerificationDate { get; set; }

		/// <summary>
		/// Called with the new unit's GUID when the unit is marked as kept in the original
		/// container.
		/// </summary>
		public Action<Guid> OnOriginalContainerIndicatorSetToTrue { get; set; }

		public bool OriginalContainerIndicator
		{
			get { return _originalContainerIndicator; }
			set
			{
				_originalContainerIndicator = value;
				if (value && OnOriginalContainerIndicatorSetToTrue != null)
					OnOriginalContainerIndicatorSetToTrue(NewUnit.BloodUnitGuid);
			}
		}

		/// <summary>
		/// The expiration the modification gives: the modification time plus the hours the
		/// target product keeps (the chosen product, or the only one), but never past the source
		/// unit's expiration; the source's expiration where the product sets no hours.
		/// </summary>
		public DateTime CalculatedTargetExpirationDate
		{
			get
			{
				Guid productGuid = TargetProductGuid;
				GetTargetProductsDao product = TargetBloodProducts.FirstOrDefault(x => x.BloodProductGUID == productGuid);
				if (product == null || product.ExpirationHours <= 0)
					return _sourceExpirationDate;
				DateTime expiration = ModifySettings.ModificationDateTime.AddHours(product.ExpirationHours);
				return expiration < _sourceExpirationDate ? expiration : _sourceExpirationDate;
			}
		}

		public abstract StringResourceItem HelpContextForDlgVerifyModifiedUnit { get; }

		/// <summary>
		/// The new unit is new; it starts from its source's expiration.
		/// </summary>
		protected virtual void MakeNew()
		{
			_sourceExpirationDate = NewUnit.BloodUnitMedia.UnitExpirationDate;
			IsNew = true;
			IsDirty = true;
		}

		protected void AttachBrokenRulesEvents()
		{
			Valid += OnValidInvalidChanged;
			Invalid += OnValidInvalidChanged;
			NewUnit.OriginalVolumeChanged += delegate { UnitVolumeChanged?.Invoke(this, EventArgs.Empty); };
		}

		private void OnValidInvalidChanged(object sender, EventArgs e)
		{
			ValidInvalidChanged?.Invoke(this, e);
		}

		/// <summary>
		/// The exception of an expiration set past the one the modification gives, with the
		/// unit's comment; none otherwise.
		/// </summary>
		public List<ExceptionReport> GetExpirationDateExtensionException()
		{
			List<ExceptionReport> exceptions = new List<ExceptionReport>();
			if (NewUnit.BloodUnitMedia.UnitExpirationDate > CalculatedTargetExpirationDate)
			{
				ExceptionReport exception = new ExceptionReport(ExceptionType.ExpirationDateExtended, Comments, LogonUser.LogonUserName);
				exception.GenerateExceptionUnitModification(NewUnit, ModifySettings, NewUnit.BloodUnitMedia.UnitExpirationDate, null);
				exceptions.Add(exception);
			}
			return exceptions;
		}

		/// <summary>
		/// The modification target record.
		/// </summary>
		public override DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			dtRow.SetColumnValueIfExists("ModificationTargetGuid", ModificationTargetGuid);
			dtRow.SetColumnValueIfExists("TargetBloodUnitGuid", TargetBloodUnitGuid);
			dtRow.SetColumnValueIfExists("OriginalContainerIndicator", OriginalContainerIndicator);
			if (LabelVerificationDate != DateTime.MinValue)
				dtRow.SetColumnValueIfExists("LabelVerificationDate", LabelVerificationDate);
			dtRow.SetColumnValueIfExists("RecordStatusCode", Utility.GetRecordStatusCodeCharFromBoolean(true));
			dtRow.SetColumnValueIfExists("RowVersion", RowVersion);
			return dtRow;
		}

		protected override void LoadFromDataRow(DataRow dtRow)
		{
		}

		/// <summary>
		/// The new unit's record, in its target product.
		/// </summary>
		public DataRow LoadBloodUnitInformation(DataRow dtRow)
		{
			NewUnit.LoadDataRowFromThis(dtRow);
			dtRow.SetColumnValue("BloodUnitGuid", TargetBloodUnitGuid);
			Guid productGuid = TargetProductGuid;
			if (productGuid != Guid.Empty)
				dtRow.SetColumnValue("BloodProductGuid", productGuid);
			return dtRow;
		}

		public DataRow LoadBloodUnitMediaInformation(DataRow dtRow)
		{
			NewUnit.BloodUnitMedia.LoadDataRowFromThis(dtRow).SetColumnValue("BloodUnitGuid", TargetBloodUnitGuid);
			return dtRow;
		}

		public DataRow LoadBloodUnitFinanceInformation(DataRow dtRow)
		{
			NewUnit.BloodUnitFinance.LoadDataRowFromThis(dtRow).SetColumnValue("BloodUnitGuid", TargetBloodUnitGuid);
			return dtRow;
		}

		/// <summary>
		/// The new unit's status; a failed label verification gives that status.
		/// </summary>
		public DataRow LoadBloodUnitStatusInformation(DataRow dtRow)
		{
			NewUnit.BloodUnitStatus.LoadDataRowFromThis(dtRow).SetColumnValue("BloodUnitGuid", TargetBloodUnitGuid);
			if (LabelVerificationFailed)
				dtRow.SetColumnValue("UnitStatusCode", Utility.GetUnitStatusCodeCharFromEnum(UnitStatusCode.LabelVerificationFailed).ToString());
			return dtRow;
		}

		/// <summary>
		/// The new unit's place in the shipment the modification records it as received in.
		/// </summary>
		public DataRow LoadBloodUnitShipmentInformation(DataRow dtRow, Guid shipmentGuid)
		{
			dtRow.SetColumnValue("BloodUnitShipmentGuid", Guid.NewGuid());
			dtRow.SetColumnValue("BloodUnitGuid", TargetBloodUnitGuid);
			dtRow.SetColumnValue("IncomingShipmentGuid", shipmentGuid);
			dtRow.SetColumnValue("RecordStatusCode", Utility.GetRecordStatusCodeCharFromBoolean(true));
			return dtRow;
		}
	}
}
