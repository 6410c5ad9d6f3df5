/*
 * Checks that string resources are read from the application resources and formatted with their
 * arguments, and that a key without text yields the retrieval failure item instead of an
 * exception.
 */
using NUnit.Framework;

namespace renrelio.vbecs.Common.Tests
{
	[TestFixture]
	public class StrResTest
	{
		[Test]
		public void MessageIsReadFromAppResourcesAndFormatted()
		{
			StrRes.StringResourceItem item = StrRes.SysErrMsg.Common.InsufficientNumberOfDataRowsFoundWhileExpectingSingleRow("spGetUnit", 3);

			// The procedure name and the row count fill the two slots in the message text.
			Assert.AreEqual("Stored procedure spGetUnit returned 3 rows where exactly one row was expected.", item.ResString);
			Assert.AreEqual(StringResourceType.SystemError, item.ResType);
		}

		[Test]
		public void AbsentKeyGivesTheRetrievalFailureItem()
		{
			StrRes.StringResourceItem item = StrRes.SysErrMsg.Common.NoRowsUpdated();

			// Formatting the missing (null) text fails, and StrRes answers with its failure item.
			Assert.AreEqual(StrRes.StringRetrievalFailureMessage, item.ResString);
			Assert.AreEqual(StringResourceType.Other, item.ResType);
		}
	}
}
