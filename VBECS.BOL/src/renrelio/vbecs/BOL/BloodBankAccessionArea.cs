/*
 * Reads VistA's blood-bank accession areas from AccessionAreas, makes one object per row, and adds
 * them to a sorted hash list whose order the nested comparer sets by name.
 */
using System;
using System.Collections;
using System.Data;
using renrelio.vbecs.DAL.VAL;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A blood-bank accession area of VistA's laboratory.
	/// </summary>
	public class BloodBankAccessionArea : IRecognizableByID
	{
		private BloodBankAccessionArea(DataRow areaRow)
		{
			// Convert.ToInt32 throws where the ID is DBNull or not a number.
			ID = Convert.ToInt32(areaRow["ID"]);
			Name = areaRow["Name"].ToString().Trim();
		}

		public int ID { get; private set; }

		public string Name { get; private set; }

		public object GetObjectID()
		{
			return ID;
		}

		/// <summary>
		/// VistA's blood-bank accession areas, in the order of their names.
		/// </summary>
		public static BusinessObjectSortedHashList GetAllSortedByName()
		{
			DataTable areas = AccessionAreas.GetBloodBankAccessionAreas();
			// The row count sizes the list up front.
			BusinessObjectSortedHashList list = new BusinessObjectSortedHashList(new NameComparer(), areas.Rows.Count);
			foreach (DataRow area in areas.Rows)
			{
				list.Add(new BloodBankAccessionArea(area));
			}
			return list;
		}

		private class NameComparer : BusinessObjectPropertyComparerBase
		{
			protected override int CompareProperties(object x, object y)
			{
				// Names are compared with the invariant culture, so the order does not change with
				// the user's locale.
				return Comparer.DefaultInvariant.Compare(((BloodBankAccessionArea)x).Name, ((BloodBankAccessionArea)y).Name);
			}
		}
	}
}
