using System;
using System.Linq;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL.Models.Modify
{
    /// <summary>
    /// One source unit consumed by a product modification, with its state before the change.
    /// </summary>
    public class ModificationSourceModel
    {
        #region Public Properties

        /// <summary>
        /// Unique Guid identifier.
        /// </summary>
        public Guid ModificationSourceGuid { get; set; }

        /// <summary>
        /// The ModificationGuid
        /// </summary>
        public Guid ModificationGuid { get; set; }

        /// <summary>
        /// Guid of the blood unit that has been identified to be removed from inventory.
        /// </summary>
        public Guid SourceBloodUnitGuid { get; set; }

        /// <summary>
        ///  Indicator that the original pooling unit was used in a final pool after three poolings.
        /// </summary>
        public bool OriginalPoolingUnitIndicator { get; set; }

        /// <summary>
        /// The volume of the source unit.
        /// </summary>
        public decimal SourceOriginalVolume { get; set; }

        /// <summary>
        /// Indicates blood product guid for the source.
        /// </summary>
        public Guid SourceBloodProductGuid { get; set; }

        /// <summary>
        /// The date the source blood unit expires.
        /// </summary>
        public DateTime SourceUnitExpirationDate { get; set; }

        /// <summary>
        /// Indicates whether this is the latest accurate data.
        /// </summary>
        public String RecordStatusCode { get; set; }

        /// <summary>
        /// The date and time that the record was last altered.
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
