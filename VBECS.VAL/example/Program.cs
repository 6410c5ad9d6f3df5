using System;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.VAL;
using VBECS.Shared.AppServices;

namespace VistALookupExample
{
	/// <summary>
	/// Logs on to VistA in the blood bank's division (589 unless given) and prints its divisions,
	/// its blood-bank users and the lab order of one specimen UID (0589301012 unless given).
	/// </summary>
	internal class Program
	{
		private static void Main(string[] args)
		{
			LogonUser.LogonUserDivisionCode = args.Length > 0 ? args[0] : "589";
			string specimenUid = args.Length > 1 ? args[1] : "0589301012";
			try
			{
				Console.WriteLine("Divisions:");
				foreach (DataRow division in Divisions.GetDivisionList().Rows)
					Console.WriteLine("  {0}  {1}", division["DivisionCode"], division["DivisionName"]);

				Console.WriteLine("Blood-bank users:");
				foreach (DataRow user in BloodBankUsers.GetBloodBankUsers().Tables["BloodBankUser"].Rows)
					Console.WriteLine("  {0}  {1} ({2})", user["UserDUZ"], user["UserName"], user["UserInitials"]);

				Console.WriteLine("Lab order of specimen {0}:", specimenUid);
				foreach (DataTable table in LabOrder.GetLabOrderNumberBySpecimenUID(specimenUid).Tables)
					foreach (DataRow order in table.Rows)
						Console.WriteLine("  order {0}, patient {1}", order["LabOrderNumber"], order["PatientDfn"]);
			}
			finally
			{
				VistaLinkConnectionContext.Instance().VistaLinkBroker.Close();
			}
		}
	}
}
