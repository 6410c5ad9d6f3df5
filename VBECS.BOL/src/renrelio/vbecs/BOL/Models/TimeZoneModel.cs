using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// A time zone with its single-character id, long name and standard time text.
    /// </summary>
    public class TimeZoneModel : IModule
    {
        #region Data Members

        public char TimeZoneID { get; private set; }
        public string LongName { get; private set; }
        public string StandardTimeText { get; private set; }

        #endregion

        /// <summary>
        /// Protected so rows are loaded only from inside this class or by subclasses.
        /// </summary>
        protected TimeZoneModel(DataRow dtRow)
        {
            LoadFromDataRow(dtRow);
        }

        /// <summary>
        /// Fetches the row by id; the loader throws ArgumentNullException if no row comes back.
        /// </summary>
        public TimeZoneModel(char timeZoneID)
        {
            LoadFromDataRow(DAL.TimeZone.GetByID(timeZoneID));
        }

        public TimeZoneModel()
        {
            // A null character and empty strings mark a time zone that is not set.
            TimeZoneID = '\x0000';
            LongName = string.Empty;
            StandardTimeText = string.Empty;
        }

        /// <summary>
        /// Loads data from the BO into the pass through data row for saving to the data access layer
        /// </summary>
        /// <param name="dtRow">The data row that will be used for saving in the Data Access Layer</param>
        /// <returns>A DataRow with the information contained within the class.</returns>
        public DataRow LoadDataRowFromThis(DataRow dtRow)
        {
            //Load information into data row
            dtRow["TimeZoneId"] = StDbNullConvert.From(TimeZoneID);
            dtRow["TimeZoneName"] = StDbNullConvert.From(LongName);
            dtRow["StandardTimeText"] = StDbNullConvert.From(StandardTimeText);
            return dtRow;
        }

        /// <summary>
        /// Retrieves the information from a data row and populates the object.
        /// </summary>
        /// <param name="dtRow">The data row that was populated with the data from the DAL.</param>
        public void LoadFromDataRow(DataRow dtRow)
        {
            // All three columns must be non-null before any property is assigned.
            if (dtRow == null) throw new ArgumentNullException(nameof(dtRow));
            
            //Check if the data row contains the correct non nullable columns
            Utility.RequireNonNullColumns(dtRow, "TimeZoneId", "StandardTimeText", "TimeZoneName");

            //Load information into properties
            TimeZoneID = StDbNullConvert.ToChar(dtRow["TimeZoneId"]);
            LongName = StDbNullConvert.ToString(dtRow["TimeZoneName"]);
            StandardTimeText = StDbNullConvert.ToString(dtRow["StandardTimeText"]);
        }

        public static List<TimeZoneModel> GetAllSortedByName()
        {
            // The table here only sizes the list; the loop calls GetAll again, so the rows may
            // differ from the first call.
            var tbl = DAL.TimeZone.GetAll();
            var list = new List<TimeZoneModel>(tbl.Rows.Count);
            foreach (DataRow row in DAL.TimeZone.GetAll().Rows)
            {
                list.Add(new TimeZoneModel(row));
            }
            // Sorted by long name, not by standard time text.
            list.Sort(new TimeZoneModelComparer());
            return list;
        }

        /// <summary>
        /// Used to sort the objects by the TimeZone
        /// </summary>
        private class TimeZoneModelComparer : IComparer<TimeZoneModel>
        {
            #region IComparer<TimeZoneModel> Members

            public int Compare(TimeZoneModel x, TimeZoneModel y)
            {
                return Comparer.DefaultInvariant.Compare(x.LongName, y.LongName);
            }
            #endregion
        }
    }
}
