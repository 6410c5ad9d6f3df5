/*
 * Handles VBECS users: recording the logged-on user's DUZ and VistA name in the global context,
 * looking up one user by name, listing VBECS, VistA blood bank and Windows directory users, and
 * saving one user. A lookup that finds no record first runs the Windows group checks, and a
 * failing check's exception replaces the not-found one. Saving builds one row in a template table
 * and sends it to an insert or update procedure chosen by whether RowVersion is null. Most public
 * methods report exceptions to the optional callback and return null rather than throwing;
 * LoadWindowsUsers has no such handling.
 */
using System;
using System.Linq;
using renrelio.vbecs.BOL.Models.Users;
using renrelio.vbecs.BOL.Models.Users.Containers;
using renrelio.vbecs.Common;
using VBECS.Shared.AppServices;
using renrelio.vbecs.Common.Configuration;
using static renrelio.vbecs.Common.StrRes;
using renrelio.vbecs.DAL;
using renrelio.vbecs.DAL.VAL;

namespace renrelio.vbecs.BOL.Services.Users
{
    public class UserService : IUserService
    {
        public void LogonUser(UserModel user, Action<Exception> exceptionCallback)
        {
            // CurrentVbecsUser is cast to the concrete VbecsUser; if it is another type the
            // InvalidCastException goes to the callback and neither field is set.
            try
            {
                ((renrelio.vbecs.Common.Configuration.VbecsUser)GlobalContext.Instance().CurrentVbecsUser).UserDuz = user.DUZ;
                ((renrelio.vbecs.Common.Configuration.VbecsUser)GlobalContext.Instance().CurrentVbecsUser).UserVistAName = user.VistAUserName;
            }
            catch (Exception e)
            {
                if (exceptionCallback != null)
                    exceptionCallback(e);
            }
        }

        public UserModel GetUser(string userName, Action<Exception> exceptionCallback)
        {
            try
            {
                // The result is one row indexed by column name below, and null when no user
                // matches.
                var result = renrelio.vbecs.DAL.VbecsUser.GetCheckForVbecsUser(userName);
                //if no record found
                if (result == null)
                {
                    // Group existence and membership are checked first, so UserNotFound is thrown
                    // only when the Windows requirements pass.
                    PerformWindowsRequirementsLogonCheck();
                    throw new VbecsLogonException(SysErrMsg.UC018.UserNotFound().ResString);
                }

                // Only DUZ, VistA name and initials are filled; every other field keeps its
                // default.
                UserModel userModel = new UserModel
                {
                    DUZ = result["UserDUZ"].ToString(),
                    VistAUserName = result["VistaUserName"].ToString(),
                    Initials = result["UserInitials"].ToString()
                };

                return userModel;
            }
            catch (Exception e)
            {
                if (exceptionCallback != null)
                    exceptionCallback(e);
                return null;
            }
        }

        public UsersModel GetAllUsers(Action<Exception> exceptionCallback)
        {
            try
            {
                var result = renrelio.vbecs.DAL.VbecsUser.GetAllUsers();
                var iEnumList = new System.Collections.Generic.List<UserModel>(result.Rows.Count);
                iEnumList.Sort(new UserModel.UserModelComparer());
                iEnumList.AddRange(result.Rows.Cast<System.Data.DataRow>().Select(dr => LoadFromDataRow(dr)));
                return new UsersModel(iEnumList);
            }
            catch (Exception e)
            {
                if (exceptionCallback != null)
                    exceptionCallback(e);
                return null;
            }
        }

        public UsersModel GetAllVistAUsers(Action<Exception> exceptionCallback)
        {
            try
            {
                var iEnumList = new System.Collections.Generic.List<UserModel>();
                iEnumList.Sort(new UserModel.UserModelComparer());
                // A missing BloodBankUser table makes result null, so reading Rows throws and the
                // callback gets the exception; the models copy strings out, so they don't depend
                // on the table after it is disposed.
                using (var result = BloodBankUsers.GetBloodBankUsers().Tables["BloodBankUser"])
                {
                    iEnumList.AddRange(result.Rows.Cast<System.Data.DataRow>().Select(dr => new UserModel
                    {
                        DUZ = dr["UserDUZ"].ToString(),
                        VistAUserName = dr["UserName"].ToString(),
                        Initials = dr["UserInitials"].ToString()
                    }));
                }
                // Rows keep the order of the blood bank user table.
                return new UsersModel(iEnumList);
            }
            catch (Exception e)
            {
                if (exceptionCallback != null) exceptionCallback(e);
                return null;
            }
        }

        public void SaveUser(UserModel model, Action<Exception> exceptionCallback)
        {
            try
            {
                // Every save is stamped with the VbecsEditUsers update function.
                save_entity(model, UpdateFunction.VbecsEditUsers);
            }
            catch (Exception e)
            {
                if (exceptionCallback != null)
                    exceptionCallback(e);
            }
        }

