/*
 * Defines, as string constants, the names of database stored procedures and of their parameters,
 * with one nested class per procedure inside VbecsStoredProcs. Each nested class pairs
 * StoredProcName, a schema-qualified name such as "dbo.spGetDivision", with one constant per
 * parameter whose value is the parameter name with a leading '@'. Most nested classes also expose
 * RequiredParameters, a static string array naming the parameters the class marks as required,
 * written without the '@'; a parameter declared in a class but absent from its array is simply not
 * marked required. Every nested class is abstract, and nothing here runs logic, so there is no
 * call order to keep.
 */
namespace renrelio.vbecs.Common
{
    /// <summary>
    /// Class holding the names of the stored procs and parameters.
    /// </summary>
    /// <remarks>It is intended that the constants are used to build the stored proc name or parameter, but never for a value - that is
    /// what the parameter helper class is for.</remarks>
    public abstract partial class VbecsStoredProcs
    {
        /// <summary>
        /// Groups the names for the cryo search procedure: four parameter names plus
        /// StoredProcName. Only blood type and division appear in RequiredParameters, so the unit
        /// id and product code filters are declared without being marked required.
        /// </summary>
        public abstract class SearchBloodUnitsForCryoCompatible
        {
            /// <summary>
            /// Name of the SearchBloodUnitsForCryoCompatible stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spSearchBloodUnitsForCryoCompatible";

            /// <summary>
            /// Being const, this value is copied into each referencing assembly when that assembly
            /// is compiled. Changing the text therefore means rebuilding every caller, not only
            /// this library, or the callers keep sending the old name.
            /// </summary>
            public const string unitidfilter = "@unitidfilter";
            public const string productcodefilter = "@productcodefilter";
            public const string bloodtypecode = "@bloodtypecode";
            public const string divisioncode = "@divisioncode";

            /// <summary>
            /// Combined with abstract, the protected constructor lets only a derived class's
            /// constructor run it. No instance is needed to read the const and static members,
            /// which is the only way the shown code exposes anything.
            /// </summary>
            protected SearchBloodUnitsForCryoCompatible()
            {
            }
            public static string[] RequiredParameters = { "bloodtypecode", "divisioncode" };
        }
        /// <summary>
        /// Declares the same four parameter names and the same two required entries as the cryo
        /// group. Only StoredProcName and the declaration order of the constants differ.
        /// </summary>
        public abstract class SearchBloodUnitsForFFPCompatible
        {
            /// <summary>
            /// Name of the SearchBloodUnitsForFFPCompatible stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spSearchBloodUnitsForFFPCompatible";

            /// <summary>
            /// The text of this constant is identical to the cryo group's bloodtypecode constant.
            /// Each group keeps its own copy, so renaming a parameter for one procedure leaves the
            /// others untouched.
            /// </summary>
            public const string bloodtypecode = "@bloodtypecode";
            public const string unitidfilter = "@unitidfilter";
            public const string productcodefilter = "@productcodefilter";
            public const string divisioncode = "@divisioncode";

            protected SearchBloodUnitsForFFPCompatible()
            {
            }
            public static string[] RequiredParameters = { "bloodtypecode", "divisioncode" };
        }
        /// <summary>
        /// Declares six parameter names, the most of the blood unit search groups shown with blood
        /// type. Blood type, division and Rh factor are listed as required; the component class id
        /// and the two filters are declared but not listed.
        /// </summary>
        public abstract class SearchBloodUnitsForNonWholeBloodNonPlasmaCompatible
        {
            /// <summary>
            /// Name of the SearchBloodUnitsForNonWholeBloodNonPlasmaCompatible stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spSearchBloodUnitsForNonWholeBloodNonPlasmaCompatible";

            public const string bloodtypecode = "@bloodtypecode";
            public const string divisioncode = "@divisioncode";
            public const string componentclassid = "@componentclassid";
            public const string unitidfilter = "@unitidfilter";
            public const string productcodefilter = "@productcodefilter";
            /// <summary>
            /// Rh factor is declared here and in the whole blood group, and both list it as
            /// required. The cryo, FFP, other and platelet search groups do not declare it.
            /// </summary>
            public const string rhfactorcode = "@rhfactorcode";

            protected SearchBloodUnitsForNonWholeBloodNonPlasmaCompatible()
            {
            }
            public static string[] RequiredParameters = { "BloodTypeCode", "DivisionCode", "RhFactorCode" };
        }
        /// <summary>
        /// This search group takes no blood type or Rh factor parameter; division is its only
        /// required entry, and the unit id and product code filters are declared but not listed.
        /// </summary>
        public abstract class SearchBloodUnitsForOtherCompatible
        {
            /// <summary>
            /// Name of the SearchBloodUnitsForOtherCompatible stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spSearchBloodUnitsForOtherCompatible";

