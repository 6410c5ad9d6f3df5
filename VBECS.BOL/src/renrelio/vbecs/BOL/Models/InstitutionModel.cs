/*
 * Lightweight record of one institution associated with a division, filled only through its
 * DataRow constructor. The interface loader throws, so callers build instances with the
 * constructor or the static by-division query, which wraps each returned row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Generic, lightweight model for Institution name and info
    /// </summary>
    public class InstitutionModel : IModule
    {
        /// <summary>
        /// Instances are filled only by the constructor; this interface member always throws
        /// NotSupportedException.
        /// </summary>
        public void LoadFromDataRow(DataRow dtRow)
        {
            throw new NotSupportedException();
        }

        public Guid InstitutionGuid { get; private set; }
        public string DivisionCode { get; private set; }
        public string InstitutionDivisionCode { get; private set; }
        public DateTime LastUpdateDate { get; private set; }
        public int LastUpdateFunctionId { get; private set; }
        public string LastUpdateUser { get; private set; }
        public string RecordStatusCode { get; private set; }
        public byte[] RowVersion { get; private set; }

        public InstitutionModel(DataRow dtRow)
        {
            LoadRequiredFromDataTable(dtRow);
        }

        #region Retrieval

        /// <summary>
        /// The Guid comes from the AssociatedInstitutionGuid column, and DBNull values are
        /// converted through StDbNullConvert.
        /// </summary>
        private void LoadRequiredFromDataTable(DataRow dtRow)
        {
            //Load information into properties
            InstitutionGuid = StDbNullConvert.ToGuid(dtRow["AssociatedInstitutionGuid"]);
            DivisionCode = StDbNullConvert.ToString(dtRow["DivisionCode"]);
            InstitutionDivisionCode = StDbNullConvert.ToString(dtRow["InstitutionDivisionCode"]);
            LastUpdateDate = StDbNullConvert.ToDateTime(dtRow["LastUpdateDate"]);
            LastUpdateFunctionId = StDbNullConvert.ToInt32(dtRow["LastUpdateFunctionId"]);
            LastUpdateUser = StDbNullConvert.ToString(dtRow["LastUpdateUser"]);
            RecordStatusCode = StDbNullConvert.ToString(dtRow["RecordStatusCode"]);
            RowVersion = StDbNullConvert.ToRowversion(dtRow["RowVersion"]);
        }

        /// <summary>
        /// Names the eight columns that LoadRequiredFromDataTable reads; keep the two lists in step
        /// when either one changes.
        /// </summary>
        protected virtual string[] GetRequiredColumns()
        {
            return new[] { "AssociatedInstitutionGuid", "DivisionCode", "InstitutionDivisionCode", "RecordStatusCode", "RowVersion", "LastUpdateUser", "LastUpdateFunctionId", "LastUpdateDate" };
        }

        public static List<InstitutionModel> GetAllSortedByName()
        {
            DivisionDefinition.GetDivisionDefTableFromVistA(); 
            return new List<InstitutionModel>();
        }

        /// <summary>
        /// Builds one model per row in the order the data layer returns them; an empty table yields
        /// an empty list, and the capacity is set to the row count.
        /// </summary>
        public static List<InstitutionModel> GetAssociatedInstitutionsByDivision(string divisionCode)
        {
            DataTable tbl = DAL.Division.GetAssociatedInstitutionsByDivision(divisionCode);
            List<InstitutionModel> list = new List<InstitutionModel>(tbl.Rows.Count);
            foreach (DataRow row in tbl.Rows)
            {
                list.Add(new InstitutionModel(row));
            }
            return list;
        }

        #endregion
    }
}
