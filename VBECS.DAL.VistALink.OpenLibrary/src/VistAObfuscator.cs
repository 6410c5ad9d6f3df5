using System;
using System.Text;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Hides security codes and contexts in messages with a reversible scheme of this library's
	/// own: a key digit, each printable character shifted within the printable range by an amount
	/// that depends on the key and its position, and a check character over the original text.
	/// It keeps the text from being read at a glance; it is not encryption.
	/// </summary>
	public sealed class VistAObfuscator
	{
		private const char FirstPrintable = ' ';
		private const int PrintableCount = 95;

		private VistAObfuscator() {}

		/// <summary>
		/// Obfuscates printable ASCII text.
		/// </summary>
		/// <exception cref="ArgumentNullException">If the text is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">If it holds a character outside printable ASCII.</exception>
		public static string Obfuscate(string source)
		{
			if(source == null)
				throw new ArgumentNullException("source");

			foreach(char c in source)
				if(c < FirstPrintable || c >= FirstPrintable + PrintableCount)
					throw new ArgumentOutOfRangeException("source", SR.Exceptions.VistAObfuscatorInvalidCharacterInStringToObfuscate((int)c));

			int key = Checksum(source) % 10;
			StringBuilder result = new StringBuilder(source.Length + 2);
			result.Append((char)('0' + key));

			for(int i = 0; i < source.Length; i++)
				result.Append(Shift(source[i], Offset(key, i)));

			result.Append((char)(FirstPrintable + Checksum(source)));
			return result.ToString();
		}

		/// <summary>
		/// Restores text obfuscated by Obfuscate.
		/// </summary>
		/// <exception cref="ArgumentNullException">If the text is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">If it is not a string that Obfuscate made.</exception>
		public static string Deobfuscate(string obfuscated)
		{
			if(obfuscated == null)
				throw new ArgumentNullException("obfuscated");
			if(obfuscated.Length < 2)
				throw new ArgumentOutOfRangeException("obfuscated", SR.Exceptions.VistAObfuscatorStringToDeobufscateIsTooShort());

			int key = obfuscated[0] - '0';
			if(key < 0 || key > 9)
				throw new ArgumentOutOfRangeException("obfuscated", SR.Exceptions.VistAObfuscatorStringToDeobufscateIsInvalid());

			StringBuilder result = new StringBuilder(obfuscated.Length - 2);
			for(int i = 1; i < obfuscated.Length - 1; i++)
			{
				char c = obfuscated[i];
				if(c < FirstPrintable || c >= FirstPrintable + PrintableCount)
					throw new ArgumentOutOfRangeException("obfuscated", SR.Exceptions.VistAObfuscatorStringToDeobufscateIsInvalid());
				result.Append(Shift(c, PrintableCount - Offset(key, i - 1)));
			}

			string source = result.ToString();
			if(obfuscated[obfuscated.Length - 1] != (char)(FirstPrintable + Checksum(source)) || Checksum(source) % 10 != key)
				throw new ArgumentOutOfRangeException("obfuscated", SR.Exceptions.VistAObfuscatorStringToDeobufscateIsInvalid());

			return source;
		}

		private static int Offset(int key, int position)
		{
			return (key * 7 + position * 3 + 1) % PrintableCount;
		}

		private static char Shift(char c, int offset)
		{
			return (char)(FirstPrintable + (c - FirstPrintable + offset) % PrintableCount);
		}

		private static int Checksum(string source)
		{
			int sum = 0;
			for(int i = 0; i < source.Length; i++)
				sum = (sum + source[i] * (i + 1)) % PrintableCount;

			return sum;
		}
	}
}
