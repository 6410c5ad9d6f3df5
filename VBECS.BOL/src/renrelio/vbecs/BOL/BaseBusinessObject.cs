using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Base of the business objects: new and dirty flags, the row version, and the broken rules
	/// that tell whether the object may be saved. A form's rule set starts with the rules that
	/// BrokenRules.xml lists broken; after that a rule is broken or not as its setter finds. The
	/// object is valid while no rule is broken.
	/// </summary>
	public abstract class BaseBusinessObject
	{
		private static readonly XmlDocument _ruleDefinitions = LoadRuleDefinitions();

		private readonly Hashtable _brokenRules = new Hashtable();
		private bool _isNew;
		private bool _isDirty;

		/// <summary>
		/// Raised when the object becomes valid (its last broken rule is kept).
		/// </summary>
		public event EventHandler Valid;

		/// <summary>
		/// Raised when the object becomes invalid (a rule breaks).
		/// </summary>
		public event EventHandler Invalid;

		public event EventHandler IsDirtyChanged;

		/// <summary>
		/// The form and rule set the rules are checked for.
		/// </summary>
		protected string BrokenRulesFormName { get; private set; }

		protected string BrokenRulesRuleSet { get; private set; }

		/// <summary>
		/// Starts the rules of the form's rule set afresh, with the rules BrokenRules.xml lists
		/// for it broken.
		/// </summary>
		public virtual void SetInitialBrokenRules(string formName, string ruleSet)
		{
			BrokenRulesFormName = formName;
			BrokenRulesRuleSet = ruleSet;
			bool wasValid = IsValid;
			_brokenRules.Clear();
			foreach (XmlElement rule in _ruleDefinitions.SelectNodes(String.Format("/BrokenRules/Form[@name='{0}']/RuleSet[@name='{1}']/Rule", formName, ruleSet)))
			{
				_brokenRules[rule.GetAttribute("name")] = rule.InnerText;
			}
			OnValidityChanged(wasValid);
		}

		/// <summary>
		/// Marks the rule broken or kept and gives back whether it is broken.
		/// </summary>
		public bool RuleBroken(string ruleName, bool isBroken)
		{
			bool wasValid = IsValid;
			if (!isBroken)
				_brokenRules.Remove(ruleName);
			else if (!_brokenRules.ContainsKey(ruleName))
				_brokenRules[ruleName] = RuleText(ruleName);
			OnValidityChanged(wasValid);
			return isBroken;
		}

		private void OnValidityChanged(bool wasValid)
		{
			EventHandler handler = IsValid ? Valid : Invalid;
			if (IsValid != wasValid && handler != null)
				handler(this, EventArgs.Empty);
		}

		public int BrokenRulesCount
		{
			get { return _brokenRules.Count; }
		}

		/// <summary>
		/// The texts of the broken rules, one line each: a rule's text in BrokenRules.xml, or its
		/// name spelt out in words.
		/// </summary>
		public string GetBrokenRulesMessage(string formName)
		{
			ArrayList texts = new ArrayList(_brokenRules.Values);
			texts.Sort();
			StringBuilder message = new StringBuilder();
			foreach (string text in texts)
			{
				message.Append(text).Append(Environment.NewLine);
			}
			return message.ToString();
		}

		/// <summary>
		/// The text of the one rule where it is broken; empty where it is kept.
		/// </summary>
		public string GetSingleBrokenRuleMessage(string formName, string ruleName)
		{
			return _brokenRules.ContainsKey(ruleName) ? (string)_brokenRules[ruleName] : String.Empty;
		}

		private string RuleText(string ruleName)
		{
			XmlNode rule = _ruleDefinitions.SelectSingleNode(String.Format("/BrokenRules/Form[@name='{0}']/RuleSet[@name='{1}']/Rule[@name='{2}']", BrokenRulesFormName, BrokenRulesRuleSet, ruleName));
			return rule == null ? Utility.ParseStringwithSpaces(ruleName) : rule.InnerText;
		}

		private static XmlDocument LoadRuleDefinitions()
		{
			XmlDocument definitions = new XmlDocument();
			using (Stream stream = typeof(BaseBusinessObject).Assembly.GetManifestResourceStream("renrelio.vbecs.BOL.BrokenRules.xml"))
			{
				definitions.Load(stream);
			}
			return definitions;
		}

		public bool IsValid
		{
			get { return _brokenRules.Count == 0; }
		}

		public virtual bool IsNew
		{
			get { return _isNew; }
			set { _isNew = value; }
		}

		public virtual bool IsDirty
		{
			get { return _isDirty; }
			set
			{
				bool changed = _isDirty != value;
				_isDirty = value;
				if (changed && IsDirtyChanged != null)
					IsDirtyChanged(this, EventArgs.Empty);
			}
		}

		public byte[] RowVersion { get; set; }

		public DateTime LastUpdateDate { get; set; }

		public string LastUpdateUser { get; set; }

		/// <summary>
		/// The user's remarks on the object.
		/// </summary>
		public virtual string Comments { get; set; } = String.Empty;

		/// <summary>
		/// Sets the object's values from the row.
		/// </summary>
		protected abstract void LoadFromDataRow(DataRow dtRow);

		/// <summary>
		/// Writes the object's values into the row and gives it back.
		/// </summary>
		public abstract DataRow LoadDataRowFromThis(DataRow dtRow);
	}
}