            public const string unitidfilter = "@unitidfilter";
            public const string productcodefilter = "@productcodefilter";
            public const string divisioncode = "@divisioncode";

            protected SearchBloodUnitsForOtherCompatible()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// Has the same three parameter constants and the same single required entry as the "other"
        /// search group above; only the procedure name differs.
        /// </summary>
        public abstract class SearchBloodUnitsForPlateletCompatible
        {
            /// <summary>
            /// Name of the SearchBloodUnitsForPlateletCompatible stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spSearchBloodUnitsForPlateletCompatible";

            public const string unitidfilter = "@unitidfilter";
            public const string productcodefilter = "@productcodefilter";
            public const string divisioncode = "@divisioncode";

            protected SearchBloodUnitsForPlateletCompatible()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// The only blood unit search group here that declares a patient parameter. Its four
        /// non-filter parameters, blood type, division, patient guid and Rh factor, are all listed
        /// as required, in alphabetical order.
        /// </summary>
        public abstract class SearchBloodUnitsForWholeBloodCompatible
        {
            /// <summary>
            /// Name of the SearchBloodUnitsForWholeBloodCompatible stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spSearchBloodUnitsForWholeBloodCompatible";

            public const string bloodtypecode = "@bloodtypecode";
            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";
            public const string unitidfilter = "@unitidfilter";
            public const string productcodefilter = "@productcodefilter";
            public const string rhfactorcode = "@rhfactorcode";

            protected SearchBloodUnitsForWholeBloodCompatible()
            {
            }
            public static string[] RequiredParameters = { "bloodtypecode", "divisioncode", "patientguid", "rhfactorcode" };
        }
        /// <summary>
        /// A procedure group with no parameter constants of the '@' form and no RequiredParameters
        /// array.
        /// </summary>
        public abstract class GetCompleteAntibodyTypeList
        {
            /// <summary>
            /// Name of the GetCompleteAntibodyTypeList stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetCompleteAntibodyTypeList";

            /// <summary>
            /// The value carries no '@' and equals the constant's own name, so it does not follow
            /// the parameter naming used by the other constants. It is the only constant besides
            /// StoredProcName in this class.
            /// </summary>
            public const string No_parameters = "No_parameters";

            protected GetCompleteAntibodyTypeList()
            {
            }
        }
        /// <summary>
        /// A single-parameter group: division is both its only parameter constant and its only
        /// required entry.
        /// </summary>
        public abstract class GetCompletedPatientTransfusionReactions
        {
            /// <summary>
            /// Name of the GetCompletedPatientTransfusionReactions stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetCompletedPatientTransfusionReactions";

            public const string divisioncode = "@divisioncode";

