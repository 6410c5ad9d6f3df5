using System;
using System.Linq;

namespace renrelio.vbecs.BOL.Models.Modify
{
    /// <summary>
    /// Flattened blood product view with its type, class and category, used by the modification
    /// screens.
    /// </summary>
    public class V_BloodProductModel
    {
        /// <summary>
        /// Unique Guid identifier.
        /// </summary>
        public Guid BloodProductGuid { get; set; }

        /// <summary>
        /// The class identifier.
        /// </summary>
        public String ClassIdentifier { get; set; }

        /// <summary>
        /// The modifier identifier.
        /// </summary>
        public String ModifierIdentifier { get; set; }
        
        /// <summary>
        /// Product name.
        /// </summary>
        public String ProductName { get; set; }

        /// <summary>
        /// Product short name.
        /// </summary>
        public String ProductShortName { get; set; }

        /// <summary>
        /// FK from product type.
        /// </summary>
        public String ProductTypeCode { get; set; }

        /// <summary>
        /// The Product Code.
        /// </summary>
        public String ProductCode { get; set; }

        /// <summary>
        /// The code assigned to this product by the NCDPP.
        /// </summary>
        public String ProductFormula { get; set; }

        /// <summary>
        /// Avg. volume for the product.
        /// </summary>
        public Int32 ProductVolume { get; set; }

        /// <summary>
        /// How long it can be stored.
        /// </summary>
        public Int32 MaximumStorageTime { get; set; }

        /// <summary>
        /// Indicates whether this product exists as a product code assigned by the NCDPP.
        /// </summary>
        public Boolean ProductCodeIndicator { get; set; }

        /// <summary>
        /// Indicator for product is opened.
        /// </summary>
        public Boolean IsOpened { get; set; }

        /// <summary>
        /// Indicates whether blood products should be irradiated for the configured division.
        /// </summary>
        public Boolean SatisfyTRIrradiate { get; set; }

        /// <summary>
        /// Indicates whether blood products should be leukoreduced for the configured division.
        /// </summary>
        public Boolean SatisfyTRLeukoreduce { get; set; }

        /// <summary>
        /// Indicates whether this set of values are accurate.
        /// </summary>
        public String RecordStatusCode { get; set; }

        /// <summary>
        /// The classification of this blood product component.
        /// </summary>
        public Int32 ComponentClassId { get; set; }

        /// <summary>
        /// Indicates whether ABO/Rh confirmation is required.
        /// </summary>
        public Boolean AboRhConfirmationRequired { get; set; }

        /// <summary>
        /// Sickle Cell Negative Enabled
        /// </summary>
        public Boolean SickleCellNegativeEnabled { get; set; }

        /// <summary>
        /// Indicator that this blood typically has antigen typing
        /// </summary>
        public Boolean AntigenTypingEnabled { get; set; }

        /// <summary>
        /// CMV Negative Enabled
        /// </summary>
        public Boolean CMVNegativeEnabled { get; set; }

        /// <summary>
        /// Should we show the checkboxes
        /// </summary>
        public Int32 RBCContaminationCheckbox { get; set; }

        /// <summary>
        /// Is the Product Frozen
        /// </summary>
        public Boolean IsFrozen { get; set; }

        /// <summary>
        /// FK to blood product type Text.
        /// </summary>
        public String ProductTypeName { get; set; }

        /// <summary>
        /// Is this a pooled product.
        /// </summary>
        public Boolean IsPooled { get; set; }

        /// <summary>
        /// Class name.
        /// </summary>
        public String ClassName { get; set; }

        /// <summary>
        /// Indicator as to whether this unit represents a subcategory of products.
        /// </summary>
        public Int32 ProductSubCategoryId { get; set; }

        /// <summary>
        /// Indicator to determine if blood product can be washed.
        /// </summary>
        public Boolean SatisfyTRWash { get; set; }

        /// <summary>
        /// Is the Product Deglycerolized
        /// </summary>
        public Boolean IsDeglycerolized { get; set; }

        /// <summary>
        /// Is the Product Rejuvenated
        /// </summary>
        public Boolean IsRejuvenated { get; set; }

        /// <summary>
        /// Is the Product Thawed
        /// </summary>
        public Boolean IsThawed { get; set; }

        /// <summary>
        /// Is the Product Washed
        /// </summary>
        public Boolean IsWashed { get; set; }

        /// <summary>
        /// The Product Category Identifer
        /// </summary>
        public Int32 ProductCategoryId { get; set; }

        /// <summary>
        /// The Product Category Name
        /// </summary>
        public String ProductCategoryName { get; set; }

        /// <summary>
        /// Allow Standard ABO Rh
        /// </summary>
        public Boolean AllowStandardABORh { get; set; }
        
        /// <summary>
        /// Allow Missing Rh
        /// </summary>
        public Boolean AllowMissingRh { get; set; }
        
        /// <summary>
        /// Allow Pooled
        /// </summary>
        public Boolean AllowPooled { get; set; }

        /// <summary>
        /// The Blood Product Class Name
        /// </summary>
        public String ComponentClassName { get; set; }

        /// <summary>
        /// The Blood Product Class Short Name
        /// </summary>
        public String ComponentClassShortName { get; set; }
    }
}
