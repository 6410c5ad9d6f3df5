using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL.Models
{
    /// <summary>
    /// Retrieves the equipment types.
    /// </summary>
    public class GetEquipmentTypesDao
    {
        /// <summary>
        /// The name of the equipment type.
        /// </summary>
        public string EquipmentType { get; set; }
    }
}
