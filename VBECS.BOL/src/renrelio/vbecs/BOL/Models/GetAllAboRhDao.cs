namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Class used to DB SP renrelio.vbecs.DataAccess.spGetAllAboRh
    /// </summary>
    public class GetAllAboRhDao : IAboRhDisplay
    {
        /// <summary>
        /// Used by the scan path; not part of equality.
        /// </summary>
        public string ScanBloodTypeCode { get; set; }
        /// <summary>
        /// The ABO Rh Text
        /// </summary>
        public string BloodTypeRhFactor { get; set; }

        /// <summary>
        /// The Rh code
        /// </summary>
        public string RhFactorCode { get; set; }

        /// <summary>
        /// The ABO code
        /// </summary>
        public string BloodTypeCode { get; set; }

        /// <summary>
        /// Column to sort by when displaying types for add ship
        /// </summary>
        public int SortColumn { get; set; }

        /// <summary>
        /// Overrides Object.Equals. 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Two items are equal when the display text and sort column match; codes are ignored.
            GetAllAboRhDao aboRHTemp = obj as GetAllAboRhDao;
            if (aboRHTemp == null)
                return false;
            return aboRHTemp.BloodTypeRhFactor == this.BloodTypeRhFactor 
                && aboRHTemp.SortColumn == this.SortColumn;
        }

        public override int GetHashCode()
        {
            // Throws if BloodTypeRhFactor is null.
            return this.BloodTypeRhFactor.GetHashCode() + this.SortColumn.GetHashCode();
        }
        
    }
}
