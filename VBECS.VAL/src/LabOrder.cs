/*
 * Looks up VistA lab data by a string key: the lab order for a specimen UID, and the accession for
 * a lab order number. Both run an RPC with the key as string parameter 1 and return the XML reply
 * as a DataSet. The accession lookup also adds a SpecimenCollectionDate column to the LabTest
 * table, converted from each row's HL7 CollectionDateTime value.
 */
using System;
using System.Data;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using VBECS.Shared.AppServices;

namespace renrelio.vbecs.DAL.VAL
{
    public class LabOrder
    {
        private const string LAB_ORDER_LOOKUP_BY_UID_RPC_NAME = "VBECS LAB ORDER LOOKUP BY UID";
        private const string LAB_ACCESSION_LOOKUP_BY_LAB_ORDER_NUMBER = "VBECS LAB ACCESSION UID LOOKUP";
        /// <summary>
        /// This is the name of the table whose rows receive the converted collection date.
        /// </summary>
        private const string LAB_TEST_TABLE_NAME = "LabTest";


        public static DataSet GetLabOrderNumberBySpecimenUID(string specimenUID)
        {
            if (specimenUID == null) { throw new ArgumentNullException("specimenUID"); }

            var xmlString = VistaLinkConnectionContext.Instance().VistaLinkBroker.ExecuteRpc(LAB_ORDER_LOOKUP_BY_UID_RPC_NAME,
                parameters => parameters.Add(new RpcStringParameter(1, specimenUID)));
            
            return DataTransformUtility.LoadXmlStringIntoDataSet(xmlString);
        }

        public static DataSet GetLabAccessionByLabOrderNumber(string labOrderNumber)
        {
            if (labOrderNumber == null) { throw new ArgumentNullException("labOrderNumber"); }

            var xmlString = VistaLinkConnectionContext.Instance().VistaLinkBroker.ExecuteRpc(LAB_ACCESSION_LOOKUP_BY_LAB_ORDER_NUMBER,
                parameters => parameters.Add(new RpcStringParameter(1, labOrderNumber)));             

            var dataSet = DataTransformUtility.LoadXmlStringIntoDataSet(xmlString);
            foreach (DataTable table in dataSet.Tables)
            {
                if (table.TableName == LAB_TEST_TABLE_NAME)
                {
                    // The new column is added even when no row has a CollectionDateTime, in which
                    // case every row keeps DBNull.
                    table.Columns.Add(new DataColumn("SpecimenCollectionDate", typeof(DateTime)));
                    foreach(DataRow rw in table.Rows)
                    {
                        // The column check covers replies whose inferred schema has no
                        // CollectionDateTime column.
                        if ((rw.Table.Columns.Contains("CollectionDateTime")) && (!rw.IsNull("CollectionDateTime")))
                        {
                            rw["SpecimenCollectionDate"] = Common.HL7DateFormat.ConvertHL7DateTime(rw["CollectionDateTime"].ToString());
                        }
                    }
                }
            }
            return dataSet;
        }
    }
}
