using System;
using System.Collections;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// Business objects kept in the order of a comparer, each id once.
	/// </summary>
	public class BusinessObjectSortedHashList : IEnumerable
	{
		private readonly IComparer _comparer;
		private readonly ArrayList _sortedObjects;
		private readonly Hashtable _objectsById;

		public BusinessObjectSortedHashList(IComparer comparer, int capacity)
		{
			if (comparer == null)
				throw new ArgumentNullException("comparer");

			_comparer = comparer;
			_sortedObjects = new ArrayList(capacity);
			_objectsById = new Hashtable(capacity);
		}

		/// <summary>
		/// Adds the object at its place in the order; an object whose id is already there is
		/// refused.
		/// </summary>
		public void Add(IRecognizableByID businessObject)
		{
			_objectsById.Add(businessObject.GetObjectID(), businessObject);
			int index = _sortedObjects.BinarySearch(businessObject, _comparer);
			_sortedObjects.Insert(index < 0 ? ~index : index, businessObject);
		}

		public int Count
		{
			get { return _sortedObjects.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return _sortedObjects.GetEnumerator();
		}
	}
}
