/*
 * Queries VistA laboratory tests by name, and laboratory test results by date range, division,
 * test list and patient list. Lists are passed as RPC array parameters built by
 * GetRpcArrayParameter, numbered from 1 in list order. For the results query, each LabTest table
 * gains a ResultDateTime column converted from the HL7 TestDate value.
 */
using System;
using System.Data;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using System.Collections;
using VBECS.Shared.AppServices;

namespace renrelio.vbecs.DAL.VAL
{
    public class LaboratoryTest
    {
        private const string LABORATORY_TEST_LOOKUP_RPC_NAME = "VBECS LABORATORY TEST LOOKUP";
        private const string LABORATORY_TEST_RESULT_LOOKUP_RPC_NAME = "VBECS LAB TEST RESULTS LOOKUP";
        private const string LABORARORY_TEST_TABLENAME = "LabTest";
        private const string VISTA_DATE_FORMAT = "yyyyMMdd";

        public static DataTable GetLaboratoryTestData(string testName)
        {
            if (testName == null) { throw new ArgumentNullException("testName"); }

            DataSet dataSet = new DataSet();
            var xmlString = VistaLinkConnectionContext.Instance().VistaLinkBroker.ExecuteRpc(LABORATORY_TEST_LOOKUP_RPC_NAME,
                parameters => parameters.Add(new VistALink.OpenLibrary.RpcStringParameter(1, testName)));  
             
            dataSet = DataTransformUtility.LoadXmlStringIntoDataSet(xmlString);

            // The table named LabTest is preferred; otherwise the first table inferred from the
            // reply is returned.
            if (!dataSet.Tables.Contains(LABORARORY_TEST_TABLENAME)) { return dataSet.Tables[0]; }
            else { return dataSet.Tables[LABORARORY_TEST_TABLENAME]; }
        }

        public static DataSet GetLaboratoryTestResults(DateTime startDate, DateTime endDate, string divisionCode, ArrayList tests, ArrayList patients) 
        {
            // An empty patient list is rejected with ArgumentNullException. An empty tests list
            // only yields an empty array parameter.
            if (patients.Count < 1) { throw new ArgumentNullException("patients"); }

            // The start date is sent only when it is set and not in the future; otherwise the
            // parameter is an empty string. The yyyyMMdd format drops the time of day.
            string sDate = ((startDate <= DateTime.Now) && (startDate != DateTime.MinValue)) ? startDate.ToString(VISTA_DATE_FORMAT) : null;
            // The end date sent is endDate, capped at today, whenever the condition holds;
            // otherwise the parameter is left empty.
            string eDate = ((endDate >= startDate) || (endDate <= DateTime.Now)) ? ((endDate <= DateTime.Now) ? endDate : DateTime.Now).ToString(VISTA_DATE_FORMAT) : null;

            // Parameters 1 to 3 are strings, with null sent as an empty string; parameters 4 and 5
            // are the test and patient arrays.
            var xmlString = VistaLinkConnectionContext.Instance().VistaLinkBroker.ExecuteRpc(LABORATORY_TEST_RESULT_LOOKUP_RPC_NAME,
                parameters =>
                    {
                        parameters.Add(new VistALink.OpenLibrary.RpcStringParameter(1, sDate ?? string.Empty));
                        parameters.Add(new VistALink.OpenLibrary.RpcStringParameter(2, eDate ?? string.Empty));
                        parameters.Add(new VistALink.OpenLibrary.RpcStringParameter(3, divisionCode ?? string.Empty));
                        parameters.Add(GetRpcArrayParameter(4, tests));
                        parameters.Add(GetRpcArrayParameter(5, patients));
                    });
            
            var dataSet = DataTransformUtility.LoadXmlStringIntoDataSet(xmlString);

            foreach (DataTable table in dataSet.Tables)
            {
                if (table.TableName == LABORARORY_TEST_TABLENAME)
                {
                    table.Columns.Add(new DataColumn("ResultDateTime", typeof(DateTime)));
                    foreach (DataRow rw in table.Rows)
                    {
                        if ((rw.Table.Columns.Contains("TestDate")) && (!rw.IsNull("TestDate")))
                        {
                            // ResultDateTime is filled only for rows that have a non-null
                            // TestDate.
                            rw["ResultDateTime"] = Common.HL7DateFormat.ConvertHL7DateTime(rw["TestDate"].ToString());
                        }
                    }
                }
            }
            return dataSet;
        }

        /// <summary>
        /// Keys are 1-based positions written as strings, and each holds the element's ToString
        /// value. For example, a list of two tests becomes keys "1" and "2".
        /// </summary>
        private static RpcArrayParameter GetRpcArrayParameter(int index, ArrayList arr)
        {
            Hashtable ht = new Hashtable();

            for (int i = 0; i < arr.Count; i++)
            {
                ht.Add(Convert.ToString(i + 1), arr[i].ToString());
            }

            RpcArrayParameter rpcArray = new RpcArrayParameter(index, ht);
            return rpcArray;
        }
    }
}
