/*
 * Binds the inherited SimpleListener to an HL7Interface built from InterfaceName.CPRSHL7Listener,
 * and exposes public methods that forward to the base class's Start and Stop.
 */
using System.ServiceProcess;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Net.Sockets;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.HL7AL;

namespace renrelio.vbecs.DAL.HL7.Listener.Core
{
    public class CprsHL7Listener : SimpleListener
    {
        #region "Constructors"

        /// <summary>
        /// Each instance creates its own new HL7Interface object.
        /// </summary>
        public CprsHL7Listener()
            : base(new HL7Interface(InterfaceName.CPRSHL7Listener))
        {
        }

        #endregion "Constructors"

        #region static
        static CprsHL7Listener()
        {
        }
        #endregion



        public void StartListener()
        {
            Start();
        }

        public void StopListener()
        {
            Stop();
        }
    }
}