        public UsersModel LoadWindowsUsers(Action<Exception> exceptionCallback)
        {
            // Exceptions from the directory lookup propagate to the caller; each directory entry
            // becomes a model from its login id and full name only.
            return new UsersModel(VbecsWindowsUser.VbecsUsersADList.Cast<VbecsWindowsUser>().Select(user => new UserModel(user.LoginId, user.FullName)).ToList());
        }

        protected static void PerformWindowsRequirementsLogonCheck()
        {
            #region Check if Vbecsusers Domain Group Exist in AD
            // Existence is checked before membership, so a missing group reports that rather than
            // non-membership.
            if (!VbecsWindowsUser.DoesVbecsDomainGroupExist(false))
                throw new VbecsLogonException(SysErrMsg.UC018.VbecsWindowsGroupDoesNotExist(VbecsConfig.Current.VbecsUserDomainGroupName).ResString);
            #endregion

            #region Check if user is VBECS Windows user.
            if (!VbecsWindowsUser.IsCurrentUserVbecsUser())
                throw new VbecsLogonException(SysErrMsg.UC018.UserIsNotAMemberVbecsGroup(VbecsConfig.Current.VbecsUserDomainGroupName).ResString);
            #endregion
        }

        private static void save_entity(UserModel model, UpdateFunction lastUpdateFunction)
        {
            //create a template from which to retrieve the correct 
            //type information etc., and also ensure that each record is unique
            var table = renrelio.vbecs.DAL.VbecsUser.GetUserTemplateDataTable();

            //now build the record
            table.Rows.Add(table.NewRow());
            // Assumes the template comes back with no rows, so index 0 is the row just added.
            var dtRow = table.Rows[0];

            // Each value goes through ToDb before being stored in the typed template column.
            dtRow["VbecsUserId"] = model.WID.ToDb();
            dtRow["VbecsUserGuid"] = model.Guid.ToDb();
            dtRow["UserDUZ"] = model.DUZ.ToDb();
            dtRow["UserName"] = model.WinUserName.ToDb();
            dtRow["UserInitials"] = model.Initials.ToDb();
            dtRow["VistaUserName"] = model.VistAUserName.ToDb();
            dtRow["UserEmail"] = model.EMail.ToDb();
            // The boolean IsActive is stored as the record status character that
            // GetIsActiveStatusByStatusCode reads back.
            dtRow["RecordStatusCode"] = Utility.GetRecordStatusCodeCharFromBoolean(model.IsActive);
            dtRow["RowVersion"] = model.RowVersion.ToDb();
            dtRow["LastUpdateFunctionId"] = (int)lastUpdateFunction;

            //StoredProcedure expects queries as ArrayLists with a 1-1 relationship
            //between IEnumerables list element and structure (e.g. tableList[1] source
            //must reference the first element in queryList!)
            System.Collections.ArrayList tableList = new System.Collections.ArrayList { table };

            //use ArrayLists since the architecture calls for IEnumerable and our structure
            //currently has customized values depending on the query
            System.Collections.ArrayList queryList = new System.Collections.ArrayList();
            // The choice is made on the stored value, so a model loaded by LoadFromDataRow carries
            // its row version and goes to spUpdateVbecsUser, while a model without one goes to
            // spInsertVbecsUser.
            queryList.Add((dtRow["RowVersion"].IsNull()) ? "dbo.spInsertVbecsUser" : "dbo.spUpdateVbecsUser");
            //query the database.
            StoredProcedure sp = new StoredProcedure();

            // Any database failure propagates to SaveUser's catch and from there to its callback.
            Object objSpResult = sp.TransactionalGetValue(queryList, tableList);

        }

        /// <summary>
        /// Reads the same columns that save_entity writes, so a model loaded here and passed to
        /// SaveUser keeps its guid, id and row version and is saved as an update.
        /// </summary>
        protected UserModel LoadFromDataRow(System.Data.DataRow dtRow)
        {
            UserModel result = new UserModel
            {
                Guid = dtRow["VbecsUserGuid"].ToGuid(),
                WID = dtRow["VbecsUserId"].ToString(),
                DUZ = dtRow["UserDUZ"].ToString(),
                WinUserName = dtRow["UserName"].ToString(),
                Initials = dtRow["UserInitials"].ToString(),
                VistAUserName = dtRow["VistaUserName"].ToString(),
                EMail = dtRow["UserEmail"].ToString(),
                IsActive = Utility.GetIsActiveStatusByStatusCode(dtRow["RecordStatusCode"]),
                RowVersion = dtRow["RowVersion"].ToRowversion()
            };
            return result;
        }
    }
}
