using System;

namespace renrelio.vbecs.BOL.Models.Modify
{
    /// <summary>
    /// Supply used on one modification target.
    /// </summary>
    public class ModifiedSupplyModel
    {
        #region Public Properties

        /// <summary>
        /// The Modification Supply Guid
        /// </summary>
        public Guid ModificationSupplyGuid { get; set; }

        /// <summary>
        /// The Modification Target Guid
        /// </summary>
        public Guid ModificationTargetGuid { get; set; }

        /// <summary>
        /// The Supply Guid
        /// </summary>
        public Guid SupplyGuid { get; set; }

        /// <summary>
        /// Timestamp determining last altering of record.
        /// </summary>
        public Byte[] RowVersion { get; set; }
        #endregion
    }
}
