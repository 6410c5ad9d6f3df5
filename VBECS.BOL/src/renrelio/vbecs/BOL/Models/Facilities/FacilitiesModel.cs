using System.Collections.Generic;

namespace renrelio.vbecs.BOL.Models.Facilities
{
	/// <summary>
	/// The facilities of the national table.
	/// </summary>
	public class FacilitiesModel
	{
		public FacilitiesModel(IEnumerable<NationalFacilityModel> facilities)
		{
			Facilities = facilities;
		}

		public IEnumerable<NationalFacilityModel> Facilities { get; private set; }
	}
}
