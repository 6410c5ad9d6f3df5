/*
 * Declares the user operations of the admin screens: logging on, reading one user or all VBECS,
 * VistA or Windows users, and saving a user. Each method takes a callback that receives
 * exceptions.
 */
using System;
using renrelio.vbecs.BOL.Models.Users;
using renrelio.vbecs.BOL.Models.Users.Containers;

namespace renrelio.vbecs.BOL.Services.Users
{
	/// <summary>
	/// The VBECS, VistA and Windows users, for the admin screens.
	/// </summary>
	public interface IUserService
	{
		void LogonUser(UserModel user, Action<Exception> exceptionCallback);
		UserModel GetUser(string userName, Action<Exception> exceptionCallback);
		UsersModel GetAllUsers(Action<Exception> exceptionCallback);
		UsersModel GetAllVistAUsers(Action<Exception> exceptionCallback);
		void SaveUser(UserModel model, Action<Exception> exceptionCallback);
		UsersModel LoadWindowsUsers(Action<Exception> exceptionCallback);
	}
}
