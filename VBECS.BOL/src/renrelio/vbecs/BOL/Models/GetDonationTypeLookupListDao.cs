using System;
using System.Linq;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Class used to DB SP renrelio.vbecs.DataAccess.spGetDonationTypeLookupList
    /// </summary>
    public class GetDonationTypeLookupListDao
    {
        /// <summary>
        /// Unique numeric identifier used to represent a donation type.
        /// </summary>
        public Int32 DonationTypeId { get; set; }

        /// <summary>
        /// Single character code for this donation type.
        /// </summary>
        public char DonationTypeCode { get; set; }

        /// <summary>
        /// Basic the verbose System.String identifying this donation type.
        /// </summary>
        public String DonationTypeText { get; set; }

        /// <summary>
        /// Bind Data from BLD*1*11
        /// </summary>
        public String DonorText { get; set; }

        /// <summary>
        /// Indicates whether donation type is a direct donation.
        /// </summary>
        public Char DirectedType { get; set; }

        /// <summary>
        /// Category of type of product
        /// </summary>
        public Int32 ProductCategoryId { get; set; }

        /// <summary>
        /// Display order of the donation type in lists.
        /// </summary>
        public Int32 SortColumn { get; set; }
        
         /// <summary>
        /// Binds data from BLD*1*11
        /// </summary>
        public Boolean IsBiohazardous { get; set; }

        /// <summary>
        /// Binds data from BLD*1*11
        /// </summary>
        public Boolean IsEligibleForCrossover { get; set; }
    }
}
