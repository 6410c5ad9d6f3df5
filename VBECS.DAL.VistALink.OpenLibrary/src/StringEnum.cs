using System;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Base of the closed sets of named values that VistALink messages carry as strings.
	/// </summary>
	public abstract class StringEnum
	{
		private readonly string _value;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="value">String form of the value, as it appears in messages.</param>
		protected StringEnum(string value)
		{
			_value = value;
		}

		/// <summary>
		/// Finds the member whose string form is the given one.
		/// </summary>
		/// <exception cref="ArgumentNullException">If the string is null.</exception>
		/// <exception cref="StringParseException">If no member has that string form.</exception>
		protected static T Parse<T>(string value, params T[] members) where T : StringEnum
		{
			if(value == null)
				throw new ArgumentNullException("value");

			foreach(T member in members)
				if(member._value == value)
					return member;

			throw new StringParseException(SR.Exceptions.StringEnumValueNotFound(value, typeof(T).Name));
		}

		/// <summary>
		/// String form of the value, as it appears in messages.
		/// </summary>
		public override string ToString()
		{
			return _value;
		}
	}
}
