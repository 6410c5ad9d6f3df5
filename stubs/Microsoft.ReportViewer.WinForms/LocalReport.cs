// Stand-in for Report Viewer's local report (Microsoft.Reporting.WinForms): it keeps the data
// sources and subreport definitions it is given, asks for each subreport's data through its
// SubreportProcessing event, and renders no page (it reads no layout). It is not Report Viewer.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Microsoft.Reporting.WinForms
{
	/// <summary>
	/// A named data source of a report: a DataTable (or other list) under the name the layout uses.
	/// </summary>
	public sealed class ReportDataSource
	{
		public string Name { get; set; }

		public object Value { get; set; }
	}

	/// <summary>
	/// The data sources of a report.
	/// </summary>
	public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
	{
	}

	/// <summary>
	/// What the report asks of a subreport's data: the subreport's path, the data sources its
	/// definition names, and the collection its data goes into.
	/// </summary>
	public class SubreportProcessingEventArgs : EventArgs
	{
		private readonly IList<string> _dataSourceNames;
		private readonly ReportDataSourceCollection _dataSources = new ReportDataSourceCollection();

		public SubreportProcessingEventArgs(string reportPath, IList<string> dataSourceNames)
		{
			ReportPath = reportPath;
			_dataSourceNames = dataSourceNames;
		}

		public string ReportPath { get; private set; }

		public IList<string> DataSourceNames
		{
			get { return _dataSourceNames; }
		}

		public ReportDataSourceCollection DataSources
		{
			get { return _dataSources; }
		}
	}

	public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

	/// <summary>
	/// Creates the stream a rendered page goes into.
	/// </summary>
	public delegate Stream CreateStreamCallback(string name, string extension, System.Text.Encoding encoding, string mimeType, bool willSeek);

	/// <summary>
	/// A report processed on this machine from a definition and its data sources.
	/// </summary>
	public sealed class LocalReport
	{
		private readonly ReportDataSourceCollection _dataSources = new ReportDataSourceCollection();
		private readonly Dictionary<string, Stream> _subreportDefinitions = new Dictionary<string, Stream>();

		public event SubreportProcessingEventHandler SubreportProcessing;

		public ReportDataSourceCollection DataSources
		{
			get { return _dataSources; }
		}

		/// <summary>
		/// Takes the report's layout, which this stand-in does not read.
		/// </summary>
		public void LoadReportDefinition(Stream reportDefinition)
		{
		}

		public void LoadSubreportDefinition(string reportName, Stream reportDefinition)
		{
			_subreportDefinitions[reportName] = reportDefinition;
		}

		/// <summary>
		/// Processes the report: each subreport's data is asked for (under the subreport's name
		/// and a data source of that name plus "DataSet"). No layout is read, so no page is
		/// rendered, no stream created and no warning given.
		/// </summary>
		public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
		{
			warnings = new Warning[0];
			foreach (string subreport in _subreportDefinitions.Keys)
			{
				if (SubreportProcessing != null)
					SubreportProcessing(this, new SubreportProcessingEventArgs(subreport, new[] { subreport + "DataSet" }));
			}
		}
	}

	/// <summary>
	/// A warning of a report's processing (its details are not read here).
	/// </summary>
	public sealed class Warning
	{
	}
}
