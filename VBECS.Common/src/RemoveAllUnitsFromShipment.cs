/*
 * Names the shipment unit removal procedure and its five parameters, which have the same names as
 * those of RemoveAllUnitsFromBloodUnitShipment under a different procedure.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class RemoveAllUnitsFromShipment
        {
            public const string StoredProcName = "dbo.spRemoveAllUnitsFromShipment";
            // Input Only
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string rowversion = "@rowversion";
            public const string shipmentGuid = "@shipmentGuid";

            /// <summary>
            /// As in that group, only shipmentGuid is listed.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "shipmentGuid" };


        }
    }
}
