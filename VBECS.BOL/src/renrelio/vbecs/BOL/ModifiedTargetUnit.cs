/*
 * Represents the unit produced by modifying one source unit. It loads a BloodUnit from the given
 * guid, gives the modification target a fresh guid, attaches broken-rule events and keeps the
 * target product list.
 */
using System;
using renrelio.vbecs.Common;
using static renrelio.vbecs.Common.StrRes;
using renrelio.vbecs.BOL.Models.Modify;
using System.Collections.Generic;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// ModifiedTargetUnit is the unit that results from a modification of a single source unit
    /// </summary>
    public class ModifiedTargetUnit : BaseTargetUnit
    {
        /// <summary>
        /// NewUnit has to exist before MakeNew, which reads its BloodUnitGuid. As a result
        /// TargetBloodUnitGuid equals the bloodUnitGuid passed in.
        /// </summary>
        public ModifiedTargetUnit(Guid bloodUnitGuid, ModificationSettings modSettings, IEnumerable<GetTargetProductsDao> targetBloodProducts) : base(modSettings)
        {
            this.NewUnit = new BloodUnit(bloodUnitGuid);
            MakeNew();
            AttachBrokenRulesEvents();
            this.TargetBloodProducts = targetBloodProducts;
        }

        /// <summary>
        /// Make it new
        /// </summary>
        protected override void MakeNew()
        {
            // A new target guid is made on every construction, so each target unit is a separate
            // modification target record.
            this.ModificationTargetGuid = Guid.NewGuid();
            this.TargetBloodUnitGuid = this.NewUnit.BloodUnitGuid;
            base.MakeNew();
        }

        public override StringResourceItem HelpContextForDlgVerifyModifiedUnit
        {
            get { return HelpFiles.UC026.DlgVerifyModifiedUnit(); }
        }
    }
}
