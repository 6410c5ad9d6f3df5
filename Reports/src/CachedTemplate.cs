namespace renrelio.vbecs.reports
{
using System;
using System.Drawing;
using System.ComponentModel;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;

/// <summary>
/// Summary description for CachedTemplate.
/// <para><b>Remarks:</b></para>
/// <para>
/// The designer may run into problems if the class name includes underscore character(s).
/// </para> 
/// <para>
/// This cached report class can be instantiated via the Component Designer (if it appears in 
/// the ToolBox) or by dragging the corresponding CrystalReport1.cs file in the Solution Explorer 
/// onto a design surface. 
/// </para> 
/// <para>Note that CachedTemplate may not preserve all current property settings. 
/// In particular, report parameter values must be initialized at run time.
/// </para>
/// <para>
/// To create an instance of this report programmatically, write the following code:
/// </para>
/// <para> CachedTemplate cachedObj = new CachedTemplate();</para>
/// <para>
/// You can then use it just as you would an instance of the ReportDocument class, except that 
/// it will cache the report based on the auto-generated GetCustomizedCacheKey().
/// </para>
/// </summary>
[ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
public class CachedTemplate : System.ComponentModel.Component, ICachedReport
{
	public CachedTemplate()
	{
	}


	#region ICachedReport Members


	/// <summary>
	/// Always reports the template as cacheable. The setter throws away any value assigned, so
	/// caching cannot be turned off through this property.
	/// </summary>
	public virtual bool IsCacheable
	{
		get 
		{
			return true;
		}
		set 
		{
		}
	}

	/// <summary>
	/// Always false. Any value assigned is ignored.
	/// </summary>
	public virtual bool ShareDBLogonInfo
	{
		get
		{
			return false;
		}
		set 
		{
		}
	}

	/// <summary>
	/// Always the shared default from CachedReportConstants. Assigned values are ignored.
	/// </summary>
	public virtual TimeSpan CacheTimeOut
	{
		get
		{
			return CachedReportConstants.DEFAULT_TIMEOUT;
		}
		set 
		{
		}
	}

	/// <summary>
	/// Builds a new Template on every call. This component's Site is handed on, and it is null when
	/// the wrapper is not sited.
	/// </summary>
	public virtual ReportDocument CreateReport()
	{
		Template rpt = new Template();
		rpt.Site = Site;
		return rpt;
	}

	/// <summary>
	/// Always returns null. The request is never read.
	/// </summary>
	public virtual string GetCustomizedCacheKey(RequestContext request)
	{
		string key = null;
		return key;
	}
	 
	#endregion	
	
}

}
