using System.Windows.Forms;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// The entry of a unit id, typed or scanned from the unit's label.
	/// </summary>
	public class UnitIDTextbox : TextBox
	{
		/// <summary>
		/// True when the id was scanned: an ISBT 128 label's code begins with its data identifier
		/// "=", a Codabar label's is framed by the start and stop characters A to D.
		/// </summary>
		public bool Barcode
		{
			get
			{
				string text = Text.Trim();
				return text.StartsWith("=") ||
					(text.Length > 2 && "ABCDabcd".IndexOf(text[0]) >= 0 && "ABCDabcd".IndexOf(text[text.Length - 1]) >= 0 && char.IsDigit(text[1]));
			}
		}
	}
}
