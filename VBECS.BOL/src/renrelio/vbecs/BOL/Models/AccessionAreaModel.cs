/*
 * Satisfies IModule with a row loader that reads and sets nothing.
 */
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL.Models
{
    public class AccessionAreaModel : IModule
    {
        public void LoadFromDataRow(DataRow dtRow)
        {
        }
    }
}
