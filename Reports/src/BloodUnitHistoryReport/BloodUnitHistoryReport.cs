/*
 * Wraps one Crystal Reports document as a typed class. ResourceName tells the ReportClass base
 * which report file to use. Every other property returns a section or a parameter field of that
 * loaded report, picked by a fixed position. The class keeps no state of its own: each getter
 * reads the base's ReportDefinition or DataDefinition on every call. The names therefore match the
 * report only while the report file keeps its section and parameter order.
 */
using System.ComponentModel;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
namespace renrelio.vbecs.reports.BloodUnitHistoryReport
{
    /// <summary>
    /// Holds no fields, so every instance gets its report content solely from the base class's copy
    /// of the report file.
    /// </summary>
    public class BloodUnitHistoryReport : ReportClass
    {
        /// <summary>
        /// Does no setup of its own, because loading the report is left to the base class through
        /// ResourceName.
        /// </summary>
        public BloodUnitHistoryReport() : 
                base()
        {
        }

		/// <summary>
		/// The getter always returns the same file name. The setter throws the assigned value away,
		/// so assigning a different name cannot point the class at another report, and reading the
		/// property afterwards still gives BloodUnitHistoryReport.rpt.
		/// </summary>
		public override   string ResourceName
		{
			get
			{
				return "BloodUnitHistoryReport.rpt";
			}
			set
			{
				// Do nothing
			}
		}

		/// <summary>
		/// These two attributes keep the section out of the designer's property grid and out of
		/// generated designer code, so only the live object from the report is ever used.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section ReportHeader
		{
			get
			{
				// Positions 0 to 30 follow the report's own section list in order. If a section is
				// added, removed or moved in the .rpt file, every later property here returns a
				// different section from the one its name gives.
				return base.ReportDefinition.Sections[0];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section PageHeader
		{
			get
			{
				return base.ReportDefinition.Sections[1];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section Summary
		{
			get
			{
				// Summary sits at position 2, ahead of the many detail sections. So the position
				// follows where the section comes in the report file's list, not the order the
				// names would suggest.
				return base.ReportDefinition.Sections[2];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section IncomingShipmentReport
		{
			get
			{
				// Positions 3 to 28 each name one kind of unit history, such as incoming shipment
				// at 3 or outgoing shipment at 4. Each getter reaches its section only through
				// this fixed number.
				return base.ReportDefinition.Sections[3];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section OutgoingShipmentReport
		{
			get
			{
				return base.ReportDefinition.Sections[4];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section AntigenTypingReport
		{
			get
			{
				return base.ReportDefinition.Sections[5];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section DirectedPatientReport
		{
			get
			{
				return base.ReportDefinition.Sections[6];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section StatusReport
		{
			get
			{
				return base.ReportDefinition.Sections[7];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section FinanceReport
		{
			get
			{
				return base.ReportDefinition.Sections[8];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section PatientAssociationReport
		{
			get
			{
				return base.ReportDefinition.Sections[9];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section IssueReport
		{
			get
			{
				return base.ReportDefinition.Sections[10];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section BloodUnitTestingReport
		{
			get
			{
				// The attributes here come in the other order. Order does not change their effect,
				// so this property is hidden from the designer in the same way as the rest.
				return base.ReportDefinition.Sections[11];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section CrossmatchTestingReport
		{
			get
			{
				return base.ReportDefinition.Sections[12];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section OriginalUnitsFromModification
		{
			get
			{
				return base.ReportDefinition.Sections[13];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section TargetUnitsFromModification
		{
			get
			{
				return base.ReportDefinition.Sections[14];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section ModificationReport
		{
			get
			{
				return base.ReportDefinition.Sections[15];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section ModificationEquipmentAndSupplies
		{
			get
			{
				return base.ReportDefinition.Sections[16];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section TransfusionReport
		{
			get
			{
				return base.ReportDefinition.Sections[17];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section ExceptionReportAntigenTest
		{
			get
			{
				// Positions 18 to 28 form a run of exception sections. A new exception section
				// placed inside this run would move every index after it by one.
				return base.ReportDefinition.Sections[18];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section GetExceptionReportExpiredUnitReceived
		{
			get
			{
				return base.ReportDefinition.Sections[19];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section ExceptionReportLabelMismatch
		{
			get
			{
				return base.ReportDefinition.Sections[20];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section ExceptionReportQuarantine
		{
			get
			{
				return base.ReportDefinition.Sections[21];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section ExceptionReportRemoveFinalUnitStatus
		{
			get
			{
				return base.ReportDefinition.Sections[22];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section ExceptionReportReturnIssuedUnit
		{
			get
			{
				return base.ReportDefinition.Sections[23];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section ExceptionReportUnitAboRH
		{
			get
			{
				return base.ReportDefinition.Sections[24];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section ExceptionReportUnitModification
		{
			get
			{
				return base.ReportDefinition.Sections[25];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section ExceptionReportUnitSelection
		{
			get
			{
				return base.ReportDefinition.Sections[26];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section ExceptionReportUnitSupply
		{
			get
			{
				return base.ReportDefinition.Sections[27];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section ExceptionReportQC
		{
			get
			{
				return base.ReportDefinition.Sections[28];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Section ReportFooter
		{
			get
			{
				// The report footer comes before the page footer in the section list (29 before
				// 30), even though a page footer is printed on every page.
				return base.ReportDefinition.Sections[29];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section PageFooter
		{
			get
			{
				// Position 30 is the highest used, so the report must define at least 31 sections
				// for every property here to find one.
				return base.ReportDefinition.Sections[30];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_ReportTitle
		{
			get
			{
				// Parameter fields are a separate collection from sections, with their own
				// numbering from 0. Callers set the title through the field returned here before
				// the report is shown.
				return base.DataDefinition.ParameterFields[0];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CrystalDecisions.Shared.IParameterField Parameter_UserName
		{
			get
			{
				// Position 1 in the parameter list. It is read from DataDefinition fresh on each
				// call, like the other parameter getters.
				return base.DataDefinition.ParameterFields[1];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Division
		{
			get
			{
				// Position 2 of the parameter list. A change to parameter order in the report file
				// moves which field this returns.
				return base.DataDefinition.ParameterFields[2];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CrystalDecisions.Shared.IParameterField Parameter_Criteria
		{
			get
			{
				// Position 3 is the last parameter used, so the report must declare at least four
				// parameter fields in this order.
				return base.DataDefinition.ParameterFields[3];
			}
		}
	}
}
