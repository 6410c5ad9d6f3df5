using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// Reference lists of VBECS.
	/// </summary>
	public class ReferenceData
	{
		/// <summary>
		/// The testing method of the code.
		/// </summary>
		public static DataRow GetTestingMethod(string testingMethodCode)
		{
			return StoredProcedure.GetSingleDataRow("dbo.spGetTestingMethod", StoredProcedure.MakeParameter("@testingmethodcode", testingMethodCode));
		}

		/// <summary>
		/// The user roles (UserRoleId, UserRoleName).
		/// </summary>
		public static DataTable GetUserRoleList()
		{
			return StoredProcedure.GetDataTable("dbo.spGetUserRoleList");
		}

		public static DataTable GetEnhancementMedia()
		{
			return StoredProcedure.GetDataTable("dbo.spGetEnhancementMedia");
		}

		/// <summary>
		/// The donation types of each product category (DonationTypeId, ProductCategoryId and the
		/// allogeneic, autologous and directed indicators).
		/// </summary>
		public static DataTable GetDonationTypeLookupList()
		{
			return StoredProcedure.GetDataTable("dbo.spGetDonationTypeLookupList");
		}

		/// <summary>
		/// The blood products (BloodProductGuid, ProductCategoryId, ...).
		/// </summary>
		public static DataTable GetBloodProducts()
		{
			return StoredProcedure.GetDataTable("dbo.spGetBloodProducts");
		}

		/// <summary>
		/// The kinds of order alert a division can print.
		/// </summary>
		public static DataTable GetOrderAlertTypes()
		{
			return StoredProcedure.GetDataTable("dbo.spGetOrderAlertTypes");
		}

		/// <summary>
		/// The types of supply (SupplyTypeId, SupplyTypeText).
		/// </summary>
		public static DataTable GetSupplyTypes()
		{
			return StoredProcedure.GetDataTable("dbo.spGetSupplyTypeList");
		}

		/// <summary>
		/// The test results (TestResultId, TestResultText).
		/// </summary>
		public static DataTable GetTestResults()
		{
			return StoredProcedure.GetDataTable("dbo.spGetTestResultList");
		}
	}
}
