/*
 * Exposes the special-instructions history report as a designer component that implements
 * ICachedReport. A caller uses it to get a new report document and to read the report's caching
 * settings. CreateReport builds a new PatientSpecialInstructionsHistory on each call and passes on
 * this component's Site. The three caching properties return fixed values and discard anything
 * assigned to them.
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
	public class CachedPatientSpecialInstructionsHistory : Component, ICachedReport
	{
		public CachedPatientSpecialInstructionsHistory()
		{
		}
		
		/// <summary>
		/// Always reports true; the setter ignores the value, so caching cannot be switched off
		/// through this property.
		/// </summary>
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
		
		/// <summary>
		/// Copying Site gives the new report the same container context as this component; each
		/// call returns a separate report instance.
		/// </summary>
		public virtual ReportDocument CreateReport()
		{
			PatientSpecialInstructionsHistory rpt = new PatientSpecialInstructionsHistory();
			rpt.Site = this.Site;
			return rpt;
		}
		
		/// <summary>
		/// Returns null for every request, so no customized key is supplied.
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
