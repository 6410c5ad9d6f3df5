/*
 * Holds one user's division roles keyed by trimmed division code, and keeps two division lists
 * alongside them: all divisions, and effective divisions where both the role and the division are
 * active. Add puts each role in the table and the lists and subscribes to the role's RoleChanged
 * event. Later active-flag changes then move the division in or out of the effective list without
 * a rebuild. For saving, ExportToSaveDataTable writes only dirty roles, and IsDirty reports
 * whether any role has unsaved changes.
 */
using System;
using System.Collections;
using System.Data;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// Provides a collection of <see cref="VbecsUserDivisionRole"/> items
    /// that uniquely identifies distinct VBECS user/division/role associations.
    /// </summary>
    public class VbecsUserDivisionRolesCollection : IEnumerable
    {        
        #region Constants

        /// <summary>
        /// Specifies the typical number of divisions in which users may be authorized.
        /// Used when <see cref="Hashtable"/> is instantiated to minimize re-sizing and
        /// improve insertion/access performance.
        /// </summary>
        private const int TypicalNumberOfDivisions = 5;
        
        #endregion

        private Hashtable _divisionRoles;
        private DivisionCollection _allUserDivisions;
        private DivisionCollection _effectiveDivisions;
        
        public VbecsUserDivisionRolesCollection()
        {
            _divisionRoles = new Hashtable(TypicalNumberOfDivisions);
            _allUserDivisions = new DivisionCollection();
            _effectiveDivisions = new DivisionCollection();
        }
        
        public VbecsUserDivisionRolesCollection(DataTable sourceDataTable)
            : this()
        {            
            if (sourceDataTable == null) throw new ArgumentNullException("sourceDataTable");

            foreach (DataRow dr in sourceDataTable.Rows)
            {
                Add(new VbecsUserDivisionRole(dr));
            }
        }

        public VbecsUserDivisionRole Add(VbecsUserDivisionRole roleToAdd)
        {
            if (roleToAdd == null) throw new ArgumentNullException("roleToAdd");
            // Keys are trimmed, so "589" and " 589" count as the same division and the second Add
            // throws.
            if (_divisionRoles.ContainsKey(roleToAdd.Division.DivisionCode.Trim())) throw new ArgumentException(StrRes.SysErrMsg.Common.VbecsUserRoleIsAlreadyInTheCollection(roleToAdd.Division.DivisionCode).ResString);

            _divisionRoles.Add(roleToAdd.Division.DivisionCode.Trim(), roleToAdd);

            _allUserDivisions.Add(roleToAdd.Division);
            // A division is effective only when both the role and the division itself are active.
            if (roleToAdd.IsActive && roleToAdd.Division.IsActive)
            {
                _effectiveDivisions.Add(roleToAdd.Division);
            }

            // The subscription keeps the effective list in step when the role's active flag or
            // role changes after being added.
            roleToAdd.RoleChanged += OnRoleInCollectionChanged;
            
            return roleToAdd;
        }

        protected void OnRoleInCollectionChanged(object sender, EventArgs e)
        {
            UpdateEffectiveDivisionListOnRoleChange((VbecsUserDivisionRole)sender);
        }

        /// <summary>
        /// Example: a role that was active in an active division becomes inactive; it exists in the
        /// list but should not, so it is removed. Re-activating it adds the division back.
        /// </summary>
        protected void UpdateEffectiveDivisionListOnRoleChange(VbecsUserDivisionRole changedRole)
        {
            if (changedRole == null) throw new ArgumentNullException("changedRole");

            int existingIndex = _effectiveDivisions.IndexOf(changedRole.Division);
            bool existsInEffectiveDivisions = (existingIndex != -1);
            // Only the two active flags are compared; AllDivisions is never changed after Add.
            bool shouldBeInEffectiveCollection = changedRole.IsActive && changedRole.Division.IsActive;
            
            //Is there anything we need to do?
            if (shouldBeInEffectiveCollection == existsInEffectiveDivisions)
                return;

            //It should be, but is not
            if (shouldBeInEffectiveCollection)
                _effectiveDivisions.Add(changedRole.Division);
            //It exists in the collection and it should not be
            else
                _effectiveDivisions.RemoveAt(existingIndex);
        }

        /// <summary>
        /// Writes only dirty roles, so an untouched role produces no row; each row carries the
        /// owning user's login ID.
        /// </summary>
        internal DataTable ExportToSaveDataTable(VbecsUser userToSaveRolesFor)
        {            
            if (userToSaveRolesFor == null) throw new ArgumentNullException("userToSaveRolesFor");
           
            DataTable saveTable = renrelio.vbecs.DAL.VbecsUser.GetVbecsUserDivisionRoleSaveTemplateDataTable();
          
            foreach (VbecsUserDivisionRole roleToExport in _divisionRoles.Values)
            {
                if (roleToExport.IsDirty)
                {
                    saveTable.Rows.Add(roleToExport.LoadDataRowFromThis(saveTable.NewRow(),userToSaveRolesFor));
                }
            }

            return saveTable;            
        }
        
        public VbecsUserDivisionRole this[string divisionCode]
        {
            get
            {
                if (divisionCode == null) throw new ArgumentNullException("divisionCode");
                // Hashtable returns null for a missing key, so an unknown division yields null
                // rather than an exception; LogonToDivision relies on that.
                return (VbecsUserDivisionRole)_divisionRoles[divisionCode.Trim()];
            }
        }
        
        public DivisionCollection AllDivisions
        {
            get { return _allUserDivisions; }
        }

        public DivisionCollection EffectiveDivisions
        {
            get { return _effectiveDivisions; }
        }

        public int Count
        {
            get { return _divisionRoles.Count; }
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // Enumerates in hashtable order, not in the order roles were added.
            return _divisionRoles.Values.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Determine if any role in the collection has unsaved changes.
        /// </summary>
        /// <value>
        /// True if at least one role is dirty, false otherwise.
        /// </value>
        public bool IsDirty
        {
            get
            {
                foreach (VbecsUserDivisionRole dirtyDetector in _divisionRoles.Values)
                {
                    if (dirtyDetector.IsDirty)
                        return true;
                }

                return false;
            }
        }
    }
}
