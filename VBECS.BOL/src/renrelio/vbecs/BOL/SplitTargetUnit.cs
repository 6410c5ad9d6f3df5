/*
 * Builds one split target as a BloodUnit created from the source's Guid, then gives it new Guids
 * for the unit, its modification target, shipment, media, status and finance records, so it saves
 * as a separate unit.
 */
using renrelio.vbecs.BOL.Models.Modify;
using static renrelio.vbecs.Common.StrRes;
using System;
using System.Collections.Generic;

namespace renrelio.vbecs.BOL
{
    public class SplitTargetUnit : BaseTargetUnit
    {
        public SplitTargetUnit(Guid bloodUnitGuid, ModificationSettings modSettings, IEnumerable<GetTargetProductsDao> targetBloodProducts)
            : base(modSettings)
        {
            // Built with the source Guid, which MakeNew replaces immediately afterward.
            this.NewUnit = new BloodUnit(bloodUnitGuid);
            this.MakeNew();
            this.AttachBrokenRulesEvents();
            this.TargetBloodProducts = targetBloodProducts;
        }
        protected override void MakeNew()
        {
            var newGuid = Guid.NewGuid();
            this.ModificationTargetGuid = Guid.NewGuid();
            // TargetBloodUnitGuid and NewUnit.BloodUnitGuid get the same new Guid so both refer to
            // one unit; base.MakeNew runs only after all these are set.
            this.TargetBloodUnitGuid = newGuid;
            this.NewUnit.IncomingShipment.ShipmentGuid = Guid.NewGuid();
            this.NewUnit.BloodUnitGuid = newGuid;
            this.NewUnit.BloodUnitMedia.BloodUnitMediaGuid = Guid.NewGuid();
            this.NewUnit.BloodUnitStatus.BloodUnitStatusGuid = Guid.NewGuid();
            this.NewUnit.BloodUnitFinance.BloodUnitFinanceGuid = Guid.NewGuid();
                        
            base.MakeNew();
        }


        #region IModificationController Memebers

        public override StringResourceItem HelpContextForDlgVerifyModifiedUnit
        {
            get{return HelpFiles.UC025.DlgVerifyModifiedUnit();}
        }

        #endregion

    }
}
