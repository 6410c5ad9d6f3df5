// Stand-in for Crystal Reports' report engine (CrystalDecisions.CrystalReports.Engine): a report
// document that holds its layout's sections and parameter fields and the data it is bound to. It
// reads no .rpt layout and renders nothing.
using System.Collections.Generic;
using System.ComponentModel;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	/// <summary>
	/// A report: its layout (by resource name), its definitions and its data source.
	/// </summary>
	public class ReportDocument : Component
	{
		private readonly ReportDefinition _reportDefinition = new ReportDefinition();
		private readonly DataDefinition _dataDefinition = new DataDefinition();
		private string _resourceName;
		private object _dataSource;

		/// <summary>
		/// Name of the embedded layout the report is made from.
		/// </summary>
		public virtual string ResourceName
		{
			get { return _resourceName; }
			set { _resourceName = value; }
		}

		public ReportDefinition ReportDefinition
		{
			get { return _reportDefinition; }
		}

		public DataDefinition DataDefinition
		{
			get { return _dataDefinition; }
		}

		/// <summary>
		/// The data the report shows (a DataSet or DataTable).
		/// </summary>
		public object DataSource
		{
			get { return _dataSource; }
		}

		public void SetDataSource(object dataSource)
		{
			_dataSource = dataSource;
		}
	}

	/// <summary>
	/// A report class made by the report designer.
	/// </summary>
	public class ReportClass : ReportDocument
	{
	}

	/// <summary>
	/// The layout's sections, by position.
	/// </summary>
	public class ReportDefinition
	{
		private readonly List<Section> _sections = new List<Section>();

		public List<Section> Sections
		{
			get { return _sections; }
		}
	}

	/// <summary>
	/// One band of the layout.
	/// </summary>
	public class Section
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// The layout's parameter fields, by position.
	/// </summary>
	public class DataDefinition
	{
		private readonly List<IParameterField> _parameterFields = new List<IParameterField>();

		public List<IParameterField> ParameterFields
		{
			get { return _parameterFields; }
		}
	}
}