            protected GetCompletedPatientTransfusionReactions()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        public abstract class GetComponentClass
        {
            /// <summary>
            /// Name of the GetComponentClass stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetComponentClass";

            public const string divisioncode = "@divisioncode";

            protected GetComponentClass()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// Looks a component class up by id; unlike most groups it takes no division parameter.
        /// </summary>
        public abstract class GetComponentClassFromId
        {
            /// <summary>
            /// Name of the GetComponentClassFromId stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetComponentClassFromId";

            public const string componentclassid = "@componentclassid";

            protected GetComponentClassFromId()
            {
            }
            public static string[] RequiredParameters = { "componentclassid" };
        }
        public abstract class GetComponentClassList
        {
            /// <summary>
            /// Name of the GetComponentClassList stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetComponentClassList";

            /// <summary>
            /// Same form as the other No_parameters constants: no '@' and no RequiredParameters
            /// array in the class.
            /// </summary>
            public const string No_parameters = "No_parameters";

            protected GetComponentClassList()
            {
            }
        }
        public abstract class GetComponentClassTypeLookupList
        {
            /// <summary>
            /// Name of the GetComponentClassTypeLookupList stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetComponentClassTypeLookupList";

            public const string No_parameters = "No_parameters";

            protected GetComponentClassTypeLookupList()
            {
            }
        }
        public abstract class GetComponentRequirements
        {
            /// <summary>
            /// Name of the GetComponentRequirements stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetComponentRequirements";

            public const string No_parameters = "No_parameters";

            protected GetComponentRequirements()
            {
            }
        }
        /// <summary>
        /// Two parameters are declared but only division is listed as required, leaving the order
        /// group number unlisted.
        /// </summary>
        public abstract class GetComponentTaskList
        {
            /// <summary>
            /// Name of the GetComponentTaskList stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetComponentTaskList";

            public const string divisioncode = "@divisioncode";
            /// <summary>
            /// This is the only group here that declares an order group number parameter.
            /// </summary>
            public const string ordergroupnumber = "@ordergroupnumber";

            protected GetComponentTaskList()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// Both declared parameters are required, listed in alphabetical order as most arrays here
        /// are.
        /// </summary>
        public abstract class GetConfigurableRackQC
        {
            /// <summary>
            /// Name of the GetConfigurableRackQC stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetConfigurableRackQC";

            public const string dailycontrolguid = "@dailycontrolguid";
            public const string divisioncode = "@divisioncode";

            protected GetConfigurableRackQC()
            {
            }
            public static string[] RequiredParameters = { "dailycontrolguid", "divisioncode" };
        }
        /// <summary>
        /// The procedure name spells GUID in capitals while the class name does not; the string
        /// value, not the class name, holds the procedure's name.
        /// </summary>
        public abstract class GetConfigureDailyQCByGuid
        {
            /// <summary>
            /// Name of the GetConfigureDailyQCByGuid stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetConfigureDailyQCByGUID";

            public const string divisioncode = "@divisioncode";
            /// <summary>
            /// The parameter is named existingdailycontrolguid here, whereas GetConfigurableRackQC
            /// uses dailycontrolguid; the two texts differ and are not interchangeable.
            /// </summary>
            public const string existingdailycontrolguid = "@existingdailycontrolguid";

            protected GetConfigureDailyQCByGuid()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "existingdailycontrolguid" };
        }
        public abstract class GetConfigureReagentQC
        {
            /// <summary>
            /// Name of the GetConfigureReagentQC stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetConfigureReagentQC";

            public const string commercialindicator = "@commercialindicator";
            public const string divisioncode = "@divisioncode";

            protected GetConfigureReagentQC()
            {
            }
            public static string[] RequiredParameters = { "commercialindicator", "divisioncode" };
        }
        public abstract class GetCprsOrderable
        {
            /// <summary>
            /// Name of the GetCprsOrderable stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetCprsOrderable";

            /// <summary>
            /// Takes only an orderable test id, with no division parameter.
            /// </summary>
            public const string orderabletestid = "@orderabletestid";

            protected GetCprsOrderable()
            {
            }
            public static string[] RequiredParameters = { "orderabletestid" };
        }
        /// <summary>
        /// A date-range group: start date, end date and division are all required, while the
        /// multidivisional flag is declared but not listed.
        /// </summary>
        public abstract class GetCrossmatchedUnitsInDateRange
        {
            /// <summary>
            /// Name of the GetCrossmatchedUnitsInDateRange stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetCrossmatchedUnitsInDateRange";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            /// <summary>
            /// Declared but absent from RequiredParameters, so it is not marked required for this
            /// procedure.
            /// </summary>
            public const string multidivisional = "@multidivisional";
            public const string startdate = "@startdate";

            protected GetCrossmatchedUnitsInDateRange()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        /// <summary>
        /// Declares exactly the same four parameters and three required entries as
        /// GetCrossmatchedUnitsInDateRange; only the procedure name differs.
        /// </summary>
        public abstract class GetCrossmatchedUnitsInDateRangeCount
        {
            /// <summary>
            /// Name of the GetCrossmatchedUnitsInDateRangeCount stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetCrossmatchedUnitsInDateRangeCount";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string multidivisional = "@multidivisional";
            public const string startdate = "@startdate";

            protected GetCrossmatchedUnitsInDateRangeCount()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetCurrentCrossmatchResults
        {
            /// <summary>
            /// Name of the GetCurrentCrossmatchResults stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetCurrentCrossmatchResults";

            public const string divisioncode = "@divisioncode";
            public const string orderedunitguid = "@orderedunitguid";

            protected GetCurrentCrossmatchResults()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "orderedunitguid" };
        }
        public abstract class GetCurrentPatientLocation
        {
            /// <summary>
            /// Name of the GetCurrentPatientLocation stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetCurrentPatientLocation";

            public const string PatientGuid = "@PatientGuid";

            protected GetCurrentPatientLocation()
            {
            }
            public static string[] RequiredParameters = { "PatientGuid" };
        }
        /// <summary>
        /// Both parameters, division and record status code, are listed as required.
        /// </summary>
        public abstract class GetDailyControl
        {
            /// <summary>
            /// Name of the GetDailyControl stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDailyControl";

            public const string divisioncode = "@divisioncode";
            public const string recordstatuscode = "@recordstatuscode";

            protected GetDailyControl()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "recordstatuscode" };
        }
        public abstract class GetDailyControlRack
        {
            /// <summary>
            /// Name of the GetDailyControlRack stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDailyControlRack";

            public const string commercialtemplateindicator = "@commercialtemplateindicator";
            public const string divisioncode = "@divisioncode";

            protected GetDailyControlRack()
            {
            }
            public static string[] RequiredParameters = { "commercialtemplateindicator", "divisioncode" };
        }
        /// <summary>
        /// Takes a test date-time rather than a start and end date; both it and division are
        /// required.
        /// </summary>
        public abstract class GetDailyQCRacks
        {
            /// <summary>
            /// Name of the GetDailyQCRacks stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDailyQCRacks";

            public const string divisioncode = "@divisioncode";
            public const string testdatetime = "@testdatetime";

            protected GetDailyQCRacks()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "testdatetime" };
        }
        public abstract class GetDailyQCReagentTypes
        {
            /// <summary>
            /// Name of the GetDailyQCReagentTypes stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDailyQCReagentTypes";

