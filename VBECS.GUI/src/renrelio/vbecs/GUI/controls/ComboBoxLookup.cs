using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// A combo box that selects the first item starting with what is typed; keys typed within
	/// Interval milliseconds of each other make one search text.
	/// </summary>
	public class ComboBoxLookup : ComboBox
	{
		private string _typed = string.Empty;
		private DateTime _lastKey = DateTime.MinValue;

		public ComboBoxLookup()
		{
			Interval = 1000;
			LookupEnabled = true;
		}

		public ComboBoxLookup(IContainer container) : this()
		{
			container.Add(this);
		}

		/// <summary>
		/// Milliseconds after which a key starts a new search text.
		/// </summary>
		public int Interval { get; set; }

		/// <summary>
		/// False turns the lookup off: the box then behaves as a plain combo box.
		/// </summary>
		public bool LookupEnabled { get; set; }

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!LookupEnabled || e.Handled || char.IsControl(e.KeyChar))
				return;

			DateTime now = DateTime.Now;
			_typed = (now - _lastKey).TotalMilliseconds > Interval ? e.KeyChar.ToString() : _typed + e.KeyChar;
			_lastKey = now;
			int index = FindString(_typed);
			if (index >= 0)
			{
				SelectedIndex = index;
				e.Handled = true;
			}
		}
	}
}
