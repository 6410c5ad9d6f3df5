using System;

namespace renrelio.vbecs.BOL.Models.Modify
{
    /// <summary>
    /// Class used to DB SP GetDivisionProductModifications
    /// </summary>
    public class GetDivisionProductModificationsDao : IProductModificationParameter
    {
        /// <summary>
        /// Unique Guid identifier.
        /// </summary>
        public Guid ProductModificationParameterGuid { get; set; }

        /// <summary>
        /// Specifies that a product modification is either a  1-thaw / 2-wash 
        /// </summary>
        public String ProductModificationCode { get; set; }

        /// <summary>
        /// Cost charged for the modification
        /// </summary>
        public Decimal ProductModificationCost { get; set; }

        /// <summary>
        /// Indicates whether this is the latest accuarate data.
        /// </summary>
        public String RecordStatusCode { get; set; }

        /// <summary>
        /// Timestamp determining last altering of record.
        /// </summary>
        public Byte[] RowVersion { get; set; }
    }
}
