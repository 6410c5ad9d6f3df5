using System;

namespace renrelio.vbecs.BOL.Models.Modify
{
    /// <summary>
    /// Equipment used on one modification target.
    /// </summary>
    public class ModifiedEquipmentModel
    {
        #region Public Properties

        /// <summary>
        /// Unique identifier
        /// </summary>
        public Guid ModificationEquipmentGuid { get; set; }

        /// <summary>
        ///Guid that identifies a specific product modification target.
        /// </summary>
        public Guid ModificationTargetGuid { get; set; }

        /// <summary>
        /// This is set to determinate if the record is in use
        /// </summary>
        public String RecordStatusCode { get; set; }

        /// <summary>
        ///Guid that identifies a specific product modification equipment.
        /// </summary>
        public Guid EquipmentGuid { get; set; }

        /// <summary>
        /// Timestamp determining last altering of record.
        /// </summary>
        public Byte[] RowVersion { get; set; }
        #endregion
    }
}
