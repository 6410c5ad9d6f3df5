using System;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Class used to DB SP renrelio.vbecs.DataAccess.GetAntigenTypingForConsistencyCheck
    /// </summary>
    public class GetAntigenTypingForConsistencyCheckDao
    {
        /// <summary>
        ///The AntigenType ID 
        /// </summary>
        public Int32 AntigenTypeId { get; set; }

        /// <summary>
        ///The Antigen Text 
        /// </summary>
        public string AntigenTypeName { get; set; }

        /// <summary>
        ///Indicates if this unit is Positive
        /// </summary>
        public int Positive { get; set; }

        /// <summary>
        ///The Last Update Date
        /// </summary>
        public DateTime LastUpdateDate { get; set; }
    }
}
