using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Blood products.
	/// </summary>
	public class BloodProduct
	{
		/// <summary>
		/// The products a modification makes of the products (a comma-separated list of GUIDs),
		/// each with the method that makes it (MethodSelect 1 open, 0 closed) and the hours its
		/// units keep.
		/// </summary>
		public static DataTable GetTargetBloodProducts(string bloodProductGuids, string productModificationCode, bool treatMethodAsOpen)
		{
			return StoredProcedure.GetDataTable("dbo.spGetTargetBloodProducts",
				StoredProcedure.MakeParameter("@bloodproductguidlist", bloodProductGuids),
				StoredProcedure.MakeParameter("@productmodificationcode", productModificationCode),
				StoredProcedure.MakeParameter("@openindicator", treatMethodAsOpen),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}
	}
}
