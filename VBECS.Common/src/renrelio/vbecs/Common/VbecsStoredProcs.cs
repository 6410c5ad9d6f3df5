/*
 * Collects, for a set of insert stored procedures, the procedure name, the SQL parameter names and
 * the list of parameters that must be supplied. The procedures cover exception records, HCPCS
 * data, hospital locations and issued units. Each nested abstract class pairs a StoredProcName
 * constant with one "@"-prefixed string constant per parameter and a RequiredParameters array that
 * holds a subset of those names without the "@". Nothing here runs a call or keeps state beyond
 * these static values, and callers reach them by path, such as
 * VbecsStoredProcs.InsertIssuedUnit.StoredProcName. The lastupdateuser, lastupdatedate and
 * lastupdatefunctionid parameters are declared in many classes but appear in no RequiredParameters
 * array.
 */
namespace renrelio.vbecs.Common
{
	/// <summary>
	/// Defines constants for stored procedures.
	/// </summary>
	public abstract partial class VbecsStoredProcs
	{
		/// <summary>
		/// Defines constants for the InsertExceptionPatientRestriction stored procedure.
		/// </summary>
		public abstract class InsertExceptionPatientRestriction
		{
			/// <summary>
			/// Every procedure name here has the form "dbo.sp" plus the nested class name. Because
			/// it is a const, its value is compiled into each assembly that reads it, so a changed
			/// name only reaches callers in other assemblies after they are rebuilt.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionPatientRestriction";
			public const string unitguid = "@unitguid";
			public const string unitid = "@unitid";
			public const string unitexpirationdate = "@unitexpirationdate";
			public const string productcode = "@productcode";
			public const string productshortname = "@productshortname";
			public const string unitaborh = "@unitaborh";
			public const string donationtype = "@donationtype";
			public const string restrictedpatientguid = "@restrictedpatientguid";
			public const string restrictedpatientid = "@restrictedpatientid";
			public const string restrictedpatientname = "@restrictedpatientname";
			public const string specialtesting = "@specialtesting";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdatedate = "@lastupdatedate";
			public const string lastupdateuser = "@lastupdateuser";
			/// <summary>
			/// The key of the new exception row is passed in as a parameter rather than generated
			/// by this code, and it is one of the required names.
			/// </summary>
			public const string exceptionpatientrestrictionguid = "@exceptionpatientrestrictionguid";

			/// <summary>
			/// The class is abstract, so it can't be instantiated anyway. A protected constructor
			/// still allows derivation, and since every member is static no caller ever needs an
			/// instance. The same pattern repeats in each nested class.
			/// </summary>
			protected InsertExceptionPatientRestriction()
			{}

			/// <summary>
			/// Unlike the constants, this is a static field, so it is read from this assembly at
			/// run time and built when the type is initialized. It lists 17 of the 19 declared
			/// parameters, in declaration order, leaving out only lastupdatedate and
			/// lastupdateuser.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"unitguid",
				"unitid",
				"unitexpirationdate",
				"productcode",
				"productshortname",
				"unitaborh",
				"donationtype",
				"restrictedpatientguid",
				"restrictedpatientid",
				"restrictedpatientname",
				"specialtesting",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionpatientrestrictionguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionPatientTest stored procedure.
		/// </summary>
		public abstract class InsertExceptionPatientTest
		{
			/// <summary>
			/// Names the procedure whose 19 parameters follow; this class and
			/// InsertExceptionPatientTestInactivated share most patient and specimen parameter
			/// names.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionPatientTest";
			public const string specimenuid = "@specimenuid";
			public const string patientid = "@patientid";
			public const string testname = "@testname";
			public const string patientname = "@patientname";
			public const string testdate = "@testdate";
			public const string testingtechname = "@testingtechname";
			public const string testinterp = "@testinterp";
			/// <summary>
			/// Declared for the procedure but absent from RequiredParameters. The same holds for
			/// the unitguid, unitid and patientguid constants further down.
			/// </summary>
			public const string reactivityphase = "@reactivityphase";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionpatienttestguid = "@exceptionpatienttestguid";
			public const string unitguid = "@unitguid";
			public const string unitid = "@unitid";
			public const string patientguid = "@patientguid";

			protected InsertExceptionPatientTest()
			{}

