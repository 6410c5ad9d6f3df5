/*
 * Describes one supply type by id and text, with fresh instances for the all-types and
 * not-specified cases and lookups of four fixed types in ReferenceData.SupplyTypes.
 */
#region

using System;
using System.Linq;

#endregion

namespace renrelio.vbecs.BOL
{
	public class SupplyType
	{
		public int SupplyTypeId { get; set; }
		public string SupplyTypeText { get; set; }

		public static SupplyType AllSupplyTypes
		{
			// Returns a new object on each call, so compare by SupplyTypeId rather than by
			// reference.
			get { return new SupplyType { SupplyTypeId = int.MinValue, SupplyTypeText = "All Supplies" }; }
		}

		public static SupplyType NotSpecified
		{
			get { return new SupplyType { SupplyTypeId = 0, SupplyTypeText = "Not Specified" }; }
		}

		public static SupplyType Container
		{
			// Single throws unless exactly one reference entry matches.
			get{ return ReferenceData.SupplyTypes.Single(x => x.IsContainer);}
		}

		public static SupplyType SCDWafer
		{
			get { return ReferenceData.SupplyTypes.Single(x => x.IsSCDWafer); }
		}

		public static SupplyType Gloves
		{
			get { return ReferenceData.SupplyTypes.Single(x => x.IsGloves); }
		}

		public static SupplyType OtherEach
		{
			get { return ReferenceData.SupplyTypes.Single(x => x.IsOtherEach); }
		}

		public bool IsContainer
		{
			get{return SupplyTypeId == 3;}
		}

		public bool IsGloves
		{
			get { return SupplyTypeId == 8; }
		}

		public bool IsSCDWafer
		{
			get { return SupplyTypeId == 10; }
		}
		public bool IsOtherEach
		{
			get { return SupplyTypeId == 13; }
		}

		public bool IsAllSupplies
		{
			get { return SupplyTypeId == int.MinValue; }
		}
	}
}
