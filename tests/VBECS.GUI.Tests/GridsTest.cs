/*
 * Hosts each of the four test-entry grid controls on a shown VbecsBaseForm and checks that it
 * contains a VbecsDataGrid. It then exercises the static phenotype and weak D interpretations of
 * AntigenTyping and the private ABO interpretation of DataGridAboRH. Row builds a one-row
 * DataTable with the grids' column names, so the interpretations can be fed rows without a grid.
 * The ABO test instead plants a row in the grid's private _drABORh field by reflection before
 * invoking InterpretABO.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using renrelio.vbecs.BOL;
using renrelio.vbecs.GUI.controls;

namespace renrelio.vbecs.GUI.Tests
{
	/// <summary>
	/// The four test-entry grids as a screen hosts them (under Xvfb), and the interpretation
	/// rules they rest on.
	/// </summary>
	[TestFixture]
	public class GridsTest
	{
		[Test]
		public void EachGridIsCreatedOnAScreen()
		{
			// Each grid type gets its own screen, created and disposed inside the loop, so a
			// failure names the grid through type.Name.
			foreach (Type type in new[] { typeof(AntigenTypingWeakD), typeof(DataGridAboRH), typeof(DataGridDatC3), typeof(DataGridAbs) })
			{
				using (VbecsBaseForm screen = new VbecsBaseForm(false))
				{
					Control grid = (Control)Activator.CreateInstance(type);
					screen.Controls.Add(grid);
					screen.Show();
					// DoEvents pumps pending window messages so that showing and layout have run
					// before Visible and the child grid are checked.
					Application.DoEvents();
					Assert.IsTrue(grid.Visible, type.Name);
					Assert.IsNotNull(FindGrid(grid), type.Name);
					screen.Close();
				}
			}
		}

		/// <summary>
		/// Only direct children are searched. A VbecsDataGrid nested inside a panel of the control
		/// would not be found, and the search would return null.
		/// </summary>
		private static Control FindGrid(Control parent)
		{
			foreach (Control child in parent.Controls)
				if (child is VbecsDataGrid)
					return child;
			return null;
		}

		/// <summary>
		/// Arguments are column/value pairs: Row("IS", "0", "RT", "2") sets IS to 0 and RT to 2. An
		/// odd count throws IndexOutOfRangeException on the last pair. Columns that are not set
		/// stay DBNull.
		/// </summary>
		private static DataRow Row(params string[] columns)
		{
			DataTable table = new DataTable();
			foreach (string column in new[] { "IS", "RT", "37", "AHG", "CC", "Interp", "SystemInterp", "Indicator" })
				table.Columns.Add(column);
			// ReactivityPhaseCode is typed int, so the string given for it is converted on
			// assignment, and a non-numeric value would throw there.
			table.Columns.Add("ReactivityPhaseCode", typeof(int));
			DataRow row = table.NewRow();
			for (int i = 0; i < columns.Length; i += 2)
				row[columns[i]] = columns[i + 1];
			table.Rows.Add(row);
			return row;
		}

		[Test]
		public void PhenotypeRowIsInterpretedFromItsPhases()
		{
			// With phase code 2, IS 0 and RT 2 give P, and RT R gives N. With code 3 and only IS
			// filled, the result is X. With code 1 and nothing filled, the result is an empty
			// string.
			Assert.AreEqual("P", AntigenTyping.InterpretPhenotypeResults(Row("ReactivityPhaseCode", "2", "IS", "0", "RT", "2")));
			Assert.AreEqual("N", AntigenTyping.InterpretPhenotypeResults(Row("ReactivityPhaseCode", "2", "IS", "0", "RT", "R")));
			Assert.AreEqual("X", AntigenTyping.InterpretPhenotypeResults(Row("ReactivityPhaseCode", "3", "IS", "0")));
			Assert.AreEqual(string.Empty, AntigenTyping.InterpretPhenotypeResults(Row("ReactivityPhaseCode", "1")));
			// An AHG negative holds only with positive check cells.
			Assert.AreEqual("N", AntigenTyping.InterpretPhenotypeResults(Row("ReactivityPhaseCode", "4", "AHG", "0", "CC", "2")));
			// Same AHG 0 as the line above, but check cells 0 in place of 2 turn the negative into
			// I.
			Assert.AreEqual("I", AntigenTyping.InterpretPhenotypeResults(Row("ReactivityPhaseCode", "4", "AHG", "0", "CC", "0")));
			// A code that is no reaction is refused: no interpretation.
			Assert.AreEqual(string.Empty, AntigenTyping.InterpretPhenotypeResults(Row("ReactivityPhaseCode", "1", "IS", "Z")));
		}

		[Test]
		public void WeakDIsInterpretedWithItsControl()
		{
			// The first row is the test row. With no second row in the table, the method returns
			// an empty string and marks the row P with indicator V.
			DataRow test = Row("37", "0", "AHG", "1", "Interp", "P");
			DataTable table = test.Table;
			Assert.AreEqual(string.Empty, AntigenTyping.InterpretWeakDResults(table));
			Assert.AreEqual("P", test["SystemInterp"]);
			Assert.AreEqual("V", test["Indicator"]);

			DataRow control = table.NewRow();
			control["37"] = "0";
			control["AHG"] = "2";
			table.Rows.Add(control);
			Assert.AreNotEqual(string.Empty, AntigenTyping.InterpretWeakDResults(table));
			Assert.AreEqual("I", test["SystemInterp"]);
			Assert.AreEqual("E", test["Indicator"]);
		}

		[Test]
		public void AboIsInterpretedFromForwardAndReverseGrouping()
		{
			// The private _drABORh field is set by reflection to a one-column row whose AntiAB is
			// DBNull, which is the row InterpretABO works against in this test.
			DataGridAboRH grid = new DataGridAboRH();
			DataTable table = new DataTable();
			table.Columns.Add("AntiAB");
			table.Rows.Add(DBNull.Value);
			typeof(DataGridAboRH).GetField("_drABORh", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(grid, table.Rows[0]);
			MethodInfo interpretAbo = typeof(DataGridAboRH).GetMethod("InterpretABO", BindingFlags.NonPublic | BindingFlags.Instance);
			// Five strings are passed in order. The values 0, 0, empty, 3, 4 give O, and 4, 0,
			// empty, 0, 2 give A.
			Assert.AreEqual("O", interpretAbo.Invoke(grid, new object[] { "0", "0", "", "3", "4" }));
			Assert.AreEqual("A", interpretAbo.Invoke(grid, new object[] { "4", "0", "", "0", "2" }));
			// Forward and reverse grouping that disagree are inconclusive.
			Assert.AreEqual("I", interpretAbo.Invoke(grid, new object[] { "4", "0", "", "3", "2" }));
			// This is the A case with its second argument emptied, and the result turns to X.
			Assert.AreEqual("X", interpretAbo.Invoke(grid, new object[] { "4", "", "", "0", "2" }));
		}
	}
}
