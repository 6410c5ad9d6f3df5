/*
 * Component that gives a report cache new ExceptionReportCautionTagBTRFPrinting instances through
 * CreateReport, passing along this component's Site. Its getters return fixed settings: cacheable,
 * no shared database logon, and the default timeout. Their setters throw away any assigned value.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;

namespace renrelio.vbecs.reports.ExceptionReport
{
	[ToolboxBitmapAttribute(typeof(ExportOptions), "report.bmp")]
	public class CachedExceptionReportCautionTagBTRFPrinting : Component, ICachedReport
	{
		public CachedExceptionReportCautionTagBTRFPrinting()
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
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
				// do nothing
			}
		}

		public virtual ReportDocument CreateReport()
		{
			ExceptionReportCautionTagBTRFPrinting rpt = new ExceptionReportCautionTagBTRFPrinting();
			rpt.Site = this.Site;
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// No key is built from the request, so every call returns null.
			string key = null;
			return key;
		}
	}
}
