using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// One stored procedure of a transaction and the table it runs for, once for each row.
	/// </summary>
	public class TransactionStep
	{
		public TransactionStep(string sprocName, DataTable data)
		{
			SprocName = sprocName;
			Data = data;
		}

		/// <summary>
		/// A step with nothing to save; a transaction leaves it out.
		/// </summary>
		public static TransactionStep EmptyStep
		{
			get { return new TransactionStep(null, new DataTable()); }
		}

		public string SprocName { get; private set; }

		public DataTable Data { get; private set; }
	}
}
