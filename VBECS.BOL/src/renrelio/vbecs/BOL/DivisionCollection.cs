using System.Collections;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Divisions in the order they were added.
	/// </summary>
	public class DivisionCollection : CollectionBase
	{
		public int Add(Division division)
		{
			return List.Add(division);
		}

		public int IndexOf(Division division)
		{
			return List.IndexOf(division);
		}

		public Division this[int index]
		{
			get { return (Division)List[index]; }
		}
	}
}
