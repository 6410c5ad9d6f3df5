using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A test result: its id (such as A, O, P, N) and its text.
	/// </summary>
	public class TestResult
	{
		public TestResult(DataRow testResultRow)
		{
			TestResultId = testResultRow["TestResultId"].ToString();
			TestResultText = testResultRow["TestResultText"].ToString();
		}

		public string TestResultId { get; private set; }

		public string TestResultText { get; private set; }
	}
}
