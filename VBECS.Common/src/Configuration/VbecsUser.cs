/*
 * Mutable holder for the current user's UserDuz, VistA name and division code. Each property
 * simply reads or writes its backing field with no validation, so every value stays null until
 * assigned.
 */
namespace renrelio.vbecs.Common.Configuration
{
    public class VbecsUser : IVbecsUser
    {
        #region Public Properties

        public string UserDuz
        {
            get
            {
                return _userDuz;
            }
            set
            {
                _userDuz = value;
            }
        }

        public string UserVistAName
        {
            get
            {
                return _userVistAName;
            }
            set
            {
                _userVistAName = value;
            }
        }

        /// <summary>
        /// Any string, null included, is accepted; nothing here checks it against known divisions.
        /// </summary>
        public string CurrentDivisionCode
        {
            get
            {
                return _currentDivisionCode;
            }
            set
            {
                _currentDivisionCode = value;
            }
        }

        #endregion

        // need this because constructor is internal to disable instantiating outside of the library
        internal VbecsUser()
        {
        }

        #region Fields

        private string _userDuz;
        private string _userVistAName;
        private string _currentDivisionCode;

        #endregion
    }
}
