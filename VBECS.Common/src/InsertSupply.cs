/*
 * Gives the supply insert procedure name and one constant per parameter, seventeen in all, each
 * holding the "@"-prefixed parameter name. The class is abstract and holds only constants and a
 * static array, so it is never instantiated and serves only to group these names.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InsertSupply
        {
            public const string StoredProcName = "dbo.spInsertSupply";
            // Input Only
            public const string availablequantity = "@availablequantity";
            public const string comments = "@comments";
            public const string divisioncode = "@divisioncode";
            public const string invoicenumber = "@invoicenumber";
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string lotexpirationdate = "@lotexpirationdate";
            public const string lotnumber = "@lotnumber";
            public const string lotquantity = "@lotquantity";
            public const string manufacturername = "@manufacturername";
            public const string receiptdate = "@receiptdate";
            public const string receipttechid = "@receipttechid";
            public const string satisfactoryindicator = "@satisfactoryindicator";
            public const string supplyguid = "@supplyguid";
            public const string supplyname = "@supplyname";
            public const string supplytypeid = "@supplytypeid";

            /// <summary>
            /// Five entries, keyed by supplyguid. The lot, quantity, manufacturer, invoice and
            /// comment parameters are outside the list, as are the last-update stamps.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "divisioncode", "receiptdate", "receipttechid", "supplyguid", "supplytypeid" };


        }
    }
}
