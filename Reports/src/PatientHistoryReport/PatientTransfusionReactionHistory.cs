/*
 * Typed Crystal Reports class for the transfusion reaction history layout, which has the longest
 * section list of these report classes. ResourceName names the embedded .rpt file the engine
 * loads. Each SectionN property returns ReportDefinition.Sections at a fixed position, cast to
 * Section. The numeric suffixes run up to 21 but do not match positions, which go only up to 17.
 * Any reordering of sections in the .rpt file must be mirrored in these indexes, or a property
 * will return a different section than its name suggests.
 */
namespace renrelio.vbecs.reports.PatientHistoryReport
{
	using System.ComponentModel;
	using CrystalDecisions.CrystalReports.Engine;
	
	
	public class PatientTransfusionReactionHistory : ReportClass
	{
		public PatientTransfusionReactionHistory()
		{
		}
		
		/// <summary>
		/// Assignments are discarded, so the class always loads
		/// PatientTransfusionReactionHistory.rpt.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "PatientTransfusionReactionHistory.rpt";
			}
			set
			{
				// Do nothing
			}
		}
		
		/// <summary>
		/// Browsable(false) and Hidden serialization visibility keep each Section property out of
		/// the property grid and out of designer-generated code.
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
		
		/// <summary>
		/// Section12 sits at position 3, ahead of Section8 at 4, so the suffixes cannot be used to
		/// sort the sections.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section12
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[3]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section8
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[4]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section17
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
		public Section Section18
		{
			get
			{
				// Section18 is position 7, while Section17 is position 5 with Section9 between
				// them.
				return ((Section)(this.ReportDefinition.Sections[7]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section14
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[8]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section10
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[9]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section15
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[10]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section21
		{
			get
			{
				// Section21 is the largest suffix but reads position 11; for example, Section21
				// returns Sections[11], not Sections[21].
				return ((Section)(this.ReportDefinition.Sections[11]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section19
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[12]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section16
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[13]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section13
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[14]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section7
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[15]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section4
		{
			get
			{
				return ((Section)(this.ReportDefinition.Sections[16]));
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section5
		{
			get
			{
				// Position 17 is the last index read, so the eighteen properties cover indexes 0
				// through 17 and need at least eighteen sections in the layout.
				return ((Section)(this.ReportDefinition.Sections[17]));
			}
		}
	}
}
