/*
 * Typed Crystal Reports class for the testing history layout, which has the most sections of these
 * classes after the transfusion reaction report. ResourceName names the embedded .rpt file to
 * load. Each SectionN property returns the entry at a fixed index in ReportDefinition.Sections,
 * cast to Section. The suffixes do not follow the indexes; for example, Section17 is index 6 and
 * Section13 is index 8. The indexes must be kept in step with the section order in the .rpt file.
 */
namespace renrelio.vbecs.reports.PatientHistoryReport
{
	using System.ComponentModel;
	using CrystalDecisions.CrystalReports.Engine;
	
	
	public class PatientTestingHistory : ReportClass
	{
		public PatientTestingHistory()
		{
		}
		
		/// <summary>
		/// Writes are ignored, so the class always loads PatientTestingHistory.rpt.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "PatientTestingHistory.rpt";
			}
			set
			{
				// Do nothing
			}
		}
		
		/// <summary>
		/// Browsable(false) hides the property from the designer's property grid, and Hidden stops
		/// designer serialization from writing it out. Every Section property here carries both
		/// attributes.
		/// </summary>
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
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section8
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[3]));
			}
		}
		
		/// <summary>
		/// Section10 maps to position 4, so reading it returns the fifth section in the layout.
		/// </summary>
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
		public Section Section3
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[5]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section17
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[6]));
			}
		}
		
		/// <summary>
		/// Section17 and Section18 are neighbours at positions 6 and 7; reading Section18 returns
		/// Sections[7].
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section18
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[7]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section13
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[8]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section11
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[9]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section9
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[10]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section7
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[11]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section4
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[12]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section5
		{
			get
			{
				// Index 13 is the last one read, giving fourteen properties over positions 0 to
				// 13.
				return ((Section)(this.ReportDefinition.Sections[13]));
			}
		}
	}
}
