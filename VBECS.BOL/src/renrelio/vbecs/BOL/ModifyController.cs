/*
 * Drives a modification of one source unit into one target unit. ModifyUnit must run first: it
 * builds both units from the selected unit and sets the target's expiration, volume and cost. It
 * then hooks the target's events. Validation adds a minimum-volume check to the base rules unless
 * the base already aborted. Save runs one stored-procedure transaction. If that succeeds, the
 * label was verified and a patient assignment carries over, it also updates the ordered
 * component's BCE status. SourceUnits and TargetUnits wrap the single units in new one-item lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using renrelio.vbecs.Common;
using static renrelio.vbecs.Common.StrRes;
using System.Data;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// Abstraction of the business rules for Performing Modification (UC 26)
    /// </summary>
    public class ModifyController : BaseModifyController
    {
        #region Constructors
        public ModifyController(ModificationSettings modifySettings)
            : base(modifySettings) { }

        #endregion

        #region Properties
        /// <summary>
        /// A new list is built on each read, so adding to or removing from it does not change the
        /// controller.
        /// </summary>
        public override List<ModifySourceUnit> SourceUnits
        {
            get 
            {
                List<ModifySourceUnit> sourceUnits = new List<ModifySourceUnit>();
                sourceUnits.Add(this.SourceBloodUnit);
                return sourceUnits; 
            }
        }

        public override List<BaseTargetUnit> TargetUnits
        {
            get 
            {
                var targetUnits = new List<BaseTargetUnit>();
                targetUnits.Add(this.TargetUnit);
                return targetUnits; 
            }
        }

        /// <summary>
        /// The first matching flag wins in the order listed; a modification matching none of them,
        /// such as a pool, gives Invalid.
        /// </summary>
        public override WorkloadProcessID WorkloadCode
        {
            get
            {
                if (this.ModifySettings.Modification.IsDeglycerolize) { return WorkloadProcessID.Deglycerolize; }
                if (this.ModifySettings.Modification.IsFreeze) { return WorkloadProcessID.Frozen; }
                if (this.ModifySettings.Modification.IsIrradiate) { return WorkloadProcessID.Irradiated; }
                if (this.ModifySettings.Modification.IsLeukoreduce) { return WorkloadProcessID.Leukoreduced; }
                if (this.ModifySettings.Modification.IsRejuvenate) { return WorkloadProcessID.Rejuvenate; }
                if (this.ModifySettings.Modification.IsThaw) { return WorkloadProcessID.Thaw; }
                if (this.ModifySettings.Modification.IsVolumeReduce) { return WorkloadProcessID.VolumeReduced; }
                if (this.ModifySettings.Modification.IsWash) { return WorkloadProcessID.Washed; }
                return WorkloadProcessID.Invalid;
            }
        }

        /// <summary>
        /// Set in ModifyUnit before a volume reduction subtracts from the target, so it keeps the
        /// unit's volume before adjustment.
        /// </summary>
        public decimal OriginalUnitVolume { get; private set; }
        #endregion

        #region Initial status and Brokem rule handling

        protected override string BrokenRuleSet
        {
            get { return "ModifyControl" + this.BrokenRuleSetSuffix; }
        }

        protected override string BrokenRuleForm
        {
            get { return "FrmModifyUnits"; }
        }

        /// <summary>
        /// formName is ignored; the controller's messages and then the target unit's are joined for
        /// FrmModifyUnits with no separator.
        /// </summary>
        public override string GetBrokenRulesMessage(string formName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.GetBrokenRulesMessage(this.BrokenRuleForm));
            sb.Append(this.TargetUnit.GetBrokenRulesMessage(this.BrokenRuleForm));
            return sb.ToString();
        }

        /// <summary>
        /// Both overloads ignore their arguments and use the fixed form and rule-set names in
        /// SetBrokenRules.
        /// </summary>
        public override void SetInitialBrokenRules(string formName, string ruleSet)
        {
            this.SetBrokenRules();
        }

        private void SetBrokenRules()
        {
            // The controller's rules and the target's rules are both registered on the same form
            // under different rule sets. TargetUnit must already exist, so ModifyUnit has to run
            // first.
            base.SetInitialBrokenRules(this.BrokenRuleForm, this.BrokenRuleSet);
            this.TargetUnit.SetInitialBrokenRules(this.BrokenRuleForm, "ModifyModifiedUnit" + this.BrokenRuleSetSuffix);
        }

        public override void SetInitialBrokenRules(string formName)
        {
            this.SetBrokenRules();
        }

        #endregion

        #region Save 
        public override bool Save(UpdateFunction lastUpdateFunctionId)
        {
            // Stored before the transaction is prepared, because PrepareAndSaveModification reads
            // it when creating the SprocTransaction.
            this.LastUpdateFunctionId = lastUpdateFunctionId;

            // A return of 0 from the transactional call counts as success; any other value is
            // returned as false at once.
            bool success = this.PrepareAndSaveModification() == 0;
            if (!success)
                return success;

            // The BCE update runs only after the transaction has succeeded, and only when the
            // label verified and the carryover assignment names a unit.
            if (!this.TargetUnit.LabelVerificationFailed && this.CarryoverPatientAssignment.BloodUnitGuid != Guid.Empty)
            {
                // If the source unit has no assignment detail for the carryover patient, the BCE
                // update is skipped without error.
                var assignedPatientSpecimen = this.SourceBloodUnit.SourceUnitPatientAssignmentDetails.FirstOrDefault(x => x.PatientGuid == this.CarryoverPatientAssignment.AssignmentData.PatientGuid);
                if (assignedPatientSpecimen != null)
                    this.OrderedUnit.UpdateAndSaveBce(this.TargetUnit.TargetBloodUnitGuid, this.CarryoverPatientAssignment.AssignmentData.PatientGuid, assignedPatientSpecimen.OrderedComponentGuid, "", HL7BPDispenseStatus.DrawnIssued);
            }

            return success;
        }

        protected int PrepareAndSaveModification()
        {
            SprocTransaction sprocTransaction = new SprocTransaction(this.LastUpdateFunctionId);

            // Steps are queued in the order added here and sent together at the end. Exception
            // steps are added with false as the second argument, and all other steps with true.
            sprocTransaction.AddStep(CreateNewModification(), true);
            sprocTransaction.AddStep(CreateNewModificationSource(this.SourceBloodUnit), true);
            sprocTransaction.AddStep(this.CreateNewModificationTarget(this.TargetUnit), true);

            // On a failed label verification the source assignment is released with Guid.Empty and
            // the target's status is updated. Otherwise the release is given the carryover
            // patient's guid.
            if (this.TargetUnit.LabelVerificationFailed)
            {
                sprocTransaction.AddStep(this.CreateAssignmentReleaseForSourceUnit(this.SourceBloodUnit, Guid.Empty), true);
                sprocTransaction.AddStep(this.CreateUpdateBloodUnitStatusForTarget(this.TargetUnit), true);
            }
            else
            {
                sprocTransaction.AddStep(this.CreateAssignmentReleaseForSourceUnit(this.SourceBloodUnit, this.CarryoverPatientAssignment.AssignmentData.PatientGuid), true);
            }

            sprocTransaction.AddStep(CreateUpdateBloodUnitForTarget(this.TargetUnit), true);
            sprocTransaction.AddStep(CreateUpdateBloodUnitMediaForTarget(this.TargetUnit), true);
            sprocTransaction.AddStep(CreateUpdateBloodUnitFinanceForTarget(this.TargetUnit), true);
            sprocTransaction.AddStep(this.CreateNewSupplyRecordsForTarget(this.TargetUnit), true);
            sprocTransaction.AddStep(CreateNewEquipimentRecordsForTarget(this.TargetUnit), true);
            sprocTransaction.AddStep(CreateSupplyExceptions(this.TargetUnit), false);
            sprocTransaction.AddStep(CreateExpirationExtensionException(this.TargetUnit), false);
            sprocTransaction.AddStep(CreateLabelVerificationExceptions(this.TargetUnit), false);
            sprocTransaction.AddStep(CreateSourceUnitExceptionsForModification(Exceptions), false);
            // Workload is recorded against the new unit's guid, using the code chosen by
            // WorkloadCode.
            sprocTransaction.AddStep(this.CreateWorkloadForUnit(this.TargetUnit.NewUnit.BloodUnitGuid), true);
            sprocTransaction.AddStep(this.CreateBCEStatusUpdate(), true);

            // All queued procedure names and tables go in a single transactional call, whose
            // integer result Save compares with 0.
            return new StoredProcedure().TransactionalGetValue(sprocTransaction.SprocNames, sprocTransaction.DataTables);
        }

        #endregion

        public override List<IModifyRuleResponse> ValidateBusinessRules(BloodUnit testBloodUnit, VbecsUser loggedUser, Action<IModifyRuleResponse> overrideAction, Action<IModifyRuleResponse> releaseSourceUnitAction)
        {
            List<IModifyRuleResponse> responses = base.ValidateBusinessRules(testBloodUnit, loggedUser, overrideAction, releaseSourceUnitAction);
            // Any AbortResponse from the base rules ends validation before the volume-reduce check
            // is added.
            if (responses.Any(x => x is AbortResponse)) { return responses; }

            ModifyBusinessRules rules = new ModifyBusinessRules();

            // Once the base rules pass, this check is added whatever the modification; the rule
            // itself decides the outcome.
            responses.Add(rules.BR26_41VolumeReduceMinimum(testBloodUnit, this.ModifySettings));

            return responses;
        }

        public override string SourceBloodProductGuidsCsv
        {
            // There is only one source unit, so the list holds a single guid and no commas.
            get { return this.SourceBloodUnit.BloodProductGuid.ToString(); }
        }

        public override void ModifyUnit(SelectedSourceUnit sourceUnit)
        {
            // The source and the target are both built from the selected unit's guid.
            this.SourceBloodUnit = new ModifySourceUnit(sourceUnit.SourceUnit.BloodUnitGuid);
            this.TargetUnit = new ModifiedTargetUnit(sourceUnit.SourceUnit.BloodUnitGuid, this.ModifySettings, this.TargetBloodProducts);

            // The target's expiration is taken from its calculated date before the volume and cost
            // changes below.
            this.TargetUnit.NewUnit.BloodUnitMedia.UnitExpirationDate = this.TargetUnit.CalculatedTargetExpirationDate;

            this.OriginalUnitVolume = this.TargetUnit.NewUnit.OriginalVolume;

            if (this.ModifySettings.Modification.IsVolumeReduce)
            {
                // For example, an original volume of 300 becomes 299 with 1 recorded as discarded
                // plasma, while OriginalUnitVolume stays 300.
                this.TargetUnit.NewUnit.OriginalVolume -= 1;
                this.TargetUnit.NewUnit.DiscardedPlasmaVolume = 1;
            }

            // Add Modify Cost to each Unit
            if (this.TargetUnit.NewUnit.BloodUnitFinance.UnitCost == -1)
            {
                // A cost of -1 is replaced rather than added to. With a modification cost of 25,
                // -1 becomes 25 and 100 becomes 125.
                this.TargetUnit.NewUnit.BloodUnitFinance.UnitCost = ModifySettings.Modification.ProductModificationCost;
            }
            else
            {
                this.TargetUnit.NewUnit.BloodUnitFinance.UnitCost += this.ModifySettings.Modification.ProductModificationCost;
            }

            // The handlers are attached after the adjustments above, so those changes do not fire
            // them.
            this.TargetUnit.ValidInvalidChanged += new EventHandler(this.HandleModifiedUnitStateChange);
            this.TargetUnit.UnitVolumeChanged += new EventHandler(this.ModifyUnitVolumeChanged);
            this.TargetUnit.NewUnit.DiscardedPlasmaVolumeChanged += new EventHandler(this.ModifyUnitVolumeChanged);
        }

        public override StringResourceItem HelpContextForDlgSelectMultipleUnits
        {
            get { return HelpFiles.UC026.DlgSelectMultipleUnits(); }
        }

        public override StringResourceItem HelpContextForDlgSelectSingleUnit
        {
            get { return HelpFiles.UC026.DlgSelectSingleUnit(); }
        }

        public override StringResourceItem HelpContextForDlgSelectSupply
        {
            get { return HelpFiles.UC026.DlgSelectSupply(); }
        }

        public override StringResourceItem HelpContextForDlgSelectEquipment
        {
            get { return HelpFiles.UC026.DlgSelectEquipment(); }
        }

        public override DataRow LoadDataRowFromThis(DataRow dtRow)
        {
            // Adds nothing to the base mapping.
            return base.LoadDataRowFromThis(dtRow);
        }

        protected override void LoadFromDataRow(DataRow dtRow)
        {
        }
    }
}
