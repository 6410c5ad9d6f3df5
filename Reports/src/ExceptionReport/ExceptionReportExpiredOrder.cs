/*
 * Connects the embedded ExceptionReportExpiredOrder.rpt resource to a typed report class and to a
 * component a report cache uses to create it. The report class exposes eight sections by position
 * in ReportDefinition.Sections, under names that run out of numeric order. The cache component
 * returns fixed answers: cacheable, no shared database logon, default timeout, and no custom key.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;

namespace renrelio.vbecs.reports.ExceptionReport
{
	public class ExceptionReportExpiredOrder : ReportClass
	{
		public ExceptionReportExpiredOrder()
		{
		}
		/// <summary>
		/// Names the .rpt resource the report loads; writes through the setter are ignored.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "ExceptionReportExpiredOrder.rpt";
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
		/// Section6 returns position 2, not 6; names and indices differ from Section6 onward.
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
		
		/// <summary>
		/// Here Section9 is position 4 in the definition's section list.
		/// </summary>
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
		
		/// <summary>
		/// Uses index 7, the last one, which requires a definition with at least eight sections.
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
	public class CachedExceptionReportExpiredOrder : Component, ICachedReport
	{
		public CachedExceptionReportExpiredOrder()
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
		/// Always false, even after a caller assigns true.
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
			// A new report is created per call; the component's Site, possibly null, is copied
			// onto it.
			ExceptionReportExpiredOrder rpt = new ExceptionReportExpiredOrder();
			rpt.Site = this.Site;
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// The request argument is unused, so the key is always null.
			string key = null;
			return key;
		}
	}
}
