using System;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
	/// <summary>
	/// A patient specimen, known by its unique id (UID); a specimen of an empty GUID is new.
	/// </summary>
	public class Specimen : BaseBusinessObject
	{
		private string _specimenUid;

		public Specimen(Guid specimenGuid)
		{
			IsNew = specimenGuid == Guid.Empty;
			SpecimenGuid = IsNew ? Guid.NewGuid() : specimenGuid;
			if (!IsNew)
				LoadFromDataRow(DAL.Specimen.GetSpecimen(specimenGuid));
		}

		public Guid SpecimenGuid { get; private set; }

		/// <summary>
		/// The specimen's unique id: given one, this is the division's specimen of that UID (its
		/// GUID is that specimen's); its rule (SpecimenUidNotSet) is kept only once a specimen
		/// has it.
		/// </summary>
		public string SpecimenUid
		{
			get { return _specimenUid; }
			set
			{
				_specimenUid = value;
				DataTable specimen = StUiNullConvert.IsZeroString(value) ? new DataTable() : DAL.Specimen.GetSpecimenByUid(value.Trim());
				if (specimen.Rows.Count > 0)
					SpecimenGuid = (Guid)specimen.Rows[0]["PatientSpecimenGuid"];
				RuleBroken("SpecimenUidNotSet", specimen.Rows.Count == 0);
				IsDirty = true;
			}
		}

		protected override void LoadFromDataRow(DataRow dtRow)
		{
			_specimenUid = dtRow["SpecimenUid"].ToString().Trim();
			RowVersion = StDbNullConvert.ToRowversion(dtRow["RowVersion"]);
		}

		public override DataRow LoadDataRowFromThis(DataRow dtRow)
		{
			dtRow["PatientSpecimenGuid"] = SpecimenGuid;
			dtRow["SpecimenUid"] = SpecimenUid;
			return dtRow;
		}
	}
}
