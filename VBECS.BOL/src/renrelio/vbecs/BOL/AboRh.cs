using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// An ABO group with its Rh type.
	/// </summary>
	public class AboRh
	{
		public AboRh(ABO abo, RH rh)
		{
			Abo = abo;
			RH = rh;
		}

		public ABO Abo { get; private set; }

		public RH RH { get; private set; }

		/// <summary>The group and type as VBECS shows them, for example "A Pos" or "O Neg".</summary>
		public string AboRHText
		{
			get
			{
				string abo = Abo == ABO.NA ? string.Empty : Abo.ToString();
				string rh = RH == RH.Positive ? "Pos" : RH == RH.Negative ? "Neg" : RH == RH.Inconclusive ? "Inconclusive" : string.Empty;
				return (abo + " " + rh).Trim();
			}
		}
	}
}
