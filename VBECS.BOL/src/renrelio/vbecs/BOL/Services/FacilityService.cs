/*
 * Loads the national facility lookup list, or one facility by guid, through LocalSupplier and maps
 * each row to a NationalFacilityModel of guid, trimmed name and trimmed FDA registration number.
 * Both public methods catch any exception, pass it to the callback if one is given, and return
 * null.
 */
using renrelio.vbecs.BOL.Models.Facilities;
using renrelio.vbecs.DAL;
using System;
using System.Data;
using System.Linq;

namespace renrelio.vbecs.BOL.Services
{
    public class FacilityService : IFacilityService
    {
        public virtual FacilitiesModel GetFacilities(Action<Exception> exceptionCallback)
        {
            try
            {
                var result = LocalSupplier.GetFacilityNationalLookupList();
                var iEnumList = new System.Collections.Generic.List<NationalFacilityModel>(result.Rows.Count);
                iEnumList.AddRange(result.Rows.Cast<DataRow>().Select(dr => load_from_data_row(dr)));
                return new FacilitiesModel(iEnumList);
            }
            catch (Exception e)
            {
                if (exceptionCallback != null)
                    exceptionCallback(e);
                return null;
            }
        }

        /// <summary>
        /// Returns the facility data by guid.
        /// </summary>
        /// <param name="facilityGuid">Facility Guid.</param>
        /// <param name="exceptionCallback">The exception callback.</param>
        public NationalFacilityModel GetByGuid(Guid facilityGuid, Action<Exception> exceptionCallback)
        {
            try
            {
                var result = LocalSupplier.GetFacilityDefinitionByGuid(facilityGuid);
                // The whole single row goes through the same mapping as the list.
                return load_from_data_row(result);
            }
            catch (Exception e)
            {
                if (exceptionCallback != null)
                    exceptionCallback(e);
                return null;
            }
        }

        protected NationalFacilityModel load_from_data_row(DataRow dtRow)
        {
            // The guid is a direct cast, so a DBNull FacilityGuid throws InvalidCastException;
            // Convert.ToString turns DBNull into an empty string, so a missing name or number
            // becomes "" instead of failing.
            var result = new NationalFacilityModel((Guid)dtRow["FacilityGuid"], Convert.ToString(dtRow["FacilityName"]).Trim(),
                Convert.ToString(dtRow["FdaRegistrationNumber"]).Trim());

            return result;
        }
    }
}
