/*
 * Holds one blood unit modification record as settable properties with no behavior of its own: the
 * identifiers of the source and resulting units, the modification code, method, date, technician,
 * division, cost and two flags.
 */
using System;
using System.Windows.Forms;
using renrelio.vbecs.BOL.Models.Modify;

namespace renrelio.vbecs.BOL.Models.Modify
{
    public class BloodUnitModificationModel
    {
        public Guid BloodUnitModificationGuid { get; set; }
        public Guid FromBloodUnitGuid { get; set; }
        public Guid ToBloodUnitGuid { get; set; }
        public string ProductModificationCode { get; set; }
        public DateTime ModificationDate { get; set; }
        public string ModificationTechId { get; set; }
        public string ModificationMethodCode { get; set; }
        public bool NewContainerWeldIndicator { get; set; }
        /// <summary>
        /// Being a non-nullable DateTime, this reads as DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime NewLabelVerificationDatetime { get; set; }
        public string DivisionCode { get; set; }
        public bool OriginalUnitIndicator { get; set; }
        public byte[] RowVersion { get; set; }
        /// <summary>
        /// Defaults to zero when never assigned.
        /// </summary>
        public decimal ModificationCost { get; set; }
    }
}
