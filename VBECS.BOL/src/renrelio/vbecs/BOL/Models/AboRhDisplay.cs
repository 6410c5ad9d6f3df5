using System;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Display model for an ABO/Rh choice with its sort position.
    /// </summary>
    public class AboRhDisplay : IAboRhDisplay
    {

        /// <summary>
        /// The Blood type for Display
        /// </summary>
        public  string BloodTypeRhFactor { get; set; }

         /// <summary>
        /// The Blood Type Rh factor
        /// </summary>
        public string RhFactorCode { get; set; }

         /// <summary>
        /// The Blood Type
        /// </summary>
        public string BloodTypeCode { get; set; }
        
         
         /// <summary>
         /// Column to sort by when displaying types for add ship
         /// </summary>
         public int SortColumn { get; set; }
        

    }
}
