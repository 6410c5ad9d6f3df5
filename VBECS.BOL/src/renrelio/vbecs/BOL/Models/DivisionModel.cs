/*
 * Holds one division's settings, loaded either from explicit values or from a database row, and
 * exposes the derived service type text and active state. The DataRow constructor first chains to
 * the main constructor, then fills the remaining fields. PersistDivisionBase resolves the
 * facility's local supplier, records its Guid in _localSupplierGuid and writes the supplier and
 * address rows only when the supplier is not already active. The blood-unit status check either
 * queries on every call or caches the first answer for the life of the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using renrelio.vbecs.Common;
using static renrelio.vbecs.Common.StrRes;
using renrelio.vbecs.BOL.Models.Facilities;
using renrelio.vbecs.DAL;

namespace renrelio.vbecs.BOL.Models
{
    public class DivisionModel
    {
        public int LabelPrinterEndPointId { get; set; }
        public string DefaultPrinterName { get; set; }
        public virtual bool UsesLabelPrinter { get; } = true;

        public int MinLockInactivityTimeoutMin { get; private set; } = 5;

        public int MaxLockInactivityTimeoutMin { get; private set; } = 15;
        
        /// <summary>
        /// Placeholder facility built with Guid.Empty; FacilityGuid and NationalFacilityName are
        /// separate members and are not read from or written to this object.
        /// </summary>
        public NationalFacilityModel NationalFacilityModelProp { get; set; } = new NationalFacilityModel(Guid.Empty, "To Remove", "To Remove");

        public DivisionModel(string divisionName, string divisionCode, Guid divisionGuid, bool usesLabelPrinter = true)
        {
            DivisionName = divisionName;
            DivisionCode = divisionCode;
            DivisionGuid = divisionGuid;
            UsesLabelPrinter = usesLabelPrinter;
        }

        public int LockInactivityTimeoutMin { get; set; }

        public int AccessionAreaId { get; set; }

        public bool ServiceTypeIndicator { get; set; }

        /// <summary>
        /// A false indicator picks the transfusion-only resource string and a true one picks the
        /// full-service string; the text comes from ResString, not from a fixed literal.
        /// </summary>
        public string ServiceType
        {
            get
            {
                StringResourceItem out_str_id;
                if (ServiceTypeIndicator == false)
                {
                    out_str_id = OtherMsg.Common.DivisionServiceTypeTransfusionOnly();
                }
                else
                {
                    out_str_id = OtherMsg.Common.DivisionServiceTypeFull();
                }
                return out_str_id.ResString;
            }
        }

        private bool _divisionIsActive;

        /// <summary>
        /// Only a change from active to inactive sets the pending flag, and any other real change
        /// clears it. For example, true then false gives pending true; a later true gives pending
        /// false. Assigning the current value returns early and leaves the flag as it was.
        /// </summary>
        public virtual bool IsActive
        {
            set
            {
                if (_divisionIsActive == value)
                {
                    return; // nothing to do - no change
                }
                _inactivationPending = (_divisionIsActive && (value == false));
                _divisionIsActive = value;
            }
            get
            {
                return _divisionIsActive;
            }
        }

        private bool _inactivationPending;

        public virtual bool IsInactivationPending
        {
            get
            {
                return _inactivationPending;
            }
        }

        public char TimeZoneId { get; set; }

        public int DaylightSavingsType { get; set; }

        private Guid _nationalFacilityGuid;

        /// <summary>
        /// The early return needs both an equal value and a non-null current value per
        /// StNullConvert; in every case the field ends up equal to the assigned value.
        /// </summary>
        public Guid FacilityGuid
        {
            get { return _nationalFacilityGuid; }
            set
            {
                if ((_nationalFacilityGuid == value) && (StNullConvert.IsNull(_nationalFacilityGuid) == false))
                {
                    return; // nothing to do - no change
                }
                _nationalFacilityGuid = value;
            }
        }

        public string NationalFacilityName { get; set; }
        public string DivisionCode { get; private set; }
        public string DivisionName { get; private set; }
        public Guid DivisionGuid { get; private set; }
        private Guid _localSupplierGuid;

        /// <summary>
        /// Guid.Empty until PersistDivisionBase has run; it then holds the Guid of the local
        /// supplier resolved there.
        /// </summary>
        protected Guid VolatileLocalSupplierGuid
        {
            get { return _localSupplierGuid; }
        }

        public List<InstitutionModel> AssociatedInstitutionModelList { get; set; }
        
        /// <summary>
        /// The label printer flag defaults to false and the service type indicator defaults to true
        /// when the column is DBNull. IsActive starts false, so loading an active row moves it from
        /// false to true and a freshly loaded division never reports a pending inactivation.
        /// </summary>
        public DivisionModel(DataRow dtRow) : this(StDbNullConvert.ToString(dtRow["DivisionName"]), StDbNullConvert.ToString(dtRow["DivisionCode"]), StDbNullConvert.ToGuid(dtRow["DivisionGuid"]), StDbNullConvert.ToBool(dtRow["LabelPrinterUseIndicator"], false))
        {
            FacilityGuid = StDbNullConvert.ToGuid(dtRow["FacilityGuid"]);
            AccessionAreaId = StDbNullConvert.ToInt32(dtRow["AccessionAreaId"]);
            ServiceTypeIndicator = StDbNullConvert.ToBool(dtRow["ServiceTypeIndicator"], true);
            LockInactivityTimeoutMin = StDbNullConvert.ToInt32(dtRow["LockInactivityTimeoutMin"] ?? 5);
            DefaultPrinterName = StDbNullConvert.ToString(dtRow["PrinterName"]);
            IsActive = Utility.GetIsActiveStatusByStatusCode(dtRow["RecordStatusCode"]);
            TimeZoneId = StDbNullConvert.ToChar(dtRow["TimeZoneId"]);
            DaylightSavingsType = StDbNullConvert.ToInt32(dtRow["DaylightSavingsTypeId"]);
        }

        public virtual void RefreshFromDb()
        {
        }

        public void SaveModel()
        {
        }

        /// <summary>
        /// Orders divisions by DivisionName using the invariant-culture Comparer; both divisions
        /// must be non-null because their names are read directly.
        /// </summary>
        public class DivisionModelComparer : IComparer<DivisionModel>
        {
            public int Compare(DivisionModel x, DivisionModel y)
            {
                return Comparer.DefaultInvariant.Compare(x.DivisionName, y.DivisionName);
            }
        }

        /// <summary>
        /// Updates the given division with the provided information
        /// </summary>
        /// <param name="updateFunction">The update function recorded with the last update information.</param>
        public void PersistDivisionBase(UpdateFunction updateFunction)
        {
            // The supplier is looked up by the facility's FDA registration number, so FacilityGuid
            // must already be set.
            var facility = FacilityDefinition.GetByGuid(FacilityGuid);

            // Get LocalSupplier reference
            var supplier = new LocalSupplier(facility.FdaRegistrationNumber, false);
            // Saved for later reads through VolatileLocalSupplierGuid, even when nothing is
            // written below.
            _localSupplierGuid = supplier.LocalSupplierGuid;

            // If inactive - that's OK we're setting the record to active
            var isExistingActive = (!supplier.IsNew && (int)supplier.RecordStatusCode == (int)RecordStatusCode.Active);

            // If it's new and the record is missing the vbecsFacilityDefinition is missing the Record
            if (supplier.IsNew && (int)supplier.RecordStatusCode != (int)RecordStatusCode.New)
            {
                // A new supplier whose status is not New means the facility definition has no
                // matching record, so persisting stops here.
                throw new BusinessObjectException(SysErrMsg.MUC02.FacilityDefinitionNotFoundInNationalTable(supplier.FDARegistrationNumber).ResString);
            }

            //Facility should be active
            supplier.RecordStatusCode = RecordStatusCode.Active;

            //Create tables for local supplier and address
            // NOTE: the new load flags to make sure the data loads for new or existing - without requiring us to set IsNew=true
            var infoTable = DAL.LocalSupplier.GetEmptyLocalSupplierTableSchema(!supplier.IsNew);
            // The schema flags follow IsNew separately for the supplier and its address, since one
            // can exist without the other.
            var addressTable = DAL.Address.GetEmptyAddressTableSchema(!supplier.Address.IsNew);

            // If the supplier is new or isn't active, need to make it active
            if (!isExistingActive)
            {
                //Convert to DataRow
                var infoRow = supplier.LoadDataRowFromThis(infoTable.NewRow());

                //Add row to table
                infoTable.Rows.Add(infoRow);                
                var addressRow = supplier.Address.LoadDataRowFromThis(addressTable.NewRow());

                addressTable.Rows.Add(addressRow);

                // Both tables need last-update information before the save; the address table and
                // the supplier table are stamped with the same update function.
                Utility.AppendLastUpdateInformation(addressTable, updateFunction);
                Utility.AppendLastUpdateInformation(infoTable, updateFunction);
                DAL.LocalSupplier.SaveLocalSupplier(infoTable, supplier.IsNew, addressTable, supplier.Address.IsNew);
            }

            //Refresh object from DB
            RefreshFromDb();
        }
        /// <summary>
        /// This method returns a true value if there are any units that do not have final status for the
        /// selected division.
        /// </summary>
        private bool _cachedIsBloodUnitNotInFinalStatus;
        /// <summary>
        /// Kept separate from the cached value because false is a valid cached answer and cannot
        /// also mean "not yet loaded".
        /// </summary>
        private bool _bloodUnitNotInFinalStatusDataCached;

        public bool IsBloodUnitNotInFinalStatus()
        {
            return DAL.Division.IsBloodUnitNotInFinalStatus(DivisionCode);
        }

        /// <summary>
        /// Queries the data layer only on the first call; later calls return that first result even
        /// if unit statuses have changed since.
        /// </summary>
        public bool CachedIsBloodUnitNotInFinalStatus()
        {
            if (!_bloodUnitNotInFinalStatusDataCached)
            {
                _cachedIsBloodUnitNotInFinalStatus = IsBloodUnitNotInFinalStatus();
                _bloodUnitNotInFinalStatusDataCached = true;
            }

            return _cachedIsBloodUnitNotInFinalStatus;
        }
    }
}