            public const string divisioncode = "@divisioncode";

            protected GetDailyQCReagentTypes()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// Identifies its rows by a daily QC worklist guid alone; no division parameter is
        /// declared.
        /// </summary>
        public abstract class GetDailyQCReagentTypesForPartiallyCompletedQc
        {
            /// <summary>
            /// Name of the GetDailyQCReagentTypesForPartiallyCompletedQc stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDailyQCReagentTypesForPartiallyCompletedQc";

            public const string dailyqcworklistguid = "@dailyqcworklistguid";

            protected GetDailyQCReagentTypesForPartiallyCompletedQc()
            {
            }
            public static string[] RequiredParameters = { "dailyqcworklistguid" };
        }
        /// <summary>
        /// Uses the same start, end and division trio, all required, as the other date-range
        /// groups.
        /// </summary>
        public abstract class GetDiscardedUnits
        {
            /// <summary>
            /// Name of the GetDiscardedUnits stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDiscardedUnits";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetDiscardedUnits()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        /// <summary>
        /// Returns data needed for Discarded and Quarantined unit header
        /// </summary>
        public abstract class GetDiscardOrQuarantineData
        {
            /// <summary>
            /// Name of the GetDiscardOrQuarantineData stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDiscardOrQuarantineData";

            /// <summary>
            /// A blood unit guid and division are both required, listed in alphabetical order.
            /// </summary>
            public const string bloodunitguid = "@bloodunitguid";
            public const string divisioncode = "@divisioncode";

            protected GetDiscardOrQuarantineData()
            {
            }
            public static string[] RequiredParameters = { "bloodunitguid", "divisioncode" };
        }
        /// <summary>
        /// Returns units that can be used for discard or quarantine.
        /// </summary>
        /// <remarks>
        /// No filter for discarded or quarantined.
        /// </remarks>
        public abstract class SearchBloodUnitsForDiscardQuarantine
        {
            /// <summary>
            /// Name of the SearchBloodUnitsForDiscardQuarantine stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spSearchBloodUnitsForDiscardQuarantine";

            /// <summary>
            /// Of the four parameters only division is listed as required; the unit id filter,
            /// shipment guid and product code filter are declared but not listed.
            /// </summary>
            public const string divisioncode = "@divisioncode";
            public const string unitidfilter = "@unitidfilter";
            /// <summary>
            /// Shipment guid is declared only in this group among those shown.
            /// </summary>
            public const string shipmentguid = "@shipmentguid";
            public const string productcodefilter = "@productcodefilter";

            protected SearchBloodUnitsForDiscardQuarantine()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// One of several division-scoped groups, from here through
        /// GetDivisionTimeZoneAbbreviation, that each declare division as their only parameter and
        /// only required entry.
        /// </summary>
        public abstract class GetDivision
        {
            /// <summary>
            /// Name of the GetDivision stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDivision";

            public const string divisioncode = "@divisioncode";

