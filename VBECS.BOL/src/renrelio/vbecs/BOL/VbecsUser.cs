/*
 * Loads, validates, saves and authorizes a VBECS user account: rows from the data layer become
 * instances through LoadFromDataRow, and the property setters re-check each rule whenever a value
 * changes. Logon takes two steps, and the order matters. LogonToVbecs first checks the Windows
 * group and the user record. LogonToDivision then picks the division role, reloads roles and
 * permissions, and publishes the instance as the static logged-on user. Division roles and the
 * permissions table load lazily and are reset by RefreshFromDb. Saving exports core rows and dirty
 * role rows into DataTables for one data-layer call, then reloads each saved user from the
 * database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Security.AccessControl;
using renrelio;
using renrelio.vbecs.BOL.VistALink;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;
using System.Management;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using VBECS.Shared.AppServices;


namespace renrelio.vbecs.BOL
{
    /// <summary>
    ///  Authorization and Authentication Information and Use Processes

    /// Before access can be authorized, the VBECS user must first be authenticated.
    /// Authentication is accomplished by the user successfully logging onto the 
    /// network using Windows Authentication and then into VISTA. When these 
    /// logons 
    ///     (a) successfully complete and 
    ///     (b) verify that the user is a member of the correct VBECS Windows 
    ///         Domain Group AND
    ///     (c) return the name, title, and ID (DUZ) of the user as an acceptable 
    ///         VISTA user
    ///         
    /// Authorization is determined by 
    ///     (a) VBECS verifying the user has they are a member of the VBECS 
    ///         Windows Domain Group
    ///     (b) VBECS acquiring the user's VistA user name, title(s), and 
    ///         VistA DUZ from VistAUser, JLV security library functions, 
    ///     (c) VBECS query the VBECS User and VbecsUserDivisionRole 
    ///         authorization sections and determines if an active record exists 
    ///         for the user and any of the user's VistA divisions, and 
    ///         Division Roles/Titles.                 
    /// </summary>
    public class VbecsUser : BaseBusinessObject, IRecognizableByID
    {
        private Guid _guid;
        private string _ntLoginName;
        private string _ntName;
        private string _vistaName;
        private string _duz;
        private string _email;
        private string _initials;
        private bool _isActive;
        /// <summary>
        /// True when the requested login had no row and the shared "VBECS" row was loaded instead;
        /// RefreshFromDb passes this flag so it re-reads the same kind of row.
        /// </summary>
        private bool _isDefaultUser;

        /// <summary>
        /// Stays null until DivisionsAndRoles, LogonToDivision or RefreshFromDb loads it, so
        /// IsDirty ignores roles that were never loaded.
        /// </summary>
        private VbecsUserDivisionRolesCollection _userDivisionRoles;
        private VbecsUserDivisionRole _currentDivisionRole;
        /// <summary>
        /// Cached per-user permission rows that IsAuthorizedForFunction filters; set to null to
        /// force a reload on the next PermissionsTable access.
        /// </summary>
        private DataTable _vbecsUserPermissions;
        
        /// <summary>
        /// Provides access to the VBECS user that is logged in.
        /// </summary>
        private static VbecsUser _loggedOnUser;

        /// <summary>
        /// The string setters return early when the value equals the current field, and the fields
        /// start as null, so the null assignments below evaluate no rules; the initial rule set
        /// supplies the not-set rules instead. IsActive changes from false to true, so it does run
        /// its setter.
        /// </summary>
        public VbecsUser()
        {
            SetInitialBrokenRules(MethodInfo.GetCurrentMethod().DeclaringType.Name, "BaseRuleSet");

            _guid = Guid.NewGuid();

            UserNTLoginID = null;            
            UserDuz = null;            
            UserName = null;            
            UserInitials = null;            
            VistAUserName = null;            
            UserEmail = null;
            IsActive = true;
            _vbecsUserPermissions = null;

            IsNew = true;
            IsDirty = true;
        }

        /// <summary>
        /// Initializes a new instance of this class from an existing virtual table row.
        /// This is a <i>trusted source instantiation</i> constructor where all RuleSet
        /// validation for the specified data row is bypassed but is unconditionally
        /// checked again via IsValid before function completion.
        /// </summary>
        /// <param name="dtRow">The virtual table row containing the properties for this new object instance.</param>
        /// <exception cref="BusinessObjectException">If the supplied dtRow is not valid.</exception>
        private VbecsUser(DataRow dtRow)
            : this()
        {
            LoadFromDataRow(dtRow);
        }

        public VbecsUser(string loginID, bool userMustExist)
            : this()
        {
            // Looks up by login; with no row, the constructor either throws (userMustExist) or
            // falls back to the shared "VBECS" user row and records that in _isDefaultUser.
            DataTable userDataTable = renrelio.vbecs.DAL.VbecsUser.GetRequireVbecsUser(loginID, false);
            _isDefaultUser = false;

            if (userDataTable.Rows.Count == 0)
            {
                if (userMustExist)
                    throw new BusinessObjectException(StrRes.SysErrMsg.UC018.UserNotFound().ResString);
                userDataTable = renrelio.vbecs.DAL.VbecsUser.GetRequireVbecsUser("VBECS", true);
                _isDefaultUser = true;
            }

            LoadFromDataRow(userDataTable.Rows[0]);  
        }

        public VbecsUser(string loginID)
            : this(loginID, true)
        {            
        }
        
        public void RefreshFromDb()
        {
            // A new user has no stored row to re-read, so it is rejected before any query.
            if (IsNew)
                throw new BusinessObjectException(StrRes.SysErrMsg.Common.
                    NewBusinessObjectCannotBeRestoredFromDb(
                    typeof(VbecsUser).Name).ResString);
            
            DataTable userTable = renrelio.vbecs.DAL.VbecsUser.GetRequireVbecsUser(UserNTLoginID, _isDefaultUser);
            LoadFromDataRow(userTable.Rows[0]);
            LoadUserDivisionRoles();
            // Clearing the cache instead of reloading defers the permissions query until
            // PermissionsTable is next read.
            _vbecsUserPermissions = null;
        }

        private void LoadUserDivisionRoles()
        {
            // A new user cannot have stored roles yet, so it gets an empty collection instead of a
            // database query.
            _userDivisionRoles = IsNew ? new VbecsUserDivisionRolesCollection() : new VbecsUserDivisionRolesCollection(renrelio.vbecs.DAL.VbecsUser.GetVbecsUserDivisionsAndRoles(UserNTLoginID));
        }

        private void LoadUserSystemWidePermissions()
        {
                _vbecsUserPermissions = renrelio.vbecs.DAL.VbecsUser.GetVbecsUserPermissions(UserNTLoginID);
        }

        /// <summary>
        /// All properties call this when setting their value to mark
        /// the object as being dirty and in need of a save. 
        /// </summary>        
        private void OnPropertyChanged()
        {
            IsDirty = true;
        }

        /// <summary>
        /// Fills a save row from this object; it throws before touching the row if any rule is
        /// broken, so an invalid user never reaches the save tables.
        /// </summary>
        public override DataRow LoadDataRowFromThis(DataRow dtRow)
        {
            if (dtRow == null)
                throw new ArgumentNullException("dtRow");
            
            //The the object is not valid return null
            if (!IsValid)
            {
                throw new BusinessObjectException(
                    StrRes.SysErrMsg.Common.
                    UnableToSaveInvalidBusinessObject(
                    typeof(VbecsUser).Name).ResString);
            }

            //Require that certain columns are present
            RequireNullableColumns(dtRow);

            //Require that certain columns are present and not null
            Utility.RequireColumns(dtRow, GetNonNullableColumns());

            //Set all columns to our current values
            dtRow["VbecsUserId"] = StDbNullConvert.From(UserNTLoginID);
            dtRow["VbecsUserGuid"] = StDbNullConvert.From(_guid);
            dtRow["UserDUZ"] = StDbNullConvert.From(UserDuz);
            dtRow["UserName"] = StDbNullConvert.From(UserName);
            dtRow["UserInitials"] = StDbNullConvert.From(UserInitials);            
            dtRow["VistaUserName"] = StDbNullConvert.From(VistAUserName);
            dtRow["UserEmail"] = StDbNullConvert.From(UserEmail);
            dtRow["RecordStatusCode"] = Utility.GetRecordStatusCodeCharFromBoolean(IsActive);
            dtRow["RowVersion"] = StDbNullConvert.From(RowVersion);

            return dtRow;
        }

        /// <summary>
        /// Goes through the property setters so every rule is re-evaluated against the loaded
        /// values. IsNew and IsDirty are reset only at the end, because each setter marks the
        /// object dirty.
        /// </summary>
        protected override void LoadFromDataRow(DataRow dtRow)
        {
            if (dtRow == null)
                throw new ArgumentNullException("dtRow");

            //Require that certain columns are present
            RequireNullableColumns(dtRow);

            //If any columns that will not be null exist, ensure they 
            //are not null.
            Utility.RequireNonNullColumns(dtRow, GetNonNullableColumns());                                            

            UserNTLoginID = StDbNullConvert.ToString(dtRow["VbecsUserId"]);
            _guid = StDbNullConvert.ToGuid(dtRow["VbecsUserGuid"]);
            UserDuz = StDbNullConvert.ToString(dtRow["UserDUZ"]);
            UserName = StDbNullConvert.ToString(dtRow["UserName"]);
            UserInitials = StDbNullConvert.ToString(dtRow["UserInitials"]);        
            VistAUserName = StDbNullConvert.ToString(dtRow["VistaUserName"]);
            UserEmail = StDbNullConvert.ToString(dtRow["UserEmail"]);
            IsActive = Utility.GetIsActiveStatusByStatusCode(dtRow["RecordStatusCode"]);
            RowVersion = StDbNullConvert.ToRowversion(dtRow["RowVersion"]);

            if (!IsValid)
            {
                throw new BusinessObjectException(
                    StrRes.SysErrMsg.Common.
                    InvalidDataLoadedFromDataRowIntoBusinessObject(
                    typeof(VbecsUser).Name, MethodInfo.GetCurrentMethod().Name).ResString);
            }
            
            IsNew = false;
            IsDirty = false;
        }

        private void RequireNullableColumns(DataRow dtRow)
        {
            // UserEmail may hold DBNull but the column itself must exist in the row.
            Utility.RequireColumns(dtRow, new string[]
                {                    
                    "UserEmail"
                });
        }

        private string[] GetNonNullableColumns()
        {
            return new string[]
                {
                    "VbecsUserGuid",
                    "VbecsUserId",
                    "UserDUZ",
                    "UserName",
                    "VistaUserName",                    
                    "UserInitials",                    
                    "RecordStatusCode",
                    "RowVersion"
                };
        }

        public bool IsAuthorizedForFunction(FunctionCode function)
        {
            // Example: function 12 for user "USER1" in division "589" becomes the DataTable filter
            // "RoleFunctionId = 12 and VbecsUserId = 'USER1' and DivisionCode = '589'", and any
            // matching permission row grants access.
            string searchClause = "RoleFunctionId" + " = " + ((int)function).ToString() + " and " + GetUserIdAndDivisionPermissionsCheckClause();

            return PermissionsTable.Select(searchClause).Length > 0;
        }

        private string GetUserIdAndDivisionPermissionsCheckClause()
        {
            // With no current division the clause "1 = 0" matches no row, so function checks fail
            // until LogonToDivision has run.
            if (CurrentDivisionRole == null)
                return "1" + " = " + "0";
            else
                return "VbecsUserId" + " = " + "'" + EscapeFilterValue(UserNTLoginID) + "'" + " and " +
                    "DivisionCode" + " = " + "'" + EscapeFilterValue(CurrentDivisionRole.Division.DivisionCode) + "'";        
        }

        private static string EscapeFilterValue(string value)
        {
            // DataTable filter strings quote text with single quotes, so embedded ones are
            // doubled: A'B becomes A''B.
            return value == null ? null : value.Replace("'", "''");
        }

        public bool IsAuthorized(UserRoleType requestedRole)
        {
            if (CurrentDivisionRole == null) return false;

            // Treats role ids as ordered levels: the user passes when the current role's numeric
            // id is at least the requested one, so a higher role also passes lower checks.
            return (int) CurrentDivisionRole.Role.UserRoleId >= (int)requestedRole;            
        }

        protected virtual DataTable GetUserTemplateDataTable()
        {
            return renrelio.vbecs.DAL.VbecsUser.GetUserTemplateDataTable();
        }

        public void Persist(UpdateFunction lastUpdateFunction)
        {
            ArrayList usersToPersistList = new ArrayList(1);
            usersToPersistList.Add(this);
            
            try
            {
                // Division membership is checked against VistA only when roles changed; on a
                // mismatch the DivisionDuzMismatch rule is flagged and nothing is saved.
                if (DivisionsAndRoles.IsDirty)
                {
                    if (!VerifyUsersDivisions())
                    {
                        RuleBroken("DivisionDuzMismatch", true);
                        return;
                    }                    
                }

                PersistUsers(usersToPersistList, lastUpdateFunction);
            }
            catch (UniqueDatabaseConstraintViolatedException xcp)
            {
                // A uniqueness violation is turned into broken rules on this object; the exception
                // is rethrown when SetPostSaveBrokenRulesBasedOnException returns false.
                if (!SetPostSaveBrokenRulesBasedOnException(xcp))
                    throw;
            }          
        }

        public static void PersistUsers(IList usersToPersist, UpdateFunction lastUpdateFunction)
        {
            if (usersToPersist == null) throw new ArgumentNullException("usersToPersist");

            DataTable usersCoreData;
            IList usersRolesData;
            // Every user in the list is exported before the single data-layer call, so all core
            // rows and role tables are handed over together.
            ExportUsersDataForSave(usersToPersist, out usersCoreData, out usersRolesData);

            renrelio.vbecs.DAL.VbecsUser.PersistUsers(usersCoreData, usersRolesData, lastUpdateFunction);

            foreach (VbecsUser user in usersToPersist)
            {
                // Runs only after the data-layer save returned without throwing; each user is then
                // re-read from the database.
                user.DoSuccessfulSavePostActions();
            }
        }

        private void DoSuccessfulSavePostActions()
        {
            // IsNew must be cleared first, because RefreshFromDb refuses new objects.
            IsNew = false;

            //After save all data stored in DB should be resend to avoid concurrency problems
            //due to the fact that multiple business objects from different application are possible in the future
            RefreshFromDb();
        }
              
        internal static void ExportUsersDataForSave(IList usersToPersist, out DataTable usersCoreData, out IList usersRolesDataTablesList)
        {
            if (usersToPersist == null) throw new ArgumentNullException("usersToPersist");

            //Get us empty tables with the correct columns
            usersCoreData = renrelio.vbecs.DAL.VbecsUser.GetUserTemplateDataTable();
            usersRolesDataTablesList = new ArrayList(usersToPersist.Count);            

            foreach (VbecsUser userToSave in usersToPersist)
            {
                // Core columns are saved only for new users or users whose own fields changed;
                // role-only changes are excluded because base.IsDirty ignores roles.
                if (userToSave.DoesVbecsUserCoreRequireSave)
                {
                    // The exported row belongs to a separate template table, so ImportRow copies
                    // it into the shared core table.
                    usersCoreData.ImportRow(userToSave.ExportObjectCoreToDataRow());
                }

                if (userToSave.DivisionsAndRoles.IsDirty)
                {
                    // Each dirty user adds one table to the list; the rows identify their user
                    // through the VbecsUserId column and not by list position.
                    usersRolesDataTablesList.Add(userToSave.DivisionsAndRoles.ExportToSaveDataTable(userToSave));
                }
            }            
        }

        protected DataRow ExportObjectCoreToDataRow()
        {
            DataTable objectTemplateDataTable;

            //Get our template table with the appropriate columns, load a row with our values            
            objectTemplateDataTable = GetUserTemplateDataTable();
            // A fresh template table per call keeps this user's row as row 0 and isolated from
            // other users' rows.
            objectTemplateDataTable.Rows.Add(objectTemplateDataTable.NewRow());
            LoadDataRowFromThis(objectTemplateDataTable.Rows[0]);
            return objectTemplateDataTable.Rows[0];
        }

        protected bool SetPostSaveBrokenRulesBasedOnException(UniqueDatabaseConstraintViolatedException xcp)
        {
            // Each call passes true only for the uniqueness rule whose column matches the column
            // the database reported.
            return !Utility.ForcedCheckLogicAnd(
                !RuleBroken("UserNtLoginIsNotUnique", xcp.ConflictingDbColumnName == "VbecsUserId"),                
                !RuleBroken("UserDuzIsNotUnique", xcp.ConflictingDbColumnName == "UserDUZ"),
                !RuleBroken("UserInitialsAreNotUnique", xcp.ConflictingDbColumnName == "UserInitials"),
                !RuleBroken("VistaUserNameIsNotUnique", xcp.ConflictingDbColumnName == "VistaUserName"));                   
        }

        public static VbecsUser LogonToVbecs()
        {
            // Looks up the row by the current Windows logon name.
            DataRow userRow = renrelio.vbecs.DAL.VbecsUser.GetCheckForVbecsUser(LogonUser.LogonUserName);

            if (userRow == null)
            {
                // The Windows group checks run even when no row exists, so a group or membership
                // failure is reported ahead of "user not found".
                PerformWindowsRequirementsLogonCheck();
                throw new VbecsLogonException(StrRes.SysErrMsg.UC018.UserNotFound().ResString);
            }
            else
            {
                PerformWindowsRequirementsLogonCheck();
                VbecsUser loggedOnUser = new VbecsUser(userRow);

                // Rejects inactive users and users without any active role in an active division
                // before any global state changes.
                PerformUserAccessLogonCheck(loggedOnUser);

                //Enable sound alerts.
                Utility.EnableSound();
                ((renrelio.vbecs.Common.Configuration.VbecsUser)GlobalContext.Instance().CurrentVbecsUser).UserDuz = loggedOnUser.UserDuz;
                ((renrelio.vbecs.Common.Configuration.VbecsUser)GlobalContext.Instance().CurrentVbecsUser).UserVistAName = loggedOnUser.VistAUserName;
                return loggedOnUser;
            }                
        }

        /// <summary>
        /// Checks only the administrator domain group and membership; it returns nothing, and
        /// throws on the first failed check.
        /// </summary>
        public static void LogonToVbecsAdministrator()
        {
            if (!VbecsWindowsUser.DoesVbecsDomainGroupExist(true))                
                throw new VbecsLogonException(StrRes.SysErrMsg.UC018.
                    VbecsWindowsGroupDoesNotExist(VbecsConfig.Current.VbecsAdminDomainGroupName).ResString);
            if (!VbecsWindowsUser.IsCurrentUserAdministrator())
                throw new VbecsLogonException(StrRes.SysErrMsg.MUC01.UserIsNotAdminAndNotAuthorized().ResString);           
        }

        protected static void PerformWindowsRequirementsLogonCheck()
        {
            if (!VbecsWindowsUser.DoesVbecsDomainGroupExist(false))
                throw new VbecsLogonException(StrRes.SysErrMsg.UC018.
                    VbecsWindowsGroupDoesNotExist(VbecsConfig.Current.VbecsUserDomainGroupName).ResString);
            if (!VbecsWindowsUser.IsCurrentUserVbecsUser())
                throw new VbecsLogonException(StrRes.SysErrMsg.UC018.
                    UserIsNotAMemberVbecsGroup(VbecsConfig.Current.VbecsUserDomainGroupName).ResString);
        }

        protected static void PerformUserAccessLogonCheck(VbecsUser userToCheck)
        {
            if (userToCheck == null) throw new ArgumentNullException("userToCheck");

            // Checks run in a fixed order, so an inactive record is reported before missing
            // divisions, and missing divisions before missing active ones.
            if (!userToCheck.IsActive)
                throw new VbecsLogonException(StrRes.SysErrMsg.UC018.
                    UserRecordInactivated().ResString);
            if (userToCheck.DivisionsAndRoles.Count < 1)
                throw new VbecsLogonException(StrRes.SysErrMsg.UC018.
                    NoDivisionsConfigured().ResString);
            // Effective divisions are those whose role and division are both active, so a user
            // whose roles are all inactive fails here.
            if (userToCheck.DivisionsAndRoles.EffectiveDivisions.Count < 1)
                throw new VbecsLogonException(StrRes.SysErrMsg.UC018.
                    NoActiveDivisionRolesConfigured().ResString);
        }

        public void LogonToDivision(string divisionCode)
        {
            // Roles and permissions are reloaded from the database so the logon uses current data
            // and not a cached copy.
            LoadUserDivisionRoles();
            LoadUserSystemWidePermissions();

            _currentDivisionRole = DivisionsAndRoles[divisionCode];

            // The role's enum name is searched for "VisuallyImpaired"; this runs before the null
            // check below, hence its own null guard.
            LogonUser.IsVisuallyImpairedUser = _currentDivisionRole != null && _currentDivisionRole.Role.UserRoleId.ToString().IndexOf("VisuallyImpaired") != -1 ? true : false;
            if (_currentDivisionRole == null)
                throw new VbecsLogonException(StrRes.SysErrMsg.UC018.
                    UserIsNotAuthorizedToAccessDivisionOrItDoesNotExist(divisionCode).ResString);
            if (!_currentDivisionRole.IsActive)
                throw new VbecsLogonException(StrRes.SysErrMsg.UC018.
                    UserDivisionRoleInactivated(_currentDivisionRole.Division.DivisionName).ResString);

            // Uses the same lock as the LoggedOnUser getter while the static user and the
            // LogonUser division values are set.
            lock (typeof(VbecsUser))
            {
                _loggedOnUser = this;
                LogonUser.LogonUserDUZ = this.UserDuz;
                LogonUser.LogonUserDivisionCode = this.CurrentDivisionRole.Division.DivisionCode;
                LogonUser.NotDefined = false;
            }                         
        }

        /// <summary>
        /// Needs a current division role, so LogonToDivision must have run. Returns false for a
        /// blank printer name, a WMI error, or a non-zero ReturnValue.
        /// </summary>
        public bool SetDefaultPrinter()
        {            
            if (CurrentDivisionRole.Division.PrinterName != null && CurrentDivisionRole.Division.PrinterName.Trim().Length != 0)
            {
                // The printer name, with backslashes escaped, goes into the WMI object path inside single quotes.
                string path = "win32_printer.DeviceId='" +
                                CurrentDivisionRole.Division.PrinterName.Replace("\\", "\\\\") +
                                "'";
                 
                using (ManagementObject printer = new ManagementObject(path))
                {
                    try
                    {
                        ManagementBaseObject outParams =
                            printer.InvokeMethod("SetDefaultPrinter",
                              null, null);

                        return ((UInt32)outParams.Properties["ReturnValue"].Value) == 0;
                    }
                    catch (ManagementException)
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        private bool VerifyUsersDivisions()
        {
            // Finds the VistA account for this user's DUZ among all VistA users.
            VbecsVistAUser vistAUser = (VbecsVistAUser)VbecsVistAUser.GetAllVistAUsersHashedByDuz()[_duz];

            // Only effective divisions are compared; inactive roles may name divisions that VistA
            // no longer offers this user.
            for (int index = 0; index < DivisionsAndRoles.EffectiveDivisions.Count; index++)
            {
                string divisionCode = DivisionsAndRoles.EffectiveDivisions[index].DivisionCode;
                if (!vistAUser.AvailableDivisionsHashedByCode.ContainsKey(divisionCode))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Get the current logged on VBECS user.
        /// </summary>
        public static VbecsUser LoggedOnUser
        {
            get { lock (typeof(VbecsUser)) { return _loggedOnUser; } }
        }

        public VbecsUserDivisionRole CurrentDivisionRole
        {
            get { return _currentDivisionRole; }
        }
        
        public VbecsUserDivisionRolesCollection DivisionsAndRoles
        {
            get
            {
                if (_userDivisionRoles == null)
                {
                    LoadUserDivisionRoles();
                }

                return _userDivisionRoles;
            }
        }

        protected DataTable PermissionsTable
        {
            get
            {
                // Loads on first use and after RefreshFromDb has set the cache back to null.
                if (_vbecsUserPermissions == null)
                {
                    LoadUserSystemWidePermissions();
                }

                return _vbecsUserPermissions;
            }
        }

        public Guid VbecsUserGuid
        {
            get { return _guid; }
        }

        public string UserNTLoginID
        {
            get { return _ntLoginName; }
            set
            {
                if (_ntLoginName == value)
                    return;

                // IDs are stored uppercase. The length check is reached only when the not-set rule
                // call returns false, so a null ID is never measured; IDs over 30 characters are
                // invalid.
                _ntLoginName = value == null ? null : value.ToUpper();
                RuleBroken("UserNtLoginIdInvalid", 
                    !RuleBroken("UserNtLoginIdNotSet", StUiNullConvert.IsZeroString(_ntLoginName)) && _ntLoginName.Length > 30);
                // A changed value clears any uniqueness conflict left from an earlier save
                // attempt.
                RuleBroken("UserNtLoginIsNotUnique", false);
                OnPropertyChanged();
            }
        }

        public string UserName
        {
            get { return _ntName; }
            set
            {
                if (_ntName == value)
                    return;

                _ntName = value;
                // Names over 50 characters break UserNameTooLong; the length is read only when the
                // not-set call returns false.
                RuleBroken("UserNameTooLong",
                    !RuleBroken("UserNtNameNotSet", StUiNullConvert.IsZeroString(_ntName)) && _ntName.Length > 50);
                OnPropertyChanged();
            }
        }

        public string UserNameFromAD
        {
            get
            {
                String userNameFromActiveDirectory = String.Empty;
                // Scans the Active Directory list for an exact, case-sensitive match on the stored
                // uppercase ID; returns an empty string when there is no match.
                foreach (VbecsWindowsUser user in VbecsWindowsUser.VbecsUsersADList)
                {
                    if (user.LoginId == this.UserNTLoginID)
                    {
                        userNameFromActiveDirectory = user.FullName;
                        break;
                    }
                }
                return userNameFromActiveDirectory;
            }
        }

        public string UserDuz
        {
            get { return _duz; }
            set
            {
                if (_duz == value)
                    return;

                _duz = value;
                // A non-empty DUZ must match the VistA DUZ pattern; an empty one breaks
                // UserDuzNotSet instead.
                RuleBroken("UserDuzInvalid", !RuleBroken("UserDuzNotSet", StUiNullConvert.IsZeroString(_duz)) && !RegularExpressions.VistADuz().IsMatch(_duz));
                RuleBroken("UserDuzIsNotUnique", false);
                OnPropertyChanged();
            }
        }

        public string VistAUserName
        {
            get { return _vistaName; }
            set
            {
                if (_vistaName == value)
                    return;
                _vistaName = value;
                RuleBroken("VistaUserNameTooLong", 
                    !RuleBroken("VistaUserNameNotSet", StUiNullConvert.IsZeroString(_vistaName)) && _vistaName.Length > 50);
                RuleBroken("VistaUserNameIsNotUnique", false);
                OnPropertyChanged();
            }
        }

        public string UserEmail
        {
            get { return _email; }
            set
            {
                if (_email == value)
                    return;

                _email = value;
                // Email is optional: the pattern is checked only when a value is present.
                RuleBroken("UserEmailInvalid", !StUiNullConvert.IsZeroString(_email) && !RegularExpressions.EmailAddress().IsMatch(_email));
                OnPropertyChanged();
            }
        }

        public string UserInitials
        {
            get { return _initials; }
            set
            {
                if (_initials == value)
                    return;

                // Initials are trimmed and uppercased, so " ab " is stored as "AB"; more than 5
                // characters breaks the too-long rule.
                _initials = StNullConvert.IsNull(value) ? value : value.Trim().ToUpper();
                RuleBroken("UserInitialsAreTooLong", 
                    !RuleBroken("UserInitialsNotSet", StUiNullConvert.IsZeroString(_initials)) && _initials.Length > 5);
                RuleBroken("UserInitialsAreNotUnique", false);
                OnPropertyChanged();
            }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive == value)
                    return;

                _isActive = value;
                OnPropertyChanged();
            }
        }

        public override bool IsDirty
        {
            get
            {
                // Role changes count only if the role collection has been loaded; reading IsDirty
                // never triggers that load.
                return base.IsDirty ||
                    (_userDivisionRoles != null && _userDivisionRoles.IsDirty);
            }
            set
            {
                base.IsDirty = value;
            }
        }

        protected bool DoesVbecsUserCoreRequireSave
        {
            // Uses base.IsDirty so that changes to roles alone do not resave the core row.
            get { return base.IsDirty || IsNew; }
        }

        #region Implementation of IRecognizableByID

        public object GetObjectID()
        {
            return this.UserNTLoginID;
        }

        #endregion        

        private class VbecsUserIdComparer : BusinessObjectPropertyComparerBase
        {            
            protected override int CompareProperties(object x, object y)
            {
                VbecsUser xId = (VbecsUser)x;
                VbecsUser yId = (VbecsUser)y;

                // Orders users by login ID with the invariant culture.
                return Comparer.DefaultInvariant.Compare(xId.UserNTLoginID, yId.UserNTLoginID);
            }
        }

        public static BusinessObjectSortedHashList GetAllSortedById()
        {
            DataTable objectsData = renrelio.vbecs.DAL.VbecsUser.GetAllUsers();

            //Create our sorted collection for storing the objects, use numbers who are sorting to 
            //determine the size of the hash.
            BusinessObjectSortedHashList objects =
                new BusinessObjectSortedHashList(new VbecsUser.VbecsUserIdComparer(),
                                                 objectsData.Rows.Count);
            //Then populate it.
            foreach (DataRow dr in objectsData.Rows)
            {
                objects.Add(new VbecsUser(dr));
            }            

            return objects;
        }

        public static void InactivateUsers(IList usersToInactivate, UpdateFunction lastUpdateFunctionId)
        {            
            // Every element must be a VbecsUser. All flags are set before one combined save.
            foreach (VbecsUser userToDelete in usersToInactivate)
                userToDelete.IsActive = false;
            
            PersistUsers(usersToInactivate, lastUpdateFunctionId);
        }

        public static DataTable GetUserRolesList(int userRoleId)
        {
            return renrelio.vbecs.DAL.VbecsUser.GetUserRolesList(userRoleId);
        }
        
        public static IList GetAllUsers() { return ConvertUsersDataTableToList(renrelio.vbecs.DAL.VbecsUser.GetAllUsers()); }

        public static ArrayList GetActiveDivisionUsers(string divisionCode)
        {
            if (divisionCode == null) throw new ArgumentNullException("divisionCode");

            return ConvertUsersDataTableToList(renrelio.vbecs.DAL.VbecsUser.GetActiveDivisionUsers(divisionCode));
        }

        /// <summary>
        /// Gets all Vbecs users who have at least one user-role defined in the given VBECS/VistA/CPRS division.
        /// Such users may also have additional roles per this same division or other divisions.
        /// </summary>
        /// <param name="divisionCode">Filter users having roles only in this given logical (VbecsDivisions, etc.) division.</param>
        /// <returns>An IList of users.</returns>
        public static IList GetVbecsUsersWithRoleInGivenDivision(string divisionCode)
        {
            if (divisionCode == null) throw new ArgumentNullException("divisionCode");

            return ConvertUsersDataTableToList(renrelio.vbecs.DAL.VbecsUser.GetVbecsUsersWithRoleInGivenDivision(divisionCode));
        }

        protected static ArrayList ConvertUsersDataTableToList(DataTable dtTable)
        {
            ArrayList users = new ArrayList(dtTable.Rows.Count);

            foreach (DataRow dr in dtTable.Rows)
            {
                users.Add(new VbecsUser(dr));
            }

            return users;
        }
    }
}
