using System;
using System.Linq;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Retrieves an incomin shipment from SpGetIncomingShipment
    /// </summary>
    public class GetIncomingShipmentDao
    {
        /// <summary>
        /// Unique number associated with this object.
        /// </summary>
        public Guid ShipmentGuid { get; set; }

        /// <summary>
        /// The date/time of the shipment.
        /// </summary>
        public DateTime ShipmentDate { get; set; }

        /// <summary>
        /// Will match value on invoice recieved with product.
        /// </summary>
        public String InvoiceNumber { get; set; }

        /// <summary>
        /// Relation to product.
        /// </summary>
        public Guid ProductShipperGuid { get; set; }

        /// <summary>
        /// Byte array value, per unique record.
        /// </summary>
        public Byte[] RowVersion { get; set; }

        /// <summary>
        /// Guid value referring to the locally registered supplier.
        /// </summary>
        public Guid LocalSupplierGuid { get; set; }
        
        /// <summary>
        /// Name of this facility where the blood came from.
        /// </summary>
        public String FacilityName { get; set; }

    }
}
