using System.Collections;
using System.DirectoryServices;
using System.Security.Principal;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A member of the Windows domain group of VBECS users, and the Windows checks of logon: the
	/// groups (VbecsUserDomainGroupName, VbecsAdminDomainGroupName) are looked up in the domain's
	/// directory, the current user's membership in his Windows groups.
	/// </summary>
	public class VbecsWindowsUser
	{
		private VbecsWindowsUser(string loginId, string fullName)
		{
			LoginId = loginId;
			FullName = fullName;
		}

		/// <summary>
		/// The login id, upper-cased as VBECS stores login ids.
		/// </summary>
		public string LoginId { get; private set; }

		public string FullName { get; private set; }

		/// <summary>
		/// True when the directory holds the group of VBECS users (or, with administrators, of
		/// VBECS administrators).
		/// </summary>
		public static bool DoesVbecsDomainGroupExist(bool administrators)
		{
			return FindGroup(administrators ? VbecsConfig.Current.VbecsAdminDomainGroupName : VbecsConfig.Current.VbecsUserDomainGroupName) != null;
		}

		public static bool IsCurrentUserVbecsUser()
		{
			return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(VbecsConfig.Current.VbecsUserDomainGroupName);
		}

		public static bool IsCurrentUserAdministrator()
		{
			return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(VbecsConfig.Current.VbecsAdminDomainGroupName);
		}

		/// <summary>
		/// The members of the group of VBECS users.
		/// </summary>
		public static IList VbecsUsersADList
		{
			get { return GroupMembers(VbecsConfig.Current.VbecsUserDomainGroupName); }
		}

		/// <summary>
		/// The members of the group of VBECS administrators.
		/// </summary>
		public static IList VbecsAdminsADList
		{
			get { return GroupMembers(VbecsConfig.Current.VbecsAdminDomainGroupName); }
		}

		private static IList GroupMembers(string groupName)
		{
			ArrayList users = new ArrayList();
			SearchResult group = FindGroup(groupName);
			if (group != null)
			{
				foreach (string memberPath in group.Properties["member"])
				{
					using (DirectoryEntry member = new DirectoryEntry("LDAP://" + memberPath))
					{
						users.Add(new VbecsWindowsUser(member.Properties["sAMAccountName"].Value.ToString().ToUpper(), (string)member.Properties["displayName"].Value));
					}
				}
			}
			return users;
		}

		private static SearchResult FindGroup(string groupName)
		{
			using (DirectorySearcher searcher = new DirectorySearcher("(&(objectCategory=group)(sAMAccountName=" + groupName + "))"))
			{
				return searcher.FindOne();
			}
		}
	}
}
