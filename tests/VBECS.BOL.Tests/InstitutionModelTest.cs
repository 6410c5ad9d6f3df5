/*
 * Builds a one-row DataTable shaped like a stored associated-institution row and checks that
 * InstitutionModel's row constructor copies the institution division code, last update user and
 * record status code into its properties.
 */
using System;
using System.Data;
using NUnit.Framework;
using renrelio.vbecs.BOL.Models;

namespace renrelio.vbecs.BOL.Tests
{
	/// <summary>
	/// A division's associated institution, built from its row as the data layer returns it.
	/// </summary>
	[TestFixture]
	public class InstitutionModelTest
	{
		[Test]
		public void AStoredInstitutionRowBuildsItsModel()
		{
			DataTable table = new DataTable();
			table.Columns.Add("AssociatedInstitutionGuid", typeof(Guid));
			table.Columns.Add("DivisionCode", typeof(string));
			table.Columns.Add("InstitutionDivisionCode", typeof(string));
			table.Columns.Add("LastUpdateDate", typeof(DateTime));
			table.Columns.Add("LastUpdateFunctionId", typeof(int));
			table.Columns.Add("LastUpdateUser", typeof(string));
			table.Columns.Add("RecordStatusCode", typeof(string));
			table.Columns.Add("RowVersion", typeof(byte[]));
			// Only three of the eight values are asserted below; the fresh GUID, date, function id
			// and row version just fill the row's other columns.
			DataRow row = table.Rows.Add(Guid.NewGuid(), "589", "589A4", new DateTime(2026, 12, 1), 5, "AMOSS", "A", new byte[8]);

			InstitutionModel institution = new InstitutionModel(row);

			Assert.AreEqual("589A4", institution.InstitutionDivisionCode);
			Assert.AreEqual("AMOSS", institution.LastUpdateUser);
			Assert.AreEqual("A", institution.RecordStatusCode);
		}
	}
}
