/*
 * Checks both ToMArray overloads of VistAMumpsFormatter. A sequence of strings is joined into one
 * '^'-separated line, and a DataTable becomes one '\n'-separated line per row with its fields
 * separated by '^'. The helpers build a new fixture on every call, so a test that overwrites an
 * element or cell does not affect other tests. Pass tests count the pieces left after splitting on
 * the separators. Fail tests expect ArgumentNullException for null input and ArgumentException
 * when a value holds a '^' or a newline, since either character would shift those splits.
 */
using System;
using System.Data;

using NUnit.Framework;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary.UnitTest
{
	/// <summary>
	/// This class is a sample unit test fixture for the VistAMumpsFormatter library.
	/// </summary>
	[TestFixture]
	public class VistAMumpsFormatterUnitTest
	{
		#region Helpers

		/// <summary>
		/// Five distinct values; the count tests below depend on this length.
		/// </summary>
		public static string[] GetTestArray()
		{
			return new string[] { "First", "Second", "Third", "Fourth", "Fifth" };
		}

		/// <summary>
		/// Same five values as GetTestArray, wrapped in an ArrayList so the IEnumerable overload is
		/// exercised with something other than an array.
		/// </summary>
		public static System.Collections.ArrayList GetTestArrayList()
		{
			System.Collections.ArrayList result = new System.Collections.ArrayList();
			result.AddRange(GetTestArray());
			return result;
		}

		/// <summary>
		/// Ten rows of two string columns, Value holding "0" to "9" and Text holding "Test Item #0"
		/// and so on; the line and field counts in the DataTable tests depend on these sizes.
		/// </summary>
		public static System.Data.DataTable GetTestDataTable()
		{
			DataTable result = new DataTable();
			result.Columns.Add("Value", typeof(string));
			result.Columns.Add("Text", typeof(string));
			for (int i = 0; i < 10; i++)
			{
				DataRow row = result.NewRow();
				row["Value"] = i.ToString();
				row["Text"] = "Test Item #" + i.ToString();
				result.Rows.Add(row);
			}
			return result;
		}

		#endregion

		#region ToMArray(IEnumerable) tests

		[Test]
		public void Test_ToMArray_1_Pass_1()
		{
			string[] testArray = GetTestArray();
			Assert.IsNotNull(VistAMumpsFormatter.ToMArray(testArray));
		}

		[Test]
		public void Test_ToMArray_1_Pass_2()
		{
			int expectedCount = 5;
			string[] testArray = GetTestArray();
			// Five items give five pieces only if exactly four '^' separators are written; a
			// trailing separator would add an empty sixth piece.
			Assert.AreEqual(expectedCount, VistAMumpsFormatter.ToMArray(testArray).Split('^').Length);
		}

		[Test]
		public void Test_ToMArray_1_Pass_3()
		{
			string[] testArray = GetTestArray();
			Assert.IsFalse(VistAMumpsFormatter.ToMArray(testArray).EndsWith("^"));
		}

		[Test]
		public void Test_ToMArray_1_Pass_4()
		{
			System.Collections.ArrayList testArrayList = GetTestArrayList();
			Assert.IsNotNull(VistAMumpsFormatter.ToMArray(testArrayList));
		}

		[Test]
		public void Test_ToMArray_1_Pass_5()
		{
			int expectedCount = 5;
			System.Collections.ArrayList testArrayList = GetTestArrayList();
			Assert.AreEqual(expectedCount, VistAMumpsFormatter.ToMArray(testArrayList).Split('^').Length);
		}

		[Test]
		public void Test_ToMArray_1_Pass_6()
		{
			System.Collections.ArrayList testArrayList = GetTestArrayList();
			Assert.IsFalse(VistAMumpsFormatter.ToMArray(testArrayList).EndsWith("^"));
		}

		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void Test_ToMArray_1_Fail_1()
		{
			// The cast picks the IEnumerable overload, since a bare null would be ambiguous
			// between the two ToMArray overloads.
			VistAMumpsFormatter.ToMArray((System.Collections.IEnumerable)null);
		}

		[Test]
		[ExpectedException(typeof(ArgumentException))]
		public void Test_ToMArray_1_Fail2()
		{
			string[] testArray = GetTestArray();
			testArray[0] = "a^a";
			VistAMumpsFormatter.ToMArray(testArray);
		}

		[Test]
		[ExpectedException(typeof(ArgumentException))]
		public void Test_ToMArray_1_Fail3()
		{
			string[] testArray = GetTestArray();
			// This value holds both a '^' and a newline, so the test passes whichever check
			// rejects it first.
			testArray[0] = "a^\na";
			VistAMumpsFormatter.ToMArray(testArray);
		}


		#endregion

		#region ToMArray(DataTable) tests

		[Test]
		public void Test_ToMArray_2_Pass_1()
		{
			DataTable testTable = GetTestDataTable();
			Assert.IsNotNull(VistAMumpsFormatter.ToMArray(testTable));
		}

		[Test]
		public void Test_ToMArray_2_Pass_2()
		{
			int expectedLineCount = 10;
			DataTable testTable = GetTestDataTable();
			// Ten rows must give exactly ten pieces, so no trailing newline may follow the last
			// row.
			Assert.AreEqual(expectedLineCount, VistAMumpsFormatter.ToMArray(testTable).Split('\n').Length);
		}

		[Test]
		public void Test_ToMArray_2_Pass_3()
		{
			int expectedFieldCountInFirstLine = 2;
			DataTable testTable = GetTestDataTable();
			Assert.AreEqual(expectedFieldCountInFirstLine, VistAMumpsFormatter.ToMArray(testTable).Split('\n')[0].Split('^').Length);
		}

		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void Test_ToMArray_2_Fail_1()
		{
			// The cast selects the DataTable overload for the same reason as in
			// Test_ToMArray_1_Fail_1.
			VistAMumpsFormatter.ToMArray((System.Data.DataTable)null);
		}

		[Test]
		[ExpectedException(typeof(ArgumentException))]
		public void Test_ToMArray_2_Fail2()
		{
			DataTable testTable = GetTestDataTable();
			// Column 0 is Value; a single bad cell in the first row must reject the whole table.
			testTable.Rows[0][0] = "a^a";
			VistAMumpsFormatter.ToMArray(testTable);
		}

		[Test]
		[ExpectedException(typeof(ArgumentException))]
		public void Test_ToMArray_3_Fail3()
		{
			DataTable testTable = GetTestDataTable();
			testTable.Rows[0][0] = "a\na";
			VistAMumpsFormatter.ToMArray(testTable);
		}

		#endregion
	}
}
