/*
 * Pairs a report class bound to the embedded ExceptionReportCrossmatch.rpt resource with a
 * component that gives a report cache new instances of it. The report class adds typed accessors
 * for eight sections of the loaded definition, picked by position in ReportDefinition.Sections.
 * The cache component holds no state of its own: its getters return constants and its setters
 * ignore their values.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;

namespace renrelio.vbecs.reports.ExceptionReport
{
	public class ExceptionReportCrossmatch : ReportClass
	{
		public ExceptionReportCrossmatch()
		{
		}
		/// <summary>
		/// The setter discards its value, so the resource name cannot be redirected at run time.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "ExceptionReportCrossmatch.rpt";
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
		/// Property names do not follow index order: Section6 reads position 2, and Section3 below
		/// reads position 3.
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
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public Section Section3
		{
			get
			{
				return ReportDefinition.Sections[3];
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Section Section8
		{
			get
			{
				return ReportDefinition.Sections[4];
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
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
		/// Reads index 7, so the loaded definition must hold at least eight sections for this
		/// getter to succeed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public Section Section5
		{
			get
			{
				return ReportDefinition.Sections[7];
			}
		}
	}
	
    [ToolboxBitmapAttribute(typeof(ExportOptions), "report.bmp")]
	public class CachedExceptionReportCrossmatch : Component, ICachedReport
	{
		public CachedExceptionReportCrossmatch()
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

		/// <summary>
		/// Always false; assigning true changes nothing.
		/// </summary>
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
			ExceptionReportCrossmatch rpt = new ExceptionReportCrossmatch();
			// A null Site, as on a component not placed in a container, is copied over as null.
			rpt.Site = this.Site;
			return rpt;
		}

		/// <summary>
		/// The request is ignored and the result is always null.
		/// </summary>
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			string key = null;
			return key;
		}
	}
}
