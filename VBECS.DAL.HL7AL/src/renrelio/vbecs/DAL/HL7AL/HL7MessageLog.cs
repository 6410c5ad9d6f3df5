using System;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.HL7.OpenLibrary;

namespace renrelio.vbecs.DAL.HL7AL
{
	/// <summary>
	/// The log of HL7 messages received and to be sent, with their processing status.
	/// </summary>
	public sealed class HL7MessageLog
	{
		private const string INSERT_MESSAGE_LOG_STORED_PROC = "dbo.spHL7InsertMessageLog";
		private const string UPDATE_MESSAGE_STATUS_STORED_PROC = "dbo.spHL7UpdateMessageStatus";
		private const string LAST_UPDATE_USER_VALUE = "VBECS";

		private HL7MessageLog()
		{
		}

		/// <summary>
		/// A one-row table whose columns are the parameters of the message log insert.
		/// </summary>
		public static DataTable GetMessageDataForMessageLogInsert(string message, MessageStatus status, HL7Interface intParms, UpdateFunction updateFunction)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			if (intParms == null)
			{
				throw new ArgumentNullException("intParms");
			}

			DataTable messageData = new DataTable();
			messageData.Columns.Add("MessageControlId", typeof(string));
			messageData.Columns.Add("InterfaceName", typeof(string));
			messageData.Columns.Add("MessageType", typeof(string));
			messageData.Columns.Add("MessageText", typeof(string));
			messageData.Columns.Add("MessageStatusCode", typeof(int));
			messageData.Columns.Add("LastUpdateUser", typeof(string));
			messageData.Columns.Add("LastUpdateFunctionId", typeof(int));

			DataRow row = messageData.NewRow();
			row["MessageControlId"] = HL7Utility.GetMessageControlID(message);
			row["InterfaceName"] = intParms.InterfaceName;
			row["MessageType"] = HL7Utility.ParseGetHL7MessageTypeAndTriggerEventString(message);
			row["MessageText"] = message;
			row["MessageStatusCode"] = (int)status;
			row["LastUpdateUser"] = LAST_UPDATE_USER_VALUE;
			row["LastUpdateFunctionId"] = (int)updateFunction;
			messageData.Rows.Add(row);
			return messageData;
		}

		/// <summary>
		/// Inserts the message data.
		/// </summary>
		/// <returns>The stored procedure's return value; 0 when the message was logged.</returns>
		public static int InsertMessageLog(DataTable messageData)
		{
			return new StoredProcedure().TransactionalGetValue(INSERT_MESSAGE_LOG_STORED_PROC, messageData);
		}

		/// <summary>
		/// Sets the status of a logged message, with the error text of a failure.
		/// </summary>
		public static int UpdateMessageStatus(MessageStatus status, string messageControlId, string errorText, int retransmitAttempts, string interfaceName, UpdateFunction updateFunction)
		{
			return new StoredProcedure().TransactionalGetValue(UPDATE_MESSAGE_STATUS_STORED_PROC,
				StoredProcedure.MakeParameter("@MessageStatusCode", (int)status),
				StoredProcedure.MakeParameter("@MessageControlId", (object)messageControlId ?? DBNull.Value, SqlDbType.VarChar),
				StoredProcedure.MakeParameter("@ErrorText", (object)errorText ?? DBNull.Value, SqlDbType.VarChar),
				StoredProcedure.MakeParameter("@RetransmitAttempts", retransmitAttempts),
				StoredProcedure.MakeParameter("@InterfaceName", interfaceName),
				StoredProcedure.MakeParameter("@LastUpdateFunctionId", (int)updateFunction));
		}
	}
}
