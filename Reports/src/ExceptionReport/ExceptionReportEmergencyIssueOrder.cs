/*
 * Wraps the embedded ExceptionReportEmergencyIssueOrder.rpt resource in a typed report class and
 * supplies a component through which a report cache can build it. Eight section getters map fixed
 * positions 0 through 7 of ReportDefinition.Sections. The cache component is stateless:
 * CreateReport makes a new report on each call and copies this component's Site onto it.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;

namespace renrelio.vbecs.reports.ExceptionReport
{
	public class ExceptionReportEmergencyIssueOrder : ReportClass
	{
		public ExceptionReportEmergencyIssueOrder()
		{
		}
		/// <summary>
		/// Hard-coded name; the empty setter means assignments are silently dropped.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "ExceptionReportEmergencyIssueOrder.rpt";
			}
			set
			{
				// do nothing
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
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
		
		/// <summary>
		/// Section9 maps to index 4, for example, so a property's number says nothing about its
		/// position.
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
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public Section Section4
		{
			get
			{
				return ReportDefinition.Sections[6];
			}
		}
		
		/// <summary>
		/// The last getter reads index 7, so the definition must contain at least eight sections.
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
	public class CachedExceptionReportEmergencyIssueOrder : Component, ICachedReport
	{
		public CachedExceptionReportEmergencyIssueOrder()
		{
		}
		/// <summary>
		/// Always true; the setter body is empty, so setting false has no effect.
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
				// The timeout comes from CachedReportConstants.DEFAULT_TIMEOUT and cannot be
				// changed per instance.
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
				// do nothing
			}
		}

		public virtual ReportDocument CreateReport()
		{
			// Each call builds a separate report object, so callers never share one instance
			// through this method.
			ExceptionReportEmergencyIssueOrder rpt = new ExceptionReportEmergencyIssueOrder();
			rpt.Site = this.Site;
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// Returns null for any request, including a null one, since the argument is never
			// read.
			string key = null;
			return key;
		}
	}
}
