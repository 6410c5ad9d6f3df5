/*
 * Names the procedure and five parameter names for removing all units from a blood unit shipment.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class RemoveAllUnitsFromBloodUnitShipment
        {
            public const string StoredProcName = "dbo.spRemoveAllUnitsFromBloodUnitShipment";
            // Input Only
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string rowversion = "@rowversion";
            /// <summary>
            /// shipmentGuid is camelCase in both the field and the value.
            /// </summary>
            public const string shipmentGuid = "@shipmentGuid";

            /// <summary>
            /// Only shipmentGuid is required, and rowversion is not listed.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "shipmentGuid" };


        }
    }
}
