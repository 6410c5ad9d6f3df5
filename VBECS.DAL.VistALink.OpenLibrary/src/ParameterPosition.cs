using System;
using System.Globalization;

namespace renrelio.vbecs.DAL.VistALink.OpenLibrary
{
	/// <summary>
	/// Position of an RPC parameter: 1 to GlobalConfig.MaxRpcParametersNumber.
	/// </summary>
	public class ParameterPosition
	{
		private readonly int _position;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="position">Position from 1 to GlobalConfig.MaxRpcParametersNumber.</param>
		public ParameterPosition(int position)
		{
			if(position < 1 || position > GlobalConfig.MaxRpcParametersNumber)
				throw new ArgumentOutOfRangeException("position", SR.Exceptions.InvalidRpcParameterPosition(position, 1, GlobalConfig.MaxRpcParametersNumber));

			_position = position;
		}

		/// <summary>
		/// Parses a position written by ToString.
		/// </summary>
		/// <exception cref="ArgumentNullException">If the string is null.</exception>
		/// <exception cref="StringParseException">If it is not a valid position.</exception>
		public static ParameterPosition Parse(string positionString)
		{
			if(positionString == null)
				throw new ArgumentNullException("positionString");

			int position;
			if(!Int32.TryParse(positionString, NumberStyles.None, CultureInfo.InvariantCulture, out position) || position < 1 || position > GlobalConfig.MaxRpcParametersNumber)
				throw new StringParseException(SR.Exceptions.InvalidRpcParameterPosition(positionString, 1, GlobalConfig.MaxRpcParametersNumber));

			return new ParameterPosition(position);
		}

		public int ToInt32()
		{
			return _position;
		}

		public override string ToString()
		{
			return _position.ToString(CultureInfo.InvariantCulture);
		}
	}
}
