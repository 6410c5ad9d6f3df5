using System;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;

namespace renrelio.vbecs.BOL.Models.Modify
{
    /// <summary>
    /// One unit produced by a product modification.
    /// </summary>
    public class ModificationTargetModel
    {
        #region Public Properties

        /// <summary>
        /// Unique Guid identifier.
        /// </summary>
        public Guid ModificationTargetGuid { get; set; }


        /// <summary>
        ///Unique identifier for an instance of Product Modification.
        /// </summary>
        public Guid ModificationGuid { get; set; }

        /// <summary>
        ///Guid that uniquely identifies a blood unit.
        /// </summary>
        public Guid TargetBloodUnitGuid { get; set; }

        /// <summary>
        ///Target unit Inventory date.
        /// </summary>
        public DateTime LabelVerificationDate { get; set; }

        /// <summary>
        ///Indicates whether this is the latest accruate data.
        /// </summary>
        public String RecordStatusCode { get; set; }

        /// <summary>
        ///The date and time that the record was last altered.
        /// </summary>
        public DateTime LastUpdateDate { get; set; }

        /// <summary>
        ///The user that last altered the data in this row.
        /// </summary>
        public String LastUpdateUser { get; set; }

        /// <summary>
        ///Timestamp determining last altering of record.
        /// </summary>
        public Byte[] RowVersion { get; set; }

        /// <summary>
        ///The Last Update Function Id
        /// </summary>
        public Int32 LastUpdateFunctionId { get; set; }
        #endregion

    }
}
