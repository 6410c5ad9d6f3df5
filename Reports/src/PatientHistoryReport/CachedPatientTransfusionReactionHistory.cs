/*
 * Exposes the transfusion reaction history report as an ICachedReport component so a caller can
 * request a fresh report document. CreateReport builds a new PatientTransfusionReactionHistory
 * each time and copies this component's Site onto it. The caching settings are hard-coded, and
 * their setters are empty, so assignments change nothing.
 */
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

	[ToolboxBitmapAttribute(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
	public class CachedPatientTransfusionReactionHistory : Component, ICachedReport
	{
		public CachedPatientTransfusionReactionHistory()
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
		/// Returns the shared CachedReportConstants.DEFAULT_TIMEOUT; a value passed to the setter
		/// is discarded.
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
			PatientTransfusionReactionHistory rpt = new PatientTransfusionReactionHistory();
			rpt.Site = this.Site;
			return rpt;
		}
		
		/// <summary>
		/// The key is never set before returning, so the result is null for every request.
		/// </summary>
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			String key = null;
			//By default ReportName is used to uniquely identify reports but you can change 
			//the behavior by customizing the cachekey
			return key;
		}
	}
}
