/*
 * Typed Crystal Reports class for the transfusion history layout. ResourceName tells the engine
 * which embedded .rpt file to load. Each SectionN property fetches ReportDefinition.Sections at a
 * hard-coded index and casts the result to Section. The numbers in the names differ from the
 * indexes; for example, Section10 is index 5 and Section12 is index 7. These properties therefore
 * stay correct only while the section order in the .rpt file stays the same.
 */
namespace renrelio.vbecs.reports.PatientHistoryReport
{
	using System.ComponentModel;
	using CrystalDecisions.CrystalReports.Engine;
	
	
	public class PatientTransfusionHistory : ReportClass
	{
		public PatientTransfusionHistory()
		{
		}
		
		/// <summary>
		/// The setter does nothing, so PatientTransfusionHistory.rpt is always the resource loaded.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "PatientTransfusionHistory.rpt";
			}
			set
			{
				// Do nothing
			}
		}
		
		/// <summary>
		/// Both attributes keep the property out of the designer's property grid and out of
		/// designer-generated serialization; the same pair is on every Section property below.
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
		public Section Section10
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
		
		/// <summary>
		/// Section12 reads position 7, after Section9 at 6.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section12
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[7]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section7
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[8]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section4
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[9]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section5
		{
			get
			{
				// Index 10 is the highest used, so the eleven properties cover positions 0 to 10.
				return ((Section)(this.ReportDefinition.Sections[10]));
			}
		}
	}
}
