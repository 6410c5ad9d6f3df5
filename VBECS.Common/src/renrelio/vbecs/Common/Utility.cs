using System;
using System.Data;
using System.Text;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Helpers shared by the layers.
	/// </summary>
	public sealed class Utility
	{
		private static bool _soundEnabled;

		private Utility()
		{
		}

		/// <summary>
		/// Spells out a method or type name for a message: a space goes before every capital that
		/// follows a small letter or a digit, so "RunGetDataTable" reads "Run Get Data Table".
		/// </summary>
		public static string ParseStringwithSpaces(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			StringBuilder result = new StringBuilder(text.Length * 2);
			for (int i = 0; i < text.Length; i++)
			{
				if (i > 0 && Char.IsUpper(text[i]) && (Char.IsLower(text[i - 1]) || Char.IsDigit(text[i - 1])))
				{
					result.Append(' ');
				}
				result.Append(text[i]);
			}
			return result.ToString();
		}

		/// <summary>
		/// SQL Server type of a parameter or column that holds values of the given .NET type.
		/// Types with no SQL counterpart of their own (DBNull among them) map to Variant.
		/// </summary>
		public static SqlDbType GetColumnType(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			switch (Type.GetTypeCode(type))
			{
				case TypeCode.String: return SqlDbType.VarChar;
				case TypeCode.Char: return SqlDbType.Char;
				case TypeCode.Boolean: return SqlDbType.Bit;
				case TypeCode.Byte: return SqlDbType.TinyInt;
				case TypeCode.Int16: return SqlDbType.SmallInt;
				case TypeCode.Int32: return SqlDbType.Int;
				case TypeCode.Int64: return SqlDbType.BigInt;
				case TypeCode.Decimal: return SqlDbType.Decimal;
				case TypeCode.Double: return SqlDbType.Float;
				case TypeCode.Single: return SqlDbType.Real;
				case TypeCode.DateTime: return SqlDbType.DateTime;
			}

			if (type == typeof(Guid))
			{
				return SqlDbType.UniqueIdentifier;
			}
			if (type == typeof(byte[]))
			{
				return SqlDbType.VarBinary;
			}
			return SqlDbType.Variant;
		}

		/// <summary>
		/// HL7 dispense status code (table 0510) of a blood product's status: released (RL),
		/// crossmatched and suitable (CR) or dispensed to the patient (DS).
		/// </summary>
		public static string GetHL7BPDispenseStatusStringFromEnum(HL7BPDispenseStatus dispenseStatus)
		{
			switch (dispenseStatus)
			{
				case HL7BPDispenseStatus.UNITSUITABLE: return "CR";
				case HL7BPDispenseStatus.ISSUED: return "DS";
				default: return "RL";
			}
		}

		/// <summary>
		/// Stamps the function that writes the table into each row's LastUpdateFunctionId
		/// (adding the column where it is missing); the stored procedure runner adds the user.
		/// </summary>
		public static DataTable AppendLastUpdateInformation(DataTable dataTable, UpdateFunction lastUpdateFunctionId)
		{
			if (!dataTable.Columns.Contains("LastUpdateFunctionId"))
			{
				dataTable.Columns.Add("LastUpdateFunctionId", typeof(int));
			}
			foreach (DataRow row in dataTable.Rows)
			{
				row["LastUpdateFunctionId"] = (int)lastUpdateFunctionId;
			}
			return dataTable;
		}

		/// <summary>
		/// The record status whose one-character code the string holds.
		/// </summary>
		public static RecordStatusCode GetRecordStatusCodeFromString(string recordStatusCode)
		{
			if (recordStatusCode == null || recordStatusCode.Trim().Length != 1 || !Enum.IsDefined(typeof(RecordStatusCode), (int)recordStatusCode.Trim()[0]))
			{
				throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidArgument("record status code").ResString);
			}
			return (RecordStatusCode)recordStatusCode.Trim()[0];
		}

		/// <summary>
		/// The record status character of an active (A) or inactive (X) record.
		/// </summary>
		public static char GetRecordStatusCodeCharFromBoolean(bool isActive)
		{
			return GetRecordStatusCodeCharFromEnum(isActive ? RecordStatusCode.Active : RecordStatusCode.Inactive);
		}

		public static char GetRecordStatusCodeCharFromEnum(RecordStatusCode recordStatusCode)
		{
			return (char)recordStatusCode;
		}

		/// <summary>
		/// A record is active unless its status code is the inactive one.
		/// </summary>
		public static bool GetIsActiveStatusByStatusCode(object recordStatusCode)
		{
			return GetRecordStatusCodeFromString(Convert.ToString(recordStatusCode)) != RecordStatusCode.Inactive;
		}

		/// <summary>
		/// Throws an ArgumentException when the row's table lacks one of the columns.
		/// </summary>
		public static void RequireColumns(DataRow dataRow, params string[] columnNames)
		{
			foreach (string columnName in columnNames)
			{
				if (!dataRow.Table.Columns.Contains(columnName))
				{
					throw new ArgumentException(StrRes.SysErrMsg.Common.InsufficientColumns(columnName).ResString);
				}
			}
		}

		/// <summary>
		/// Like RequireColumns, and throws too when one of the columns is null in the row.
		/// </summary>
		public static void RequireNonNullColumns(DataRow dataRow, params string[] columnNames)
		{
			RequireColumns(dataRow, columnNames);
			foreach (string columnName in columnNames)
			{
				if (dataRow.IsNull(columnName))
				{
					throw new ArgumentException(StrRes.SysErrMsg.Common.UnexpectedNullValueFoundInDataRow(columnName).ResString);
				}
			}
		}

		/// <summary>
		/// The logical AND of conditions that were all evaluated, each for its side effects,
		/// before the call.
		/// </summary>
		public static bool ForcedCheckLogicAnd(params bool[] conditions)
		{
			return Array.TrueForAll(conditions, delegate(bool condition) { return condition; });
		}

		/// <summary>
		/// Turns on the sound alerts of this session (a logged-on user hears them).
		/// </summary>
		public static void EnableSound()
		{
			_soundEnabled = true;
		}

		public static char GetTaskStatusCodeFromEnum(TaskStatus taskStatus)
		{
			return (char)taskStatus;
		}

		public static char GetProductModificationCharFromEnum(ProductModification productModification)
		{
			return (char)productModification;
		}

		public static char GetUnitStatusCodeCharFromEnum(UnitStatusCode unitStatusCode)
		{
			return (char)unitStatusCode;
		}

		public static char GetModificationMethodCharFromEnum(ModifyUnitMethod modifyUnitMethod)
		{
			return (char)modifyUnitMethod;
		}

		/// <summary>
		/// The stored value of a shipment's direction: 1 incoming, 0 outgoing.
		/// </summary>
		public static int GetShipmentDirectionFromEnum(ShipmentDirection shipmentDirection)
		{
			return (int)shipmentDirection;
		}

		/// <summary>
		/// The reactivity phase of its stored character.
		/// </summary>
		/// <summary>
		/// The phases a test result's phase code (1 to 7) reads: IS; IS and RT; IS and 37; AHG and
		/// its check cells (CC); QC; Tube; Solid Phase/Gel. An unknown code reads none.
		/// </summary>
		public static string GetReactivityPhaseTextFromCode(string reactivityPhaseCode)
		{
			switch (reactivityPhaseCode.Trim())
			{
				case "1": return "IS";
				case "2": return "IS/RT";
				case "3": return "IS/37";
				case "4": return "AHG/CC";
				case "5": return "QC";
				case "6": return "Tube";
				case "7": return "Solid Phase/Gel";
				default: return string.Empty;
			}
		}

		/// <summary>
		/// The ABO group of its interpretation text (O, A, B, AB, I); any other text is NA.
		/// </summary>
		public static ABO GetAboFromString(string abo)
		{
			ABO result;
			return abo.Trim().Length > 0 && Enum.TryParse(abo.Trim(), false, out result) ? result : ABO.NA;
		}

		/// <summary>
		/// The Rh type of its interpretation text (P, N, I, or the words Pos and Neg); any other text is NA.
		/// </summary>
		public static RH GetRhFromString(string rh)
		{
			switch (rh.Trim().ToUpper())
			{
				case "P": case "POS": return RH.Positive;
				case "N": case "NEG": return RH.Negative;
				case "I": return RH.Inconclusive;
				default: return RH.NA;
			}
		}

		public static ReactivityPhase GetReactivityPhaseCodeFromChar(char reactivityPhaseCode)
		{
			if (!Enum.IsDefined(typeof(ReactivityPhase), (int)reactivityPhaseCode))
			{
				throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidArgument("reactivity phase code").ResString);
			}
			return (ReactivityPhase)reactivityPhaseCode;
		}

		/// <summary>
		/// The barcode type of a label type code: C (Codabar) is read by eye, I (ISBT 128) by label.
		/// </summary>
		public static BarcodeType GetBarcodeTypeFromString(string labelTypeCode)
		{
			switch (labelTypeCode == null ? null : labelTypeCode.Trim().ToUpper())
			{
				case "C": return BarcodeType.Eye;
				case "I": return BarcodeType.Label;
			}
			throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidArgument("label type code").ResString);
		}

		/// <summary>
		/// Beeps, where sound alerts are on.
		/// </summary>
		public static void MessageBeep()
		{
			if (_soundEnabled)
			{
				System.Media.SystemSounds.Beep.Play();
			}
		}

		/// <summary>
		/// Reads the text out (for visually impaired users).
		/// </summary>
		public static void Speak(string text)
		{
			using (System.Speech.Synthesis.SpeechSynthesizer synthesizer = new System.Speech.Synthesis.SpeechSynthesizer())
			{
				synthesizer.Speak(text);
			}
		}

		/// <summary>
		/// True for an error (or an error behind it) of a database that cannot be reached.
		/// </summary>
		public static bool IsDbConnectivityError(object exceptionObject)
		{
			for (Exception error = exceptionObject as Exception; error != null; error = error.InnerException)
			{
				if (error is ExceptionManagement.SqlConnectionException)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The message of a database error: the query timeout's, or the lost connection's.
		/// </summary>
		public static StrRes.StringResourceItem FormErrorMessageBasedOnDbConnectivityErrorObject(object exceptionObject)
		{
			return exceptionObject is ExceptionManagement.SqlTimeoutException ? StrRes.SysErrMsg.Database.DbQueryTimeout() : StrRes.SysErrMsg.Database.DbConnectivityFailureGeneral();
		}

		/// <summary>
		/// The number of VBECS sessions the user has open.
		/// </summary>
		public static int GetVbecsSessionCount(string userName)
		{
			return new StoredProcedure().GetIntReturnValue("dbo.spGetVbecsSessionCount", StoredProcedure.MakeParameter("@lastupdateuser", userName));
		}
	}
}
