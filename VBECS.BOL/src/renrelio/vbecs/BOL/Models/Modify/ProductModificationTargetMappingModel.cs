using System;

namespace renrelio.vbecs.BOL.Models.Modify
{
    /// <summary>
    /// Maps a source product and modification code to the resulting product type and code.
    /// </summary>
    public class ProductModificationTargetMappingModel
    {
        /// <summary>
        /// Unique Guid identifier of the source blood product.
        /// </summary>
        public Guid FromBloodProductGuid { get; set; }

        /// <summary>
        /// Product Modification Code.
        /// </summary>
        public String ProductModificationCode { get; set; }

        /// <summary>
        /// Method Code.
        /// </summary>
        public Int32 MethodSelect { get; set; }

        /// <summary>
        /// From Product Text.
        /// </summary>
        public String FromProductCode { get; set; }

        /// <summary>
        /// From Product Type Text.
        /// </summary>
        public String FromProductTypeCode { get; set; }

        /// <summary>
        /// To Product Type Text.
        /// </summary>
        public String ToProductTypeCode { get; set; }

        /// <summary>
        /// To Product Text.
        /// </summary>
        public String ToProductCode { get; set; }

        /// <summary>
        /// Expiration time in hours.
        /// </summary>
        public Int32 ExpirationHours { get; set; }
    }
}
