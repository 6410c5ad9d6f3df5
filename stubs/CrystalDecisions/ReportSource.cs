// Stand-in for Crystal Reports' report caching contract (CrystalDecisions.ReportSource).
using System;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.ReportSource
{
	/// <summary>
	/// A component that creates its report on demand and says how it may be cached.
	/// </summary>
	public interface ICachedReport
	{
		bool IsCacheable { get; set; }
		bool ShareDBLogonInfo { get; set; }
		TimeSpan CacheTimeOut { get; set; }
		ReportDocument CreateReport();
		string GetCustomizedCacheKey(RequestContext request);
	}

	public class CachedReportConstants
	{
		/// <summary>
		/// How long a cached report is kept.
		/// </summary>
		public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(48);
	}
}
