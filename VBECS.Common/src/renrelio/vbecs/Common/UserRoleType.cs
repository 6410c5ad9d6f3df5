namespace renrelio.vbecs.Common
{
	/// <summary>
	/// A user's role in a division, stored by its number as UserRoleId. The numbers rise with
	/// the authority of the role: a user is authorized for a role at or below his own.
	/// </summary>
	public enum UserRoleType
	{
		None = 0,
		TechnologistVisuallyImpaired = 1,
		Supervisor = 2,
		CPRS = 3,
		UserAdmin = 4
	}
}
