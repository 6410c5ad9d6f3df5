/*
 * Immutable pairing of a VerifyAction with a message; both are fixed by the constructor and
 * exposed read-only.
 */
namespace renrelio.vbecs.Common
{
    public class ActionItem
    {
        private string _message;
        /// <summary>
        /// The Unknown default is always replaced by the constructor's argument.
        /// </summary>
        private VerifyAction _action = VerifyAction.Unknown;

        public ActionItem(VerifyAction action, string message)
        {
            _action = action;
            _message = message;
        }

        public VerifyAction ReturnAction
        {
            get
            {
                return _action;
            }
        }

        public string Message
        {
            get
            {
                return _message;
            }
        }
    }
}
