/*
 * Reads the role list and a user's division-role assignments, and saves changes to those
 * assignments. Reads map each row into models, reusing DivisionsService.LoadFromDataRow for the
 * division part of a joined row. Saving splits the models by RowVersion, null for new and non-null
 * for existing, fills one template table per group and sends the non-empty ones in a single
 * TransactionalGetValue call paired with the insert and update procedures. Every public method
 * catches exceptions inside its try, passes them to the optional callback, and the reads return
 * null on failure.
 */
using System;
using System.Linq;
using renrelio.vbecs.BOL.Models.Users.Containers;
using renrelio.vbecs.BOL.Models.Users;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;
using System.Data;
using System.Collections.Generic;
using System.Collections;

namespace renrelio.vbecs.BOL.Services.UserRoles
{
    public class UserRoleService : IUserRoleService
    {
        public UserRolesModel GetAllUserRoles(Action<Exception> exceptionCallback)
        {
            try
            {
                var result = ReferenceData.GetUserRoleList();
                var iEnumList = new List<UserRoleModel>(result.Rows.Count);
                iEnumList.AddRange(result.Rows.Cast<DataRow>().Select(dr => LoadFromDataRow(dr)));
                return new UserRolesModel(iEnumList);
            }
            catch (Exception e)
            {
                if (exceptionCallback != null)
                    exceptionCallback(e);
                return null;
            }
        }

        public UserDivisionsAndRolesModel GetUserDivisionsAndRolesByWID(string WID, Action<Exception> exceptionCallback)
        {
            try
            {
                var result = DAL.VbecsUser.GetVbecsUserDivisionsAndRoles(WID);
                var iEnumList = new List<UserDivisionRoleModel>(result.Rows.Count);
                iEnumList.AddRange(result.Rows.Cast<DataRow>().Select(dr => LoadDivisionsAndRolesFromDataRow(dr)));

                return new UserDivisionsAndRolesModel(iEnumList);
            }
            catch (Exception e)
            {
                if (exceptionCallback != null)
                    exceptionCallback(e);
                return null;
            }
        }

        public void SaveUserDivisionRolesByWID(string WID, List<UserDivisionRoleModel> models, Action<Exception> exceptionCallback)
        {
            // Both templates are fetched outside the try, so a failure here propagates to the
            // caller instead of reaching the callback.
            DataTable insertdt = DAL.VbecsUser.GetVbecsUserDivisionRoleSaveTemplateDataTable();
            DataTable updateddt = DAL.VbecsUser.GetVbecsUserDivisionRoleSaveTemplateDataTable();
            try
            {
                DataRow newRow;
                StoredProcedure sp = new StoredProcedure();

                foreach (UserDivisionRoleModel model in models)
                {
                    // A null RowVersion marks an assignment never saved, so it goes to the insert
                    // table; any other value goes to the update table.
                    if (model.RowVersion == null)
                    {
                        //Inserted
                        newRow = insertdt.NewRow();
                        // The row is added empty and filled afterwards by CreateEntity, which
                        // writes into this same row object.
                        insertdt.Rows.Add(newRow);
                    }
                    else
                    {
                        //Edited
                        newRow = updateddt.NewRow();
                        updateddt.Rows.Add(newRow);
                    }

                    // A null Division or Role throws here into the outer catch, before any
                    // database call, so nothing at all is saved.
                    CreateEntity(WID, model, newRow, UpdateFunction.VbecsEditUsers, exceptionCallback);
                }

                ArrayList tables = new ArrayList();
                ArrayList queries = new ArrayList();

                // A procedure is added only when its table has rows, and queries and tables are
                // added at matching positions so index i of one pairs with index i of the other;
                // for example two new and no edited models give one query,
                // spInsertVbecsUserDivisionRole, with one table.
                if (insertdt.Rows.Count > 0)
                {
                    queries.Add("dbo.spInsertVbecsUserDivisionRole");
                    tables.Add(insertdt);
                }
                if (updateddt.Rows.Count > 0)
                {
                    queries.Add("dbo.spUpdateVbecsUserDivisionRole");
                    tables.Add(updateddt);
                }

                try
                {
                    sp.TransactionalGetValue(queries, tables);
                }
                catch (UniqueDatabaseConstraintViolatedException e)
                {
                    // The rethrown exception is caught by the outer handler and reaches the
                    // callback like any other.
                    throw e;
                }
            }
            catch (Exception e)
            {
                if (exceptionCallback != null)
                    exceptionCallback(e);
            }
        }

        private void CreateEntity(string WID, UserDivisionRoleModel model, DataRow dtRow, UpdateFunction lastUpdateFunction, Action<Exception> exceptionCallback)
        {
            dtRow["VbecsUserId"] = WID.ToDb();
            dtRow["DivisionCode"] = model.Division.DivisionCode.ToDb();
            dtRow["RecordStatusCode"] = Utility.GetRecordStatusCodeCharFromBoolean(model.IsActive);
            dtRow["RowVersion"] = model.RowVersion.ToDb();
            dtRow["LastUpdateFunctionId"] = (int)lastUpdateFunction;
            // The role enum is stored as its integer id.
            dtRow["UserRoleId"] = ((int)model.Role.UserRoleId).ToDb();
        }

        protected UserRoleModel LoadFromDataRow(DataRow dtRow)
        {
            // A UserRoleId not defined in UserRoleType falls back to UserAdmin; for example a row
            // with id 999 loads as UserAdmin while keeping the row's role name.
            var userRoleId = dtRow["UserRoleId"].ToInt32(0);
            UserRoleType roleId = Enum.IsDefined(typeof(UserRoleType), userRoleId) ? (UserRoleType)userRoleId : UserRoleType.UserAdmin;
            string roleName = dtRow["UserRoleName"].ToString();
            var m = new UserRoleModel(roleId, roleName);
            return m;
        }

        private UserDivisionRoleModel LoadDivisionsAndRolesFromDataRow(DataRow dtRow)
        {
            // The joined row must carry the role columns, every division column that
            // DivisionsService.LoadFromDataRow reads, and the UserDivisionRole-prefixed status and
            // row version, which are kept apart from the division's own RecordStatusCode.
            var result = new UserDivisionRoleModel
            {
                Role = LoadFromDataRow(dtRow),
                Division = DivisionsService.LoadFromDataRow(dtRow),
                IsActive = Utility.GetIsActiveStatusByStatusCode(dtRow["UserDivisionRoleRecordStatusCode"]),
                RowVersion = dtRow["UserDivisionRoleRowVersion"].ToRowversion()
            };
            return result;
        }
    }
}
