using System;
using System.Collections.Generic;
using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Reference lists of VBECS.
	/// </summary>
	public class ReferenceData
	{
		private static DataTable _bloodProducts;
		private static List<DonationType> _donationTypes;
		private static List<SupplyType> _supplyTypes;

		/// <summary>
		/// The user roles (UserRoleId, UserRoleName).
		/// </summary>
		public static DataTable GetUserRoleList()
		{
			return DAL.ReferenceData.GetUserRoleList();
		}

		/// <summary>
		/// The blood product of the GUID, from the products read once per program.
		/// </summary>
		public static DataRow GetBloodProductFromCache(Guid bloodProductGuid)
		{
			if (_bloodProducts == null)
			{
				_bloodProducts = DAL.ReferenceData.GetBloodProducts();
				_bloodProducts.PrimaryKey = new DataColumn[] { _bloodProducts.Columns["BloodProductGuid"] };
			}
			return _bloodProducts.Rows.Find(bloodProductGuid);
		}

		/// <summary>
		/// The donation types of every product category, read once per program.
		/// </summary>
		public static List<DonationType> DonationTypeList
		{
			get
			{
				if (_donationTypes == null)
				{
					List<DonationType> donationTypes = new List<DonationType>();
					foreach (DataRow donationType in DAL.ReferenceData.GetDonationTypeLookupList().Rows)
						donationTypes.Add(new DonationType(donationType));
					_donationTypes = donationTypes;
				}
				return _donationTypes;
			}
		}

		/// <summary>
		/// The types of supply (SupplyTypeId, SupplyTypeText), read once per program.
		/// </summary>
		public static List<SupplyType> SupplyTypes
		{
			get
			{
				if (_supplyTypes == null)
				{
					List<SupplyType> supplyTypes = new List<SupplyType>();
					foreach (DataRow supplyType in DAL.ReferenceData.GetSupplyTypes().Rows)
						supplyTypes.Add(new SupplyType { SupplyTypeId = Convert.ToInt32(supplyType["SupplyTypeId"]), SupplyTypeText = supplyType["SupplyTypeText"].ToString() });
					_supplyTypes = supplyTypes;
				}
				return _supplyTypes;
			}
		}

		/// <summary>
		/// The test results (TestResultId, TestResultText).
		/// </summary>
		public static DataTable GetTestResultList()
		{
			return DAL.ReferenceData.GetTestResults();
		}
	}
}
