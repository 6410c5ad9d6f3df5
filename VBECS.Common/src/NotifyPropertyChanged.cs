/*
 * Exposes validation errors through IDataErrorInfo by forwarding per-property lookups to GetErrors
 * and HasErrors to PropertyErrorsExist.
 */
using System.ComponentModel;

namespace renrelio.vbecs.Common
{
	public partial class NotifyPropertyChanged : INotifyPropertyChanged, IDataErrorInfo
	{
		public bool HasErrors
        {
            get { return PropertyErrorsExist(); }
        }

        public string Error
        {
            // Null reports no object-level error, so errors come only per property through the
            // indexer.
            get { return null; }
        }

        public string this[string columnName]
        {
            get { return GetErrors(columnName); }
        }
	}
}
