/*
 * Defines the ExceptionReportElectronicTransfusion report, bound to an embedded .rpt resource of
 * the same name, and a cache component that builds new copies of it. The report exposes seven
 * section accessors, covering indices 0 through 6 of ReportDefinition.Sections. The cache
 * component answers the cache's questions with fixed values and ignores every setter call.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;

namespace renrelio.vbecs.reports.ExceptionReport
{
	public class ExceptionReportElectronicTransfusion : ReportClass
	{
		public ExceptionReportElectronicTransfusion()
		{
		}
		public override string ResourceName
		{
			get
			{
				return "ExceptionReportElectronicTransfusion.rpt";
			}
			set
			{
				// do nothing
			}
		}
		
		
		
		/// <summary>
		/// Browsable(false) keeps the section out of the property grid. Content serialization makes
		/// the designer write out the section's own properties rather than a reference to it.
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
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public Section Section2
		{
			get
			{
				return ReportDefinition.Sections[1];
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section6
		{
			get
			{
				return ReportDefinition.Sections[2];
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public Section Section3
		{
			get
			{
				return ReportDefinition.Sections[3];
			}
		}
		
		/// <summary>
		/// Section7 sits at position 4 here, because the names do not follow index order. Check
		/// each getter's index before relying on a name.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public Section Section7
		{
			get
			{
				return ReportDefinition.Sections[4];
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public Section Section4
		{
			get
			{
				return ReportDefinition.Sections[5];
			}
		}
		
		/// <summary>
		/// Index 6 is the highest used in this report, so the definition needs at least seven
		/// sections.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section5
		{
			get
			{
				return ReportDefinition.Sections[6];
			}
		}
	}
	
    /// <summary>
    /// ToolboxBitmap takes the report.bmp icon from the assembly that defines ExportOptions.
    /// </summary>
    [ToolboxBitmapAttribute(typeof(ExportOptions), "report.bmp")]
	public class CachedExceptionReportElectronicTransfusion : Component, ICachedReport
	{
		public CachedExceptionReportElectronicTransfusion()
		{
		}
		public virtual bool IsCacheable
		{
			get
			{
				return true;
			}
			set
			{
				// do nothing
			}
		}

		public virtual bool ShareDBLogonInfo
		{
			get
			{
				return false;
			}
			set
			{
				// do nothing
			}
		}

		public virtual TimeSpan CacheTimeOut
		{
			get
			{
				// Returns the shared default; a value assigned through the setter is never stored.
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
				// do nothing
			}
		}

		public virtual ReportDocument CreateReport()
		{
			ExceptionReportElectronicTransfusion rpt = new ExceptionReportElectronicTransfusion();
			// Gives the new report the same design-time site as this component before it is handed
			// to the caller.
			rpt.Site = this.Site;
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// No request-specific key; null comes back every time.
			string key = null;
			return key;
		}
	}
}
