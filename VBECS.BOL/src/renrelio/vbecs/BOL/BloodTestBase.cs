/*
 * Holds one blood unit test's key, test type, date, result id and comments, and maps them to and
 * from a DataRow. The row-taking constructor fills the fields through LoadFromDataRow, and
 * LoadDataRowFromThis writes them back into a caller's row. Both directions skip any column the
 * row's table lacks, so a row may carry only some of these values. On load, null columns become
 * defaults: Guid.Empty, empty strings, DateTime.MinValue, or a test type built with id 0.
 */
using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// This is the base class for all blood unit tests. It has all the required fields for a blood unit test.
    /// </summary>
    public class BloodTestBase : BaseBusinessObject
    {
        public BloodTestBase()
        {
        }

        #region "Contructors"




        /// <summary>
        /// For those that need an instance created from data inside a datarow
        /// </summary>
        public BloodTestBase(DataRow dr)
        {
            // Fields whose columns are absent from the row keep their defaults: Guid.Empty, null
            // strings, DateTime.MinValue and a null BloodTestTypeObj.
            this.LoadFromDataRow(dr);
        }


        #endregion

        #region "Variables"

        private Guid _bloodUnitTestGuid;
        /// <summary>
        /// Only the BloodTestTypeId of this object crosses to and from a row.
        /// </summary>
        private BloodTestType _bloodTestType;
        private string _testComments;
        private string _testResultId;
        private DateTime _testDate;

        #endregion

        #region "Properities"



        /// <summary>
        /// GUID to the Blood unit test
        /// </summary>
        public Guid BloodUnitTestGuid
        {
            get { return _bloodUnitTestGuid; }
            set
            {
                _bloodUnitTestGuid = value;
            }
        }

        /// <summary>
        /// Blood Test Type
        /// </summary>
        public BloodTestType BloodTestTypeObj
        {
            get
            {
                return this._bloodTestType;
            }
            set
            {
                this._bloodTestType = value;
            }
        }

        /// <summary>
        /// Date of the test
        /// </summary>
        public DateTime TestDate
        {
            get
            {
                return this._testDate;
            }
            set
            {
                this._testDate = value;
            }
        }

        /// <summary>
        /// Result of the blood test
        /// </summary>
        public string TestResultId
        {
            get
            {
                return this._testResultId;
            }
            set
            {
                this._testResultId = value;
            }
        }

        /// <summary>
        /// Test comments
        /// </summary>
        public string TestComments
        {
            get
            {
                return this._testComments;
            }
            set
            {
                this._testComments = value;
            }
        }
        #endregion


        /// <summary>
        /// Each property is written only when the table has a column of that name, and the same row
        /// is returned. If the table has a BloodTestTypeId column, BloodTestTypeObj must already be
        /// set, because its id is read without a check.
        /// </summary>
        public override DataRow LoadDataRowFromThis(System.Data.DataRow dtRow)
        {
            if (dtRow.Table.Columns.Contains("BloodUnitTestGuid"))
                dtRow["BloodUnitTestGuid"] = this.BloodUnitTestGuid;
            if (dtRow.Table.Columns.Contains("BloodTestTypeId"))
                dtRow["BloodTestTypeId"] = this.BloodTestTypeObj.BloodTestTypeId;
            if (dtRow.Table.Columns.Contains("TestComments"))
                dtRow["TestComments"] = this.TestComments;
            if (dtRow.Table.Columns.Contains("TestDate"))
                dtRow["TestDate"] = this.TestDate;
            if (dtRow.Table.Columns.Contains("TestResultId"))
                dtRow["TestResultId"] = this.TestResultId;
            if (dtRow.Table.Columns.Contains("DivisionCode"))
                dtRow["DivisionCode"] = LogonUser.LogonUserDivisionCode;
            
            return dtRow;
        }

        /// <summary>
        /// Reads each column only when the table has it, so the same loader serves rows with
        /// different column sets.
        /// </summary>
        protected override void LoadFromDataRow(System.Data.DataRow dtRow)
        {
            if (dtRow.Table.Columns.Contains("BloodUnitTestGuid"))
            {
                if (dtRow.IsNull("BloodUnitTestGuid"))
                {
                    this.BloodUnitTestGuid = Guid.Empty;
                }
                else
                {
                    // A direct cast, so a non-null value in this column must be a Guid.
                    this.BloodUnitTestGuid = (Guid)dtRow["BloodUnitTestGuid"];
                }
            }

            if (dtRow.Table.Columns.Contains("BloodTestTypeId"))
            {
                // A null id leaves 0, so a BloodTestType object is still created rather than left
                // null.
                int testTypeId = 0;
                if (!dtRow.IsNull("BloodTestTypeId"))
                {
                    // Unboxing to int needs the column to hold an Int32; any other numeric type
                    // would throw InvalidCastException.
                    testTypeId = (int)dtRow["BloodTestTypeId"];
                }
                this.BloodTestTypeObj = new BloodTestType(testTypeId);
            }

            if (dtRow.Table.Columns.Contains("TestComments"))
            {
                if (dtRow.IsNull("TestComments"))
                {
                    // A null comment is loaded as an empty string, so callers get a non-null value
                    // whenever the column exists.
                    this.TestComments = string.Empty;
                }
                else
                {
                    this.TestComments = dtRow["TestComments"].ToString();
                }
            }

            if (dtRow.Table.Columns.Contains("TestDate"))
            {
                if (dtRow.IsNull("TestDate"))
                {
                    // A null date is loaded as DateTime.MinValue, and writing the object back puts
                    // MinValue rather than DBNull into the column.
                    this.TestDate = DateTime.MinValue;
                }
                else
                {
                    this.TestDate = (DateTime)dtRow["TestDate"];
                }
            }

            if (dtRow.Table.Columns.Contains("TestResultId"))
            {
                if (dtRow.IsNull("TestResultId"))
                {
                    this.TestResultId = string.Empty;
                }
                else
                {
                    // ToString accepts any column type, so the result id is always held as text.
                    this.TestResultId = dtRow["TestResultId"].ToString();
                }
            }
        }
    }
}
