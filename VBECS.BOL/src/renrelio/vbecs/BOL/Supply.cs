/*
 * Wraps one supply lot record in a detached DataRow, checks each edit through RuleBroken, and
 * moves its values to and from the data layer. An instance is built either by GUID lookup, which
 * starts a new record when nothing matches, or from a row already fetched; a found or passed row
 * is copied in through LoadFromDataRow, after which IsDirty is cleared. Most setters store a value
 * only when it passes its check; otherwise they flag the rule under the property name and keep the
 * old value. Static helpers list supplies and names, while InsertSupplies and Update turn objects
 * back into tables that go to the DAL together with generated workload data.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;

#endregion

namespace renrelio.vbecs.BOL
{
    public class Supply : BaseBusinessObject
    {
        /// <summary>
        /// Holds the current values. It is created with NewRow and never added to _dtSupply, so it
        /// stays detached and the table only supplies its column schema.
        /// </summary>
        private DataRow _drSupplyRow;
        /// <summary>
        /// Schema source for _drSupplyRow: the lookup result in the GUID constructor, an empty
        /// supply table in the DataRow constructor.
        /// </summary>
        private DataTable _dtSupply;
        private ExceptionReport _lotException;
        #region Constructor
        /// <summary>
        /// Creates a complete Supply object based on the passed id.
        /// </summary>
        /// <param name="supplyGUID">
        /// Unique identifer that matches existing data record.
        /// If no record found, will create a new one.
        /// </param>
        public Supply(Guid supplyGUID)
        {
            // An empty result means the GUID is unknown; the object then becomes a new, dirty
            // record that keeps this GUID.
            _dtSupply = DAL.Supply.GetSupplyByGuid(supplyGUID);
            if (_dtSupply.Rows.Count == 0)
            {									// no matching records found
                // Every other column stays DBNull, so the getters return their defaults, such as
                // 0, an empty string or DateTime.MinValue, until a setter stores a value.
                _drSupplyRow = _dtSupply.NewRow();
                _drSupplyRow["SupplyGuid"] = supplyGUID;
                IsNew = true;
                IsDirty = true;
            }
            else
            {
                // If the lookup returns several rows, only the first is used.
                LoadFromDataRow(_dtSupply.Rows[0]);
                IsNew = false;
                // Must follow LoadFromDataRow, which sets IsDirty to true itself.
                IsDirty = false;
            }
        }
        public Supply(DataRow dr)
        {
            // The caller's row is copied into a row of an empty supply table, so later edits
            // through this object do not write back into the caller's row.
            _dtSupply = DAL.Supply.GetEmptySupplyTable();
            LoadFromDataRow(dr);
            IsNew = false;
            IsDirty = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Reads 0 when unset. The setter accepts 0 up to LotQuantity inclusive; an unset
        /// LotQuantity reads as int.MinValue, so every value is rejected until LotQuantity holds
        /// one. Example: with LotQuantity 50, 50 is stored and 51 flags the rule.
        /// </summary>
        public int AvailableQuantity
        {
            get
            {
                if (_drSupplyRow.IsNull("AvailableQuantity"))
                    return 0;
                else
                    return Convert.ToInt32(_drSupplyRow["AvailableQuantity"]);
            }
            set
            {
                if (value < 0 || value > LotQuantity)
                    RuleBroken(MethodBase.GetCurrentMethod().Name, true);
                else
                {
                    RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                    _drSupplyRow["AvailableQuantity"] = value;
                }
            }
        }
        /// <summary>
        /// Accepts 1 to 75 characters; an empty string flags the rule and leaves the stored name
        /// unchanged.
        /// </summary>
        public string SupplyName
        {
            get
            {
                if (_drSupplyRow.IsNull("SupplyName"))
                    return string.Empty;
                else
                    return _drSupplyRow["SupplyName"].ToString();
            }
            set
            {
                if (value == string.Empty || value.Length > 75)
                    RuleBroken(MethodBase.GetCurrentMethod().Name, true);
                else
                {
                    RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                    _drSupplyRow["SupplyName"] = value;
                }
            }
        }
        /// <summary>
        /// Rejects DateTime.MinValue and any time later than the division's current date and time.
        /// </summary>
        public DateTime ReceiptDate
        {
            get
            {
                if (_drSupplyRow.IsNull("ReceiptDate"))
                    return DateTime.MinValue;
                else
                    return (DateTime)_drSupplyRow["ReceiptDate"];
            }
            set
            {
                if (value == DateTime.MinValue || value > VBECSDateTime.GetDivisionCurrentDateTime())
                    RuleBroken(MethodBase.GetCurrentMethod().Name, true);
                else
                {
                    //don't allow the receiptDate to go higher than the expirationDate
                    if (value > LotExpirationDate)
                        RuleBroken("LotExpirationDate", true);

                    // A receipt date after the expiration date is still stored; only the
                    // LotExpirationDate rule is flagged, and that rule is not cleared here when
                    // the dates are in order. An unset expiration reads as MinValue, so any
                    // accepted receipt date flags it until LotExpirationDate is set.
                    RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                    _drSupplyRow["ReceiptDate"] = value;
                }
            }
        }
        /// <summary>
        /// Stored without checks; InsertSupplies overwrites it with the logon user name.
        /// </summary>
        public string ReceiptTechId
        {
            get
            {
                if (_drSupplyRow.IsNull("ReceiptTechId"))
                    return string.Empty;
                else
                    return _drSupplyRow["ReceiptTechId"].ToString();
            }
            set 
            {
                    _drSupplyRow["ReceiptTechId"] = value;
            }
        }
        /// <summary>
        /// Accepts 1 to 20 characters. It is matched by GetSupplyByInvoiceLotNumber and used as the
        /// invoice filter in GetSupplyList.
        /// </summary>
        public string InvoiceNumber
        {
            get
            {
                if (_drSupplyRow.IsNull("InvoiceNumber"))
                    return string.Empty;
                else
                    return _drSupplyRow["InvoiceNumber"].ToString();
            }
            set 
            {
                if (value == string.Empty || value.Length > 20)
                    RuleBroken(MethodBase.GetCurrentMethod().Name, true);
                else
                {
                    RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                    _drSupplyRow["InvoiceNumber"] = value;
                }
            }
        }
        /// <summary>
        /// Reads int.MinValue when unset, which the AvailableQuantity setter relies on to refuse
        /// quantities. The setter rejects int.MinValue and anything above 999.
        /// </summary>
        public int LotQuantity
        {
            get
            {
                if (_drSupplyRow.IsNull("LotQuantity"))
                    return int.MinValue;
                else
                    return Convert.ToInt32(_drSupplyRow["LotQuantity"]);
            }
            set
            {
                if (value == int.MinValue || value > 999)
                    RuleBroken(MethodBase.GetCurrentMethod().Name, true);
                else
                {
                    RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                    _drSupplyRow["LotQuantity"] = value;
                }
            }
        }
        /// <summary>
        /// Only times later than the division's current time are rejected; DateTime.MinValue is
        /// accepted and stored.
        /// </summary>
        public DateTime InventoryChangeDate
        {
            get
            {
                if (_drSupplyRow.IsNull("InventoryChangeDate"))
                    return DateTime.MinValue;
                else
                    return (DateTime)_drSupplyRow["InventoryChangeDate"];
            }
            set
            {
                if (value > VBECSDateTime.GetDivisionCurrentDateTime())
                    RuleBroken(MethodBase.GetCurrentMethod().Name, true);
                else
                {
                    RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                    _drSupplyRow["InventoryChangeDate"] = value;
                }
            }
        }
        /// <summary>
        /// Rejects MinValue and dates before ReceiptDate; a date equal to ReceiptDate passes. An
        /// unset ReceiptDate reads as MinValue, so any other date passes.
        /// </summary>
        public DateTime LotExpirationDate
        {
            get
            {
                if (_drSupplyRow.IsNull("LotExpirationDate"))
                    return DateTime.MinValue;
                else
                    return (DateTime)_drSupplyRow["LotExpirationDate"];
            }
            set
            {
                if (value == System.DateTime.MinValue || value < ReceiptDate)
                    RuleBroken(MethodBase.GetCurrentMethod().Name, true);
                else
                {
                    RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                    _drSupplyRow["LotExpirationDate"] = value;
                }
            }
        }
        /// <summary>
        /// Reads false when unset. The setter itself never flags its own rule.
        /// </summary>
        public bool SatisfactoryIndicator
        {
            get
            {
                if (_drSupplyRow.IsNull("SatisfactoryIndicator"))
                    return false;
                else
                    return (bool)_drSupplyRow["SatisfactoryIndicator"];
            }
            set
            {
                RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                _drSupplyRow["SatisfactoryIndicator"] = value;

                // Marking the lot satisfactory clears the Comments rule; marking it unsatisfactory
                // flags Comments while no comment is stored, so an unsatisfactory lot needs a
                // comment.
                if (value == true)
                    RuleBroken("Comments", false);
                else
                    RuleBroken("Comments", Comments.Length == 0);
            }
        }
        /// <summary>
        /// Comments are limited to 255 characters in both branches.
        /// </summary>
        public override string Comments
        {
            get
            {
                if (_drSupplyRow.IsNull("Comments"))
                    return string.Empty;
                else
                    return _drSupplyRow["Comments"].ToString();
            }
            set
            {
                // For a new record an empty comment is accepted only when SatisfactoryIndicator
                // already reads true, so SatisfactoryIndicator has to be set before Comments.
                if (IsNew)
                {
                    if ((value == string.Empty && !SatisfactoryIndicator) || value.Length > 255)
                        RuleBroken(MethodBase.GetCurrentMethod().Name, true);
                    else
                    {
                        RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                        _drSupplyRow["Comments"] = value;
                    }
                }
                else
                {
                    // An existing record never accepts an empty comment, whatever
                    // SatisfactoryIndicator holds.
                    if (value == string.Empty || value.Length > 255)
                        RuleBroken(MethodBase.GetCurrentMethod().Name, true);
                    else
                    {
                        RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                        _drSupplyRow["Comments"] = value;
                    }
                }
            }
        }
        /// <summary>
        /// Read-only here; the value comes from the GUID constructor or is copied in by
        /// LoadFromDataRow.
        /// </summary>
        public Guid SupplyGuid
        {
            get
            {
                if (_drSupplyRow.IsNull("SupplyGuid"))
                    return Guid.Empty;
                else
                    return (Guid)_drSupplyRow["SupplyGuid"];
            }
        }
        /// <summary>
        /// Accepts 1 to 50 characters.
        /// </summary>
        public string LotNumber
        {
            get
            {
                if (_drSupplyRow.IsNull("LotNumber"))
                    return string.Empty;
                else
                    return _drSupplyRow["LotNumber"].ToString();
            }
            set
            {
                if (value == string.Empty || value.Length > 50)
                    RuleBroken(MethodBase.GetCurrentMethod().Name, true);
                else
                {
                    RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                    _drSupplyRow["LotNumber"] = value;
                }
            }
        }
        /// <summary>
        /// Reads 0 when unset, the same id as SupplyType.NotSpecified.
        /// </summary>
        public int SupplyTypeId
        {
            get
            {
                if (_drSupplyRow.IsNull("SupplyTypeId")) return 0;

                return Convert.ToInt16(_drSupplyRow["SupplyTypeId"]);
            }
            set
            {
                // Zero or negative ids flag the rule under the name SupplyType rather than this
                // property's own name.
                if (value <= 0) RuleBroken("SupplyType", true);
                else
                {
                    RuleBroken("SupplyType", false);
                    _drSupplyRow["SupplyTypeId"] = value;
                }
            }
        }
        /// <summary>
        /// Resolves SupplyTypeId against ReferenceData.SupplyTypes; an id with no match yields a
        /// new NotSpecified instance. SingleOrDefault throws if two entries share the id.
        /// </summary>
        public SupplyType SupplyType
        {
            get
            {
				SupplyType supplyType  = ReferenceData.SupplyTypes.SingleOrDefault(x => x.SupplyTypeId == SupplyTypeId);

				return (supplyType == null) ? SupplyType.NotSpecified : supplyType;
            }
        }

		/// <summary>
		/// Stored without checks and separately from SupplyTypeId; nothing here keeps the two in
		/// step.
		/// </summary>
		public string SupplyTypeText
		{
			get
			{
				if (_drSupplyRow.IsNull("SupplyTypeText")) return string.Empty;

				return _drSupplyRow["SupplyTypeText"].ToString();
			}
			set { _drSupplyRow["SupplyTypeText"] = value; }
		}

        /// <summary>
        /// Accepts 1 to 50 characters.
        /// </summary>
        public string ManufacturerName
        {
            get
            {
                if (_drSupplyRow.IsNull("ManufacturerName"))
                    return string.Empty;
                else
                    return _drSupplyRow["ManufacturerName"].ToString();
            }
            set
            {
                if (value == string.Empty || value.Length > 50)
                    RuleBroken(MethodBase.GetCurrentMethod().Name, true);
                else
                {
                    RuleBroken(MethodBase.GetCurrentMethod().Name, false);
                    _drSupplyRow["ManufacturerName"] = value;
                }
            }
        }
        /// <summary>
        /// Falls back to the logon user's division when unset, so this getter always has a value
        /// for LoadDataRowFromThis. Unlike the other setters, an empty or over-50-character value
        /// throws ArgumentException instead of flagging a rule.
        /// </summary>
        public string DivisionCode
        {
            get
            {
                if (_drSupplyRow.IsNull("DivisionCode"))
                    return LogonUser.LogonUserDivisionCode;
                else
                    return _drSupplyRow["DivisionCode"].ToString();
            }
            set
            {
                if (value == string.Empty || value.Length > 50)
                    throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidArgument(MethodBase.GetCurrentMethod().Name).ResString);
                else
                    _drSupplyRow["DivisionCode"] = value;
            }
        }
		/// <summary>
		/// A plain holder: it is neither loaded from nor written to the data row.
		/// </summary>
		public ExceptionReport LotException
		{
			get { return _lotException; }
			set
			{
					_lotException = value;
			}
		}
		#endregion

        #region Methods
        /// <summary>
        /// Gets a Supply List
        /// </summary>
        /// <param name="supplyType"></param>
        /// <param name="includeUnsatisfactory"></param>
        /// <param name="limitingInvoice"></param>
        /// <returns></returns>
        public static List<Supply> GetSupplyList(SupplyType supplyType, bool includeUnsatisfactory, string limitingInvoice)
        {
            // The DAL filters by supply type and by the satisfactory flag; the invoice filter is
            // applied afterwards, in memory.
            List<Supply> list = new List<Supply>();

            DataTable dt = DAL.Supply.GetSupplies(supplyType.SupplyTypeId, includeUnsatisfactory);
            foreach (DataRow dr in dt.Rows)
            {
                Supply s = new Supply(dr);
                // An empty limitingInvoice keeps every row; otherwise only exact, case-sensitive
                // matches are kept. A null argument keeps nothing, since InvoiceNumber never
                // returns null.
                if (limitingInvoice == string.Empty || s.InvoiceNumber == limitingInvoice)
                    list.Add(s);
            }

            return list;
        }
        /// <summary>
        /// Looks up an existing Supply by invoice and lot number
        /// </summary>
        /// <returns>matching Supply Guid, or Guid.Empty when none is found</returns>
        public Guid GetSupplyByInvoiceLotNumber()
        {
            //create end state variable
            Guid supplyGuid = Guid.Empty;
            //create end state data table
            DataTable dt = DAL.Supply.GetSupplyByInvoiceLotNumber(InvoiceNumber, LotNumber, SupplyTypeId);
            //if any rows are being returned
            if(dt.Rows.Count > 0)
            {
                //update supply guid
                supplyGuid = (Guid)dt.Rows[0]["SupplyGuid"];
            }
            // The lookup uses the object's current InvoiceNumber, LotNumber and SupplyTypeId, so
            // those need to be set first; when several rows match, the first row returned wins.
            return supplyGuid;
        }
        /// <summary>
        /// Load the business object from a validated data row.
        /// </summary>
        /// <param name="dataRow">DataRow object.</param>
        protected override void LoadFromDataRow(DataRow dataRow)
        {
			// A fresh row replaces the previous values entirely, so any column missing from
			// dataRow reads as unset afterwards.
			_drSupplyRow = _dtSupply.NewRow();

            // null test and set for all required fields
			if (dataRow.Table.Columns.Contains("Comments")) _drSupplyRow["Comments"] = dataRow["Comments"];
			// Each column is copied only when the source table has it, so rows from narrower
			// queries load without a missing-column error.
			if (dataRow.Table.Columns.Contains("DivisionCode")) _drSupplyRow["DivisionCode"] = dataRow["DivisionCode"];
			if (dataRow.Table.Columns.Contains("SupplyGuid")) _drSupplyRow["SupplyGuid"] = dataRow["SupplyGuid"];
			if (dataRow.Table.Columns.Contains("SupplyName")) _drSupplyRow["SupplyName"] = dataRow["SupplyName"];
			if (dataRow.Table.Columns.Contains("SupplyTypeId")) _drSupplyRow["SupplyTypeId"] = dataRow["SupplyTypeId"];
			if (dataRow.Table.Columns.Contains("SatisfactoryIndicator")) _drSupplyRow["SatisfactoryIndicator"] = dataRow["SatisfactoryIndicator"];
			if (dataRow.Table.Columns.Contains("AvailableQuantity")) _drSupplyRow["AvailableQuantity"] = dataRow["AvailableQuantity"];
			if (dataRow.Table.Columns.Contains("InvoiceNumber")) _drSupplyRow["InvoiceNumber"] = dataRow["InvoiceNumber"];
			if (dataRow.Table.Columns.Contains("LotNumber")) _drSupplyRow["LotNumber"] = dataRow["LotNumber"];
			if (dataRow.Table.Columns.Contains("LotExpirationDate")) _drSupplyRow["LotExpirationDate"] = dataRow["LotExpirationDate"];
			if (dataRow.Table.Columns.Contains("ManufacturerName")) _drSupplyRow["ManufacturerName"] = dataRow["ManufacturerName"];
			if (dataRow.Table.Columns.Contains("ReceiptDate")) _drSupplyRow["ReceiptDate"] = dataRow["ReceiptDate"];
			if (dataRow.Table.Columns.Contains("ReceiptTechId")) _drSupplyRow["ReceiptTechId"] = dataRow["ReceiptTechId"];
			if (dataRow.Table.Columns.Contains("LotQuantity")) _drSupplyRow["LotQuantity"] = dataRow["LotQuantity"];
			if (dataRow.Table.Columns.Contains("SupplyTypeText")) _drSupplyRow["SupplyTypeText"] = dataRow["SupplyTypeText"];
			if (dataRow.Table.Columns.Contains("InventoryChangeDate")) _drSupplyRow["InventoryChangeDate"] = dataRow["InventoryChangeDate"];
			// Audit fields go to the base class properties rather than the row; these casts throw
			// InvalidCastException if a present column holds DBNull.
			if (dataRow.Table.Columns.Contains("LastUpdateDate")) LastUpdateDate = (DateTime)dataRow["LastUpdateDate"];
			if (dataRow.Table.Columns.Contains("LastUpdateUser")) LastUpdateUser = dataRow["LastUpdateUser"].ToString();
			if (dataRow.Table.Columns.Contains("RowVersion")) RowVersion = (byte[])dataRow["RowVersion"];

			// Loading marks the object dirty; both constructors reset IsDirty to false right after
			// this call.
			IsDirty = true;
        }
        /// <summary>
        /// Loads a data row based on this instance.
        /// </summary>
        public override DataRow LoadDataRowFromThis(DataRow dataRow)
        {
            //Validate contents before assigning values
			if (dataRow.Table.Columns.Contains("Comments") &&!_drSupplyRow.IsNull("Comments")) dataRow["Comments"] = Comments;
            // DivisionCode is written even when unset, taking the logon user's division from the
            // getter.
            if (dataRow.Table.Columns.Contains("DivisionCode")) dataRow["DivisionCode"] = DivisionCode;
            // The remaining fields are copied only when set, so the target row keeps its own value
            // or default for anything unset here.
            if (dataRow.Table.Columns.Contains("SupplyGuid") && !_drSupplyRow.IsNull("SupplyGuid") ) dataRow["SupplyGuid"] = SupplyGuid;
            if (dataRow.Table.Columns.Contains("SupplyName") && !_drSupplyRow.IsNull("SupplyName")) dataRow["SupplyName"] = SupplyName;
            if (dataRow.Table.Columns.Contains("SupplyTypeId") && !_drSupplyRow.IsNull("SupplyTypeId")) dataRow["SupplyTypeId"] = SupplyTypeId;
			if (dataRow.Table.Columns.Contains("SatisfactoryIndicator") && !_drSupplyRow.IsNull("SatisfactoryIndicator")) dataRow["SatisfactoryIndicator"] = SatisfactoryIndicator;
            if (dataRow.Table.Columns.Contains("AvailableQuantity") && !_drSupplyRow.IsNull("AvailableQuantity")) dataRow["AvailableQuantity"] = AvailableQuantity;
            if (dataRow.Table.Columns.Contains("InvoiceNumber") && !_drSupplyRow.IsNull("InvoiceNumber")) dataRow["InvoiceNumber"] = InvoiceNumber;
            if (dataRow.Table.Columns.Contains("LotQuantity") && !_drSupplyRow.IsNull("LotQuantity")) dataRow["LotQuantity"] = LotQuantity;
            if (dataRow.Table.Columns.Contains("LotExpirationDate") && !_drSupplyRow.IsNull("LotExpirationDate")) dataRow["LotExpirationDate"] = LotExpirationDate;
            if (dataRow.Table.Columns.Contains("LotNumber") && !_drSupplyRow.IsNull("LotNumber")) dataRow["LotNumber"] = LotNumber;
            if (dataRow.Table.Columns.Contains("ManufacturerName") && !_drSupplyRow.IsNull("ManufacturerName")) dataRow["ManufacturerName"] = ManufacturerName;
            if (dataRow.Table.Columns.Contains("ReceiptDate") && !_drSupplyRow.IsNull("ReceiptDate")) dataRow["ReceiptDate"] = ReceiptDate;
			if (dataRow.Table.Columns.Contains("ReceiptTechId") && !_drSupplyRow.IsNull("ReceiptTechId")) dataRow["ReceiptTechId"] = ReceiptTechId;
			if (dataRow.Table.Columns.Contains("InventoryChangeDate") && !_drSupplyRow.IsNull("InventoryChangeDate")) dataRow["InventoryChangeDate"] = InventoryChangeDate;
            // LastUpdateUser comes from the base class and is written unconditionally; RowVersion
            // is written only when one was loaded.
            if (dataRow.Table.Columns.Contains("LastUpdateUser")) dataRow["LastUpdateUser"] = LastUpdateUser;
            if (dataRow.Table.Columns.Contains("RowVersion") && RowVersion != null)
                dataRow["RowVersion"] = RowVersion;

            // Returns the same row instance it was given, now filled in.
            return dataRow;
        }

        public static DataTable GetEmptySupplyTable()
        {
            // The same empty schema that the DataRow constructor copies into.
            return DAL.Supply.GetEmptySupplyTable();
        }
        /// <summary>
        /// Get the sorted list of distinct manufacturer names of the given supplies.
        /// </summary>
        /// <returns>A list of manufacturers.</returns>		
        public static List<string> GetManufacturerNameList(List<Supply> supplies)
		{
			// Unset names appear once as an empty string, which sorts before every other name
			// under the default string ordering.
			var manufacturers = supplies.Select(x => x.ManufacturerName).Distinct().OrderBy(x => x).ToList();
			return manufacturers;
		}
        /// <summary>
        /// Get an ArrayList of supply names.
        /// </summary>
        /// <returns>An ArrayList of supply names.</returns>		
        public static ArrayList GetSupplyNameList()
        {
            // Delegates with an empty manufacturer name; what that selects is decided by the DAL.
            return GetSupplyNameList("");
        }
        /// <summary>
        /// Get an ArrayList of supply names.
        /// </summary>
        /// <returns>An ArrayList of supply names.</returns>		
        public static ArrayList GetSupplyNameList(string manufacturerName)
        {
            // Only the SupplyName column is read, and names keep the order in which the DAL
            // returns them.
            DataTable dt = DAL.Supply.GetSupplyNameList(manufacturerName);
            ArrayList arrList = new ArrayList();
            foreach (DataRow row in dt.Rows)
            {
                arrList.Add(row["SupplyName"].ToString());
            }

            return arrList;
        }
        /// <summary>
        /// This is used by the Phase II - Incorporating Supplies to store 
        /// Supply lot information
        /// </summary>
        /// <param name="alSupplies"> ArrayList</param>
        /// <param name="lastUpdateFunctionId"> UpdateFunction</param>
        /// <returns>bool</returns>		
        public static bool InsertSupplies(ArrayList alSupplies, UpdateFunction lastUpdateFunctionId)
        {
            // Rows are built on the insert table's schema, so LoadDataRowFromThis copies only the
            // columns that table has.
            DataTable dtSupply = DAL.Supply.GetInsertSupplyDataTable();
            // Collects each GUID in the same order as alSupplies for the workload records; i
            // always equals iSupply.
            Guid[] go = new Guid[alSupplies.Count];
            int i = 0;

            for (int iSupply = 0; iSupply < alSupplies.Count; iSupply++)
            {
                // Each element must be a Supply, or the cast throws InvalidCastException.
                Supply supply = (Supply)alSupplies[iSupply];
                DataRow drSupply = dtSupply.NewRow();
                drSupply = supply.LoadDataRowFromThis(drSupply);

                // The cast needs the row to hold a SupplyGuid, which LoadDataRowFromThis copies
                // only when the supply has one.
                go[i] = (Guid)drSupply["SupplyGuid"];
                // Both the audit user and the receipt tech are set to the logon user name,
                // replacing any ReceiptTechId stored on the object.
                drSupply["LastUpdateUser"] = LogonUser.LogonUserName;
                drSupply["ReceiptTechId"] = LogonUser.LogonUserName;
                dtSupply.Rows.Add(drSupply);
                i++;
            }
			// Workload data for the ReceiveSupplies process is generated from the GUIDs collected
			// above.
			DataTable dtWorkload = WorkloadEvent.GenerateWorkloadData(WorkloadProcessID.ReceiveSupplies, go, WorkloadTransactionType.GeneratedByApplication, false);

			// append audit trail data
			dtSupply = Utility.AppendLastUpdateInformation(dtSupply, lastUpdateFunctionId);
			// Both tables receive the same update-function audit columns before one DAL call
			// inserts them together.
			dtWorkload = Utility.AppendLastUpdateInformation(dtWorkload, lastUpdateFunctionId);

            return DAL.Supply.InsertSupplies(dtSupply, dtWorkload);
        }

        public bool Update(UpdateFunction lastUpdateFunctionId)
        {
            // Only these six columns are sent, so edits to other fields such as LotNumber or
            // ManufacturerName are not written by Update.
            DataTable dt = new DataTable("Supply");
            dt.Columns.Add("AvailableQuantity", typeof(int));
            dt.Columns.Add("Comments", typeof(string));
            dt.Columns.Add("DivisionCode", typeof(string));
            dt.Columns.Add("InventoryChangeDate", typeof(DateTime));
            dt.Columns.Add("RowVersion", typeof(byte[]));
            dt.Columns.Add("SupplyGuid", typeof(Guid));

            DataRow dr = dt.NewRow();
            dr["AvailableQuantity"] = AvailableQuantity;
            dr["Comments"] = Comments;
            // Taken from the logon user, not from the object's DivisionCode property.
            dr["DivisionCode"] = LogonUser.LogonUserDivisionCode;
            dr["InventoryChangeDate"] = InventoryChangeDate;
            dr["RowVersion"] = RowVersion;
            dr["SupplyGuid"] = SupplyGuid;

            dt.Rows.Add(dr);

            Guid[] g = new Guid[] { SupplyGuid };
            // An AdjustSupply workload entry is generated for this single supply and passed with
            // the row to UpdateSupplyUsage, whose result is returned.
            DataTable dtWorkload = WorkloadEvent.GenerateWorkloadData(WorkloadProcessID.AdjustSupply, g, WorkloadTransactionType.GeneratedByApplication, false);

            return DAL.Supply.UpdateSupplyUsage(dt, dtWorkload, lastUpdateFunctionId);
        }
		#endregion
	}
}
