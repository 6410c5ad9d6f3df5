namespace renrelio.vbecs.reports.PatientHistoryReport
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using CrystalDecisions;
	using CrystalDecisions.Shared;
	using CrystalDecisions.ReportSource;
	using CrystalDecisions.CrystalReports.Engine;

	/// <summary>
	/// Cache wrapper that creates PatientTestingHistory on demand for report viewers.
	/// </summary>
	[ToolboxBitmapAttribute(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
	public class CachedPatientTestingHistory : Component, ICachedReport
	{
		public CachedPatientTestingHistory()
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
				//do nothing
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
				//do nothing
			}
		}
		
		/// <summary>
		/// Always the shared CachedReportConstants.DEFAULT_TIMEOUT; a value assigned here is
		/// discarded.
		/// </summary>
		public virtual TimeSpan CacheTimeOut
		{
			get
			{
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
				//do nothing
			}
		}
		
		public virtual ReportDocument CreateReport()
		{
			// Built fresh on every call and given this component's Site.
			PatientTestingHistory rpt = new PatientTestingHistory();
			rpt.Site = this.Site;
			return rpt;
		}
		
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			String key = null;
			//By default ReportName is used to uniquely identify reports but you can change 
			//the behavior by customizing the cachekey
			return key;
		}
	}
}