			/// <summary>
			/// Of 19 declared parameters, 13 are required. The six left out are reactivityphase,
			/// lastupdateuser, lastupdatedate, unitguid, unitid and patientguid, so the required
			/// check asks for no patient or unit key here.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"specimenuid",
				"patientid",
				"testname",
				"patientname",
				"testdate",
				"testingtechname",
				"testinterp",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionpatienttestguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionPatientTestInactivated stored procedure.
		/// </summary>
		public abstract class InsertExceptionPatientTestInactivated
		{
			/// <summary>
			/// Names the procedure; its parameters differ from InsertExceptionPatientTest by
			/// dropping testdate, testinterp and the unit parameters and by adding inactivationdate
			/// and currenttechname.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionPatientTestInactivated";
			public const string specimenuid = "@specimenuid";
			public const string patientid = "@patientid";
			public const string testname = "@testname";
			public const string patientname = "@patientname";
			public const string testingtechname = "@testingtechname";
			public const string inactivationdate = "@inactivationdate";
			public const string currenttechname = "@currenttechname";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionpatienttestinactivatedguid = "@exceptionpatienttestinactivatedguid";
			/// <summary>
			/// Unlike in InsertExceptionPatientTest, patientguid is listed as required for this
			/// procedure.
			/// </summary>
			public const string patientguid = "@patientguid";

			protected InsertExceptionPatientTestInactivated()
			{}

			/// <summary>
			/// Lists 14 of the 16 declared parameters, including patientguid; only the
			/// lastupdateuser and lastupdatedate pair is left out.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"specimenuid",
				"patientid",
				"testname",
				"patientname",
				"testingtechname",
				"inactivationdate",
				"currenttechname",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionpatienttestinactivatedguid",
				"patientguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionQC stored procedure.
		/// </summary>
		public abstract class InsertExceptionQC
		{
			/// <summary>
			/// Names the procedure; this class carries reagent, lot and rack parameters rather than
			/// the patient or specimen parameters of the classes above.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionQC";
			public const string previousresult = "@previousresult";
			public const string currentresult = "@currentresult";
			public const string rackname = "@rackname";
			public const string reactivityphase = "@reactivityphase";
			public const string reagentmanufacturername = "@reagentmanufacturername";
			public const string reagentname = "@reagentname";
			public const string reagenttypename = "@reagenttypename";
			public const string testingtechname = "@testingtechname";
			public const string lotnumber = "@lotnumber";
			public const string lotexpirationdate = "@lotexpirationdate";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionqcguid = "@exceptionqcguid";
			/// <summary>
			/// bloodunitguid and patientguid end the declarations, and both are left out of
			/// RequiredParameters.
			/// </summary>
			public const string bloodunitguid = "@bloodunitguid";
			public const string patientguid = "@patientguid";

			protected InsertExceptionQC()
			{}

			/// <summary>
			/// Lists 16 of the 20 declared parameters. The four left out are lastupdateuser,
			/// lastupdatedate, bloodunitguid and patientguid, so every reagent, lot and result
			/// parameter is required.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"previousresult",
				"currentresult",
				"rackname",
				"reactivityphase",
				"reagentmanufacturername",
				"reagentname",
				"reagenttypename",
				"testingtechname",
				"lotnumber",
				"lotexpirationdate",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionqcguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionQCInactivated stored procedure.
		/// </summary>
		public abstract class InsertExceptionQCInactivated
		{
			/// <summary>
			/// Names the procedure; with ten parameters this is one of the smaller exception
			/// classes, and it has no patient, unit or specimen parameters.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionQCInactivated";
			public const string testingtechname = "@testingtechname";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionqcinactivationguid = "@exceptionqcinactivationguid";
			/// <summary>
			/// reagentrack is declared last but is still required, unlike the last-update
			/// parameters before it.
			/// </summary>
			public const string reagentrack = "@reagentrack";

			protected InsertExceptionQCInactivated()
			{}

