using System;

namespace renrelio.vbecs.BOL.Models.Modify
{
    /// <summary>
    /// Header record for one product modification; sources, targets, equipment and supplies refer
    /// to it by ModificationGuid.
    /// </summary>
    public class ModificationModel
    {
        #region Public Properties

        /// <summary>
        /// The Modification Guid
        /// </summary>
        public Guid ModificationGuid { get; set; }

        /// <summary>
        /// Specifies that a product modification is a 
        /// 1-thaw / 2-wash
        /// </summary>
        public String ProductModificationCode { get; set; }

        /// <summary>
        /// The date/time of the modification
        /// </summary>
        public DateTime ModificationDate { get; set; }

        /// <summary>
        /// ID of the lab technician doing the modification
        /// </summary>
        public String ModificationTechId { get; set; }

        /// <summary>
        /// How the modification was performed
        /// 1 - Sequential Welding / 2 - Sterile Hydraulic Coupling
        /// </summary>
        public String ModificationMethodCode { get; set; }

        /// <summary>
        /// True if weld return was made on units. 
        /// </summary>
        public Boolean WeldIndicator { get; set; }

        /// <summary>
        /// true if the modification was edited after its initial entry
        /// </summary>
        public Boolean WasEditedIndicator { get; set; }

        /// <summary>
        /// Comments for the modification, also known as Remarks.
        /// </summary>
        public String Comments { get; set; }

        /// <summary>
        /// The cost of the modification
        /// </summary>
        public Decimal ModificationCost { get; set; }

        /// <summary>
        /// The Division Id for where this Modification was performed
        /// </summary>
        public String DivisionCode { get; set; }

        /// <summary>
        /// True for the original, some other idea depending on the context 
        /// </summary>
        public String RecordStatusCode { get; set; }

        /// <summary>
        /// The date and time that the record was last altered
        /// </summary>
        public DateTime LastUpdateDate { get; set; }

        /// <summary>
        /// The user that last altered the data in this row.
        /// </summary>
        public String LastUpdateUser { get; set; }

        /// <summary>
        /// Timestamp determining last altering of record.
        /// </summary>
        public Byte[] RowVersion { get; set; }

        /// <summary>
        /// The Last Update Function Id
        /// </summary>
        public Int32 LastUpdateFunctionId { get; set; }
        #endregion
    }
}
