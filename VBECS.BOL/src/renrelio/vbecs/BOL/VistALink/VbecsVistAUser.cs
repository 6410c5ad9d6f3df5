using System.Collections;
using System.Data;
using renrelio.vbecs.DAL.VAL;

namespace renrelio.vbecs.BOL.VistALink
{
	/// <summary>
	/// A blood-bank user as VistA knows him: his DUZ and the divisions he may work in.
	/// </summary>
	public class VbecsVistAUser
	{
		private VbecsVistAUser(DataRow userRow)
		{
			Duz = userRow["UserDUZ"].ToString();
			AvailableDivisionsHashedByCode = new Hashtable();
			foreach (DataRelation relation in userRow.Table.ChildRelations)
			{
				foreach (DataRow division in userRow.GetChildRows(relation))
				{
					AvailableDivisionsHashedByCode[division["DivisionCode"].ToString().Trim()] = division;
				}
			}
		}

		private string Duz { get; set; }

		/// <summary>
		/// The user's VistA divisions (their rows) by division code.
		/// </summary>
		public Hashtable AvailableDivisionsHashedByCode { get; private set; }

		/// <summary>
		/// VistA's blood-bank users by DUZ.
		/// </summary>
		public static Hashtable GetAllVistAUsersHashedByDuz()
		{
			Hashtable users = new Hashtable();
			foreach (DataRow userRow in BloodBankUsers.GetBloodBankUsers().Tables["BloodBankUser"].Rows)
			{
				VbecsVistAUser user = new VbecsVistAUser(userRow);
				users[user.Duz] = user;
			}
			return users;
		}
	}
}