			/// <summary>
			/// Lists 8 of 10 parameters, leaving out only the last-update pair. The
			/// exceptionqcinactivationguid named here also appears in
			/// InsertExceptionQCInactivatedReagents.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"testingtechname",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionqcinactivationguid",
				"reagentrack"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionQCInactivatedReagents stored procedure.
		/// </summary>
		public abstract class InsertExceptionQCInactivatedReagents
		{
			/// <summary>
			/// Names the procedure whose nine parameters describe reagent entries rather than an
			/// exception header.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionQCInactivatedReagents";
			public const string reagenttypename = "@reagenttypename";
			public const string isresult = "@isresult";
			public const string iatresult = "@iatresult";
			public const string ccresult = "@ccresult";
			public const string testwithname = "@testwithname";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionqcinactivationreagentguid = "@exceptionqcinactivationreagentguid";
			/// <summary>
			/// Apart from the last-update pair, this is the only parameter this class shares with
			/// InsertExceptionQCInactivated, and it is required in both.
			/// </summary>
			public const string exceptionqcinactivationguid = "@exceptionqcinactivationguid";

			protected InsertExceptionQCInactivatedReagents()
			{}

			/// <summary>
			/// Lists 7 of 9 parameters. This is the only exception class here with no divisioncode
			/// and no exceptiontypeid, exceptiondate, exceptioncomment or exceptionuser parameter,
			/// so none of those can be demanded for it.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"reagenttypename",
				"isresult",
				"iatresult",
				"ccresult",
				"testwithname",
				"exceptionqcinactivationreagentguid",
				"exceptionqcinactivationguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionQCNotPerformed stored procedure.
		/// </summary>
		public abstract class InsertExceptionQCNotPerformed
		{
			/// <summary>
			/// Names the procedure; here divisioncode is declared first rather than among the
			/// exception parameters near the end.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionQCNotPerformed";
			public const string divisioncode = "@divisioncode";
			public const string specimenuid = "@specimenuid";
			public const string patientid = "@patientid";
			public const string patientname = "@patientname";
			public const string rackname = "@rackname";
			public const string testingtechname = "@testingtechname";
			public const string productcode = "@productcode";
			public const string unitid = "@unitid";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionqcnotperformedguid = "@exceptionqcnotperformedguid";
			/// <summary>
			/// patientguid, like the other patient, specimen and unit parameters in this class, is
			/// declared but not required.
			/// </summary>
			public const string patientguid = "@patientguid";

			protected InsertExceptionQCNotPerformed()
			{}

			/// <summary>
			/// Lists only 8 of 16 parameters. specimenuid, patientid, patientname, productcode,
			/// unitid, patientguid and the last-update pair are left out, so rackname and
			/// testingtechname are the only required non-exception fields.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"divisioncode",
				"rackname",
				"testingtechname",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"exceptionqcnotperformedguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionQuarantine stored procedure.
		/// </summary>
		public abstract class InsertExceptionQuarantine
		{
			/// <summary>
			/// Names the procedure; its parameters cover one unit with antigen typing, ABO/Rh,
			/// expiration, product code and product type, plus an optional patient.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionQuarantine";
			public const string testingtechname = "@testingtechname";
			public const string unitantigentypingresult = "@unitantigentypingresult";
			public const string unitaborh = "@unitaborh";
			public const string unitid = "@unitid";
			public const string unitexpirationdate = "@unitexpirationdate";
			public const string unitproductcode = "@unitproductcode";
			public const string unitproducttype = "@unitproducttype";
			public const string patientid = "@patientid";
			public const string patientname = "@patientname";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionquarantineguid = "@exceptionquarantineguid";
			public const string unitguid = "@unitguid";
			public const string patientguid = "@patientguid";

			protected InsertExceptionQuarantine()
			{}

			/// <summary>
			/// Lists 14 of 19 parameters. patientid, patientname and patientguid are left out while
			/// unitguid is required, along with the last-update pair.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"testingtechname",
				"unitantigentypingresult",
				"unitaborh",
				"unitid",
				"unitexpirationdate",
				"unitproductcode",
				"unitproducttype",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionquarantineguid",
				"unitguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionReflexTest stored procedure.
		/// </summary>
		public abstract class InsertExceptionReflexTest
		{
			/// <summary>
			/// Names the procedure; its 15 parameters combine specimen and patient fields with the
			/// ordered test.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionReflexTest";
			public const string specimenuid = "@specimenuid";
			public const string patientid = "@patientid";
			public const string patientname = "@patientname";
			public const string testordered = "@testordered";
			public const string testingtechname = "@testingtechname";
			public const string specimenexpirationdate = "@specimenexpirationdate";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionreflextestguid = "@exceptionreflextestguid";
			public const string patientguid = "@patientguid";

			protected InsertExceptionReflexTest()
			{}

