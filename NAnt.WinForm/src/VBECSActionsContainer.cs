using System;
using System.Collections;
using System.Configuration;
using System.Xml;

namespace NAnt.WinForm
{
	/// <summary>
	/// The patch actions of the VBECSPatch config section, in their order there.
	/// </summary>
	public class VBECSActionsContainer
	{
		public PatchAction[] actions_;

		public VBECSActionsContainer(PatchAction[] actions)
		{
			actions_ = actions;
		}

		/// <summary>
		/// The actions that get a tab: enabled and not for administrators, in tab order.
		/// </summary>
		public PatchAction[] GetAllEnabledActions()
		{
			ArrayList enabled = new ArrayList();
			foreach (PatchAction action in actions_)
				if (action.Enabled && !action.Admin)
					enabled.Add(action);
			return (PatchAction[])enabled.ToArray(typeof(PatchAction));
		}
	}

	/// <summary>
	/// One patch action: a target of a build file, the values it asks for and the checkpoints its
	/// progress is shown by.
	/// </summary>
	public class PatchAction
	{
		public string ID;
		public string Name;
		public string BuildFile;
		public bool Enabled;
		public bool Admin;
		public GridProperty[] griditems;
		public CheckPoint[] checkpoints;
	}

	/// <summary>
	/// A value shown for information; the build gets it as property ID.
	/// </summary>
	public class GridProperty
	{
		public string ID;
		public string Name;
		public string Description;
		/// <summary>
		/// Null where the config gives none.
		/// </summary>
		public string Value;
		public bool FailOnEmpty;

		/// <summary>
		/// Information only: not passed to the build.
		/// </summary>
		public virtual bool InfoOnly
		{
			get { return true; }
		}
	}

	/// <summary>
	/// A value the user may edit, of a given type, optionally chosen from a '|'-separated list.
	/// </summary>
	public class EditableGridProperty : GridProperty
	{
		public string ValueType;
		public string Choices;

		public override bool InfoOnly
		{
			get { return false; }
		}
	}

	/// <summary>
	/// A step of an action, matched to a target of the build by ID.
	/// </summary>
	public class SubCheckPoint
	{
		public string ID;
		public string Name;
		public bool Processed;
	}

	/// <summary>
	/// A top-level step, with the steps reported while it runs.
	/// </summary>
	public class CheckPoint : SubCheckPoint
	{
		public SubCheckPoint[] SubPoints;
	}

	/// <summary>
	/// Reads the VBECSPatch section: &lt;action id name buildfile enabled admin&gt; elements holding
	/// &lt;property&gt; (information) and &lt;editableproperty type choices failonempty&gt; elements (id,
	/// name, description, value) and &lt;checkpoint id name&gt; elements with &lt;subcheckpoint id name&gt;.
	/// </summary>
	public class VBECSPatchSectionHandler : IConfigurationSectionHandler
	{
		public object Create(object parent, object configContext, XmlNode section)
		{
			ArrayList actions = new ArrayList();
			foreach (XmlElement actionElement in section.SelectNodes("action"))
			{
				PatchAction action = new PatchAction();
				action.ID = Required(actionElement, "id");
				action.Name = Required(actionElement, "name");
				action.BuildFile = Required(actionElement, "buildfile");
				action.Enabled = Flag(actionElement, "enabled", true);
				action.Admin = Flag(actionElement, "admin", false);

				ArrayList properties = new ArrayList();
				foreach (XmlElement propertyElement in actionElement.SelectNodes("property|editableproperty"))
				{
					GridProperty property;
					if (propertyElement.Name == "editableproperty")
					{
						EditableGridProperty editable = new EditableGridProperty();
						editable.ValueType = propertyElement.HasAttribute("type") ? propertyElement.GetAttribute("type") : "System.String";
						editable.Choices = propertyElement.HasAttribute("choices") ? propertyElement.GetAttribute("choices") : null;
						property = editable;
					}
					else
						property = new GridProperty();
					property.ID = Required(propertyElement, "id");
					property.Name = Required(propertyElement, "name");
					property.Description = propertyElement.GetAttribute("description");
					property.Value = propertyElement.HasAttribute("value") ? propertyElement.GetAttribute("value") : null;
					property.FailOnEmpty = Flag(propertyElement, "failonempty", false);
					properties.Add(property);
				}
				action.griditems = (GridProperty[])properties.ToArray(typeof(GridProperty));

				ArrayList checkPoints = new ArrayList();
				foreach (XmlElement checkPointElement in actionElement.SelectNodes("checkpoint"))
				{
					CheckPoint checkPoint = new CheckPoint();
					checkPoint.ID = Required(checkPointElement, "id");
					checkPoint.Name = Required(checkPointElement, "name");
					ArrayList subPoints = new ArrayList();
					foreach (XmlElement subPointElement in checkPointElement.SelectNodes("subcheckpoint"))
					{
						SubCheckPoint subPoint = new SubCheckPoint();
						subPoint.ID = Required(subPointElement, "id");
						subPoint.Name = Required(subPointElement, "name");
						subPoints.Add(subPoint);
					}
					checkPoint.SubPoints = (SubCheckPoint[])subPoints.ToArray(typeof(SubCheckPoint));
					checkPoints.Add(checkPoint);
				}
				action.checkpoints = (CheckPoint[])checkPoints.ToArray(typeof(CheckPoint));

				actions.Add(action);
			}
			return new VBECSActionsContainer((PatchAction[])actions.ToArray(typeof(PatchAction)));
		}

		private static string Required(XmlElement element, string name)
		{
			if (!element.HasAttribute(name))
				throw new ConfigurationErrorsException(String.Format("<{0}> needs the attribute '{1}'.", element.Name, name), element);
			return element.GetAttribute(name);
		}

		private static bool Flag(XmlElement element, string name, bool defaultValue)
		{
			return element.HasAttribute(name) ? XmlConvert.ToBoolean(element.GetAttribute(name)) : defaultValue;
		}
	}
}
