// Stand-in for Crystal Reports' shared types (CrystalDecisions.Shared), with only what the
// project names.
namespace CrystalDecisions.Shared
{
	/// <summary>
	/// A report parameter: its name and the value given to it.
	/// </summary>
	public interface IParameterField
	{
		string Name { get; }
		object CurrentValue { get; set; }
	}

	/// <summary>
	/// How a report is exported; the report classes name it for their toolbox bitmap.
	/// </summary>
	public class ExportOptions
	{
	}

	/// <summary>
	/// The request a cached report is built for.
	/// </summary>
	public class RequestContext
	{
	}
}
