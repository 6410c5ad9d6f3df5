/*
 * Exposes the transfusion history report as an ICachedReport component. A caller uses it to obtain
 * a new report document and read fixed caching settings. CreateReport creates a new
 * PatientTransfusionHistory per call and passes on this component's Site. IsCacheable,
 * ShareDBLogonInfo and CacheTimeOut return constants and ignore writes.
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
	public class CachedPatientTransfusionHistory : Component, ICachedReport
	{
		public CachedPatientTransfusionHistory()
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
		/// Always false; the setter drops the assigned value, so logon-info sharing stays off.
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
			PatientTransfusionHistory rpt = new PatientTransfusionHistory();
			rpt.Site = this.Site;
			return rpt;
		}
		
		/// <summary>
		/// Every request gets a null key here, whatever the request holds.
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
