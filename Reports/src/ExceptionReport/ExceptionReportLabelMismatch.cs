/*
 * Binds the embedded ExceptionReportLabelMismatch.rpt resource to a typed report class and exposes
 * that class to a report cache through a companion component. The report class returns eight
 * sections by fixed position in ReportDefinition.Sections. The companion answers cache settings
 * with constants, drops any values written to it, and creates a new report, carrying over its own
 * Site, on each CreateReport call.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;

namespace renrelio.vbecs.reports.ExceptionReport
{
	public class ExceptionReportLabelMismatch : ReportClass
	{
		public ExceptionReportLabelMismatch()
		{
		}
		/// <summary>
		/// Returns the .rpt resource name; assignments are discarded by the empty setter.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "ExceptionReportLabelMismatch.rpt";
			}
			set
			{
				// do nothing
			}
		}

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
		
		/// <summary>
		/// Section6 maps to index 2, the first place where a name's number and its position part
		/// ways.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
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
		/// <summary>
		/// Section9 is index 4 in this report's section list.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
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
		
		/// <summary>
		/// Reads index 7, so fewer than eight sections in the definition would make this getter
		/// fail.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section5
		{
			get
			{
				return ReportDefinition.Sections[7];
			}
		}
	}
	
    [ToolboxBitmapAttribute(typeof(ExportOptions), "report.bmp")]
	public class CachedExceptionReportLabelMismatch : Component, ICachedReport
	{
		public CachedExceptionReportLabelMismatch()
		{
		}
		/// <summary>
		/// Always reports true; the setter ignores false.
		/// </summary>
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
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
				// do nothing
			}
		}

		public virtual ReportDocument CreateReport()
		{
			ExceptionReportLabelMismatch rpt = new ExceptionReportLabelMismatch();
			// Copies this component's Site, which may be null when it has no container, onto the
			// new report.
			rpt.Site = this.Site;
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// Returns null for every request without reading it.
			string key = null;
			return key;
		}
	}
}
