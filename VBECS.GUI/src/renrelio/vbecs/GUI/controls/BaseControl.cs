using System.Windows.Forms;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// Base of the VBECS user controls: VBECS's font.
	/// </summary>
	public class BaseControl : UserControl
	{
		public BaseControl()
		{
			Font = new System.Drawing.Font("Arial", 8.25f);
		}
	}
}
