using System;

namespace renrelio.vbecs.DAL.VAL.RPC
{
    /// <summary>
    /// VistA component class data methods.
    /// </summary>   
    public class ComponentClass : MarshalByRefObject
    {
        /// <summary>
        /// Gets component class data for VistA.
        /// </summary>
        /// <returns>XML representing VistA component class data</returns>
        public string GetComponentClassList()
        {
            // The stored procedure takes no parameters, so the overload without parameters is used
            // and the rows come back concatenated as one XML string.
            return RpcDataReader.GetXmlData("dbo.spVistaGetXmlComponentClass");
        }
    }
}