			/// <summary>
			/// Lists 13 of 15 parameters, leaving out only the last-update pair, so patientguid and
			/// specimenexpirationdate are both required.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"specimenuid",
				"patientid",
				"patientname",
				"testordered",
				"testingtechname",
				"specimenexpirationdate",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionreflextestguid",
				"patientguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionRemoveFinalUnitStatus stored procedure.
		/// </summary>
		public abstract class InsertExceptionRemoveFinalUnitStatus
		{
			/// <summary>
			/// Names the procedure; most of its parameters come in previous and current pairs.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionRemoveFinalUnitStatus";
			/// <summary>
			/// Status, product type, expiration date and volume each have a previous and a current
			/// parameter, and all eight are required.
			/// </summary>
			public const string previousunitstatus = "@previousunitstatus";
			public const string currentunitstatus = "@currentunitstatus";
			public const string currentunitproducttype = "@currentunitproducttype";
			public const string previousunitproducttype = "@previousunitproducttype";
			public const string unitaborh = "@unitaborh";
			public const string unitid = "@unitid";
			public const string previousunitexpirationdate = "@previousunitexpirationdate";
			public const string currentunitexpirationdate = "@currentunitexpirationdate";
			public const string currentunitvolume = "@currentunitvolume";
			public const string previousunitvolume = "@previousunitvolume";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionremovefinalunitstatusguid = "@exceptionremovefinalunitstatusguid";
			public const string unitguid = "@unitguid";

			protected InsertExceptionRemoveFinalUnitStatus()
			{}

			/// <summary>
			/// Lists 17 of 19 parameters, leaving out only lastupdateuser and lastupdatedate.
			/// unitguid is declared last and also closes this list.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"previousunitstatus",
				"currentunitstatus",
				"currentunitproducttype",
				"previousunitproducttype",
				"unitaborh",
				"unitid",
				"previousunitexpirationdate",
				"currentunitexpirationdate",
				"currentunitvolume",
				"previousunitvolume",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionremovefinalunitstatusguid",
				"unitguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionReturnIssuedUnit stored procedure.
		/// </summary>
		public abstract class InsertExceptionReturnIssuedUnit
		{
			/// <summary>
			/// Names the procedure; its unit parameters carry a "returned" prefix, so they don't
			/// share names with the unitid or unitguid constants of other classes.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionReturnIssuedUnit";
			public const string patientguid = "@patientguid";
			public const string returnedunitguid = "@returnedunitguid";
			public const string patientid = "@patientid";
			public const string patientname = "@patientname";
			public const string patientaborh = "@patientaborh";
			public const string returnedunitaborh = "@returnedunitaborh";
			public const string returnedunitid = "@returnedunitid";
			public const string returnedunitexpirationdate = "@returnedunitexpirationdate";
			public const string returnedunitproductshortname = "@returnedunitproductshortname";
			public const string processingtechname = "@processingtechname";
			public const string issuetolocation = "@issuetolocation";
			public const string visualinspectionindicator = "@visualinspectionindicator";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionreturnedunitguid = "@exceptionreturnedunitguid";

			protected InsertExceptionReturnIssuedUnit()
			{}

			/// <summary>
			/// Lists 18 of 20 parameters, leaving out only the last-update pair. patientguid and
			/// returnedunitguid lead both the declarations and this list.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"patientguid",
				"returnedunitguid",
				"patientid",
				"patientname",
				"patientaborh",
				"returnedunitaborh",
				"returnedunitid",
				"returnedunitexpirationdate",
				"returnedunitproductshortname",
				"processingtechname",
				"issuetolocation",
				"visualinspectionindicator",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionreturnedunitguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionSpecimen stored procedure.
		/// </summary>
		public abstract class InsertExceptionSpecimen
		{
			/// <summary>
			/// Names the procedure; it has 20 parameters, of which several order and transfusion
			/// fields are not required.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionSpecimen";
			public const string patientid = "@patientid";
			public const string patientname = "@patientname";
			/// <summary>
			/// extendedexpirationdate is not required. Neither are lasttransfusiondatetime,
			/// dateorderaccepted, datewanted and componentclassordered below, while
			/// specimenexpirationdate is.
			/// </summary>
			public const string extendedexpirationdate = "@extendedexpirationdate";
			public const string patientantibodies = "@patientantibodies";
			public const string lasttransfusiondatetime = "@lasttransfusiondatetime";
			public const string dateorderaccepted = "@dateorderaccepted";
			public const string datewanted = "@datewanted";
			public const string componentclassordered = "@componentclassordered";
			public const string specimenexpirationdate = "@specimenexpirationdate";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionspecimenguid = "@exceptionspecimenguid";
			public const string specimenuid = "@specimenuid";
			public const string testingtechname = "@testingtechname";
			public const string patientguid = "@patientguid";

