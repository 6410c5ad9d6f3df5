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
	/// Cache entry point that creates PatientSpecimenHistory for report viewers on demand.
	/// </summary>
	[ToolboxBitmapAttribute(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
	public class CachedPatientSpecimenHistory : Component, ICachedReport
	{
		public CachedPatientSpecimenHistory()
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
		
		/// <summary>
		/// False keeps each cached report on its own database logon info; the setter ignores
		/// changes.
		/// </summary>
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
			// A new instance per call, sited like this component; nothing is reused between calls.
			PatientSpecimenHistory rpt = new PatientSpecimenHistory();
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
