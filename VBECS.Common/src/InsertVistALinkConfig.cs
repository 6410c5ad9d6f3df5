/*
 * Holds the procedure name and eight parameter names for inserting a VistALink configuration row.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InsertVistALinkConfig
        {
            public const string StoredProcName = "dbo.spInsertVistALinkConfig";
            // Input Only
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string serveralias = "@serveralias";
            public const string serverapphandle = "@serverapphandle";
            public const string vistadomainname = "@vistadomainname";
            public const string vistaipaddress = "@vistaipaddress";
            public const string vistaportnumber = "@vistaportnumber";

            /// <summary>
            /// Only the server alias, application handle and port are listed. vistadomainname,
            /// vistaipaddress and the last-update stamps are not marked required here.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "serveralias", "serverapphandle", "vistaportnumber" };


        }
    }
}
