/*
 * Loads one testing method row from the reference data layer by its code and exposes that row's
 * columns as read-only values, returning an empty string, zero, MinValue or null in place of
 * DBNull.
 */
#region

using System;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;

#endregion

namespace renrelio.vbecs.BOL
{
	public class TestingMethod
	{
		private DataTable _testingMethodDataTable;
		private DataRow _testingMethodDataRow;

		public TestingMethod(string testingMethodCode)
		{
			// The lookup runs in the constructor, so each GetTestingMethod call goes to the data
			// layer again.
			GetTestingMethodData(testingMethodCode);
		}

		protected void LoadFromDataRow(DataRow dataRow)
		{
			// Keeps a reference to the row and its owning table; the row is not copied, so later
			// changes to it show through the properties.
			_testingMethodDataTable = dataRow.Table;
			_testingMethodDataRow = dataRow;
		}

		private void GetTestingMethodData(string testingMethodCode)
		{
			LoadFromDataRow(DAL.ReferenceData.GetTestingMethod(testingMethodCode));
		}

		public string TestingMethodCode
		{
			get
			{
				return _testingMethodDataRow.IsNull("TestingMethodCode") ? "" : (string)_testingMethodDataRow["TestingMethodCode"];
			}
		}

		public string TestingMethodText
		{
			get
			{
				return _testingMethodDataRow.IsNull("TestingMethodText") ? "" : (string)_testingMethodDataRow["TestingMethodText"];
			}
		}

		public short SortColumn
		{
			get
			{
				// The unboxing cast needs the column to hold a short; any other numeric type
				// throws InvalidCastException.
				return _testingMethodDataRow.IsNull("SortColumn") ? (short)0 : (short)_testingMethodDataRow["SortColumn"];
			}
		}

		public DateTime LastUpdateDate
		{
			get
			{
				return _testingMethodDataRow.IsNull("LastUpdateDate") ? DateTime.MinValue : (DateTime)_testingMethodDataRow["LastUpdateDate"];
			}
		}

		public string LastUpdateUser
		{
			get
			{
				return _testingMethodDataRow.IsNull("LastUpdateUser") ? "" : (string)_testingMethodDataRow["LastUpdateUser"];
			}
		}

		public byte[] RowVersion
		{
			get
			{
				return _testingMethodDataRow.IsNull("RowVersion") ? null : (byte[])_testingMethodDataRow["RowVersion"];
			}
		}
		public static TestingMethod GetTestingMethod(string testingMethodCode)
		{
			return new TestingMethod(testingMethodCode);
		}
	}
}
