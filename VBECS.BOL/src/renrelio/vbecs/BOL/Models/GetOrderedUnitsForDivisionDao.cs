using System;
using System.Linq;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Exposes database SP 'GetOrderedUnitsForDivision'
    /// </summary>
    public class GetOrderedUnitsForDivisionDao
    {
        #region Properties

        /// <summary>
        /// Unique Guid associated with an Ordered Unit transaction
        /// </summary>
        public Guid OrderedUnitGuid { get; set; }

        /// <summary>
        /// Unique Guid associated with a Blood Unit recrod
        /// </summary>
        public Guid BloodUnitGuid { get; set; }

        /// <summary>
        /// Unique identifiying number of a blood unit, label version dependent.
        /// </summary>
        public String EyeReadableUnitId { get; set; }

        /// <summary>
        /// Identifies the category of donor; patient directed, autologous, or donor pool
        /// </summary>
        public Int32 DonationTypeId { get; set; }

        /// <summary>
        /// The assigned donation type text for this unit.
        /// </summary>
        public String DonationTypeText { get; set; }

        /// <summary>
        /// The date/time this unit expires.
        /// </summary>
        public DateTime UnitExpirationDate { get; set; }

        /// <summary>
        /// The product text used when entering this unit into inventory.
        /// </summary>
        public String ProductShortName { get; set; }

        /// <summary>
        /// The human readable blood type and Rh for this unit.
        /// </summary>
        public String ABORh { get; set; }

        /// <summary>
        /// The expiration date of the specimen accompanying this unit at the time of entry.
        /// </summary>
        public DateTime SpecimenExpirationDate { get; set; }

        /// <summary>
        /// Unique guid associated with a patient record
        /// </summary>
        public Guid PatientGuid { get; set; }

        /// <summary>
        /// Patient's last name
        /// </summary>
        public String PatientLastName { get; set; }

        /// <summary>
        /// Patient's first name
        /// </summary>
        public String PatientFirstName { get; set; }

        /// <summary>
        /// Patient's middle name
        /// </summary>
        public String PatientMiddleName { get; set; }

        /// <summary>
        /// Patient's name suffix
        /// </summary>
        public String PatientNameSuffix { get; set; }

        /// <summary>
        /// Unique numerical identifier from Vista, known to be neither unique nor readily human readable.
        /// </summary>
        public String DisplayVistaPatientId { get; set; }

        /// <summary>
        /// Human readable complete product code; Eg. [Blood Product Code][Product Modifier][Donation Type][Division ID]
        /// </summary>
        public String FullProductCode { get; set; }

        /// <summary>
        /// Description of the display text used to identify a Product category. 
        /// </summary>
        public Int32 ProductCategoryId { get; set; }

        #endregion Properties
    }
}