			protected InsertExceptionSpecimen()
			{}

			/// <summary>
			/// Lists 13 of 20 parameters. The seven left out are the five order and transfusion
			/// fields plus the last-update pair; patientantibodies and testingtechname are
			/// required.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"patientid",
				"patientname",
				"patientantibodies",
				"specimenexpirationdate",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionspecimenguid",
				"specimenuid",
				"testingtechname",
				"patientguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionTransfusionReactionWorkup stored procedure.
		/// </summary>
		public abstract class InsertExceptionTransfusionReactionWorkup
		{
			/// <summary>
			/// Names the procedure; with 26 parameters this is the largest class here apart from
			/// InsertExceptionUnitIssue.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionTransfusionReactionWorkup";
			public const string assignedpatientguid = "@assignedpatientguid";
			public const string assignedpatientid = "@assignedpatientid";
			public const string assignedpatientname = "@assignedpatientname";
			/// <summary>
			/// clericalcheckfailed sits between two guid/id/name triples, one for the assigned
			/// patient and one for the trw patient. It also appears in InsertExceptionTrwSpecimen.
			/// </summary>
			public const string clericalcheckfailed = "@clericalcheckfailed";
			public const string trwpatientguid = "@trwpatientguid";
			public const string trwpatientid = "@trwpatientid";
			public const string trwpatientname = "@trwpatientname";
			public const string unitguid = "@unitguid";
			public const string unitid = "@unitid";
			public const string unitexpirationdate = "@unitexpirationdate";
			public const string productcode = "@productcode";
			public const string productshortname = "@productshortname";
			public const string unitaborh = "@unitaborh";
			public const string unitdonationtype = "@unitdonationtype";
			public const string trwdate = "@trwdate";
			public const string issuedate = "@issuedate";
			public const string issuetechid = "@issuetechid";
			public const string trwtechid = "@trwtechid";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptiontransfusionreactionworkupguid = "@exceptiontransfusionreactionworkupguid";

			protected InsertExceptionTransfusionReactionWorkup()
			{}

			/// <summary>
			/// Lists 24 of 26 parameters, leaving out only lastupdateuser and lastupdatedate. Both
			/// patient triples, every unit field, both dates and both tech ids are required.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"assignedpatientguid",
				"assignedpatientid",
				"assignedpatientname",
				"clericalcheckfailed",
				"trwpatientguid",
				"trwpatientid",
				"trwpatientname",
				"unitguid",
				"unitid",
				"unitexpirationdate",
				"productcode",
				"productshortname",
				"unitaborh",
				"unitdonationtype",
				"trwdate",
				"issuedate",
				"issuetechid",
				"trwtechid",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptiontransfusionreactionworkupguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionTrwSpecimen stored procedure.
		/// </summary>
		public abstract class InsertExceptionTrwSpecimen
		{
			/// <summary>
			/// Names the procedure; it mirrors InsertExceptionTransfusionReactionWorkup but uses a
			/// specimen and its patient triple in place of the assigned patient and unit.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionTrwSpecimen";
			public const string specimenuid = "@specimenuid";
			public const string specimenpatientguid = "@specimenpatientguid";
			public const string specimenpatientid = "@specimenpatientid";
			public const string specimenpatientname = "@specimenpatientname";
			public const string clericalcheckfailed = "@clericalcheckfailed";
			public const string trwpatientguid = "@trwpatientguid";
			public const string trwpatientid = "@trwpatientid";
			public const string trwpatientname = "@trwpatientname";
			public const string trwdate = "@trwdate";
			public const string trwtechid = "@trwtechid";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptiontrwspecimenguid = "@exceptiontrwspecimenguid";

			protected InsertExceptionTrwSpecimen()
			{}

