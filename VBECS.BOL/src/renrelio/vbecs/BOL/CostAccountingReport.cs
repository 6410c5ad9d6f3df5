/*
 * Builds a cost accounting report over a date range from six data sections plus a main table of
 * visibility flags, bound to an RDLC local report whose subreports come from a resource assembly.
 * GetCostAccountingReport fetches and reshapes one section's table. createReportPrinter calls it
 * for every section and stores each table that has rows, plus the main table, in the shared
 * hashtable keyed by section. LoadSubreportsEventHandler reads that hashtable later, when the
 * report engine asks for each subreport's data. A second createReportPrinter call on the same
 * instance throws, because Hashtable.Add rejects a key that is already present.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data;
using Microsoft.Reporting.WinForms;

using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;

namespace renrelio.vbecs.BOL
{
	public class CostAccountingReport : VbecsReport
	{
		/// <summary>
		/// Maps CostAccountingReportSections values to DataTables. It holds the MainReport table
		/// and only those sections that returned at least one row, so the indexer reads null for an
		/// empty section.
		/// </summary>
		System.Collections.Hashtable _dataSource = new System.Collections.Hashtable();

		#region Constructor/Destructor

		/// <summary>
		/// Sets the range that every section query reads; unlike the parameterless constructor,
		/// this one does not call SetInitialBrokenRules.
		/// </summary>
		public CostAccountingReport(DateTime startDate, DateTime endDate)
		{
			this.StartDate = startDate;
			this.EndDate = endDate;
		}
		/// <summary>
		/// Leaves StartDate and EndDate unset, so they must be assigned before any section is
		/// fetched.
		/// </summary>
		public CostAccountingReport()
		{
			SetInitialBrokenRules("ProlongedTransfusionReport", "BaseRuleSet");
		}

		#endregion

		#region public Methods
		/// <summary>
		/// Each call queries the data classes afresh with StartDate and EndDate; a section value
		/// not listed in the switch yields an empty table with no columns.
		/// </summary>
		public DataTable GetCostAccountingReport(CostAccountingReportSections reportSection)
		{
			DataTable dt = null;

			switch (reportSection)
			{
				case CostAccountingReportSections.IncomingShipments:
					dt = Shipment.GetIncomingShipments(this.StartDate, this.EndDate);
					dt.Columns.Add("ABORh");

					// ShipmentGuid is renamed to Guid so that a new ShipmentGuid column can be
					// added under the same name and hold the guid as text.
					dt.Columns["ShipmentGuid"].ColumnName = "Guid";
					
					// The primary key is cleared first, because DataTable will not remove a column
					// that is part of the primary key, and Guid is removed after the loop.
					dt.PrimaryKey = new DataColumn[] {};
					dt.Columns.Add("ShipmentGuid");

					foreach(DataRow dr in dt.Rows)
					{
						// ABORh joins the trimmed blood type and Rh text with one space, e.g. "A"
						// and "Neg" give "A Neg".
						dr["ABORh"] = dr["BloodTypeCode"].ToString().Trim();
						dr["ABORh"] += " ";
						dr["ABORh"] += dr["RhFactorText"].ToString().Trim();

						// Null costs are set to zero so every row carries a number in both cost
						// columns.
						if (dr.IsNull("UnitCost"))
						{
							dr["UnitCost"] = 0;
						}
						if (dr.IsNull("SpecialTestingCost"))
						{
							dr["SpecialTestingCost"] = 0;
						}

						// The new column was added without a type, so it stores the guid's string
						// form.
						dr["ShipmentGuid"] = dr["Guid"].ToString();						
					}

					// Only the string ShipmentGuid column remains, under the original name.
					dt.Columns.Remove("Guid");
					break;

				case CostAccountingReportSections.OutgoingShipments:
					dt = Shipment.GetOutgoingShipments(this.StartDate, this.EndDate);
					// Same rename, cleared key, re-add and remove sequence as for incoming
					// shipments, without the ABORh column.
					dt.Columns["ShipmentGuid"].ColumnName = "Guid";

					dt.PrimaryKey = new DataColumn[] {};
					dt.Columns.Add("ShipmentGuid");

					foreach(DataRow dr in dt.Rows)
					{
						dr["ShipmentGuid"] = dr["Guid"].ToString();
						// A missing return credit becomes zero.
						if (dr.IsNull("ReturnCreditAmount"))
						{
							dr["ReturnCreditAmount"] = 0;
						}
					}

					dt.Columns.Remove("Guid");
					break;

				case CostAccountingReportSections.UnitModifications:
					dt = ModificationService.GetUnitModifications(this.StartDate, this.EndDate);
					break;

				case CostAccountingReportSections.OffSiteABIDs:
					dt = SpecimenTest.GetOffSiteAntibodyIDs(this.StartDate, this.EndDate);
					dt.Columns.Add("PatientDisplayName");

					for (int i=0; i < dt.Rows.Count; i++)
					{
						// ToString on a DBNull field gives an empty string, so an absent name part
						// reaches BuildDisplayName as empty text rather than null.
						dt.Rows[i]["PatientDisplayName"] = Patient.BuildDisplayName(dt.Rows[i]["PatientFirstName"].ToString(), dt.Rows[i]["PatientMiddleName"].ToString(), dt.Rows[i]["PatientLastName"].ToString(), dt.Rows[i]["PatientNameSuffix"].ToString());
					}
					break;

				case CostAccountingReportSections.DiscardedUnits:
					dt = BloodUnit.GetDiscardedUnits(this.StartDate, this.EndDate);
					dt.Columns.Add("DiscardType");

					// A null ReturnCreditAmount marks the row "Waste"; any value, zero included,
					// marks it "Credit".
					foreach(DataRow dr in dt.Rows)
					{
						if (dr.IsNull("ReturnCreditAmount"))
						{
							dr["DiscardType"] = "Waste";
						}
						else
						{
							dr["DiscardType"] = "Credit";
						}
					}

					break;

				case CostAccountingReportSections.InactivatedUnits:
					dt = BloodUnit.GetInactivatedUnitsList(this.StartDate, this.EndDate);
					break;

				case CostAccountingReportSections.MainReport:
					//Show or hide reports and bookmarks
					DataTable dtMain = new DataTable();
					// One Boolean per section; this case adds no row, and createReportPrinter
					// fills and adds the single row.
					dtMain.Columns.Add("IncomingShipmentsVisibleIndicator", typeof(Boolean));
					dtMain.Columns.Add("OutgoingShipmentsVisibleIndicator", typeof(Boolean));
					dtMain.Columns.Add("UnitModificationsVisibleIndicator", typeof(Boolean));
					dtMain.Columns.Add("OffSiteABIDsVisibleIndicator", typeof(Boolean));
					dtMain.Columns.Add("DiscardedUnitsVisibleIndicator", typeof(Boolean));
					dtMain.Columns.Add("InactivatedUnitsVisibleIndicator", typeof(Boolean));

					DataSet ds1 = new DataSet();
					ds1.Tables.Add(dtMain);
					dt = dtMain;
					break;

				default :
					dt = new DataTable();
					break;
			}

			return dt;
		}

		#endregion

		#region protected Methods
		protected override VbecsReportPrinter createReportPrinter()
		{

			// The user's name is passed to the report header.
			VbecsUser user = new VbecsUser(this.PrintedBy);

			//create seperate data sets for each sub report
			DataTable Incoming = GetCostAccountingReport(CostAccountingReportSections.IncomingShipments);
			DataTable Outgoing = GetCostAccountingReport(CostAccountingReportSections.OutgoingShipments);
			DataTable UnitModifications = GetCostAccountingReport(CostAccountingReportSections.UnitModifications);
			DataTable OffSiteABIDs = GetCostAccountingReport(CostAccountingReportSections.OffSiteABIDs);
			DataTable DiscardedUnits = GetCostAccountingReport(CostAccountingReportSections.DiscardedUnits);
			DataTable InactivatedUnits = GetCostAccountingReport(CostAccountingReportSections.InactivatedUnits);
		
			//determine if sections have anything to show
			DataTable MainTable = GetCostAccountingReport(CostAccountingReportSections.MainReport);
			// ShowSection collects one flag per section before it is added to MainTable.
			DataRow ShowSection = MainTable.NewRow();

			// A section with no rows gets false and is not stored, so the subreport handler later
			// finds null for it.
			if (Incoming.Rows.Count == 0 )
			{
				ShowSection["IncomingShipmentsVisibleIndicator"] = false;				
			}
			else
			{
				ShowSection["IncomingShipmentsVisibleIndicator"] = true;
				this._dataSource.Add(CostAccountingReportSections.IncomingShipments, Incoming);
			}

			if (Outgoing.Rows.Count ==0 )
			{
				ShowSection["OutgoingShipmentsVisibleIndicator"] = false;	
			}
			else
			{
				ShowSection["OutgoingShipmentsVisibleIndicator"] = true;
				this._dataSource.Add(CostAccountingReportSections.OutgoingShipments, Outgoing);
			}

			if (UnitModifications.Rows.Count ==0 )
			{
				ShowSection["UnitModificationsVisibleIndicator"] = false;	
			}
			else
			{
				ShowSection["UnitModificationsVisibleIndicator"] = true;
				this._dataSource.Add(CostAccountingReportSections.UnitModifications, UnitModifications);
			}

			if (OffSiteABIDs.Rows.Count ==0 )
			{
				ShowSection["OffSiteABIDsVisibleIndicator"] = false;	
			}
			else
			{
				ShowSection["OffSiteABIDsVisibleIndicator"] = true;
				this._dataSource.Add(CostAccountingReportSections.OffSiteABIDs, OffSiteABIDs);
			}

			if (DiscardedUnits.Rows.Count ==0 )
			{
				ShowSection["DiscardedUnitsVisibleIndicator"] = false;	
			}
			else
			{
				ShowSection["DiscardedUnitsVisibleIndicator"] = true;
				this._dataSource.Add(CostAccountingReportSections.DiscardedUnits, DiscardedUnits);
			}

			if (InactivatedUnits.Rows.Count ==0 )
			{
				ShowSection["InactivatedUnitsVisibleIndicator"] = false;	
			}
			else
			{
				ShowSection["InactivatedUnitsVisibleIndicator"] = true;
				this._dataSource.Add(CostAccountingReportSections.InactivatedUnits, InactivatedUnits);
			}

			// The row is added only after all six flags are set.
			MainTable.Rows.Add(ShowSection);

			// The main table is always stored, whatever the section counts were.
			this._dataSource.Add(CostAccountingReportSections.MainReport, MainTable);

			DataSet HeaderDataSet = GetReportHeader(user.UserName);

			//add footer label
			string footerLabel = "Date Range: ";
			footerLabel += VBECSDateTime.FormatDateString(this.StartDate);
			footerLabel += " - ";
			footerLabel += VBECSDateTime.FormatDateString(this.EndDate);
			DataSet FooterDataSet = GetReportFooter(footerLabel);

			//create main report parameters
			ReportDataSource mainReportSource = new ReportDataSource();
			// The check always passes here, because MainReport was stored just above.
			if (this._dataSource[CostAccountingReportSections.MainReport] != null)
			{
				mainReportSource.Name = "CostAccountingMainDataSet";
				mainReportSource.Value = (DataTable)this._dataSource[CostAccountingReportSections.MainReport];
			}

			ReportDataSource mainHeaderDataSource = new ReportDataSource();
			// If the header or footer set has no tables, its ReportDataSource is still added to
			// the report, but with no name and no value.
			if (HeaderDataSet.Tables.Count > 0)
			{
				mainHeaderDataSource.Name = "ReportHeaderDataSet";
				mainHeaderDataSource.Value = HeaderDataSet.Tables[0];
			}

			ReportDataSource mainFooterDataSource = new ReportDataSource();
			if (FooterDataSet.Tables.Count > 0)
			{
				mainFooterDataSource.Name = "ReportFooterDataSet";
				mainFooterDataSource.Value = FooterDataSet.Tables[0];
			}

			//Find and load all Sub reports
			Assembly assem = Assembly.LoadFrom(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)+"\\Reports.dll");

			Stream myReport = assem.GetManifestResourceStream("renrelio.vbecs.reports.CostAccountingReport.CostAccountingReport.rdlc");
			Stream myIncoming = assem.GetManifestResourceStream("renrelio.vbecs.reports.CostAccountingReport.IncomingShipment.rdlc");
			Stream myOutgoing = assem.GetManifestResourceStream("renrelio.vbecs.reports.CostAccountingReport.OutgoingShipment.rdlc");
			Stream myUnitModification = assem.GetManifestResourceStream("renrelio.vbecs.reports.CostAccountingReport.UnitModifications.rdlc");
			Stream myOffSiteABIDs = assem.GetManifestResourceStream("renrelio.vbecs.reports.CostAccountingReport.OffSiteABIDs.rdlc");
			Stream myDiscardedUnits = assem.GetManifestResourceStream("renrelio.vbecs.reports.CostAccountingReport.DiscardedUnits.rdlc");
			Stream myInactivatedUnits = assem.GetManifestResourceStream("renrelio.vbecs.reports.CostAccountingReport.InactivatedUnits.rdlc");

			//Load Main report and the data sources
			LocalReport _report = new LocalReport();
			// The handler is attached before the definitions load, so the engine can call it
			// whenever it processes a subreport.
			_report.SubreportProcessing += new Microsoft.Reporting.WinForms.SubreportProcessingEventHandler(this.LoadSubreportsEventHandler);

			_report.DataSources.Add(mainReportSource);
			_report.DataSources.Add(mainHeaderDataSource);
			_report.DataSources.Add(mainFooterDataSource);
			// The main report definition is loaded after its three data sources have been added.
			_report.LoadReportDefinition(myReport);

			//Load subreports and the report definition files
			_report.LoadSubreportDefinition("IncomingShipment", myIncoming);
			_report.LoadSubreportDefinition("OutgoingShipment", myOutgoing);
			_report.LoadSubreportDefinition("UnitModifications", myUnitModification);
			_report.LoadSubreportDefinition("OffSiteABIDs", myOffSiteABIDs);
			_report.LoadSubreportDefinition("DiscardedUnits", myDiscardedUnits);
			_report.LoadSubreportDefinition("InactivatedUnits", myInactivatedUnits);

			// The finished LocalReport is handed to the printer together with the PrinterName
			// property and a true flag.
			return( new VbecsReportPrinter(this.PrinterName, true, _report));
		}
		/// <summary>
		/// Called by the report engine for each subreport. A branch matches when the engine's
		/// ReportPath equals the subreport name or, only if that test fails, when the first
		/// requested data source name matches. It then adds the stored table under the data source
		/// name that subreport expects. For a section that was empty, the added ReportDataSource
		/// has no name or value. If no branch matches, nothing is added.
		/// </summary>
		private void LoadSubreportsEventHandler(object sender, SubreportProcessingEventArgs e)
		{
			if (e.ReportPath == "IncomingShipment" || 
				e.DataSourceNames[0].ToString() == "IncomingShipmentDataSet")
			{
				ReportDataSource IncomingSource = new ReportDataSource();
				if (this._dataSource[CostAccountingReportSections.IncomingShipments] != null)
				{
					IncomingSource.Name = "IncomingShipmentDataSet";
					IncomingSource.Value = (DataTable)this._dataSource[CostAccountingReportSections.IncomingShipments];
				}

				// The source is added whether or not a table was found.
				e.DataSources.Add(IncomingSource);
			}
			else if  (e.ReportPath == "OutgoingShipment" ||
				e.DataSourceNames[0].ToString() == "OutgoingShipmentDataSet")
			{
				ReportDataSource OutgoingSource = new ReportDataSource();
				if (this._dataSource[CostAccountingReportSections.OutgoingShipments] != null)
				{
					OutgoingSource.Name = "OutgoingShipmentDataSet";
					OutgoingSource.Value = (DataTable)this._dataSource[CostAccountingReportSections.OutgoingShipments];
				}

				e.DataSources.Add(OutgoingSource);
			}
			else if  (e.ReportPath == "UnitModifications" ||
				e.DataSourceNames[0].ToString() == "UnitModificationsDataSet")
			{
				ReportDataSource UnitModificationsSource = new ReportDataSource();
				if (this._dataSource[CostAccountingReportSections.UnitModifications] != null)
				{
					UnitModificationsSource.Name = "UnitModificationsDataSet";
					UnitModificationsSource.Value = (DataTable)this._dataSource[CostAccountingReportSections.UnitModifications];
				}

				e.DataSources.Add(UnitModificationsSource);
			}
			else if (e.ReportPath == "OffSiteABIDs" ||
				e.DataSourceNames[0].ToString() == "OffSiteABIDsDataSet")
			{
				ReportDataSource OffSiteABIDsSource = new ReportDataSource();
				if (this._dataSource[CostAccountingReportSections.OffSiteABIDs] != null)
				{
					OffSiteABIDsSource.Name = "OffSiteABIDsDataSet";
					OffSiteABIDsSource.Value = (DataTable)this._dataSource[CostAccountingReportSections.OffSiteABIDs];
				}

				e.DataSources.Add(OffSiteABIDsSource);
			}
			else if (e.ReportPath == "DiscardedUnits" ||
				e.DataSourceNames[0].ToString() == "DiscardedUnitsDataSet")
			{
				ReportDataSource DiscardedUnitsSource = new ReportDataSource();
				if (this._dataSource[CostAccountingReportSections.DiscardedUnits] != null)
				{
					DiscardedUnitsSource.Name = "DiscardedUnitsDataSet";
					DiscardedUnitsSource.Value = (DataTable)this._dataSource[CostAccountingReportSections.DiscardedUnits];
				}

				e.DataSources.Add(DiscardedUnitsSource);
			}
			else if (e.ReportPath == "InactivatedUnits" ||
				e.DataSourceNames[0].ToString() == "InactivatedUnitsDataSet")
			{
				ReportDataSource InactivatedUnitsSource = new ReportDataSource();
				if (this._dataSource[CostAccountingReportSections.InactivatedUnits] != null)
				{
					InactivatedUnitsSource.Name = "InactivatedUnitsDataSet";
					InactivatedUnitsSource.Value = (DataTable)this._dataSource[CostAccountingReportSections.InactivatedUnits];
				}

				e.DataSources.Add(InactivatedUnitsSource);
			}
		}

		#endregion
	}
}
