/*
 * Turns XML strings returned by VistA RPCs into ADO.NET data: a DataSet with an inferred schema,
 * one table taken out of it by position or by name, or a DataSet whose columns are all read-only.
 * The other loaders all parse through LoadXmlStringIntoDataSet and then apply their own checks. A
 * table is removed from its parsed DataSet before it is returned, so the caller gets a table that
 * belongs to no DataSet.
 */
using System;
using System.Data;
using System.IO;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;
using static renrelio.vbecs.Common.StrRes;
using VBECS.Shared.AppServices;
using System.Linq;

namespace renrelio.vbecs.DAL.VAL
{
    /// <summary>
    /// Vista Link Data Tranformation utility
    /// </summary>
    internal class DataTransformUtility
    {
        /// <summary>
        /// The private constructor means no instances can be created from outside the class, so its
        /// static members are the only way to use it.
        /// </summary>
        private DataTransformUtility()
        {
        }

        /// <summary>
        /// Set the Read-Only for all Columns in a DataSet
        /// </summary>
        private static DataSet MakeDataSetReadOnly(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                foreach (DataColumn column in table.Columns) { column.ReadOnly = true; }
            }
            return dataSet;            
        }

        internal static DataSet LoadXmlStringIntoDataSet(string xmlString)
        {
            if (xmlString == null) { throw new ArgumentNullException("xmlString"); }

            var dataSet = new DataSet();
            // InferSchema builds tables and columns from the element structure, so the shape of
            // the result follows whatever XML the RPC sent; XML that cannot be parsed throws from
            // ReadXml.
            dataSet.ReadXml(new StringReader(xmlString), XmlReadMode.InferSchema);
            return dataSet;
        }

        internal static DataTable LoadXmlStringIntoSingleDataTable(string xmlString)
        {
            if (xmlString == null) { throw new ArgumentNullException("xmlString"); }

            var dataSet = LoadXmlStringIntoDataSet(xmlString);

            if (dataSet.Tables.Count != 1) { throw new VistALinkException(SysErrMsg.VAL.DTUInvalidNumberOfDataTablesFoundAfterXmlConversion(dataSet.Tables.Count).ResString); }

            var dataTable = dataSet.Tables[0];
            // Removing the table detaches it from the DataSet, which a table must be before it can
            // be added to another DataSet.
            dataSet.Tables.RemoveAt(0);
            return dataTable;
        }

        internal static DataTable LoadXmlStringIntoNamedDataTable(string xmlString, string dataTableName)
        {
            if (xmlString == null) { throw new ArgumentNullException("xmlString"); }
            if (dataTableName == null) { throw new ArgumentNullException("dataTableName"); }

            var dataSet = LoadXmlStringIntoDataSet(xmlString);

            // Looking up a table by name returns null rather than throwing when nothing matches,
            // so the null check raises the error.
            var dataTable = dataSet.Tables[dataTableName];
            if (dataTable == null) { throw new VistALinkException(SysErrMsg.VAL.DTUNamedDataTableNotFoundAfterXmlConversion(dataTableName).ResString); }

            dataSet.Tables.Remove(dataTable);
            return dataTable;
        }


        /// <summary>
        /// Convert the XmlString to a DataSet
        /// </summary>
        internal static DataSet LoadXmlStringIntoReadOnlyDataSet(string xmlString)
        {
            if (xmlString == null) { throw new ArgumentNullException("xmlString"); }

            return MakeDataSetReadOnly(DataTransformUtility.LoadXmlStringIntoDataSet(xmlString));
        }
    }
}
