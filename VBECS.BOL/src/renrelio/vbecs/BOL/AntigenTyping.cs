using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The interpretation of antigen typing and weak D results, from the reactions typed per
	/// phase: 1 to 4, W (weak), F (mixed field), M (microscopic) and H (hemolysis) are positive,
	/// 0 and R (rouleaux) negative, X not tested. Interpretations: P (positive), N (negative),
	/// I (inconclusive), X (a required phase not read), or empty when no interpretation can be
	/// given (nothing typed, or a code that is not a reaction).
	/// </summary>
	public class AntigenTyping
	{
		private const string Positive = "1234WFMH";
		private const string Negative = "0R";

		/// <summary>
		/// The interpretation of a phenotype row (columns IS, RT, 37, AHG, CC and
		/// ReactivityPhaseCode): IS reads IS; RT reads IS and RT; 37 reads IS and 37; AHG reads
		/// AHG, whose negative is valid only with positive check cells (CC); any other phase
		/// reads every column typed.
		/// </summary>
		public static string InterpretPhenotypeResults(DataRow dr)
		{
			string[] columns;
			switch (dr.IsNull("ReactivityPhaseCode") ? 0 : Convert.ToInt32(dr["ReactivityPhaseCode"]))
			{
				case (int)ReactivityPhase.IS: columns = new[] { "IS" }; break;
				case (int)ReactivityPhase.RoomTemperature: columns = new[] { "IS", "RT" }; break;
				case (int)ReactivityPhase.ThirtyseventhC: columns = new[] { "IS", "37" }; break;
				case (int)ReactivityPhase.AHG: return InterpretAhg(dr["AHG"].ToString().Trim(), dr["CC"].ToString().Trim());
				default: columns = Array.FindAll(new[] { "IS", "RT", "37", "AHG" }, column => dr[column].ToString().Trim().Length > 0); break;
			}
			if (columns.Length == 0 || Array.TrueForAll(columns, column => dr[column].ToString().Trim().Length == 0))
				return string.Empty;
			string interpretation = "N";
			foreach (string column in columns)
			{
				string reaction = dr[column].ToString().Trim();
				if (!IsReaction(reaction))
					return string.Empty;
				if (reaction.Length == 0 || reaction == "X")
					interpretation = "X";
				else if (interpretation != "X" && Positive.Contains(reaction))
					interpretation = "P";
			}
			return interpretation;
		}

		/// <summary>
		/// Interprets a weak D test (row 0, Anti-D, read at 37 and AHG with check cells; row 1,
		/// when there, the Anti-D Control): a positive or inconclusive control makes the test
		/// inconclusive. The interpretation goes into row 0's SystemInterp and is compared with
		/// the one typed (Interp): row 0's Indicator is V when they agree, E when they do not,
		/// and empty while either is missing. Gives the message of a disagreement, else empty.
		/// </summary>
		public static string InterpretWeakDResults(DataTable dtWeakD)
		{
			DataRow test = dtWeakD.Rows[0];
			string interpretation = InterpretWeakDRow(test);
			if (interpretation.Length > 0 && dtWeakD.Rows.Count > 1)
			{
				string control = InterpretWeakDRow(dtWeakD.Rows[1]);
				interpretation = control.Length == 0 ? string.Empty : control == "N" ? interpretation : "I";
			}
			test["SystemInterp"] = interpretation;
			string typed = test["Interp"].ToString().Trim();
			if (interpretation.Length == 0 || typed.Length == 0)
			{
				test["Indicator"] = string.Empty;
				return string.Empty;
			}
			if (typed == interpretation)
			{
				test["Indicator"] = "V";
				return string.Empty;
			}
			test["Indicator"] = "E";
			return StrRes.Tooltips.Common.InterpretationNotMatch().ResString;
		}

		private static string InterpretWeakDRow(DataRow dr)
		{
			string thirtySeven = dr["37"].ToString().Trim();
			if (thirtySeven.Length == 0 || !IsReaction(thirtySeven))
				return string.Empty;
			if (Positive.Contains(thirtySeven))
				return "P";
			return InterpretAhg(dr["AHG"].ToString().Trim(), dr["CC"].ToString().Trim());
		}

		private static string InterpretAhg(string ahg, string checkCells)
		{
			if (ahg.Length == 0 || !IsReaction(ahg) || !IsReaction(checkCells))
				return string.Empty;
			if (ahg == "X")
				return "X";
			if (Positive.Contains(ahg))
				return "P";
			if (checkCells.Length == 0)
				return "X";
			return Positive.Contains(checkCells) ? "N" : "I";
		}

		private static bool IsReaction(string reaction)
		{
			return reaction.Length == 0 || (reaction.Length == 1 && (Positive + Negative + "X").Contains(reaction));
		}
	}
}
