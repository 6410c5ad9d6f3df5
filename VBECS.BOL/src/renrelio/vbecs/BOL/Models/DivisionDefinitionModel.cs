/*
 * Holds a division's code and name, normalized on every set: the code is trimmed and upper-cased,
 * the name only trimmed. A model is built from explicit values or from a DataRow whose
 * DivisionCode and DivisionName must be non-null, and LoadDataRowFromThis writes both back into a
 * row that must have those columns. The static list methods take a DataTable from the VistA
 * division list or from the VBECS division query (flag false or true) and turn each row into one
 * model, keeping row order.
 */
using System.Collections.Generic;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.VAL;

namespace renrelio.vbecs.BOL.Models
{
    public class DivisionDefinitionModel : IModule
    {
        public DivisionDefinitionModel(string divisionCode, string divisionName)
        {
            SetDivisionCode(divisionCode);
            SetDivisionName(divisionName);
        }

        protected DivisionDefinitionModel()
        {
        }

        public DivisionDefinitionModel(DataRow dtRow)
        {
            LoadFromDataRow(dtRow);
        }

        public void LoadFromDataRow(DataRow dtRow)
        {
            // Runs before the string casts below, which would fail on a DBNull value.
            Utility.RequireNonNullColumns(dtRow, GetRequiredColumns());

            SetDivisionCode((string)dtRow["DivisionCode"]);
            SetDivisionName((string)dtRow["DivisionName"]);
        }

        public DataRow LoadDataRowFromThis(DataRow dtRow)
        {
            Utility.RequireColumns(dtRow, GetRequiredColumns());

            dtRow["DivisionCode"] = DivisionCode;
            dtRow["DivisionName"] = DivisionName;

            return dtRow;
        }

        protected void SetDivisionCode(string divisionCode)
        {
            // A null argument throws from Trim; for example " vhab " is stored as "VHAB".
            DivisionCode = divisionCode.Trim().ToUpper();
        }

        protected void SetDivisionName(string divisionName)
        {
            // Unlike the code, the name keeps its case.
            DivisionName = divisionName.Trim();
        }

        private static string[] GetRequiredColumns()
        {
            return new[]{"DivisionCode", "DivisionName"
            };
        }

        public string DivisionCode { get; private set; }
        public string DivisionName { get; private set; }

        public static List<DivisionDefinitionModel> GetDivisionDefListFromVistA()
        {
            return GetDivisionDefsIListFromDataTable(Divisions.GetDivisionList());
        }

        public static List<DivisionDefinitionModel> GetAllDivisionsDefListFromVbecs()
        {
            return GetDivisionDefsIListFromDataTable(DAL.Division.GetDivisions(false));
        }

        public static List<DivisionDefinitionModel> GetActiveVbecsDivisionsDefList()
        {
            return GetDivisionDefsIListFromDataTable(DAL.Division.GetDivisions(true));
        }

        private static List<DivisionDefinitionModel> GetDivisionDefsIListFromDataTable(DataTable dtSource)
        {
            // Capacity is preset to the row count, since each row yields exactly one model.
            var result = new List<DivisionDefinitionModel>(dtSource.Rows.Count);

            foreach (DataRow dr in dtSource.Rows)
            {
                result.Add(new DivisionDefinitionModel(dr));
            }

            return result;
        }
    }
}
