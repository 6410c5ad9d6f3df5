using System;
using System.Data;

namespace renrelio.vbecs.BOL.Models.Modify
{
    /// <summary>
    /// Class used to DB SP renrelio.vbecs.DataAccess.GetNextPoolCounter
    /// </summary>
    public class GetNextPoolCounterDao
    {
        /// <summary>
        /// Unique Guid identifier.
        /// </summary>
        public Guid PoolCounterGuid { get; set; }

        /// <summary>
        /// The counter value.
        /// </summary>
        public Int32 CounterValue { get; set; }

        /// <summary>
        /// Indicates whether this is the latest accurate data.
        /// </summary>
        public String RecordStatusCode { get; set; }

        /// <summary>
        /// Facility ID.
        /// </summary>
        public String DivisionCode { get; set; }

        /// <summary>
        /// Pool counter year.
        /// </summary>
        public String CounterYear { get; set; }

        /// <summary>
        /// User that updated the object.
        /// </summary>
        public String LastUpdateUser { get; set; }

        /// <summary>
        /// The last function that was executing when the record was altered.
        /// </summary>
        public Int32 LastUpdateFunctionId { get; set; }

        /// <summary>
        /// Timestamp determining last altering of record.
        /// </summary>
        public Byte[] RowVersion { get; set; }

        /// <summary>
        /// Builds a one-row table that marks this counter inactive; RowVersion is carried so the
        /// update can detect concurrent changes.
        /// </summary>
        public DataTable GetInactivatePoolCounterTable()
        {
            var table = new DataTable("PoolCounter");
            table.Columns.Add("PoolCounterGuid", typeof(Guid));
            table.Columns.Add("RecordStatusCode", typeof(String));
            table.Columns.Add("RowVersion", typeof(Byte[]));

            DataRow row = table.NewRow();

            row["PoolCounterGuid"] = this.PoolCounterGuid;
            // false maps to the inactive record status code.
            row["RecordStatusCode"] = Common.Utility.GetRecordStatusCodeCharFromBoolean(false);
            row["RowVersion"] = this.RowVersion;

            table.Rows.Add(row);

            return table;
        }
    }
}
