/*
 * Exposes one row of blood type data as typed read-only properties, mapping null columns to 0, an
 * empty string, DateTime.MinValue or null. Only the implicit parameterless constructor exists. The
 * row therefore has to come through the protected LoadFromDataRow, which only this class and
 * derived classes can call and which must run before any property is read.
 */
using System;
using System.Data;

namespace renrelio.vbecs.BOL
{
    public class BloodType
    {
        #region " Private/Protected Fields "

        DataTable _bloodTypeDataTable;
        /// <summary>
        /// Null until LoadFromDataRow assigns it; every getter reads it.
        /// </summary>
        DataRow _bloodTypeDataRow;

        #endregion

        #region " Data Load Methods "

        /// <summary>
        /// Holds the caller's row by reference along with its owning table; nothing here queries
        /// the data layer.
        /// </summary>
        protected void LoadFromDataRow(DataRow dataRow)
        {
            _bloodTypeDataTable = dataRow.Table;
            _bloodTypeDataRow = dataRow;
        }
        #endregion " Data Load Methods "
        #region " Public Properties "

        public string BloodTypeCode
        {
            get
            {
                if (_bloodTypeDataRow.IsNull("BloodTypeCode"))
                    return "";
                return ((string)_bloodTypeDataRow["BloodTypeCode"]);
            }
        }
        public string BloodTypeText
        {
            get
            {
                if (_bloodTypeDataRow.IsNull("BloodTypeText"))
                    return "";
                return ((string)_bloodTypeDataRow["BloodTypeText"]);
            }
        }
        public short SortColumn
        {
            get
            {
                if (_bloodTypeDataRow.IsNull("SortColumn"))
                    return 0;
                // Direct unboxing: the column must contain an Int16 or the cast throws.
                return ((short)_bloodTypeDataRow["SortColumn"]);
            }
        }
        public DateTime LastUpdateDate
        {
            get
            {
                if (_bloodTypeDataRow.IsNull("LastUpdateDate"))
                    return System.DateTime.MinValue;
                return ((DateTime)_bloodTypeDataRow["LastUpdateDate"]);
            }
        }
        public string LastUpdateUser
        {
            get
            {
                if (_bloodTypeDataRow.IsNull("LastUpdateUser"))
                    return "";
                return ((string)_bloodTypeDataRow["LastUpdateUser"]);
            }
        }
        public byte[] RowVersion
        {
            get
            {
                if (_bloodTypeDataRow.IsNull("RowVersion"))
                    return null;
                return ((byte[])(_bloodTypeDataRow["RowVersion"]));
            }
        }

        #endregion " Public Properties "
    }
}