            protected GetDivision()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        public abstract class GetDivisionCurrentDateTime
        {
            /// <summary>
            /// Name of the GetDivisionCurrentDateTime stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDivisionCurrentDateTime";

            public const string divisioncode = "@divisioncode";

            protected GetDivisionCurrentDateTime()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// Same single-parameter form as GetDivision: division is declared and required.
        /// </summary>
        public abstract class GetDivisionProductModifications
        {
            /// <summary>
            /// Name of the GetDivisionProductModifications stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDivisionProductModifications";

            public const string divisioncode = "@divisioncode";

            protected GetDivisionProductModifications()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        public abstract class GetDivisionTimeZone
        {
            /// <summary>
            /// Name of the GetDivisionTimeZone stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDivisionTimeZone";

            public const string divisioncode = "@divisioncode";

            protected GetDivisionTimeZone()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// Same division-only form as GetDivisionTimeZone, differing only in the procedure name.
        /// </summary>
        public abstract class GetDivisionTimeZoneAbbreviation
        {
            /// <summary>
            /// Name of the GetDivisionTimeZoneAbbreviation stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDivisionTimeZoneAbbreviation";

            public const string divisioncode = "@divisioncode";

            protected GetDivisionTimeZoneAbbreviation()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// All four parameters are required here, including a single-division flag; the crossmatch
        /// groups instead declare a multidivisional flag that they do not list.
        /// </summary>
        public abstract class GetDivisionWorkloadReport
        {
            /// <summary>
            /// Name of the GetDivisionWorkloadReport stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDivisionWorkloadReport";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string singledivision = "@singledivision";
            public const string startdate = "@startdate";

            protected GetDivisionWorkloadReport()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "singledivision", "startdate" };
        }
        public abstract class GetDonationTypeLookupList
        {
            /// <summary>
            /// Name of the GetDonationTypeLookupList stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDonationTypeLookupList";

            /// <summary>
            /// Another No_parameters constant: no '@' prefix, and the class has no
            /// RequiredParameters array.
            /// </summary>
            public const string No_parameters = "No_parameters";

            protected GetDonationTypeLookupList()
            {
            }
        }
        /// <summary>
        /// Two parameters are declared but only division is listed as required; the patient
        /// transfusion guid is not.
        /// </summary>
        public abstract class GetDssExtract
        {
            /// <summary>
            /// Name of the GetDssExtract stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetDssExtract";

            public const string divisioncode = "@divisioncode";
            public const string patienttransfusionguid = "@patienttransfusionguid";

            protected GetDssExtract()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// Same shape as the cryo group minus blood type: division is required, and the two filters
        /// are declared but not listed.
        /// </summary>
        public abstract class SearchBloodUnitsForOutgoingShipment
        {
            /// <summary>
            /// Name of the SearchBloodUnitsForOutgoingShipment stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spSearchBloodUnitsForOutgoingShipment";

            public const string divisioncode = "@divisioncode";
            public const string unitidfilter = "@unitidfilter";
            public const string productcodefilter = "@productcodefilter";

            protected SearchBloodUnitsForOutgoingShipment()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// A single-parameter group keyed by ordered test guid, with no division parameter.
        /// </summary>
        public abstract class GetEmergencyIssuedUnitsCountForOrderedTest
        {
            /// <summary>
            /// Name of the GetEmergencyIssuedUnitsCountForOrderedTest stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEmergencyIssuedUnitsCountForOrderedTest";

            public const string orderedtestguid = "@orderedtestguid";

            protected GetEmergencyIssuedUnitsCountForOrderedTest()
            {
            }
            public static string[] RequiredParameters = { "orderedtestguid" };
        }
        public abstract class GetEnhancementMedia
        {
            /// <summary>
            /// Name of the GetEnhancementMedia stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEnhancementMedia";

            /// <summary>
            /// Follows the same no-'@' No_parameters form as the other parameterless groups.
            /// </summary>
            public const string No_parameters = "No_parameters";

            protected GetEnhancementMedia()
            {
            }
        }
        /// <summary>
        /// Declares five parameters but lists only division as required; equipment type,
        /// include-all, manufacturer name and serial number are declared without being listed.
        /// </summary>
        public abstract class GetEquipment
        {
            /// <summary>
            /// Name of the GetEquipment stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEquipment";

            public const string divisioncode = "@divisioncode";
            public const string equipmenttype = "@equipmenttype";
            public const string includeall = "@includeall";
            public const string manufacturername = "@manufacturername";
            public const string serialnumber = "@serialnumber";

            protected GetEquipment()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// As with GetConfigureDailyQCByGuid, the procedure name spells GUID in capitals unlike the
        /// class name.
        /// </summary>
        public abstract class GetEquipmentByGuid
        {
            /// <summary>
            /// Name of the GetEquipmentByGuid stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEquipmentByGUID";

            public const string divisioncode = "@divisioncode";
            public const string equipmentguid = "@equipmentguid";

            protected GetEquipmentByGuid()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "equipmentguid" };
        }
        /// <summary>
        /// All three parameters are listed as required, in alphabetical order, unlike GetEquipment,
        /// which declares the same manufacturer and serial number names without listing them.
        /// </summary>
        public abstract class GetEquipmentBySerialNumberAndManufacturer
        {
            /// <summary>
            /// Name of the GetEquipmentBySerialNumberAndManufacturer stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEquipmentBySerialNumberAndManufacturer";

            public const string divisioncode = "@divisioncode";
            public const string manufacturername = "@manufacturername";
            public const string serialnumber = "@serialnumber";

            protected GetEquipmentBySerialNumberAndManufacturer()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "manufacturername", "serialnumber" };
        }
        public abstract class GetEquipmentMaintenance
        {
            /// <summary>
            /// Name of the GetEquipmentMaintenance stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEquipmentMaintenance";

            public const string divisioncode = "@divisioncode";

            protected GetEquipmentMaintenance()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// The maintenance record guid and division are both required.
        /// </summary>
        public abstract class GetEquipmentMaintenanceByGuid
        {
            /// <summary>
            /// Name of the GetEquipmentMaintenanceByGuid stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEquipmentMaintenanceByGuid";

            public const string divisioncode = "@divisioncode";
            public const string equipmentmaintenanceguid = "@equipmentmaintenanceguid";

            protected GetEquipmentMaintenanceByGuid()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "equipmentmaintenanceguid" };
        }
        public abstract class GetEquipmentMaintenanceForEquipment
        {
            /// <summary>
            /// Name of the GetEquipmentMaintenanceForEquipment stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEquipmentMaintenanceForEquipment";

            public const string divisioncode = "@divisioncode";
            public const string equipmentguid = "@equipmentguid";

            protected GetEquipmentMaintenanceForEquipment()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "equipmentguid" };
        }
        public abstract class GetEquipmentMaintenanceTypes
        {
            /// <summary>
            /// Name of the GetEquipmentMaintenanceTypes stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEquipmentMaintenanceTypes";

            public const string divisioncode = "@divisioncode";

            protected GetEquipmentMaintenanceTypes()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        public abstract class GetEquipmentManufacturers
        {
            /// <summary>
            /// Name of the GetEquipmentManufacturers stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEquipmentManufacturers";

            public const string divisioncode = "@divisioncode";

            protected GetEquipmentManufacturers()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// Same two required parameters, division and equipment guid, as GetEquipmentByGuid, for a
        /// different procedure.
        /// </summary>
        public abstract class GetEquipmentRecordForReport
        {
            /// <summary>
            /// Name of the GetEquipmentRecordForReport stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEquipmentRecordForReport";

            public const string divisioncode = "@divisioncode";
            public const string equipmentguid = "@equipmentguid";

            protected GetEquipmentRecordForReport()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "equipmentguid" };
        }
        public abstract class GetEquipmentTypes
        {
            /// <summary>
            /// Name of the GetEquipmentTypes stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetEquipmentTypes";

            public const string divisioncode = "@divisioncode";

            protected GetEquipmentTypes()
            {
            }
            public static string[] RequiredParameters = { "divisioncode" };
        }
        /// <summary>
        /// The exception report groups from here on mostly come in pairs: one taking division plus
        /// a start and end date, all required, and a companion suffixed ForPatient or ForBloodUnit
        /// taking division plus a single guid, both required.
        /// </summary>
        public abstract class GetExceptionReportAboIncompatibleTransfusion
        {
            /// <summary>
            /// Name of the GetExceptionReportAboIncompatibleTransfusion stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportAboIncompatibleTransfusion";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportAboIncompatibleTransfusion()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        /// <summary>
        /// The per-patient companion of the group above: start and end date give way to a patient
        /// guid.
        /// </summary>
        public abstract class GetExceptionReportAboIncompatibleTransfusionForPatient
        {
            /// <summary>
            /// Name of the GetExceptionReportAboIncompatibleTransfusionForPatient stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportAboIncompatibleTransfusionForPatient";

            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";

            protected GetExceptionReportAboIncompatibleTransfusionForPatient()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "patientguid" };
        }
        public abstract class GetExceptionReportAntigenTestInvalidated
        {
            /// <summary>
            /// Name of the GetExceptionReportAntigenTestInvalidated stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportAntigenTestInvalidated";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportAntigenTestInvalidated()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        /// <summary>
        /// The per-blood-unit companion of GetExceptionReportAntigenTestInvalidated, keyed by blood
        /// unit guid instead of a date range.
        /// </summary>
        public abstract class GetExceptionReportAntigenTestInvalidatedForBloodUnit
        {
            /// <summary>
            /// Name of the GetExceptionReportAntigenTestInvalidatedForBloodUnit stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportAntigenTestInvalidatedForBloodUnit";

            public const string bloodunitguid = "@bloodunitguid";
            public const string divisioncode = "@divisioncode";

            protected GetExceptionReportAntigenTestInvalidatedForBloodUnit()
            {
            }
            public static string[] RequiredParameters = { "bloodunitguid", "divisioncode" };
        }
        /// <summary>
        /// The name is spelled BTRF in capitals here and Btrf in the ForPatient companion below;
        /// each group's StoredProcName holds its own exact spelling.
        /// </summary>
        public abstract class GetExceptionReportCautionTagBTRF
        {
            /// <summary>
            /// Name of the GetExceptionReportCautionTagBTRF stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportCautionTagBTRF";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportCautionTagBTRF()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportCautionTagBtrfForPatient
        {
            /// <summary>
            /// Name of the GetExceptionReportCautionTagBtrfForPatient stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportCautionTagBtrfForPatient";

            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";

            protected GetExceptionReportCautionTagBtrfForPatient()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "patientguid" };
        }
        /// <summary>
        /// A date-range exception report with no ForPatient or ForBloodUnit companion among the
        /// groups shown.
        /// </summary>
        public abstract class GetExceptionReportElectronicTransfusion
        {
            /// <summary>
            /// Name of the GetExceptionReportElectronicTransfusion stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportElectronicTransfusion";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportElectronicTransfusion()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportEmergencyIssueOrder
        {
            /// <summary>
            /// Name of the GetExceptionReportEmergencyIssueOrder stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportEmergencyIssueOrder";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportEmergencyIssueOrder()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportEmergencyIssueOrderForPatient
        {
            /// <summary>
            /// Name of the GetExceptionReportEmergencyIssueOrderForPatient stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportEmergencyIssueOrderForPatient";

            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";

            protected GetExceptionReportEmergencyIssueOrderForPatient()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "patientguid" };
        }
        /// <summary>
        /// Same date-range form; its per-patient companion follows directly.
        /// </summary>
        public abstract class GetExceptionReportEmergencyIssueUnitTest
        {
            /// <summary>
            /// Name of the GetExceptionReportEmergencyIssueUnitTest stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportEmergencyIssueUnitTest";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportEmergencyIssueUnitTest()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportEmergencyIssueUnitTestForPatient
        {
            /// <summary>
            /// Name of the GetExceptionReportEmergencyIssueUnitTestForPatient stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportEmergencyIssueUnitTestForPatient";

            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";

            protected GetExceptionReportEmergencyIssueUnitTestForPatient()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "patientguid" };
        }
        public abstract class GetExceptionReportExpiredTask
        {
            /// <summary>
            /// Name of the GetExceptionReportExpiredTask stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportExpiredTask";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportExpiredTask()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        /// <summary>
        /// Date-range variant; its per-blood-unit companion, keyed by blood unit guid, follows.
        /// </summary>
        public abstract class GetExceptionReportExpiredUnitReceived
        {
            /// <summary>
            /// Name of the GetExceptionReportExpiredUnitReceived stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportExpiredUnitReceived";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportExpiredUnitReceived()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportExpiredUnitReceivedForBloodUnit
        {
            /// <summary>
            /// Name of the GetExceptionReportExpiredUnitReceivedForBloodUnit stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportExpiredUnitReceivedForBloodUnit";

            public const string bloodunitguid = "@bloodunitguid";
            public const string divisioncode = "@divisioncode";

            protected GetExceptionReportExpiredUnitReceivedForBloodUnit()
            {
            }
            public static string[] RequiredParameters = { "bloodunitguid", "divisioncode" };
        }
        /// <summary>
        /// A date-range exception report with no companion group among those shown.
        /// </summary>
        public abstract class GetExceptionReportInconclusiveCrossmatch
        {
            /// <summary>
            /// Name of the GetExceptionReportInconclusiveCrossmatch stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportInconclusiveCrossmatch";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportInconclusiveCrossmatch()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportLabelMismatch
        {
            /// <summary>
            /// Name of the GetExceptionReportLabelMismatch stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportLabelMismatch";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportLabelMismatch()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportLabelMismatchForBloodUnit
        {
            /// <summary>
            /// Name of the GetExceptionReportLabelMismatchForBloodUnit stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportLabelMismatchForBloodUnit";

            public const string bloodunitguid = "@bloodunitguid";
            public const string divisioncode = "@divisioncode";

            protected GetExceptionReportLabelMismatchForBloodUnit()
            {
            }
            public static string[] RequiredParameters = { "bloodunitguid", "divisioncode" };
        }
        /// <summary>
        /// Spelled AboRh here, while the discrepancy groups below spell AboRH; each StoredProcName
        /// keeps its own spelling.
        /// </summary>
        public abstract class GetExceptionReportPatientAboRh
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientAboRh stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientAboRh";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportPatientAboRh()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportPatientAboRHDiscrepancy
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientAboRHDiscrepancy stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientAboRHDiscrepancy";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportPatientAboRHDiscrepancy()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        /// <summary>
        /// Per-patient companion of the discrepancy report above: division and patient guid, both
        /// required.
        /// </summary>
        public abstract class GetExceptionReportPatientAboRHDiscrepancyForPatient
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientAboRHDiscrepancyForPatient stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientAboRHDiscrepancyForPatient";

            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";

            protected GetExceptionReportPatientAboRHDiscrepancyForPatient()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "patientguid" };
        }
        public abstract class GetExceptionReportPatientAboRhForPatient
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientAboRhForPatient stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientAboRhForPatient";

            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";

            protected GetExceptionReportPatientAboRhForPatient()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "patientguid" };
        }
        public abstract class GetExceptionReportPatientAntigenDiscrepancy
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientAntigenDiscrepancy stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientAntigenDiscrepancy";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportPatientAntigenDiscrepancy()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportPatientAntigenDiscrepancyForPatient
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientAntigenDiscrepancyForPatient stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientAntigenDiscrepancyForPatient";

            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";

            protected GetExceptionReportPatientAntigenDiscrepancyForPatient()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "patientguid" };
        }
        /// <summary>
        /// Date-range form; the per-patient companion follows.
        /// </summary>
        public abstract class GetExceptionReportPatientRestriction
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientRestriction stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientRestriction";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportPatientRestriction()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportPatientRestrictionForPatient
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientRestrictionForPatient stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientRestrictionForPatient";

            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";

            protected GetExceptionReportPatientRestrictionForPatient()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "patientguid" };
        }
        public abstract class GetExceptionReportPatientTest
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientTest stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientTest";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportPatientTest()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportPatientTestForPatient
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientTestForPatient stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientTestForPatient";

            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";

            protected GetExceptionReportPatientTestForPatient()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "patientguid" };
        }
        /// <summary>
        /// Date-range form for inactivated patient tests, paired with the ForPatient group after
        /// it.
        /// </summary>
        public abstract class GetExceptionReportPatientTestInactivated
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientTestInactivated stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientTestInactivated";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportPatientTestInactivated()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract class GetExceptionReportPatientTestInactivatedForPatient
        {
            /// <summary>
            /// Name of the GetExceptionReportPatientTestInactivatedForPatient stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportPatientTestInactivatedForPatient";

            public const string divisioncode = "@divisioncode";
            public const string patientguid = "@patientguid";

            protected GetExceptionReportPatientTestInactivatedForPatient()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "patientguid" };
        }
        /// <summary>
        /// Date-range QC exception report, with division, start and end date all required.
        /// </summary>
        public abstract class GetExceptionReportQC
        {
            /// <summary>
            /// Name of the GetExceptionReportQC stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportQC";

            public const string divisioncode = "@divisioncode";
            public const string enddate = "@enddate";
            public const string startdate = "@startdate";

            protected GetExceptionReportQC()
            {
            }
            public static string[] RequiredParameters = { "divisioncode", "enddate", "startdate" };
        }
        public abstract partial class GetExceptionReportQcForBloodUnit
        {
            /// <summary>
            /// Name of the GetExceptionReportQcForBloodUnit stored procedure.
            /// </summary>
            public const string StoredProcName = "dbo.spGetExceptionReportQcForBloodUnit";

            /// <summary>
            /// The class is declared partial, so other declarations of it can add members; these
            /// two constants use the same '@'-prefixed form as the blood-unit companions above.
            /// </summary>
            public const string bloodunitguid = "@bloodunitguid";
            public const string divisioncode = "@divisioncode";
        }
    }
}
