using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The blood test types (the results an orderable test is made of).
	/// </summary>
	public class BloodTestType
	{
		public static DataTable GetBloodTestType(int bloodTestTypeId)
		{
			return StoredProcedure.GetDataTable("dbo.spGetBloodTestType", StoredProcedure.MakeParameter("@bloodtesttypeid", bloodTestTypeId));
		}

		/// <summary>
		/// The test types of the orderable test.
		/// </summary>
		public static DataTable GetBloodTestTypes(string orderableTestId)
		{
			return StoredProcedure.GetDataTable("dbo.spGetBloodTestTypes", StoredProcedure.MakeParameter("@orderabletestid", orderableTestId));
		}
	}
}
