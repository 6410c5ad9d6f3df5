using System.Data;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The enhancement media of antibody screens (EnhancementMediaId, EnhancementMediaName).
	/// </summary>
	public class EnhancementMedia
	{
		public DataTable GetEnhancementMediaDataTable()
		{
			return DAL.ReferenceData.GetEnhancementMedia();
		}
	}
}
