/*
 * Fixed application name strings exposed as static get-only properties; each getter returns a
 * constant literal and the class holds no state.
 */
namespace renrelio.vbecs.Common.Configuration
{
    public class ApplicationNames
    {
        #region Constant fields

        /// <summary>
        /// Names are compared as exact, case-sensitive text when the XML settings reader matches an
        /// application element.
        /// </summary>
        public static string Vbecs { get { return "Vbecs"; } }
        public static string Hl7Service { get { return "Hl7Service"; } }
        public static string VistALinkService { get { return "VistALinkService"; } }
        public static string ReportScheduler { get { return "ReportScheduler"; } }
        public static string HL7Dispatcher { get { return "HL7Dispatcher"; } }
        public static string VBECSAdmin { get { return "VBECSAdmin"; } }

        #endregion Public

    }
}
