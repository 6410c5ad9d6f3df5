/*
 * Binds the inherited SimpleListener to an HL7Interface built from
 * InterfaceName.PatientMergeHL7Listener, and exposes public methods that forward to the base
 * class's Start and Stop.
 */
using System.ServiceProcess;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Net.Sockets;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL.HL7AL;

namespace renrelio.vbecs.DAL.HL7.Listener.Core
{
    public class PatientMergeHL7Listener : SimpleListener
    {
        #region "Constructors"

        public PatientMergeHL7Listener()
            : base(new HL7Interface(InterfaceName.PatientMergeHL7Listener))
        {
        }

        #endregion "Constructors"

        #region static
        static PatientMergeHL7Listener()
        {
        }
        #endregion



        public void StartListener()
        {
            Start();
        }

        /// <summary>
        /// Forwards directly to the inherited Stop, adding no checks or logging of its own.
        /// </summary>
        public void StopListener()
        {
            Stop();
        }
    }
}
