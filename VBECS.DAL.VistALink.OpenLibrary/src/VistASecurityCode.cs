using System;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// A VistA access or verify code: printable characters, not starting or ending with a space,
	/// without the delimiters that VistA reserves (';', ':' and '^').
	/// </summary>
	public class VistASecurityCode
	{
		private const int MinLength = 1;
		private const string DisallowedChars = ";:^";

		private readonly string _code;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <exception cref="ArgumentNullException">If the code is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">If it is not a valid security code.</exception>
		public VistASecurityCode(string code)
		{
			if(code == null)
				throw new ArgumentNullException("code", SR.Exceptions.VistASecurityCodeCannotBeConstructedFromNullObject());

			string reasonForBadness;
			if(!IsValidCodeString(code, out reasonForBadness))
				throw new ArgumentOutOfRangeException("code", reasonForBadness);

			_code = code;
		}

		/// <summary>
		/// Tells whether the string is a valid security code, and if not, why.
		/// </summary>
		public static bool IsValidCodeString(string code, out string reasonForBadness)
		{
			if(code == null)
			{
				reasonForBadness = SR.Exceptions.VistASecurityCodeCannotBeConstructedFromNullObject();
				return false;
			}

			if(code.Length < MinLength)
			{
				reasonForBadness = SR.Exceptions.VistASecurityCodeInputStringIsTooShort(code.Length, MinLength);
				return false;
			}

			for(int i = 0; i < code.Length; i++)
			{
				bool isEdgeSpace = code[i] == ' ' && (i == 0 || i == code.Length - 1);
				if(code[i] < ' ' || code[i] > '~' || isEdgeSpace || DisallowedChars.IndexOf(code[i]) >= 0)
				{
					reasonForBadness = SR.Exceptions.VistASecurityCodeDisallowedCharFoundInInputString(code[i], i + 1);
					return false;
				}
			}

			reasonForBadness = null;
			return true;
		}

		/// <summary>
		/// Parses a security code.
		/// </summary>
		/// <exception cref="ArgumentNullException">If the string is null.</exception>
		/// <exception cref="StringParseException">If it is not a valid security code.</exception>
		public static VistASecurityCode Parse(string code)
		{
			if(code == null)
				throw new ArgumentNullException("code");

			string reasonForBadness;
			if(!IsValidCodeString(code, out reasonForBadness))
				throw new StringParseException(reasonForBadness);

			return new VistASecurityCode(code);
		}

		/// <summary>
		/// Parses a security code from its obfuscated form.
		/// </summary>
		/// <exception cref="ArgumentNullException">If the string is null.</exception>
		/// <exception cref="StringParseException">If it is not an obfuscated valid security code.</exception>
		public static VistASecurityCode ParseVistAObfuscatedString(string obfuscatedCode)
		{
			if(obfuscatedCode == null)
				throw new ArgumentNullException("obfuscatedCode");

			string code;
			try
			{
				code = VistAObfuscator.Deobfuscate(obfuscatedCode);
			}
			catch(ArgumentException e)
			{
				throw new StringParseException(SR.Exceptions.VistASecurityCodeSuppliedSecurityStringWasInvalid(e.Message), e);
			}

			return Parse(code);
		}

		/// <summary>
		/// The code in its obfuscated form, as messages carry it.
		/// </summary>
		public string ToVistAObfuscatedString()
		{
			return VistAObfuscator.Obfuscate(_code);
		}

		public override string ToString()
		{
			return _code;
		}
	}
}
