/*
 * Maps every row of the VBECS division query (called with false) to a DivisionModel. The instance
 * method load_from_data_row and the static LoadFromDataRow hold the same column mapping;
 * UserRoleService calls the static one on joined rows that also carry division columns.
 * GetDivisions reports any exception through the optional callback and returns null instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;
using renrelio.vbecs.BOL.Models;

namespace renrelio.vbecs.BOL.Services
{
    public class DivisionsService : Division.IDivisionService
    {
        public IEnumerable<DivisionModel> GetDivisions(Action<Exception> exceptionCallback)
        {
            try
            {
                var divisionData = DAL.Division.GetDivisions(false);
                var iEnumList = new List<DivisionModel>(divisionData.Rows.Count);
                // Each row becomes one model, in the order the query returned them.
                iEnumList.AddRange(divisionData.Rows.Cast<DataRow>().Select(dr => load_from_data_row(dr)));

                return iEnumList;
            }
            catch (Exception e)
            {
                if (exceptionCallback != null)
                    exceptionCallback(e);
                // Callers must handle null; with no callback the exception is dropped and only the
                // null shows the failure.
                return null;
            }
        }

        protected DivisionModel load_from_data_row(DataRow dtRow)
        {
            // The constructor takes name, code, guid and label-printer flag in that order; the
            // rest come from the initializer, with IsActive derived from RecordStatusCode rather
            // than read as a flag.
            var result = new DivisionModel(dtRow["DivisionName"].ToString(), dtRow["DivisionCode"].ToString(), dtRow["DivisionGuid"].ToGuid(), dtRow["LabelPrinterUseIndicator"].ToBool(false)) {
                FacilityGuid = dtRow["FacilityGuid"].ToGuid(),
                AccessionAreaId = dtRow["AccessionAreaId"].ToInt32(),
                ServiceTypeIndicator = dtRow["ServiceTypeIndicator"].ToBool(true),
                LockInactivityTimeoutMin = (dtRow["LockInactivityTimeoutMin"] ?? 5).ToInt32(),
                LabelPrinterEndPointId = dtRow["LabelPrinterEndPointId"].ToInt32(),
                DefaultPrinterName = dtRow["PrinterName"].ToString(),
                IsActive = renrelio.vbecs.Common.Utility.GetIsActiveStatusByStatusCode(dtRow["RecordStatusCode"]),
                TimeZoneId = dtRow["TimeZoneId"].ToChar(),
                DaylightSavingsType = dtRow["DaylightSavingsTypeId"].ToInt32()
            };

            return result;
        }

        public static DivisionModel LoadFromDataRow(DataRow dtRow)
        {
            // Same mapping as load_from_data_row; a column change here needs the same change
            // there, and any row passed in must carry all of these columns.
            var result = new DivisionModel(dtRow["DivisionName"].ToString(), dtRow["DivisionCode"].ToString(), dtRow["DivisionGuid"].ToGuid(), dtRow["LabelPrinterUseIndicator"].ToBool(false))
            {
                FacilityGuid = dtRow["FacilityGuid"].ToGuid(),
                AccessionAreaId = dtRow["AccessionAreaId"].ToInt32(),
                ServiceTypeIndicator = dtRow["ServiceTypeIndicator"].ToBool(true),
                LockInactivityTimeoutMin = (dtRow["LockInactivityTimeoutMin"] ?? 5).ToInt32(),
                LabelPrinterEndPointId = dtRow["LabelPrinterEndPointId"].ToInt32(),
                DefaultPrinterName = dtRow["PrinterName"].ToString(),
                IsActive = Utility.GetIsActiveStatusByStatusCode(dtRow["RecordStatusCode"]),
                TimeZoneId = dtRow["TimeZoneId"].ToChar(),
                DaylightSavingsType = dtRow["DaylightSavingsTypeId"].ToInt32()
            };

            return result;
        }
    }
}
