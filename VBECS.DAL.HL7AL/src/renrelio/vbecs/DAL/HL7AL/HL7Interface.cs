using System;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.ExceptionManagement;

namespace renrelio.vbecs.DAL.HL7AL
{
	/// <summary>
	/// Settings of one HL7 interface, as the interface control table holds them: its name, the
	/// delimiters, the application and facility ids of both sides, HL7 version and processing ID,
	/// whether it is active, and the address and port that VBECS listens on.
	/// </summary>
	public class HL7Interface
	{
		private const string GET_INTERFACE_STORED_PROC = "dbo.spHL7GetInterfaceControl";

		private string _interfaceName;
		private char _fieldSeparator;
		private string _encodingCharacters;
		private string _vbecsApplicationId;
		private string _vbecsFacilityId;
		private string _interfaceApplicationId;
		private string _interfaceFacilityId;
		private char _processingId;
		private string _versionId;
		private bool _interfaceActiveIndicator;
		private string _vbecsIPAddress;
		private int _vbecsPortNumber;

		/// <summary>
		/// Loads the settings of the named interface (as "CPRS" or "PT_MERGE") from the database.
		/// </summary>
		public HL7Interface(string interfaceName)
		{
			if (interfaceName == null)
			{
				throw new ArgumentNullException("interfaceName");
			}

			try
			{
				LoadFromDataRow(StoredProcedure.GetSingleDataRow(GET_INTERFACE_STORED_PROC, StoredProcedure.MakeParameter("@InterfaceName", interfaceName)));
			}
			catch (Exception e)
			{
				// A listener cannot start without its settings; the cause goes to the log first.
				ExceptionManager.Publish(e);
				throw;
			}
		}

		/// <summary>
		/// Loads the settings of an interface, or of the interface that a listener serves.
		/// </summary>
		public HL7Interface(Common.InterfaceName interfaceName)
			: this(GetServedInterface(interfaceName).ToString())
		{
		}

		/// <summary>
		/// Takes the settings from a row of the interface control table.
		/// </summary>
		public HL7Interface(DataRow interfaceRow)
		{
			if (interfaceRow == null)
			{
				throw new ArgumentNullException("interfaceRow");
			}

			LoadFromDataRow(interfaceRow);
		}

		/// <summary>
		/// The interface a listener serves; an interface name stands for itself.
		/// </summary>
		public static Common.InterfaceName GetServedInterface(Common.InterfaceName interfaceName)
		{
			switch (interfaceName)
			{
				case Common.InterfaceName.CPRSHL7Listener:
					return Common.InterfaceName.CPRS;
				case Common.InterfaceName.PatientMergeHL7Listener:
					return Common.InterfaceName.PT_MERGE;
				case Common.InterfaceName.PatientUpdateHL7Listener:
					return Common.InterfaceName.PT_UPDATE;
				default:
					return interfaceName;
			}
		}

		private void LoadFromDataRow(DataRow row)
		{
			_interfaceName = (string)row["InterfaceName"];
			_fieldSeparator = ((string)row["FieldSeparator"])[0];
			_encodingCharacters = (string)row["EncodingCharacters"];
			_vbecsApplicationId = (string)row["VbecsApplicationId"];
			_vbecsFacilityId = (string)row["VbecsFacilityId"];
			_interfaceApplicationId = (string)row["InterfaceApplicationId"];
			_interfaceFacilityId = row.IsNull("InterfaceFacilityId") ? null : (string)row["InterfaceFacilityId"];
			_processingId = ((string)row["ProcessingId"])[0];
			_versionId = (string)row["VersionId"];
			_interfaceActiveIndicator = (bool)row["InterfaceActiveIndicator"];
			_vbecsIPAddress = row.IsNull("VbecsIPAddress") ? null : (string)row["VbecsIPAddress"];
			_vbecsPortNumber = row.IsNull("VbecsPortNumber") ? 0 : Convert.ToInt32(row["VbecsPortNumber"]);
		}

		public string InterfaceName { get { return _interfaceName; } }
		public char FieldSeparator { get { return _fieldSeparator; } }
		/// <summary>
		/// Component, repetition, escape and subcomponent characters, as "^~\&amp;".
		/// </summary>
		public string EncodingCharacters { get { return _encodingCharacters; } }
		public string VbecsApplicationId { get { return _vbecsApplicationId; } }
		public string VbecsFacilityId { get { return _vbecsFacilityId; } }
		public string InterfaceApplicationId { get { return _interfaceApplicationId; } }
		/// <summary>
		/// Null where the interface names no facility.
		/// </summary>
		public string InterfaceFacilityId { get { return _interfaceFacilityId; } }
		/// <summary>
		/// P (production) or T (test), compared with MSH-11 of incoming messages.
		/// </summary>
		public char ProcessingId { get { return _processingId; } }
		public string VersionId { get { return _versionId; } }
		public bool InterfaceActiveIndicator { get { return _interfaceActiveIndicator; } }
		/// <summary>
		/// The address VBECS listens on; null for every address of the machine.
		/// </summary>
		public string VbecsIPAddress { get { return _vbecsIPAddress; } }
		public int VbecsPortNumber { get { return _vbecsPortNumber; } }
	}
}
