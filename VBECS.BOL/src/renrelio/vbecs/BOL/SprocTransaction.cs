using System.Collections;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The steps of one save, in order, for StoredProcedure.TransactionalGetValue. A step with no
	/// rows is left out; a step's table is stamped with the function that saves it where asked
	/// (the exception tables carry only their own columns).
	/// </summary>
	public class SprocTransaction
	{
		private readonly UpdateFunction _lastUpdateFunctionId;

		public SprocTransaction(UpdateFunction lastUpdateFunctionId)
		{
			_lastUpdateFunctionId = lastUpdateFunctionId;
			SprocNames = new ArrayList();
			DataTables = new ArrayList();
		}

		public ArrayList SprocNames { get; private set; }

		public ArrayList DataTables { get; private set; }

		public void AddStep(TransactionStep step, bool appendLastUpdateInformation)
		{
			if (step.Data.Rows.Count == 0)
			{
				return;
			}
			SprocNames.Add(step.SprocName);
			DataTables.Add(appendLastUpdateInformation ? Utility.AppendLastUpdateInformation(step.Data, _lastUpdateFunctionId) : step.Data);
		}
	}
}