			/// <summary>
			/// Lists 16 of 18 parameters, leaving out only the last-update pair.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"specimenuid",
				"specimenpatientguid",
				"specimenpatientid",
				"specimenpatientname",
				"clericalcheckfailed",
				"trwpatientguid",
				"trwpatientid",
				"trwpatientname",
				"trwdate",
				"trwtechid",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptiontrwspecimenguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionUnitAboRH stored procedure.
		/// </summary>
		public abstract class InsertExceptionUnitAboRH
		{
			/// <summary>
			/// Names the procedure; its parameters describe one unit and carry no patient fields.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionUnitAboRH";
			public const string testingtechname = "@testingtechname";
			public const string unitaborhinterp = "@unitaborhinterp";
			public const string loginunitaborh = "@loginunitaborh";
			public const string unitid = "@unitid";
			public const string unitexpirationdate = "@unitexpirationdate";
			public const string unitproducttype = "@unitproducttype";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionunitaborhguid = "@exceptionunitaborhguid";
			public const string unitguid = "@unitguid";

			protected InsertExceptionUnitAboRH()
			{}

			/// <summary>
			/// Lists 13 of 15 parameters, leaving out only the last-update pair, so unitguid is
			/// required.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"testingtechname",
				"unitaborhinterp",
				"loginunitaborh",
				"unitid",
				"unitexpirationdate",
				"unitproducttype",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionunitaborhguid",
				"unitguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionUnitIssue stored procedure.
		/// </summary>
		public abstract class InsertExceptionUnitIssue
		{
			/// <summary>
			/// Names the procedure; with 32 parameters this is the largest class in the set.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionUnitIssue";
			public const string patientid = "@patientid";
			public const string specimenuid = "@specimenuid";
			public const string unitId = "@unitId";
			public const string unitexpirationdate = "@unitexpirationdate";
			public const string logintechname = "@logintechname";
			public const string techaborh = "@techaborh";
			public const string unittestingentry = "@unittestingentry";
			public const string systemaborh = "@systemaborh";
			public const string orderedby = "@orderedby";
			public const string issuedtolocation = "@issuedtolocation";
			public const string issuedatetime = "@issuedatetime";
			public const string transportername = "@transportername";
			public const string unitaborh = "@unitaborh";
			public const string unitproducttype = "@unitproducttype";
			public const string unitdonationtype = "@unitdonationtype";
			public const string historicaborh = "@historicaborh";
			public const string orderindicator = "@orderindicator";
			public const string patienttransfusionrequirements = "@patienttransfusionrequirements";
			public const string unitantigens = "@unitantigens";
			public const string patientantibodies = "@patientantibodies";
			public const string issuingtechname = "@issuingtechname";
			public const string patientname = "@patientname";
			public const string patientguid = "@patientguid";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionunitissueguid = "@exceptionunitissueguid";
			public const string unitguid = "@unitguid";

			protected InsertExceptionUnitIssue()
			{}

			/// <summary>
			/// Lists 28 of 32 parameters. The four left out are patientguid, unitguid,
			/// lastupdateuser and lastupdatedate, so, unlike InsertExceptionQuarantine or
			/// InsertExceptionUnitAboRH, the unit key is not demanded here.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"patientid",
				"specimenuid",
				"unitId",
				"unitexpirationdate",
				"logintechname",
				"techaborh",
				"unittestingentry",
				"systemaborh",
				"orderedby",
				"issuedtolocation",
				"issuedatetime",
				"transportername",
				"unitaborh",
				"unitproducttype",
				"unitdonationtype",
				"historicaborh",
				"orderindicator",
				"patienttransfusionrequirements",
				"unitantigens",
				"patientantibodies",
				"issuingtechname",
				"patientname",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionunitissueguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionUnitModification stored procedure.
		/// </summary>
		public abstract class InsertExceptionUnitModification
		{
			/// <summary>
			/// Names the procedure; after the shared exception parameters it adds supply and
			/// component parameters.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionUnitModification";
			public const string unitaborh = "@unitaborh";
			public const string unitid = "@unitid";
			public const string unitexpirationdate = "@unitexpirationdate";
			public const string unitproductcode = "@unitproductcode";
			public const string unitproducttype = "@unitproducttype";
			public const string modificationdate = "@modificationdate";
			public const string modifyingtech = "@modifyingtech";
			public const string modificationtype = "@modificationtype";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionunitmodificationguid = "@exceptionunitmodificationguid";
			public const string unitguid = "@unitguid";
			/// <summary>
			/// supplyname, supplylotnumber, supplytype and supplyexpirationdate are not required.
			/// Neither are recommendedexpirationdate and componentname after them.
			/// </summary>
			public const string supplyname = "@supplyname";
			public const string supplylotnumber = "@supplylotnumber";
			public const string supplytype = "@supplytype";
			public const string supplyexpirationdate = "@supplyexpirationdate";
			public const string recommendedexpirationdate = "@recommendedexpirationdate";
			public const string componentname = "@componentname";

