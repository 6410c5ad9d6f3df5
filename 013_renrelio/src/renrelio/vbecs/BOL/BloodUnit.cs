using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Blood units: the lists the reports read and the product code of a label.
	/// </summary>
	public class BloodUnit
	{
		/// <summary>
		/// The units of the logged-on division discarded between the dates.
		/// </summary>
		public static DataTable GetDiscardedUnits(DateTime startDate, DateTime endDate)
		{
			return DAL.BloodUnit.GetDiscardedUnits(startDate, endDate);
		}

		/// <summary>
		/// The units of the logged-on division inactivated between the dates.
		/// </summary>
		public static DataTable GetInactivatedUnitsList(DateTime startDate, DateTime endDate)
		{
			return DAL.BloodUnit.GetInactivatedUnits(startDate, endDate);
		}

		/// <summary>
		/// The full product code of a unit: an ISBT 128 label's product code followed by the
		/// donation type and the division id (E0336V00), a Codabar label's product code alone.
		/// </summary>
		public static string GetFullProductCode(BarcodeType barcodeType, string productCode, char donationTypeCode, string unitDivisionId)
		{
			return barcodeType == BarcodeType.Label ? productCode.Trim() + donationTypeCode + unitDivisionId.Trim() : productCode.Trim();
		}
	}
}
