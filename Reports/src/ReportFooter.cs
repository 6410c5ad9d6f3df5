namespace renrelio.vbecs.reports
{
using System.ComponentModel;
using CrystalDecisions;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

/// <summary>
/// Summary description for ReportFooter.
/// </summary>
public class ReportFooter : ReportClass
{
	/// <summary>
	/// Adds nothing to the base constructor. The report definition is found through ResourceName.
	/// </summary>
	public ReportFooter() : base()
	{
	}

	/// <summary>
	/// Fixed to "ReportFooter.rpt". It must match the name of the report file built into the
	/// assembly. Any value assigned is ignored, so the name cannot be changed at run time.
	/// </summary>
	public override string ResourceName 
	{
		get
		{
			return "ReportFooter.rpt";
		}
		set
		{
			// do nothing
		}
	}



	#region Sections



	/// <summary>
	/// This is strongly typed property (rather than using Item property of the sections for example)
	/// to allow Component Designer to be aware of properties for code generation at design time.
	/// </summary>
	
	/// <summary>
	/// Sections
	/// </summary>
	[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public CrystalDecisions.CrystalReports.Engine.Section Section1
	{
		get 
		{ 
			// Sections are looked up by position, not by name. Section1 to Section5 therefore
			// depend on ReportFooter.rpt keeping its sections in their designed order. Moving or
			// inserting a section in the designer changes which section each property returns.
			return (CrystalDecisions.CrystalReports.Engine.Section)ReportDefinition.Sections[0]; 
		}
	}

	/// <summary>
	/// This is strongly typed property (rather than using Item property of the sections for example)
	/// to allow Component Designer to be aware of properties for code generation at design time.
	/// </summary>
	
	/// <summary>
	/// Sections
	/// </summary>
	[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public CrystalDecisions.CrystalReports.Engine.Section Section2
	{
		get 
		{ 
			return (CrystalDecisions.CrystalReports.Engine.Section)ReportDefinition.Sections[1]; 
		}
	}

	/// <summary>
	/// This is strongly typed property (rather than using Item property of the sections for example)
	/// to allow Component Designer to be aware of properties for code generation at design time.
	/// </summary>
	
	/// <summary>
	/// Sections
	/// </summary>
	[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public CrystalDecisions.CrystalReports.Engine.Section Section3
	{
		get 
		{ 
			return (CrystalDecisions.CrystalReports.Engine.Section)ReportDefinition.Sections[2]; 
		}
	}

	/// <summary>
	/// This is strongly typed property (rather than using Item property of the sections for example)
	/// to allow Component Designer to be aware of properties for code generation at design time.
	/// </summary>
	
	/// <summary>
	/// Sections
	/// </summary>
	[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public CrystalDecisions.CrystalReports.Engine.Section Section4
	{
		get 
		{ 
			return (CrystalDecisions.CrystalReports.Engine.Section)ReportDefinition.Sections[3]; 
		}
	}

	/// <summary>
	/// This is strongly typed property (rather than using Item property of the sections for example)
	/// to allow Component Designer to be aware of properties for code generation at design time.
	/// </summary>
	
	/// <summary>
	/// Sections
	/// </summary>
	[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public CrystalDecisions.CrystalReports.Engine.Section Section5
	{
		get 
		{ 
			// Index 4 is the highest index read here. If ReportFooter.rpt has fewer than five
			// sections, reading this property fails.
			return (CrystalDecisions.CrystalReports.Engine.Section)ReportDefinition.Sections[4]; 
		}
	}



	#endregion

}

}
