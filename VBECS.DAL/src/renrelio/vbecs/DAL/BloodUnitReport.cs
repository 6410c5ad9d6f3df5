/*
 * Loads the data behind the blood unit history report through stored procedures, always passing
 * the logged-on user's division code alongside the unit filters or unit GUID.
 * GetHistoricalBloodUnitDataTables builds one DataSet for the report. A BloodUnitHistorySummary
 * table is always present, with a composed status line, a warning, an antigen list and a special
 * testing list written into its first row. Each section turned on by an include flag adds one or
 * more tables under fixed names, and only when the procedure returned rows. Incoming shipment rows
 * are merged by LastUpdateDate, gaps are carried forward from the previous row, and repeated
 * values are blanked by GetIncomingShipmentTable. BuildSpecialTestingString is shared by the
 * summary path and the shipment path. GetReportDataSet runs every per-section query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using renrelio.vbecs.Common;
using System.Linq;
namespace renrelio.vbecs.DAL
{

	/// <summary>
	/// Data access for the Blood Unit Report screen.
	/// </summary>
	public class BloodUnitReport
	{
		/// <summary>
		/// Gets the blood units for history report.
		/// </summary>
		/// <param name="unitId">The unit id.</param>
		/// <param name="productCode">The product code.</param>
		/// <returns></returns>
		public static DataTable GetBloodUnitsForHistoryReport(string unitId, string productCode)
		{
			// The division code is always sent, so results are limited to the logged-on user's
			// division. Each filter parameter is added only when its argument is non-empty, so a
			// null or empty filter reaches the procedure as a missing parameter, not as an empty
			// string.
			List<SqlParameter> sqlParameters = new List<SqlParameter>();
			sqlParameters.Add(new SqlParameter("@divisioncode", LogonUser.LogonUserDivisionCode));
			if (!string.IsNullOrEmpty(unitId))
			{
				sqlParameters.Add(new SqlParameter("@unitidfilter", unitId));
			}
			if (!string.IsNullOrEmpty(productCode))
			{
				sqlParameters.Add(new SqlParameter("@productcodefilter", productCode));
			}
			// Only the first result table is returned. If the procedure returned no tables,
			// Tables[0] throws instead of returning an empty table.
			DataSet data = StoredProcedure.GetData("dbo.spSearchBloodUnitsForHistoryReport", sqlParameters.ToArray());

			return data.Tables[0];
		}

        /// <summary>
        /// Returns a DataSet named BloodUnitReportData. Its BloodUnitHistorySummary table always
        /// exists and has at least one row, and only that first row is enriched. Each other table
        /// is present only when its flag is set and the procedure returned rows, so consumers must
        /// check by name before reading a section.
        /// </summary>
        public static DataSet GetHistoricalBloodUnitDataTables(Guid bloodUnitGuid,
			bool includeIncomingShipmentReport,
			bool includeOutgoingShipmentReport,
			bool includeAntigenTypingReport,
			bool includeDirectedPatientReport,
			bool includeStatusReport,
			bool includeFinanceReport,
			bool includePatientAssociationReport,
			bool includeIssueReport,
			bool includeBloodUnitTestingReport,
			bool includeCrossmatchTestingReport,
			bool includeModificationReport,
            bool includeTransfusionReport)
        {
            /* This method retrieves the filtered historical data for a given blood unit.  The filters allow the caller
			 * to get specific data without retrieving the whole history.  This function combines the data and returns
			 * a data set that acts as a view of the unit history, containing only the requested filtered data.
			 */

            DataSet bloodUnitReportData = new DataSet("BloodUnitReportData");
            // In the data case this refers to the summary procedure's own result table, which is
            // edited in place and copied into the output further down.
            DataTable summaryTable;

            // Get the unit history summary
            DataSet historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitHistorySummary");
            // The status text is built in a fixed order. Status "X", quarantined, biohazardous and
            // presumed transfused becomes "Presumed X (Quarantined) (Biohazardous)", and a discard
            // date then appends ", Date: " plus the formatted date. Both indicator casts need
            // non-null booleans. PresumedTransfusedIndicator alone is null-checked first.
            if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
            {
                summaryTable = historyReportDataSet.Tables[0];
                //Set UnitStatusText
                string unitStatus = summaryTable.Rows[0]["UnitStatusText"].ToString();
                if ((bool)summaryTable.Rows[0]["QuarantineIndicator"])
                    unitStatus = unitStatus + " (Quarantined)";
                if ((bool)summaryTable.Rows[0]["BiohazardousWarningIndicator"])
                    unitStatus = unitStatus + " (Biohazardous)";
                if ((!summaryTable.Rows[0].IsNull("PresumedTransfusedIndicator")) && (bool)summaryTable.Rows[0]["PresumedTransfusedIndicator"] == true)
                {
                    unitStatus = "Presumed " + unitStatus;
                }

                if (!summaryTable.Rows[0].IsNull("DiscardDate"))
                {
                    string statusDifferentiatedDateTime = VBECSDateTime.FormatDateTimeString(summaryTable.Rows[0]["DiscardDate"]);
                    unitStatus = unitStatus + ", Date: " + statusDifferentiatedDateTime;
                }

                // Dropping and re-adding the column discards its values in every row and puts a
                // fresh string column at the end of the table. Only row 0 is refilled, so any
                // further rows hold null here.
                summaryTable.Columns.Remove("UnitStatusText");
                summaryTable.Columns.Add("UnitStatusText", typeof(System.String));
                summaryTable.Rows[0]["UnitStatusText"] = unitStatus;

                // Display Warning message about blood unit inactivation
                summaryTable.Columns.Add("Warning", typeof(System.String));
                // Only an inactive record gets a warning, which uses LastUpdateDate as the
                // inactivation date. Every other status writes an empty string, so Warning is
                // never null in row 0 when data exists.
                RecordStatusCode recordStatus = Utility.GetRecordStatusCodeFromString(summaryTable.Rows[0]["RecordStatusCode"].ToString());
                if (recordStatus.Equals(RecordStatusCode.Inactive))// Record Status Code = 88
                {
                    string inactivationDateTime = VBECSDateTime.FormatDateTimeString(summaryTable.Rows[0]["LastUpdateDate"]);
					string warningMessage = string.Format("**** Blood Unit Inactivated, Date: {0} ****", inactivationDateTime);
                    summaryTable.Rows[0]["Warning"] = warningMessage;
                }
                else
                {
                    summaryTable.Rows[0]["Warning"] = string.Empty;
                }

                // RestrictedFor: remove commas when there is a trailing comma
                if ((!summaryTable.Rows[0].IsNull("RestrictedFor")) && summaryTable.Rows[0]["RestrictedFor"].ToString().Trim().EndsWith(","))
                {
                    // Only values whose trimmed text ends with a comma are touched, and in those
                    // every comma is removed, not just the last one. For example, "A, B," becomes
                    // "A B".
                    summaryTable.Rows[0]["RestrictedFor"] = summaryTable.Rows[0]["RestrictedFor"].ToString().Replace(",", "");
                }
            }
            else
            {
                // This table has no columns at all, so none of the summary fields exist in the
                // empty case.
                summaryTable = new DataTable();
            }

            // The name is set in both branches because all later lines find this table by this
            // name in the output set.
            summaryTable.TableName = "BloodUnitHistorySummary";

            // Adding a blank row gives the lines below a row 0 to write BloodUnitAntigens and
            // SpecialTesting into. Without it, Rows[0] would throw for a unit with no summary
            // data.
            if (historyReportDataSet.Tables.Count == 0 || historyReportDataSet.Tables[0].Rows.Count == 0)
            {
                // Creates a single empty row 
                summaryTable.Rows.Add(summaryTable.NewRow());
            }

            // Copy is used because Tables.Add throws when a table already belongs to another
            // DataSet, and the summary table belongs to historyReportDataSet. The copy also keeps
            // the output independent of that variable, which is reassigned for later sections.
            bloodUnitReportData.Tables.Add(summaryTable.Copy());

            // Build a comma delimited blood unit antigen string
            bloodUnitReportData.Tables["BloodUnitHistorySummary"].Columns.Add("BloodUnitAntigens", typeof(System.String));
            // Defaults to an empty string so the column is not null when the unit has no antigen
            // rows.
            bloodUnitReportData.Tables["BloodUnitHistorySummary"].Rows[0]["BloodUnitAntigens"] = string.Empty;
            // The summary procedure's second table holds one row per antigen. Each row becomes
            // "<Antigen> <Positive>", rows are joined with ", ", and a trimmed "D" is shown as
            // "wD". Rows (D, X) and (K, Y) give "wD X, K Y". A null Antigen leaves just a space
            // before the Positive value.
            if (historyReportDataSet.Tables.Count > 1 && historyReportDataSet.Tables[1].Rows.Count > 0)
            {
                int antigenRows = historyReportDataSet.Tables[1].Rows.Count;
                StringBuilder antigenStringBuilder = new StringBuilder();

                for (int i = 0; i < antigenRows; i++)
                {
                    string antigen = "";
                    if (!historyReportDataSet.Tables[1].Rows[i].IsNull("Antigen"))
                    {
                        if (historyReportDataSet.Tables[1].Rows[i]["Antigen"].ToString().Trim() == "D")
                            antigen = "wD";
                        else
                            antigen = historyReportDataSet.Tables[1].Rows[i]["Antigen"].ToString();
                    }
                    antigenStringBuilder.Append(antigen);
                    antigenStringBuilder.Append(" ");
                    // The Positive value is appended through its string form, so a DBNull appends
                    // nothing.
                    antigenStringBuilder.Append(historyReportDataSet.Tables[1].Rows[i]["Positive"]);

                    // The separator goes only between items, so the string never ends with ", ".
                    if (i + 1 < antigenRows)
                    {
                        antigenStringBuilder.Append(", ");
                    }
                }

                bloodUnitReportData.Tables["BloodUnitHistorySummary"].Rows[0]["BloodUnitAntigens"] = antigenStringBuilder.ToString();
            }

            // Build a comma delimited SpecialTesting string
            bloodUnitReportData.Tables["BloodUnitHistorySummary"].Columns.Add("SpecialTesting", typeof(System.String));
            // Defaults to an empty string before the flags are combined below.
            bloodUnitReportData.Tables["BloodUnitHistorySummary"].Rows[0]["SpecialTesting"] = string.Empty;
            // The three parts start empty. When no summary row exists they stay empty, and
            // BuildSpecialTestingString turns that into "None".
            string CMVNeg = "";
            string sickleCellNeg = "";
            string containedWithRBC = "";

            // This guard is needed because in the empty case the flag columns do not exist. Both
            // casts need non-null booleans.
            if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
            {
                if ((bool)historyReportDataSet.Tables[0].Rows[0]["IsCMVNegative"])
                {
                    CMVNeg = "CMV Neg";
                }

                if ((bool)historyReportDataSet.Tables[0].Rows[0]["IsSickleCellNegative"])
                {
                    sickleCellNeg = "Sickle Cell Neg";
                }
            }

			// The RBC marking applies only when the component class is neither 1 nor 6 and
			// ContaminatedWithRBC is true. The conditions short-circuit, so the casts run only
			// when a summary row exists. The same class rule is repeated in
			// GetIncomingShipmentTable.
			if (historyReportDataSet.Tables.Count > 0 &&
				historyReportDataSet.Tables[0].Rows.Count > 0 &&
				(int)historyReportDataSet.Tables[0].Rows[0]["ComponentClassId"] != 1 &&
				(int)historyReportDataSet.Tables[0].Rows[0]["ComponentClassId"] != 6 &&
				(bool)historyReportDataSet.Tables[0].Rows[0]["ContaminatedWithRBC"])
			{
				containedWithRBC = "≥2mL RBC";
			}
            // For example, CMV negative true, sickle cell false and RBC true gives "CMV Neg, ≥2mL
            // RBC", while all false gives "None".
            bloodUnitReportData.Tables["BloodUnitHistorySummary"].Rows[0]["SpecialTesting"] = BuildSpecialTestingString(CMVNeg, sickleCellNeg, containedWithRBC);

            
            // Incoming or Component Shipment Report
            if (includeIncomingShipmentReport)
            {
                // From here on historyReportDataSet is reassigned for each section, and the
                // summary result is no longer reachable through it. All summary work above must
                // therefore stay before the first section.
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitIncomingShipmentHistory");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    // The merge reads every table the procedure returned. The section is added
                    // only when the first table has rows, so rows in later tables alone add
                    // nothing.
                    DataTable dataTable = GetIncomingShipmentTable(historyReportDataSet);
                    dataTable.TableName = "IncomingShipmentReport";
                    bloodUnitReportData.Tables.Add(dataTable.Copy());
                }
            }

            // Outgoing Shipment Report
            if (includeOutgoingShipmentReport)
            {
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitOutgoingShipmentHistory");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    // Each section follows the same pattern: rename the first result table to its
                    // fixed section name and add a copy. Consumers find the section by that name,
                    // not by position.
                    historyReportDataSet.Tables[0].TableName = "OutgoingShipmentReport";
                    bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[0].Copy());
                }
            }
            
            // Antigen Typing Report
            if (includeAntigenTypingReport)
            {
                // The procedure name is used exactly as spelled here, and it must match the
                // database.
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitAnitgenTypingHistory");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    historyReportDataSet.Tables[0].TableName = "AntigenTypingReport";
                    // The same D to wD relabelling as in the summary is done in place before
                    // copying. Null antigens are left untouched.
                    for (int i = 0; i < historyReportDataSet.Tables[0].Rows.Count; i++)
                    {
                        if (!historyReportDataSet.Tables[0].Rows[i].IsNull("Antigen"))
                        {
                            if (historyReportDataSet.Tables[0].Rows[i]["Antigen"].ToString().Trim() == "D")
                                historyReportDataSet.Tables[0].Rows[i]["Antigen"] = "wD";
                        }
                    }
                    bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[0].Copy());
                }
            }

            // Restricted Patient Report
            if (includeDirectedPatientReport)
            {
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitDirectedPatientHistory");
                // The table is added only if at least one row has both PatientLastName and
                // PatientFirstName non-null. Once one row qualifies, the whole table is copied,
                // including rows without names.
                bool hasRestrictedPatientData = false;
                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    for (int j = 0; j < historyReportDataSet.Tables[0].Rows.Count; j++)
                    {
                        if (!historyReportDataSet.Tables[0].Rows[j].IsNull("PatientLastName") && !historyReportDataSet.Tables[0].Rows[j].IsNull("PatientFirstName"))
                        {
                            hasRestrictedPatientData = true;
                            break;
                        }
                    }
                }
                if (hasRestrictedPatientData)
                {
                    historyReportDataSet.Tables[0].TableName = "DirectedPatientReport";
                    bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[0].Copy());
                }
            }

            // Status Report
            if (includeStatusReport)
            {
                // The status, finance, patient association, issue, unit testing, crossmatch and
                // transfusion sections below differ only in procedure and table name.
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitStatusHistory");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    historyReportDataSet.Tables[0].TableName = "StatusReport";
                    bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[0].Copy());
                }
            }

            // Finance Report
            if (includeFinanceReport)
            {
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitFinanceHistory");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    historyReportDataSet.Tables[0].TableName = "FinanceReport";
                    bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[0].Copy());
                }
            }

            // Patient Association Report
            if (includePatientAssociationReport)
            {
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitPatientAssociationHistory");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    historyReportDataSet.Tables[0].TableName = "PatientAssociationReport";
                    bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[0].Copy());
                }
            }

            // Issue Report
            if (includeIssueReport)
            {
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitIssueHistory");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    historyReportDataSet.Tables[0].TableName = "IssueReport";
                    bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[0].Copy());
                }
            }

            // Blood Unit Testing Report
            if (includeBloodUnitTestingReport)
            {
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitTestingHistory");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    historyReportDataSet.Tables[0].TableName = "BloodUnitTestingReport";
                    bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[0].Copy());
                }
            }

            // Crossmatch Report
            if (includeCrossmatchTestingReport)
            {
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitCrossmatchTestingHistory");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    historyReportDataSet.Tables[0].TableName = "CrossmatchTestingReport";
                    bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[0].Copy());
                }
            }

            // Modification Report
            if (includeModificationReport)
            {
                // This call builds its own parameters, typing the division code as Char, while
                // GetReportDataSet uses VarChar. Its integer return value only selects which
                // detail procedure runs further down.
                SqlParameter[] parameters = { new SqlParameter("@bloodunitguid", System.Data.SqlDbType.UniqueIdentifier), new SqlParameter("@divisioncode", System.Data.SqlDbType.Char) };
                parameters[0].Value = bloodUnitGuid;
                parameters[1].Value = LogonUser.LogonUserDivisionCode;

                StoredProcedure storedProcedure = new StoredProcedure();
                var modificationType = storedProcedure.GetIntReturnValue("dbo.spGetReportBloodUnitModificationSummary", parameters);

                // Get the source units of the modification
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitSourceModificationSummary");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    DataTable dataTable = historyReportDataSet.Tables[0];
                    dataTable.TableName = "OriginalUnitsFromModification";
                    bloodUnitReportData.Tables.Add(dataTable.Copy());
                }

                // Get the target units of the modification
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitTargetModificationSummary");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    DataTable dataTable = historyReportDataSet.Tables[0];
                    dataTable.TableName = "TargetUnitsFromModification";
                    bloodUnitReportData.Tables.Add(dataTable.Copy());
                }

                // Get the pool/split/crush type specific data
                if (modificationType == 0)
                {
                    historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitPoolModificationHistory");
                }
                else
                {
                    historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitModificationHistory");
                }

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    historyReportDataSet.Tables[0].TableName = "ModificationReport";
                    bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[0].Copy());

                    // Get the equipment and supplies used
                    if (historyReportDataSet.Tables.Count == 2 && historyReportDataSet.Tables[1].Rows.Count > 0)
                    {
                        historyReportDataSet.Tables[1].TableName = "ModificationEquipmentAndSupplies";
                        bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[1].Copy());
                    }
                }
            }

            // Transfusion Report
            if (includeTransfusionReport)
            {
                historyReportDataSet = GetReportDataSet(bloodUnitGuid, "dbo.spGetReportBloodUnitTransfusionHistory");

                if (historyReportDataSet.Tables.Count > 0 && historyReportDataSet.Tables[0].Rows.Count > 0)
                {
                    historyReportDataSet.Tables[0].TableName = "TransfusionReport";
                    bloodUnitReportData.Tables.Add(historyReportDataSet.Tables[0].Copy());
                }
            }

            // The set holds the summary table and, in the order the sections run, whichever
            // section tables were added.
            return bloodUnitReportData;
        }


        /// <summary>
        /// Returns the number of records to be returned in the history report.
        /// </summary>
        /// <param name="bloodUnitGuid"></param>
        /// <param name="includeIncomingShipmentReport"></param>
        /// <param name="includeOutgoingShipmentReport"></param>
        /// <param name="includeAntigenTypingReport"></param>
        /// <param name="includeRestrictedPatientReport"></param>
        /// <param name="includeStatusReport"></param>
        /// <param name="includeFinanceReport"></param>
        /// <param name="includePatientAssociationReport"></param>
        /// <param name="includeIssueReport"></param>
        /// <param name="includeBloodUnitTestingReport"></param>
        /// <param name="includeCrossmatchTestingReport"></param>
        /// <param name="includeModificationReport"></param>
        /// <param name="includeTransfusionReport"></param>
        /// <param name="includeExceptionReport"></param>
        /// <returns></returns>
        public static int GetReportBloodUnitHistoryRecordCount(Guid bloodUnitGuid,
            bool includeIncomingShipmentReport,
            bool includeOutgoingShipmentReport,
            bool includeAntigenTypingReport,
            bool includeRestrictedPatientReport,
            bool includeStatusReport,
            bool includeFinanceReport,
            bool includePatientAssociationReport,
            bool includeIssueReport,
            bool includeBloodUnitTestingReport,
            bool includeCrossmatchTestingReport,
            bool includeModificationReport,
            bool includeTransfusionReport,
            bool includeExceptionReport)
        {

            // The parameters are bound by array index, so each position here must match the Value
            // assignment for the same index below. A new flag needs an entry in both places.
            SqlParameter[] parameters = { new SqlParameter("@bloodunitguid", System.Data.SqlDbType.UniqueIdentifier), 
                new SqlParameter("@divisioncode", System.Data.SqlDbType.Char),
                new SqlParameter("@includeincomingshipmentreport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includeoutgoingshipmentreport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includeantigentypingreport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includerestrictedpatientreport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includestatusreport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includefinancereport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includepatientassociationreport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includeissuereport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includebloodunittestingreport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includecrossmatchtestingreport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includemodificationreport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includetransfusionreport", System.Data.SqlDbType.Bit ),
                new SqlParameter("@includeexceptionreport", System.Data.SqlDbType.Bit )};

            parameters[0].Value = bloodUnitGuid;
            parameters[1].Value = renrelio.vbecs.Common.LogonUser.LogonUserDivisionCode;
            parameters[2].Value = includeIncomingShipmentReport;
            parameters[3].Value = includeOutgoingShipmentReport;
            parameters[4].Value = includeAntigenTypingReport;
            parameters[5].Value = includeRestrictedPatientReport;
            parameters[6].Value = includeStatusReport;
            parameters[7].Value = includeFinanceReport;
            parameters[8].Value = includePatientAssociationReport;
            parameters[9].Value = includeIssueReport;
            parameters[10].Value = includeBloodUnitTestingReport;
            parameters[11].Value = includeCrossmatchTestingReport;
            parameters[12].Value = includeModificationReport;
            parameters[13].Value = includeTransfusionReport;
            parameters[14].Value = includeExceptionReport;

            StoredProcedure storedProcedure = new StoredProcedure();
            // The count is the procedure's integer return value. No result tables are read here.
            return storedProcedure.GetIntReturnValue("dbo.spGetReportBloodUnitHistoryRecordCount", parameters);
        }

        /// <summary>
		/// Collapse the incoming shipment data table using the last update dates as the keys to merge on, no other keys available.
		/// </summary>
		/// <param name="incomingShipmentData"></param>
		/// <returns></returns>
		private static DataTable GetIncomingShipmentTable(DataSet incomingShipmentData)
        {
            // Create target table to store collapsed data set.
            DataTable dt = GetEmptyIncomingShipmentTable(true);

            // Collect all of the shipment updates, collapse them in to one data table
            for (int InnerCount = 0; InnerCount < incomingShipmentData.Tables.Count; InnerCount++)
            {
                // Add all rows from all data sets, merging as we go to fill in missing data.
                for (int i = 0; i < incomingShipmentData.Tables[InnerCount].Rows.Count; i++)
                {
                    // Every row from every input table is keyed by LastUpdateDate, the primary key
                    // of dt. The first row seen for a date creates an output row, and later rows
                    // with the same date, from any table, update that row. Every input row
                    // therefore needs a non-null LastUpdateDate.
                    DataRow newRow = dt.NewRow();
                    // Find row via primary key using the last update date
                    object[] key = { incomingShipmentData.Tables[InnerCount].Rows[i]["LastUpdateDate"] };

                    // If key not in DataTable, we have a row for a unit record we haven't processed
                    // Else, we have a previous version of the data being processed
                    if (!dt.Rows.Contains(key))
                    {
                        // If we already have a first row initialized, set not specified default values
                        if (dt.Rows.Count > 0)
                        {
                            // "None" is a placeholder meaning this row's table did not supply the
                            // flag. It is set only on rows after the first and is overwritten
                            // below when the table carries the flag column. Any surviving
                            // placeholder is later replaced by the previous row's value. The first
                            // row instead keeps null for flags its table lacks.
                            newRow["CMVNegative"] = "None";
                            newRow["SCNegative"] = "None";
                            newRow["ContaminatedWithRBC"] = "None";
                        }

                        // Only apply values to the columns that are part of the query.  This allows 
                        // this class to acts indendepently of the query that is executed, as long as 
                        // the caller determines the appropriate where clause.
                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("ShipmentDate"))
                            newRow["ShipmentDate"] = incomingShipmentData.Tables[InnerCount].Rows[i]["ShipmentDate"];

                        // Only columns present in the current input table are copied. Columns it
                        // lacks stay null, or "None" for the three flags.
                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("InvoiceNumber"))
                            newRow["InvoiceNumber"] = incomingShipmentData.Tables[InnerCount].Rows[i]["InvoiceNumber"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("ShipmentFacility"))
                            newRow["ShipmentFacility"] = incomingShipmentData.Tables[InnerCount].Rows[i]["ShipmentFacility"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("CollectionFacility"))
                            newRow["CollectionFacility"] = incomingShipmentData.Tables[InnerCount].Rows[i]["CollectionFacility"];

						if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("DonationTypeText"))
							newRow["DonationTypeText"] = incomingShipmentData.Tables[InnerCount].Rows[i]["DonationTypeText"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("EntryMethodText"))
                            newRow["EntryMethodText"] = incomingShipmentData.Tables[InnerCount].Rows[i]["EntryMethodText"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("ProcessingTechId"))
                            newRow["ProcessingTechId"] = incomingShipmentData.Tables[InnerCount].Rows[i]["ProcessingTechId"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("OriginalVolume"))
                            newRow["OriginalVolume"] = incomingShipmentData.Tables[InnerCount].Rows[i]["OriginalVolume"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("DiscardedPlasmaVolume"))
                            newRow["DiscardedPlasmaVolume"] = incomingShipmentData.Tables[InnerCount].Rows[i]["DiscardedPlasmaVolume"];

                        // A false flag becomes "" and not "None", so an explicit negative is kept
                        // as a real value and is not filled from an earlier row. The cast needs a
                        // non-null boolean.
                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("IsCMVNegative"))
                        {
                            if ((bool)incomingShipmentData.Tables[InnerCount].Rows[i]["IsCMVNegative"])
                            {
                                newRow["CMVNegative"] = "CMV Neg";
                            }
                            else
                            {
                                newRow["CMVNegative"] = "";
                            }
                        }

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("IsSickleCellNegative"))
                        {
                            if ((bool)incomingShipmentData.Tables[InnerCount].Rows[i]["IsSickleCellNegative"])
                            {
                                newRow["SCNegative"] = "Sickle Cell Neg";
                            }
                            else
                            {
                                newRow["SCNegative"] = "";
                            }
                        }

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("ContaminatedWithRBC"))
                        {
							// A ContaminatedWithRBC column assumes ComponentClassId is also
							// present and holds a non-null int. Classes 1 and 6 always give ""
							// whatever the flag says, matching the summary rule.
							if ((int)incomingShipmentData.Tables[InnerCount].Rows[i]["ComponentClassId"] != 1 && (int)incomingShipmentData.Tables[InnerCount].Rows[i]["ComponentClassId"] != 6)
                            {
                                if ((bool)incomingShipmentData.Tables[InnerCount].Rows[i]["ContaminatedWithRBC"])
                                {
                                    newRow["ContaminatedWithRBC"] = "≥2mL RBC";
                                }
                                else
                                {
                                    newRow["ContaminatedWithRBC"] = "";
                                }
                            }
                            else
                            {
                                newRow["ContaminatedWithRBC"] = "";
                            }
                        }

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("LastUpdateUser"))
                            newRow["LastUpdateUser"] = incomingShipmentData.Tables[InnerCount].Rows[i]["LastUpdateUser"];

                        // The key lookup above already reads LastUpdateDate, so the column exists
                        // when this line runs. This sets the key value that Rows.Add needs.
                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("LastUpdateDate"))
                            newRow["LastUpdateDate"] = incomingShipmentData.Tables[InnerCount].Rows[i]["LastUpdateDate"];

                        // Contains returned false, so this date is new and the unique key
                        // constraint is kept.
                        dt.Rows.Add(newRow);
                    }
                    else
                    {
                        // Add missing data
                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("ShipmentDate"))
                            dt.Rows.Find(key)["ShipmentDate"] = incomingShipmentData.Tables[InnerCount].Rows[i]["ShipmentDate"];

                        // For a date already merged, every column the current table carries is
                        // overwritten, including with nulls. When two tables share a date, the
                        // later table in result order decides those values, and columns it lacks
                        // keep their earlier values.
                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("InvoiceNumber"))
                            dt.Rows.Find(key)["InvoiceNumber"] = incomingShipmentData.Tables[InnerCount].Rows[i]["InvoiceNumber"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("ShipmentFacility"))
                            dt.Rows.Find(key)["ShipmentFacility"] = incomingShipmentData.Tables[InnerCount].Rows[i]["ShipmentFacility"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("CollectionFacility"))
                            dt.Rows.Find(key)["CollectionFacility"] = incomingShipmentData.Tables[InnerCount].Rows[i]["CollectionFacility"];

						if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("DonationTypeText"))
							dt.Rows.Find(key)["DonationTypeText"] = incomingShipmentData.Tables[InnerCount].Rows[i]["DonationTypeText"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("EntryMethodText"))
                            dt.Rows.Find(key)["EntryMethodText"] = incomingShipmentData.Tables[InnerCount].Rows[i]["EntryMethodText"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("ProcessingTechId"))
                            dt.Rows.Find(key)["ProcessingTechId"] = incomingShipmentData.Tables[InnerCount].Rows[i]["ProcessingTechId"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("OriginalVolume"))
                            dt.Rows.Find(key)["OriginalVolume"] = incomingShipmentData.Tables[InnerCount].Rows[i]["OriginalVolume"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("DiscardedPlasmaVolume"))
                            dt.Rows.Find(key)["DiscardedPlasmaVolume"] = incomingShipmentData.Tables[InnerCount].Rows[i]["DiscardedPlasmaVolume"];

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("IsCMVNegative"))
                        {
                            // The same conversion as in the new-row branch applies. A "None"
                            // placeholder on the existing row is replaced when this table carries
                            // the flag.
                            if ((bool)incomingShipmentData.Tables[InnerCount].Rows[i]["IsCMVNegative"])
                            {
                                dt.Rows.Find(key)["CMVNegative"] = "CMV Neg";
                            }
                            else
                            {
                                dt.Rows.Find(key)["CMVNegative"] = "";
                            }
                        }

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("IsSickleCellNegative"))
                        {
                            if ((bool)incomingShipmentData.Tables[InnerCount].Rows[i]["IsSickleCellNegative"])
                            {
                                dt.Rows.Find(key)["SCNegative"] = "Sickle Cell Neg";
                            }
                            else
                            {
                                dt.Rows.Find(key)["SCNegative"] = "";
                            }
                        }

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("ContaminatedWithRBC"))
                        {
                            // The same component class rule as above applies, and ComponentClassId
                            // must be present.
                            if ((int)incomingShipmentData.Tables[InnerCount].Rows[i]["ComponentClassId"] != 1 && (int)incomingShipmentData.Tables[InnerCount].Rows[i]["ComponentClassId"] != 6)
                            {
                                if ((bool)incomingShipmentData.Tables[InnerCount].Rows[i]["ContaminatedWithRBC"])
                                {
                                    dt.Rows.Find(key)["ContaminatedWithRBC"] = "≥2mL RBC";
                                }
                                else
                                {
                                    dt.Rows.Find(key)["ContaminatedWithRBC"] = "";
                                }
                            }
                            else
                            {
                                dt.Rows.Find(key)["ContaminatedWithRBC"] = "";
                            }
                        }

                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("LastUpdateUser"))
                            dt.Rows.Find(key)["LastUpdateUser"] = incomingShipmentData.Tables[InnerCount].Rows[i]["LastUpdateUser"];

                        // This writes the value used as the key, so the row's key stays the same.
                        if (incomingShipmentData.Tables[InnerCount].Rows[i].Table.Columns.Contains("LastUpdateDate"))
                            dt.Rows.Find(key)["LastUpdateDate"] = incomingShipmentData.Tables[InnerCount].Rows[i]["LastUpdateDate"];

                    } // if dt contains key else

                } // foreach row in table set

            } // foreach table in data set

            // Fill fields that were updated later but are null in this record
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The first row has no predecessor, so any placeholder becomes an empty string.
                if (i == 0)
                {
                    if (dt.Rows[i]["CMVNegative"].ToString() == "None")
                        dt.Rows[i]["CMVNegative"] = "";
                    if (dt.Rows[i]["SCNegative"].ToString() == "None")
                        dt.Rows[i]["SCNegative"] = "";
                    if (dt.Rows[i]["ContaminatedWithRBC"].ToString() == "None")
                        dt.Rows[i]["ContaminatedWithRBC"] = "";
                }
                else
                {
                    // Rows are filled in insertion order, which is the order dates were first
                    // seen, not date order. Because row i-1 is filled before row i, a run of
                    // placeholders inherits the last real value. Flags "CMV Neg", "None", "None"
                    // become "CMV Neg" on all three rows.
                    if (dt.Rows[i]["CMVNegative"].ToString() == "None")
                        dt.Rows[i]["CMVNegative"] = dt.Rows[i - 1]["CMVNegative"];
                    if (dt.Rows[i]["SCNegative"].ToString() == "None")
                        dt.Rows[i]["SCNegative"] = dt.Rows[i - 1]["SCNegative"];
                    if (dt.Rows[i]["ContaminatedWithRBC"].ToString() == "None")
                        dt.Rows[i]["ContaminatedWithRBC"] = dt.Rows[i - 1]["ContaminatedWithRBC"];
                }
            }

            // Fill special markings fields.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The three flag texts are combined per row, so a row with none of the markings
                // shows "None".
                dt.Rows[i]["SpecialTesting"] = BuildSpecialTestingString(dt.Rows[i]["CMVNegative"].ToString(), dt.Rows[i]["SCNegative"].ToString(), dt.Rows[i]["ContaminatedWithRBC"].ToString());
            }

            // Once SpecialTesting holds the combined text, the separate flag columns are dropped.
            // The output keeps the shipment fields, SpecialTesting, LastUpdateUser and
            // LastUpdateDate.
            dt.Columns.Remove("CMVNegative");
            dt.Columns.Remove("SCNegative");
            dt.Columns.Remove("ContaminatedWithRBC");
            
            /* Sort data manually by last update date descending. Also
		     * remove duplicate data when the values do not change between update records.
		     * */
            
            DataRow[] sortedDataRows = dt.Select("", "LastUpdateDate DESC");

            // Clone copies the schema, including the primary key, without rows. ImportRow then
            // copies the rows in Select's order, so sortedDataTable runs from newest to oldest.
            DataTable sortedDataTable = new DataTable();
            sortedDataTable = dt.Clone();
            for (int i = 0; i < sortedDataRows.Length; i++)
                sortedDataTable.ImportRow(sortedDataRows[i]);

            // The copy is an unchanged snapshot used for every comparison, so blanking a row does
            // not change what the next row is compared with. With ShipmentFacility "A" on rows 0,
            // 1 and 2, row 1 is blanked against row 2, then row 0 is blanked against the snapshot
            // of row 1. Without the snapshot, row 0 would be compared with null and keep "A".
            DataTable copyDataTable = sortedDataTable.Copy();
            int rowCount = sortedDataTable.Rows.Count;

            if (rowCount > 1)
            {
                // Pairs are walked from the oldest pair to the newest, with row i-1 newer and row
                // i older. A cell in the newer row equal to the older row's value is set to null,
                // so each update shows only what changed. Date and user columns are kept, and a
                // newer row with an InvoiceNumber is never blanked. The oldest row is never
                // touched, so it keeps the full starting values.
                for (int i = (rowCount - 1); i > 0; i--)
                {
                    for (int j = 0; j < copyDataTable.Columns.Count; j++)
                    {
						if (!copyDataTable.Columns[j].ColumnName.Equals("LastUpdateDate") &&
							!copyDataTable.Columns[j].ColumnName.Equals("LastUpdateUser") &&
							copyDataTable.Rows[(i - 1)][copyDataTable.Columns[j]].Equals(copyDataTable.Rows[i][copyDataTable.Columns[j]]) &&
							copyDataTable.Rows[(i - 1)].IsNull("InvoiceNumber"))
                        {
                            sortedDataTable.Rows[(i - 1)][sortedDataTable.Columns[j]] = System.DBNull.Value;
                        }
                    }
                }
            }

            // Newer rows left with nothing but date and user are removed. Only row i-1 is removed,
            // and the loop then moves to lower indices, so removal never shifts a row still to be
            // visited. The oldest row is never removed. An update that differs only in
            // LastUpdateUser is blanked above and then dropped here.
            rowCount = sortedDataTable.Rows.Count;
            for (int i = (rowCount - 1); i > 0; i--)
            {
                bool rowAllNull = true;
                for (int j = 0; j < sortedDataTable.Columns.Count; j++)
                {
					if (!sortedDataTable.Columns[j].ColumnName.Equals("LastUpdateDate") &&
						!sortedDataTable.Columns[j].ColumnName.Equals("LastUpdateUser") &&
						!sortedDataTable.Rows[(i - 1)].IsNull(sortedDataTable.Columns[j]))
                    {
                        rowAllNull = false;
                        break;
                    }
                }
                if (rowAllNull)
                {
                    sortedDataTable.Rows.Remove(sortedDataTable.Rows[(i - 1)]);
                }
            }

            return sortedDataTable;
        }

        /// <summary>
        /// Builds a comma delimited list based on whether or not the unit/shipment has CMV Neg, Sickle Cell Neg or Contamined with RBC
        /// </summary>
        /// <param name="cmvNeg"></param>
        /// <param name="sickleCell"></param>
        /// <param name="contaminatedWithRBC"></param>
        /// <returns></returns>
        private static string BuildSpecialTestingString(string cmvNeg, string sickleCell, string contaminatedWithRBC)
        {
            // The parts are joined in the fixed order CMV, sickle cell, RBC. Blank or whitespace
            // parts are skipped, kept parts are not trimmed, and ", " separates them. ("CMV Neg",
            // "", "≥2mL RBC") gives "CMV Neg, ≥2mL RBC". All blank gives "None". Null arguments
            // would throw at Trim, but every caller passes literals or ToString results.
            string containedWithRBC = "";
            string CMVNeg = cmvNeg;
            string sickleCellNeg = sickleCell;

            if (CMVNeg.Trim() != "")
            {
                if (sickleCellNeg.Trim() != "")
                {
                    CMVNeg = CMVNeg + ", " + sickleCellNeg;
                }
            }
            else
            {
                // With no CMV part, the result starts as the sickle cell part, which may itself be
                // blank.
                CMVNeg = sickleCellNeg;
            }

            if (contaminatedWithRBC.Trim() != "")
            {
                containedWithRBC = contaminatedWithRBC;
                if (CMVNeg.Trim() != "")
                {
                    CMVNeg = CMVNeg + ", " + containedWithRBC;
                }
                else
                {
                    CMVNeg = containedWithRBC;
                }
            }

            // This "None" ends up in SpecialTesting. In GetIncomingShipmentTable it is produced
            // after the placeholder pass over the flag columns, so the two uses of "None" never
            // meet.
            if (CMVNeg.Trim() == "")
            {
                CMVNeg = "None";
            }

            return CMVNeg;
        }

        /// <summary>
        /// Creates an empty Incoming Shipment data table to utilize for report query
        /// </summary>
        /// <param name="createPrimaryKey"></param>
        /// <returns></returns>
        private static DataTable GetEmptyIncomingShipmentTable(bool createPrimaryKey)
        {
            // These columns form the merge target's fixed schema. After the three flag columns are
            // removed, their order is the output column order of the incoming shipment table.
            DataTable dt = new DataTable();
            dt.Columns.Add("ShipmentDate", typeof(System.DateTime));
            dt.Columns.Add("InvoiceNumber", typeof(System.String));
            dt.Columns.Add("ShipmentFacility", typeof(System.String));
            dt.Columns.Add("CollectionFacility", typeof(System.String));
			dt.Columns.Add("DonationTypeText", typeof(System.String));
            dt.Columns.Add("EntryMethodText", typeof(System.String));
            dt.Columns.Add("ProcessingTechId", typeof(System.String));
            dt.Columns.Add("OriginalVolume", typeof(System.Int32));
            dt.Columns.Add("DiscardedPlasmaVolume", typeof(System.Int32));
            dt.Columns.Add("CMVNegative", typeof(System.String));
            dt.Columns.Add("SCNegative", typeof(System.String));
            dt.Columns.Add("ContaminatedWithRBC", typeof(System.String));
            dt.Columns.Add("SpecialTesting", typeof(System.String));
            dt.Columns.Add("LastUpdateUser", typeof(System.String));
            dt.Columns.Add("LastUpdateDate", typeof(System.DateTime));

            // Rows.Contains and Rows.Find in the merge need a primary key and throw
            // MissingPrimaryKeyException without one. The key also makes LastUpdateDate unique and
            // non-null.
            if (createPrimaryKey)
            {
                DataColumn[] keys = { dt.Columns["LastUpdateDate"] };
                dt.PrimaryKey = keys;
            }

            return dt;
        }
 
        /// <summary>
        /// Gets a dataset for a given stored procedure name.
        /// </summary>
        /// <param name="bloodUnitGuid"></param>
        /// <param name="storedProcedureName"></param>
        /// <returns></returns>
        private static DataSet GetReportDataSet(Guid bloodUnitGuid, string storedProcedureName)
        {
            // Every section procedure receives the same two parameters, with the division code
            // typed as VarChar. The DataSet is returned as is, so callers check Tables.Count and
            // Rows.Count before indexing.
            SqlParameter[] parameters = { new SqlParameter("@bloodunitguid", System.Data.SqlDbType.UniqueIdentifier), new SqlParameter("@divisioncode", System.Data.SqlDbType.VarChar) };
            parameters[0].Value = bloodUnitGuid;
            parameters[1].Value = LogonUser.LogonUserDivisionCode;

            return StoredProcedure.GetData(storedProcedureName, parameters);
        }
	}
}
