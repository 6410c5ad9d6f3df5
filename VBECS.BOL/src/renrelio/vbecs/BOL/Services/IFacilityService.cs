using System;
using renrelio.vbecs.BOL.Models.Facilities;

namespace renrelio.vbecs.BOL.Services
{
	/// <summary>
	/// The national facilities, for the admin screens.
	/// </summary>
	public interface IFacilityService
	{
		FacilitiesModel GetFacilities(Action<Exception> exceptionCallback);
		NationalFacilityModel GetByGuid(Guid facilityGuid, Action<Exception> exceptionCallback);
	}
}
