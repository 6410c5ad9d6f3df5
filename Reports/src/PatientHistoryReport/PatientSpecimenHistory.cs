/*
 * Typed Crystal Reports class for the specimen history layout. ResourceName names the embedded
 * .rpt file the engine loads. Each SectionN property fetches ReportDefinition.Sections at a fixed
 * index and casts it to Section. The numeric suffixes are not positions: Section8 is index 3 and
 * Section11 is index 5. Any change to the section order in the .rpt file therefore needs matching
 * changes to the indexes.
 */
namespace renrelio.vbecs.reports.PatientHistoryReport
{
	using System.ComponentModel;
	using CrystalDecisions.CrystalReports.Engine;
	
	
	public class PatientSpecimenHistory : ReportClass
	{
		public PatientSpecimenHistory()
		{
		}
		
		/// <summary>
		/// The setter is empty, so this class always loads PatientSpecimenHistory.rpt whatever is
		/// assigned.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "PatientSpecimenHistory.rpt";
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
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section6
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[2]));
			}
		}
		
		/// <summary>
		/// Section8 sits at position 3, between Section6 at 2 and Section3 at 4.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section8
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[3]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section3
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[4]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section11
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[5]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section9
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[6]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section7
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[7]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section4
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[8]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section5
		{
			get
			{
				// Index 9 is the highest used, so all ten properties resolve only if the layout
				// has at least ten sections.
				return ((Section)(this.ReportDefinition.Sections[9]));
			}
		}
	}
}