			protected InsertExceptionUnitModification()
			{}

			/// <summary>
			/// Lists 15 of 23 parameters. The eight left out are the six supply and component
			/// fields plus the last-update pair.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"unitaborh",
				"unitid",
				"unitexpirationdate",
				"unitproductcode",
				"unitproducttype",
				"modificationdate",
				"modifyingtech",
				"modificationtype",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionunitmodificationguid",
				"unitguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertExceptionUnitSelection stored procedure.
		/// </summary>
		public abstract class InsertExceptionUnitSelection
		{
			/// <summary>
			/// Names the procedure; its 25 parameters pair unit attributes with the patient's
			/// ABO/Rh, antigen and antibody data.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertExceptionUnitSelection";
			public const string testingtechname = "@testingtechname";
			public const string unitaborh = "@unitaborh";
			public const string unitproducttype = "@unitproducttype";
			public const string donationtype = "@donationtype";
			public const string patientcurrentaborh = "@patientcurrentaborh";
			public const string patienthistoricalaborh = "@patienthistoricalaborh";
			public const string unitexpirationdate = "@unitexpirationdate";
			public const string unitid = "@unitid";
			public const string antigennegativerequirements = "@antigennegativerequirements";
			public const string antigentypingresult = "@antigentypingresult";
			public const string selectiondate = "@selectiondate";
			public const string componentrequirements = "@componentrequirements";
			public const string patientantibodies = "@patientantibodies";
			public const string patientname = "@patientname";
			public const string patientid = "@patientid";
			public const string exceptiontypeid = "@exceptiontypeid";
			public const string exceptiondate = "@exceptiondate";
			public const string exceptioncomment = "@exceptioncomment";
			public const string exceptionuser = "@exceptionuser";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string exceptionunitselectionguid = "@exceptionunitselectionguid";
			public const string unitguid = "@unitguid";
			public const string patientguid = "@patientguid";

			protected InsertExceptionUnitSelection()
			{}

			/// <summary>
			/// Lists 23 of 25 parameters, leaving out only lastupdateuser and lastupdatedate. Both
			/// unitguid and patientguid are required.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"testingtechname",
				"unitaborh",
				"unitproducttype",
				"donationtype",
				"patientcurrentaborh",
				"patienthistoricalaborh",
				"unitexpirationdate",
				"unitid",
				"antigennegativerequirements",
				"antigentypingresult",
				"selectiondate",
				"componentrequirements",
				"patientantibodies",
				"patientname",
				"patientid",
				"exceptiontypeid",
				"exceptiondate",
				"exceptioncomment",
				"exceptionuser",
				"divisioncode",
				"exceptionunitselectionguid",
				"unitguid",
				"patientguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertHcpcsAssignment stored procedure.
		/// </summary>
		public abstract class InsertHcpcsAssignment
		{
			/// <summary>
			/// Names the procedure; this is the first class here that is not an exception insert,
			/// so it has no exceptiontypeid, exceptiondate, exceptioncomment or exceptionuser.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertHcpcsAssignment";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			/// <summary>
			/// lastupdatefunctionid appears only in this class and the two issued-unit classes
			/// below, and it is required in none of them.
			/// </summary>
			public const string lastupdatefunctionid = "@lastupdatefunctionid";
			public const string hcpcsassignmentguid = "@hcpcsassignmentguid";
			public const string hcpcscode = "@hcpcscode";
			public const string bloodproductguid = "@bloodproductguid";

			protected InsertHcpcsAssignment()
			{}

			/// <summary>
			/// Lists 4 of 7 parameters. divisioncode, the assignment key, hcpcscode and
			/// bloodproductguid are required; the three last-update parameters are not.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"divisioncode",
				"hcpcsassignmentguid",
				"hcpcscode",
				"bloodproductguid"
			};
		}


