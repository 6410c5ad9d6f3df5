/*
 * Converts daylight saving types to and from their stored integer ids, using the enum's own value
 * as the id, so each defined member round-trips.
 */
using System;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The ids under which the daylight saving types are stored (DaylightSavingsTypeId).
	/// </summary>
	public class DaylightSavingsTypeDefinition
	{
		public static int GetDaylightSavingsTypeId(DaylightSavingsType daylightSavingsType)
		{
			return (int)daylightSavingsType;
		}

		public static DaylightSavingsType GetDaylightSavingsTypeFromId(int daylightSavingsTypeId)
		{
			// An id naming no member is refused with an ArgumentException instead of being cast to
			// an undefined value.
			if (!Enum.IsDefined(typeof(DaylightSavingsType), daylightSavingsTypeId))
				throw new ArgumentException(StrRes.SysErrMsg.Common.UnableToConvertDSTCodeToEnum(daylightSavingsTypeId).ResString);
			return (DaylightSavingsType)daylightSavingsTypeId;
		}
	}
}
