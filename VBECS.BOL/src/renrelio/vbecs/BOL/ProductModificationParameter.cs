using System;
using renrelio.vbecs.BOL.Models.Modify;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// The modification a screen makes (its code) with the cost the division set for it. A new
	/// parameter is unassigned: no modification is chosen yet.
	/// </summary>
	public class ProductModificationParameter
	{
		public ProductModificationParameter()
		{
		}

		/// <summary>
		/// The division's setting of a modification.
		/// </summary>
		public ProductModificationParameter(IProductModificationParameter divisionProductModification)
		{
			ProductModificationCode = divisionProductModification.ProductModificationCode;
			ProductModificationCost = divisionProductModification.ProductModificationCost;
		}

		public string ProductModificationCode { get; private set; }

		public decimal ProductModificationCost { get; private set; }

		public bool IsUnAssigned
		{
			get { return String.IsNullOrEmpty(ProductModificationCode); }
		}

		public ProductModification ProductModificationEnum
		{
			get { return (ProductModification)ProductModificationCode[0]; }
		}

		/// <summary>
		/// The modification's name in words ("Cell Washed").
		/// </summary>
		public string ProductModificationText
		{
			get { return Utility.ParseStringwithSpaces(ProductModificationEnum.ToString()); }
		}

		public bool IsDeglycerolize { get { return Is(ProductModification.Deglycerolized); } }
		public bool IsFreeze { get { return Is(ProductModification.Frozen); } }
		public bool IsIrradiate { get { return Is(ProductModification.Irradiated); } }
		public bool IsLeukoreduce { get { return Is(ProductModification.LeukoReduced); } }
		public bool IsRejuvenate { get { return Is(ProductModification.Rejuvenate); } }
		public bool IsThaw { get { return Is(ProductModification.Thawed); } }
		public bool IsVolumeReduce { get { return Is(ProductModification.VolumeReduced); } }
		public bool IsWash { get { return Is(ProductModification.CellWashed); } }

		public bool IsAnyPoolType
		{
			get { return Is(ProductModification.Pooled) || Is(ProductModification.PoolThawCryo); }
		}

		private bool Is(ProductModification productModification)
		{
			return !IsUnAssigned && ProductModificationEnum == productModification;
		}
	}
}
