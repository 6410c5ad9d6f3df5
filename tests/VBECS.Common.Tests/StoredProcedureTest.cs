/*
 * Checks how the stored procedure helpers build parameters and map errors. MakeParameter picks the
 * SQL type from the value's runtime type, and a call to a server that does not answer must surface
 * as the code's own connection exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using NUnit.Framework;
using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.Common.Tests
{
	[TestFixture]
	public class StoredProcedureTest
	{
		[Test]
		public void MakeParameterTakesTheSqlTypeFromTheValue()
		{
			// An int maps to Int, a string to VarChar rather than NVarChar, a bool to Bit, a
			// DateTime to DateTime and a Guid to UniqueIdentifier.
			Assert.AreEqual(SqlDbType.Int, StoredProcedure.MakeParameter("@Count", 5).SqlDbType);
			Assert.AreEqual(SqlDbType.VarChar, StoredProcedure.MakeParameter("@Name", "A").SqlDbType);
			Assert.AreEqual(SqlDbType.Bit, StoredProcedure.MakeParameter("@Active", true).SqlDbType);
			Assert.AreEqual(SqlDbType.DateTime, StoredProcedure.MakeParameter("@When", DateTime.Now).SqlDbType);
			Assert.AreEqual(SqlDbType.UniqueIdentifier, StoredProcedure.MakeParameter("@Guid", Guid.NewGuid()).SqlDbType);
			SqlParameter param = StoredProcedure.MakeParameter("@Count", 5);
			Assert.AreEqual("@Count", param.ParameterName);
			Assert.AreEqual(5, param.Value);
		}

		[Test]
		public void LastUpdateUserParameterCarriesTheLoggedOnUser()
		{
			SqlParameter param = StoredProcedure.MakeLastUpdateUserSqlParam();

			Assert.AreEqual("@LastUpdateUser", param.ParameterName);
			// The value is the operating system account name, sent as a string.
			Assert.AreEqual(Environment.UserName, param.Value);
			Assert.AreEqual(DbType.String, param.DbType);
		}

		[Test]
		public void UnreachableServerEndsInTheCodesOwnErrorMapping()
		{
			// The config points at a closed port on this machine.
			try
			{
				StoredProcedure.GetDataTable("spGetDivision", StoredProcedure.MakeParameter("@DivisionCode", "589"));
				Assert.Fail("no database answers here");
			}
			catch (SqlConnectionException xcp)
			{
				// The message only has to mention connecting, the network or the server, in any
				// letter case.
				StringAssert.IsMatch("(?i)connect|network|server", xcp.Message);
			}
		}
	}
}
