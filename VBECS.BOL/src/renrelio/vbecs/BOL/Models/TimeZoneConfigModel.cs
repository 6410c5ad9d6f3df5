using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Pairs a time zone with its daylight saving mode and custom start and end dates.
    /// </summary>
    public class TimeZoneConfigModel : IModule
    {
        public TimeZoneModel TimeZoneModel { get; set; }

        public DaylightSavingsType DaylightSavingsType { get; set; }

        public DateTime CustomDaylightSavingsStart { get; set; }

        public DateTime CustomDaylightSavingsEnd { get; set; }
        
        /// <summary>
        /// Defaults to standard daylight saving with an empty time zone and null custom dates.
        /// </summary>
        public TimeZoneConfigModel()
        {
            DaylightSavingsType = DaylightSavingsType.Standard;
            TimeZoneModel = new TimeZoneModel();
            CustomDaylightSavingsStart = StNullConvert.DateTimeNull;
            CustomDaylightSavingsEnd = StNullConvert.DateTimeNull;
        }

        public TimeZoneConfigModel(DataRow dtRow)
        {
            LoadFromDataRow(dtRow);
        }

        /// <summary>
        /// Loads data from the BO into the pass through data row for saving to the data access layer
        /// </summary>
        /// <param name="dtRow">The data row that will be used for saving in the Data Access Layer</param>
        /// <returns>A DataRow with the information contained within the class.</returns>
        public DataRow LoadDataRowFromThis(DataRow dtRow)
        {
            if (dtRow == null) throw new ArgumentNullException(nameof(dtRow));
            
            //Load information into data row
            dtRow["TimeZoneId"] = StDbNullConvert.From(TimeZoneModel.TimeZoneID);
            // The enum is stored as its definition id, not as its numeric value.
            dtRow["DaylightSavingsTypeId"] = DaylightSavingsTypeDefinition.GetDaylightSavingsTypeId(DaylightSavingsType);
            LoadCustomDaylightSavinsConfigToDataRow(dtRow);
            return dtRow;
        }

        /// <summary>
        /// Custom dates are written only for Custom mode; other modes write null dates so stale
        /// dates do not persist.
        /// </summary>
        private void LoadCustomDaylightSavinsConfigToDataRow(DataRow dtRow)
        {
            // If the custom configuration has been enabled, write the dates to the data role
            
            if (DaylightSavingsType == DaylightSavingsType.Custom)
            {
                dtRow["DaylightSavingsStartDate"] = StDbNullConvert.From(CustomDaylightSavingsStart);
                dtRow["DaylightSavingsEndDate"] = StDbNullConvert.From(CustomDaylightSavingsEnd);
            }
            // Otherwise, write a null date to ensure that the data row doesn't have any leftover information
            else
            {
                dtRow["DaylightSavingsStartDate"] = StDbNullConvert.From(StNullConvert.DateTimeNull);
                dtRow["DaylightSavingsEndDate"] = StDbNullConvert.From(StNullConvert.DateTimeNull);
            }
        }

        /// <summary>
        /// Retrieves the information from a data row and populates the object.
        /// </summary>
        /// <param name="dtRow">The data row that was populated with the data from the DAL.</param>
        public void LoadFromDataRow(DataRow dtRow)
        {
            if (dtRow == null) throw new ArgumentNullException(nameof(dtRow));
            
            //Load information into properties
            TimeZoneModel = new TimeZoneModel(StDbNullConvert.ToChar(dtRow["TimeZoneId"]));
            DaylightSavingsType = DaylightSavingsTypeDefinition.GetDaylightSavingsTypeFromId(
                StDbNullConvert.ToInt32(dtRow["DaylightSavingsTypeId"]));
            // The custom dates are loaded whatever the mode; outside Custom mode they come from
            // nulled columns.
            CustomDaylightSavingsStart = StDbNullConvert.ToDateTime(dtRow["DaylightSavingsStartDate"]);
            CustomDaylightSavingsEnd = StDbNullConvert.ToDateTime(dtRow["DaylightSavingsEndDate"]);
        }

        /// <summary>
        /// Used to sort the objects by the TimeZone
        /// </summary>
        private class TimeZoneConfigModelComparer : IComparer<TimeZoneConfigModel>
        {
            #region IComparer<TimeZoneConfigModel> Members

            public int Compare(TimeZoneConfigModel x, TimeZoneConfigModel y)
            {
                // Sorts by standard time text using invariant culture comparison.
                return Comparer.DefaultInvariant.Compare(x.TimeZoneModel.StandardTimeText, y.TimeZoneModel.StandardTimeText);
            }
            #endregion
        }
    }
}
