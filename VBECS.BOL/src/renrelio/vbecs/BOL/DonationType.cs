using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A donation type of a product category, and whether its units are allogeneic, autologous
	/// or directed.
	/// </summary>
	public class DonationType
	{
		public DonationType(DataRow donationTypeRow)
		{
			DonationTypeId = (int)donationTypeRow["DonationTypeId"];
			ProductCategoryId = (int)donationTypeRow["ProductCategoryId"];
			IsAllogeneic = (bool)donationTypeRow["AllogeneicIndicator"];
			IsAutologous = (bool)donationTypeRow["AutologousIndicator"];
			IsDirected = (bool)donationTypeRow["DirectedIndicator"];
		}

		public int DonationTypeId { get; private set; }

		public int ProductCategoryId { get; private set; }

		public bool IsAllogeneic { get; private set; }

		public bool IsAutologous { get; private set; }

		public bool IsDirected { get; private set; }
	}
}
