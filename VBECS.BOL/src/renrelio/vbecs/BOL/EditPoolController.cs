/*
 * Reloads a saved pooled-unit modification, lets the user change its source units, equipment and
 * supplies, and saves only what differs from the original as one transaction. LoadPreviousPool
 * must run first. It fills the Original* lists and creates PooledUnit, which validation,
 * broken-rule setup, recalculation and saving all read. Validation adds edit-specific checks on
 * top of the base controller's rules. PoolUnits recalculates the pooled unit's properties from the
 * current source units. Save compares the current state with the originals to insert added
 * records, retire removed ones, and update only the target tables whose values changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Extensions;
using renrelio.vbecs.BOL.Models.Modify;
using renrelio.vbecs.BOL.Models;
using dao = renrelio.vbecs.DAL.ModificationService;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// The originals loaded by LoadPreviousPool (source units, unit guids, equipment, supplies,
    /// RowVersion) are the baseline that IsDirty, RemoveUnitFromPool and every save step compare
    /// against.
    /// </summary>
    public class EditPoolController : PoolController
    {
        /// <summary>
        /// No pool exists after construction; PooledUnit stays unset until LoadPreviousPool runs.
        /// </summary>
        public EditPoolController(ModificationSettings modifySettings)
            : base(modifySettings)
        {

        }

        /// <summary>
        /// Requires a modification row with code "P" or "U" for the pooled unit, at least one
        /// target row, and a divSettings entry with the same modification code; First throws
        /// InvalidOperationException if any of these is missing.
        /// </summary>
        public void LoadPreviousPool(Guid pooledUnitGuid, IList<ProductModificationParameter> divSettings)
        {
            System.Data.DataTable modifications = dao.GetModificationsByTargetBloodUnitGuid(pooledUnitGuid);
            // Only the first "P" or "U" row is used when several exist.
            ModificationModel modificationData = (from ModificationModel x in modifications.ToList<ModificationModel>()
                                                  where x.ProductModificationCode == "P" || x.ProductModificationCode == "U"
                                                  select x).First();
            // These loaded source units are kept unchanged, so saving can tell which original
            // units were later dropped.
            OriginalPoolSourceUnits = dao.GetSourceUnitsForModification(modificationData.ModificationGuid).ToList<ModificationSourceModel>();
            // Only the first target of the modification becomes the pooled unit.
            ModificationTargetModel modificationTargetData = (from ModificationTargetModel x in dao.GetTargetUnitsForModification(modificationData.ModificationGuid).ToList<ModificationTargetModel>()
                                                              select x).First();
            // ModificationGuid and RowVersion identify the row being edited; LoadDataRowFromThis
            // writes RowVersion back out when the record is saved.
            ModificationGuid = modificationData.ModificationGuid;
            RowVersion = modificationData.RowVersion;
            // Date, method and weld flag come from the saved modification, not from the settings
            // passed to the constructor.
            ModifySettings.ModificationDateTime = modificationData.ModificationDate;
            ModifySettings.ModificationMethod = Utility.GetModificationMethodEnumFromString(modificationData.ModificationMethodCode);
            ModifySettings.WeldCompleteIndicator = modificationData.WeldIndicator;
            // Finds the division's parameter for the saved modification code, so the rules and
            // costs of the original modification type apply.
            ModifySettings.Modification = (from ProductModificationParameter x in divSettings
                                           where x.ProductModificationCode.Equals(modificationData.ProductModificationCode)
                                           select x).First();
            // The saved cost replaces the parameter's cost, so CalculatePooledProperties adds the
            // cost recorded with the pool.
            ModifySettings.Modification.ProductModificationCost = modificationData.ModificationCost;

            foreach (ModificationSourceModel sourceUnit in OriginalPoolSourceUnits)
            {
                // Each original source keeps its ModificationSourceGuid and RowVersion, so its
                // existing record can be updated later instead of inserted again.
                ModifySourceUnit newMSU = new ModifySourceUnit(sourceUnit.SourceBloodUnitGuid);
                newMSU.ModificationSourceGuid = sourceUnit.ModificationSourceGuid;
                newMSU.RowVersion = sourceUnit.RowVersion;
                PoolingUnits.Add(newMSU);
                // The blood unit guid is recorded separately from PoolingUnits, so the original
                // membership survives later removals.
                OriginalPoolingBloodUnitGuids.Add(sourceUnit.SourceBloodUnitGuid);
            }

            // Created only after PoolingUnits is filled; the equipment and supply lookups below
            // need its ModificationTargetGuid.
            PooledUnit = new EditedPoolTargetUnit(modificationTargetData, ModifySettings,
                TargetBloodProducts, SmallestExpirationDate);

            OriginalPoolEquipment = dao.GetModificationEquipment(PooledUnit.ModificationTargetGuid).ToList<ModifiedEquipmentModel>();

            // Every saved equipment item is placed in the pooled unit's list, so the user starts
            // from the original selection.
            foreach (ModifiedEquipmentModel equipment in OriginalPoolEquipment)
            {
                Equipment newE = new Equipment(equipment.EquipmentGuid);
                PooledUnit.EquipmentList.Add(newE);
            }

            OriginalPoolSupplies = dao.GetModificationSupplies(PooledUnit.ModificationTargetGuid).ToList<ModifiedSupplyModel>();

            // Supplies are sorted into three places. An SCD wafer or a container goes into its own
            // slot, and a later one of the same kind replaces an earlier one. Every other supply
            // goes into SupplyList. The save steps check all three places.
            foreach (ModifiedSupplyModel supply in OriginalPoolSupplies)
            {
                Supply newS = new Supply(supply.SupplyGuid);
                if (newS.SupplyType.IsSCDWafer)
                    PooledUnit.SCDWafer = newS;
                else if (newS.SupplyType.IsContainer)
                    PooledUnit.Container = newS;
                else
                    PooledUnit.SupplyList.Add(newS);
            }

            // The handler is attached only once the unit is fully loaded.
            PooledUnit.ValidInvalidChanged += new EventHandler(HandleModifiedUnitStateChange);
        }

        /// <summary>
        /// An is editing pool value for result filtering and business rule validation.
        /// </summary>
        public override bool IsEditPool
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Validates the provided blood unit during pool editing.
        /// </summary>
        /// <param name="testBloodUnit">Blood unit to test.</param>
        /// <param name="loggedUser">The currently logged in <see cref="VbecsUser"/>.</param>
        /// <param name="overrideAction">The overriden action to be taken when a single use rule is not observed.</param>
        /// <param name="releaseSourceUnitAction">The action to be taken when a source unit must be released.</param>
        public override List<IModifyRuleResponse> ValidateBusinessRules(BloodUnit testBloodUnit, VbecsUser loggedUser, Action<IModifyRuleResponse> overrideAction, Action<IModifyRuleResponse> releaseSourceUnitAction)
        {
            // Checks run in this order: duplicate, original unit, base rules, no pool yet, abort
            // from base, then the edit-only checks.
            List<IModifyRuleResponse> response = new List<IModifyRuleResponse>();

            // A unit that is already in the current pool aborts at once, so the same unit cannot
            // be added twice.
            if (PoolingUnits.Exists(x => x.BloodUnitGuid.Equals(testBloodUnit.BloodUnitGuid)))
            {
                response.Add(new AbortResponse(StrRes.InfoMsg.WorklistBuilder.UnitAlreadyAdded(testBloodUnit.EyeReadableUnitId, testBloodUnit.FullProductCode)));
                return response;
            }

            // Units of the original pool that are not in it now pass with no checks, so they can
            // be removed and added back without hitting rules that would now reject them.
            if (IsOriginalPoolingUnit(testBloodUnit.BloodUnitGuid))
            {
                return response;
            }

            // The base results replace the empty list; any override or continue responses they
            // hold are kept and returned.
            response = base.ValidateBusinessRules(testBloodUnit, loggedUser, overrideAction, releaseSourceUnitAction);

            // Before a pool is loaded, only the base rules apply.
            if (PooledUnit == null)
            {
                return response;
            }

            // An abort from the base rules stops here, so the edit-only checks never run on a unit
            // that is already rejected.
            if (response.Any(x => x is AbortResponse))
            {
                return response;
            }

            response.AddRange(ValidateAddingPoolUnit(testBloodUnit, overrideAction));
            return response;
        }

        /// <summary>
        /// Validates adding the provided blood unit to the pool.
        /// </summary>
        /// <param name="addingUnit">The bloodunit attempting to be added to the processing worklist.</param>
        /// <param name="overrideAction">The action to be invoked if user shall be prompted to override a broken rule.</param>
        /// <returns>List of IModifiedRuleResponse objects detailing the results of the validation.</returns>
        protected List<IModifyRuleResponse> ValidateAddingPoolUnit(BloodUnit addingUnit, Action<IModifyRuleResponse> overrideAction)
        {
            // An abort from the base checks is returned without the target-product and pool checks
            // below.
            List<IModifyRuleResponse> response = base.ValidateAddingPoolUnit(addingUnit, overrideAction);

            if (response.Any(x => x is AbortResponse))
            {
                return response;
            }

            // Appends the new unit's product guid to the current source product list, e.g. "a,b"
            // becomes "a,b,c", and asks which target products that mix would produce.
            string existingSourceUnitguids = SourceBloodProductGuidsCsv + "," + addingUnit.BloodProductGuid.ToString();
            IList<GetTargetProductsDao> targetProducts = GetTargetBloodProducts(existingSourceUnitguids);

            // If the pooled unit's current product is not among those targets, adding the unit
            // would change the pool's product, and the add aborts.
            if (!targetProducts.Any(x => x.BloodProductGUID.Equals(PooledUnit.NewUnit.BloodProductGuid)))
            {
                response.Add(new AbortResponse(StrRes.ValidMsg.UC024.BR28AddingUnitWillChangeTarget(addingUnit.EyeReadableUnitId, addingUnit.ProductType.ProductTypeText)));
            }

            // The pool-rule response is added even after a target-product abort, so both results
            // can reach the caller; it is added only when the pool already has units.
            if (PoolingUnits.Count > 0)
            {
                response.Add(ValidatePoolRules(addingUnit, overrideAction));
            }

            return response;
        }

        /// <summary>
        /// Gets updated status of the given <see cref="PoolController"/>.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                // Dirty when an original unit is gone or the count differs. Original {A,B,C} with
                // current {A,B,D} gives 2≠3, so dirty. Current {A,B,C} gives 3=3 for both counts,
                // so clean. Because duplicates are rejected, equal counts mean no additions.
                return RemainingOriginalUnitGuids.Count != OriginalPoolingBloodUnitGuids.Count ||
                    PoolingUnits.Count != OriginalPoolingBloodUnitGuids.Count;
            }
        }

        public override void AddUnitToPool(ModifySourceUnit addingUnit)
        {
            // Marks re-added originals, so saving creates source records only for units that were
            // never in the saved pool.
            addingUnit.OriginalPoolingUnitIndicator = this.IsOriginalPoolingUnit(addingUnit.BloodUnitGuid);
            base.AddUnitToPool(addingUnit);
        }

        /// <summary>
        /// Recomputed on every read by scanning PoolingUnits, so the result always reflects the
        /// current pool; the order follows the original list.
        /// </summary>
        private List<Guid> RemainingOriginalUnitGuids
        {
            get
            {
                List<Guid> remainingGuidsFromOriginal = new List<Guid>();
                foreach (Guid originalGuid in OriginalPoolingBloodUnitGuids)
                {
                    if (PoolingUnits.Any(x => (x.BloodUnitGuid == originalGuid)))
                    {
                        remainingGuidsFromOriginal.Add(originalGuid);
                    }
                }

                return remainingGuidsFromOriginal;
            }
        }

        public override void RemoveUnitFromPool(Guid removingUnitGuid)
        {
            // At least one original unit must stay. With originals {A,B} and A already removed,
            // removing B throws. Units that were added during the edit can always be removed here.
            if (OriginalPoolingBloodUnitGuids.Contains(removingUnitGuid) && RemainingOriginalUnitGuids.Count == 1)
            {
                throw new BusinessObjectException(StrRes.SysErrMsg.UC024.CannotRemoveAllOriginalUnits().ResString);
            }
            base.RemoveUnitFromPool(removingUnitGuid);
        }

        /// <summary>
        /// Finalizes the pool and prepares it for saving.
        /// </summary>
        public override void PoolUnits()
        {
            // Fewer than two units is rejected with an exception before anything is recalculated.
            if (PoolingUnits.Count < 2)
            {
                throw new BusinessObjectException("Invalid pooling attempt.  A pool must contain at least two units.");
            }

            ((EditedPoolTargetUnit)this.PooledUnit).SetSmallestSourceExpirationDate(SmallestExpirationDate);
            // Runs after SetSmallestSourceExpirationDate, because CalculatePooledProperties copies
            // the pooled unit's CalculatedTargetExpirationDate onto the new unit.
            this.CalculatePooledProperties();
            this.PooledUnit.UnitVolumeChanged += new EventHandler(this.PoolUnitVolumeChanged);
        }

        /// <summary>
        /// Calculates the volume and other properties of the <see cref="PooledUnit"/>.
        /// </summary>
        protected override void CalculatePooledProperties()
        {
            // Every value written here is later compared with PreEditUnit by the Is*Dirty
            // properties to decide which target tables are saved.
            this.PooledUnit.NewUnit.BloodUnitMedia.UnitExpirationDate = this.PooledUnit.CalculatedTargetExpirationDate;
            PooledUnit.NewUnit.BloodUnitStatus.BiohazardousWarningIndicator = PoolsIsBiohazardous;
            PooledUnit.NewUnit.BloodUnitMedia.ContaminatedWithRBC = PoolHasRbcContamination;
            PooledUnit.NewUnit.BloodUnitMedia.IsCMVNegative = PoolIsCmvNegative;
            SetCalculatedPoolAboRh();
            PooledUnit.NewUnit.OriginalVolume = this.VolumeOfSourceUnits;
            // Unit cost is the source units' cost plus the modification cost, e.g. 250 + 20 = 270.
            PooledUnit.NewUnit.BloodUnitFinance.UnitCost = this.UnitCostOfSourceUnits +
                ModifySettings.Modification.ProductModificationCost;
            PooledUnit.NewUnit.BloodUnitFinance.SpecialTestingCost = SpecialTestingCostOfSourceUnits;
        }

        protected IModifyRuleResponse ValidatePoolRules(BloodUnit addingUnit, Action<IModifyRuleResponse> expiredSourceUnitAction)
        {
            // Any base verdict other than continue is returned unchanged; the edit rules run only
            // on a continue.
            IModifyRuleResponse response = base.ValidatePoolRules(addingUnit, expiredSourceUnitAction);
            if (!(response is ContinueResponse))
            {
                return response;
            }

            // The new unit's directed donation type must equal the pooled unit's, or the add
            // aborts.
            if (addingUnit.DonationType.DirectedType != PooledUnit.NewUnit.DonationType.DirectedType)
            {
                return new AbortResponse(StrRes.InfoMsg.Common.Dynamic("You can only add new units of the same product type and donation type as the pooled unit."));
            }

            // Rule 25. A source unit expiring before the pooled unit requires an override.
            if (addingUnit.BloodUnitMedia.UnitExpirationDate < PooledUnit.NewUnit.BloodUnitMedia.UnitExpirationDate)
            {
                // Strictly earlier dates need the override: a unit expiring on day 3 into a pool
                // expiring on day 5 prompts it, and equal dates pass.
                return new OverrideResponse(expiredSourceUnitAction, StrRes.ValidMsg.UC024.BR25ExpirationDate(), ExceptionType.OverrideReason, addingUnit, ModifyBusinessRule.ExpirationDate);
            }

            return new ContinueResponse();
        }

        /// <summary>
        /// Saves the current <see cref="PooledUnit"/> and <see cref="PoolingUnits"/>.
        /// </summary>
        /// <param name="lastUpdateFunctionId">UpdateFunction to identify who is doing the update.</param>
        /// <returns>Returns true if the pool was saved.</returns>
        public override bool Save(UpdateFunction lastUpdateFunctionId)
        {
            // Stored before saving because PrepareAndSaveEditedPool builds its transaction with
            // this value.
            LastUpdateFunctionId = lastUpdateFunctionId;
            // A return value of 0 from the transactional call counts as a successful save;
            // anything else returns false and skips the carryover below.
            bool result = this.PrepareAndSaveEditedPool() == 0;

            if (!result)
            {
                return result;
            }

            // The carryover runs only when label verification passed and a carryover source unit
            // is set. It happens after the transaction has already committed, as a separate call.
            if (!PooledUnit.LabelVerificationFailed && CarryoverPatientAssignment.BloodUnitGuid != Guid.Empty)
            {
                foreach (ModifySourceUnit msu in PoolingUnits)
                {
                    if (msu.BloodUnitGuid != CarryoverPatientAssignment.BloodUnitGuid)
                    {
                        continue;
                    }

                    // Looks for the carryover patient's assignment on the matching source unit; if
                    // none exists, nothing is recorded for that unit.
                    Models.GetBloodUnitAssignedPatientSpecimensDao assignment = msu.SourceUnitPatientAssignmentDetails.FirstOrDefault(x => x.PatientGuid == CarryoverPatientAssignment.AssignmentData.PatientGuid);
                    if (assignment != null)
                    {
                        // Records a completed BCE dispense status against the pooled unit, using
                        // the source assignment's ordered component.
                        OrderedUnit.UpdateAndSaveBce(PooledUnit.TargetBloodUnitGuid, CarryoverPatientAssignment.AssignmentData.PatientGuid, assignment.OrderedComponentGuid, "", HL7BPDispenseStatus.Completed);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Initializes the broken rules for the inherited controller by designated it's form and rule set.
        /// </summary>
        /// <param name="formName">Form name broken rules apply to.</param>
        /// <param name="ruleSet">Rule set the broken rules apply to.</param>
        public override void SetInitialBrokenRules(string formName, string ruleSet)
        {
            // Both arguments are ignored; the form and rule set always come from BrokenRuleForm
            // and BrokenRuleSet.
            SetBrokenRules();
        }

        private void SetBrokenRules()
        {
            base.SetInitialBrokenRules(this.BrokenRuleForm, this.BrokenRuleSet);
            // PooledUnit gets its own rule set, "EditPoolModifiedUnit". It must already be loaded
            // or this line throws NullReferenceException, so broken rules can only be set up after
            // LoadPreviousPool.
            PooledUnit.SetInitialBrokenRules(this.BrokenRuleForm, "EditPoolModifiedUnit");
        }

        /// <summary>
        /// Initializes the broken rules for the primary modify rule set for the given form.
        /// </summary>
        /// <param name="formName">Form name broken rules apply to.</param>
        public override void SetInitialBrokenRules(string formName)
        {
            this.SetBrokenRules();
        }

        /// <summary>
        /// Gets the broken rule set relevant to this instance of the <see cref="PoolController"/>.
        /// </summary>
        protected override string BrokenRuleSet
        {
            get
            {
                return "EditPoolControl";
            }
        }

        /// <summary>
        /// Gets the available blood units to be used in this instance of the <see cref="PoolController"/>.
        /// </summary>
        /// <param name="includeAllStatus">A value indicating whether to include all statuses.</param>
        /// <param name="unitId">The specific blood unit id to include in the results.</param>
        /// <param name="productCode">The specific product code to include in the results.</param>
        /// <returns>DataTable of the blood units.</returns>
        public override DataTable GetModifiableBloodUnits(bool includeAllStatus, string unitId, string productCode)
        {
            // With no pool loaded, the search goes to dao.GetPooledBloodUnits and always passes
            // false in place of includeAllStatus. Once a pool is loaded, the base search supplies
            // the candidate units.
            if (PooledUnit == null)
            {
                return dao.GetPooledBloodUnits(false, unitId, productCode);
            }

            return base.GetModifiableBloodUnits(includeAllStatus, unitId, productCode);
        }

        /// <summary>
        /// Every step is queued into a single SprocTransaction and run in one call. The returned
        /// value decides success in Save.
        /// </summary>
        protected int PrepareAndSaveEditedPool()
        {
            SprocTransaction sprocHelper = new SprocTransaction(LastUpdateFunctionId);

            // The modification and target rows are updated first, before any assignment, source,
            // table, equipment or supply step.
            sprocHelper.AddStep(CreateUpdateModification(), true);
            sprocHelper.AddStep(CreateUpdateModificationTarget(PooledUnit), true);

            // Do not create an assignment, if verification is failed as it will set an Xmiit status to Allocated
            if (PooledUnit.LabelVerificationFailed)
            {
                // Failed verification releases the target unit's patient assignments instead of
                // creating one.
                sprocHelper.AddStep(CreateAssignmentReleaseForTargetUnit(PooledUnit, Guid.Empty), true);
            }
            else
            {
                // A new assignment step is added only when the carryover assignment does not
                // belong to the pooled unit's own blood unit.
                Guid patientGuidToKeep = CarryoverPatientAssignment.BloodUnitGuid == PooledUnit.NewUnit.BloodUnitGuid ?
                    CarryoverPatientAssignment.AssignmentData.PatientGuid : Guid.Empty;

                if (patientGuidToKeep == Guid.Empty)
                {
                    sprocHelper.AddStep(CreateNewAssignmentForTarget(PooledUnit), true);
                }
            }

            // Only units added during this edit get new source records; originals that are still
            // present keep their existing records.
            foreach (ModifySourceUnit newSource in PoolingUnits)
            {
                if (!newSource.OriginalPoolingUnitIndicator)
                {
                    sprocHelper.AddStep(CreateNewModificationSource(newSource), true);
                }
            }

            // Originals dropped from the pool have their existing source record updated, with
            // false passed to CreateUpdateModificationSource.
            foreach (ModificationSourceModel origSource in OriginalPoolSourceUnits)
            {
                if (!RemainingOriginalUnitGuids.Contains(origSource.SourceBloodUnitGuid))
                {
                    sprocHelper.AddStep(CreateUpdateModificationSource(origSource, false), true);
                }
            }

            // Each target table is updated only when its dirty check finds a difference from
            // PreEditUnit, so unchanged tables are left alone.
            if (IsBloodUnitDirty)
            {
                sprocHelper.AddStep(CreateUpdateBloodUnitForTarget(PooledUnit), true);
            }

            if (IsBloodUnitMediaDirty)
            {
                sprocHelper.AddStep(CreateUpdateBloodUnitMediaForTarget(PooledUnit), true);
            }

            if (IsBloodUnitFinanceDirty)
            {
                sprocHelper.AddStep(CreateUpdateBloodUnitFinanceForTarget(PooledUnit), true);
            }

            if (IsBloodUnitStatusDirty)
            {
                sprocHelper.AddStep(CreateUpdateBloodUnitStatusForTarget(PooledUnit), true);
            }

            // Equipment and supply insert and update steps are always queued, even when their
            // tables have no rows.
            sprocHelper.AddStep(CreateNewEquipimentRecordsForTarget(PooledUnit), true);
            sprocHelper.AddStep(CreateUpdateEquipimentRecordsForTarget(PooledUnit), true);

            sprocHelper.AddStep(CreateNewSupplyRecordsForTarget(PooledUnit), true);
            sprocHelper.AddStep(CreateUpdateSupplyRecordsForTarget(PooledUnit), true);

            // Exception records for supplies, expiration extension, label verification and source
            // units are written in the same transaction, followed by the BCE status update.
            sprocHelper.AddStep(CreateSupplyExceptions(PooledUnit), false);
            sprocHelper.AddStep(CreateExpirationExtensionException(PooledUnit), false);
            sprocHelper.AddStep(CreateLabelVerificationExceptions(PooledUnit), false);
            sprocHelper.AddStep(CreateSourceUnitExceptionsForModification(Exceptions), false);
            sprocHelper.AddStep(CreateBCEStatusUpdate(), true);

            StoredProcedure sp = new StoredProcedure();
            return sp.TransactionalGetValue(sprocHelper.SprocNames, sprocHelper.DataTables);
        }

        /// <summary>
        /// Only OriginalVolume is compared for the blood unit table. PooledUnit is cast to
        /// EditedPoolTargetUnit, the type LoadPreviousPool creates.
        /// </summary>
        private bool IsBloodUnitDirty
        {
            get
            {
                if (((EditedPoolTargetUnit)this.PooledUnit).PreEditUnit.OriginalVolume != this.PooledUnit.NewUnit.OriginalVolume)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Dirty when either special testing cost or unit cost differs from the value before the
        /// edit.
        /// </summary>
        private bool IsBloodUnitFinanceDirty
        {
            get
            {
                if (((EditedPoolTargetUnit)this.PooledUnit).PreEditUnit.BloodUnitFinance.SpecialTestingCost != this.PooledUnit.NewUnit.BloodUnitFinance.SpecialTestingCost)
                {
                    return true;
                }

                if (((EditedPoolTargetUnit)this.PooledUnit).PreEditUnit.BloodUnitFinance.UnitCost != this.PooledUnit.NewUnit.BloodUnitFinance.UnitCost)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Compares ABO, Rh, expiration date, CMV-negative status and RBC contamination; the first
        /// difference makes the media table dirty.
        /// </summary>
        private bool IsBloodUnitMediaDirty
        {
            get
            {
                if (((EditedPoolTargetUnit)this.PooledUnit).PreEditUnit.BloodUnitMedia.AboRh.Abo != this.PooledUnit.NewUnit.BloodUnitMedia.AboRh.Abo)
                {
                    return true;
                }

                if (((EditedPoolTargetUnit)this.PooledUnit).PreEditUnit.BloodUnitMedia.AboRh.RH != this.PooledUnit.NewUnit.BloodUnitMedia.AboRh.RH)
                {
                    return true;
                }

                if (((EditedPoolTargetUnit)this.PooledUnit).PreEditUnit.BloodUnitMedia.UnitExpirationDate != this.PooledUnit.NewUnit.BloodUnitMedia.UnitExpirationDate)
                {
                    return true;
                }

                if (((EditedPoolTargetUnit)this.PooledUnit).PreEditUnit.BloodUnitMedia.IsCMVNegative != this.PooledUnit.NewUnit.BloodUnitMedia.IsCMVNegative)
                {
                    return true;
                }

                if (((EditedPoolTargetUnit)this.PooledUnit).PreEditUnit.BloodUnitMedia.ContaminatedWithRBC != this.PooledUnit.NewUnit.BloodUnitMedia.ContaminatedWithRBC)
                {
                    return true;
                }

                return false;
            }
        }

        private bool IsBloodUnitStatusDirty
        {
            get
            {
                // A failed label verification forces a status update even when the biohazard flag
                // is unchanged.
                if (PooledUnit.LabelVerificationFailed)
                {
                    return true;
                }

                if (((EditedPoolTargetUnit)this.PooledUnit).PreEditUnit.BloodUnitStatus.BiohazardousWarningIndicator != this.PooledUnit.NewUnit.BloodUnitStatus.BiohazardousWarningIndicator)
                {
                    return true;
                }

                return false;
            }
        }

        protected override TransactionStep CreateNewSupplyRecordsForTarget(BaseTargetUnit targetUnit)
        {
            // The table from GetEmptyModificationSupplyTable(false) collects insert rows; supplies
            // already in the saved pool are skipped, so re-selected originals are not duplicated.
            DataTable supplyData = dao.GetEmptyModificationSupplyTable(false);

            foreach (Supply newSupply in targetUnit.SupplyList)
            {
                if (!OriginalPoolSupplies.Any(x => x.SupplyGuid == newSupply.SupplyGuid))
                {
                    supplyData.Rows.Add(BuildNewSupplyRecord(supplyData.NewRow(), newSupply.SupplyGuid, targetUnit.ModificationTargetGuid));
                }
            }

            // Container and SCD wafer are read as objects here, so both slots must be non-null
            // when saving.
            if (targetUnit.Container.SupplyGuid != Guid.Empty)
            {
                if (!OriginalPoolSupplies.Any(x => x.SupplyGuid == targetUnit.Container.SupplyGuid))
                {
                    supplyData.Rows.Add(BuildNewSupplyRecord(supplyData.NewRow(), targetUnit.Container.SupplyGuid, targetUnit.ModificationTargetGuid));
                }
            }

            if (targetUnit.SCDWafer.SupplyGuid != Guid.Empty)
            {
                if (!OriginalPoolSupplies.Any(x => x.SupplyGuid == targetUnit.SCDWafer.SupplyGuid))
                {
                    supplyData.Rows.Add(BuildNewSupplyRecord(supplyData.NewRow(), targetUnit.SCDWafer.SupplyGuid, targetUnit.ModificationTargetGuid));
                }
            }

            return new TransactionStep("dbo.spInsertModificationSupply", supplyData);
        }

        protected TransactionStep CreateUpdateSupplyRecordsForTarget(BaseTargetUnit targetUnit)
        {
            DataTable supplyData = dao.GetEmptyModificationSupplyTable(true);

            // An original supply is retired only if it appears nowhere: not in SupplyList, the
            // container slot or the wafer slot. With originals {S1,S2}, list {S1} and container
            // S3, S2 is marked Deleted here and S3 is inserted by CreateNewSupplyRecordsForTarget.
            foreach (ModifiedSupplyModel origPoolSupply in OriginalPoolSupplies)
            {
                if (!targetUnit.SupplyList.Any(x => x.SupplyGuid == origPoolSupply.SupplyGuid) &&
                    targetUnit.Container.SupplyGuid != origPoolSupply.SupplyGuid &&
                    targetUnit.SCDWafer.SupplyGuid != origPoolSupply.SupplyGuid)
                {
                    DataRow supplyRow = supplyData.NewRow();
                    supplyRow["ModificationSupplyGuid"] = origPoolSupply.ModificationSupplyGuid;
                    supplyRow["RecordStatusCode"] = Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Deleted);
                    // The stored RowVersion goes with each update row.
                    supplyRow["RowVersion"] = origPoolSupply.RowVersion;
                    supplyData.Rows.Add(supplyRow);
                }
            }

            return new TransactionStep("dbo.spUpdateModificationSupply", supplyData);
        }

        protected override TransactionStep CreateNewEquipimentRecordsForTarget(BaseTargetUnit targetUnit)
        {
            DataTable equipmentData = dao.GetEmptyModificationEquipmentTable(false);

            // Each newly chosen equipment item gets a freshly generated ModificationEquipmentGuid
            // and an Active status; originals that are still selected are skipped.
            foreach (Equipment newEquipment in targetUnit.EquipmentList)
            {
                if (!OriginalPoolEquipment.Any(x => x.EquipmentGuid == newEquipment.EquipmentGuid))
                {
                    DataRow equipmentRow = equipmentData.NewRow();
                    equipmentRow["ModificationEquipmentGuid"] = Guid.NewGuid();
                    equipmentRow["ModificationTargetGuid"] = targetUnit.ModificationTargetGuid;
                    equipmentRow["EquipmentGuid"] = newEquipment.EquipmentGuid;
                    equipmentRow["RecordStatusCode"] = Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active);

                    equipmentData.Rows.Add(equipmentRow);
                }
            }

            return new TransactionStep("dbo.spInsertModificationEquipment", equipmentData);
        }

        protected TransactionStep CreateUpdateEquipimentRecordsForTarget(BaseTargetUnit targetUnit)
        {
            DataTable equipmentData = dao.GetEmptyModificationEquipmentTable(true);

            // Original equipment that was deselected gets
            // GetRecordStatusCodeCharFromBoolean(false) as its status and its stored RowVersion;
            // nothing is deleted outright.
            foreach (ModifiedEquipmentModel origPoolEquipment in OriginalPoolEquipment)
            {
                if (!targetUnit.EquipmentList.Any(x => x.EquipmentGuid == origPoolEquipment.EquipmentGuid))
                {
                    DataRow equipmentRow = equipmentData.NewRow();
                    equipmentRow["ModificationEquipmentGuid"] = origPoolEquipment.ModificationEquipmentGuid;
                    equipmentRow["RecordStatusCode"] = Utility.GetRecordStatusCodeCharFromBoolean(false);
                    equipmentRow["RowVersion"] = origPoolEquipment.RowVersion;

                    equipmentData.Rows.Add(equipmentRow);
                }
            }

            return new TransactionStep("dbo.spUpdateModificationEquipment", equipmentData);
        }

        private TransactionStep CreateAssignmentReleaseForTargetUnit(BaseTargetUnit targetUnit, Guid patientGuidToKeep)
        {
            DataTable releaseData = OrderedUnit.GetEmptyOrderedUnitDataTable();
            // Assignments are read fresh from the database for the target unit, not taken from the
            // in-memory source units.
            IList<Models.GetBloodUnitAssignedPatientSpecimensDao> assignments = renrelio.vbecs.DAL.PatientAssignments.GetPatientSpecimenAssignmentDetails(targetUnit.TargetBloodUnitGuid).ToList<Models.GetBloodUnitAssignedPatientSpecimensDao>();

            foreach (Models.GetBloodUnitAssignedPatientSpecimensDao assignment in assignments)
            {
                // Every assignment gets a release row except the one for patientGuidToKeep.
                if (assignment.PatientGuid == patientGuidToKeep)
                {
                    continue;
                }

                DataRow release = releaseData.NewRow();
                release["BloodUnitGuid"] = targetUnit.TargetBloodUnitGuid;
                release["ReleaseTechId"] = ModifySettings.ModificationTechId;
                release["ReleaseDate"] = ModifySettings.ModificationDateTime;
                release["LastUpdateUser"] = LogonUser.LogonUserName;
                // Each release row carries its own assignment's RowVersion, while the tech, date,
                // user and division are shared by all rows.
                release["RowVersion"] = assignment.RowVersion;
                release["DivisionCode"] = LogonUser.LogonUserDivisionCode;

                releaseData.Rows.Add(release);
            }

            return new TransactionStep("dbo.spReleaseOrderedUnitsByBloodUnit", releaseData);
        }

        /// <summary>
        /// Loads a DataRow with data from the class properties.
        /// </summary>
        public override DataRow LoadDataRowFromThis(DataRow dtRow)
        {
            dtRow = base.LoadDataRowFromThis(dtRow);
            // Both values are set only if the row has those columns. The edit flag and the
            // RowVersion from LoadPreviousPool are added on top of the base row.
            dtRow.SetColumnValueIfExists("WasEditedIndicator", true);
            dtRow.SetColumnValueIfExists("RowVersion", RowVersion);

            return dtRow;
        }
    }
}