		/// <summary>
		/// Defines constants for the InsertHcpcsCache stored procedure.
		/// </summary>
		public abstract class InsertHcpcsCache
		{
			/// <summary>
			/// Names the procedure; this class declares only three parameters and has no division
			/// or guid parameters.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertHcpcsCache";
			public const string code = "@code";
			public const string name = "@name";
			public const string lastupdatedate = "@lastupdatedate";

			protected InsertHcpcsCache()
			{}

			/// <summary>
			/// Requires code and name. lastupdatedate is the only parameter left out, and this
			/// class has no lastupdateuser at all.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"code",
				"name"
			};
		}


		/// <summary>
		/// Defines constants for the InsertHospitalLocationCache stored procedure.
		/// </summary>
		public abstract class InsertHospitalLocationCache
		{
			/// <summary>
			/// Names the procedure; like InsertHcpcsCache it has no guid or last-update user
			/// parameters.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertHospitalLocationCache";
			public const string locationien = "@locationien";
			public const string locationdivision = "@locationdivision";
			public const string locationname = "@locationname";
			public const string locationtype = "@locationtype";
			public const string lastupdatedate = "@lastupdatedate";

			protected InsertHospitalLocationCache()
			{}

			/// <summary>
			/// Lists 4 of 5 parameters, leaving out only lastupdatedate.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"locationien",
				"locationdivision",
				"locationname",
				"locationtype"
			};
		}


		/// <summary>
		/// Defines constants for the InsertIssuedUnit stored procedure.
		/// </summary>
		public abstract class InsertIssuedUnit
		{
			/// <summary>
			/// Names the procedure; its 16 parameters mix issue details with location and remote
			/// storage indicators.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertIssuedUnit";
			public const string patientguid = "@patientguid";
			public const string issuedatetime = "@issuedatetime";
			public const string issuetechid = "@issuetechid";
			public const string issuedunitguid = "@issuedunitguid";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string lastupdatefunctionid = "@lastupdatefunctionid";
			/// <summary>
			/// physicianname and remotestoragetext are not required, although
			/// remotestorageindicator is.
			/// </summary>
			public const string physicianname = "@physicianname";
			public const string remotestoragetext = "@remotestoragetext";
			public const string transportername = "@transportername";
			public const string bloodunitguid = "@bloodunitguid";
			public const string inpatientlocationindicator = "@inpatientlocationindicator";
			public const string remotestorageindicator = "@remotestorageindicator";
			public const string issuetolocationname = "@issuetolocationname";
			public const string issuesatisfactoryindicator = "@issuesatisfactoryindicator";

			protected InsertIssuedUnit()
			{}

			/// <summary>
			/// Lists 11 of 16 parameters, leaving out the three last-update parameters,
			/// physicianname and remotestoragetext. transportername is placed last here although it
			/// is declared before bloodunitguid, so positions in this array don't follow the
			/// declaration order.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"patientguid",
				"issuedatetime",
				"issuetechid",
				"issuedunitguid",
				"divisioncode",
				"bloodunitguid",
				"inpatientlocationindicator",
				"remotestorageindicator",
				"issuetolocationname",
				"issuesatisfactoryindicator",
				"transportername"
			};
		}


		/// <summary>
		/// Defines constants for the InsertIssuedUnitComment stored procedure.
		/// </summary>
		public abstract class InsertIssuedUnitComment
		{
			/// <summary>
			/// Names the procedure; its issuedunitguid parameter shares its name with the one in
			/// InsertIssuedUnit, and it is required in both.
			/// </summary>
			public const string StoredProcName = "dbo.spInsertIssuedUnitComment";
			public const string divisioncode = "@divisioncode";
			public const string lastupdateuser = "@lastupdateuser";
			public const string lastupdatedate = "@lastupdatedate";
			public const string lastupdatefunctionid = "@lastupdatefunctionid";
			public const string issuedunitcommentguid = "@issuedunitcommentguid";
			/// <summary>
			/// The comment text itself is declared but not required, so a call can pass the
			/// required check without it.
			/// </summary>
			public const string issuedunitcommenttext = "@issuedunitcommenttext";
			public const string issuedunitguid = "@issuedunitguid";

			protected InsertIssuedUnitComment()
			{}

			/// <summary>
			/// Lists 3 of 7 parameters: divisioncode, the comment key and issuedunitguid. The text
			/// and all three last-update parameters are left out.
			/// </summary>
			public static string[] RequiredParameters = new string[] {
				"divisioncode",
				"issuedunitcommentguid",
				"issuedunitguid"
			};
		}
	}
}
