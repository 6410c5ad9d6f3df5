using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The product type of a unit's product, as the unit's row gives it.
	/// </summary>
	public class ProductType
	{
		public ProductType(DataRow bloodUnitRow)
		{
			ProductTypeText = Division.Value(bloodUnitRow, "ProductTypeText").ToString();
			AboRhConfirmationRequired = Division.Value(bloodUnitRow, "AboRhConfirmationRequired").ToBool(false);
		}

		public string ProductTypeText { get; private set; }

		/// <summary>
		/// Units of the type must have their ABO/Rh confirmed before they are used.
		/// </summary>
		public bool AboRhConfirmationRequired { get; private set; }
	}
}
