/*
 * Gives the procedure name and eight parameter names for releasing ordered units by blood unit.
 * The fields mix PascalCase and lowercase names, and each value keeps its field's casing except
 * BloodUnitGuid, whose value is "@BloodUnitGUID".
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class ReleaseOrderedUnitsByBloodUnit
        {
            public const string StoredProcName = "dbo.spReleaseOrderedUnitsByBloodUnit";
            // Input Only
            public const string BloodUnitGuid = "@BloodUnitGUID";
            public const string divisioncode = "@divisioncode";
            public const string lastupdatedate = "@lastupdatedate";
            public const string LastUpdateFunctionId = "@LastUpdateFunctionId";
            public const string LastUpdateUser = "@LastUpdateUser";
            public const string ReleaseDate = "@ReleaseDate";
            public const string ReleaseTechId = "@ReleaseTechId";
            public const string RowVersion = "@RowVersion";

            /// <summary>
            /// Entries use the field names' own casing, such as "ReleaseDate" and "RowVersion", so
            /// they match the field names exactly.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "BloodUnitGuid", "divisioncode", "ReleaseDate", "ReleaseTechId", "RowVersion" };


        }
    }
}
