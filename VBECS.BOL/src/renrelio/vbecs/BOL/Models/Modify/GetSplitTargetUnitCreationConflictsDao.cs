using System;

namespace renrelio.vbecs.BOL.Models.Modify
{
    /// <summary>
   /// Class used to DB SP GetSplitTargetUnitCreationConflicts
    /// </summary>
    public class GetSplitTargetUnitCreationConflictsDao
    {
        /// <summary>
        /// The Blood Banks identifier for the facility where this blood unit was originated or entered into inventory
        /// </summary>
        public String UnitDivisionId { get; set; }

        /// <summary>
        /// Facility modified blood product code.
        /// </summary>
        public String ProductCode { get; set; }
        
        /// <summary>
         /// A state designating the category of donor; designed for display or reporting.
        /// </summary>
        public String DonationTypeCode { get; set; }

        /// <summary>
         /// This is likely the most common way to refer to a unit, label version dependent.
        /// </summary>
        public String EyeReadableUnitId { get; set; }

        /// <summary>
        /// Guid assigned to a unique Blood Unit in the inventory.
        /// </summary>
        public Guid BloodUnitGuid { get; set; }
    }
}
