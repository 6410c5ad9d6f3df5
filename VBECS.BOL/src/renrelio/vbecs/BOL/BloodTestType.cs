/*
 * Wraps one row of blood test type data and exposes its columns as typed read-only properties. An
 * instance gets its row in one of two ways: it asks DAL.BloodTestType for a table by ID and takes
 * the first row, or it is handed a row from a table loaded elsewhere. Both paths set the same two
 * fields, and every property reads the row field. Null column values come back as defaults (0, an
 * empty string, DateTime.MinValue or null) instead of DBNull.
 */
using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
    public class BloodTestType
    {
        #region " Private/Protected Fields "

        /// <summary>
        /// The table that owns the current row; both load paths set it, but no member of this class
        /// reads it.
        /// </summary>
        DataTable _bloodTestTypeDataTable;
        /// <summary>
        /// The row that every property reads; it stays null until a load path assigns it, so the
        /// properties can only be read after one has run.
        /// </summary>
        DataRow _bloodTestTypeDataRow;

        #endregion " Private/Protected Fields "
        #region " Constructor "

        /// <summary>
        /// Loads by ID through the data layer; see GetBloodTestTypeData for the case where no row
        /// matches.
        /// </summary>
        public BloodTestType(int bloodTestTypeID)
        {
            GetBloodTestTypeData(bloodTestTypeID);
        }
        /// <summary>
        /// Wraps an existing row without querying the data layer.
        /// </summary>
        public BloodTestType(DataRow dataRow)
        {
            LoadFromDataRow(dataRow);
        }

        #endregion " Constructor "
        #region " Data Load Methods "

        /// <summary>
        /// Keeps a reference to the caller's row rather than a copy, so later edits to that row
        /// show through the properties; a null row throws at the Table access.
        /// </summary>
        protected void LoadFromDataRow(DataRow dataRow)
        {
            _bloodTestTypeDataTable = dataRow.Table;
            _bloodTestTypeDataRow = dataRow;
        }
        /// <summary>
        /// Uses only the first row of the returned table. When the table is empty, for example an
        /// ID with no match leaving Rows.Count at 0, the assignment is skipped and the row field
        /// stays null.
        /// </summary>
        private void GetBloodTestTypeData(int bloodTestTypeID)
        {
            _bloodTestTypeDataTable = DAL.BloodTestType.GetBloodTestType(bloodTestTypeID);
            if (_bloodTestTypeDataTable.Rows.Count > 0)
            {
                _bloodTestTypeDataRow = _bloodTestTypeDataTable.Rows[0];
            }
        }
        /// <summary>
        /// Factory form of the ID constructor.
        /// </summary>
        public static BloodTestType GetBloodTestType(int bloodTestTypeID)
        {
            return new BloodTestType(bloodTestTypeID);
        }
        /// <summary>
        /// Returns the raw table for an orderable test ID without wrapping its rows in
        /// BloodTestType objects; a single row can be passed to the DataRow constructor.
        /// </summary>
        public static DataTable GetBloodTestTypes(string orderableTestId)
        {
            return DAL.BloodTestType.GetBloodTestTypes(orderableTestId);
        }

        #endregion " Data Load Methods "      
        #region " Public Properties "

        public int BloodTestTypeId
        {
            get
            {
                // Each getter checks IsNull first because casting DBNull throws; a column name
                // missing from the table makes IsNull throw instead.
                if (_bloodTestTypeDataRow.IsNull("BloodTestTypeId"))
                    return 0;
                return ((int)_bloodTestTypeDataRow["BloodTestTypeId"]);
            }
        }
        public string BloodTestName
        {
            get
            {
                if (_bloodTestTypeDataRow.IsNull("BloodTestName"))
                    return "";
                return ((string)_bloodTestTypeDataRow["BloodTestName"]);
            }
        }
        public int OrderableTestId
        {
            get
            {
                if (_bloodTestTypeDataRow.IsNull("OrderableTestId"))
                    return 0;
                return ((int)_bloodTestTypeDataRow["OrderableTestId"]);
            }
        }
        public short SortColumn
        {
            get
            {
                // The cast unboxes directly, so the column must hold an Int16; an Int32 value of 5
                // would throw InvalidCastException rather than convert.
                if (_bloodTestTypeDataRow.IsNull("SortColumn"))
                    return 0;
                return ((short)_bloodTestTypeDataRow["SortColumn"]);
            }
        }
        public DateTime LastUpdateDate
        {
            get
            {
                if (_bloodTestTypeDataRow.IsNull("LastUpdateDate"))
                    return System.DateTime.MinValue;
                return ((DateTime)_bloodTestTypeDataRow["LastUpdateDate"]);
            }
        }
        public string LastUpdateUser
        {
            get
            {
                if (_bloodTestTypeDataRow.IsNull("LastUpdateUser"))
                    return "";
                return ((string)_bloodTestTypeDataRow["LastUpdateUser"]);
            }
        }
        public byte[] RowVersion
        {
            get
            {
                // Unlike the other getters this one maps a null column to null rather than to an
                // empty value.
                if (_bloodTestTypeDataRow.IsNull("RowVersion"))
                    return null;
                return ((byte[])(_bloodTestTypeDataRow["RowVersion"]));
            }
        }
        public string TestedWith 
        { 
            get 
            {
                if (_bloodTestTypeDataRow.IsNull("TestedWith"))
                    return "";
                return ((string)_bloodTestTypeDataRow["TestedWith"]);
            }
        }
        public string Phase 
        { 
            get 
            {
                if (_bloodTestTypeDataRow.IsNull("Phase"))
                    return "";
                return ((string)_bloodTestTypeDataRow["Phase"]);
            }
        }
        public int ReportableTestId 
        { 
            get 
            {
                if (_bloodTestTypeDataRow.IsNull("ReportableTestId"))
                    return 0;
                return ((int)_bloodTestTypeDataRow["ReportableTestId"]);
            }
        }

        #endregion " Public Properties "
    }
}
