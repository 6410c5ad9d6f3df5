/*
 * Gives the outgoing invoice report procedure name and its two parameters, divisioncode and
 * shipmentguid, both required.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class OutGoingInvoiceReport2
        {
            public const string StoredProcName = "dbo.spOutGoingInvoiceReport2";
            // Input Only
            public const string divisioncode = "@divisioncode";
            public const string shipmentguid = "@shipmentguid";

            public static string[] RequiredParameters = new string[] { "divisioncode", "shipmentguid" };


        }
    }
}
