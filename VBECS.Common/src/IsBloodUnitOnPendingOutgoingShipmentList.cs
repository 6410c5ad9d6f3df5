/*
 * Names the pending outgoing shipment check procedure and its one parameter.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class IsBloodUnitOnPendingOutgoingShipmentList
        {
            public const string StoredProcName = "dbo.spIsBloodUnitOnPendingOutgoingShipmentList";
            // Input Only
            public const string BloodUnitGuid = "@BloodUnitGUID";

            /// <summary>
            /// The entry matches the field name BloodUnitGuid, not its value.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "BloodUnitGuid" };


        }
    }
}
