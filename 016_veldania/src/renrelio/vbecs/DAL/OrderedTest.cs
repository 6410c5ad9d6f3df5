using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Tests ordered for patients.
	/// </summary>
	public class OrderedTest
	{
		/// <summary>
		/// The ordered test of its order, with its patient's columns.
		/// </summary>
		public static DataRow GetOrderedTest(Guid orderedTestGuid, Guid patientOrderGuid)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetOrderedTest",
				StoredProcedure.MakeParameter("@orderedtestguid", orderedTestGuid),
				StoredProcedure.MakeParameter("@patientorderguid", patientOrderGuid));
		}
	}
}
