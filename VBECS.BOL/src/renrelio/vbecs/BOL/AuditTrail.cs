/*
 * Builds the audit trail report by turning mirror history rows from the DAL into flat change
 * entries: audit type, identifier, field, old value, new value, user, date and comment. Each
 * private collector fetches one area's history for StartDate to EndDate and walks it row by row.
 * When a key column matches the next row, it treats row i+1 as the earlier version of the same
 * record and row i as the newer one. It then appends one entry per reported change to the shared
 * _dtAuditReport table. GetAuditTrailReport runs the collectors in a fixed order and wraps that
 * table with a one-row preliminary flag in a DataSet. createReportPrinter feeds the DataSet,
 * together with base-class header and footer data, into an embedded RDLC local report.
 */
using System;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;
using System.IO;
using System.Reflection;
using System.Data;
using Microsoft.Reporting.WinForms;
using VBECS.Shared.AppServices;
using renrelio.vbecs.Common.Extensions;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// Builds the audit trail report
    /// </summary>
    public class AuditTrail : VbecsReport
    {
        /// <summary>
        /// Accumulates every change entry the collectors produce. It is created empty in both
        /// constructors and is only ever appended to, so its row order follows the collector call
        /// order in GetAuditTrailReport and, within one collector, the order of the DAL rows. The
        /// same instance is returned by AuditReportData and is added to the DataSet that
        /// GetAuditTrailReport returns.
        /// </summary>
        DataTable _dtAuditReport;

        #region AuditTrailTypes
        /// <summary>
        /// Holds the display strings written into the AuditType and AuditIdentifier columns of each
        /// entry. The abstract nested classes only group the constants, which the collectors read
        /// as AuditTrailConst.AuditTrailType.X. Changing a string changes the section text printed
        /// on the report for every entry that uses it.
        /// </summary>
        public abstract class AuditTrailConst
        {
            /// <summary>
            /// One label per report section. A collector writes its label into every entry it adds.
            /// Several collectors share a label: the special-instruction entries use
            /// TransfusionRequirement, the associated institution entries use MaintainDivision, and
            /// the inappropriate-request indicator entries use ComponentClass.
            /// </summary>
            public abstract class AuditTrailType
            {
                public const string Patient = "Patient Changes";
                public const string TransfusionRequirement = "Patient Transfusion Requirements";
                public const string BloodUnitFinance = "Blood Unit Financial Changes";
                public const string LocalSupplier = "Maintenance: Local Facilities";
                public const string BloodProduct = "Maintenance: Blood Product";
                public const string MaintainDivision = "Maintenance: Division Configuration";
                public const string ProductModifications = "Maintenance: Modifications Configuration";
                public const string Antibody = "Maintenance: Antibody Configuration";
                public const string Workload = "Maintenance: Workload Configuration";
                public const string MSBOS = "Maintenance: MSBOS Configuration";
                public const string ComponentClass = "Maintenance: Component Class";
                public const string QCConfiguration = "Maintenance: Daily QC Configuration";
                public const string TestingConfiguration = "Maintenance: Testing Configuration";
                public const string ReagentInventoryLevel = "Maintenance: Minimum Reagent Inventory Levels";
                public const string UserAlerts = "Maintenance: User Alert Configuration";
                public const string BloodUnit = "Blood Unit Changes";
                public const string MaintainUser = "Maintenance: User Role Changes";
                public const string InterfaceControl = "Maintenance: Interface Control";
                public const string TransfusionEffectiveness = "Maintenance: Transfusion Effectiveness Changes";
                public const string TransfusionComplications = "Maintenance: Transfusion Complications Changes";
                public const string SpecimenTest = "Patient Testing Changes";
            }

            /// <summary>
            /// Identifier text for entries that describe the daily QC setup rather than a named
            /// record. GetDailyControlAuditReport writes QCSetup as the AuditIdentifier of every QC
            /// setup entry it adds.
            /// </summary>
            public abstract class AuditIdentifier
            {
                public const string QCSetup = "Daily QC Setup Changed";
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the report range and builds the empty result table, so AuditReportData returns a
        /// table even before any collector has run. StartDate is also the lower bound each
        /// collector applies to MirrorDate, while both dates are passed to every DAL query.
        /// </summary>
        public AuditTrail(DateTime startDate, DateTime endDate)
        {
            this.StartDate = startDate;
            this.EndDate = endDate;
            this._dtAuditReport = CreateAuditReportTable();
            this.SetInitialBrokenRules("InappropriateTransfusionRequestReport", "BaseRuleSet");
        }

        /// <summary>
        /// Leaves StartDate and EndDate untouched. A caller using this constructor must set them
        /// before GetAuditTrailReport, which hands them to every DAL query and compares StartDate
        /// with each row's MirrorDate.
        /// </summary>
        public AuditTrail()
        {
            this._dtAuditReport = CreateAuditReportTable();
            this.SetInitialBrokenRules("InappropriateTransfusionRequestReport", "BaseRuleSet");
        }
        #endregion

        /// <summary>
        /// Returns the accumulating result table itself rather than a copy. It stays empty until
        /// GetAuditTrailReport has run the collectors, and rows added later show up through the
        /// same reference.
        /// </summary>
        public System.Data.DataTable AuditReportData
        {
            get
            {
                return this._dtAuditReport;
            }
        }

        /// <summary>
        /// Populates audit type list
        /// </summary>
        private void GetPatientAuditReport()
        {
            // Marks whether row i is compared with row i+1 as a later version of the same patient.
            // It is recomputed for every in-range row before any column is examined, so its value
            // from the previous patient does not carry over.
            bool currentChange = false;
            // The DAL rows must arrive grouped by PatientGuid with newer versions first, since
            // each entry's OldValue is read from the row below. Rows dated before StartDate also
            // come back. They are skipped as report rows but still serve as the earlier version
            // for the in-range row directly above them.
            DataTable dt = DAL.AuditTrail.GetPatientAudit(this.StartDate, this.EndDate);
            string ssn = "";

            // Loop through the datatable so that we can compare the previous values to the current values to determine if the field changed
            int count = dt.Rows.Count;
            // Example: R0 is in range, R1 is before StartDate, both rows are the same patient, and
            // only the last name differs. R0 yields one entry with R1's name as old and R0's name
            // as new. R1 is dropped by the date check, so no 'None' entries appear for it even
            // though it is the last row.
            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                {
                    continue;
                }

                // Check to see if this is the last patient.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row of the table is the oldest version of its patient and has
                    // nothing below it to compare with. Every listed column is therefore written
                    // with OldValue 'None', and i+1 is never read for it.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this patients audit trail, meaning all changes are new
                    if (dt.Rows[i]["PatientGuid"].ToString() != dt.Rows[i + 1]["PatientGuid"].ToString())
                    {
                        // A different PatientGuid below means row i is this patient's first
                        // version. Treating it as new keeps the neighbouring patient's values from
                        // being shown as old values.
                        currentChange = false;
                    }
                    else
                    {
                        // Same patient below: each column is compared with the earlier version,
                        // and only differences produce entries.
                        currentChange = true;
                    }
                }

                // Walks every column the DAL returned, so a column added to the query is reported
                // without further change unless it is added to the exclusion list below. The
                // excluded columns are the source, mirror, update-tracking and key columns, which
                // describe the save rather than the patient.
                foreach (DataColumn dc in dt.Columns)
                {
                    if (dc.ColumnName.ToUpper() != "SOURCE" && dc.ColumnName != "MirrorId" &&
                         dc.ColumnName != "MirrorDate" && dc.ColumnName != "LastUpdateDate" &&
                         dc.ColumnName != "LastUpdateUser" && dc.ColumnName != "LastUpdateFunctionId" &&
                         dc.ColumnName != "PatientGuid")
                    {
                        // Only write the row if it has changed or if it is new

                        if (currentChange == false || !dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]))
                        {
                            // NewRow only creates a row with the report schema. It joins the table
                            // at Rows.Add at the end of this block.
                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.Patient;
                            // The SSN is read from the current row and split as three, two and the
                            // rest. For example, 'AAABBCCCC' becomes 'AAA-BB-CCCC'. The value
                            // needs at least five characters for both Substring calls to succeed.
                            ssn = dt.Rows[i]["PatientSsn"].ToString();
                            ssn = ssn.Substring(0, 3) + "-" + ssn.Substring(3, 2) + "-" + ssn.Substring(5);
                            // The identifier joins the display name, built from the four trimmed
                            // name parts, with the formatted SSN. Every entry for the patient
                            // therefore carries the same identity text.
                            dr["AuditIdentifier"] = Patient.BuildDisplayName(dt.Rows[i]["PatientFirstName"].ToString().Trim(),
                                dt.Rows[i]["PatientMiddleName"].ToString().Trim(), dt.Rows[i]["PatientLastName"].ToString().Trim(),
                                dt.Rows[i]["PatientNameSuffix"].ToString().Trim()) + " " + ssn;

                            // Strip out uppercase characters and place spaces in their place
                            // this makes the database column name a little more user-friendly
                            dr["ChangedFieldName"] = Utility.ParseStringwithSpaces(dc.ColumnName);

                            // The column's CLR type chooses the formatting. Dates go through
                            // VBECSDateTime.FormatDateString, the SSN column reuses the
                            // three-two-rest split, and anything else is stored raw, which the
                            // string-typed report column turns into text.
                            if (dc.DataType.ToString() == "System.DateTime")
                            {
                                if (currentChange == false)
                                {
                                    dr["OldValue"] = "None";
                                }
                                else
                                {
                                    // An empty date (DBNull) is shown as an empty string.
                                    dr["OldValue"] = VBECSDateTime.FormatDateString(dt.Rows[i + 1][dc]);
                                }
                                // The new date comes from row i, so a date set where there was
                                // none reads empty-to-date for an existing patient and
                                // None-to-date for a new one.
                                dr["NewValue"] = VBECSDateTime.FormatDateString(dt.Rows[i][dc]);
                            }
                            else if (dc.ColumnName == "PatientSsn")
                            {
                                if (currentChange == false)
                                {
                                    dr["OldValue"] = "None";
                                }
                                else
                                {
                                    // The old SSN is read from the earlier version at i+1 and gets
                                    // the same split, so a corrected SSN shows both values in the
                                    // same dashed form.
                                    ssn = dt.Rows[i + 1][dc].ToString();
                                    dr["OldValue"] = ssn.Substring(0, 3) + "-" + ssn.Substring(3, 2) + "-" + ssn.Substring(5);
                                }
                                ssn = dt.Rows[i][dc].ToString();
                                dr["NewValue"] = ssn.Substring(0, 3) + "-" + ssn.Substring(3, 2) + "-" + ssn.Substring(5);
                            }
                            else
                            {
                                if (currentChange == false)
                                {
                                    dr["OldValue"] = "None";
                                }
                                else
                                {
                                    // Non-date, non-SSN old values are copied from the earlier
                                    // version without conversion.
                                    dr["OldValue"] = dt.Rows[i + 1][dc];
                                }
                                dr["NewValue"] = dt.Rows[i][dc];
                            }

                            try
                            {
                                // LastUpdateUser holds a user id. Building a VbecsUser turns it
                                // into a display name. When the name is null, or the lookup
                                // throws, the raw id is stored instead, so an unknown or removed
                                // user still produces an entry.
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            // AuditDate is the mirror timestamp of the newer version, the moment
                            // the history row was written, not the record's own LastUpdateDate.
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Patient Transfusion Requirement Audit Report
        /// </summary>
        private void GetTRAuditReport()
        {
            // Uses the same pairing as the patient report, keyed by
            // PatientTransfusionRequirementGuid, but writes one entry per DAL row rather than one
            // per column. After the loop it calls GetSIAuditReport, so special-instruction entries
            // follow the requirement entries in the table.
            bool currentChange = false;
            // Rows must be grouped by requirement guid with newer versions first, because row i+1
            // is read as the earlier state of the same requirement.
            DataTable dt = DAL.AuditTrail.GetTRAudit(this.StartDate, this.EndDate);
            // Holds the inactivation comment of one entry. It is replaced with a fresh builder
            // after each use, so text never runs into the next requirement's comment.
            System.Text.StringBuilder comment = new System.Text.StringBuilder();

            int count = 0;
            count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // Check to see if this is the last patient.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is the oldest version of its requirement, so it is reported as
                    // newly added without reading i+1.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this patients audit trail, meaning all changes are new
                    if (dt.Rows[i]["PatientTransfusionRequirementGuid"].ToString() != dt.Rows[i + 1]["PatientTransfusionRequirementGuid"].ToString())
                    {
                        // A guid change means row i is the requirement's first version. It is
                        // reported as None to Active without looking at its status code.
                        currentChange = false;
                    }
                    else if (dt.Rows[i]["RecordStatusCode"].ToString() != Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive)) || dt.Rows[i + 1]["RecordStatusCode"].ToString() != Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active)))
                    {
                        // Only the inactivation of an active record is reported as a change
                        continue;
                    }
                    else
                    {
                        // Reached only when row i holds the Inactive code and row i+1 the Active
                        // code for the same requirement, that is, an inactivation. Reactivations
                        // and saves that kept the status were skipped just above.
                        currentChange = true;
                    }
                }

                DataRow dr = this._dtAuditReport.NewRow();

                dr["AuditType"] = AuditTrailConst.AuditTrailType.TransfusionRequirement;
                // The identifier is the display name followed by the VistA patient id in
                // parentheses, so the entry can be traced to the patient without the SSN.
                dr["AuditIdentifier"] = Patient.BuildDisplayName(dt.Rows[i]["PatientFirstName"].ToString().Trim(),
                    dt.Rows[i]["PatientMiddleName"].ToString().Trim(), dt.Rows[i]["PatientLastName"].ToString().Trim(),
                    dt.Rows[i]["PatientNameSuffix"].ToString().Trim()) + " (" + dt.Rows[i]["DisplayVistaPatientId"].ToString().Trim() + ")";

                // The field text combines category and requirement text. For example, category 'C'
                // and text 'T' give 'Status Indicator for C(T)', with no space before the
                // parenthesis.
                dr["ChangedFieldName"] = "Status Indicator for " + dt.Rows[i]["TransfusionRequirementCategoryText"].ToString() + "(" + dt.Rows[i]["TransfusionRequirementText"].ToString() + ")";
                // First versions always read None to Active, whatever status code the row actually
                // holds.
                if (currentChange == false)
                {
                    dr["OldValue"] = "None";
                    dr["NewValue"] = "Active";
                }
                else
                {
                    // Status codes are compared as trimmed text against the character Utility
                    // returns for the enum. A row equal to Active reads Inactive to Active, and
                    // any other code reads Active to Inactive.
                    if (dt.Rows[i]["RecordStatusCode"].ToString().Trim() == Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active).ToString())
                    {
                        dr["OldValue"] = "Inactive";
                        dr["NewValue"] = "Active";
                    }
                    else
                    {
                        dr["OldValue"] = "Active";
                        dr["NewValue"] = "Inactive";
                    }
                }

                try
                {
                    // The user id is turned into a display name, and the raw id is the fallback
                    // when the name is null or the lookup fails.
                    VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                    if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                    else dr["AuditUser"] = user.UserName;
                }
                catch
                {
                    dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                }
                dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                // The inactivation comment is copied only when present, so a DBNull leaves Comment
                // as an empty string after the trim.
                if (!dt.Rows[i].IsNull("InactivationComment"))
                {
                    comment.Append(dt.Rows[i]["InactivationComment"].ToString().Trim());
                }
                dr["Comment"] = comment.ToString().Trim();
                comment = new System.Text.StringBuilder();

                this._dtAuditReport.Rows.Add(dr);
            }
            // Second loop through the datatable to process special instructions level changes
            this.GetSIAuditReport();
        }

        /// <summary>
        /// Populates audit type list for Patient Special Instruction changes
        /// </summary>
        private void GetSIAuditReport()
        {
            // Applies the same rules as the transfusion requirement report to special
            // instructions. Rows are grouped by PatientSpecialInstructionGuid, only inactivation
            // of an active record counts as a change, and a first version reads None to Active.
            bool currentChange = false;
            // Rows must be grouped by special-instruction guid with newer versions first, since
            // OldValue logic reads row i+1 as the earlier state.
            DataTable dt = DAL.AuditTrail.GetSIAudit(this.StartDate, this.EndDate);
            System.Text.StringBuilder comment = new System.Text.StringBuilder();

            int count = 0;
            count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // Check to see if this is the last patient.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row has no successor to compare with and is reported as a new
                    // instruction.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this patients audit trail, meaning all changes are new
                    if (dt.Rows[i]["PatientSpecialInstructionGuid"].ToString() != dt.Rows[i + 1]["PatientSpecialInstructionGuid"].ToString())
                    {
                        // A different instruction guid below means this is the instruction's first
                        // version.
                        currentChange = false;
                    }
                    else if (dt.Rows[i]["RecordStatusCode"].ToString() != Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive)) || dt.Rows[i + 1]["RecordStatusCode"].ToString() != Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active)))
                    {
                        // Only the inactivation of an active record is reported as a change
                        continue;
                    }
                    else
                    {
                        // Reached only for an inactive row directly above an active row of the
                        // same instruction.
                        currentChange = true;
                    }
                }

                DataRow dr = this._dtAuditReport.NewRow();

                // These entries are filed under the transfusion requirement audit type, so they
                // print in the same section as the requirement status changes.
                dr["AuditType"] = AuditTrailConst.AuditTrailType.TransfusionRequirement;
                dr["AuditIdentifier"] = Patient.BuildDisplayName(dt.Rows[i]["PatientFirstName"].ToString().Trim(),
                    dt.Rows[i]["PatientMiddleName"].ToString().Trim(), dt.Rows[i]["PatientLastName"].ToString().Trim(),
                    dt.Rows[i]["PatientNameSuffix"].ToString().Trim()) + " (" + dt.Rows[i]["DisplayVistaPatientId"].ToString().Trim() + ")";

                // The instruction text itself goes into the field name in parentheses, so a long
                // instruction gives a long field name on the report.
                dr["ChangedFieldName"] = "Status Indicator for Special Instruction" + " (" + dt.Rows[i]["PatientSpecialInstructions"].ToString() + ")";
                if (currentChange == false)
                {
                    dr["OldValue"] = "None";
                    dr["NewValue"] = "Active";
                }
                else
                {
                    // A row equal to the Active code reads Inactive to Active, and any other code
                    // reads Active to Inactive.
                    if (dt.Rows[i]["RecordStatusCode"].ToString().Trim() == Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active).ToString())
                    {
                        dr["OldValue"] = "Inactive";
                        dr["NewValue"] = "Active";
                    }
                    else
                    {
                        dr["OldValue"] = "Active";
                        dr["NewValue"] = "Inactive";
                    }
                }

                try
                {
                    VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                    if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                    else dr["AuditUser"] = user.UserName;
                }
                catch
                {
                    dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                }
                dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                // A missing inactivation comment leaves Comment empty. The builder is replaced
                // after each entry so comments cannot join up.
                if (!dt.Rows[i].IsNull("InactivationComment"))
                {
                    comment.Append(dt.Rows[i]["InactivationComment"].ToString().Trim());
                }
                dr["Comment"] = comment.ToString().Trim();
                comment = new System.Text.StringBuilder();

                this._dtAuditReport.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Populates audit type list for Blood Unit Finance Audit Report
        /// </summary>
        private void GetBloodUnitFinanceAuditReport()
        {
            // Recomputed for each in-range row. When true, the money columns of row i are compared
            // with the earlier version at i+1.
            bool currentChange = false;
            // Rows must be grouped by BloodUnitFinanceGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetBloodUnitFinanceAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The last row has no earlier version. It can still produce an entry, but only
                    // for a non-null special testing cost saved by EditUnitFinancialData.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["BloodUnitFinanceGuid"].ToString() != dt.Rows[i + 1]["BloodUnitFinanceGuid"].ToString())
                    {
                        // A different finance guid below starts a new history, so only the special
                        // testing cost of this row can be reported.
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                // Only the three money columns are examined. Every other column of the finance row
                // is ignored even if it changed.
                foreach (DataColumn dc in dt.Columns)
                {
                    // An entry is written in two cases. The first is a changed, not-both-null
                    // value of an existing record whose newer version was saved by
                    // EditUnitFinancialData. The second is a first version that already carries a
                    // special testing cost from that same process. Example: UnitCost 100 then 125
                    // under that process gives '$100.00' to '$125.00' in an en-US culture. The
                    // same change saved by any other process is left out.
                    if (dc.ColumnName == "UnitCost" || dc.ColumnName == "ReturnCreditAmount"
                        || dc.ColumnName == "SpecialTestingCost")
                    {
                        // Only write the row if it has changed, or if it is a new special testing cost
                        if ((currentChange == true && !dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1].IsNull(dc)) && (int)dt.Rows[i]["LastUpdateFunctionId"] == (int)VBECSProcesses.EditUnitFinancialData) ||
                            (currentChange == false && dc.ColumnName == "SpecialTestingCost" && !dt.Rows[i].IsNull(dc) && (int)dt.Rows[i]["LastUpdateFunctionId"] == (int)VBECSProcesses.EditUnitFinancialData))
                        {

                            // A new version can only get here for SpecialTestingCost. The other
                            // clause demands currentChange true before row i+1 is read, which
                            // keeps the final row from reading past the table.
                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.BloodUnitFinance;
                            dr["AuditIdentifier"] = dt.Rows[i]["EyeReadableUnitId"].ToString().Trim() + ", " + dt.Rows[i]["ProductCode"].ToString().Trim()
                                + ", " + dt.Rows[i]["ProductName"].ToString().Trim();

                            // Each money column maps to a fixed report label.
                            if (dc.ColumnName == "UnitCost") dr["ChangedFieldName"] = "Unit Base Cost";
                            else if (dc.ColumnName == "ReturnCreditAmount") dr["ChangedFieldName"] = "Return Credit";
                            else if (dc.ColumnName == "SpecialTestingCost") dr["ChangedFieldName"] = "Special Test Cost";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else
                            {
                                // A null earlier amount shows as None rather than as a currency
                                // value.
                                if (dt.Rows[i + 1].IsNull(dc))
                                {
                                    dr["OldValue"] = "None";
                                }
                                else
                                {
                                    // Amounts are cast to decimal and formatted with the 'C'
                                    // specifier, which uses the current culture's currency symbol
                                    // and decimal places. The cast expects the DAL to return these
                                    // columns as decimal.
                                    dr["OldValue"] = ((decimal)dt.Rows[i + 1][dc]).ToString("C");
                                }
                            }

                            // A cleared amount shows as None, so a removed cost reads as the old
                            // currency value to 'None'.
                            if (dt.Rows[i].IsNull(dc))
                            {
                                dr["NewValue"] = "None";
                            }
                            else
                            {
                                dr["NewValue"] = ((decimal)dt.Rows[i][dc]).ToString("C");
                            }

                            try
                            {
                                // The saving user's id is turned into a display name, falling back
                                // to the raw id when the lookup yields nothing or throws.
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Local Supplier Audit Report
        /// </summary>
        private void GetLocalSupplierAuditReport()
        {
            // The grouping key here is LocalSupplierGuid. The newer-first pairing decides whether
            // a row is compared with the one below it.
            bool currentChange = false;
            // Rows must be grouped by supplier guid with newer versions first, since old values
            // are read from i+1.
            DataTable dt = DAL.AuditTrail.GetLocalSupplierAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is the oldest version of its facility, so it is reported as
                    // new without reading i+1.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["LocalSupplierGuid"].ToString() != dt.Rows[i + 1]["LocalSupplierGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                // Every column outside this list is checked. FacilityName and
                // FdaRegistrationNumber are excluded here because they are used to build the
                // identifier text instead.
                foreach (DataColumn dc in dt.Columns)
                {
                    if (dc.ColumnName.ToUpper() != "SOURCE" && dc.ColumnName != "MirrorId" &&
                         dc.ColumnName != "MirrorDate" && dc.ColumnName != "LastUpdateDate" &&
                         dc.ColumnName != "LastUpdateUser" && dc.ColumnName != "LastUpdateFunctionId" &&
                         dc.ColumnName != "LocalSupplierGuid" && dc.ColumnName != "FacilityName" &&
                         dc.ColumnName != "FdaRegistrationNumber")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]))
                        {
                            // Don't add empty values of new records to audit trail
                            if (currentChange == false && dt.Rows[i][dc].ToString().Trim() == "") continue;

                            // Created only after the blank check above, so skipped columns never
                            // allocate a report row.
                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.LocalSupplier;
                            // Identifier example: facility 'F' with registration 'R' reads 'F
                            // (R)'.
                            dr["AuditIdentifier"] = dt.Rows[i]["FacilityName"].ToString().Trim() + " (" + dt.Rows[i]["FdaRegistrationNumber"].ToString().Trim() + ")";

                            // The three indicator columns are booleans shown as Yes or No, and a
                            // null shows as None.
                            if (dc.ColumnName == "LabelUnitIdTrimIndicator" || dc.ColumnName == "TestingIndicator" || dc.ColumnName == "CollectionIndicator")
                            {
                                if (!dt.Rows[i].IsNull(dc))
                                {
                                    if ((bool)dt.Rows[i][dc] == false) dr["NewValue"] = "No";
                                    else dr["NewValue"] = "Yes";
                                }
                                else
                                {
                                    dr["NewValue"] = "None";
                                }

                                // Old values are filled only for existing records here. New
                                // records get 'None' at the single assignment after all branches.
                                if (currentChange == true)
                                {
                                    if (!dt.Rows[i + 1].IsNull(dc))
                                    {
                                        if ((bool)dt.Rows[i + 1][dc] == false) dr["OldValue"] = "No";
                                        else dr["OldValue"] = "Yes";
                                    }
                                    else
                                    {
                                        dr["OldValue"] = "None";
                                    }
                                }

                                if (dc.ColumnName == "LabelUnitIdTrimIndicator") dr["ChangedFieldName"] = "Alpha characters indicator";
                                else if (dc.ColumnName == "TestingIndicator") dr["ChangedFieldName"] = "Testing Facility Indicator";
                                else if (dc.ColumnName == "CollectionIndicator") dr["ChangedFieldName"] = "Collection Facility Indicator";
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                dr["ChangedFieldName"] = "Active Facility Indicator";

                                // Active is decided by the LocalEnabled status code rather than
                                // Active. Any other code, including a null, reads Inactive.
                                if (dt.Rows[i][dc].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.LocalEnabled)))
                                    dr["NewValue"] = "Active";
                                else
                                    dr["NewValue"] = "Inactive";

                                if (currentChange == true)
                                {
                                    if (dt.Rows[i + 1][dc].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.LocalEnabled)))
                                        dr["OldValue"] = "Active";
                                    else
                                        dr["OldValue"] = "Inactive";
                                }
                            }
                            else
                            {
                                // Known columns get friendly labels. A column with no entry in
                                // this chain still produces an entry, but its field name stays
                                // unset and prints blank.
                                if (dc.ColumnName == "AddressLine1") dr["ChangedFieldName"] = "Address Line 1";
                                else if (dc.ColumnName == "AddressLine2") dr["ChangedFieldName"] = "Address Line 2";
                                else if (dc.ColumnName == "AddressLine3") dr["ChangedFieldName"] = "Address Line 3";
                                else if (dc.ColumnName == "AddressCity") dr["ChangedFieldName"] = "City";
                                else if (dc.ColumnName == "AddressZipCode") dr["ChangedFieldName"] = "Zip Code";
                                else if (dc.ColumnName == "StateCode") dr["ChangedFieldName"] = "State";
                                else if (dc.ColumnName == "FaxNumber") dr["ChangedFieldName"] = "Fax";
                                else if (dc.ColumnName == "PhoneNumber") dr["ChangedFieldName"] = "Phone";
                                else if (dc.ColumnName == "FacilityPrefix") dr["ChangedFieldName"] = "Eye-readable prefix";
                                else if (dc.ColumnName == "IccbbaRegistrationNumber") dr["ChangedFieldName"] = "ICCBBA Registration Number";

                                // Blank or whitespace text shows as None on both sides, so a
                                // cleared phone number reads as the old number to 'None'.
                                if (dt.Rows[i][dc].ToString().Trim() != "")
                                    dr["NewValue"] = dt.Rows[i][dc].ToString().Trim();
                                else
                                    dr["NewValue"] = "None";

                                if (currentChange == true)
                                {
                                    if (dt.Rows[i + 1][dc].ToString().Trim() != "")
                                        dr["OldValue"] = dt.Rows[i + 1][dc].ToString().Trim();
                                    else
                                        dr["OldValue"] = "None";
                                }
                            }
                            // Sets OldValue for every new-record entry after the per-column
                            // branches, which only wrote old values for existing records.
                            if (currentChange == false) dr["OldValue"] = "None";

                            try
                            {
                                // The user id is resolved to a display name, with the raw id kept
                                // if that fails.
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }

                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Blood Product Audit Report
        /// </summary>
        private void GetBloodProductAuditReport()
        {
            // Handles two histories in turn: HCPCS code assignments per product first, then
            // product shipper settings. Both add entries under the BloodProduct audit type.
            bool currentChange = false;
            // Every in-range row of this table becomes exactly one entry. There is no
            // column-by-column comparison in this first loop.
            DataTable dt = DAL.AuditTrail.GetHcpcsAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row has no successor, so its assignment state is reported as a
                    // first version.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first HCPCS Assignment
                    if (dt.Rows[i]["BloodProductGuid"].ToString() != dt.Rows[i + 1]["BloodProductGuid"].ToString() &&
                        dt.Rows[i]["HcpcsAssignmentGuid"].ToString() != dt.Rows[i + 1]["HcpcsAssignmentGuid"].ToString() && (int)dt.Rows[i]["MirrorId"] != 0)
                    {
                        // This branch and the next both require the product guid and the HCPCS
                        // assignment guid to differ from the row below. They differ only in
                        // whether MirrorId is zero, and both start a new history. A row where only
                        // one of the two guids differs is treated as a change to the same
                        // assignment.
                        currentChange = false;
                    }
                    else if (dt.Rows[i]["BloodProductGuid"].ToString() != dt.Rows[i + 1]["BloodProductGuid"].ToString() &&
                        dt.Rows[i]["HcpcsAssignmentGuid"].ToString() != dt.Rows[i + 1]["HcpcsAssignmentGuid"].ToString() && (int)dt.Rows[i]["MirrorId"] == 0)
                    {
                        currentChange = false;
                    }
                    else
                    {
                        // Same product or same HCPCS assignment as the row below, so the entry
                        // shows a transition between Assigned and Unassigned.
                        currentChange = true;
                    }
                }

                DataRow dr = this._dtAuditReport.NewRow();

                dr["AuditType"] = AuditTrailConst.AuditTrailType.BloodProduct;
                dr["AuditIdentifier"] = dt.Rows[i]["ProductName"].ToString().Trim() + " (" + dt.Rows[i]["ProductCode"].ToString().Trim() + ")";
                // The field text names the HCPCS code, for example 'HCPCS Code: X'.
                dr["ChangedFieldName"] = "HCPCS Code: " + dt.Rows[i]["HcpcsCode"].ToString().Trim();

                if (currentChange == false)
                {
                    // For a first version, an empty UnAssignedDate means the code was just
                    // assigned. A set date means it is shown as assigned before and unassigned
                    // now.
                    if (dt.Rows[i].IsNull("UnAssignedDate"))
                    {
                        dr["OldValue"] = "None";
                        dr["NewValue"] = "Assigned";
                    }
                    else
                    {
                        dr["OldValue"] = "Assigned";
                        dr["NewValue"] = "Unassigned";
                    }
                }
                else
                {
                    // For later versions only row i's UnAssignedDate decides the direction. A set
                    // date gives Assigned to Unassigned, and an empty one gives Unassigned to
                    // Assigned, whatever row i+1 holds.
                    if (!dt.Rows[i].IsNull("UnAssignedDate"))
                    {
                        dr["OldValue"] = "Assigned";
                        dr["NewValue"] = "Unassigned";
                    }
                    else
                    {
                        dr["OldValue"] = "Unassigned";
                        dr["NewValue"] = "Assigned";
                    }
                }

                try
                {
                    VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                    if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                    else dr["AuditUser"] = user.UserName;
                }
                catch
                {
                    dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                }
                dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                dr["Comment"] = "";

                this._dtAuditReport.Rows.Add(dr);

            }

            // The second history covers shipper settings per product. It reuses count and
            // currentChange from the first loop, both of which are reset before each use.
            DataTable dt2 = DAL.AuditTrail.GetProductShipperAudit(this.StartDate, this.EndDate);

            count = dt2.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt2.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt2.Rows.Count - 1)
                {
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt2.Rows[i]["ProductShipperGuid"].ToString() != dt2.Rows[i + 1]["ProductShipperGuid"].ToString() &&
                        dt2.Rows[i]["BloodProductGuid"].ToString() != dt2.Rows[i + 1]["BloodProductGuid"].ToString())
                    {
                        // Only when both the shipper guid and the product guid change is the row
                        // treated as a first version. A change in just one of them keeps the
                        // comparison with the row below.
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt2.Columns)
                {
                    // Three columns are compared. Each difference adds an entry whose field name
                    // starts with the facility name and FDA registration number.
                    if (dc.ColumnName == "ReturnCreditPercentage" || dc.ColumnName == "RecordStatusCode" ||
                        dc.ColumnName == "ProductCost")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt2.Rows[i][dc].Equals(dt2.Rows[i + 1][dc]))
                        {
                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.BloodProduct;
                            dr["AuditIdentifier"] = dt2.Rows[i]["ProductName"].ToString().Trim() + " (" + dt2.Rows[i]["ProductCode"].ToString().Trim() + ")";

                            if (dc.ColumnName == "ReturnCreditPercentage")
                            {
                                dr["ChangedFieldName"] = dt2.Rows[i]["FacilityName"].ToString().Trim() + ", "
                                    + dt2.Rows[i]["FdaRegistrationNumber"].ToString().Trim() + " (Return Credit Percentage)";
                                // Percentage and cost are copied raw into the string columns, so
                                // no currency or percent formatting is applied here, unlike the
                                // finance section.
                                dr["NewValue"] = dt2.Rows[i]["ReturnCreditPercentage"];
                                if (currentChange == false) dr["OldValue"] = "None";
                                else dr["OldValue"] = dt2.Rows[i + 1]["ReturnCreditPercentage"];
                            }
                            else if (dc.ColumnName == "ProductCost")
                            {
                                dr["ChangedFieldName"] = dt2.Rows[i]["FacilityName"].ToString().Trim() + ", "
                                    + dt2.Rows[i]["FdaRegistrationNumber"].ToString().Trim() + " (Cost)";
                                dr["NewValue"] = dt2.Rows[i]["ProductCost"];
                                if (currentChange == false) dr["OldValue"] = "None";
                                else dr["OldValue"] = dt2.Rows[i + 1]["ProductCost"];
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                dr["ChangedFieldName"] = dt2.Rows[i]["FacilityName"].ToString().Trim() + ", "
                                    + dt2.Rows[i]["FdaRegistrationNumber"].ToString().Trim() + " (Status Indicator)";
                                // Status is parsed from its string form into the enum. Only Active
                                // reads Active, and every other code reads Inactive.
                                if (Utility.GetRecordStatusCodeFromString(dt2.Rows[i]["RecordStatusCode"].ToString().Trim()) == RecordStatusCode.Active) dr["NewValue"] = "Active";
                                else dr["NewValue"] = "Inactive";
                                if (currentChange == false) dr["OldValue"] = "None";
                                else
                                {
                                    if (Utility.GetRecordStatusCodeFromString(dt2.Rows[i + 1]["RecordStatusCode"].ToString().Trim()) == RecordStatusCode.Active)
                                        dr["OldValue"] = "Active";
                                    else
                                        dr["OldValue"] = "Inactive";
                                }
                            }

                            try
                            {
                                // The user id becomes a display name where possible, otherwise the
                                // raw id is shown.
                                VbecsUser user = new VbecsUser(dt2.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt2.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt2.Rows[i]["LastUpdateUser"];
                            }

                            dr["AuditDate"] = dt2.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Division Configuration Audit Report
        /// </summary>
        private void GetDivisionAuditReport()
        {
            // Recomputed for every in-range row of every table in the DataSet.
            bool currentChange = false;
            // The DAL returns a DataSet, and each of its tables is handled with the same rules. A
            // reportable column only matters if that table actually contains it.
            DataSet ds = DAL.AuditTrail.GetDivisionAudit(this.StartDate, this.EndDate);
            DataTable dt = new DataTable();
            int count;

            // Tables are processed in DataSet order, and their entries are appended in that order.
            // Within each table, rows are grouped by DivisionCode with newer versions first.
            for (int step = 0; step < ds.Tables.Count; step++)
            {
                dt = ds.Tables[step];

                count = dt.Rows.Count;

                for (int i = 0; i < count; i++)
                {
                    // check date range (Required because NHSN data will also be in table).
                    if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                        continue;


                    // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                    if (i == dt.Rows.Count - 1)
                    {
                        // The last row of each table is the oldest version there and starts a new
                        // history with old value None.
                        currentChange = false;
                    }
                    else
                    {
                        // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                        if (dt.Rows[i]["DivisionCode"].ToString() != dt.Rows[i + 1]["DivisionCode"].ToString())
                        {
                            // A different division code below marks row i as that division's first
                            // version in this table.
                            currentChange = false;
                        }
                        else
                        {
                            currentChange = true;
                        }
                    }

                    foreach (DataColumn dc in dt.Columns)
                    {
                        // Only these listed columns are reported. A name missing from a given
                        // table simply never matches.
                        if (dc.ColumnName == "ServiceTypeIndicator" || dc.ColumnName == "FacilityName" ||
                            dc.ColumnName == "RecordStatusCode" || dc.ColumnName == "LabelPrinterUseIndicator" ||
                            dc.ColumnName == "EndPointPort" || dc.ColumnName == "EndPointAddress" ||
                            dc.ColumnName == "AccessionAreaId" || dc.ColumnName == "LockInactivityTimeoutMin" ||
                            dc.ColumnName == "TimeZoneName" || dc.ColumnName == "DaylightSavingsTypeText" ||
                            dc.ColumnName == "ElectronicCrossmatchIndicator" || dc.ColumnName == "IccbbaRegistrationNumber" ||
                            dc.ColumnName == "MaximumSpecimenExpirationDays" || dc.ColumnName == "MedicalDirectorName" ||
                            dc.ColumnName == "LoginMessageText" || dc.ColumnName == "InvoiceTemplateText" ||
                            dc.ColumnName == "AntibodyScreenDisplayText" || dc.ColumnName == "PrinterName" ||
                            dc.ColumnName == "ReactivityPhaseCode")
                        {
                            // Only write the row if it has changed or if it is new
                            if (currentChange == false || (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1].IsNull(dc)) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1][dc].ToString().Trim() == "")))
                            {

                                // A value passes the change test when the record is new, or when
                                // it differs and is not a null-to-null or null-over-blank case. Of
                                // those, new records with a null value are dropped here, and pairs
                                // where both sides trim to blank are dropped next, so only visible
                                // changes remain.
                                if (currentChange == false && dt.Rows[i].IsNull(dc)) continue;
                                // Example: old '  ' and new '' differ under Equals, but both trim
                                // to blank, so no entry is written.
                                if (currentChange == true && dt.Rows[i][dc].ToString().Trim() == "" && dt.Rows[i + 1][dc].ToString().Trim() == "") continue;

                                DataRow dr = this._dtAuditReport.NewRow();

                                dr["AuditType"] = AuditTrailConst.AuditTrailType.MaintainDivision;
                                // Identifier example: division name 'N' with code 'C' reads 'N
                                // (C)'.
                                dr["AuditIdentifier"] = dt.Rows[i]["DivisionName"].ToString().Trim() + " (" + dt.Rows[i]["DivisionCode"].ToString().Trim() + ")";

                                // Each reportable column gets a label. The chain mirrors the
                                // filter above, so a column added there needs a label here or its
                                // entry prints a blank field name.
                                if (dc.ColumnName == "ServiceTypeIndicator") dr["ChangedFieldName"] = "Full Service, Transfusion Only Indicator";
                                else if (dc.ColumnName == "FacilityName") dr["ChangedFieldName"] = "Facility Name";
                                else if (dc.ColumnName == "RecordStatusCode") dr["ChangedFieldName"] = "Active Status";
                                else if (dc.ColumnName == "LabelPrinterUseIndicator") dr["ChangedFieldName"] = "Full-Face-Label Printer Status";
                                else if (dc.ColumnName == "EndPointPort") dr["ChangedFieldName"] = "Full-Face-Label Printer Port Number";
                                else if (dc.ColumnName == "EndPointAddress") dr["ChangedFieldName"] = "Full-Face-Label Printer IP Address";
                                else if (dc.ColumnName == "AccessionAreaId") dr["ChangedFieldName"] = "Accession Area Name";
                                else if (dc.ColumnName == "LockInactivityTimeoutMin") dr["ChangedFieldName"] = "Lock Inactivity Timeout Setting";
                                else if (dc.ColumnName == "TimeZoneName") dr["ChangedFieldName"] = "Time Zone Setting";
                                else if (dc.ColumnName == "DaylightSavingsTypeText") dr["ChangedFieldName"] = "Daylight savings time Setting";
                                else if (dc.ColumnName == "ElectronicCrossmatchIndicator") dr["ChangedFieldName"] = "Electronic Crossmatch Enabled Indicator";
                                else if (dc.ColumnName == "IccbbaRegistrationNumber") dr["ChangedFieldName"] = "ICCBBA Registration Number";
                                else if (dc.ColumnName == "MaximumSpecimenExpirationDays") dr["ChangedFieldName"] = "Maximum Specimen Expiration Days";
                                else if (dc.ColumnName == "MedicalDirectorName") dr["ChangedFieldName"] = "Blood Bank MD";
                                else if (dc.ColumnName == "LoginMessageText") dr["ChangedFieldName"] = "Login Message";
                                else if (dc.ColumnName == "InvoiceTemplateText") dr["ChangedFieldName"] = "Invoice Text";
                                else if (dc.ColumnName == "AntibodyScreenDisplayText") dr["ChangedFieldName"] = "Antibody Screen Indicator";
                                else if (dc.ColumnName == "PrinterName") dr["ChangedFieldName"] = "Report Printer Name";
                                else if (dc.ColumnName == "ReactivityPhaseCode") dr["ChangedFieldName"] = "ABS and XM Testing Phases";


                                // A new division shows None as old value for every column.
                                if (currentChange == false)
                                {
                                    dr["OldValue"] = "None";
                                }
                                else
                                {
                                    // The indicator columns are cast straight to bool, so the
                                    // earlier version must hold a non-null value for them.
                                    if (dc.ColumnName == "ServiceTypeIndicator")
                                    {
                                        if ((bool)dt.Rows[i + 1][dc] == true) dr["OldValue"] = "Full Service";
                                        else dr["OldValue"] = "Transfusion Only";
                                    }
                                    else if (dc.ColumnName == "ElectronicCrossmatchIndicator")
                                    {
                                        if ((bool)dt.Rows[i + 1][dc] == true) dr["OldValue"] = "Enabled";
                                        else dr["OldValue"] = "Disabled";
                                    }
                                    else if (dc.ColumnName == "RecordStatusCode")
                                    {
                                        // The old status reads Inactive only for the Inactive
                                        // code. Anything else, including a null, reads Active.
                                        if (dt.Rows[i + 1][dc].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["OldValue"] = "Inactive";
                                        else dr["OldValue"] = "Active";
                                    }
                                    else if (dc.ColumnName == "LabelPrinterUseIndicator")
                                    {
                                        if ((bool)dt.Rows[i + 1][dc] == true) dr["OldValue"] = "Enabled";
                                        else dr["OldValue"] = "Disabled";
                                    }
                                    else if (dc.ColumnName == "AccessionAreaId")
                                    {
                                        // Start VistALink
                                        if (!VistaLinkConnectionContext.Instance().VistaLinkBroker.EnsureConnectionIsAvailableInteractive(null)) continue;

                                        // Accession area names come from
                                        // BloodBankAccessionArea.GetAllSortedByName after the
                                        // VistALink connection check. When that check fails, the
                                        // column is skipped and no entry is written. The list is
                                        // fetched again for the new value, so one AccessionAreaId
                                        // change makes two lookups.
                                        BusinessObjectSortedHashList list = BloodBankAccessionArea.GetAllSortedByName();

                                        foreach (BloodBankAccessionArea area in list)
                                        {
                                            // The stored id is matched against each area's ID. If
                                            // no area matches, OldValue stays unset and the blank
                                            // check below turns it into None.
                                            if (area.ID == (int)dt.Rows[i + 1][dc])
                                            {
                                                dr["OldValue"] = area.Name;
                                                break;
                                            }
                                        }
                                    }
                                    else if (dc.ColumnName == "ReactivityPhaseCode")
                                    {
                                        // The stored phase character is converted to the enum.
                                        // AllPhases reads 'All Phases' and every other phase reads
                                        // 'AHG Only'.
                                        if (Utility.GetReactivityPhaseCodeFromChar(Convert.ToChar(dt.Rows[i + 1][dc])) == ReactivityPhase.AllPhases)
                                        {
                                            dr["OldValue"] = "All Phases";
                                        }
                                        else
                                        {
                                            dr["OldValue"] = "AHG Only";
                                        }
                                    }
                                    else
                                    {
                                        // Other columns are copied raw and become text in the
                                        // string report column.
                                        dr["OldValue"] = dt.Rows[i + 1][dc];
                                    }
                                }

                                // A blank old value, whether DBNull, an unmatched accession area
                                // or empty text, prints as None.
                                if (dr["OldValue"].ToString().Trim() == "") dr["OldValue"] = "None";

                                if (dc.ColumnName == "ServiceTypeIndicator")
                                {
                                    // The new service type reads 'Full Service' when true and
                                    // 'Transfusion Only' when false, and needs a non-null value
                                    // for the cast.
                                    if ((bool)dt.Rows[i][dc] == true) dr["NewValue"] = "Full Service";
                                    else dr["NewValue"] = "Transfusion Only";
                                }
                                else if (dc.ColumnName == "ElectronicCrossmatchIndicator")
                                {
                                    if ((bool)dt.Rows[i][dc] == true) dr["NewValue"] = "Enabled";
                                    else dr["NewValue"] = "Disabled";
                                }
                                else if (dc.ColumnName == "RecordStatusCode")
                                {
                                    // The new status uses the same rule as the old one: Inactive
                                    // only for the Inactive code.
                                    if (dt.Rows[i][dc].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["NewValue"] = "Inactive";
                                    else dr["NewValue"] = "Active";
                                }
                                else if (dc.ColumnName == "LabelPrinterUseIndicator")
                                {
                                    if ((bool)dt.Rows[i][dc] == true) dr["NewValue"] = "Enabled";
                                    else dr["NewValue"] = "Disabled";
                                }
                                else if (dc.ColumnName == "AccessionAreaId")
                                {
                                    // Start VistALink
                                    if (!VistaLinkConnectionContext.Instance().VistaLinkBroker.EnsureConnectionIsAvailableInteractive(null)) continue;
                                    // The same area lookup is used for the new id. The connection
                                    // check above it skips the column when no connection is
                                    // available.
                                    BusinessObjectSortedHashList list = BloodBankAccessionArea.GetAllSortedByName();

                                    foreach (BloodBankAccessionArea area in list)
                                    {
                                        if (area.ID == (int)dt.Rows[i][dc])
                                        {
                                            dr["NewValue"] = area.Name;
                                            break;
                                        }
                                    }
                                }
                                else if (dc.ColumnName == "ReactivityPhaseCode")
                                {
                                    // The new phase goes through the same char-to-enum mapping as
                                    // the old one.
                                    if (Utility.GetReactivityPhaseCodeFromChar(Convert.ToChar(dt.Rows[i][dc])) == ReactivityPhase.AllPhases)
                                    {
                                        dr["NewValue"] = "All Phases";
                                    }
                                    else
                                    {
                                        dr["NewValue"] = "AHG Only";
                                    }
                                }
                                else
                                {
                                    dr["NewValue"] = dt.Rows[i][dc];
                                }

                                // A blank new value, such as a cleared login message, prints as
                                // None.
                                if (dr["NewValue"].ToString().Trim() == "") dr["NewValue"] = "None";

                                try
                                {
                                    // The user id is resolved to a display name, and the raw id is
                                    // kept on failure or when no name is found.
                                    VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                    if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                    else dr["AuditUser"] = user.UserName;
                                }
                                catch
                                {
                                    dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                }
                                dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                                dr["Comment"] = "";

                                this._dtAuditReport.Rows.Add(dr);

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Associated Institution Audit Report
        /// </summary>
        private void GetAssociatedInstitutionAuditReport()
        {
            // Recomputed for each in-range row of the associated institution history.
            bool currentChange = false;
            // Rows must be grouped by AssociatedInstitutionGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetAssociatedInstitutionAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is the oldest version and is reported as new.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["AssociatedInstitutionGuid"].ToString() != dt.Rows[i + 1]["AssociatedInstitutionGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // Only the status column is reported. The filters below repeat the null and
                    // blank rules of the division section.
                    if (dc.ColumnName == "RecordStatusCode")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1].IsNull(dc)) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1][dc].ToString().Trim() == "")))
                        {

                            if (currentChange == false && dt.Rows[i].IsNull(dc)) continue;
                            if (currentChange == true && dt.Rows[i][dc].ToString().Trim() == "" && dt.Rows[i + 1][dc].ToString().Trim() == "") continue;

                            DataRow dr = this._dtAuditReport.NewRow();

                            // Entries are filed under the division configuration audit type and
                            // identified by the owning division, with the institution's division
                            // code in the field name.
                            dr["AuditType"] = AuditTrailConst.AuditTrailType.MaintainDivision;
                            dr["AuditIdentifier"] = dt.Rows[i]["DivisionName"].ToString().Trim() + " (" + dt.Rows[i]["DivisionCode"].ToString().Trim() + ")";

                            if (dc.ColumnName == "RecordStatusCode")
                                dr["ChangedFieldName"] = "Associated Institution Status (" + dt.Rows[i]["InstitutionDivisionCode"].ToString().Trim() + ")";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                // The old status reads Inactive only for the Inactive code,
                                // otherwise Active.
                                if (dt.Rows[i + 1][dc].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["OldValue"] = "Inactive";
                                else dr["OldValue"] = "Active";
                            }

                            if (dr["OldValue"].ToString().Trim() == "") dr["OldValue"] = "None";

                            if (dc.ColumnName == "RecordStatusCode")
                            {
                                // The new status follows the same Inactive-or-Active rule.
                                if (dt.Rows[i][dc].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["NewValue"] = "Inactive";
                                else dr["NewValue"] = "Active";
                            }

                            if (dr["NewValue"].ToString().Trim() == "") dr["NewValue"] = "None";

                            try
                            {
                                // Resolves the saving user's display name, keeping the raw id when
                                // the lookup fails or returns no name.
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Modifications Configuration Audit Report
        /// </summary>
        private void GetProductModificationParameterAuditReport()
        {
            // Recomputed per row of the modification parameter history.
            bool currentChange = false;
            // Rows must be grouped by ProductModificationParameterGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetProductModificationParameterAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is the oldest version of its parameter and is reported as new.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["ProductModificationParameterGuid"].ToString() != dt.Rows[i + 1]["ProductModificationParameterGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // Only the enabled status and the cost are compared, and each produces its own
                    // entry.
                    if (dc.ColumnName == "RecordStatusCode" || dc.ColumnName == "ProductModificationCost")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]))
                        {
                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.ProductModifications;
                            // The modification text is the whole identifier.
                            dr["AuditIdentifier"] = dt.Rows[i]["ProductModificationText"].ToString().Trim();

                            if (dc.ColumnName == "RecordStatusCode")
                                dr["ChangedFieldName"] = "Enabled/Disabled Indicator";
                            else
                                dr["ChangedFieldName"] = "Cost";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                // Status shows Disabled for the Inactive code and Enabled for any
                                // other code.
                                if (dt.Rows[i + 1][dc].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["OldValue"] = "Disabled";
                                else dr["OldValue"] = "Enabled";
                            }
                            else
                            {
                                // Cost is converted with Convert.ToDecimal and formatted as
                                // currency, so 12.5 prints as '$12.50' in an en-US culture.
                                dr["OldValue"] = Convert.ToDecimal(dt.Rows[i + 1][dc]).ToString("C");
                            }

                            if (dc.ColumnName == "RecordStatusCode")
                            {
                                // The new status is trimmed before comparison, so padding around
                                // the code does not turn Disabled into Enabled.
                                if (dt.Rows[i][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["NewValue"] = "Disabled";
                                else dr["NewValue"] = "Enabled";
                            }
                            else
                            {
                                dr["NewValue"] = Convert.ToDecimal(dt.Rows[i][dc]).ToString("C");
                            }

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }

                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Anitbody Configuration Audit Report
        /// </summary>
        private void GetAntibodyAuditReport()
        {
            // Recomputed per antibody parameter row.
            bool currentChange = false;
            DataTable dt = DAL.AuditTrail.GetAntibodyAudit(this.StartDate, this.EndDate);
            // Makes string comparisons within this table, such as those used by Select, sorting
            // and filtering, case-sensitive.
            dt.CaseSensitive = true;

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is the oldest version and is reported as new.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["AntibodyParameterGuid"].ToString() != dt.Rows[i + 1]["AntibodyParameterGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // Only the override flag and the compatibility percentage are compared, and a
                    // null-to-null pair is not a change.
                    if (dc.ColumnName == "HigherLevelOverrideIndicator" || dc.ColumnName == "CompatibilityPercentage")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1].IsNull(dc))))
                        {

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.Antibody;
                            // The antibody type name is the identifier.
                            dr["AuditIdentifier"] = dt.Rows[i]["AntibodyTypeName"].ToString().Trim();

                            if (dc.ColumnName == "CompatibilityPercentage") dr["ChangedFieldName"] = "Compatibility Percentage";
                            else if (dc.ColumnName == "HigherLevelOverrideIndicator") dr["ChangedFieldName"] = "Higher level override required indicator";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else
                            {
                                if (dc.ColumnName == "HigherLevelOverrideIndicator")
                                {
                                    // The override flag is a boolean shown as Yes or No, and it
                                    // must be non-null in the earlier version for the cast.
                                    if ((bool)dt.Rows[i + 1][dc] == true) dr["OldValue"] = "Yes";
                                    else dr["OldValue"] = "No";
                                }
                                else if (dc.ColumnName == "CompatibilityPercentage")
                                {
                                    // A missing percentage is shown as 0, so null to 20 reads '0'
                                    // to '20'.
                                    if (!dt.Rows[i + 1].IsNull(dc)) dr["OldValue"] = dt.Rows[i + 1][dc];
                                    else dr["OldValue"] = 0;
                                }
                            }

                            if (dc.ColumnName == "HigherLevelOverrideIndicator")
                            {
                                if ((bool)dt.Rows[i][dc] == true) dr["NewValue"] = "Yes";
                                else dr["NewValue"] = "No";
                            }
                            else if (dc.ColumnName == "CompatibilityPercentage")
                            {
                                // The same zero substitute is used for a missing new percentage.
                                if (!dt.Rows[i].IsNull(dc)) dr["NewValue"] = dt.Rows[i][dc];
                                else dr["NewValue"] = 0;
                            }

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Workload Configuration Audit Report
        /// </summary>
        private void GetWorkloadAuditReport()
        {
            // Recomputed per workload process row.
            bool currentChange = false;
            // Rows must be grouped by WorkloadProcessGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetWorkloadAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is reported as a new assignment.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["WorkloadProcessGuid"].ToString() != dt.Rows[i + 1]["WorkloadProcessGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // The start date, stop date and status each yield a separate entry when they
                    // change.
                    if (dc.ColumnName == "AssignedDate" || dc.ColumnName == "UnAssignedDate" || dc.ColumnName == "RecordStatusCode")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1].IsNull(dc))))
                        {
                            // New records skip null values, so a freshly assigned code lists its
                            // start date and status but not an empty stop date.
                            if (currentChange == false && dt.Rows[i].IsNull(dc)) continue;

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.Workload;
                            // The VBECS process name is the identifier, and the workload code is
                            // named in the field text.
                            dr["AuditIdentifier"] = dt.Rows[i]["VbecsProcessName"].ToString().Trim();

                            string code = dt.Rows[i]["WorkloadCode"].ToString().Trim();
                            string procedure = dt.Rows[i]["WorkloadProcedure"].ToString().Trim();

                            // Field names combine the workload procedure and code. For example,
                            // procedure 'P' with code 'C' gives 'P (C) Start Date'.
                            if (dc.ColumnName == "AssignedDate") dr["ChangedFieldName"] = procedure + " (" + code + ") Start Date";
                            else if (dc.ColumnName == "UnAssignedDate") dr["ChangedFieldName"] = procedure + " (" + code + ") Stop Date";
                            else if (dc.ColumnName == "RecordStatusCode") dr["ChangedFieldName"] = procedure + " (" + code + ") Status Indicator";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "AssignedDate" || dc.ColumnName == "UnAssignedDate")
                            {
                                // Dates are unboxed to DateTime? and formatted, and a null prints
                                // None.
                                if (dt.Rows[i + 1].IsNull(dc)) dr["OldValue"] = "None";
                                else dr["OldValue"] = VBECSDateTime.FormatDateString((DateTime?)dt.Rows[i + 1][dc]);
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                // The old status reads Inactive only for the Inactive code after
                                // trimming, otherwise Active.
                                if (dt.Rows[i + 1][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["OldValue"] = "Inactive";
                                else dr["OldValue"] = "Active";
                            }

                            if (dc.ColumnName == "AssignedDate" || dc.ColumnName == "UnAssignedDate")
                            {
                                // A new null date, such as a stop date that was cleared, prints
                                // None.
                                if (dt.Rows[i].IsNull(dc)) dr["NewValue"] = "None";
                                else dr["NewValue"] = VBECSDateTime.FormatDateString((DateTime?)dt.Rows[i][dc]);
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                if (dt.Rows[i][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["NewValue"] = "Inactive";
                                else dr["NewValue"] = "Active";
                            }

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for MSBOS Configuration Audit Report
        /// </summary>
        private void GetMSBOSAuditReport()
        {
            // Recomputed per MSBOS surgery row.
            bool currentChange = false;
            // Rows must be grouped by MsbosGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetMsbosAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is reported as a new surgery.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["MsbosGuid"].ToString() != dt.Rows[i + 1]["MsbosGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // Surgery-level flags and status are compared here. Unit recommendations per
                    // component class come from a second query below.
                    if (dc.ColumnName == "TypeAndScreenIndicator" || dc.ColumnName == "NoBloodRequiredIndicator" ||
                        dc.ColumnName == "RecordStatusCode")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]))
                        {

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.MSBOS;
                            // The surgery name is the identifier for both MSBOS histories, so
                            // their entries print together.
                            dr["AuditIdentifier"] = dt.Rows[i]["SurgeryName"].ToString().Trim();

                            if (dc.ColumnName == "TypeAndScreenIndicator") dr["ChangedFieldName"] = "TAS Indicator";
                            else if (dc.ColumnName == "NoBloodRequiredIndicator") dr["ChangedFieldName"] = "No blood required indicator";
                            else if (dc.ColumnName == "RecordStatusCode") dr["ChangedFieldName"] = "Surgery Status Indicator";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "TypeAndScreenIndicator" || dc.ColumnName == "NoBloodRequiredIndicator")
                            {
                                // Both indicator columns are booleans shown as Enabled or
                                // Disabled, and they need a non-null earlier value.
                                if ((bool)dt.Rows[i + 1][dc]) dr["OldValue"] = "Enabled";
                                else dr["OldValue"] = "Disabled";
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                // The old status reads Inactive only for the Inactive code.
                                if (dt.Rows[i + 1][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["OldValue"] = "Inactive";
                                else dr["OldValue"] = "Active";
                            }
                            else if (dc.ColumnName == "SurgeryName")
                            {
                                dr["OldValue"] = dt.Rows[i + 1][dc];
                            }

                            if (dc.ColumnName == "TypeAndScreenIndicator" || dc.ColumnName == "NoBloodRequiredIndicator")
                            {
                                // The new indicator uses the same Enabled/Disabled mapping.
                                if ((bool)dt.Rows[i][dc]) dr["NewValue"] = "Enabled";
                                else dr["NewValue"] = "Disabled";
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                if (dt.Rows[i][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["NewValue"] = "Inactive";
                                else dr["NewValue"] = "Active";
                            }
                            else if (dc.ColumnName == "SurgeryName")
                            {
                                dr["NewValue"] = dt.Rows[i][dc];
                            }

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }

            // The second history covers per-surgery component class recommendations. Each history
            // is keyed by the pair of MsbosGuid and ComponentClassShortName, so a change in either
            // starts a new one.
            DataTable dt2 = DAL.AuditTrail.GetMsbosComponentClassAudit(this.StartDate, this.EndDate);

            count = dt2.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt2.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt2.Rows.Count - 1)
                {
                    // The final row of this history is reported as a new recommendation.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt2.Rows[i]["MsbosGuid"].ToString() != dt2.Rows[i + 1]["MsbosGuid"].ToString() ||
                        dt2.Rows[i]["ComponentClassShortName"].ToString() != dt2.Rows[i + 1]["ComponentClassShortName"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt2.Columns)
                {
                    // The unit count and the recommendation status are compared.
                    if (dc.ColumnName == "MaximumSetupUnitQuantity" || dc.ColumnName == "RecordStatusCode")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt2.Rows[i][dc].Equals(dt2.Rows[i + 1][dc]))
                        {

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.MSBOS;
                            dr["AuditIdentifier"] = dt2.Rows[i]["SurgeryName"].ToString().Trim();

                            // The component class short name goes into the field name, for example
                            // 'Number of units (X)'.
                            if (dc.ColumnName == "MaximumSetupUnitQuantity")
                                dr["ChangedFieldName"] = "Number of units (" + dt2.Rows[i]["ComponentClassShortName"].ToString().Trim() + ")";
                            else if (dc.ColumnName == "RecordStatusCode")
                                dr["ChangedFieldName"] = "Recommendation Status Indicator (" + dt2.Rows[i]["ComponentClassShortName"].ToString().Trim() + ")";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                // The old recommendation status reads Inactive only for the
                                // Inactive code.
                                if (dt2.Rows[i + 1][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["OldValue"] = "Inactive";
                                else dr["OldValue"] = "Active";
                            }
                            else if (dc.ColumnName == "MaximumSetupUnitQuantity")
                            {
                                // Unit quantities are copied raw into the string column.
                                dr["OldValue"] = dt2.Rows[i + 1][dc];
                            }

                            if (dc.ColumnName == "RecordStatusCode")
                            {
                                if (dt2.Rows[i][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["NewValue"] = "Inactive";
                                else dr["NewValue"] = "Active";
                            }
                            else if (dc.ColumnName == "MaximumSetupUnitQuantity")
                            {
                                dr["NewValue"] = dt2.Rows[i][dc];
                            }

                            try
                            {
                                VbecsUser user = new VbecsUser(dt2.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt2.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt2.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt2.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Transfusion Effectiveness Audit Report
        /// </summary>
        private void GetTransfusionEffectivenessAuditReport()
        {
            // Recomputed per threshold row.
            bool currentChange = false;
            // Rows must be grouped by SpecimenTestThresholdGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetTransfusionEffectivenessAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is reported as a new threshold setting.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["SpecimenTestThresholdGuid"].ToString() != dt.Rows[i + 1]["SpecimenTestThresholdGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // Only the status column is reported. The lab test details form the identifier
                    // instead.
                    if (dc.ColumnName == "RecordStatusCode")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1].IsNull(dc)) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1][dc].ToString().Trim() == "")))
                        {

                            if (currentChange == false && dt.Rows[i].IsNull(dc)) continue;
                            if (currentChange == true && dt.Rows[i][dc].ToString().Trim() == "" && dt.Rows[i + 1][dc].ToString().Trim() == "") continue;

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.TransfusionEffectiveness;
                            // Identifier example: test 'T' with lab test id 'L' and specimen type
                            // 'S' reads 'T (IEN: L, Specimen Type: S)'.
                            dr["AuditIdentifier"] = dt.Rows[i]["VistaLaboratoryTestName"].ToString().Trim() + " (IEN: "
                                + dt.Rows[i]["LabTestId"].ToString().Trim() + ", Specimen Type: " + dt.Rows[i]["SpecimenTypeText"].ToString().Trim() + ")";

                            if (dc.ColumnName == "RecordStatusCode")
                                dr["ChangedFieldName"] = "Status Indicator";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                // Here the status is compared against Active, so any code other
                                // than Active, including null, reads Inactive. Several other
                                // sections compare against Inactive instead.
                                if (dt.Rows[i + 1][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active))) dr["OldValue"] = "Active";
                                else dr["OldValue"] = "Inactive";
                            }
                            else dr["OldValue"] = dt.Rows[i + 1][dc].ToString().Trim();


                            if (dr["OldValue"].ToString().Trim() == "") dr["OldValue"] = "None";

                            if (dc.ColumnName == "RecordStatusCode")
                            {
                                // The new status uses the same Active-or-Inactive test as the old
                                // one.
                                if (dt.Rows[i][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active))) dr["NewValue"] = "Active";
                                else dr["NewValue"] = "Inactive";
                            }
                            else dr["NewValue"] = dt.Rows[i][dc].ToString().Trim();

                            if (dr["NewValue"].ToString().Trim() == "") dr["NewValue"] = "None";

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Transfusion Complications Audit Report
        /// </summary>
        private void GetTransfusionComplicationsAuditReport()
        {
            // Recomputed per threshold row of the complications history.
            bool currentChange = false;
            DataTable dt = DAL.AuditTrail.GetTransfusionComplicationsAudit(this.StartDate, this.EndDate);
            int count = 0;

            // Adds a derived string column. The column loop below then compares it like any DAL
            // column, so a change in threshold kind yields its own entry.
            dt.Columns.Add("ThresholdType");
            // Set threshold type, needed to check against the ThresholdResult column, since only a part of the string in that column is needed

            count = dt.Rows.Count;

            // Classifies every row, including rows before StartDate, so the earlier versions read
            // as i+1 also have a type. ThresholdText is tried first, then Threshold, and a row
            // matching neither gets 'No Threshold'.
            for (int i = 0; i < count; i++)
            {
                if (RegularExpressions.ThresholdText().IsMatch(dt.Rows[i]["ThresholdResult"].ToString())) dt.Rows[i]["ThresholdType"] = "Positive Result(s)";
                else if (RegularExpressions.Threshold().IsMatch(dt.Rows[i]["ThresholdResult"].ToString())) dt.Rows[i]["ThresholdType"] = "Numeric Threshold";
                else dt.Rows[i]["ThresholdType"] = "No Threshold";
            }

            // The row count is read again, and it is the same as in the classification pass.
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is reported as a new setting.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["SpecimenTestThresholdGuid"].ToString() != dt.Rows[i + 1]["SpecimenTestThresholdGuid"].ToString())
                    {
                        // A different threshold guid below marks a first version.
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // Status, threshold kind and threshold result are compared, with the same null
                    // and blank filters as the division section.
                    if (dc.ColumnName == "RecordStatusCode" || dc.ColumnName == "ThresholdType" ||
                        dc.ColumnName == "ThresholdResult")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1].IsNull(dc)) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1][dc].ToString().Trim() == "")))
                        {

                            if (currentChange == false && dt.Rows[i].IsNull(dc)) continue;
                            if (currentChange == true && dt.Rows[i][dc].ToString().Trim() == "" && dt.Rows[i + 1][dc].ToString().Trim() == "") continue;

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.TransfusionComplications;
                            // The identifier follows the same test, IEN and specimen type pattern
                            // as the effectiveness section.
                            dr["AuditIdentifier"] = dt.Rows[i]["VistaLaboratoryTestName"].ToString().Trim() + " (IEN: "
                                + dt.Rows[i]["LabTestId"].ToString().Trim() + ", Specimen Type: " + dt.Rows[i]["SpecimenTypeText"].ToString().Trim() + ")";

                            if (dc.ColumnName == "RecordStatusCode") dr["ChangedFieldName"] = "Status Indicator";
                            else if (dc.ColumnName == "ThresholdResult") dr["ChangedFieldName"] = "Threshold Result";
                            else if (dc.ColumnName == "ThresholdType") dr["ChangedFieldName"] = "Threshold Setting Status";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                // The old status reads Active only for the Active code, otherwise
                                // Inactive.
                                if (dt.Rows[i + 1][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active))) dr["OldValue"] = "Active";
                                else dr["OldValue"] = "Inactive";
                            }
                            else dr["OldValue"] = dt.Rows[i + 1][dc].ToString().Trim();

                            // Blank old text, such as an empty threshold result, prints as None.
                            if (dr["OldValue"].ToString().Trim() == "") dr["OldValue"] = "None";

                            if (dc.ColumnName == "RecordStatusCode")
                            {
                                if (dt.Rows[i][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active))) dr["NewValue"] = "Active";
                                else dr["NewValue"] = "Inactive";
                            }
                            else dr["NewValue"] = dt.Rows[i][dc].ToString().Trim();

                            // Blank new text prints as None.
                            if (dr["NewValue"].ToString().Trim() == "") dr["NewValue"] = "None";

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Component Class Audit Report
        /// </summary>
        private void GetComponentClassAuditReport()
        {
            // Recomputed per component class parameter row.
            bool currentChange = false;
            // Rows must be grouped by ComponentClassParameterGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetComponentClassAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is reported as a new parameter.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["ComponentClassParameterGuid"].ToString() != dt.Rows[i + 1]["ComponentClassParameterGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // Two settings are compared: whether current ABO/Rh specimen results are
                    // required, and the maximum transfusion time.
                    if (dc.ColumnName == "SpecimenRequiredIndicator" || dc.ColumnName == "MaximumTransfusionTime")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]))
                        {

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.ComponentClass;
                            dr["AuditIdentifier"] = dt.Rows[i]["ComponentClassName"].ToString().Trim();

                            if (dc.ColumnName == "SpecimenRequiredIndicator") dr["ChangedFieldName"] = "Current ABO/Rh specimen results required indicator";
                            else if (dc.ColumnName == "MaximumTransfusionTime") dr["ChangedFieldName"] = "Maximum transfusion time";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "SpecimenRequiredIndicator")
                            {
                                // The required flag is a boolean shown as Yes or No.
                                if ((bool)dt.Rows[i + 1][dc]) dr["OldValue"] = "Yes";
                                else dr["OldValue"] = "No";
                            }
                            else if (dc.ColumnName == "MaximumTransfusionTime") dr["OldValue"] = dt.Rows[i + 1][dc];

                            // The new flag uses the same Yes/No mapping, and the time is copied
                            // raw.
                            if (dc.ColumnName == "SpecimenRequiredIndicator")
                            {
                                if ((bool)dt.Rows[i][dc]) dr["NewValue"] = "Yes";
                                else dr["NewValue"] = "No";
                            }
                            else if (dc.ColumnName == "MaximumTransfusionTime") dr["NewValue"] = dt.Rows[i][dc];

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }

                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
            // The second history covers inappropriate-request lab test indicators. It is keyed by
            // SpecimenTestThresholdGuid and filed under the ComponentClass audit type, with the
            // component class name as identifier.
            DataTable dt2 = DAL.AuditTrail.GetInappropriateRequestIndicatorsAudit(this.StartDate, this.EndDate);

            count = dt2.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt2.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt2.Rows.Count - 1)
                {
                    // The final row is reported as a new indicator.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt2.Rows[i]["SpecimenTestThresholdGuid"].ToString() != dt2.Rows[i + 1]["SpecimenTestThresholdGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt2.Columns)
                {
                    // Status and threshold result each produce an entry naming the lab test, its
                    // IEN and specimen type.
                    if (dc.ColumnName == "RecordStatusCode" || dc.ColumnName == "ThresholdResult")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt2.Rows[i][dc].Equals(dt2.Rows[i + 1][dc]))
                        {

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.ComponentClass;
                            dr["AuditIdentifier"] = dt2.Rows[i]["ComponentClassName"].ToString().Trim();

                            if (dc.ColumnName == "RecordStatusCode")
                            {
                                dr["ChangedFieldName"] = "Lab test status for " + dt2.Rows[i]["VistaLaboratoryTestName"].ToString().Trim() + " (IEN: "
                                + dt2.Rows[i]["LabTestId"].ToString().Trim() + ", Specimen Type: " + dt2.Rows[i]["SpecimenTypeText"].ToString().Trim() + ")";
                            }
                            else if (dc.ColumnName == "ThresholdResult")
                            {
                                dr["ChangedFieldName"] = "Threshold result for " + dt2.Rows[i]["VistaLaboratoryTestName"].ToString().Trim() + " (IEN: "
                                + dt2.Rows[i]["LabTestId"].ToString().Trim() + ", Specimen Type: " + dt2.Rows[i]["SpecimenTypeText"].ToString().Trim() + ")";
                            }

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                // The old status reads Inactive only for the Inactive code,
                                // otherwise Active.
                                if (dt2.Rows[i + 1][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["OldValue"] = "Inactive";
                                else dr["OldValue"] = "Active";
                            }
                            else dr["OldValue"] = dt2.Rows[i + 1][dc].ToString().Trim();

                            if (dc.ColumnName == "RecordStatusCode")
                            {
                                // The new status uses the same rule, and threshold results are
                                // copied as trimmed text.
                                if (dt2.Rows[i][dc].ToString().Trim() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["NewValue"] = "Inactive";
                                else dr["NewValue"] = "Active";
                            }
                            else dr["NewValue"] = dt2.Rows[i][dc].ToString().Trim();

                            try
                            {
                                VbecsUser user = new VbecsUser(dt2.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt2.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt2.Rows[i]["LastUpdateUser"];
                            }

                            dr["AuditDate"] = dt2.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Daily Control Audit Report
        /// </summary>
        private void GetDailyControlAuditReport()
        {
            // Recomputed per QC setup row.
            bool currentChange = false;
            // The QC setup history is treated as one record. Rows are not grouped by any key, so
            // each in-range row except the last is compared with the row after it.
            DataTable dt = DAL.AuditTrail.GetDailyControlAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is the oldest setup and is reported as new.
                    currentChange = false;
                }
                else
                {
                    // Every non-final row counts as a later version of the row below it.
                    currentChange = true;
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // Six settings are compared. Most must differ both by object equality and by
                    // trimmed text, so padding alone is not a change. DailyAlertTime is compared
                    // by its short-time text, so 08:00:00 and 08:00:30 on any dates match. A move
                    // between null and a time is always reported.
                    if (dc.ColumnName == "CommercialTemplateIndicator" || dc.ColumnName == "RackNamesIndicator" ||
                        dc.ColumnName == "NumberOfRacks" || dc.ColumnName == "DailyAlertTime" || dc.ColumnName == "PrimaryEnhancementMediaId" ||
                        dc.ColumnName == "SecondaryEnhancementMediaId")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || (dc.ColumnName != "DailyAlertTime" && (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]) && !(dt.Rows[i][dc].ToString().Trim() == dt.Rows[i + 1][dc].ToString().Trim()))) ||
                            (dc.ColumnName == "DailyAlertTime" && (!dt.Rows[i].IsNull(dc) && !dt.Rows[i + 1].IsNull(dc) && !(((DateTime)dt.Rows[i][dc]).ToString("t").Trim() == ((DateTime)dt.Rows[i + 1][dc]).ToString("t").Trim()) || (!dt.Rows[i].IsNull(dc) && dt.Rows[i + 1].IsNull(dc)) || (dt.Rows[i].IsNull(dc) && !dt.Rows[i + 1].IsNull(dc)))))
                        {
                            // New settings that are null or blank are left out.
                            if (currentChange == false && (dt.Rows[i].IsNull(dc) || dt.Rows[i][dc].ToString().Trim() == "")) continue;

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.QCConfiguration;
                            // Every QC setup entry uses the fixed QCSetup identifier because the
                            // setup has no name of its own.
                            dr["AuditIdentifier"] = AuditTrailConst.AuditIdentifier.QCSetup;

                            if (dc.ColumnName == "CommercialTemplateIndicator") dr["ChangedFieldName"] = "Commercial or Non-Commercial QC Indicator";
                            else if (dc.ColumnName == "RackNamesIndicator") dr["ChangedFieldName"] = "Rack Name Indicator";
                            else if (dc.ColumnName == "NumberOfRacks") dr["ChangedFieldName"] = "Number of racks to test";
                            else if (dc.ColumnName == "DailyAlertTime") dr["ChangedFieldName"] = "Daily Alert Time";
                            else if (dc.ColumnName == "PrimaryEnhancementMediaId") dr["ChangedFieldName"] = "Primary Enhancement Media";
                            else if (dc.ColumnName == "SecondaryEnhancementMediaId") dr["ChangedFieldName"] = "Secondary Enhancement Media";

                            // A new setup shows None as old value for each column.
                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "CommercialTemplateIndicator")
                            {
                                // CommercialTemplateIndicator true reads Commercial. For
                                // RackNamesIndicator, true reads 'A-Z' and false reads '1-26'.
                                if ((bool)dt.Rows[i + 1][dc]) dr["OldValue"] = "Commercial";
                                else dr["OldValue"] = "Non-Commercial";
                            }
                            else if (dc.ColumnName == "RackNamesIndicator")
                            {
                                if ((bool)dt.Rows[i + 1][dc]) dr["OldValue"] = "A-Z";
                                else dr["OldValue"] = "1-26";
                            }
                            else if (dc.ColumnName == "DailyAlertTime")
                            {
                                // A null older alert time, for a row that goes from null to set,
                                // shows as "None".
                                if (dt.Rows[i + 1].IsNull(dc)) dr["OldValue"] = "None";
                                else dr["OldValue"] = ((DateTime)dt.Rows[i + 1][dc]).ToString("t");
                            }
                            else if (dc.ColumnName == "PrimaryEnhancementMediaId" || dc.ColumnName == "SecondaryEnhancementMediaId")
                            {
                                if (!dt.Rows[i + 1].IsNull(dc))
                                {
                                    // The enhancement media table is rebuilt for each lookup and
                                    // searched with Select on the stored id.
                                    EnhancementMedia enhancementMediaBuilder = new EnhancementMedia();
                                    DataTable enhancementMediaDataTable = enhancementMediaBuilder.GetEnhancementMediaDataTable();
                                    // Check if the media has been removed (if the media has been removed continue);
                                    if (enhancementMediaDataTable.Select("EnhancementMediaId = '" + (int)dt.Rows[i + 1][dc] + "'").Length == 0)
                                        continue;
                                    // The first matching row supplies the media name, and the
                                    // existence check just above ensures there is one.
                                    dr["OldValue"] = enhancementMediaDataTable.Select("EnhancementMediaId = '" + (int)dt.Rows[i + 1][dc] + "'")[0]["EnhancementMediaName"].ToString();
                                }
                                else
                                {
                                    dr["OldValue"] = "None";
                                }
                            }
                            else
                            {
                                // Other columns, such as the number of racks, are shown as trimmed
                                // text.
                                dr["OldValue"] = dt.Rows[i + 1][dc].ToString().Trim();
                            }

                            if (dc.ColumnName == "CommercialTemplateIndicator")
                            {
                                // The new value uses the same Commercial/Non-Commercial mapping.
                                if ((bool)dt.Rows[i][dc]) dr["NewValue"] = "Commercial";
                                else dr["NewValue"] = "Non-Commercial";
                            }
                            else if (dc.ColumnName == "RackNamesIndicator")
                            {
                                if ((bool)dt.Rows[i][dc]) dr["NewValue"] = "A-Z";
                                else dr["NewValue"] = "1-26";
                            }
                            else if (dc.ColumnName == "DailyAlertTime")
                            {
                                if (dt.Rows[i].IsNull(dc)) dr["NewValue"] = "None";
                                else dr["NewValue"] = ((DateTime)dt.Rows[i][dc]).ToString("t");
                            }
                            else if (dc.ColumnName == "PrimaryEnhancementMediaId" || dc.ColumnName == "SecondaryEnhancementMediaId")
                            {
                                if (!dt.Rows[i].IsNull(dc))
                                {
                                    EnhancementMedia enhancementMediaBuilder = new EnhancementMedia();
                                    DataTable enhancementMediaDataTable = enhancementMediaBuilder.GetEnhancementMediaDataTable();

                                    if (enhancementMediaDataTable.Select("EnhancementMediaId = '" + (int)dt.Rows[i][dc] + "'").Length == 0)
                                    {
                                        // A media id that is no longer in the media table drops
                                        // the whole entry, even when the old name was found.
                                        continue;
                                    }
                                    else
                                    {
                                        dr["NewValue"] = enhancementMediaDataTable.Select("EnhancementMediaId = '" + (int)dt.Rows[i][dc] + "'")[0]["EnhancementMediaName"].ToString();
                                    }
                                }
                                else
                                {
                                    dr["NewValue"] = "None";
                                }
                            }
                            else
                            {
                                dr["NewValue"] = dt.Rows[i][dc].ToString().Trim();
                            }

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }

                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            // QC setup entries carry the row's Comments text, unlike most
                            // sections, which leave Comment empty.
                            dr["Comment"] = dt.Rows[i]["Comments"].ToString().Trim();

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }

            // The second history covers per-reagent test settings used in daily QC.
            DataTable dt2 = DAL.AuditTrail.GetReagentTestParameterAudit(this.StartDate, this.EndDate);

            // Rows must be ordered so that versions of the same reagent, vial and test-with name
            // sit next to each other, newer first.
            count = dt2.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt2.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt2.Rows.Count - 1)
                {
                    // The final row is reported as a new setting.
                    currentChange = false;
                }
                else
                {
                    // Check to see if the settings of the same reagent and test have changed
                    if (dt2.Rows[i]["ReagentTypeId"].ToString() == dt2.Rows[i + 1]["ReagentTypeId"].ToString() &&
                        (dt2.Rows[i]["SetVialId"].ToString() == dt2.Rows[i + 1]["SetVialId"].ToString() || (dt2.Rows[i].IsNull("SetVialId") && dt2.Rows[i + 1].IsNull("SetVialId"))) &&
                        dt2.Rows[i]["TestWithName"].ToString() == dt2.Rows[i + 1]["TestWithName"].ToString() &&
                        (dt2.Rows[i]["DailyUseIndicator"].ToString() != dt2.Rows[i + 1]["DailyUseIndicator"].ToString() ||
                         dt2.Rows[i]["ExpectedMinimumReactions"].ToString() != dt2.Rows[i + 1]["ExpectedMinimumReactions"].ToString()))
                    {
                        // Same reagent type, same set vial (or both null) and same test-with name,
                        // with a changed daily-use flag or minimum reactions. This is a change of
                        // one setting.
                        currentChange = true;
                    }
                    else if (dt2.Rows[i]["ReagentTypeId"].ToString() == dt2.Rows[i + 1]["ReagentTypeId"].ToString() &&
                        dt2.Rows[i]["TestWithName"].ToString() == dt2.Rows[i + 1]["TestWithName"].ToString() &&
                        dt2.Rows[i]["SetVialId"].ToString() == dt2.Rows[i + 1]["SetVialId"].ToString())
                    {
                        // Same reagent and test without changes
                        continue;
                    }
                    else
                    {
                        // Anything else, including a different reagent, vial or test-with name,
                        // starts a new setting shown with old value None.
                        currentChange = false;
                    }
                }

                foreach (DataColumn dc in dt2.Columns)
                {
                    // Only the two setting columns are reported.
                    if (dc.ColumnName == "DailyUseIndicator" || dc.ColumnName == "ExpectedMinimumReactions")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt2.Rows[i][dc].Equals(dt2.Rows[i + 1][dc]))
                        {
                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.QCConfiguration;
                            // Identifier example: reagent 'R', vial 'V1' and test-with 'T' give 'R
                            // V1 Tested With T'. Without a vial it reads 'R Tested With T'.
                            dr["AuditIdentifier"] = dt2.Rows[i]["ReagentTypeName"].ToString().Trim();

                            // The += on an object column concatenates the current text with the
                            // suffix and stores the resulting string.
                            if (dt2.Rows[i]["SetVialId"].ToString().Trim() != "") dr["AuditIdentifier"] += " " + dt2.Rows[i]["SetVialId"].ToString().Trim();
                            dr["AuditIdentifier"] += " Tested With " + dt2.Rows[i]["TestWithName"].ToString().Trim();

                            if (dc.ColumnName == "DailyUseIndicator") dr["ChangedFieldName"] = "Status Indicator";
                            else if (dc.ColumnName == "ExpectedMinimumReactions") dr["ChangedFieldName"] = "Minimum reaction entry";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "DailyUseIndicator")
                            {
                                // Daily use true reads Required, and false reads Not Required.
                                if ((bool)dt2.Rows[i + 1][dc]) dr["OldValue"] = "Required";
                                else dr["OldValue"] = "Not Required";
                            }
                            else dr["OldValue"] = dt2.Rows[i + 1][dc].ToString().Trim();

                            if (dc.ColumnName == "DailyUseIndicator")
                            {
                                // The new flag uses the same Required mapping, and minimum
                                // reactions are copied as text.
                                if ((bool)dt2.Rows[i][dc]) dr["NewValue"] = "Required";
                                else dr["NewValue"] = "Not Required";
                            }
                            else dr["NewValue"] = dt2.Rows[i][dc].ToString().Trim();

                            try
                            {
                                VbecsUser user = new VbecsUser(dt2.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt2.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt2.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt2.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Configure Testing Audit Report
        /// </summary>
        private void GetConfigureTestingAuditReport()
        {
            // Recomputed per division testing configuration row.
            bool currentChange = false;
            // Rows must be grouped by DivisionCode with newer versions first.
            DataTable dt = DAL.AuditTrail.GetConfigureTestingAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is reported as a new configuration.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["DivisionCode"].ToString() != dt.Rows[i + 1]["DivisionCode"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // The antibody screen code is compared, but the entry shows the matching
                    // display text from the same rows.
                    if (dc.ColumnName == "AntibodyScreenDisplayCode")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]))
                        {

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.TestingConfiguration;
                            // The division name alone is the identifier here, without the code.
                            dr["AuditIdentifier"] = dt.Rows[i]["DivisionName"].ToString().Trim();
                            dr["ChangedFieldName"] = "Antibody Screen";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "AntibodyScreenDisplayCode")
                            {
                                // The old text comes from the earlier version's display text
                                // column, not from the compared code.
                                dr["OldValue"] = dt.Rows[i + 1]["AntibodyScreenDisplayText"].ToString().Trim();
                            }

                            if (dc.ColumnName == "AntibodyScreenDisplayCode")
                            {
                                dr["NewValue"] = dt.Rows[i]["AntibodyScreenDisplayText"].ToString().Trim();
                            }

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Reagent Type Parameter Audit Report
        /// </summary>
        private void GetReagentTypeParameterAuditReport()
        {
            // Recomputed per reagent type parameter row.
            bool currentChange = false;
            // Rows must be grouped by ReagentTypeParameterGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetReagentTypeParameterAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is reported as a new level.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["ReagentTypeParameterGuid"].ToString() != dt.Rows[i + 1]["ReagentTypeParameterGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // Only the minimum stock level is reported.
                    if (dc.ColumnName == "MinimumStockLevel")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]))
                        {

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.ReagentInventoryLevel;
                            dr["AuditIdentifier"] = dt.Rows[i]["ReagentTypeName"].ToString().Trim();
                            dr["ChangedFieldName"] = "Minimum inventory level";

                            // A new minimum level reads '0' as its old value rather than None.
                            if (currentChange == false)
                                dr["OldValue"] = "0";
                            else
                                dr["OldValue"] = dt.Rows[i + 1][dc];

                            // The new level is copied raw and stored as text.
                            dr["NewValue"] = dt.Rows[i][dc];

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for User Alerts Configuration Audit Report
        /// </summary>
        private void GetUserAlertsAuditReport()
        {
            // Recomputed per user alert row.
            bool currentChange = false;
            // The alert type list is loaded once before the loop and is used to turn stored alert
            // codes into their text.
            DataTable alertTypeDataTable = DivisionAlerts.GetOrderAlertTypeList();
            // Rows must be grouped by DivisionCode with newer versions first.
            DataTable dt = DAL.AuditTrail.GetUserAlertsAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is reported as a new configuration.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["DivisionCode"].ToString() != dt.Rows[i + 1]["DivisionCode"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // Printer and icon alert settings are compared column by column.
                    if (dc.ColumnName == "PrinterAlertsIndicator" || dc.ColumnName == "PrinterAlertsPrinterName" || dc.ColumnName == "PrinterOrderAlertTypeCode" ||
                        dc.ColumnName == "PrinterOrdersNeededHours" || dc.ColumnName == "IconAlertsIndicator" || dc.ColumnName == "IconRefreshRate" ||
                        dc.ColumnName == "IconOrderAlertTypeCode" || dc.ColumnName == "IconOrdersNeededHours")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1].IsNull(dc)) &&
                            !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1][dc].ToString().Trim() == "") && !(dt.Rows[i + 1].IsNull(dc) && dt.Rows[i][dc].ToString().Trim() == "")))
                        {
                            // The change test above also ignores null against blank in either
                            // direction. Here, new settings that are null or blank are dropped, as
                            // are existing ones whose old and new both trim to blank.
                            if (currentChange == false && (dt.Rows[i].IsNull(dc) || dt.Rows[i][dc].ToString().Trim() == "")) continue;
                            if (currentChange == true && dt.Rows[i][dc].ToString().Trim() == "" && dt.Rows[i + 1][dc].ToString().Trim() == "") continue;

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.UserAlerts;
                            // The identifier is the division name with its code in parentheses.
                            dr["AuditIdentifier"] = dt.Rows[i]["DivisionName"].ToString().Trim() + " (" + dt.Rows[i]["DivisionCode"].ToString().Trim() + ")";

                            if (dc.ColumnName == "PrinterAlertsIndicator") dr["ChangedFieldName"] = "Printer Alerts On";
                            else if (dc.ColumnName == "PrinterAlertsPrinterName") dr["ChangedFieldName"] = "Printer Name";
                            else if (dc.ColumnName == "PrinterOrderAlertTypeCode") dr["ChangedFieldName"] = "(Printer) Order Alert Type";
                            else if (dc.ColumnName == "PrinterOrdersNeededHours") dr["ChangedFieldName"] = "(Printer) Orders Needed In";
                            else if (dc.ColumnName == "IconAlertsIndicator") dr["ChangedFieldName"] = "Icon Alerts On";
                            else if (dc.ColumnName == "IconRefreshRate") dr["ChangedFieldName"] = "Refresh Rate";
                            else if (dc.ColumnName == "IconOrderAlertTypeCode") dr["ChangedFieldName"] = "(Icon) Order Alert Type";
                            else if (dc.ColumnName == "IconOrdersNeededHours") dr["ChangedFieldName"] = "(Icon) Orders Needed In";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else
                            {
                                if (dc.ColumnName == "PrinterAlertsIndicator" || dc.ColumnName == "IconAlertsIndicator")
                                {
                                    if (!dt.Rows[i + 1].IsNull(dc))
                                    {
                                        // A null alert flag shows as Off rather than None.
                                        if ((bool)dt.Rows[i + 1][dc]) dr["OldValue"] = "On";
                                        else dr["OldValue"] = "Off";
                                    }
                                    else
                                    {
                                        dr["OldValue"] = "Off";
                                    }
                                }
                                else if (dc.ColumnName == "PrinterOrderAlertTypeCode" || dc.ColumnName == "IconOrderAlertTypeCode")
                                {
                                    // Codes are looked up by Select on OrderAlertTypeCode. An
                                    // unknown code leaves OldValue unset, which the blank check
                                    // turns into None.
                                    DataRow[] filteredOrderAlertTypeCodeRows = alertTypeDataTable.Select("OrderAlertTypeCode = '" + dt.Rows[i + 1][dc].ToString().Trim() + "'");

                                    if (filteredOrderAlertTypeCodeRows.Length > 0) dr["OldValue"] = filteredOrderAlertTypeCodeRows[0]["OrderAlertTypeText"].ToString().Trim();
                                }
                                else dr["OldValue"] = dt.Rows[i + 1][dc];

                                // This blank check only applies to existing records. New ones
                                // already have None.
                                if (dr["OldValue"].ToString().Trim() == "") dr["OldValue"] = "None";
                            }

                            if (dc.ColumnName == "PrinterAlertsIndicator" || dc.ColumnName == "IconAlertsIndicator")
                            {
                                if (!dt.Rows[i].IsNull(dc))
                                {
                                    // The new flag uses the same On/Off mapping, with a null
                                    // reading Off.
                                    if ((bool)dt.Rows[i][dc]) dr["NewValue"] = "On";
                                    else dr["NewValue"] = "Off";
                                }
                                else
                                {
                                    dr["NewValue"] = "Off";
                                }
                            }
                            else if (dc.ColumnName == "PrinterOrderAlertTypeCode" || dc.ColumnName == "IconOrderAlertTypeCode")
                            {
                                // The new code goes through the same text lookup, and an unknown
                                // code becomes None just below.
                                DataRow[] filteredOrderAlertTypeCodeRows = alertTypeDataTable.Select("OrderAlertTypeCode = '" + dt.Rows[i][dc].ToString().Trim() + "'");

                                if (filteredOrderAlertTypeCodeRows.Length > 0) dr["NewValue"] = filteredOrderAlertTypeCodeRows[0]["OrderAlertTypeText"].ToString().Trim();
                            }
                            else dr["NewValue"] = dt.Rows[i][dc];

                            if (dr["NewValue"].ToString().Trim() == "") dr["NewValue"] = "None";

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Blood Unit Status Audit Report
        /// </summary>
        private void GetBloodUnitStatusAuditReport()
        {
            // Set to true for every pair that reaches the column loop.
            bool currentChange = false;
            // Rows must be grouped by BloodUnitGUID with newer versions first. Only consecutive
            // versions of the same unit can produce entries.
            DataTable dt = DAL.AuditTrail.GetBloodUnitStatusAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // The last record has nothing to compare with
                if (i == dt.Rows.Count - 1)
                {
                    // Unlike most sections, the last row produces nothing here, because a unit's
                    // first version is not reported.
                    continue;
                }
                else
                {
                    // Keeps a row when it shares its unit with the row below, or when its MirrorId
                    // is zero. The second case still produces no entry, because the check after
                    // the branches requires the same unit.
                    if (dt.Rows[i]["BloodUnitGUID"].ToString() == dt.Rows[i + 1]["BloodUnitGUID"].ToString() || (int)dt.Rows[i]["MirrorId"] == 0)
                    { }
                    else
                    {
                        continue;   // Skip writes where the BloodUnitGUID changes AND mirrorID is not 0 (this as an insert and they do not want to see it in the audit trail)
                    }

                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["BloodUnitGUID"].ToString() != dt.Rows[i + 1]["BloodUnitGUID"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                // Only same-unit pairs get here, and currentChange is set true for them whatever
                // the branch above decided.
                if (dt.Rows[i]["BloodUnitGUID"].ToString() == dt.Rows[i + 1]["BloodUnitGUID"].ToString())
                {
                    currentChange = true;
                    foreach (DataColumn dc in dt.Columns)
                    {
                        // Only the biohazardous warning flag is compared.
                        if (dc.ColumnName == "BiohazardousWarningIndicator")
                        {
                            // Only write the row if it has changed or if it is new
                            if (currentChange == false || (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc])))
                            {
                                // Only changes saved by MaintainBloodUnit or
                                // SearchandAccessionUnits are reported. A change saved by any
                                // other process is skipped.
                                if ((int)dt.Rows[i]["LastUpdateFunctionId"] == (int)VBECSProcesses.MaintainBloodUnit || (int)dt.Rows[i]["LastUpdateFunctionId"] == (int)VBECSProcesses.SearchandAccessionUnits)
                                { }
                                else
                                    continue;

                                DataRow dr = this._dtAuditReport.NewRow();

                                dr["AuditType"] = AuditTrailConst.AuditTrailType.BloodUnit;
                                // Identifier example: unit 'U', product code 'P' and name 'N' read
                                // 'U, P, N'.
                                dr["AuditIdentifier"] = dt.Rows[i]["EyeReadableUnitId"].ToString().Trim() + ", " + dt.Rows[i]["ProductCode"].ToString().Trim()
                                    + ", " + dt.Rows[i]["ProductName"].ToString().Trim();

                                if (dc.ColumnName == "BiohazardousWarningIndicator") dr["ChangedFieldName"] = "Biohazardous Indicator";

                                if (currentChange == false)
                                {
                                    dr["OldValue"] = "None";
                                }
                                else if (dc.ColumnName == "BiohazardousWarningIndicator")
                                {
                                    // The flag is a boolean shown as Yes or No.
                                    if ((bool)dt.Rows[i + 1][dc]) dr["OldValue"] = "Yes";
                                    else dr["OldValue"] = "No";
                                }

                                if (dc.ColumnName == "BiohazardousWarningIndicator")
                                {
                                    if ((bool)dt.Rows[i][dc]) dr["NewValue"] = "Yes";
                                    else dr["NewValue"] = "No";
                                }

                                try
                                {
                                    VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                    if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                    else dr["AuditUser"] = user.UserName;
                                }
                                catch
                                {
                                    dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                }
                                dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                                dr["Comment"] = "";

                                // For a transfused unit, the comment starts with the patient the
                                // unit was transfused to, looked up for each entry. For example:
                                // 'Transfused for patient: NAME(ID). '.
                                if (dt.Rows[i]["UnitStatusCode"].ToString().Trim() == Convert.ToString(Utility.GetUnitStatusCodeCharFromEnum(UnitStatusCode.Transfused)).Trim())
                                {
                                    Patient patient = PatientTransfusion.GetTransfusedPatient((Guid)dt.Rows[i]["BloodUnitGUID"]);
                                    dr["Comment"] += "Transfused for patient: " + patient.DisplayName + "(" + patient.DisplayPatientID + "). ";
                                }

                                // The status comment is appended only when it differs from the
                                // earlier version's comment, so an unchanged comment is not
                                // repeated on every entry.
                                if (currentChange == true && dt.Rows[i]["UnitStatusComments"].ToString().Trim() != dt.Rows[i + 1]["UnitStatusComments"].ToString().Trim())
                                {
                                    dr["Comment"] += dt.Rows[i]["UnitStatusComments"].ToString().Trim();
                                }

                                this._dtAuditReport.Rows.Add(dr);

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Blood Unit Modification Audit Report
        /// </summary>
        private void GetModificationAuditReport()
        {
            // Recomputed per pooling row.
            bool currentChange = false;
            // The pooling history is grouped by SourceBloodUnitGuid with newer versions first.
            // Each entry records a source unit being added to or removed from a pool.
            DataTable dt = DAL.AuditTrail.GetModificationAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // On the final row, a unit flagged as the original pooling unit is skipped.
                    // Otherwise it is reported as added.
                    if ((bool)dt.Rows[i]["OriginalPoolingUnitIndicator"])
                    {
                        continue;
                    }
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["SourceBloodUnitGuid"].ToString() != dt.Rows[i + 1]["SourceBloodUnitGuid"].ToString())
                    {
                        // The same rule applies to the first version of each source unit.
                        if ((bool)dt.Rows[i]["OriginalPoolingUnitIndicator"])
                        {
                            continue;
                        }
                        currentChange = false;
                    }
                    else if (dt.Rows[i]["SourceBloodUnitGuid"].ToString() == dt.Rows[i + 1]["SourceBloodUnitGuid"].ToString() &&
                        dt.Rows[i]["TargetBloodUnitGuid"].ToString() == dt.Rows[i + 1]["TargetBloodUnitGuid"].ToString() &&
                        dt.Rows[i]["RecordStatusCode"].ToString().Trim() != dt.Rows[i + 1]["RecordStatusCode"].ToString().Trim())
                    {
                        // Same source and target with a changed status code means the unit was
                        // removed from the pool.
                        currentChange = true;
                    }
                    else
                    {
                        // Any other same-source pair, such as a save with no status change or a
                        // different target, adds nothing.
                        continue;
                    }
                }


                DataRow dr = this._dtAuditReport.NewRow();

                dr["AuditType"] = AuditTrailConst.AuditTrailType.BloodUnit;
                // The identifier describes the row's own unit id, product code and product name.
                dr["AuditIdentifier"] = dt.Rows[i]["EyeReadableUnitId"].ToString().Trim() + ", " + dt.Rows[i]["ProductCode"].ToString().Trim()
                    + ", " + dt.Rows[i]["ProductName"].ToString().Trim();

                // The source unit is read from the DAL for every entry to build the field text
                // 'unit id,   product code', with three spaces. If the unit is not found, the
                // field name stays blank.
                DataTable unit = DAL.BloodUnit.GetBloodUnitByGuid((Guid)dt.Rows[i]["SourceBloodUnitGuid"]);
                if (unit.Rows.Count > 0) dr["ChangedFieldName"] = unit.Rows[0]["EyeReadableUnitId"].ToString().Trim() + ",   " + unit.Rows[0]["UnitProductCode"].ToString().Trim();

                // A first version reads None to 'Added to the Pool', and a status change reads
                // 'Pooled' to 'Removed from the Pool'.
                if (currentChange == false)
                {
                    dr["OldValue"] = "None";
                    dr["NewValue"] = "Added to the Pool";
                }
                else
                {
                    dr["OldValue"] = "Pooled";
                    dr["NewValue"] = "Removed from the Pool";
                }


                try
                {
                    VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                    if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                    else dr["AuditUser"] = user.UserName;
                }
                catch
                {
                    dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                }
                dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                // The Comments value is copied as it is, so a DBNull leaves the comment blank.
                dr["Comment"] = dt.Rows[i]["Comments"];

                this._dtAuditReport.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Populates audit type list for Blood Unit Audit Report
        /// </summary>
        private void GetBloodUnitAuditReport()
        {
            // Set to true for every pair that reaches the column loop.
            bool currentChange = false;
            // Rows must be grouped by BloodUnitGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetBloodUnitAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // The last record has nothing to compare with
                if (i == dt.Rows.Count - 1)
                {
                    // The last row produces nothing, because a unit's first version is not
                    // reported.
                    continue;
                }
                else
                {
                    // Remove update if it is not from mirror, this was done to remove updates when unit is Xm'd, record is intially inserted, then bloodunittest data is added and updated
                    if (dt.Rows[i]["BloodUnitGuid"].ToString() == dt.Rows[i + 1]["BloodUnitGuid"].ToString() || (int)dt.Rows[i]["MirrorId"] == 0)
                    { }
                    else
                    {
                        continue;   // Skip writes where the BloodUnitGUID changes AND mirrorID is not 0 (this as an insert and they do not want to see it in the audit trail)
                    }

                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["BloodUnitGuid"].ToString() != dt.Rows[i + 1]["BloodUnitGuid"].ToString())
                    {
                        // A zero MirrorId with a different unit below is skipped outright. Other
                        // first versions are marked new, but the same-unit check after the
                        // branches still stops them.
                        if ((int)dt.Rows[i]["MirrorId"] == 0)
                        {
                            continue;
                        }
                        else
                        {
                            currentChange = false;
                        }
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                if (dt.Rows[i]["BloodUnitGuid"].ToString() == dt.Rows[i + 1]["BloodUnitGuid"].ToString())
                {
                    // Only same-unit pairs remain, so every column below is compared with the
                    // earlier version.
                    currentChange = true;
                    foreach (DataColumn dc in dt.Columns)
                    {
                        // Unit volume, discarded plasma volume and the record status are compared.
                        if (dc.ColumnName == "OriginalVolume" || dc.ColumnName == "DiscardedPlasmaVolume" || dc.ColumnName == "RecordStatusCode")
                        {
                            // Only write the row if it has changed or if it is new
                            if (currentChange == false || (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1].IsNull(dc))))
                            {
                                // Only edits saved by MaintainBloodUnit count.
                                if ((int)dt.Rows[i]["LastUpdateFunctionId"] != (int)VBECSProcesses.MaintainBloodUnit)
                                    continue;

                                // Skip a volume of zero where no volume was recorded before
                                if ((dc.ColumnName == "OriginalVolume" || dc.ColumnName == "DiscardedPlasmaVolume") && !dt.Rows[i].IsNull(dc) && dt.Rows[i][dc].ToString().Trim() == "0" && dt.Rows[i + 1].IsNull(dc))
                                { continue; }

                                DataRow dr = this._dtAuditReport.NewRow();

                                dr["AuditType"] = AuditTrailConst.AuditTrailType.BloodUnit;
                                dr["AuditIdentifier"] = dt.Rows[i]["EyeReadableUnitId"].ToString().Trim() + ", " + dt.Rows[i]["ProductCode"].ToString().Trim()
                                    + ", " + dt.Rows[i]["ProductName"].ToString().Trim();

                                if (dc.ColumnName == "OriginalVolume") dr["ChangedFieldName"] = "Unit Volume";
                                else if (dc.ColumnName == "DiscardedPlasmaVolume") dr["ChangedFieldName"] = "Discarded Plasma Volume";
                                else if (dc.ColumnName == "RecordStatusCode") dr["ChangedFieldName"] = "Unit Record Inactivation Indicator";

                                if (currentChange == false)
                                {
                                    dr["OldValue"] = "None";
                                }
                                else if (dc.ColumnName == "RecordStatusCode")
                                {
                                    // The old status reads Inactive only for the Inactive code,
                                    // otherwise Active.
                                    if (dt.Rows[i + 1][dc].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["OldValue"] = "Inactive";
                                    else dr["OldValue"] = "Active";
                                }
                                else
                                {
                                    // A volume cleared to null shows None on that side.
                                    if (!dt.Rows[i + 1].IsNull(dc)) dr["OldValue"] = dt.Rows[i + 1][dc];
                                    else dr["OldValue"] = "None";
                                }

                                if (dc.ColumnName == "RecordStatusCode")
                                {
                                    if (dt.Rows[i][dc].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["NewValue"] = "Inactive";
                                    else dr["NewValue"] = "Active";
                                }
                                else
                                {
                                    // The new volume is copied raw, with None for a null.
                                    if (!dt.Rows[i].IsNull(dc)) dr["NewValue"] = dt.Rows[i][dc];
                                    else dr["NewValue"] = "None";
                                }

                                try
                                {
                                    VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                    if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                    else dr["AuditUser"] = user.UserName;
                                }
                                catch
                                {
                                    dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                }
                                dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                                // Inactivation entries carry the row's Comments, and volume
                                // entries leave the comment empty.
                                if (dc.ColumnName == "RecordStatusCode")
                                { dr["Comment"] = dt.Rows[i]["Comments"].ToString(); }
                                else
                                { dr["Comment"] = ""; }

                                this._dtAuditReport.Rows.Add(dr);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Blood Unit Media Audit Report
        /// </summary>
        private void GetBloodUnitMediaAuditReport()
        {
            // Set to true for every pair that reaches the column loop.
            bool currentChange = false;
            // Rows must be grouped by BloodUnitGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetBloodUnitMediaAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // The last record has nothing to compare with
                if (i == dt.Rows.Count - 1)
                {
                    // The last row produces nothing.
                    continue;
                }
                else
                {
                    // Remove update if it is not from mirror, this was done to remove updates when unit is Xm'd, record is intially inserted, then bloodunittest data is added and updated
                    if (dt.Rows[i]["BloodUnitGuid"].ToString() == dt.Rows[i + 1]["BloodUnitGuid"].ToString() || (int)dt.Rows[i]["MirrorId"] == 0)
                    { }
                    else
                    {
                        continue;   // Skip writes where the BloodUnitGUID changes AND mirrorID is not 0 (this as an insert and they do not want to see it in the audit trail)
                    }

                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["BloodUnitGuid"].ToString() != dt.Rows[i + 1]["BloodUnitGuid"].ToString())
                    {
                        // A zero MirrorId with a different unit below is skipped. Other first
                        // versions are stopped by the same-unit check that follows.
                        if ((int)dt.Rows[i]["MirrorId"] == 0)
                        {
                            continue;
                        }
                        else
                        {
                            currentChange = false;
                        }
                    }
                    else
                    {
                        currentChange = true;
                    }
                }
                // Past this check only same-unit pairs remain, so currentChange is true for every
                // column below.
                if (dt.Rows[i]["BloodUnitGuid"].ToString() == dt.Rows[i + 1]["BloodUnitGuid"].ToString())
                {
                    currentChange = true;
                    foreach (DataColumn dc in dt.Columns)
                    {
                        // The three blocks below are independent ifs on the column name. Each
                        // examines one column and can add its own entry.
                        if (dc.ColumnName == "DirectedPatientGuid")
                        {
                            // Only write the row if it has changed or if it is new
                            if (currentChange == true && (dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc])))
                            {
                                // An unchanged directed patient is skipped, and so is a change
                                // saved by any process other than MaintainBloodUnit.
                                continue;
                            }
                            else if ((int)dt.Rows[i]["LastUpdateFunctionId"] != (int)VBECSProcesses.MaintainBloodUnit)
                            {
                                continue;
                            }

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.BloodUnit;
                            dr["AuditIdentifier"] = dt.Rows[i]["EyeReadableUnitId"].ToString().Trim() + ", " + dt.Rows[i]["ProductCode"].ToString().Trim()
                                + ", " + dt.Rows[i]["ProductName"].ToString().Trim();

                            if (dc.ColumnName == "DirectedPatientGuid")
                                dr["ChangedFieldName"] = "Restricted to Patient Name and Patient ID";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else
                            {
                                // Old and new values show the display name built from the four
                                // name parts plus the VistA patient id, read from row i+1 and row
                                // i respectively.
                                dr["OldValue"] = Patient.BuildDisplayName(dt.Rows[i + 1]["PatientFirstName"].ToString().Trim(), dt.Rows[i + 1]["PatientMiddleName"].ToString().Trim(), dt.Rows[i + 1]["PatientLastName"].ToString().Trim(), dt.Rows[i + 1]["PatientNameSuffix"].ToString().Trim()) +
                                    " (" + dt.Rows[i + 1]["DisplayVistaPatientId"].ToString() + ")";
                            }

                            dr["NewValue"] = Patient.BuildDisplayName(dt.Rows[i]["PatientFirstName"].ToString().Trim(), dt.Rows[i]["PatientMiddleName"].ToString().Trim(), dt.Rows[i]["PatientLastName"].ToString().Trim(), dt.Rows[i]["PatientNameSuffix"].ToString().Trim())
                                + " (" + dt.Rows[i]["DisplayVistaPatientId"].ToString() + ")";

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                        // The CMV flag is handled with the same two skips: unchanged values and
                        // changes saved by other processes.
                        if (dc.ColumnName == "IsCMVNegative")
                        {
                            // Only write the row if it has changed or if it is new
                            if (currentChange == true && (dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc])))
                            {
                                continue;
                            }
                            else if ((int)dt.Rows[i]["LastUpdateFunctionId"] != (int)VBECSProcesses.MaintainBloodUnit)
                            {
                                continue;
                            }

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.BloodUnit;
                            dr["AuditIdentifier"] = dt.Rows[i]["EyeReadableUnitId"].ToString().Trim() + ", " + dt.Rows[i]["ProductCode"].ToString().Trim()
                                + ", " + dt.Rows[i]["ProductName"].ToString().Trim();

                            dr["ChangedFieldName"] = "Special Testing Information (CMV Negative)";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else
                            {
                                // The CMV flag is a boolean. True shows Negative and false shows
                                // None.
                                dr["OldValue"] = (bool)dt.Rows[i + 1]["IsCMVNegative"] == true ? "Negative" : "None";
                            }

                            dr["NewValue"] = (bool)dt.Rows[i]["IsCMVNegative"] == true ? "Negative" : "None";

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                        // The sickle cell flag is compared with one combined condition instead of
                        // two skips.
                        if (dc.ColumnName == "IsSickleCellNegative")
                        {
                            // Only write the row if it has changed or if it is new
                            if (currentChange == false || (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc])) && (int)dt.Rows[i]["LastUpdateFunctionId"] == (int)VBECSProcesses.MaintainBloodUnit)
                            {

                                // The test above relies on && binding tighter than ||. An entry is
                                // written for a new value, or for a changed value saved by
                                // MaintainBloodUnit. Since currentChange is true here, only the
                                // second case applies.
                                DataRow dr = this._dtAuditReport.NewRow();

                                dr["AuditType"] = AuditTrailConst.AuditTrailType.BloodUnit;
                                dr["AuditIdentifier"] = dt.Rows[i]["EyeReadableUnitId"].ToString().Trim() + ", " + dt.Rows[i]["ProductCode"].ToString().Trim()
                                    + ", " + dt.Rows[i]["ProductName"].ToString().Trim();

                                dr["ChangedFieldName"] = "Special Testing Information (Sickle Cell Negative)";

                                if (currentChange == false)
                                {
                                    dr["OldValue"] = "None";
                                }
                                else
                                {
                                    dr["OldValue"] = (bool)dt.Rows[i + 1]["IsSickleCellNegative"] == true ? "Negative" : "None";
                                }

                                dr["NewValue"] = (bool)dt.Rows[i]["IsSickleCellNegative"] == true ? "Negative" : "None";

                                try
                                {
                                    VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                    if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                    else dr["AuditUser"] = user.UserName;
                                }
                                catch
                                {
                                    dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                }
                                dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                                dr["Comment"] = "";

                                this._dtAuditReport.Rows.Add(dr);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Blood Unit Antigen Audit Report
        /// </summary>
        private void GetBloodUnitAntigenAuditReport()
        {
            // Recomputed per antigen row.
            bool currentChange = false;
            // Antigen typings are grouped by BloodUnitGuid and then AntigenTypeName, newer first.
            DataTable dt = DAL.AuditTrail.GetBloodUnitAntigenAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["BloodUnitGuid"].ToString() != dt.Rows[i + 1]["BloodUnitGuid"].ToString())
                    {
                        // A different unit below starts a new history.
                        currentChange = false;
                    }
                    else if (dt.Rows[i]["AntigenTypeName"].ToString() != dt.Rows[i + 1]["AntigenTypeName"].ToString())
                    {
                        // A different antigen on the same unit also starts a new history.
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }

                    // A new history not saved by MaintainBloodUnit is skipped. This check sits
                    // inside the else, so the final row is reported as new whatever process saved
                    // it.
                    if ((int)dt.Rows[i]["LastUpdateFunctionId"] != (int)VBECSProcesses.MaintainBloodUnit && currentChange == false)
                    {
                        continue;
                    }

                }


                // A new history always makes an entry. A later version makes one only if the
                // status or the Positive flag changed and MaintainBloodUnit saved it. The
                // currentChange test short-circuits, so the final row never reads i+1.
                if (currentChange == false || ((!dt.Rows[i]["RecordStatusCode"].Equals(dt.Rows[i + 1]["RecordStatusCode"]) ||
                    !dt.Rows[i]["Positive"].Equals(dt.Rows[i + 1]["Positive"])) && (int)dt.Rows[i]["LastUpdateFunctionId"] == (int)VBECSProcesses.MaintainBloodUnit))
                {

                    DataRow dr = this._dtAuditReport.NewRow();

                    dr["AuditType"] = AuditTrailConst.AuditTrailType.BloodUnit;
                    dr["AuditIdentifier"] = dt.Rows[i]["EyeReadableUnitId"].ToString().Trim() + ", " + dt.Rows[i]["ProductCode"].ToString().Trim()
                        + ", " + dt.Rows[i]["ProductName"].ToString().Trim();

                    // The antigen type name goes into the field text in parentheses.
                    dr["ChangedFieldName"] = "Unit Antigen Information (" + dt.Rows[i]["AntigenTypeName"].ToString().Trim() + ")";

                    if (currentChange == false)
                    {
                        dr["OldValue"] = "None";
                    }
                    else
                    {
                        // An inactive antigen record shows None. Otherwise the boolean Positive
                        // flag picks Positive or Negative. For example, active negative then
                        // inactive reads 'Negative' to 'None'.
                        if (dt.Rows[i + 1]["RecordStatusCode"].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["OldValue"] = "None";
                        else if ((bool)dt.Rows[i + 1]["Positive"] == true) dr["OldValue"] = "Positive";
                        else dr["OldValue"] = "Negative";
                    }

                    if (dt.Rows[i]["RecordStatusCode"].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))) dr["NewValue"] = "None";
                    else if ((bool)dt.Rows[i]["Positive"] == true) dr["NewValue"] = "Positive";
                    else dr["NewValue"] = "Negative";

                    try
                    {
                        VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                        if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                        else dr["AuditUser"] = user.UserName;
                    }
                    catch
                    {
                        dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                    }
                    dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                    dr["Comment"] = "";

                    this._dtAuditReport.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Blood Unit Test Audit Report
        /// </summary>
        private void GetBloodUnitTestAuditReport()
        {
            // Set to true for every pair that reaches the entry code.
            bool currentChange = false;
            // Rows must be grouped by BloodUnitGuid and BloodTestTypeId with newer versions first.
            DataTable dt = DAL.AuditTrail.GetBloodUnitTestAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;
                // Confirmation rows are not reported on their own. They are found later by Select
                // to add the Pos, Neg or Inc suffix to ABO/Rh confirmation results.
                if ((int)dt.Rows[i]["BloodTestTypeId"] == (int)Common.BloodTestType.Confirmation) continue;

                // The last record has nothing to compare with
                if (i == dt.Rows.Count - 1)
                {
                    // The last row produces nothing.
                    continue;
                }
                else
                {
                    // Keeps a row when it matches the next row's unit and test type, or when its
                    // MirrorId is zero. Because && binds tighter than ||, the zero check stands
                    // alone.
                    if (dt.Rows[i]["BloodUnitGuid"].ToString() == dt.Rows[i + 1]["BloodUnitGuid"].ToString() &&
                        (int)dt.Rows[i]["BloodTestTypeId"] == (int)dt.Rows[i + 1]["BloodTestTypeId"] || (int)dt.Rows[i]["MirrorId"] == 0)
                    { }
                    else
                    {
                        continue;   // Skip writes where the BloodUnitGUID changes AND mirrorID is not 0 (this as an insert and they do not want to see it in the audit trail)
                    }

                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["BloodUnitGuid"].ToString() != dt.Rows[i + 1]["BloodUnitGuid"].ToString() || (int)dt.Rows[i]["BloodTestTypeId"] != (int)dt.Rows[i + 1]["BloodTestTypeId"])
                    {
                        // A zero MirrorId with a different unit or test type below is skipped.
                        if ((int)dt.Rows[i]["MirrorId"] == 0)
                        {
                            continue;
                        }
                        else
                        {
                            currentChange = false;
                        }
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                // Only pairs with the same unit and the same test type continue, so currentChange
                // is true from here on.
                if (dt.Rows[i]["BloodUnitGuid"].ToString() == dt.Rows[i + 1]["BloodUnitGuid"].ToString() &&
                        (int)dt.Rows[i]["BloodTestTypeId"] == (int)dt.Rows[i + 1]["BloodTestTypeId"])
                {
                    currentChange = true;
                    if (currentChange == true)
                    {
                        // Skips pairs whose status and result are both unchanged, or whose status
                        // is null on both sides. A remaining change counts only when
                        // MaintainBloodUnit saved it.
                        if (dt.Rows[i]["RecordStatusCode"].Equals(dt.Rows[i + 1]["RecordStatusCode"]) && dt.Rows[i]["TestResultId"].Equals(dt.Rows[i + 1]["TestResultId"]) || dt.Rows[i].IsNull("RecordStatusCode") && dt.Rows[i + 1].IsNull("RecordStatusCode"))
                        {
                            continue;
                        }
                        else if ((int)dt.Rows[i]["LastUpdateFunctionId"] != (int)VBECSProcesses.MaintainBloodUnit)
                        {
                            continue;
                        }
                    }

                    DataRow dr = this._dtAuditReport.NewRow();

                    dr["AuditType"] = AuditTrailConst.AuditTrailType.BloodUnit;
                    dr["AuditIdentifier"] = dt.Rows[i]["EyeReadableUnitId"].ToString().Trim() + ", " + dt.Rows[i]["ProductCode"].ToString().Trim()
                        + ", " + dt.Rows[i]["ProductName"].ToString().Trim();

                    // ABO/Rh confirmation has a fixed label. Other types use the test name with
                    // 'Repeat' and 'Interp' removed, so 'Repeat X Interp' gives 'Unit Antigen
                    // Typing Test/Invalidation Indicator (X)'.
                    if ((int)dt.Rows[i]["BloodTestTypeId"] == (int)Common.BloodTestType.ConfirmationABORh) dr["ChangedFieldName"] = "Unit ABO/Rh Confirmation Test/Invalidation Indicator";
                    else dr["ChangedFieldName"] = "Unit Antigen Typing Test/Invalidation Indicator (" + dt.Rows[i]["BloodTestName"].ToString().Replace("Repeat", "").Replace("Interp", "").Trim() + ")";

                    if (currentChange == false)
                    {
                        dr["OldValue"] = "None";
                    }
                    else
                    {
                        // An invalidated earlier result shows 'Test Result Invalid' before any
                        // result text is considered.
                        if (dt.Rows[i + 1]["RecordStatusCode"].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.TestResultInvalidated)))
                        { dr["OldValue"] = "Test Result Invalid"; }
                        else if ((int)dt.Rows[i + 1]["BloodTestTypeId"] == (int)Common.BloodTestType.ConfirmationABORh)
                        {
                            String confResult = dt.Rows[i + 1]["TestResultId"].ToString().Trim();
                            System.Data.DataRow[] selRow;
                            selRow = dt.Select("ConfirmationWorklistUnitGuid = '" + dt.Rows[i + 1]["ConfirmationWorklistUnitGuid"].ToString() + "'" + " AND BloodTestTypeId = " + (int)renrelio.vbecs.Common.BloodTestType.Confirmation);
                            if (selRow.Length == 0)
                            { }
                            else
                            {
                                if (selRow[0]["TestResultId"].ToString().Trim() == "P")
                                    confResult += " Pos";
                                else if (selRow[0]["TestResultId"].ToString().Trim() == "N")
                                    confResult += " Neg";
                                else if (selRow[0]["TestResultId"].ToString().Trim() == "I")
                                    confResult += " Inc";
                            }
                            dr["OldValue"] = confResult;
                        }
                        else if (dt.Rows[i + 1]["TestResultId"].ToString().Trim() == "N") dr["OldValue"] = "Neg";
                        else if (dt.Rows[i + 1]["TestResultId"].ToString().Trim() == "P") dr["OldValue"] = "Pos";
                        else if (dt.Rows[i + 1]["TestResultId"].ToString().Trim() == "I") dr["OldValue"] = "Inc";
                    }

                    // The new value follows the same order: invalidated first, then ABO/Rh
                    // confirmation with the Select lookup, then Neg, Pos or Inc for other tests.
                    if (dt.Rows[i]["RecordStatusCode"].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.TestResultInvalidated)))
                    { dr["NewValue"] = "Test Result Invalid"; }
                    else if ((int)dt.Rows[i]["BloodTestTypeId"] == (int)Common.BloodTestType.ConfirmationABORh)
                    {
                        String confResult = dt.Rows[i]["TestResultId"].ToString().Trim();
                        System.Data.DataRow[] selRow;
                        selRow = dt.Select("ConfirmationWorklistUnitGuid = '" + dt.Rows[i]["ConfirmationWorklistUnitGuid"].ToString() + "'" + " AND BloodTestTypeId = " + (int)renrelio.vbecs.Common.BloodTestType.Confirmation);
                        if (selRow.Length == 0)
                        { }
                        else
                        {
                            if (selRow[0]["TestResultId"].ToString().Trim() == "P")
                                confResult += " Pos";
                            else if (selRow[0]["TestResultId"].ToString().Trim() == "N")
                                confResult += " Neg";
                            else if (selRow[0]["TestResultId"].ToString().Trim() == "I")
                                confResult += " Inc";
                        }
                        dr["NewValue"] = confResult;
                    }
                    else if (dt.Rows[i]["TestResultId"].ToString().Trim() == "N") dr["NewValue"] = "Neg";
                    else if (dt.Rows[i]["TestResultId"].ToString().Trim() == "P") dr["NewValue"] = "Pos";
                    else if (dt.Rows[i]["TestResultId"].ToString().Trim() == "I") dr["NewValue"] = "Inc";

                    try
                    {
                        VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                        if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                        else dr["AuditUser"] = user.UserName;
                    }
                    catch
                    {
                        dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                    }
                    dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                    // The entry carries the newer version's test comments.
                    dr["Comment"] = dt.Rows[i]["TestComments"].ToString().Trim();

                    this._dtAuditReport.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Populates audit type list for User Role Audit Audit Report
        /// </summary>
        private void GetUserRoleAuditReport()
        {
            // Recomputed per role row, and again per user row in the second loop.
            bool currentChange = false;
            // Rows must be grouped by VbecsUserGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetUserRoleAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt.Rows.Count - 1)
                {
                    // The final row is reported as a new role assignment.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt.Rows[i]["VbecsUserGuid"].ToString() != dt.Rows[i + 1]["VbecsUserGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt.Columns)
                {
                    // Role and division status are compared. The role entry shows names from
                    // UserRoleName rather than the compared ids.
                    if (dc.ColumnName == "UserRoleId" || dc.ColumnName == "RecordStatusCode")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]))
                        {
                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.MaintainUser;
                            // Identifier example: user name 'U' with id 'I' reads 'U (I)'.
                            dr["AuditIdentifier"] = dt.Rows[i]["UserName"].ToString().Trim() + " (" + dt.Rows[i]["VbecsUserId"].ToString().Trim() + ")";

                            if (dc.ColumnName == "UserRoleId") dr["ChangedFieldName"] = "User Role Security Setting";
                            else if (dc.ColumnName == "RecordStatusCode") dr["ChangedFieldName"] = "Active Division Indicator";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "UserRoleId")
                            {
                                dr["OldValue"] = dt.Rows[i + 1]["UserRoleName"].ToString().Trim();
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                // Status here reads Active only for the Active code, otherwise
                                // Inactive.
                                if (dt.Rows[i + 1][dc].ToString().Trim() == Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active).ToString().Trim()) dr["OldValue"] = "Active";
                                else dr["OldValue"] = "Inactive";
                            }

                            if (dc.ColumnName == "UserRoleId")
                            {
                                dr["NewValue"] = dt.Rows[i]["UserRoleName"].ToString().Trim();
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                if (dt.Rows[i][dc].ToString().Trim() == Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active).ToString().Trim()) dr["NewValue"] = "Active";
                                else dr["NewValue"] = "Inactive";
                            }

                            try
                            {
                                VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }

            // The second history covers the user's own fields, again keyed by VbecsUserGuid.
            DataTable dt2 = DAL.AuditTrail.GetUserAudit(this.StartDate, this.EndDate);

            count = dt2.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt2.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;


                // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                if (i == dt2.Rows.Count - 1)
                {
                    // The final row is reported as a new user.
                    currentChange = false;
                }
                else
                {
                    // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                    if (dt2.Rows[i]["VbecsUserGuid"].ToString() != dt2.Rows[i + 1]["VbecsUserGuid"].ToString())
                    {
                        currentChange = false;
                    }
                    else
                    {
                        currentChange = true;
                    }
                }

                foreach (DataColumn dc in dt2.Columns)
                {
                    // Six user fields are compared, each becoming its own entry.
                    if (dc.ColumnName == "UserDUZ" || dc.ColumnName == "VistaUserName" || dc.ColumnName == "UserEmail" ||
                        dc.ColumnName == "UserInitials" || dc.ColumnName == "UserName" || dc.ColumnName == "RecordStatusCode")
                    {
                        // Only write the row if it has changed or if it is new
                        if (currentChange == false || !dt2.Rows[i][dc].Equals(dt2.Rows[i + 1][dc]))
                        {
                            // Blank values of a new user are left out, so a user created without
                            // an e-mail address gets no e-mail entry.
                            if (currentChange == false && dt2.Rows[i][dc].ToString().Trim() == "") continue;

                            DataRow dr = this._dtAuditReport.NewRow();

                            dr["AuditType"] = AuditTrailConst.AuditTrailType.MaintainUser;
                            dr["AuditIdentifier"] = dt2.Rows[i]["UserName"].ToString().Trim() + " (" + dt2.Rows[i]["VbecsUserId"].ToString().Trim() + ")";

                            if (dc.ColumnName == "UserDUZ") dr["ChangedFieldName"] = "VistA DUZ";
                            else if (dc.ColumnName == "VistaUserName") dr["ChangedFieldName"] = "VistA user name";
                            else if (dc.ColumnName == "UserEmail") dr["ChangedFieldName"] = "Email address";
                            else if (dc.ColumnName == "UserInitials") dr["ChangedFieldName"] = "User initials";
                            else if (dc.ColumnName == "RecordStatusCode") dr["ChangedFieldName"] = "Active VBECS user indicator";
                            else if (dc.ColumnName == "UserName") dr["ChangedFieldName"] = "NT User Name";

                            if (currentChange == false)
                            {
                                dr["OldValue"] = "None";
                            }
                            else if (dc.ColumnName == "RecordStatusCode")
                            {
                                // The old status reads Active only for the Active code, and other
                                // fields are shown as trimmed text.
                                if (dt2.Rows[i + 1][dc].ToString().Trim() == Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active).ToString().Trim()) dr["OldValue"] = "Active";
                                else dr["OldValue"] = "Inactive";
                            }
                            else dr["OldValue"] = dt2.Rows[i + 1][dc].ToString().Trim();

                            if (dc.ColumnName == "RecordStatusCode")
                            {
                                if (dt2.Rows[i][dc].ToString().Trim() == Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active).ToString().Trim()) dr["NewValue"] = "Active";
                                else dr["NewValue"] = "Inactive";
                            }
                            else dr["NewValue"] = dt2.Rows[i][dc].ToString().Trim();

                            try
                            {
                                VbecsUser user = new VbecsUser(dt2.Rows[i]["LastUpdateUser"].ToString().Trim());
                                if (user.UserName == null) dr["AuditUser"] = dt2.Rows[i]["LastUpdateUser"];
                                else dr["AuditUser"] = user.UserName;
                            }
                            catch
                            {
                                dr["AuditUser"] = dt2.Rows[i]["LastUpdateUser"];
                            }
                            dr["AuditDate"] = dt2.Rows[i]["MirrorDate"];
                            dr["Comment"] = "";

                            this._dtAuditReport.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Interface Control Audit Report
        /// </summary>
        private void GetInterfaceControlAuditReport()
        {
            // Recomputed per row of every interface table.
            bool currentChange = false;
            // The DAL returns a DataSet, and each table is handled in turn with the same rules.
            DataSet ds = DAL.AuditTrail.GetInterfaceControlAudit(this.StartDate, this.EndDate);
            DataTable dt = new DataTable();
            int count = 0;

            for (int step = 0; step < ds.Tables.Count; step++)
            {
                dt = ds.Tables[step];

                count = dt.Rows.Count;

                for (int i = 0; i < count; i++)
                {
                    // check date range (Required because NHSN data will also be in table).
                    if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                        continue;

                    // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                    if (i == dt.Rows.Count - 1)
                    {
                        // The last row of each table is reported as a new setting.
                        currentChange = false;
                    }
                    else
                    {
                        // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                        if ((dt.Columns.Contains("InterfaceId") && dt.Rows[i]["InterfaceId"].ToString() != dt.Rows[i + 1]["InterfaceId"].ToString()) ||
                            (dt.Columns.Contains("ParameterName") && dt.Rows[i]["ParameterName"].ToString() != dt.Rows[i + 1]["ParameterName"].ToString()))
                        {
                            // A table's grouping column is whichever of InterfaceId or
                            // ParameterName it has, and a difference in either starts a new
                            // history. A table with neither column is compared row by row as one
                            // history.
                            currentChange = false;
                        }
                        else
                        {
                            currentChange = true;
                        }
                    }

                    foreach (DataColumn dc in dt.Columns)
                    {
                        // Address, port and parameter value columns are compared. A table lacking
                        // some of them simply never matches those names.
                        if (dc.ColumnName == "InterfaceIPAddress" || dc.ColumnName == "InterfacePortNumber" || dc.ColumnName == "VbecsIPAddress"
                            || dc.ColumnName == "VbecsPortNumber" || dc.ColumnName == "ParameterValue")
                        {
                            // Only write the row if it has changed or if it is new
                            if (currentChange == false || !dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]))
                            {
                                // New settings with a null value are left out.
                                if (currentChange == false && dt.Rows[i].IsNull(dc)) continue;

                                DataRow dr = this._dtAuditReport.NewRow();

                                dr["AuditType"] = AuditTrailConst.AuditTrailType.InterfaceControl;
                                // The identifier is the interface name with underscores turned
                                // into spaces. Tables without that column describe shared
                                // settings.
                                if (dt.Columns.Contains("InterfaceName")) dr["AuditIdentifier"] = dt.Rows[i]["InterfaceName"].ToString().Trim().Replace("_", " ");
                                else dr["AuditIdentifier"] = "Common Interface Settings";

                                // ParameterValue entries are labelled by searching ParameterName
                                // for a known fragment, in the order shown. The first hit wins,
                                // and a name matching none leaves the field blank. ParameterName
                                // is only read when the column is ParameterValue, thanks to the &&
                                // short-circuit.
                                if (dc.ColumnName == "ParameterValue" && dt.Rows[i]["ParameterName"].ToString().Contains("FacilityID"))
                                    dr["ChangedFieldName"] = "Interface Facility ID";
                                else if (dc.ColumnName == "InterfaceIPAddress")
                                    dr["ChangedFieldName"] = "Interface IP Address or Server Name";
                                else if (dc.ColumnName == "InterfacePortNumber")
                                    dr["ChangedFieldName"] = "Interface Port Number";
                                else if (dc.ColumnName == "VbecsIPAddress")
                                    dr["ChangedFieldName"] = "VBECS IP Address or Server Name";
                                else if (dc.ColumnName == "VbecsPortNumber")
                                    dr["ChangedFieldName"] = "VBECS Port Number";
                                else if (dc.ColumnName == "ParameterValue" && dt.Rows[i]["ParameterName"].ToString().Contains("VBECS_AckTimeout"))
                                    dr["ChangedFieldName"] = "Ack Timeout";
                                else if (dc.ColumnName == "ParameterValue" && dt.Rows[i]["ParameterName"].ToString().Contains("VBECS_ReTransmitAttempts"))
                                    dr["ChangedFieldName"] = "Retransmit Attempts";
                                else if (dc.ColumnName == "ParameterValue" && dt.Rows[i]["ParameterName"].ToString().Contains("VBECS_EmailAlertAddress"))
                                    dr["ChangedFieldName"] = "Interface Administrator Email";
                                else if (dc.ColumnName == "ParameterValue" && dt.Rows[i]["ParameterName"].ToString().Contains("IsActive"))
                                    dr["ChangedFieldName"] = "Interface Status";

                                if (currentChange == false)
                                {
                                    dr["OldValue"] = "None";
                                }
                                else if (dr["ChangedFieldName"].ToString() == "Interface Status")
                                {
                                    // Interface status values compare their text with 'True' to
                                    // show Enabled. Any other text shows Disabled, and a null
                                    // shows None.
                                    if (dt.Rows[i + 1].IsNull(dc)) dr["OldValue"] = "None";
                                    else if (dt.Rows[i + 1][dc].ToString() == "True") dr["OldValue"] = "Enabled"; else dr["OldValue"] = "Disabled";
                                }
                                else if (dt.Rows[i + 1][dc].ToString().Trim() == "") dr["OldValue"] = "None";
                                else dr["OldValue"] = dt.Rows[i + 1][dc].ToString().Trim();

                                // The new status uses the same Enabled/Disabled mapping, and other
                                // values print as trimmed text or None.
                                if (dr["ChangedFieldName"].ToString() == "Interface Status")
                                {
                                    if (dt.Rows[i].IsNull(dc)) dr["NewValue"] = "None";
                                    else if (dt.Rows[i][dc].ToString() == "True") dr["NewValue"] = "Enabled"; else dr["NewValue"] = "Disabled";
                                }
                                else if (dt.Rows[i][dc].ToString().Trim() == "") dr["NewValue"] = "None";
                                else dr["NewValue"] = dt.Rows[i][dc].ToString().Trim();

                                try
                                {
                                    VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                    if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                    else dr["AuditUser"] = user.UserName;
                                }
                                catch
                                {
                                    dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                }
                                dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                                dr["Comment"] = "";

                                this._dtAuditReport.Rows.Add(dr);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for VistaLink Control Audit Report
        /// </summary>
        private void GetVistALinkControlAuditReport()
        {
            // Recomputed per row of every VistALink table.
            bool currentChange = false;
            // The DAL returns a DataSet, and each table is treated as one history.
            DataSet ds = DAL.AuditTrail.GetVistALinkControlAudit(this.StartDate, this.EndDate);
            DataTable dt = new DataTable();

            for (int step = 0; step < ds.Tables.Count; step++)
            {
                dt = ds.Tables[step];

                int count = 0;
                count = dt.Rows.Count;

                for (int i = 0; i < count; i++)
                {
                    // check date range (Required because NHSN data will also be in table).
                    if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                        continue;

                    // Check to see if this is the last record.  If so, all changes are new, no need to do any others
                    if (i == dt.Rows.Count - 1)
                    {
                        // The last row of each table is reported as a new setting.
                        currentChange = false;
                    }
                    else
                    {
                        // No key column is compared, so every non-final row of a table is taken as
                        // a later version of the row below it.
                        currentChange = true;
                    }

                    foreach (DataColumn dc in dt.Columns)
                    {
                        // Six address and port columns are compared.
                        if (dc.ColumnName == "VistaIpAddress" || dc.ColumnName == "VistaPortNumber" || dc.ColumnName == "VbecsServiceIpAddress"
                            || dc.ColumnName == "VbecsServicePortNumber" || dc.ColumnName == "BrokerIpAddress" || dc.ColumnName == "BrokerPortNumber")
                        {
                            // Only write the row if it has changed or if it is new
                            if (currentChange == false || !dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]))
                            {
                                // New settings with a null value are left out.
                                if (currentChange == false && dt.Rows[i].IsNull(dc)) continue;

                                DataRow dr = this._dtAuditReport.NewRow();

                                dr["AuditType"] = AuditTrailConst.AuditTrailType.InterfaceControl;
                                // Every entry from this section uses the fixed identifier
                                // 'VistALink'.
                                dr["AuditIdentifier"] = "VistALink";

                                if (dc.ColumnName == "VistaIpAddress")
                                    dr["ChangedFieldName"] = "VistA IP Address or Server Name";
                                else if (dc.ColumnName == "VistaPortNumber")
                                    dr["ChangedFieldName"] = "VistA Port Number";
                                else if (dc.ColumnName == "VbecsServiceIpAddress")
                                    dr["ChangedFieldName"] = "VBECS VistALink Service IP Address or Server Name";
                                else if (dc.ColumnName == "VbecsServicePortNumber")
                                    dr["ChangedFieldName"] = "VBECS VistALink Service Port Number";
                                else if (dc.ColumnName == "BrokerIpAddress")
                                    dr["ChangedFieldName"] = "Broker IP Address or Server Name";
                                else if (dc.ColumnName == "BrokerPortNumber")
                                    dr["ChangedFieldName"] = "Broker Port Number";


                                // Blank old or new text prints as None.
                                if (currentChange == false)
                                {
                                    dr["OldValue"] = "None";
                                }
                                else if (dt.Rows[i + 1][dc].ToString().Trim() == "") dr["OldValue"] = "None";
                                else dr["OldValue"] = dt.Rows[i + 1][dc].ToString().Trim();

                                if (dt.Rows[i][dc].ToString().Trim() == "") dr["NewValue"] = "None";
                                else dr["NewValue"] = dt.Rows[i][dc].ToString().Trim();

                                try
                                {
                                    VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                    if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                    else dr["AuditUser"] = user.UserName;
                                }
                                catch
                                {
                                    dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                }
                                dr["AuditDate"] = dt.Rows[i]["MirrorDate"];
                                dr["Comment"] = "";

                                this._dtAuditReport.Rows.Add(dr);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates audit type list for Specimen Test Audit Report
        /// </summary>
        private void GetSpecimenTestAuditReport()
        {
            // Set for each row that passes the filters. Only true values lead to entries.
            bool currentChange = false;
            // Rows must be grouped by OrderedTestGuid with newer versions first.
            DataTable dt = DAL.AuditTrail.GetSpecimenTestAudit(this.StartDate, this.EndDate);

            int count = 0;
            count = dt.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                // check date range (Required because NHSN data will also be in table).
                if ((DateTime)dt.Rows[i]["MirrorDate"] < this.StartDate)
                    continue;

                // The last record has nothing to compare with
                if (i == dt.Rows.Count - 1)
                {
                    // The last row produces nothing.
                    continue;
                }

                // Keeps a row when it shares its ordered test with the row below, or when its
                // MirrorId is zero.
                if (dt.Rows[i]["OrderedTestGuid"].ToString() == dt.Rows[i + 1]["OrderedTestGuid"].ToString() || (int)dt.Rows[i]["MirrorId"] == 0)
                { }
                else
                {
                    continue;   // Skip writes where the OrderedTestGuid changes AND mirrorID is not 0 (this as an insert and they do not want to see it in the audit trail)
                }
                // Check to see if this is the first occurrance of this audit trail, meaning all changes are new
                if (dt.Rows[i]["OrderedTestGuid"].ToString() != dt.Rows[i + 1]["OrderedTestGuid"].ToString())
                {
                    if ((int)dt.Rows[i]["MirrorId"] == 0)
                    {
                        // A zero MirrorId with a different test below is skipped.
                        continue;
                    }
                    else
                    {
                        // Other first versions are marked new but produce nothing, since only
                        // currentChange true continues below.
                        currentChange = false;
                    }
                }
                else
                {
                    currentChange = true;
                }

                // Only changes to an existing ordered test are reported.
                if (currentChange == true)
                {
                    foreach (DataColumn dc in dt.Columns)
                    {
                        // The status column and the ABO/Rh change flag are compared.
                        if (dc.ColumnName == "RecordStatusCode" || dc.ColumnName == "AboRhChangeIndicator")
                        {
                            // Only write the row if it has changed or if it is new
                            if (currentChange == false || (!dt.Rows[i][dc].Equals(dt.Rows[i + 1][dc]) && !(dt.Rows[i].IsNull(dc) && dt.Rows[i + 1].IsNull(dc))))
                            {
                                // Only edits saved by EnterManualTestResults or
                                // ViewandOverrideCrossmatchIncompatibilities count.
                                if ((int)dt.Rows[i]["LastUpdateFunctionId"] != (int)VBECSProcesses.EnterManualTestResults && (int)dt.Rows[i]["LastUpdateFunctionId"] != (int)VBECSProcesses.ViewandOverrideCrossmatchIncompatibilities)
                                    continue;
                                else if (dc.ColumnName == "RecordStatusCode" && (dt.Rows[i + 1]["RecordStatusCode"].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.TestResultInvalidated)) ||
                                    dt.Rows[i + 1]["RecordStatusCode"].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive))))
                                {
                                    // A status change from an earlier version that was already
                                    // invalidated or inactive is not reported.
                                    continue;
                                }
                                else if (dc.ColumnName != "RecordStatusCode" && (bool)dt.Rows[i + 1]["AboRhChangeIndicator"] == true)
                                {
                                    // For the ABO/Rh change column, a record whose earlier version
                                    // already had the change flag set is not reported again.
                                    continue;
                                }

                                // A row dropped by a later continue was never added, so the report
                                // table is unaffected.
                                DataRow dr = this._dtAuditReport.NewRow();

                                dr["AuditType"] = AuditTrailConst.AuditTrailType.SpecimenTest;
                                // The identifier is the display name followed by the VistA patient
                                // id in parentheses, completed on the next statement.
                                dr["AuditIdentifier"] = Patient.BuildDisplayName(dt.Rows[i]["PatientFirstName"].ToString().Trim(), dt.Rows[i]["PatientMiddleName"].ToString().Trim(), dt.Rows[i]["PatientLastName"].ToString().Trim(), dt.Rows[i]["PatientNameSuffix"].ToString().Trim())
                                    + " (";
                                dr["AuditIdentifier"] += dt.Rows[i]["DisplayVistaPatientId"].ToString().Trim() + ")";

                                if (dc.ColumnName == "RecordStatusCode")
                                {
                                    // The field text is the orderable test name and the blood test
                                    // name. When the orderable test name contains 'TRW', the
                                    // specimen UID is added.
                                    if (dt.Rows[i]["OrderableTestName"].ToString().Trim().IndexOf("TRW") == -1)
                                        dr["ChangedFieldName"] = dt.Rows[i]["OrderableTestName"].ToString().Trim() + " (" + dt.Rows[i]["BloodTestName"].ToString().Trim() + ")";
                                    else
                                        dr["ChangedFieldName"] = dt.Rows[i]["OrderableTestName"].ToString().Trim() + " (" + dt.Rows[i]["BloodTestName"].ToString().Trim() + ", Specimen UID: " +
                                                 dt.Rows[i]["SpecimenUid"].ToString().Trim() + ")";
                                    // Status entries carry the test comments, and ABO/Rh change
                                    // entries carry the change justification.
                                    dr["Comment"] = dt.Rows[i]["TestComments"].ToString().Trim();
                                }
                                else
                                {
                                    dr["ChangedFieldName"] = "Patient ABO/Rh";
                                    dr["Comment"] = dt.Rows[i]["AboRhChangeJustification"].ToString().Trim();
                                }

                                if (dc.ColumnName == "RecordStatusCode")
                                {
                                    // The old result text is chosen in order: invalidated,
                                    // inactive, antibody names for Antibody ID tests (or 'No
                                    // Antibodies Identified'), and otherwise the raw TestResultId.
                                    if (dt.Rows[i + 1]["RecordStatusCode"].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.TestResultInvalidated)))
                                    { dr["OldValue"] = "Test Result Invalid"; }
                                    else if (dt.Rows[i + 1]["RecordStatusCode"].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive)))
                                    { dr["OldValue"] = "Invalid"; }
                                    else if (dt.Rows[i + 1]["BloodTestName"].ToString().Trim().IndexOf("Antibody ID") != -1)
                                    {
                                        if (dt.Rows[i + 1]["AntibodyTypeName"].ToString().Trim() != "")
                                            dr["OldValue"] = dt.Rows[i + 1]["AntibodyTypeName"].ToString().Trim();
                                        else
                                            dr["OldValue"] = "No Antibodies Identified";
                                    }
                                    else
                                    { dr["OldValue"] = dt.Rows[i + 1]["TestResultId"].ToString().Trim(); }
                                }
                                else
                                {
                                    if ((int)dt.Rows[i + 1]["BloodTestTypeId"] == (int)Common.BloodTestType.ABORh || (int)dt.Rows[i + 1]["BloodTestTypeId"] == (int)Common.BloodTestType.ABOConfirmation)
                                    {
                                        // The earlier ABO/Rh comes from the patient's ABO/Rh test
                                        // history, queried with the patient guid and the earlier
                                        // version's TestDate. At least two history rows are
                                        // needed: the first gives the result and the second the
                                        // Pos, Neg or Inc suffix. With fewer rows OldValue stays
                                        // blank.
                                        System.Data.DataTable dtAboRhTestHistory = DAL.Patient.GetAboRHTestHistory((Guid)dt.Rows[i + 1]["PatientGuid"], (DateTime)dt.Rows[i + 1]["TestDate"]);
                                        {
                                            if (dtAboRhTestHistory.Rows.Count > 1)
                                            {
                                                String testResult = dtAboRhTestHistory.Rows[0]["TestResultId"].ToString().Trim();
                                                if (dtAboRhTestHistory.Rows[1]["TestResultId"].ToString().Trim() == "P")
                                                    testResult += " Pos";
                                                else if (dtAboRhTestHistory.Rows[1]["TestResultId"].ToString().Trim() == "N")
                                                    testResult += " Neg";
                                                else if (dtAboRhTestHistory.Rows[1]["TestResultId"].ToString().Trim() == "I")
                                                    testResult += " Inc";
                                                dr["OldValue"] = testResult;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Other test types make no ABO/Rh change entry.
                                        continue;
                                    }
                                }

                                if (dc.ColumnName == "RecordStatusCode")
                                {
                                    // The new result text uses the same order as the old one.
                                    if (dt.Rows[i]["RecordStatusCode"].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.TestResultInvalidated)))
                                    { dr["NewValue"] = "Test Result Invalid"; }
                                    else if (dt.Rows[i]["RecordStatusCode"].ToString() == Convert.ToString(Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Inactive)))
                                    { dr["NewValue"] = "Invalid"; }
                                    else if (dt.Rows[i]["BloodTestName"].ToString().Trim().IndexOf("Antibody ID") != -1)
                                    {
                                        if (dt.Rows[i]["AntibodyTypeName"].ToString().Trim() != "")
                                            dr["NewValue"] = dt.Rows[i]["AntibodyTypeName"].ToString().Trim();
                                        else
                                            dr["NewValue"] = "No Antibodies Identified";
                                    }
                                    else
                                    { dr["NewValue"] = dt.Rows[i]["TestResultId"].ToString().Trim(); }
                                }
                                else
                                {
                                    if ((int)dt.Rows[i]["BloodTestTypeId"] == (int)Common.BloodTestType.ABORh || (int)dt.Rows[i]["BloodTestTypeId"] == (int)Common.BloodTestType.ABOConfirmation)
                                    {
                                        // The new ABO/Rh joins the current result with the
                                        // Confirmation or RepeatConfirmation row that has the same
                                        // ordered test and the same change flag, found by Select.
                                        // The flag's text, True or False, is placed into the
                                        // filter as a boolean literal.
                                        String testResult = dt.Rows[i]["TestResultId"].ToString().Trim();
                                        System.Data.DataRow[] selRow;
                                        selRow = dt.Select("OrderedTestGuid = '" + dt.Rows[i]["OrderedTestGuid"].ToString() + "'"
                                            + " AND AboRhChangeIndicator = " + dt.Rows[i]["AboRhChangeIndicator"].ToString() + " AND (BloodTestTypeId = " + (int)renrelio.vbecs.Common.BloodTestType.Confirmation + " OR BloodTestTypeId = " + (int)renrelio.vbecs.Common.BloodTestType.RepeatConfirmation + ")");
                                        if (selRow.Length == 0)
                                        { }
                                        else
                                        {
                                            if (selRow[0]["TestResultId"].ToString().Trim() == "P")
                                                testResult += " Pos";
                                            else if (selRow[0]["TestResultId"].ToString().Trim() == "N")
                                                testResult += " Neg";
                                            else if (selRow[0]["TestResultId"].ToString().Trim() == "I")
                                                testResult += " Inc";
                                        }
                                        dr["NewValue"] = testResult;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }

                                // The entry is added only when old and new texts differ, so a
                                // re-entry that gives the same result leaves no trace. User and
                                // date are set only for entries that are kept.
                                if (dr["OldValue"].ToString().Trim() != dr["NewValue"].ToString().Trim())
                                {
                                    try
                                    {
                                        VbecsUser user = new VbecsUser(dt.Rows[i]["LastUpdateUser"].ToString().Trim());
                                        if (user.UserName == null) dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                        else dr["AuditUser"] = user.UserName;
                                    }
                                    catch
                                    {
                                        dr["AuditUser"] = dt.Rows[i]["LastUpdateUser"];
                                    }
                                    dr["AuditDate"] = dt.Rows[i]["MirrorDate"];

                                    this._dtAuditReport.Rows.Add(dr);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the DataTable (AuditReport) with its columns
        /// </summary>
        /// <returns>DataTable AuditReport</returns>
        private DataTable CreateAuditReportTable()
        {
            // Only AuditDate is typed. Every other column is a string, so raw values assigned by
            // the collectors are stored as text.
            DataTable temp = new DataTable("AuditReport");
            temp.Columns.Add("AuditIdentifier");
            temp.Columns.Add("AuditType");
            temp.Columns.Add("ChangedFieldName");
            temp.Columns.Add("OldValue");
            temp.Columns.Add("NewValue");
            temp.Columns.Add("AuditUser");
            temp.Columns.Add("AuditDate", typeof(System.DateTime));
            temp.Columns.Add("Comment");

            // Added to turn this on because of Blood Unit Modifications Audit Trail
            // there are two columns that are differentiated only by case
            temp.CaseSensitive = true;

            return temp;
        }

        /// <summary>
        /// Gathers the audit trail data from the DAL and places it in
        /// a DataSet that is used to fill the report in Create Report Printer
        /// </summary>
        /// <returns></returns>
        public DataSet GetAuditTrailReport()
        {
            // Collectors run in this order and each appends to the shared table, so entries appear
            // grouped by section in this order. Call this once per instance: rows accumulate, and
            // a DataTable can belong to only one DataSet.
            this.GetPatientAuditReport();
            this.GetTRAuditReport();
            this.GetBloodUnitFinanceAuditReport();
            this.GetLocalSupplierAuditReport();
            this.GetBloodProductAuditReport();
            this.GetDivisionAuditReport();
            this.GetAssociatedInstitutionAuditReport();
            this.GetProductModificationParameterAuditReport();
            this.GetAntibodyAuditReport();
            this.GetWorkloadAuditReport();
            this.GetTransfusionEffectivenessAuditReport();
            this.GetTransfusionComplicationsAuditReport();
            this.GetMSBOSAuditReport();
            this.GetComponentClassAuditReport();
            this.GetDailyControlAuditReport();
            this.GetReagentTypeParameterAuditReport();
            this.GetUserAlertsAuditReport();
            this.GetBloodUnitStatusAuditReport();
            this.GetModificationAuditReport();
            this.GetBloodUnitAuditReport();
            this.GetBloodUnitMediaAuditReport();
            this.GetBloodUnitAntigenAuditReport();
            this.GetBloodUnitTestAuditReport();
            this.GetUserRoleAuditReport();
            this.GetInterfaceControlAuditReport();
            this.GetVistALinkControlAuditReport();
            this.GetSpecimenTestAuditReport();
            // The DataSet holds the change table at index 0 and the preliminary flag table at
            // index 1, which is the layout createReportPrinter reads.
            DataSet ds = new DataSet("AuditTrailReport");
            ds.Tables.Add(this._dtAuditReport);

            // This table is used to determine if we are printing a preliminary report
            DataTable dtPreliminaryCheck = new DataTable("PreliminaryAuditReport");
            dtPreliminaryCheck.Columns.Add("PreliminaryReportIndicator", typeof(System.Boolean));

            DataRow dr = dtPreliminaryCheck.NewRow();
            // The flag is 1 when EndDate's date equals today's date in the division's time, and 0
            // otherwise. The Boolean column stores these as true and false.
            if (this.EndDate.Date.Equals(VBECSDateTime.GetDivisionCurrentDateTime().Date))
                dr["PreliminaryReportIndicator"] = 1;
            else
                dr["PreliminaryReportIndicator"] = 0;

            dtPreliminaryCheck.Rows.Add(dr);

            // The single flag row is added before the table joins the DataSet, so the report
            // always finds exactly one flag row.
            ds.Tables.Add(dtPreliminaryCheck);
            return ds;
        }

        /// <summary>
        ///  Creates and configures the ReportPrinter Object.
        /// </summary>
        /// <returns>ReportPrinter</returns>
        protected override VbecsReportPrinter createReportPrinter()
        {
            // Runs every collector before the printer is built, so the report data reflects the
            // DAL at the moment of printing.
            DataSet auditTrailReport = this.GetAuditTrailReport();
            // PrintedBy is resolved to a user whose name goes into the report header.
            VbecsUser user = new VbecsUser(this.PrintedBy);

            // Footer example: a range from S to E reads 'Date Range: S - E', with each date
            // formatted by VBECSDateTime.
            string footerText = "Date Range: ";
            footerText += VBECSDateTime.FormatDateString(this.StartDate);
            footerText += " - ";
            footerText += VBECSDateTime.FormatDateString(this.EndDate);

            // Get report header and footer datasets from base class
            DataSet footerSet = VbecsReport.GetReportFooter(footerText);
            DataSet headerSet = VbecsReport.GetReportHeader(user.UserName);

            ReportDataSource reportDataSourceAudit = new ReportDataSource();
            // Data source names must match the dataset names in the RDLC definition. A table that
            // is absent leaves its source without a name or value.
            if (auditTrailReport.Tables.Count > 0)
            {
                reportDataSourceAudit.Name = "AuditReport";
                reportDataSourceAudit.Value = auditTrailReport.Tables[0];
            }

            ReportDataSource reportDataSourcePreliminary = new ReportDataSource();
            if (auditTrailReport.Tables.Count > 1)
            {
                reportDataSourcePreliminary.Name = "PreliminaryAuditReport";
                reportDataSourcePreliminary.Value = auditTrailReport.Tables[1];
            }

            ReportDataSource reportDataSourceHeader = new ReportDataSource();
            if (headerSet.Tables.Count > 0)
            {
                reportDataSourceHeader.Name = "ReportHeaderDataSet";
                reportDataSourceHeader.Value = headerSet.Tables[0];
            }

            ReportDataSource reportDataSourceFooter = new ReportDataSource();
            if (footerSet.Tables.Count > 0)
            {
                reportDataSourceFooter.Name = "ReportFooterDataSet";
                reportDataSourceFooter.Value = footerSet.Tables[0];
            }

            // Reports.dll is loaded from the folder of the executing assembly, and the report
            // definition is read from its embedded resource by full name. Renaming either the file
            // or the resource stops the definition from loading.
            Assembly a = Assembly.LoadFrom(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Reports.dll");
            Stream stream = a.GetManifestResourceStream("renrelio.vbecs.reports.AuditTrail.AuditTrailReport.rdlc");

            // All four data sources are attached before LoadReportDefinition is called.
            LocalReport localReport = new LocalReport();
            localReport.DataSources.Add(reportDataSourceAudit);
            localReport.DataSources.Add(reportDataSourcePreliminary);
            localReport.DataSources.Add(reportDataSourceHeader);
            localReport.DataSources.Add(reportDataSourceFooter);
            localReport.LoadReportDefinition(stream);

            // The printer receives the configured PrinterName together with the filled local
            // report.
            return new VbecsReportPrinter(this.PrinterName, true, localReport);
        }
    }
}
