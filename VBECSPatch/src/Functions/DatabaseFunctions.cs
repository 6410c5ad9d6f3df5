/*
 * Lets NAnt build scripts query and update a SQL Server database through the "database" function
 * set. Each call opens its own connection to the master catalog with Windows authentication and
 * closes it before returning. get-connected-users reports sessions from sp_who2. The version
 * functions reach the target database through a bracket-quoted three-part name: the reads take the
 * row with the highest VbecsVersionId, and the update targets rows by Version to mark a build as
 * successfully patched.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using NAnt.Core;
using NAnt.Core.Attributes;


namespace VBECSPatch.Functions
{
	/// <summary>
	/// Summary description for DatabaseFunctions.
	/// </summary>
	[FunctionSet("database", "Database")]
	public class DatabaseFunctions : FunctionSetBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseFunctions"/> class.
		/// </summary>
		/// <param name="project">The current project.</param>
		/// <param name="properties">A collection of named properties.</param>
		public DatabaseFunctions(Project project, PropertyDictionary properties): base(project, properties)
		{
		}

		/// <summary>
		/// Bracket-quotes an identifier and doubles any closing bracket so the name can't end the
		/// quote early: "a]b" becomes "[a]]b]", and null becomes "[]".
		/// </summary>
		private static string QuoteName( string name )
		{
			return "[" + ( name == null ? string.Empty : name.Replace( "]" , "]]" ) ) + "]";
		}

		[Function("get-connected-users")]
		public static string GetConnectedUsers( string sql_server_name , string database_name )
		{
			DataSet dset = new DataSet();

			using( SqlConnection conn = new SqlConnection() )
			using( SqlCommand cmd = new SqlCommand() )
			{
				conn.ConnectionString = @"Data Source=" + sql_server_name 
					+ "; Initial Catalog=Master; Integrated Security=SSPI;";
			
				conn.Open();

				// sp_who2 gets five seconds before the command times out.
				cmd.CommandTimeout = 5;
				cmd.Connection = conn;
				cmd.CommandText = "sp_who2";
				cmd.CommandType = CommandType.StoredProcedure;

				SqlDataAdapter adapter = new SqlDataAdapter( cmd );
				adapter.Fill( dset , "spwho2" );
			}

			DataTable dtable = dset.Tables[ "spwho2" ];

			StringBuilder sb = new StringBuilder();
			// Rows with a null dbname are skipped, and the rest match database_name ignoring case.
			// Each match adds login, trimmed host name and SPID, separated by tabs and ending with
			// "\n\r". If nothing matches, the result is an empty string.
			foreach( DataRow row in dtable.Rows )
			{
				if( row[ "dbname" ] != DBNull.Value )
					if( string.Compare( (string)row[ "dbname" ] , database_name , true ) == 0 )
						sb.AppendFormat( "{0}\t{1}\t{2}\n\r" , row[ "login" ] , row[ "HostName" ].ToString().Trim() , row[ "SPID" ].ToString() );
			}
            GC.Collect();
			return sb.ToString();
		}

        [Function("get-source-vbecs-build-number")]
        public static string GetSourceVBECSBuildNumber(string sql_server_name, string database_name)
        {
            // returns source vbecs build number        
            string buildnumber;

            DataSet dset = new DataSet();

            using (SqlConnection conn = new SqlConnection())
            using (SqlCommand cmd = new SqlCommand())
            {
                conn.ConnectionString = @"Data Source=" + sql_server_name
                    + "; Initial Catalog=master; Integrated Security=SSPI;";

                conn.Open();

                cmd.Connection = conn;

                // TOP 1 with descending VbecsVersionId picks the newest version row. If the table
                // is empty, ExecuteScalar returns null and so does this method.
                cmd.CommandText = "SELECT TOP 1 Version FROM " + QuoteName(database_name) + ".dbo.VbecsVersion ORDER BY VbecsVersionId DESC";

                buildnumber = (String)cmd.ExecuteScalar();
            }

            GC.Collect();

            return buildnumber;

        }//GetSourceVBECSBuildNumber

        [Function("get-last-patch-indicator")]
        public static bool GetLastPatchIndicator(string sql_server_name, string database_name)
        {
            // returns the patch successful indicator of the latest version record
            bool lastpatchindicator;

            DataSet dset = new DataSet();

            using (SqlConnection conn = new SqlConnection())
            using (SqlCommand cmd = new SqlCommand())
            {
                conn.ConnectionString = @"Data Source=" + sql_server_name
                    + "; Initial Catalog=master; Integrated Security=SSPI;";

                conn.Open();

                cmd.Connection = conn;

                cmd.CommandText = "SELECT TOP 1 PatchSuccessfulIndicator FROM " + QuoteName(database_name) + ".dbo.VbecsVersion ORDER BY VbecsVersionId DESC";

                // The scalar is unboxed straight to bool, so the newest row must hold a bit value
                // in this column.
                lastpatchindicator = (Boolean)cmd.ExecuteScalar();
            }

            GC.Collect();

            return lastpatchindicator;

        }//GetLastPatchIndicator

        [Function("update-patch-successful-indicator")]
        public static void UpdatePatchSuccessfulIndicator(string sql_server_name, string database_name, string new_buildnumber)
        {
            // updates vbecs version table
            int result = 0;

            DataSet dset = new DataSet();
            using (SqlConnection conn = new SqlConnection())
            using (SqlCommand cmd = new SqlCommand())
            {
                conn.ConnectionString = @"Data Source=" + sql_server_name
                    + "; Initial Catalog=master; Integrated Security=SSPI;";

                conn.Open();

                cmd.Connection = conn;
                // Only rows for this Version whose flag is still 0 are changed. The version text
                // is sent as a parameter, and null is sent as an empty string.
                cmd.CommandText = "UPDATE " + QuoteName(database_name) + ".dbo.VbecsVersion SET PatchSuccessfulIndicator=1 WHERE Version=@Version and PatchSuccessfulIndicator=0";
                cmd.Parameters.AddWithValue("@Version", (object)new_buildnumber ?? string.Empty);

                result = cmd.ExecuteNonQuery();
            }

            GC.Collect();

            // Exactly one row must change. A build already marked (0 rows) and duplicated unmarked
            // rows (2 or more) both raise the Code_1000 error.
            if (result != 1)
                throw new Exception(VBECSPatch.Utils.ResourcesUtils.GetString("Code_1000"));

        }//UpdatePatchSuccessfulIndicator

    }//DatabaseFunctions

}//Namespace
