/*
 * Binds a Crystal Reports report class to the embedded ExceptionReportCautionTagBTRFPrinting.rpt
 * resource by name and gives typed access to its sections. Each section property reads
 * ReportDefinition.Sections by a fixed position, so the properties hold nothing of their own and
 * always reflect the loaded report definition.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;

namespace renrelio.vbecs.reports.ExceptionReport
{
	/// <summary>
	/// Report bound to the embedded ExceptionReportCautionTagBTRFPrinting.rpt, with eight sections exposed by
	/// position.
	/// </summary>
	public class ExceptionReportCautionTagBTRFPrinting : ReportClass
	{
		public ExceptionReportCautionTagBTRFPrinting()
		{
		}
		/// <summary>
		/// The getter returns a fixed resource name, and the setter ignores any assignment, so the
		/// report always loads the same embedded resource.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "ExceptionReportCautionTagBTRFPrinting.rpt";
			}
			set
			{
				// do nothing
			}
		}
		/// <summary>
		/// Browsable(false) hides the section from property grids, and Content has the designer
		/// serialize the section's contents rather than the reference.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section1
		{
			get
			{
				return ReportDefinition.Sections[0];
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section2
		{
			get
			{
				return ReportDefinition.Sections[1];
			}
		}
		
		/// <summary>
		/// The names don't follow the positions: Section6 reads position 2, Section3 position 3,
		/// Section9 position 4, Section7 position 5.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section6
		{
			get
			{
				return ReportDefinition.Sections[2];
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section3
		{
			get
			{
				return ReportDefinition.Sections[3];
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section9
		{
			get
			{
				return ReportDefinition.Sections[4];
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section7
		{
			get
			{
				return ReportDefinition.Sections[5];
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section4
		{
			get
			{
				return ReportDefinition.Sections[6];
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section5
		{
			get
			{
				// Position 7 is the last of the eight sections this class exposes.
				return ReportDefinition.Sections[7];
			}
		}
	}
}
