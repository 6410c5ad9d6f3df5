using System.Collections;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Orders business objects by a property; null comes first.
	/// </summary>
	public abstract class BusinessObjectPropertyComparerBase : IComparer
	{
		public int Compare(object x, object y)
		{
			if (x == null || y == null)
				return x == null ? (y == null ? 0 : -1) : 1;
			return CompareProperties(x, y);
		}

		protected abstract int CompareProperties(object x, object y);
	}
}
