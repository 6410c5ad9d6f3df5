/*
 * Names the cache insert procedure and its five parameters as constants.
 */
namespace renrelio.vbecs.Common
{
    public abstract partial class VbecsStoredProcs
    {
        public abstract class InsertVistaCache
        {
            public const string StoredProcName = "dbo.spInsertVistaCache";
            // Input Only
            public const string lastupdatedate = "@lastupdatedate";
            public const string lastupdatefunctionid = "@lastupdatefunctionid";
            public const string lastupdateuser = "@lastupdateuser";
            public const string vistadatasetname = "@vistadatasetname";
            public const string vistaxml = "@vistaxml";

            /// <summary>
            /// The two listed entries are the data set name and the XML payload, and the three
            /// last-update stamps are not listed.
            /// </summary>
            public static string[] RequiredParameters = new string[] { "vistadatasetname", "vistaxml" };


        }
    }
}
