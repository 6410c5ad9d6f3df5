using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Retrieves the equipment manufacturers.
    /// </summary>
    public class GetEquipmentManufacturerersDao
    {
        /// <summary>
        /// The name of a manufacturer
        /// </summary>
        public string ManufacturerName { get; set; }
    }
}
