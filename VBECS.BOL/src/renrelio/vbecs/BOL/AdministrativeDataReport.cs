/*
 * Builds the administrative data report, which counts blood units by component class, processing
 * attribute and donation type for each division over a date range, and hands it to the report
 * viewer for printing. GetAdministrativeDataReport fetches six category result sets, and
 * MergeAdminReportData sends each non-empty one through AddEachCategory or AddModifiedCategory.
 * For every source row, CheckDivision first selects, or creates, the fixed block of 43 zeroed rows
 * for that row's division and stores it in the shared dtExisting field. UpdateTotals then
 * increments one cell in that block, chosen by row index and donation type. createReportPrinter
 * runs the whole pipeline and binds the result, a header and a footer to an embedded report
 * definition.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using renrelio.vbecs.Common;
using System.Linq;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// Report object whose StartDate, EndDate, IsMultiDivisional, DivisionCode, PrintedBy and
    /// PrinterName, read from the base class, drive the queries and the printout. The per-category
    /// tables and the result table are kept in fields, so each call to GetAdministrativeDataReport
    /// overwrites the results of the previous one on the same instance.
    /// </summary>
    public class AdministrativeDataReport : VbecsReport  //VbecsReport
    {
        /// <summary>
        /// Result table being built: one block of 43 rows for each division seen, in the order
        /// GetAdministrativeDataReportRows adds them. MergeAdminReportData replaces it with a
        /// fresh, empty schema on every merge.
        /// </summary>
        private DataTable dtReport;
        /// <summary>
        /// Rows of dtReport for the division of the source row currently being counted, set by
        /// CheckDivision. Every UpdateTotals call and every pooled-unit addition indexes into it by
        /// position, so index 0 is the division's first line and 42 its last. These fixed indexes
        /// rely on Select returning the block in the order its rows were added.
        /// </summary>
        private DataRow[] dtExisting;

        /// <summary>
        /// Raw per-unit rows for each report category, loaded by GetAdministrativeDataReport and
        /// read by MergeAdminReportData. Each row carries DivisionCode, DonationTypeId,
        /// BloodProductGuid, ComponentClassId and the flag or code columns that the counting
        /// methods test.
        /// </summary>
        private DataTable dtDiscarded;
        private DataTable dtModified;
        private DataTable dtOutdated;
        private DataTable dtReceived;
        private DataTable dtShipped;
        private DataTable dtTransfused;
        
        /// <summary>
        /// Adds nothing to the base constructor; the queries read the inherited date and division
        /// properties, so those need values before GetAdministrativeDataReport runs.
        /// </summary>
        public AdministrativeDataReport()
            : base()
        {
        }

        #region Report Data
        /// <summary>
        /// Loads the six category result sets and merges them into per-division blocks. When all
        /// six are empty it returns a new DataTable with no columns and no rows instead of 43 zero
        /// rows, so a caller can test Rows.Count to detect an empty report. Otherwise it returns
        /// dtReport itself after placing it in a new DataSet.
        /// </summary>
        public DataTable GetAdministrativeDataReport()
        {
            dtDiscarded = DAL.BloodUnit.GetAdminReportBloodUnitsDiscarded(StartDate, EndDate, this.IsMultiDivisional, this.DivisionCode);
            dtModified = DAL.BloodUnit.GetAdminReportBloodUnitsModifiedPrepared(StartDate, EndDate, this.IsMultiDivisional, this.DivisionCode);
            // The outdated query receives only StartDate; the other five queries receive both ends
            // of the range.
            dtOutdated = DAL.BloodUnit.GetAdminReportBloodUnitsOutdated(StartDate, this.IsMultiDivisional, this.DivisionCode);
            dtReceived = DAL.BloodUnit.GetAdminReportBloodUnitsReceived(StartDate, EndDate, this.IsMultiDivisional, this.DivisionCode);
            dtShipped = DAL.BloodUnit.GetAdminReportBloodUnitsShipped(StartDate, EndDate, this.IsMultiDivisional, this.DivisionCode);
            dtTransfused = DAL.BloodUnit.GetAdminReportBloodUnitsTransfused(StartDate, EndDate, this.IsMultiDivisional, this.DivisionCode);

            // Sums the six row counts: 0+0+0+0+0+0 takes the empty branch, while a single
            // discarded unit makes the sum 1 and builds the full report with all 43 lines for that
            // unit's division.
            if (dtDiscarded.Rows.Count + dtModified.Rows.Count + dtOutdated.Rows.Count + dtReceived.Rows.Count + dtShipped.Rows.Count + dtTransfused.Rows.Count == 0)
            {
                return new DataTable();
            }
            else
            {
                // Rebuilds dtReport from scratch, so running the report twice on one instance does
                // not double the counts.
                MergeAdminReportData();


                // A DataTable can belong to only one DataSet at a time; MergeAdminReportData has
                // just created dtReport, so it has no owner yet and the Add succeeds. Tables[0] is
                // that same object, not a copy.
                DataSet ds = new DataSet();
                ds.Tables.Add(dtReport);
                return ds.Tables[0];
            }
        }
		
		/// <summary>
		/// Creates an empty result schema and passes each non-empty category through its counting
		/// routine. Division blocks appear in dtReport in the order their divisions are first met:
		/// discarded units first, then modified, outdated, received, shipped and transfused ones.
		/// The modified set goes to AddModifiedCategory, which classifies by modification code
		/// instead of unit flags and also adds pooled-unit totals.
		/// </summary>
		private void MergeAdminReportData()
        {
            // Must come before any counting, because CheckDivision selects from this table and
            // AddOneRow writes into it.
            dtReport = GetAdministrativeDataReportSchema();

            //Add report detail rows from each detail resultset
            if (dtDiscarded.Rows.Count > 0)
            {
                AddEachCategory("Discarded", dtDiscarded);
            }
            if (dtModified.Rows.Count > 0)
            {
                AddModifiedCategory(dtModified);
            }
            if (dtOutdated.Rows.Count > 0)
            {
                AddEachCategory("Outdated", dtOutdated);
            }
            if (dtReceived.Rows.Count > 0)
            {
                AddEachCategory("Received", dtReceived);
            }
            if (dtShipped.Rows.Count > 0)
            {
                AddEachCategory("Shipped", dtShipped);
            }
            if (dtTransfused.Rows.Count > 0)
            {
                AddEachCategory("Transfused", dtTransfused);
            }
        }

        private void AddEachCategory(string categoryName, DataTable dtCategoryData)
        {
            int donationTypeID;
            int productClassID;
            string productCode;
            int compClassID;
            string allogeneicColumn = string.Empty;
            string directedColumn = string.Empty;
            string autologousColumn = string.Empty;
            DataRow prod;

            // Rows are handled one at a time and the division block is selected again for each
            // row, so rows of different divisions can arrive in any order.
            foreach (DataRow dr in dtCategoryData.Rows)
            {
                // Must run before any UpdateTotals call for this row, because it points dtExisting
                // at this row's division block and creates the block the first time a division
                // appears.
                CheckDivision(dr);
                donationTypeID = (int)dr["DonationTypeId"];
                productCode = dr["UnitProductCode"].ToString();
                // The product category comes from the cached blood product rather than from the
                // unit row; UpdateTotals pairs it with the donation type to find a single
                // DonationType entry.
                prod = ReferenceData.GetBloodProductFromCache((Guid)dr["BloodProductGuid"]);
                productClassID = (int)prod["ProductCategoryId"];
                // Direct casts: a DBNull in DonationTypeId or ComponentClassId throws
                // InvalidCastException and stops the whole report.
                compClassID = (int)dr["ComponentClassId"];
                // Cleared on every pass; the switch below sets them from categoryName, which stays
                // the same for the whole call.
                allogeneicColumn = string.Empty;
                directedColumn = string.Empty;
                autologousColumn = string.Empty;

                // Maps the category label to that category's three column names in the schema, for
                // example "Shipped" to ShippedAllogeneic, ShippedDirected and ShippedAutologous.
                switch (categoryName)
                {
                    case "Discarded":
                        allogeneicColumn = "DiscardedAllogeneic";
                        directedColumn = "DiscardedDirected";
                        autologousColumn = "DiscardedAutologous";
                        break;
                    case "Modified":
                        allogeneicColumn = "ModifiedAllogeneic";
                        directedColumn = "ModifiedDirected";
                        autologousColumn = "ModifiedAutologous";
                        break;
                    case "Outdated":
                        allogeneicColumn = "OutdatedAllogeneic";
                        directedColumn = "OutdatedDirected";
                        autologousColumn = "OutdatedAutologous";
                        break;
                    case "Received":
                        allogeneicColumn = "ReceivedAllogeneic";
                        directedColumn = "ReceivedDirected";
                        autologousColumn = "ReceivedAutologous";
                        break;
                    case "Shipped":
                        allogeneicColumn = "ShippedAllogeneic";
                        directedColumn = "ShippedDirected";
                        autologousColumn = "ShippedAutologous";
                        break;
                    case "Transfused":
                        allogeneicColumn = "TransfusedAllogeneic";
                        directedColumn = "TransfusedDirected";
                        autologousColumn = "TransfusedAutologous";
                        break;
                }

                switch (compClassID)
                {
                    case 1: // RBC
                        //Autologous, Allogeneic, Directed
                        this.UpdateTotals(0, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);

                        // A unit counts as split either by its ISBT division id or by its Codabar
                        // eye-readable suffix; each check returns false for the other label type,
                        // so at most one of them can match.
                        if (this.IsISBTSplit(dr) || this.IsCodabarSplit(dr))
                        {
                            this.UpdateTotals(1, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        // These flag columns are cast directly, so they must hold non-null
                        // booleans; only CMVNegative and SCNegative are checked for DBNull first.
                        if ((bool)dr["SatisfyTRIrradiate"])
                        {
                            this.UpdateTotals(2, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["SatisfyTRLeukoreduce"])
                        {
                            this.UpdateTotals(3, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["IsWashed"])
                        {
                            this.UpdateTotals(4, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["IsDeglycerolized"] && !((bool)dr["IsRejuvenated"]))
                        {
                            this.UpdateTotals(5, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        // IsNull is tested first because casting DBNull to bool would throw; a
                        // null counts the same as false.
                        if (!dr.IsNull("CMVNegative") && (bool)dr["CMVNegative"])
                        {
                            this.UpdateTotals(6, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (!dr.IsNull("SCNegative") && (bool)dr["SCNegative"])
                        {
                            this.UpdateTotals(7, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["IsFrozen"] && !((bool)dr["IsRejuvenated"]))
                        {
                            this.UpdateTotals(8, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["IsRejuvenated"] && !((bool)dr["IsFrozen"]))
                        {
                            this.UpdateTotals(9, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["IsFrozen"] && (bool)dr["IsRejuvenated"])
                        {
                            this.UpdateTotals(10, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        break;

                    case 6: // WholeBlood
                        //Autologous, Allogeneic, Directed
                        this.UpdateTotals(12, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);

                        if (this.IsISBTSplit(dr) || this.IsCodabarSplit(dr))
                        {
                            this.UpdateTotals(13, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["SatisfyTRIrradiate"])
                        {
                            this.UpdateTotals(14, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["IsWashed"])
                        {
                            this.UpdateTotals(15, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["SatisfyTRLeukoreduce"])
                        {
                            this.UpdateTotals(16, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (!dr.IsNull("CMVNegative") && (bool)dr["CMVNegative"])
                        {
                            this.UpdateTotals(17, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (!dr.IsNull("SCNegative") && (bool)dr["SCNegative"])
                        {
                            this.UpdateTotals(18, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (dr["DiscardedPlasmaVolume"] != DBNull.Value && Convert.ToInt32(dr["DiscardedPlasmaVolume"]) > 0
                                && categoryName != "Received")
                        {
                            this.UpdateTotals(21, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        break;

                    case 2:// FFP
                        //Autologous, Allogeneic, Directed
                        this.UpdateTotals(22, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);

                        if ((bool)dr["IsThawed"])
                        {
                            this.UpdateTotals(23, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["SatisfyTRLeukoreduce"])
                        {
                            this.UpdateTotals(24, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (this.IsISBTSplit(dr) || this.IsCodabarSplit(dr))
                        {
                            this.UpdateTotals(25, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["SatisfyTRIrradiate"])
                        {
                            this.UpdateTotals(26, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        break;

                    case 4: // platelets
                        //Autologous, Allogeneic, Directed
                        this.UpdateTotals(27, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        if ((bool)dr["IsPooled"])
                        {
                            this.UpdateTotals(28, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["SatisfyTRIrradiate"])
                        {
                            this.UpdateTotals(29, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["IsWashed"])
                        {
                            this.UpdateTotals(30, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["SatisfyTRLeukoreduce"])
                        {
                            this.UpdateTotals(31, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (!dr.IsNull("CMVNegative") && (bool)dr["CMVNegative"])
                        {
                            this.UpdateTotals(32, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        break;

                    case 3: // cryo
                        //Autologous, Allogeneic, Directed
                        this.UpdateTotals(33, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        if ((bool)dr["IsPooled"] && !((bool)dr["IsThawed"]))
                        {
                            this.UpdateTotals(34, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["IsThawed"] && !((bool)dr["IsPooled"]))
                        {
                            this.UpdateTotals(35, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["IsThawed"] && ((bool)dr["IsPooled"]))
                        {
                            this.UpdateTotals(36, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        break;

                    case 5: // granulocytes
                            //Autologous, Allogeneic, Directed
                        this.UpdateTotals(37, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        if (this.IsISBTSplit(dr) || this.IsCodabarSplit(dr))
                        {
                            this.UpdateTotals(38, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["SatisfyTRIrradiate"])
                        {
                            this.UpdateTotals(39, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["SatisfyTRLeukoreduce"])
                        {
                            this.UpdateTotals(40, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (!dr.IsNull("CMVNegative") && (bool)dr["CMVNegative"])
                        {
                            this.UpdateTotals(41, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if ((bool)dr["IsPooled"])
                        {
                            this.UpdateTotals(42, donationTypeID, productClassID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        break;
                }
            }
        }

        private void AddModifiedCategory(DataTable dtCategoryData)
        {
            int donationTypeID;
            int productCategoryID;
            int compClassID;
            string allogeneicColumn = string.Empty;
            string directedColumn = string.Empty;
            string autologousColumn = string.Empty;

            foreach (DataRow dr in dtCategoryData.Rows)
            {
                CheckDivision(dr);
                donationTypeID = (int)dr["DonationTypeId"];
                string productCode = dr["UnitProductCode"].ToString();
                DataRow prod = ReferenceData.GetBloodProductFromCache((Guid)dr["BloodProductGuid"]);
                productCategoryID = (int)prod["ProductCategoryId"];
                // Looked up once per row for the pooled-unit branches; Single throws if no entry,
                // or more than one, matches the donation type and product category pair, and that
                // stops the report. UpdateTotals repeats the same lookup on each call.
                DonationType singleDT = ReferenceData.DonationTypeList.Single(s => s.DonationTypeId == donationTypeID && s.ProductCategoryId == productCategoryID);

                compClassID = (int)dr["ComponentClassId"];
                // Always the Modified columns, because this method receives only the modified
                // result set.
                allogeneicColumn = "ModifiedAllogeneic";
                directedColumn = "ModifiedDirected";
                autologousColumn = "ModifiedAutologous";

                // Uses the same component class numbers and section line ranges as
                // AddEachCategory; a class not listed here is skipped.
                switch (compClassID)
                {
                    case 1:// blood
                        //Autologous, Allogeneic, Directed
                        this.UpdateTotals(0, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        // The tests are separate ifs rather than else-ifs, so every modification
                        // whose character equals the row's code is counted.
                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.CellWashed).ToString())
                        {
                            //Autologous, Allogeneic, Directed
                            this.UpdateTotals(1, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS1).ToString())
                        {
                            this.UpdateTotals(2, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS3).ToString())
                        {
                            this.UpdateTotals(3, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS5).ToString())
                        {
                            this.UpdateTotals(4, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.CMVNegative).ToString())
                        {
                            this.UpdateTotals(5, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.Frozen).ToString())
                        {
                            this.UpdateTotals(8, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.Rejuvenate).ToString())
                        {
                            this.UpdateTotals(9, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.SCNegative).ToString())
                        {
                            this.UpdateTotals(11, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        break;
                    case 6:
                        //Autologous, Allogeneic, Directed
                        this.UpdateTotals(12, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.CellWashed).ToString())
                        {
                            //Autologous, Allogeneic, Directed
                            this.UpdateTotals(13, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS1).ToString())
                        {
                            this.UpdateTotals(14, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS5).ToString())
                        {
                            this.UpdateTotals(15, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS3).ToString())
                        {
                            this.UpdateTotals(16, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.Frozen).ToString())
                        {
                            this.UpdateTotals(19, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.Rejuvenate).ToString())
                        {
                            this.UpdateTotals(20, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.SCNegative).ToString())
                        {
                            this.UpdateTotals(21, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        break;

                    case 2:
                        //Autologous, Allogeneic, Directed
                        this.UpdateTotals(22, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.Thawed).ToString())
                        {
                            this.UpdateTotals(23, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS3).ToString())
                        {
                            this.UpdateTotals(24, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.CellWashed).ToString())
                        {
                            this.UpdateTotals(25, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS1).ToString())
                        {
                            this.UpdateTotals(26, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        break;

                    case 4:
                        //Autologous, Allogeneic, Directed
                        this.UpdateTotals(27, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.Split).ToString())
                        {
                            //Autologous, Allogeneic, Directed
                            this.UpdateTotals(28, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                            // Pooled units follow the same order of precedence as UpdateTotals:
                            // allogeneic first, then autologous, then directed; a donation type
                            // with none of the three flags adds nothing. Convert.ToInt32 throws on
                            // DBNull, so PooledUnitsCount must be present whenever this code
                            // matches.
                            if (singleDT.IsAllogeneic)
                            {
                                dtExisting[28]["ModifiedAllogeneicPooledUnits"] = (int)dtExisting[28]["ModifiedAllogeneicPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                            else if (singleDT.IsAutologous)
                            {
                                dtExisting[28]["ModifiedAutologousPooledUnits"] = (int)dtExisting[28]["ModifiedAutologousPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                            else if (singleDT.IsDirected)
                            {
                                dtExisting[28]["ModifiedDirectedPooledUnits"] = (int)dtExisting[28]["ModifiedDirectedPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS1).ToString())
                        {
                            this.UpdateTotals(29, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS5).ToString())
                        {
                            this.UpdateTotals(30, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS3).ToString())
                        {
                            this.UpdateTotals(31, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }
                        break;

                    case 3:
                        //Autologous, Allogeneic, Directed
                        this.UpdateTotals(33, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.Split).ToString())
                        {
                            this.UpdateTotals(34, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                            if (singleDT.IsAllogeneic)
                            {
                                dtExisting[34]["ModifiedAllogeneicPooledUnits"] = (int)dtExisting[34]["ModifiedAllogeneicPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                            else if (singleDT.IsAutologous)
                            {
                                dtExisting[34]["ModifiedAutologousPooledUnits"] = (int)dtExisting[34]["ModifiedAutologousPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                            else if (singleDT.IsDirected)
                            {
                                dtExisting[34]["ModifiedDirectedPooledUnits"] = (int)dtExisting[34]["ModifiedDirectedPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.Thawed).ToString())
                        {
                            this.UpdateTotals(35, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.Thawed_and_Split).ToString())
                        {
                            this.UpdateTotals(36, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                            if (singleDT.IsAllogeneic)
                            {
                                dtExisting[36]["ModifiedAllogeneicPooledUnits"] = (int)dtExisting[36]["ModifiedAllogeneicPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                            else if (singleDT.IsAutologous)
                            {
                                dtExisting[36]["ModifiedAutologousPooledUnits"] = (int)dtExisting[36]["ModifiedAutologousPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                            else if (singleDT.IsDirected)
                            {
                                dtExisting[36]["ModifiedDirectedPooledUnits"] = (int)dtExisting[36]["ModifiedDirectedPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                        }
                        break;

                    case 5:
                        //Autologous, Allogeneic, Directed
                        this.UpdateTotals(37, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.CellWashed).ToString())
                        {
                            this.UpdateTotals(38, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS1).ToString())
                        {
                            this.UpdateTotals(39, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.AS3).ToString())
                        {
                            this.UpdateTotals(40, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                        }

                        if (dr["ProductModificationCode"].ToString().ToUpper() == Utility.GetProductModificationCharFromEnum(ProductModification.Split).ToString())
                        {
                            this.UpdateTotals(42, donationTypeID, productCategoryID, allogeneicColumn, directedColumn, autologousColumn);
                            if (singleDT.IsAllogeneic)
                            {
                                dtExisting[42]["ModifiedAllogeneicPooledUnits"] = (int)dtExisting[42]["ModifiedAllogeneicPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                            else if (singleDT.IsAutologous)
                            {
                                dtExisting[42]["ModifiedAutologousPooledUnits"] = (int)dtExisting[42]["ModifiedAutologousPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                            else if (singleDT.IsDirected)
                            {
                                dtExisting[42]["ModifiedDirectedPooledUnits"] = (int)dtExisting[42]["ModifiedDirectedPooledUnits"] + Convert.ToInt32(dr["PooledUnitsCount"]);
                            }
                        }
                        break;
                }
            }
        }
        #endregion

        #region Datatable and Record Configurations
        /// <summary>
        /// Builds the columns that the report definition binds to: three text columns naming the
        /// division, section and line, then integer count columns for each category and donation
        /// type. Only the modified category has the extra PooledUnits columns. The three text
        /// columns are added without a type, which makes them strings.
        /// </summary>
        private DataTable GetAdministrativeDataReportSchema()
        {
            DataTable Table1 = new DataTable("AdministrativeDataReport");

            Table1.Columns.Add("DivisionCode");
            Table1.Columns.Add("ComponentClassName");
            Table1.Columns.Add("SubDivisionName");

            Table1.Columns.Add("ReceivedAllogeneic", typeof(int));
            Table1.Columns.Add("ReceivedDirected", typeof(int));
            Table1.Columns.Add("ReceivedAutologous", typeof(int));

            Table1.Columns.Add("ModifiedAllogeneic", typeof(int));
            Table1.Columns.Add("ModifiedAllogeneicPooledUnits", typeof(int));
            Table1.Columns.Add("ModifiedDirected", typeof(int));
            Table1.Columns.Add("ModifiedDirectedPooledUnits", typeof(int));
            Table1.Columns.Add("ModifiedAutologous", typeof(int));
            Table1.Columns.Add("ModifiedAutologousPooledUnits", typeof(int));

            Table1.Columns.Add("TransfusedAllogeneic", typeof(int));
            Table1.Columns.Add("TransfusedDirected", typeof(int));
            Table1.Columns.Add("TransfusedAutologous", typeof(int));

            Table1.Columns.Add("ShippedAllogeneic", typeof(int));
            Table1.Columns.Add("ShippedDirected", typeof(int));
            Table1.Columns.Add("ShippedAutologous", typeof(int));

            Table1.Columns.Add("OutdatedAllogeneic", typeof(int));
            Table1.Columns.Add("OutdatedDirected", typeof(int));
            Table1.Columns.Add("OutdatedAutologous", typeof(int));

            Table1.Columns.Add("DiscardedAllogeneic", typeof(int));
            Table1.Columns.Add("DiscardedDirected", typeof(int));
            Table1.Columns.Add("DiscardedAutologous", typeof(int));

            return Table1;
        }

        /// <summary>
        /// Adds one division's block of 43 lines: 12 red cell, 10 whole blood, 5 plasma, 6
        /// platelet, 4 cryoprecipitate and 6 Other. The counting code addresses these lines by
        /// position, so inserting, removing or reordering a line here shifts every row number used
        /// in AddEachCategory and AddModifiedCategory.
        /// </summary>
        private void GetAdministrativeDataReportRows(string divisionCode)
        {
            //Red Blood Cells - Report Section
            AddOneRow(divisionCode, "Red Blood Cells", "Red Blood Cells");
            AddOneRow(divisionCode, "Red Blood Cells", "Split/Divided");
            AddOneRow(divisionCode, "Red Blood Cells", "Pre-treated to Prevent GVHD");
            AddOneRow(divisionCode, "Red Blood Cells", "Leukoreduced");
            AddOneRow(divisionCode, "Red Blood Cells", "Washed");
            AddOneRow(divisionCode, "Red Blood Cells", "Deglycerolized (not Rejuvenated)");
            AddOneRow(divisionCode, "Red Blood Cells", "CMV negative");
            AddOneRow(divisionCode, "Red Blood Cells", "SC negative");
            AddOneRow(divisionCode, "Red Blood Cells", "Frozen (not Rejuvenated)");
            AddOneRow(divisionCode, "Red Blood Cells", "Rejuvenated (not Frozen)");
            AddOneRow(divisionCode, "Red Blood Cells", "Frozen/Rejuvenated");
            AddOneRow(divisionCode, "Red Blood Cells", "Volume reduce"); //new modification

            //Whole Blood - Report Section
            AddOneRow(divisionCode, "Whole Blood", "Whole Blood");
            AddOneRow(divisionCode, "Whole Blood", "Split/Divided");
            AddOneRow(divisionCode, "Whole Blood", "Pre-treated to Prevent GVHD");
            AddOneRow(divisionCode, "Whole Blood", "Wash RBC");
            AddOneRow(divisionCode, "Whole Blood", "Leukoreduced");
            AddOneRow(divisionCode, "Whole Blood", "CMV negative");
            AddOneRow(divisionCode, "Whole Blood", "SC negative");
            AddOneRow(divisionCode, "Whole Blood", "Frozen"); //new modification
            AddOneRow(divisionCode, "Whole Blood", "Rejuvenated"); //new modification
            AddOneRow(divisionCode, "Whole Blood", "Volume reduce"); //new modification

            //Fresh Frozen Plasma - Report Section
            AddOneRow(divisionCode, "Fresh Frozen Plasma", "Fresh Frozen Plasma");
            AddOneRow(divisionCode, "Fresh Frozen Plasma", "Thawed");
            AddOneRow(divisionCode, "Fresh Frozen Plasma", "Leukoreduced");
            AddOneRow(divisionCode, "Fresh Frozen Plasma", "Split/Divided");
            AddOneRow(divisionCode, "Fresh Frozen Plasma", "Pre-treated to Prevent GVHD");

            //Platelets - Report Section
            AddOneRow(divisionCode, "Platelets", "Platelets");
            AddOneRow(divisionCode, "Platelets", "Pooled");
            AddOneRow(divisionCode, "Platelets", "Pre-treated to Prevent GVHD");
            AddOneRow(divisionCode, "Platelets", "Wash Platelets");
            AddOneRow(divisionCode, "Platelets", "Leukoreduced");
            AddOneRow(divisionCode, "Platelets", "CMV negative");

            // Cryoprecipitate - Report Section
            AddOneRow(divisionCode, "Cryoprecipitate", "Cryoprecipitate");
            AddOneRow(divisionCode, "Cryoprecipitate", "Pooled (not Thawed)");
            AddOneRow(divisionCode, "Cryoprecipitate", "Thawed (not Pooled)"); //new modification
            AddOneRow(divisionCode, "Cryoprecipitate", "Thawed/Pooled");

            //Other - Report Section
            AddOneRow(divisionCode, "Other", "Other");
            AddOneRow(divisionCode, "Other", "Split/Divided");
            AddOneRow(divisionCode, "Other", "Pre-treated to Prevent GVHD");
            AddOneRow(divisionCode, "Other", "Leukoreduced");
            AddOneRow(divisionCode, "Other", "CMV negative");
            AddOneRow(divisionCode, "Other", "Pooled");
        }

        /// <summary>
        /// Appends one zeroed line to dtReport. Every count column starts at 0 because UpdateTotals
        /// and the pooled-unit additions cast the current value to int, which would fail on DBNull.
        /// </summary>
        private void AddOneRow(string divisionCode, string sectionName, string subdivisionName)
        {
            DataRow dr = dtReport.NewRow();
            dr["DivisionCode"] = divisionCode;
            dr["ComponentClassName"] = sectionName;
            dr["SubDivisionName"] = subdivisionName;
            dr["ReceivedAllogeneic"] = 0;
            dr["ReceivedDirected"] = 0;
            dr["ReceivedAutologous"] = 0;

            dr["ModifiedAllogeneic"] = 0;
            dr["ModifiedAllogeneicPooledUnits"] =0;
            dr["ModifiedDirected"] = 0;
            dr["ModifiedDirectedPooledUnits"] = 0;
            dr["ModifiedAutologous"] = 0;
            dr["ModifiedAutologousPooledUnits"] = 0;
            
            dr["TransfusedAllogeneic"] = 0;
            dr["TransfusedDirected"] = 0;
            dr["TransfusedAutologous"] = 0;

            dr["ShippedAllogeneic"] = 0;
            dr["ShippedAllogeneic"] = 0;
            dr["ShippedDirected"] = 0;
            dr["ShippedAutologous"] = 0;

            dr["OutdatedAllogeneic"] = 0;
            dr["OutdatedDirected"] = 0;
            dr["OutdatedAutologous"] = 0;

            dr["DiscardedAllogeneic"] = 0;
            dr["DiscardedDirected"] = 0;
            dr["DiscardedAutologous"] = 0;

            dtReport.Rows.Add(dr);
        }

        /// <summary>
        /// Finds the block for the row's division and stores it in dtExisting. The code is quoted
        /// for the Select expression with each single quote doubled, so a code A'B becomes the
        /// filter DivisionCode = 'A''B'. On a division's first appearance it adds the 43-line block
        /// and selects again, so dtExisting holds the new block before any counting.
        /// </summary>
        private void CheckDivision(DataRow dr)
        {
            string filter = "DivisionCode = '" + dr["DivisionCode"].ToString().Replace("'", "''") + "'";
            dtExisting = dtReport.Select(filter);
            if (dtExisting.Length == 0)
            {
                GetAdministrativeDataReportRows(dr["DivisionCode"].ToString());
                dtExisting = dtReport.Select(filter);
            }
        }

        /// <summary>
        /// Adds one to the chosen line in the column for the unit's donation type. The DonationType
        /// matching both ids is found with Single, which throws on zero or several matches.
        /// Allogeneic is checked before autologous and directed, so a type flagged more than one
        /// way counts only once, and a type with no flag counts nowhere. Example: rowNumber 2 for
        /// an autologous transfused unit raises TransfusedAutologous on the division's third line
        /// from 0 to 1.
        /// </summary>
        private void UpdateTotals(int rowNumber, int donationTypeID, int productCategoryID, string allogeneicColumn, string directedColumn, string autologousColumn)
        {

            DonationType singleDT = ReferenceData.DonationTypeList.Single(s => s.DonationTypeId == donationTypeID && s.ProductCategoryId == productCategoryID);
            if (singleDT.IsAllogeneic)
            {
                dtExisting[rowNumber][allogeneicColumn] = (int)dtExisting[rowNumber][allogeneicColumn] + 1;
            }
            else if (singleDT.IsAutologous)
            {
                dtExisting[rowNumber][autologousColumn] = (int)dtExisting[rowNumber][autologousColumn] + 1;
            }
            else if (singleDT.IsDirected)
            {
                dtExisting[rowNumber][directedColumn] = (int)dtExisting[rowNumber][directedColumn] + 1;
            }
        }

        /// <summary>
        /// Returns true for a Codabar label ("C" in any case) whose eye-readable unit id ends in a
        /// character accepted by the shared alpha-suffix expression. Only the last character,
        /// upper-cased, is tested. An empty unit id gives Substring a start index of -1, which
        /// throws.
        /// </summary>
        private bool IsCodabarSplit(DataRow dr)
        {
            if (dr["LabelTypeCode"].ToString().ToUpper() == "C")
            {
                System.Text.RegularExpressions.Regex eyeReadableAlphaSuffix = Common.RegularExpressions.EyeReadableSuffixAlpha();
                string alphaSuffix = dr["EyeReadableUnitId"].ToString().Substring(dr["EyeReadableUnitId"].ToString().Length - 1).ToUpper();
                return eyeReadableAlphaSuffix.IsMatch(alphaSuffix);
            }
            else
                return false;
        }

        /// <summary>
        /// Returns true for an ISBT label ("I" in any case) whose UnitDivisionId is present,
        /// non-empty and not "00" after trimming; for example "A0" or "01" give true, while " 00 "
        /// gives false. Any other label type gives false without reading the division id.
        /// </summary>
        private bool IsISBTSplit(DataRow dr)
        {
            if (dr["LabelTypeCode"].ToString().ToUpper() == "I")
            {
                if (dr["UnitDivisionId"] == System.DBNull.Value || dr["UnitDivisionId"].ToString().Length == 0)
                {
                    return false;
                }
                else if (dr["UnitDivisionId"].ToString().Trim() == "00")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
                return false;
        }
        #endregion			
	    #region Private Methods
        /// <summary>
        /// Runs the report and wraps it for printing. It computes the data, builds a footer text
        /// describing the date range and division scope, and binds three data sources (results,
        /// header and footer) to the report definition embedded in Reports.dll. The data source
        /// names must match the dataset names in that definition for the report to find its data.
        /// </summary>
        protected override VbecsReportPrinter createReportPrinter()
        {
            // Create the user
            VbecsUser user = new VbecsUser(this.PrintedBy);

            // Get the report results
            DataTable rptResults = this.GetAdministrativeDataReport();
            

            // Build the report parameters text
            string strReportParams = "Date Range: ";
            // The footer text reads "Date Range: " with the start and end dates, then a line break
            // and either the multi-divisional note or a division code.
            strReportParams += VBECSDateTime.FormatDateString(this.StartDate);
            strReportParams += " - ";
            strReportParams += VBECSDateTime.FormatDateString(this.EndDate);
            if (this.IsMultiDivisional)
            {
                strReportParams += " \nMulti-divisional";
            }
            else
            {
                strReportParams += " \nDivision: ";
                // Shows the logged-on user's division, read from LogonUser rather than from this
                // report's DivisionCode property.
                strReportParams += LogonUser.LogonUserDivisionCode;
            }

            DataSet DSReportHeader = GetReportHeader(user.UserName);
            DataSet DSReportFooter = GetReportFooter(strReportParams);

            // Create the report data sources
            ReportDataSource[] datasource = new ReportDataSource[3];

            // First Data Source
            datasource[0] = new ReportDataSource();
            if (rptResults != null)
            {
                datasource[0].Name = "AdministrativeReportDataSet";
                datasource[0].Value = rptResults;
            }

            // Second Data Source (report header)
            datasource[1] = new ReportDataSource();
            if (DSReportHeader.Tables.Count > 0)
            {
                datasource[1].Name = "ReportHeaderDataSet";
                datasource[1].Value = DSReportHeader.Tables[0];
            }

            // Third Data Source (report footer)
            datasource[2] = new ReportDataSource();
            if (DSReportHeader.Tables.Count > 0)
            {
                datasource[2].Name = "ReportFooterDataSet";
                datasource[2].Value = DSReportFooter.Tables[0];
            }
            // Reports.dll is found in the directory of the executing assembly, not in the working
            // directory; LoadFrom throws if the file is not there.
            string assemblypath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Reports.dll";
            Assembly reportAssembly = Assembly.LoadFrom(assemblypath);
            // Get the RDLC file as a stream from the Reports ".dll" (NOTE: rdlc file MUST have its "Build Action" property set to "Embedded Resource")
            System.IO.Stream rdlCStream = reportAssembly.GetManifestResourceStream("renrelio.vbecs.reports.AdministrativeData.AdministrativeDataReport.rdlc");

            // Create the report
            LocalReport rptReport = new LocalReport();

            // Add the Report Data Sources
            foreach (ReportDataSource ds in datasource)
            {
                rptReport.DataSources.Add(ds);
            }

            // Load the report definition
            rptReport.LoadReportDefinition(rdlCStream);

            // Create the report printer object
            return new VbecsReportPrinter(this.PrinterName, true, rptReport);
        }
        #endregion
    }
}
