/*
 * Typed Crystal Reports class for the special-instructions history layout. ResourceName tells the
 * engine which embedded .rpt file to load. Each SectionN property returns the section at a fixed
 * position in ReportDefinition.Sections, cast to Section. The numbers in the names do not follow
 * the positions, so the properties depend on the section order inside the .rpt file. If sections
 * are added, removed or reordered in the layout, these indexes must be updated to match.
 */
namespace renrelio.vbecs.reports.PatientHistoryReport
{
	using System.ComponentModel;
	using CrystalDecisions.CrystalReports.Engine;
	
	
	public class PatientSpecialInstructionsHistory : ReportClass
	{
		public PatientSpecialInstructionsHistory()
		{
		}
		
		/// <summary>
		/// The setter discards writes, so this class always loads
		/// PatientSpecialInstructionsHistory.rpt.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "PatientSpecialInstructionsHistory.rpt";
			}
			set
			{
				// Do nothing
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section1
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[0]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section2
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[1]));
			}
		}
		
		/// <summary>
		/// Section6 reads position 2, not 6; the names follow the layout's section numbers rather
		/// than their order.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section6
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[2]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section3
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[3]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section10
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[4]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section7
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[5]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section4
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[6]));
			}
		}
		
		/// <summary>
		/// Position 7 is the highest read here, so the eight properties cover indexes 0 through 7.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section5
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[7]));
			}
		}
	}
}
