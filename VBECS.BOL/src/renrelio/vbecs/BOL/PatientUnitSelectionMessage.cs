/*
 * Holds one unit-selection message for a unit: the unit's eye-readable ID, the UC03 message code,
 * whether it can be overridden, its display text, and a beep flag. The beep flag is worked out
 * once in the constructor from the message code by BeepRequired. The data-row overrides from
 * BaseBusinessObject do no mapping, so these objects are only built through the constructor.
 */
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	public class PatientUnitSelectionMessage : BaseBusinessObject
	{
		private UC03UnitSelectErrorMessages _message;
		private bool _overRideable;
		private string _messageText;
		private string _eyeReadableUnitID;
		private bool _beep;

		public PatientUnitSelectionMessage(string eyeReadableUnitID, UC03UnitSelectErrorMessages message, bool overRideable, string messageText)
		{
			_eyeReadableUnitID = eyeReadableUnitID;
			_message = message;
			_overRideable = overRideable;
			_messageText = messageText;
			// Beep is fixed here; setting Message later does not recompute it.
			_beep = BeepRequired(message);
		}

		public string EyeReabableUnitID
		{
			get { return _eyeReadableUnitID; }
		}

		public UC03UnitSelectErrorMessages Message
		{
			get { return _message; }
			set { _message = value; }
		}

		public bool OverRideable
		{
			get { return _overRideable; }
			set { _overRideable = value; }
		}

		public string MessageText
		{
			get { return _messageText; }
			set { _messageText = value; }
		}

		public bool Beep
		{
			get { return _beep; }
		}

		public override System.Data.DataRow LoadDataRowFromThis(System.Data.DataRow dtRow)
		{
			// No fields are written; the row passed in is returned unchanged.
			return dtRow;
		}

		protected override void LoadFromDataRow(System.Data.DataRow dtRow)
		{
			// Nothing is read from the row.
			return;
		}

		#region Private Methods

		/// <summary>
		/// Returns true for exactly the 18 message codes listed and false for every other code.
		/// </summary>
		private bool BeepRequired(UC03UnitSelectErrorMessages message)
		{
			if (message == UC03UnitSelectErrorMessages.UnitHasResult
				|| message == UC03UnitSelectErrorMessages.UnitHasOrderMultBloodTypes
				|| message == UC03UnitSelectErrorMessages.UnitHasOrder
				|| message == UC03UnitSelectErrorMessages.UnitMismatchHigh
				|| message == UC03UnitSelectErrorMessages.UnitTypeClonedFromDifferentUnit
				|| message == UC03UnitSelectErrorMessages.UnitTypeClonedFromOtherUnitMultBloodTypes
				|| message == UC03UnitSelectErrorMessages.UnitValidPatientSelectCannotBeSelected
				|| message == UC03UnitSelectErrorMessages.AliquotedFromDifferent
				|| message == UC03UnitSelectErrorMessages.PatientNumUnitError
				|| message == UC03UnitSelectErrorMessages.UnitTypeDisqualifyingResult
				|| message == UC03UnitSelectErrorMessages.UnitTypeExpired
				|| message == UC03UnitSelectErrorMessages.UnitTypeNotTypedPatientAgTyped
				|| message == UC03UnitSelectErrorMessages.UnitTypeIncompatible
				|| message == UC03UnitSelectErrorMessages.UnitTypeNoLongerAvailable
				|| message == UC03UnitSelectErrorMessages.UnitTypeNotTypedAtThisFacility
				|| message == UC03UnitSelectErrorMessages.UnitTypeNotTypedforOtherType
				|| message == UC03UnitSelectErrorMessages.XMatchedCellNotAgTested
				|| message == UC03UnitSelectErrorMessages.AntigenNegativeAntiD)
			{
				return true;
			}
			return false;
		}
		#endregion

	}
}
