using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Property change notification and the per-property validation errors that the other half
	/// reports through IDataErrorInfo.
	/// </summary>
	public partial class NotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Validation messages by property name; a derived object fills it as it validates.
		/// </summary>
		protected readonly IDictionary<string, string> PropertyErrors = new Dictionary<string, string>();

		protected bool PropertyErrorsExist()
		{
			return PropertyErrors.Count > 0;
		}

		/// <summary>
		/// The validation message of one property, null where it has none.
		/// </summary>
		public string GetErrors(string propertyName)
		{
			string error;
			return propertyName != null && PropertyErrors.TryGetValue(propertyName, out error) ? error : null;
		}
	}
}
