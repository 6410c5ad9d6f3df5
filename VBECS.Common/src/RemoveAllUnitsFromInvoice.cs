/*
 * Gives the procedure name and six parameter names for removing all units from an invoice.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class RemoveAllUnitsFromInvoice
        {
            public const string StoredProcName = "dbo.spRemoveAllUnitsFromInvoice";
            // Input Only
            public const string bloodunitrowversion = "@bloodunitrowversion";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string shipmentGuid = "@shipmentGuid";
            public const string shipmentrowversion = "@shipmentrowversion";

            /// <summary>
            /// shipmentGuid is the single required entry.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "shipmentGuid" };


        }
    }
}
