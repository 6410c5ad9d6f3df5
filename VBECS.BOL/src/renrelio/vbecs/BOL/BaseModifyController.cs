/*
 * Abstract base for unit-modification controllers. It holds the state of one modification:
 * settings, source and target units, collected exceptions and an optional carryover patient
 * assignment. Derived classes implement Save and the abstract members. Most protected methods turn
 * part of that state into a TransactionStep, which pairs a stored procedure name with the
 * DataTable to send it. Those builders share ModificationGuid and NewShipmentGuid, so the
 * modification, source, target, shipment and blood-unit-shipment rows built for one save carry
 * matching keys. The class also looks up candidate units and target products, checks a unit's
 * earlier split or pool modifications, runs source-unit business rules, reports volume rules and
 * forwards unit state-change events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using renrelio.vbecs.BOL.Models;
using renrelio.vbecs.BOL.Models.Modify;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Extensions;
using static renrelio.vbecs.Common.StrRes;
using renrelio.vbecs.DAL;
using renrelio.vbecs.DAL.HL7AL;

namespace renrelio.vbecs.BOL
{
    public abstract class BaseModifyController : BaseBusinessObject
    {
        /// <summary>
        /// These limits are public static fields that are not readonly, so any caller can reassign
        /// them at run time for every controller.
        /// </summary>
        public static int MaximumUnitVolume = 2000;
        public static int MinimumUnitVolume = 1;
        /// <summary>
        /// This intentionally cannot be zero since Unit Volume Reduce is not technically a
        /// modification, and the unit must not complete processing. If unit status completes, then
        /// flagging it for future workload processing interferes with core processes such as
        /// expiration extension.
        /// </summary>
        public static decimal MinimumDiscardPlasmaVolume = 1.0M;

        public bool WasRowVersionExceptionTriggered;

        /// <summary>
        /// The rule form and rule set names come from the derived controller, and both
        /// SetInitialBrokenRules overloads send these values to the base class in place of the
        /// arguments they receive.
        /// </summary>
        protected abstract string BrokenRuleSet { get; }
        protected abstract string BrokenRuleForm { get; }

        /// <summary>
        /// Derived controllers build and run their transaction steps here. The update function id
        /// they receive can be kept in LastUpdateFunctionId.
        /// </summary>
        public abstract bool Save(UpdateFunction lastUpdateFunctionId);

        public abstract WorkloadProcessID WorkloadCode { get; }
        /// <summary>
        /// This string is read only once, on the first read of TargetBloodProducts, and its value
        /// is then cached for that controller instance.
        /// </summary>
        public abstract string SourceBloodProductGuidsCsv { get; }
        /// <summary>
        /// TargetUnits feeds the shipment step, which uses the first entry. SourceUnits feeds the
        /// status message, carryover assignment and release builders.
        /// </summary>
        public abstract List<BaseTargetUnit> TargetUnits { get; }
        public abstract List<ModifySourceUnit> SourceUnits { get; }

        public abstract StringResourceItem HelpContextForDlgSelectMultipleUnits { get; }
        public abstract StringResourceItem HelpContextForDlgSelectSingleUnit { get; }
        public abstract StringResourceItem HelpContextForDlgSelectSupply { get; }
        public abstract StringResourceItem HelpContextForDlgSelectEquipment { get; }

        /// <summary>
        /// Identifies the modification that all source and target records are saved under.
        /// </summary>
        public Guid ModificationGuid { get; set; } = Guid.NewGuid();

        /// <summary>
        /// ModifyUnit replaces this list with the source unit's own list object, so later changes
        /// through either reference affect both.
        /// </summary>
        public List<ModificationException> Exceptions { get; set; } = new List<ModificationException>();

        /// <summary>
        /// The default instance has an empty BloodUnitGuid. CreateNewAssignmentForTarget treats
        /// that as "no carryover chosen" and skips the assignment insert.
        /// </summary>
        public PatientAssignment CarryoverPatientAssignment { get; set; } = new PatientAssignment();

        /// <summary>
        /// The key is created once per controller instance. It is used both for the new shipment
        /// row and for each target's blood unit shipment row, so those two steps link only when
        /// they are built by the same instance.
        /// </summary>
        protected Guid NewShipmentGuid { get; } = Guid.NewGuid();

        /// <summary>
        /// Many members read ModifySettings without a null check, so valid settings must be passed
        /// in here.
        /// </summary>
        public BaseModifyController(ModificationSettings modifySettings)
        {
            ModifySettings = modifySettings;
        }

        /// <summary>
        /// Tells the blood product system of the assignments a save carries over.
        /// </summary>
        protected OrderedUnit OrderedUnit { get; } = new OrderedUnit();

        /// <summary>
        /// Derived classes set these two properties. The volume handler below reads the original
        /// volume from both units.
        /// </summary>
        public ModifySourceUnit SourceBloodUnit { get; protected set; }
        public BaseTargetUnit TargetUnit { get; protected set; }

        #region Events

        public event EventHandler ModifiedUnitStateChange;

        /// <summary>
        /// The null-conditional invoke makes raising the event harmless when no listener is
        /// attached.
        /// </summary>
        protected void OnModifiedUnitStateChange()
        {
            ModifiedUnitStateChange?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// This method matches the EventHandler signature, so it can be subscribed to a child
        /// object's event. The child's change is then re-raised as this controller's own event.
        /// </summary>
        protected void HandleModifiedUnitStateChange(object sender, EventArgs e)
        {
            OnModifiedUnitStateChange();
        }

        /// <summary>
        /// For a volume reduce, the target volume plus the discarded plasma volume is compared with
        /// the source volume. For example, 250 + 50 = 300 against a 280 source gives a true
        /// condition for "DiscardVolume". Every other modification compares only the target's
        /// original volume, under the "Volume" rule.
        /// </summary>
        protected void ModifyUnitVolumeChanged(object sender, EventArgs e)
        {
            //Volume reduction counts the discarded plasma toward the source volume.
            if (ModifySettings.Modification.IsVolumeReduce)
            {
                // DiscardedPlasmaVolume is added because the discarded plasma still came out of
                // the source unit.
                var discardedVolume = TargetUnit.NewUnit.OriginalVolume + TargetUnit.NewUnit.DiscardedPlasmaVolume;
                RuleBroken("DiscardVolume", discardedVolume > SourceBloodUnit.OriginalVolume);
            }
            else
            {
                RuleBroken("Volume", TargetUnit.NewUnit.OriginalVolume > SourceBloodUnit.OriginalVolume);
            }
        }

        #endregion

        /// <summary>
        /// The result is the division's current time with seconds and fractions dropped, plus one
        /// minute. For example, 14:37:25.5 gives 14:38:00. AddMinutes carries an overflow past the
        /// hour or midnight, so 23:59 becomes 00:00 of the next day.
        /// </summary>
        public static DateTime MaximumModificationDateTime
        {
            get
            {
                var now = VBECSDateTime.GetDivisionCurrentDateTime();
                var dt = now.Date;
                dt = dt.AddHours(now.Hour);
                dt = dt.AddMinutes(now.Minute + 1);
                return dt;
            }
        }

        /// <summary>
        /// The oldest possible modification date point for business rules.
        /// </summary>
        public static DateTime MinimumModificationDateTime
        {
            // This is the smallest value the SQL Server datetime type accepts, so any date at or
            // after it can be stored.
            get { return SqlDateTime.MinValue.Value; }
        }

        public ModificationSettings ModifySettings { get; protected set; }

        #region Protected/Public Methods
        /// <summary>
        /// This is a plain settable property that derived classes can use to keep the id passed to
        /// Save.
        /// </summary>
        protected UpdateFunction LastUpdateFunctionId { get; set; }

        //Allows derived controllers to build a broken rule set name per modification method
        protected string BrokenRuleSetSuffix
        {
            get
            {
                // Open maps to "Open" and Closed maps to "Closed". Every other method value falls
                // through to "SCD".
                if (ModifySettings.ModificationMethod == ModifyUnitMethod.Open) 
                    return "Open";
                return ModifySettings.ModificationMethod == ModifyUnitMethod.Closed ? "Closed" : "SCD";
            }
        }

        /// <summary>
        /// Overloaded
        /// SetInitialBrokenRules
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="ruleSet"></param>
        public virtual void SetInitialBrokenRules(string formName, string ruleSet)
        {
            //The controller's own form and rule set are always passed to the base class
            base.SetInitialBrokenRules(BrokenRuleForm, BrokenRuleSet);
        }

        /// <summary>
        /// Sets the broken rules to only include the values configured in this class. Typically,
        /// this allows only the Modification/BaseModifyController's broken rulesets.
        /// </summary>
        public virtual void SetInitialBrokenRules(string formName)
        {
            //Real world implementations must know what the expected form name is
            //So this method passes along the value from the controller.
            SetInitialBrokenRules(BrokenRuleForm, BrokenRuleSet);
        }

        /// <summary>
        /// Returns the broken rules message for the form.
        /// </summary>
        /// <param name="formName"></param>
        /// <returns></returns>
        public virtual string GetBrokenRulesMessage(string formName)
        {
            // The base message is copied as is. A line break is appended only when that message is
            // not empty, so an empty result stays empty.
            StringBuilder sb = new StringBuilder();
            sb.Append(base.GetBrokenRulesMessage(formName));

            if (sb.Length > 0) sb.Append(Environment.NewLine);

            return sb.ToString();
        }

        /// <summary>
        /// Products are fetched once per controller instance, using SourceBloodProductGuidsCsv, and
        /// then kept. The open/closed filter runs again on every read, so changing
        /// TreatMethodAsOpen takes effect without a new query.
        /// </summary>
        public IEnumerable<GetTargetProductsDao> TargetBloodProducts
        {
            get
            {
                // The cache is filled only while it is null. Later reads reuse it even if the
                // source product list has changed.
                if (_targetBloodProducts == null) 
                        _targetBloodProducts = GetTargetBloodProducts(SourceBloodProductGuidsCsv);

                //Filter in memory based on current modifyContollerSettings (if target should have OPEN or CLOSED products)
                return _targetBloodProducts.Where(x => x.MethodSelect == (ModifySettings.TreatMethodAsOpen ? 1 : 0));
            }
            private set
            {
                _targetBloodProducts = value;
            }
        }
        /// <summary>
        /// This backing store is filled by the getter on its first read and replaced only by the
        /// private setter.
        /// </summary>
        private IEnumerable<GetTargetProductsDao> _targetBloodProducts;
        /// <summary>
        /// The data-layer result is materialized into a list, using the current modification code
        /// and open/closed flag, so the cached sequence is not queried again on each enumeration.
        /// </summary>
        public IList<GetTargetProductsDao> GetTargetBloodProducts(string bloodProductGuidArray)
        {
            return DAL.BloodProduct.GetTargetBloodProducts(bloodProductGuidArray,
                ModifySettings.Modification.ProductModificationCode,
                ModifySettings.TreatMethodAsOpen).ToList<GetTargetProductsDao>();
        }

        /// <summary>
        /// This passes the current modification type and open/closed flag along with the caller's
        /// filters. Derived controllers may override it to narrow the candidates.
        /// </summary>
        public virtual DataTable GetModifiableBloodUnits(bool includeAllStatus, string unitId, string productCode)
        {
            return ModificationService.GetModifiableBloodUnits(ModifySettings.Modification.ProductModificationEnum,
                ModifySettings.TreatMethodAsOpen, includeAllStatus, unitId, productCode);
        }

        public static DataTable GetUnitInformationBeforeModfication(Guid sourceBloodUnitGuid)
        {
            return ModificationService.GetUnitInformationBeforeModfication(sourceBloodUnitGuid);
        }

        /// <summary>
        /// The default is one source unit. The property is virtual so a derived controller can
        /// require more.
        /// </summary>
        public virtual int MinimumSourceUnitsRequired
        {
            get { return 1; }
        }

        /// <summary>
        /// The unit is reduced to its guid, so bloodUnit must not be null.
        /// </summary>
        public static bool HasUnitBeenSplitByVBECS(BloodUnit bloodUnit)
        {
            return DoPreviousSplitRecordsExist(bloodUnit.BloodUnitGuid);
        }

        /// <summary>
        /// This loads every modification in which the unit appears as a target. It returns true
        /// when any of them carries the Split modification code, compared as a one-character
        /// string.
        /// </summary>
        public static bool DoPreviousSplitRecordsExist(Guid bloodUnitGuid)
        {
            var modifications = ModificationService.GetModificationsByTargetBloodUnitGuid(bloodUnitGuid).ToList<ModificationModel>();
            return modifications.Any(x => x.ProductModificationCode == Utility.GetProductModificationCharFromEnum(ProductModification.Split).ToString());
        }

        /// <summary>
        /// This check is the same as the split check, except that PoolThawCryo, Pooled and Split
        /// codes all count. It returns false when the unit has no modification records.
        /// </summary>
        public static bool DoPreviousPoolOrSplitRecordsExist(Guid bloodUnitGuid)
        {
            var modifications = ModificationService.GetModificationsByTargetBloodUnitGuid(bloodUnitGuid).ToList<ModificationModel>();
            return modifications.Any(x => x.ProductModificationCode == Utility.GetProductModificationCharFromEnum(ProductModification.PoolThawCryo).ToString()
                || x.ProductModificationCode == Utility.GetProductModificationCharFromEnum(ProductModification.Pooled).ToString()
                || x.ProductModificationCode == Utility.GetProductModificationCharFromEnum(ProductModification.Split).ToString());
        }

        /// <summary>
        /// Only the two pooling codes count here, so a unit that has only been split returns false.
        /// </summary>
        public static bool DoPreviousPoolRecordsExist(Guid bloodUnitGuid)
        {
            var modifications = ModificationService.GetModificationsByTargetBloodUnitGuid(bloodUnitGuid).ToList<ModificationModel>();
            return modifications.Any(x => x.ProductModificationCode == Utility.GetProductModificationCharFromEnum(ProductModification.PoolThawCryo).ToString()
                || x.ProductModificationCode == Utility.GetProductModificationCharFromEnum(ProductModification.Pooled).ToString());
        }

        /// <summary>
        /// Only the parent's identifying, volume, donation type and row version values are written.
        /// The same row object is returned for chaining.
        /// </summary>
        public DataRow LoadParentBloodUnitInformation(BloodUnit parentUnit, DataRow dtRow)
        {
            dtRow.SetColumnValue("BloodUnitGuid", parentUnit.BloodUnitGuid);
            dtRow.SetColumnValue("OriginalVolume", parentUnit.OriginalVolume);
            // A negative discarded plasma volume is not written, so the column keeps whatever
            // value the row already held.
            if (parentUnit.DiscardedPlasmaVolume >= 0)
            {
                dtRow.SetColumnValue("DiscardedPlasmaVolume", parentUnit.DiscardedPlasmaVolume);
            }
            dtRow.SetColumnValue("DonationTypeId", parentUnit.DonationType.DonationTypeId);
            dtRow.SetColumnValue("RowVersion", parentUnit.RowVersion);
            return dtRow;
        }

        /// <summary>
        /// Modify units
        /// </summary>
        /// <param name="sourceUnit"></param>
        public virtual void ModifyUnit(SelectedSourceUnit sourceUnit)
        {
            // The base behaviour only takes over the source unit's exception list. Overrides add
            // the actual modification work.
            Exceptions = sourceUnit.Exceptions;
        }

        /// <summary>
        /// Returns the stub sp and parameter used to insert all ModificationSourceException
        /// records.
        /// </summary>
        /// <returns></returns>
        protected TransactionStep CreateSourceUnitExceptionsForModification(List<ModificationException> exceptions)
        {
            // The table starts with no columns. The first exception's row schema is cloned, and
            // each exception's values are then added by position, so all exceptions must share
            // that schema. An empty list still yields a step, holding a table with no columns and
            // no rows.
            DataTable exceptionTable = new DataTable();

            foreach (ModificationException modEx in exceptions)
            {
                if (exceptionTable.Columns.Count == 0)
                {
                    exceptionTable = modEx.ExceptionReport.ExceptionData.Table.Clone();
                }
                exceptionTable.Rows.Add(modEx.ExceptionReport.ExceptionData.ItemArray);
            }

            return new TransactionStep("dbo.spInsertExceptionUnitModification", exceptionTable);
        }

        /// <summary>
        /// Returns the stub sp and parameter used to insert all expiration date extension exceptions.
        /// </summary>
        /// <param name="targetUnit"></param>
        /// <returns></returns>
        protected TransactionStep CreateExpirationExtensionException(BaseTargetUnit targetUnit)
        {
            // The same clone-then-append pattern as the source exceptions is used here. It runs
            // over the target's expiration date extension exceptions and sends them to the same
            // insert procedure.
            DataTable exceptionTable = new DataTable();

            foreach (ExceptionReport exceptionReport in targetUnit.GetExpirationDateExtensionException()) {
                if (exceptionTable.Columns.Count == 0)
                {
                    exceptionTable = exceptionReport.ExceptionData.Table.Clone();
                }
                exceptionTable.Rows.Add(exceptionReport.ExceptionData.ItemArray);
            }

            return new TransactionStep("dbo.spInsertExceptionUnitModification", exceptionTable);
        }

        /// <summary>
        /// Returns the stub sp and parameter used to insert all label verification exceptions.
        /// </summary>
        /// <param name="targetUnit"></param>
        /// <returns></returns>
        protected TransactionStep CreateLabelVerificationExceptions(BaseTargetUnit targetUnit)
        {
            // The same clone-then-append pattern is used again, but label verification exceptions
            // go to the label mismatch procedure instead of the unit modification procedure.
            DataTable exceptionTable = new DataTable();

            foreach (ExceptionReport exceptionReport in targetUnit.LabelVerificationExceptions)
            {
                if (exceptionTable.Columns.Count == 0)
                {
                    exceptionTable = exceptionReport.ExceptionData.Table.Clone();
                }
                exceptionTable.Rows.Add(exceptionReport.ExceptionData.ItemArray);
            }

            return new TransactionStep("dbo.spInsertExceptionLabelMismatch", exceptionTable);
        }

        /// <summary>
        /// Supplies requiring notification are put into a single table for insert
        /// </summary>
        protected TransactionStep CreateSupplyExceptions(BaseTargetUnit targetUnit)
        {
            // The container, the SCD wafer and each supply in the list are gathered when their
            // LotException is set. Supplies without a lot exception add no row.
            var exceptions = new DataTable();
            var suppliesWithExceptions = new List<Supply>();

            if (targetUnit.Container.LotException != null) suppliesWithExceptions.Add(targetUnit.Container);
            if (targetUnit.SCDWafer.LotException != null) suppliesWithExceptions.Add(targetUnit.SCDWafer);
            targetUnit.SupplyList.ForEach(x => { if (x.LotException != null) suppliesWithExceptions.Add(x); });

            foreach (Supply supplyWithException in suppliesWithExceptions)
            {
                // The exception data is generated first because the schema clone and row copy
                // below read ExceptionData right after this call. DateTime.MinValue is passed as
                // the date argument.
                supplyWithException.LotException.GenerateExceptionUnitModification(targetUnit.NewUnit, ModifySettings, DateTime.MinValue, supplyWithException); 
                
                if (exceptions.Columns.Count == 0)
                {
                    exceptions = supplyWithException.LotException.ExceptionData.Table.Clone();
                }
                exceptions.Rows.Add(supplyWithException.LotException.ExceptionData.ItemArray);
            }

           return new TransactionStep("dbo.spInsertExceptionUnitModification", exceptions);
        }

        /// <summary>
        /// SetColumnValueIfExists skips columns the row lacks. That lets one method fill both the
        /// insert and the update modification tables.
        /// </summary>
        public override DataRow LoadDataRowFromThis(DataRow dtRow)
        {
            dtRow.SetColumnValueIfExists("ModificationGuid", ModificationGuid);
            dtRow.SetColumnValueIfExists("DivisionCode", LogonUser.LogonUserDivisionCode);
            dtRow.SetColumnValueIfExists("ModificationDate", ModifySettings.ModificationDateTime);
            dtRow.SetColumnValueIfExists("ModificationMethodCode", Utility.GetModificationMethodCharFromEnum(ModifySettings.ModificationMethod));
            dtRow.SetColumnValueIfExists("ModificationTechId", ModifySettings.ModificationTechId);
            dtRow.SetColumnValueIfExists("WeldIndicator", ModifySettings.WeldCompleteIndicator);
            dtRow.SetColumnValueIfExists("ProductModificationCode", ModifySettings.Modification.ProductModificationCode);
            dtRow.SetColumnValueIfExists("ModificationCost", ModifySettings.Modification.ProductModificationCost);
            //Valid records are Active
            dtRow.SetColumnValueIfExists("RecordStatusCode", Utility.GetRecordStatusCodeCharFromBoolean(true));
            dtRow.SetColumnValueIfExists("RowVersion", RowVersion);

            // Comments are written only when they differ from an empty string. Otherwise the row
            // keeps the Comments value it already held.
            if (Comments != string.Empty)
            {
                dtRow.SetColumnValueIfExists("Comments", Comments);
            }

            return dtRow;
        }

        /// <summary>
        /// Verifies business rules for a blood unit.
        /// </summary>
        /// <param name="testBloodUnit">The blood unit object containing the unit to check.</param>
        /// <param name="loggedUser">Current BP/User.</param>
        /// <returns>Determination that this unit may undergo modification.</returns>
        public virtual List<IModifyRuleResponse> ValidateBusinessRules(BloodUnit testBloodUnit, VbecsUser loggedUser, Action<IModifyRuleResponse> overrideAction, Action<IModifyRuleResponse> releaseSourceUnitAction)
        {
            // All six checks run every time, in a fixed order, and each adds its response to the
            // list. Nothing stops early, so callers must inspect every response. The override and
            // release callbacks are passed only to the checks that can use them.
            var responses = new List<IModifyRuleResponse>();
            var businessRules = new ModifyBusinessRules();
            responses.Add(businessRules.BR26_33UnitCannotBeInFinalStatus(testBloodUnit));
            responses.Add(businessRules.BR11_04_UnitCannotBeOnPendingOutgoingInvoice(testBloodUnit));
            responses.Add(businessRules.BR26_05andBR26_06ModifyAQarrantinedUnit(testBloodUnit, loggedUser, releaseSourceUnitAction));
            responses.Add(
                businessRules.BR26_03nBR26_09ModifyingAnExpiredUnit(testBloodUnit, ModifySettings, loggedUser,
                    overrideAction));
            responses.Add(businessRules.BR26_42BiohazardousUnit(testBloodUnit, loggedUser, overrideAction));
            responses.Add(businessRules.BR26_07ModifyUnitNeedingConfirmation(testBloodUnit));
           
            return responses;
        }

        /// <summary>
        /// Creates the insert step for the modification record.
        /// </summary>
        /// <returns></returns>
        protected TransactionStep CreateNewModification()
        {
            // The table is built with false here and with true in the update builder below. Both
            // fill their single row through LoadDataRowFromThis.
            DataTable dt = ModificationService.GetEmptyModificationTable(false);
            dt.Rows.Add(LoadDataRowFromThis(dt.NewRow()));
            return new TransactionStep("dbo.spInsertModification", dt);
        }


        /// <summary>
        /// Update an existing modification.
        /// </summary>
        /// <returns></returns>
        protected TransactionStep CreateUpdateModification()
        {
            // This builds the same row as the insert, but in the table shape requested with true,
            // and sends it to the update procedure.
            DataTable dt = ModificationService.GetEmptyModificationTable(true);
            dt.Rows.Add(LoadDataRowFromThis(dt.NewRow()));
            return new TransactionStep("dbo.spUpdateModification", dt);
        }

        /// <summary>
        /// Creates the insert step for a modification source record.
        /// </summary>
        /// <returns>A Transaction step configured for a Modification Source Unit record.</returns>
        protected TransactionStep CreateNewModificationSource(ModifySourceUnit sourceUnit)
        {
            // The source unit fills its own row first. ModificationGuid is stamped afterwards, so
            // it overwrites any value the source wrote and ties the row to this controller's
            // modification.
            var modSourceTable = ModificationService.GetEmptyModificationSourceTable(false);
            var newModST = sourceUnit.LoadDataRowFromThis(modSourceTable.NewRow());
            newModST.SetColumnValue("ModificationGuid", ModificationGuid);
            modSourceTable.Rows.Add(newModST);
            
            return new TransactionStep("dbo.spInsertModificationSource", modSourceTable);
        }

        /// <summary>
        /// Only the key, the status and RowVersion are sent. setActive true writes an active status
        /// and false writes an inactive one.
        /// </summary>
        protected TransactionStep CreateUpdateModificationSource(ModificationSourceModel sourceUnit, bool setActive)
        {
            var modSourceTable = ModificationService.GetEmptyModificationSourceTable(true);
            var newModSourceTubeRow = modSourceTable.NewRow();

            newModSourceTubeRow.SetColumnValue("ModificationSourceGuid", sourceUnit.ModificationSourceGuid);
            newModSourceTubeRow.SetColumnValue("RecordStatusCode", Utility.GetRecordStatusCodeCharFromBoolean(setActive));
            newModSourceTubeRow.SetColumnValue("RowVersion", sourceUnit.RowVersion);
            modSourceTable.Rows.Add(newModSourceTubeRow);
            return new TransactionStep("dbo.spUpdateModificationSource", modSourceTable);
        }

        /// <summary>
        /// TargetUnits must not be empty, because First() throws InvalidOperationException on an
        /// empty list. The product shipper lookup must return at least one row, or Rows[0] throws.
        /// </summary>
        protected TransactionStep CreateNewShipmentStep()
        {
            //Product of the first target unit
            var selectedBloodProductGuid = TargetUnits.First().TargetBloodProduct.BloodProductGuid;
            //Supplier of the first target unit's incoming shipment
            var selectedLocalSupplierGuid = TargetUnits.First().NewUnit.IncomingShipment.LocalSupplierGuid;

            //To hook up the supplier, we need a product shipper record!
            var psTable = DAL.ProductShipper.GetProductShipperByLocalSupplier(selectedBloodProductGuid, selectedLocalSupplierGuid);

            //This is the product shipper guid really needed for the unit's newShipment object
            Guid psGuid = psTable.Rows[0].GetColumnValue<Guid>("ProductShipperGuid");

            var newShipmentTable = ModificationService.GetEmptyShipmentTable();
            DataRow drNewShipment = newShipmentTable.NewRow();

            drNewShipment.SetColumnValue("ProductShipperGuid", psGuid);
            //There is no invoice for a modification
            drNewShipment.SetColumnValue("InvoiceNumber", "@" + DateTime.Now.ToString("yyMMddhhmmss"));
            drNewShipment.SetColumnValue("LocalSupplierGuid", selectedLocalSupplierGuid);
            drNewShipment.SetColumnValue("ShipmentDate", ModifySettings.ModificationDateTime);
            drNewShipment.SetColumnValue("DivisionCode", LogonUser.LogonUserDivisionCode);
            drNewShipment.SetColumnValue("ShipmentDirection", Utility.GetShipmentDirectionFromEnum(ShipmentDirection.Incoming));
            //The same key is used for the blood unit shipment records.
            drNewShipment.SetColumnValue("ShipmentGuid", NewShipmentGuid);
            // The new shipment is stored with the Modified record status, not Active.
            drNewShipment.SetColumnValue("RecordStatusCode", Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Modified));
            
            newShipmentTable.Rows.Add(drNewShipment);

            return new TransactionStep("dbo.spInsertShipment", newShipmentTable);
        }
        
        /// <summary>
        /// Builds supply records from value objects assigned to a target unit.
        /// </summary>
        /// <param name="target">.  The unit who's products are used to relate to modificaitons.</param>
        /// <returns></returns>
        protected virtual TransactionStep CreateNewSupplyRecordsForTarget(BaseTargetUnit target)
        {
            // Each supply in the target's list gets one row. The container and SCD wafer are added
            // after them, and each row gets a freshly generated ModificationSupplyGuid.
            DataTable newSupplyResultTable = ModificationService.GetEmptyModificationSupplyTable(false);
            
            //Loop through all supplies assigned via the modificationTargetUnit
            foreach (Supply supply in target.SupplyList)
            {
                newSupplyResultTable.Rows.Add(BuildNewSupplyRecord(
                    newSupplyResultTable.NewRow(), supply.SupplyGuid, target.ModificationTargetGuid));
            }
            //Container and SCD wafer are only recorded when selected.
            if (target.Container.SupplyGuid != Guid.Empty) 
            {
                newSupplyResultTable.Rows.Add(BuildNewSupplyRecord(
                    newSupplyResultTable.NewRow(), target.Container.SupplyGuid, target.ModificationTargetGuid));
            }
            if (target.SCDWafer.SupplyGuid != Guid.Empty)
            {
                newSupplyResultTable.Rows.Add(BuildNewSupplyRecord(
                    newSupplyResultTable.NewRow(), target.SCDWafer.SupplyGuid, target.ModificationTargetGuid));
            }
            return new TransactionStep("dbo.spInsertModificationSupply", newSupplyResultTable);
        }

        /// <summary>
        /// Each piece of equipment on the target gets one Active row with a new
        /// ModificationEquipmentGuid. An empty equipment list still returns a step, with no rows.
        /// </summary>
        protected virtual TransactionStep CreateNewEquipimentRecordsForTarget(BaseTargetUnit target)
        {
            DataTable equipmentTable = ModificationService.GetEmptyModificationEquipmentTable(false);
            foreach (var equipment in target.EquipmentList)
            {
                var row = equipmentTable.NewRow();
                row.SetColumnValue("ModificationTargetGuid", target.ModificationTargetGuid);
                row.SetColumnValue("EquipmentGuid", equipment.EquipmentGuid);
                row.SetColumnValue("ModificationEquipmentGuid", Guid.NewGuid());
                row.SetColumnValue("RecordStatusCode", Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active));
                equipmentTable.Rows.Add(row);
            }
            return new TransactionStep("dbo.spInsertModificationEquipment", equipmentTable);
        }

        /// <summary>
        /// Builders a new supply record.
        /// </summary>
        /// <param name="drNew">Data row to set as new record.</param>
        /// <param name="supplyGuid">SupplyGuid to attach to TargetUnit as a new Modification supply record.</param>
        /// <param name="targetGuid">ModificationTargetGuid to attach to drNew</param>
        /// <returns></returns>
        protected DataRow BuildNewSupplyRecord(DataRow drNew, Guid supplyGuid, Guid targetGuid)
        {
            // The caller passes a row created from the target supply table, and this method fills
            // it. The status is set from true, so the supply record is Active.
            drNew.SetColumnValue("ModificationTargetGuid", targetGuid);
                    drNew.SetColumnValue("SupplyGuid", supplyGuid);
                    drNew.SetColumnValue("ModificationSupplyGuid", Guid.NewGuid());
                    drNew.SetColumnValue("RecordStatusCode", Utility.GetRecordStatusCodeCharFromBoolean(true));
            return drNew;
        }

        /// <summary>
        /// Create insert trasaction for a new workload event record for the specified unit.
        /// </summary>
        /// <param name="bloodUnitGuid"></param>
        /// <returns>A database step with content filled for the input parameters.</returns>
        protected TransactionStep CreateWorkloadForUnit(Guid bloodUnitGuid)
        {
            // A single guid is wrapped in an array so the shared workload generator can be used.
            // The derived controller's WorkloadCode selects the workload.
            var targetBloodUnitGuids = new[] { bloodUnitGuid };
            var workload = WorkloadEvent.GenerateWorkloadData(WorkloadCode, 
                targetBloodUnitGuids, WorkloadTransactionType.Unit, false);
            return new TransactionStep("dbo.spInsertWorkloadEvents", workload);
        }

        /// <summary>
        /// Creates an HL7 BPS message log record for every patient assignment on the
        /// source units.
        /// </summary>
        /// <returns></returns>
        protected TransactionStep CreateBCEStatusUpdate()
        {
            // The table has no columns until the first usable message arrives. Each message is
            // built as Released for one source unit and patient pair, and its schema is cloned
            // once.
            var hl7MessageLogTable = new DataTable();

            #region Source Unit Loop
            foreach (ModifySourceUnit sourceUnit in SourceUnits)
            {
                #region Patient Assignment Loop
                //Only the source units are sent.
                foreach (var assignment in sourceUnit.SourceUnitPatientAssignmentDetails)
                {
                    var t = VbecsBpsMessage.ConstructMessage(sourceUnit.BloodUnitGuid,
                                                                            assignment.PatientGuid,
                        assignment.OrderedComponentGuid, string.Empty, HL7BPDispenseStatus.Released, false);
                    
                    // Only a message that came back as exactly one row is copied. Any other row
                    // count is skipped, so a pair can produce no log entry.
                    if (t.Rows.Count == 1)
                    {
                        if (hl7MessageLogTable.Columns.Count == 0)
                        {
                            hl7MessageLogTable = t.Clone();
                        }
                        hl7MessageLogTable.Rows.Add(t.Rows[0].ItemArray);
                    }
                }
                #endregion
            }
            #endregion

            return new TransactionStep("dbo.spHL7InsertMessageLog", hl7MessageLogTable);
        }

        /// <summary>
        /// As with source records, ModificationGuid is stamped after the target fills its row, so
        /// the target is linked to this controller's modification.
        /// </summary>
        protected TransactionStep CreateNewModificationTarget(BaseTargetUnit targetUnit)
        {
            var mtTable = ModificationService.GetEmptyModificationTargetTable(false);
            var newMTRow = targetUnit.LoadDataRowFromThis(mtTable.NewRow());
            newMTRow.SetColumnValue("ModificationGuid", ModificationGuid);
            mtTable.Rows.Add(newMTRow);
            return new TransactionStep("dbo.spInsertModificationTarget", mtTable);
        }

        /// <summary>
        /// Unlike the insert, ModificationGuid is not stamped here. The row carries only what the
        /// target's LoadDataRowFromThis writes.
        /// </summary>
        protected TransactionStep CreateUpdateModificationTarget(BaseTargetUnit targetUnit)
        {
            var mtTable = ModificationService.GetEmptyModificationTargetTable(true);
            var newMTRow = targetUnit.LoadDataRowFromThis(mtTable.NewRow());
            mtTable.Rows.Add(newMTRow);
                
            return new TransactionStep("dbo.spUpdateModificationTarget", mtTable);
        }

        /// <summary>
        /// The target's shipment row is linked to NewShipmentGuid, which is the same key
        /// CreateNewShipmentStep writes.
        /// </summary>
        protected TransactionStep CreateNewBloodUnitShipmentForTarget(BaseTargetUnit targetUnit)
        {
            var buShipTable = ModificationService.GetEmptyBloodUnitShipmentTable();
            buShipTable.Rows.Add(targetUnit.LoadBloodUnitShipmentInformation(buShipTable.NewRow(), NewShipmentGuid));
            return new TransactionStep("dbo.spInsertBloodUnitShipment", buShipTable);
        }

        /// <summary>
        /// The pairs of methods that follow differ only in the flag passed to the schema getter and
        /// in the insert or update procedure. The target unit fills the single row in both.
        /// </summary>
        protected TransactionStep CreateNewBloodUnitForTarget(BaseTargetUnit targetUnit)
        {
            var buTable = DAL.BloodUnit.GetEmptyBloodUnitTableSchema(false);
            buTable.Rows.Add(targetUnit.LoadBloodUnitInformation(buTable.NewRow()));
            return new TransactionStep("dbo.spInsertBloodUnit", buTable);
        }

        protected TransactionStep CreateUpdateBloodUnitForTarget(BaseTargetUnit targetUnit)
        {
            var buTable = DAL.BloodUnit.GetEmptyBloodUnitTableSchema(true);
            buTable.Rows.Add(targetUnit.LoadBloodUnitInformation(buTable.NewRow()));
            return new TransactionStep("dbo.spUpdateBloodUnit", buTable);
        }

        protected TransactionStep CreateNewBloodUnitMediaForTarget(BaseTargetUnit targetUnit)
        {
            var bumTable = DAL.BloodUnitMedia.GetEmptyBloodUnitMediaTableSchema(false);
            bumTable.Rows.Add(targetUnit.LoadBloodUnitMediaInformation(bumTable.NewRow()));
            return new TransactionStep("dbo.spInsertBloodUnitMedia", bumTable);
        }

        protected TransactionStep CreateUpdateBloodUnitMediaForTarget(BaseTargetUnit targetUnit)
        {
            var bumTable = DAL.BloodUnitMedia.GetEmptyBloodUnitMediaTableSchema(true);
            bumTable.Rows.Add(targetUnit.LoadBloodUnitMediaInformation(bumTable.NewRow()));
            return new TransactionStep("dbo.spUpdateBloodUnitMedia", bumTable);
        }

        protected TransactionStep CreateNewBloodUnitFinanceForTarget(BaseTargetUnit targetUnit)
        {
            var bufTable = DAL.BloodUnitFinance.GetEmptyBloodUnitFinanceTableSchema(false);
            bufTable.Rows.Add(targetUnit.LoadBloodUnitFinanceInformation(bufTable.NewRow()));
            return new TransactionStep("dbo.spInsertBloodUnitFinance", bufTable);
        }

        protected TransactionStep CreateUpdateBloodUnitFinanceForTarget(BaseTargetUnit targetUnit)
        {
            var bufTable = DAL.BloodUnitFinance.GetEmptyBloodUnitFinanceTableSchema(true);
            bufTable.Rows.Add(targetUnit.LoadBloodUnitFinanceInformation(bufTable.NewRow()));
            return new TransactionStep("dbo.spUpdateBloodUnitFinance", bufTable);
        }

        protected TransactionStep CreateNewBloodUnitStatusForTarget(BaseTargetUnit targetUnit)
        {
            var busTable = DAL.BloodUnitStatus.GetEmptyBloodUnitStatusTableSchema(false);
            busTable.Rows.Add(targetUnit.LoadBloodUnitStatusInformation(busTable.NewRow()));
            return new TransactionStep("dbo.spInsertBloodUnitStatus", busTable);
        }

        protected TransactionStep CreateUpdateBloodUnitStatusForTarget(BaseTargetUnit targetUnit)
        {
            var busTable = DAL.BloodUnitStatus.GetEmptyBloodUnitStatusTableSchema(true);
            busTable.Rows.Add(targetUnit.LoadBloodUnitStatusInformation(busTable.NewRow()));
            return new TransactionStep("dbo.spUpdateBloodUnitStatus", busTable);
        }

        /// <summary>
        /// Example: if label verification failed, or CarryoverPatientAssignment.BloodUnitGuid is
        /// empty, EmptyStep is returned and no ordered unit row is built.
        /// </summary>
        protected TransactionStep CreateNewAssignmentForTarget(BaseTargetUnit targetUnit)
        {
            var ouRecord = ModificationService.GetEmptyOrderedUnitTableForInsert();

            //Only perform assignment if accepting the segment/unit was successful
            //and a carryover assignment was chosen.
            if (targetUnit.LabelVerificationFailed || CarryoverPatientAssignment.BloodUnitGuid == Guid.Empty)
            {
                return TransactionStep.EmptyStep;
            }

            // Both lookups use First(), so the carryover unit must be one of SourceUnits and must
            // list the chosen patient. Otherwise InvalidOperationException is thrown.
            var assignmentOrderTable = SourceUnits.First(x => x.BloodUnitGuid == CarryoverPatientAssignment.BloodUnitGuid);

            var assignment = assignmentOrderTable.SourceUnitPatientAssignmentDetails.First(x => x.PatientGuid == CarryoverPatientAssignment.AssignmentData.PatientGuid);
                
            var newRow = ouRecord.NewRow();
                newRow.SetColumnValue("OrderedUnitGuid", Guid.NewGuid());
                newRow.SetColumnValue("OrderedComponentGuid", assignment.OrderedComponentGuid);
            // An empty OrderedTestGuid is passed as null rather than written as an empty guid.
            newRow.SetColumnValue("OrderedTestGuid", assignment.OrderedTestGuid == Guid.Empty ? null : (object)assignment.OrderedTestGuid);
            // The new assignment points at the target unit but copies its order, selection,
            // crossmatch and status values from the source assignment.
            newRow.SetColumnValue("BloodUnitGuid", targetUnit.TargetBloodUnitGuid);
            newRow.SetColumnValue("SelectedDate", assignment.SelectedDate);
            newRow.SetColumnValue("SelectedTechId", assignment.SelectedTechId);
            newRow.SetColumnValue("CrossmatchRequiredIndicator", assignment.CrossmatchRequiredIndicator);
            // Crossmatch date, result and tech are copied only when a crossmatch tech id is
            // recorded. Otherwise those columns keep their row defaults.
            if (!string.IsNullOrEmpty(assignment.CrossmatchTechId))
            {
                newRow.SetColumnValue("CrossmatchDate", assignment.CrossmatchDate);
                newRow.SetColumnValue("CrossmatchResultCode", assignment.CrossmatchResultCode);
                newRow.SetColumnValue("CrossmatchTechId", assignment.CrossmatchTechId);
            }
            newRow.SetColumnValue("RecordStatusCode", assignment.RecordStatusCode);
            newRow.SetColumnValue("DivisionCode", assignment.DivisionCode);
            ouRecord.Rows.Add(newRow);

            var step = new TransactionStep("dbo.spInsertOrderedUnit", ouRecord);

            return step;
        }

        /// <summary>
        /// Create DB Call to close any other assignments on the source unit that match the patient on the target assignment.
        /// </summary>
        /// <param name="sourceUnit">The unit to release patient assignments for</param>
        /// <param name="patientGuidToKeep">The Patient to do not release the assigment for</param>
        /// <returns>The db call for spReleaseOrderedUnitsByBloodUnit with all assignments for the patient on the source unit</returns>
        protected TransactionStep CreateAssignmentReleaseForSourceUnit(ModifySourceUnit sourceUnit, Guid patientGuidToKeep)
        {
            // This builds one row per source assignment, skipping any assignment whose patient
            // matches patientGuidToKeep. Passing Guid.Empty skips only assignments that have an
            // empty patient guid. No assignments yields a step with an empty table.
            var releaseAssignmentData = OrderedUnit.GetEmptyOrderedUnitDataTable();

            //Create one release per assignment, excluding the carry over assignment.
            foreach (var assignment in sourceUnit.SourceUnitPatientAssignmentDetails)
            {
                //If we have the matching patient to keep then skip this patient
                if (assignment.PatientGuid == patientGuidToKeep)
                    continue;

                //Create and populate the row for the database.
                var releaseRecord = releaseAssignmentData.NewRow();
                // Each row names the source unit and, through RowVersion, the specific assignment
                // version being released. The release tech and date come from the modification
                // settings.
                releaseRecord["BloodUnitGuid"] = sourceUnit.BloodUnitGuid;
                releaseRecord["ReleaseTechId"] = ModifySettings.ModificationTechId;
                releaseRecord["ReleaseDate"] = ModifySettings.ModificationDateTime;
                releaseRecord["LastUpdateUser"] = LogonUser.LogonUserName;
                releaseRecord["RowVersion"] = assignment.RowVersion;
                releaseRecord["DivisionCode"] = LogonUser.LogonUserDivisionCode;
                //Add this release record to the data table
                releaseAssignmentData.Rows.Add(releaseRecord);
            }

            //Create a new step using the releases table
            return new TransactionStep("dbo.spReleaseOrderedUnitsByBloodUnit", releaseAssignmentData);
        }
        #endregion
        #region PatientAssignment
        /// <summary>
        /// Holds the source unit and patient chosen for carryover. An empty BloodUnitGuid means
        /// that no carryover was selected.
        /// </summary>
        public class PatientAssignment
        {
            public Guid BloodUnitGuid { get; set; }

            /// <summary>
            /// The default is a new empty instance, so AssignmentData is not null before a patient
            /// is chosen.
            /// </summary>
            public GetBloodUnitAssignedPatientSpecimensDao AssignmentData { get; set; } = new GetBloodUnitAssignedPatientSpecimensDao();
        }
        #endregion
    }
}
