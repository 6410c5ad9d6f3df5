/*
 * Shows a patient's display name and patient id side by side in a 24-pixel strip. Assigning
 * Patient refreshes both labels.
 */
using System.Windows.Forms;
using renrelio.vbecs.BOL;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// Shows the patient a screen works for: name and id.
	/// </summary>
	public class PatientDisplayPanel : BaseControl
	{
		private readonly Label _name = new Label();
		private readonly Label _id = new Label();
		private Patient _patient;

		public PatientDisplayPanel()
		{
			Height = 24;
			_name.SetBounds(0, 4, 300, 18);
			_id.SetBounds(310, 4, 150, 18);
			Controls.Add(_name);
			Controls.Add(_id);
		}

		public Patient Patient
		{
			get { return _patient; }
			set
			{
				_patient = value;
				// A null patient blanks both labels instead of leaving the previous patient's
				// text.
				_name.Text = value == null ? string.Empty : value.DisplayName;
				_id.Text = value == null ? string.Empty : value.DisplayPatientID;
			}
		}
	}
}
