using System;
using System.Data;

using renrelio.vbecs.Common;

namespace renrelio.vbecs.DAL
{
	/// <summary>
	/// The suppliers that ship a product to the division.
	/// </summary>
	public class ProductShipper
	{
		/// <summary>
		/// The product shipper record (ProductShipperGuid, ...) of the product and supplier.
		/// </summary>
		public static DataTable GetProductShipperByLocalSupplier(Guid bloodProductGuid, Guid localSupplierGuid)
		{
			return StoredProcedure.GetDataTable("dbo.spGetProductShipperByLocalSupplier",
				StoredProcedure.MakeParameter("@bloodproductguid", bloodProductGuid),
				StoredProcedure.MakeParameter("@localsupplierguid", localSupplierGuid),
				StoredProcedure.MakeParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
		}
	}
}
