using System;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL.Models.Modify
{
    /// <summary>
    /// This antigen structured used by the modify blood product service is used 
    /// for modifications, as well as providing the ability to change
    /// these results after the modificaiton, if valid.
    /// </summary>
    public class SourceUnitAntigen
    {
        #region Public Properties

        /// <summary>
        /// The Antigen Type Id
        /// </summary>
        public Int32 AntigenTypeId { get; set; }

        /// <summary>
        /// The Antigen Type Name
        /// </summary>
        public String AntigenTypeName { get; set; }

        /// <summary>
        /// Where 1=Positive, 0=Negative
        /// </summary>
        public Int32 Positive { get; set; }

        #endregion

        /// <summary>
        /// Overrides Object.Equals.  Equals when all data members match.
        /// </summary>
        /// <param name="obj">object to compare with</param>
        /// <returns>true when objects are found to have equal data members</returns>
        public override bool Equals(object obj)
        {
            SourceUnitAntigen unitAntigenTemp = obj as SourceUnitAntigen;
            if (unitAntigenTemp == null)
                return false;
            // Equal only when id, name and result all match.
            return unitAntigenTemp.AntigenTypeId == this.AntigenTypeId && 
                   unitAntigenTemp.AntigenTypeName == this.AntigenTypeName &&
                   unitAntigenTemp.Positive == this.Positive;
        }

        public override int GetHashCode()
        {
            // Throws if AntigenTypeName is null; equal objects give equal hashes since all three
            // fields take part.
            return this.AntigenTypeId.GetHashCode() + this.AntigenTypeName.GetHashCode() + this.Positive.GetHashCode();
        }

    }
}
