/*
 * Fetches rows from the stored procedure dbo.spGetAllAboRH, passing the two flags as bit
 * parameters, and returns the first result table.
 */
namespace renrelio.vbecs.DAL {
    using System.Data;
    using System.Data.SqlClient;
    using renrelio.vbecs.Common;
    
    
    public class AboRh {
        
        public static System.Data.DataTable GetAllAboRH(bool allowmissingrh, bool allowpooled) {
            System.Data.SqlClient.SqlParameter[] param = new System.Data.SqlClient.SqlParameter[] {
                    new System.Data.SqlClient.SqlParameter("@allowmissingrh", System.Data.SqlDbType.Bit),
                    new System.Data.SqlClient.SqlParameter("@allowpooled", System.Data.SqlDbType.Bit)};
            param[0].Value = allowmissingrh;
            param[1].Value = allowpooled;
            // Only Tables[0] is returned; any further result sets the procedure produces are
            // dropped.
            return renrelio.vbecs.Common.StoredProcedure.GetData("dbo.spGetAllAboRH", param).Tables[0];
        }
    }
}
