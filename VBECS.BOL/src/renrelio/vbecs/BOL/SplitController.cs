/*
 * Splits one blood unit into several new target units and saves the result as one stored-procedure
 * transaction. ValidateBusinessRules screens a candidate unit on its division id, any earlier
 * split, pooling, volume and free letter slots, and sets SplittingUnit. ModifyUnit also sets
 * SplittingUnit and starts with two targets. CreateSplitTargets adds or removes targets, gives
 * each a letter not used by a conflicting unit, then divides the source volume and costs among
 * them. Save builds and runs the transaction, then updates patient dispense status for each
 * target. SplittingUnit must be set before targets are created or saved, because letters, volumes
 * and costs are read from it.
 */
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Extensions;
using static renrelio.vbecs.Common.StrRes;
using renrelio.vbecs.DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// Holds one source unit and its list of targets; all targets share one target blood product.
    /// </summary>
    public class SplitController
        : BaseModifyController
    {
        #region Constants

        public static readonly int MinimumSplitSize = 2;
        /// <summary>
        /// One target per letter A to Z, so 26; each target's letter becomes part of its new
        /// division id or id suffix.
        /// </summary>
        public static readonly int MaximumSplitSize = (int)'Z' - (int)'A' + 1;
        /// <summary>
        /// ModifyUnit creates this many targets, and ValidateBusinessRules also uses it as the
        /// least volume and the fewest free letters a split needs.
        /// </summary>
        public static readonly int DefaultSplitSize = 2;

        #endregion

        /// <summary>
        /// Starts as an empty product whose Guid is Guid.Empty, meaning no target product is chosen
        /// yet; the setter rejects null.
        /// </summary>
        private BloodProduct _splitTargetBloodProduct = new BloodProduct();

        #region Constructor

        public SplitController(ModificationSettings modifySettings)
            : base(modifySettings)
        {
            this.SplitUnits = new List<SplitTargetUnit>();
        }


        #endregion

        #region Business Object Overrides

        /// <summary>
        /// Returns a fresh list on each call, so adding or removing items on it leaves SplitUnits
        /// unchanged.
        /// </summary>
        public override List<BaseTargetUnit> TargetUnits
        {
            get
            {
                var retVal = new List<BaseTargetUnit>();
                retVal.AddRange(this.SplitUnits);
                return retVal;
            }
        }

        /// <summary>
        /// Always holds one element, the source unit, which is null until ValidateBusinessRules or
        /// ModifyUnit sets it.
        /// </summary>
        public override List<ModifySourceUnit> SourceUnits
        {
            get
            {
                var retVal = new List<ModifySourceUnit>();
                retVal.Add(this.SplittingUnit);
                return retVal;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Caps the target count by whole volume, so each target can receive at least 1, matching
        /// the 1 to 2000 check in SplitUnitVolumeChanged. decimal.ToUInt16 drops the fraction:
        /// volume 10.7 gives min(10, 26) = 10, and volume 300 gives 26. It throws OverflowException
        /// for volumes outside 0 to 65535.
        /// </summary>
        public int MaximumSplitSizeByVolume
        {
            get
            {
                return Math.Min((int)decimal.ToUInt16(this.SplittingUnit.OriginalVolume), SplitController.MaximumSplitSize);
            }
        }

        public ModifySourceUnit SplittingUnit { get; private set; }
        public List<SplitTargetUnit> SplitUnits { get; private set; }

        /// <summary>
        /// Setting pushes the product onto every existing target so they all share it, then records
        /// a broken rule while the Guid is empty. Inside a setter, GetCurrentMethod().Name is
        /// "set_SplitTargetBloodProduct", so that is the name of the rule being toggled. Listeners
        /// are then told the unit state changed.
        /// </summary>
        public BloodProduct SplitTargetBloodProduct
        {
            get
            {
                return this._splitTargetBloodProduct;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Set me to new BOL.BloodProduct() not null please.");
                this._splitTargetBloodProduct = value;
                foreach (var un in this.SplitUnits)
                    un.TargetBloodProduct = value;
                this.RuleBroken(System.Reflection.MethodBase.GetCurrentMethod().Name, value.BloodProductGuid.Equals(Guid.Empty));
                this.OnModifiedUnitStateChange();
            }
        }

        public override renrelio.vbecs.Common.WorkloadProcessID WorkloadCode
        {
            get { return Common.WorkloadProcessID.SplitUnit; }
        }

        /// <summary>
        /// Targets use "SplitModifiedUnit" with the same suffix, so controller and target rules
        /// come from matching sets.
        /// </summary>
        protected override String BrokenRuleSet { get { return "SplitControl" + BrokenRuleSetSuffix; } }
        protected override String BrokenRuleForm { get { return "FrmSplitUnit"; } }

        #endregion

        #region Methods

        /// <summary>
        /// Starts with the controller's own broken rules, then appends each target whose message is
        /// not blank under a one-based header. If only the third target fails, its message follows
        /// "---  Target Unit 3 ---". Targets without problems add nothing.
        /// </summary>
        public override String GetBrokenRulesMessage(String formName)
        {
            var reason = new StringBuilder();
            reason.Append(base.GetBrokenRulesMessage(formName));
            for (var i = 0; i < this.SplitUnits.Count; i++)
            {
                String msg = this.SplitUnits[i].GetBrokenRulesMessage(formName);
                if (msg.Trim() != String.Empty)
                {
                    reason.Append(String.Format("---  Target Unit {0} ---", i + 1));
                    reason.Append(Environment.NewLine);
                    reason.Append(msg);
                    reason.Append(Environment.NewLine);
                }
            }
            return reason.ToString();
        }

        /// <summary>
        /// LastUpdateFunctionId must be set first because prepareAndSaveSplit passes it to the
        /// transaction. A non-zero transaction result means failure and stops here. After a
        /// successful save, each target whose label verification did not fail is set to DrawnIssued
        /// for the carried-over patient. The call uses the ordered component from the source's
        /// assignment to that same patient, and a target is skipped when the source has no such
        /// assignment.
        /// </summary>
        public override bool Save(UpdateFunction lastUpdateFunctionId)
        {
            this.LastUpdateFunctionId = lastUpdateFunctionId;
            bool retVal = (this.prepareAndSaveSplit() == 0);
            if(retVal == false)
                return retVal;
            foreach (var target in this.SplitUnits)
            {
                if (target.LabelVerificationFailed == false &&
                    this.CarryoverPatientAssignment.BloodUnitGuid != Guid.Empty)
                {
                    Models.GetBloodUnitAssignedPatientSpecimensDao sourceAssignment =
                        this.SplittingUnit.SourceUnitPatientAssignmentDetails.FirstOrDefault(
                        x => x.PatientGuid == this.CarryoverPatientAssignment.AssignmentData.PatientGuid);
                    if (sourceAssignment != null)
                        this.OrderedUnit.UpdateAndSaveBce(target.TargetBloodUnitGuid, 
                            this.CarryoverPatientAssignment.AssignmentData.PatientGuid, 
                            sourceAssignment.OrderedComponentGuid, 
                            string.Empty,
                            HL7BPDispenseStatus.DrawnIssued);
                }
            }
            return retVal;
        }
        /// <summary>
        /// Runs the base checks first and returns as soon as any AbortResponse is present, so later
        /// checks only see units that passed earlier ones. A unit that passes the pool and volume
        /// checks becomes SplittingUnit even if the slot check then aborts.
        /// </summary>
        public override List<IModifyRuleResponse> ValidateBusinessRules(
            BloodUnit testBloodUnit,
            VbecsUser loggedUser,
            Action<IModifyRuleResponse> overrideAction,
            Action<IModifyRuleResponse> releaseSourceUnitAction)
        {
            var retVal = base.ValidateBusinessRules(testBloodUnit, loggedUser, overrideAction, releaseSourceUnitAction);
            if (retVal.Any(x => x is AbortResponse))
                return retVal;

            // A "00" id passes here. Any other id must be a non-digit followed by '0': "A0"
            // passes, while "10", "AB" or a three-character id abort. A non-"00" unit that passes
            // is still refused if it has already been split here.
            if (testBloodUnit.UnitDivisionId.Length != 2)
                retVal.Add(new AbortResponse(InfoMsg.UC025.SplitNotAllowed()));
            else if (testBloodUnit.UnitDivisionId.Trim() != "00")
            {
                if (Char.IsNumber(testBloodUnit.UnitDivisionId[0]) || testBloodUnit.UnitDivisionId[1] != '0')
                    retVal.Add(new AbortResponse(InfoMsg.UC025.SplitNotAllowed()));
                else if (BaseModifyController.HasUnitBeenSplitByVBECS(testBloodUnit))
                    retVal.Add(new AbortResponse(SysErrMsg.UC025.BR21UnitAlreadySplit()));
            }
            if (retVal.Any(x => x is AbortResponse))
                return retVal;

            // Any row returned means the unit belongs to a pool, and pools cannot be split.
            var pools = ModificationService.GetPooledBloodUnits(true, testBloodUnit.EyeReadableUnitId, testBloodUnit.FullProductCode);

            if (pools.Rows.Count > 0)
            {
                retVal.Add(new AbortResponse(SysErrMsg.UC025.BR21PoolCannotBeSplit()));
                return retVal;
            }
            // With a volume below 2, two targets could not each get the least volume of 1.
            if (testBloodUnit.OriginalVolume < DefaultSplitSize)
            {
                retVal.Add(new AbortResponse(SysErrMsg.UC025.NotEnoughVolumeToSplit()));
                return retVal;
            }

            this.SplittingUnit = new ModifySourceUnit(testBloodUnit.BloodUnitGuid);

            // The slot check runs only when the target product is unambiguous; with several
            // candidates, GetUsableLetters does it once a product is chosen. Example: 25
            // conflicting units leave 26 − 25 = 1 free letter, fewer than 2, so the split aborts.
            var potentialTargetBloodProducts = this.GetTargetBloodProducts(testBloodUnit.BloodProductGuid.ToString());
            if (potentialTargetBloodProducts.Count() == 1)
            {
                var conflictingUnits = this.GetSplitTargetConflicts(potentialTargetBloodProducts.Single().BloodProductGUID);
                if (MaximumSplitSize - conflictingUnits.Count() < DefaultSplitSize)
                    retVal.Add(new AbortResponse(SysErrMsg.UC025.NotEnoughSlotsForSplitTargets()));
            }
            return retVal;
        }

        public override string SourceBloodProductGuidsCsv
        {
            get
            {
                return this.SplittingUnit.BloodProductGuid.ToString();
            }
        }

        /// <summary>
        /// Letters are worked out before any change, so NotEnoughSplitSlotsAvailableException
        /// leaves the current targets as they were. Shrinking removes targets from the end and
        /// unhooks their events. Growing appends targets, the one at position i taking the i-th
        /// free letter, so existing targets keep their letters. Volumes and costs are then divided
        /// again over the new count; asking for zero targets makes that division throw.
        /// </summary>
        public void CreateSplitTargets(int targetsWanted)
        {
            List<Char> room2Split = this.GetUsableLetters(targetsWanted);
            if (targetsWanted < this.SplitUnits.Count)
            {
                while (this.SplitUnits.Count > targetsWanted)
                {
                    this.AttachDetachTargetEvents(this.SplitUnits[this.SplitUnits.Count - 1], false);
                    this.SplitUnits.RemoveAt(this.SplitUnits.Count - 1);
                }
            }
            else
            {
                while (targetsWanted > this.SplitUnits.Count)
                {
                    this.addUnitToSplit(this.SplitUnits.Count, room2Split);
                }
            }
            this.setTargetCostsAndVolumes();
        }

        /// <summary>
        /// Runs when a target is flagged as the original container. Outside the Closed method, only
        /// the target whose new unit matches the given Guid keeps the flag, so at most one target
        /// is marked. In the Closed method every target keeps the flag set in addUnitToSplit.
        /// </summary>
        private void splitUnitFlaggedOriginalContainer(Guid unitGuidOfOriginalContainer)
        {
            if (ModifySettings.ModificationMethod == ModifyUnitMethod.Closed)
                return;
            this.SplitUnits.ForEach(x => x.OriginalContainerIndicator = x.NewUnit.BloodUnitGuid.Equals(unitGuidOfOriginalContainer));
        }

        public override void ModifyUnit(SelectedSourceUnit sourceUnit)
        {
            // Resets rule state before the source is replaced and the two default targets are
            // rebuilt, so rules and targets from an earlier unit do not carry over.
            this.SetInitialBrokenRules("FrmSplitUnit", String.Empty);
            this.SplittingUnit = new ModifySourceUnit(sourceUnit.SourceUnit.BloodUnitGuid);
            this.SplitUnits.Clear();
            this.CreateSplitTargets(SplitController.DefaultSplitSize);
        }

        /// <summary>
        /// Building the first target resets the shared product to empty through the setter, which
        /// also records the product rule until a product is picked. Every target gets the same
        /// product instance, the letter usableLetters[index], its own rule set and an expiration
        /// date calculated for that target.
        /// </summary>
        private void addUnitToSplit(int index, List<Char> usableLetters)
        {
            var newUnit = new SplitTargetUnit(this.SplittingUnit.BloodUnitGuid, this.ModifySettings, this.TargetBloodProducts);
            if (index == 0)
                this.SplitTargetBloodProduct = new BloodProduct();
            newUnit.TargetBloodProduct = this.SplitTargetBloodProduct;
            this.AssignTargetUniquenessElement(newUnit, usableLetters[index]);
            newUnit.SetInitialBrokenRules(this.BrokenRuleForm, "SplitModifiedUnit" + this.BrokenRuleSetSuffix);
            newUnit.NewUnit.BloodUnitMedia.UnitExpirationDate = newUnit.CalculatedTargetExpirationDate;
            // In the Closed method every target is marked as the original container.
            if (ModifySettings.ModificationMethod == ModifyUnitMethod.Closed && newUnit.OriginalContainerIndicator == false)
                newUnit.OriginalContainerIndicator = true;
            this.AttachDetachTargetEvents(newUnit, true);
            newUnit.OnOriginalContainerIndicatorSetToTrue = splitUnitFlaggedOriginalContainer;
            this.SplitUnits.Add(newUnit);
        }

        /// <summary>
        /// Detaching must mirror attaching, so targets removed in CreateSplitTargets stop calling
        /// back into this controller.
        /// </summary>
        private void AttachDetachTargetEvents(SplitTargetUnit targetUnit, bool doAttach)
        {
            if (doAttach)
            {
                targetUnit.UnitVolumeChanged += this.SplitUnitVolumeChanged;
                targetUnit.ValidInvalidChanged += this.HandleModifiedUnitStateChange;
            }
            else
            {
                targetUnit.UnitVolumeChanged -= this.SplitUnitVolumeChanged;
                targetUnit.ValidInvalidChanged -= this.HandleModifiedUnitStateChange;
            }
        }

        /// <summary>
        /// Picks the product to check: the chosen one, or the only candidate. With no choice and
        /// zero or several candidates, the whole alphabet is returned without checking. Otherwise
        /// it throws when fewer free letters remain than targets wanted, passing the free count,
        /// and removes each letter that a conflicting unit already uses.
        /// </summary>
        private List<Char> GetUsableLetters(int targetsWanted)
        {
            var retVal = this.StartingTargetAlphabet.ToList();
            Guid target_guid = this.SplitTargetBloodProduct.BloodProductGuid;
            if (target_guid.Equals(Guid.Empty))
            {
                if (this.TargetBloodProducts.Count() != 1)
                    return retVal;
                target_guid = this.TargetBloodProducts.Single().BloodProductGUID;
            }
            var existing_units = this.GetSplitTargetConflicts(target_guid);
            if (SplitController.MaximumSplitSize - existing_units.Count() < targetsWanted)
                throw new NotEnoughSplitSlotsAvailableException(SplitController.MaximumSplitSize - existing_units.Count());
            // A "00" source gives targets like "C0", so the letter sits at position 0; other
            // sources give targets like "Ab", so it sits at position 1. Example: a "00" source
            // with existing "A0" and "B0" leaves C onward, so the first new target gets "C0".
            int letterIndex = SplittingUnit.UnitDivisionId == "00" ? 0 : 1;
            foreach (var existingUnit in existing_units)
            {
                if (retVal.Any(x => x.Equals(existingUnit.UnitDivisionId[letterIndex])))
                    retVal.Remove(existingUnit.UnitDivisionId[letterIndex]);
            }
            return retVal;
        }

        /// <summary>
        /// Asks the service for units that clash with new targets of this source and product.
        /// GetUsableLetters removes their letters and counts them against the 26 slots.
        /// </summary>
        public IList<Models.Modify.GetSplitTargetUnitCreationConflictsDao> GetSplitTargetConflicts(Guid targetProductGuid)
        {
            return ModificationService.GetSplitTargetUnitCreationConflicts(
                this.SplittingUnit.BloodUnitGuid, targetProductGuid).ToList<Models.Modify.GetSplitTargetUnitCreationConflictsDao>();
        }

        /// <summary>
        /// Gives uppercase letters for a "00" source or an eye-readable barcode. Gives lowercase
        /// letters when the division id is an uppercase letter followed by '0', so "A0" splits into
        /// "Aa", "Ab" and so on. Any other division id throws BusinessObjectException.
        /// </summary>
        private IList<Char> StartingTargetAlphabet
        {
            get
            {
                if (this.SplittingUnit.UnitDivisionId == "00" || this.SplittingUnit.BarcodeType == BarcodeType.Eye)
                    return "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
                else if (this.SplittingUnit.UnitDivisionId.Length == 2 && char.IsUpper(this.SplittingUnit.UnitDivisionId[0]) && this.SplittingUnit.UnitDivisionId[1] == '0')
                    return "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToLower().ToCharArray();
                else
                    throw new BusinessObjectException(String.Format("Invalid ProductCode for splitting: [{0}]", this.SplittingUnit.FullProductCode));
            }
        }

        /// <summary>
        /// Collects every insert as a step and passes them all to one TransactionalGetValue call.
        /// Steps run in this order: modification header, source, source assignment release and
        /// shipment, then the full record set for each target, then source exceptions, workload and
        /// BCE status. Exception steps pass false as the second argument, and every other step
        /// passes true. Save treats a returned 0 as success.
        /// </summary>
        private int prepareAndSaveSplit()
        {
            var transaction = new SprocTransaction(this.LastUpdateFunctionId);

            transaction.AddStep(this.CreateNewModification(), true);
            transaction.AddStep(this.CreateNewModificationSource(this.SplittingUnit), true);
            transaction.AddStep(this.CreateAssignmentReleaseForSourceUnit(this.SplittingUnit, Guid.Empty), true);
            transaction.AddStep(this.CreateNewShipmentStep(), true);
            foreach (var targetUnit in this.SplitUnits)
            {
                transaction.AddStep(this.CreateNewBloodUnitForTarget(targetUnit), true);
                // CMV and sickle cell results are copied onto the target's media before its media
                // step is built, so that insert carries the source's values.
                targetUnit.NewUnit.BloodUnitMedia.IsCMVNegative = this.SplittingUnit.BloodUnitMedia.IsCMVNegative;
                targetUnit.NewUnit.BloodUnitMedia.IsSickleCellNegative = this.SplittingUnit.BloodUnitMedia.IsSickleCellNegative;
                transaction.AddStep(this.CreateNewBloodUnitMediaForTarget(targetUnit), true);
                transaction.AddStep(this.CreateNewBloodUnitFinanceForTarget(targetUnit), true);
                transaction.AddStep(this.CreateNewBloodUnitStatusForTarget(targetUnit), true);
                transaction.AddStep(this.CreateNewBloodUnitShipmentForTarget(targetUnit), true);
                transaction.AddStep(this.CreateNewModificationTarget(targetUnit), true);
                transaction.AddStep(this.CreateNewAssignmentForTarget(targetUnit), true);
                transaction.AddStep(this.CreateNewSupplyRecordsForTarget(targetUnit), true);
                transaction.AddStep(this.CreateNewEquipimentRecordsForTarget(targetUnit), true);
                transaction.AddStep(this.CreateNewBloodUnitAboRhTests(targetUnit), true);
                transaction.AddStep(this.CreateNewAntigenRecordsForTarget(targetUnit), true);
                transaction.AddStep(this.CreateSupplyExceptions(targetUnit), false);
                transaction.AddStep(this.CreateExpirationExtensionException(targetUnit), false);
                transaction.AddStep(this.CreateLabelVerificationExceptions(targetUnit), false);
            }
            transaction.AddStep(this.CreateSourceUnitExceptionsForModification(this.Exceptions), false);
            transaction.AddStep(this.CreateWorkloadForUnit(this.SplittingUnit.BloodUnitGuid), true);
            transaction.AddStep(this.CreateBCEStatusUpdate(), true);
            var data = new StoredProcedure();
            return data.TransactionalGetValue(transaction.SprocNames, transaction.DataTables);
        }

        /// <summary>
        /// Copies only the source tests with type ids 18 and 21 onto the target. Each copy is a new
        /// current row dated at the modification time that keeps the original result, division and
        /// entry method. The step is returned even when no test qualifies.
        /// </summary>
        private TransactionStep CreateNewBloodUnitAboRhTests(BaseTargetUnit targetUnit)
        {
            DataTable insertTable = DAL.BloodUnitTest.GetEmptyBloodUnitTestTableSchema(false);
            foreach (var testResult in this.SplittingUnit.SourceUnitTests)
            {
                if (testResult.BloodTestTypeId == 18 || testResult.BloodTestTypeId == 21)
                {
                    DataRow row = insertTable.NewRow();
                    row.SetColumnValue("BloodUnitTestGuid", Guid.NewGuid());
                    row.SetColumnValue("BloodUnitGuid", targetUnit.TargetBloodUnitGuid);
                    row.SetColumnValue("BloodTestTypeId", testResult.BloodTestTypeId);     
                    row.SetColumnValue("TestDate", this.ModifySettings.ModificationDateTime);
                    row.SetColumnValue("RecordStatusCode", Common.Utility.GetRecordStatusCodeCharFromEnum(Common.RecordStatusCode.Current)); 
                    row.SetColumnValue("TestResultId", testResult.TestResultId);
                    row.SetColumnValue("DivisionCode", testResult.DivisionCode);
                    row.SetColumnValue("EntryMethodCode", testResult.EntryMethodCode);
                    insertTable.Rows.Add(row);
                }
            }
            return new TransactionStep("dbo.spInsertBloodUnitTest", insertTable);
        }

        /// <summary>
        /// Copies every source antigen result to the target as a current row, taking the division
        /// code from the logged-on user rather than from the source.
        /// </summary>
        private TransactionStep CreateNewAntigenRecordsForTarget(BaseTargetUnit targetUnit)
        {
            DataTable insert_table = BloodUnitAntigen.GetEmptyBloodUnitAntigenTable(false);
            foreach (var antigenResult in this.SplittingUnit.SourceUnitAntigens)
            {
                DataRow row = insert_table.NewRow();
                row.SetColumnValue("BloodUnitGuid", targetUnit.TargetBloodUnitGuid);
                row.SetColumnValue("AntigenTypeId", antigenResult.AntigenTypeId);
                row.SetColumnValue("Positive", antigenResult.Positive);
                row.SetColumnValue("DivisionCode", LogonUser.LogonUserDivisionCode);
                row.SetColumnValue("RecordStatusCode", (Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Current)));
                insert_table.Rows.Add(row);
            }
            return new TransactionStep("dbo.spInsertBloodUnitAntigen", insert_table);
        }

        /// <summary>
        /// Each cost is divided with GetDividedCost, and each target's unit cost includes its share
        /// of the modification cost. Volume is split into equal whole shares, and the first target
        /// gets the remainder: 250 over 3 gives extra 1 and share 249 / 3 = 83, so the targets get
        /// 84, 83 and 83. At least one target is required.
        /// </summary>
        private void setTargetCostsAndVolumes()
        {
            decimal cost1 = this.GetDividedCost(this.SplittingUnit.BloodUnitFinance.UnitCost, this.SplitUnits.Count);
            decimal cost2 = this.GetDividedCost(this.SplittingUnit.BloodUnitFinance.SpecialTestingCost, this.SplitUnits.Count);
            decimal cost3 = this.GetDividedCost(this.ModifySettings.Modification.ProductModificationCost, this.SplitUnits.Count);
            decimal extraVolume = this.SplittingUnit.OriginalVolume % this.SplitUnits.Count;
            decimal newVolume = (this.SplittingUnit.OriginalVolume - extraVolume) / this.SplitUnits.Count;
            foreach (var target in this.SplitUnits)
            {
                target.NewUnit.OriginalVolume = newVolume;
                target.NewUnit.BloodUnitFinance.UnitCost = cost1 + cost3;
                target.NewUnit.BloodUnitFinance.SpecialTestingCost = cost2;
            }
            this.SplitUnits[0].NewUnit.OriginalVolume += extraVolume;
        }

        /// <summary>
        /// Label barcodes get a new division id. A "00" source gives the letter followed by '0',
        /// such as "C0"; any other source gives its first character followed by the letter, so "A0"
        /// with 'b' gives "Ab". Eye-readable sources instead get the letter appended to both the
        /// eye-readable id and the label id.
        /// </summary>
        private void AssignTargetUniquenessElement(SplitTargetUnit trgUnit, char trgLetter)
        {
            if (this.SplittingUnit.BarcodeType == BarcodeType.Label)
            {
                if (this.SplittingUnit.UnitDivisionId != "00")
                    trgUnit.NewUnit.UnitDivisionId = this.SplittingUnit.UnitDivisionId[0].ToString() + trgLetter;
                else
                    trgUnit.NewUnit.UnitDivisionId = String.Format("{0}0", trgLetter);
            }
            else
            {
                trgUnit.NewUnit.SetEyeReadableUnitId(String.Format("{0}{1}", this.SplittingUnit.EyeReadableUnitId, trgLetter), false);
                trgUnit.NewUnit.SetLabelUnitId(String.Format("{0}{1}", this.SplittingUnit.EyeReadableUnitId, trgLetter), false);
            }
        }

        /// <summary>
        /// Costs of zero or below give 0. The quotient is rounded to cents, and a cent is added
        /// when the shares would total less than the cost, so the shares always cover it: 100 over
        /// 3 rounds to 33.33, and 99.99 &lt; 100 gives 33.34. decimal.Round uses banker's rounding,
        /// so 0.25 over 2 = 0.125 becomes 0.12 and then 0.13.
        /// </summary>
        private decimal GetDividedCost(decimal cost, int divisions)
        {
            if (cost <= 0)
                return 0;
            decimal retVal = decimal.Divide(cost, divisions);
            retVal = decimal.Round(retVal, 2);
            if (retVal * divisions < cost)
                retVal += 0.01M;
            return retVal;
        }

        #endregion

        #region IModificationController Memebers

        public override StringResourceItem HelpContextForDlgSelectMultipleUnits
        {
            // Each of these returns the UC025 help topic for one of the selection dialogs.
            get { return HelpFiles.UC025.DlgSelectMultipleUnits(); }
        }
        public override StringResourceItem HelpContextForDlgSelectSingleUnit
        {
            get { return HelpFiles.UC025.DlgSelectSingleUnit(); }
        }
        public override StringResourceItem HelpContextForDlgSelectSupply
        {
            get { return HelpFiles.UC025.DlgSelectSupply(); }
        }
        public override StringResourceItem HelpContextForDlgSelectEquipment
        {
            get { return HelpFiles.UC025.DlgSelectEquipment(); }
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Accepts volumes from 1 to 2000 inclusive. The "Volume" rule is updated either way, and a
        /// volume out of range also throws BrokenRuleException back to the code that raised the
        /// event. The sender must be a BaseTargetUnit, or the cast throws.
        /// </summary>
        protected void SplitUnitVolumeChanged(object sender, EventArgs e)
        {
            var ruleBrokerSender = (BaseTargetUnit)sender;
            var ruleBroken = ruleBrokerSender.NewUnit.OriginalVolume > 2000 ||
                ruleBrokerSender.NewUnit.OriginalVolume < 1;
            this.RuleBroken("Volume", ruleBroken);
            if (ruleBroken)
                throw new BrokenRuleException(GetSingleBrokenRuleMessage("FrmSplitUnit", "Volume"));
        }
        #endregion


        public override System.Data.DataRow LoadDataRowFromThis(System.Data.DataRow dtRow)
        {
            return base.LoadDataRowFromThis(dtRow);
        }

        protected override void LoadFromDataRow(System.Data.DataRow dtRow)
        {
        }


    }
}
