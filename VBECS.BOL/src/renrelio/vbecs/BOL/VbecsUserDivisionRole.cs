using System;
using System.Data;
using System.Reflection;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// Wraps the <see cref="Role"/> and a <see cref="renrelio.vbecs.BOL.Division"/> that
    /// together represent a VBECS users 
    /// divisional role.  Various inherited IDataRowRecognizable implementations
    /// guarantee enforceable data pre-validation constraints.
    /// </summary>    
    public class VbecsUserDivisionRole : BaseBusinessObject
    {
        public event EventHandler RoleChanged;

        private readonly Division _division;
        private bool _isActive;
        private UserRole _role;

        private VbecsUserDivisionRole()
        {
            // A role built this way starts inactive and with a null role. The constructor does not
            // set the "Role" broken rule; it only comes from the initial rule set or a later
            // assignment.
            SetInitialBrokenRules("UserDivisionRole", "BaseRuleSet");

            this._role = null;
            this._isActive = false;
         
            // The object starts new and dirty so that a role added for a division is exported on
            // the next save.
            this.IsNew = this.IsDirty = true;
        }

        /// <summary>
        /// Initializes a new instance of this class to represent a new role for the specified
        /// division.
        /// </summary>
        /// <param name="division">The division with which the new role is associated.</param>
        public VbecsUserDivisionRole(Division division)
            : this()
        {
            if (division == null) throw new ArgumentNullException("division");

            _division = division;            
        }

        /// <summary>
        /// Initializes a new instance of this class from an existing virtual table row.
        /// This is a <i>trusted source instantiation</i> constructor where all RuleSet
        /// validation for the specified data row is bypassed but is unconditionally
        /// checked again via IsValid before function completion.
        /// </summary>
        /// <param name="dtRow">The virtual table row containing the properties for this new object instance.</param>
        /// <exception cref="BusinessObjectException">If the supplied dtRow is not valid.</exception>
        internal VbecsUserDivisionRole(DataRow dtRow) : this()
        {
            // The division and the role are both read from the same joined row, so that row must
            // carry division columns as well as role columns.
            _division = new Division(dtRow);
            LoadFromDataRow(dtRow);
        }

        /// <summary>
        /// Fills this instance with the supplied virtual data table row values.
        /// </summary>
        /// <param name="dtRow">A data row containing the properties to be applied.</param>
        protected override void LoadFromDataRow(DataRow dtRow)
        {
            Utility.RequireNonNullColumns(dtRow, new string[]
                {                    
                    "UserDivisionRoleRecordStatusCode",
                    "UserDivisionRoleRowVersion"
                });

            // Assigning through the setters fires RoleChanged. No handler is attached yet during
            // construction, because Add subscribes afterwards.
            Role = new UserRole(dtRow);
            IsActive = Utility.GetIsActiveStatusByStatusCode(dtRow["UserDivisionRoleRecordStatusCode"]);
            RowVersion = StDbNullConvert.ToRowversion(dtRow["UserDivisionRoleRowVersion"]);

            if (!IsValid)
            {
                throw new BusinessObjectException(
                    StrRes.SysErrMsg.Common.
                    InvalidDataLoadedFromDataRowIntoBusinessObject(
                    typeof(VbecsUserDivisionRole).Name, 
                    MethodInfo.GetCurrentMethod().Name).ResString);
            }

            // The flags are reset last, because the Role and IsActive setters above marked the
            // object dirty.
            IsNew = IsDirty = false;
        }

        /// <summary>
        /// Do not use this method, it is not supported.
        /// </summary>
        /// <param name="dtRow"></param>
        /// <returns></returns>
        public override DataRow LoadDataRowFromThis(DataRow dtRow)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The user's login ID is written into the row because a role has no reference back to its
        /// user.
        /// </summary>
        public DataRow LoadDataRowFromThis(DataRow dtRow, VbecsUser userToSaveRoleFor)
        {
            if (userToSaveRoleFor == null)
                throw new ArgumentNullException("userToSaveRoleFor");
            Utility.RequireColumns(dtRow, new string[] { "VbecsUserId", "RecordStatusCode", "DivisionCode", "RowVersion" });

            if (!IsValid)
            {
                throw new BusinessObjectException(
                    StrRes.SysErrMsg.Common.
                    UnableToSaveInvalidBusinessObject(
                    typeof(VbecsUserDivisionRole).Name).ResString);
            }

            // The role columns are filled first, and then this method overwrites the user,
            // division, status and row version columns.
            _role.LoadDataRowFromThis(dtRow);

            dtRow["VbecsUserId"] = userToSaveRoleFor.UserNTLoginID;
            dtRow["DivisionCode"] = StDbNullConvert.From(Division.DivisionCode);
            dtRow["RecordStatusCode"] = Utility.GetRecordStatusCodeCharFromBoolean(IsActive);
            dtRow["RowVersion"] = StDbNullConvert.From(RowVersion);
            return dtRow;
        }

        /// <summary>
        /// All properties call this when setting their value to mark
        /// the object as being dirty and in need of a save. Any classes
        /// that do not use the all or nothing set properties that inherit
        /// from this must call this when setting their property. 
        /// </summary>        
        protected virtual void OnPropertyChanged()
        {
            IsDirty = true;

            // Every change is raised so that the owning collection can recompute whether the
            // division is effective.
            if (RoleChanged != null) RoleChanged(this, EventArgs.Empty);
        }

        public Division Division
        {
            get { return _division; }
        }
        
        public UserRole Role
        {
            get { return _role; }
            set
            {
                // Compares by reference, so assigning an equal but separate UserRole still marks
                // the role dirty.
                if (value == _role)
                    return;

                _role = value;
                RuleBroken("Role", _role == null);                
                OnPropertyChanged();
            }
        }
        
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (value == _isActive)
                    return;

                _isActive = value;
                OnPropertyChanged();
            }
        }
    }
}
