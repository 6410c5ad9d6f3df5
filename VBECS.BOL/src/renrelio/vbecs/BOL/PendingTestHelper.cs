/*
 * Turns pending-test data rows (DAOs) into the models used for reviewing and accepting pending
 * tests. AssignPropertiesFromDao fills a model's header fields from the rows and builds its result
 * list through GetPendingTestTypeValue, one entry per row. GetBloodUnitModel maps a unit DAO to a
 * BloodUnitModel. When pending tests are accepted, BuildWorkLoadTableForAccepting merges the
 * workload rows for every model into one table and reports whether every workload process was
 * found. IsAntigenTypingOrderableTest classifies an orderable test by its enum name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.BOL
{
    public static class PendingTestHelper
    {
        /// <summary>
        /// Result codes shared with callers; NOT_TESTED_SYMBOL is the result ID of the blank
        /// placeholder that GetPendingTestTypeValue returns when a test type has no row.
        /// </summary>
        public const string NOT_TESTED_SYMBOL = "X";
        public const string COMPATIBLE_SAFE_TO_TRANSFUSE_ID = "C";
        public const string COMPATIBLE_DONT_TRANSFUSE_ID = "D";
        public const string INCOMPATIBLE_ONLY_MEDICAL_DIRECTOR_ID = "G";
        public const string INCOMPATIBLE = "I";
        public const string INTERP_NAME = "interp";

        /// <summary>
        /// Uses the first row whose BloodTestTypeId equals the enum's integer value; later rows
        /// with the same type are ignored.
        /// </summary>
        public static PendingTestResultModel GetPendingTestTypeValue(TestType testType, IEnumerable<IPendingTestDao> pendingBloodUnitTestDaoList)
        {
            IPendingTestDao pendingTest = pendingBloodUnitTestDaoList.FirstOrDefault(x => x.BloodTestTypeId == (int)testType);

            // this is OK, just needs to be blank
            if (pendingTest == null)
            {
                // Placeholder with ID 0, an empty name, "X" as both ID and text, and no row
                // version, so a missing test shows as not tested rather than null.
                return new PendingTestResultModel(0, testType, "", NOT_TESTED_SYMBOL, "X", null);
            }

            string resultTextId = pendingTest.TestResultId.Trim();
            string resultText = pendingTest.TestResultText.Trim();
            // Same code as INCOMPATIBLE; the stored text is replaced with a fixed word for
            // display.
            if (resultTextId == "I")
                resultText = "Incompatible";

            var testResult = new PendingTestResultModel(pendingTest.PendingTestId,
                                                        testType,
                                                        pendingTest.BloodTestTypeName.Trim(),
                                                        resultTextId,
                                                        resultText,
                                                        pendingTest.RowVersion);

            return testResult;
        }

        /// <summary>
        /// A null or empty list leaves the model untouched.
        /// </summary>
        public static void AssignPropertiesFromDao(IPendingTestModel pendingTestModel, IEnumerable<IPendingTestDao> pendingTestDaoList)
        {
            if ((pendingTestDaoList != null) && pendingTestDaoList.Any())
            {
                // Sorting by BloodTestTypeSortOrder decides which row counts as first, and that
                // first row supplies the header fields below.
                pendingTestDaoList = pendingTestDaoList.OrderBy(x => x.BloodTestTypeSortOrder)
                                                       .ToList();
                //Users want to see comments
                var pendingTest = pendingTestDaoList.First();
                // Comments and instrument name come from the first row, in sort order, with a
                // non-blank value; if there is none they are null.
                var sAutoInstrumentComments = pendingTestDaoList.Where(x => !string.IsNullOrWhiteSpace(x.AutoInstrumentComments))
                                                                .Select(s => s.AutoInstrumentComments)
                                                                .FirstOrDefault();
                var sAutoInstrumentName = pendingTestDaoList.Where(x => !string.IsNullOrWhiteSpace(x.AutoInstrumentName))
                                                            .Select(s => s.AutoInstrumentName)
                                                            .FirstOrDefault();
                // Assign the individual Instrument user comments from the DB.
                pendingTestModel.InstrumentUserId = pendingTest.TestTechId;
                pendingTestModel.InstrumentUserName = pendingTest.TestTechUserName;
                // A blank user name falls back to the user ID so something is still shown.
                if(string.IsNullOrWhiteSpace(pendingTestModel.InstrumentUserName))
                {
                    pendingTestModel.InstrumentUserName = pendingTestModel.InstrumentUserId;
                }
                pendingTestModel.TestedDateTime = pendingTest.TestDate;
                pendingTestModel.AutoInstrumentComments = sAutoInstrumentComments;

                // The status ID is cast straight to the enum without a range check.
                pendingTestModel.PendingTestStatus = (PendingTestStatus)pendingTest.PendingTestStatusId;

                //Assign orderable test, but don't count on this being available
                pendingTestModel.OrderableTest = new OrderableTestModel(pendingTest.OrderableTestId, pendingTest.OrderableTestName);

                pendingTestModel.DivisionCode = pendingTest.DivisionCode;
                pendingTestModel.InstrumentName = sAutoInstrumentName;
                pendingTestModel.LastUpdateUser = pendingTest.LastUpdateUser;

                // Create the list of pending test results.
                foreach (var pendingEntry in pendingTestDaoList)
                {
                    TestType pendingTestId;
                    // The type ID is turned into its digit string and parsed back as a TestType.
                    if (Enum.TryParse<TestType>(pendingEntry.BloodTestTypeId.ToString(), out pendingTestId))
                    {
                        var pendingTestResultModel = PendingTestHelper.GetPendingTestTypeValue(pendingTestId, pendingTestDaoList);
                        if (pendingTestResultModel != null)
                        {
                            pendingTestModel.TestResultList.Add(pendingTestResultModel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a null DAO. Otherwise it copies the fields in constructor order and
        /// converts the status string through Utility.
        /// </summary>
        public static BloodUnitModel GetBloodUnitModel(IBloodUnitDao pendingBloodUnitDao)
        {
            if (pendingBloodUnitDao != null)
            {
                return new BloodUnitModel(pendingBloodUnitDao.BloodUnitGuid,
                                          pendingBloodUnitDao.BloodUnitStatusGuid,
                                          pendingBloodUnitDao.UnitProductCode,
                                          pendingBloodUnitDao.DonationTypeCode,
                                          pendingBloodUnitDao.UnitDivisionId,
                                          pendingBloodUnitDao.ProductShortName,
                                          pendingBloodUnitDao.BloodTypeCode,
                                          pendingBloodUnitDao.RhFactorText,
                                          Utility.GetUnitStatusCodeFromString(pendingBloodUnitDao.UnitStatusCode),
                                          pendingBloodUnitDao.LabelTypeCode,
                                          pendingBloodUnitDao.BloodUnitStatusRowVersion);
            }

            return null;
        }

        /// <summary>
        /// Both out values are reset first, so a null list yields a null table and false. An empty
        /// list yields a null table and true.
        /// </summary>
        public static void BuildWorkLoadTableForAccepting(IEnumerable<IPendingTestModel> pendingTestList, UpdateFunction updateFunction, ref DataTable dtWorkLoad, ref bool isWorkloadDefined)
        {
            isWorkloadDefined = false;
            dtWorkLoad = null;

            if (pendingTestList == null)
            {
                return;
            }

            // Becomes true once any model's process lookup returns no table or no rows, even if
            // that model's process is NONE.
            bool workloadNotProperlyDefined = false;

            foreach (IPendingTestModel pendingTestModel in pendingTestList)
            {
                DataTable workLoadProcID = null;
                var workloadProcessID = pendingTestModel.WorkloadProcessId;

                // The lookup runs before the NONE check, so it runs for every model.
                workLoadProcID = WorkloadEvent.GetWorkloadProcessGuidByProcessID((int)workloadProcessID);
                if ((workLoadProcID == null) || (workLoadProcID.Rows.Count == 0))
                {
                    workloadNotProperlyDefined = true;
                }

                if (workloadProcessID != WorkloadProcessID.NONE)
                {
                    DataTable dtTemp = null;
                    // The crossmatch case is checked first, so a crossmatch model is handled here
                    // whatever interfaces it also implements.
                    if (pendingTestModel is PendingSpecimenXMatchModel)
                    {
                        var patientGuid = new Guid[] { ((PendingSpecimenXMatchModel)pendingTestModel).PatientGuid };
                        // The ordered component GUID is preferred over the ordered test GUID. If a
                        // crossmatch has neither, it adds no rows.
                        if (((PendingSpecimenXMatchModel)pendingTestModel).OrderedComponentGuid.HasValue)
                        {
                            dtTemp = WorkloadEvent.GenerateWorkloadData(workloadProcessID,
                                                                        Guid.Empty,
                                                                        ((PendingSpecimenXMatchModel)pendingTestModel).OrderedComponentGuid.Value,
                                                                        patientGuid,
                                                                        WorkloadTransactionType.TestAccept,
                                                                        false);
                        }
                        else if (((PendingSpecimenXMatchModel)pendingTestModel).OrderedTestGuid.HasValue)
                        {
                            dtTemp = WorkloadEvent.GenerateWorkloadData(workloadProcessID,
                                                                        ((PendingSpecimenXMatchModel)pendingTestModel).OrderedTestGuid.Value,
                                                                        Guid.Empty,
                                                                        patientGuid,
                                                                        WorkloadTransactionType.TestAccept,
                                                                        false);
                        }
                    }
                    else if (pendingTestModel is IPendingBloodUnitTestModel)
                    {
                        // Unit tests log against the blood unit GUID under UnitAccept, not against
                        // a patient.
                        Guid[] unitGuid = { ((IPendingBloodUnitTestModel)pendingTestModel).BloodUnitModel.BloodUnitGuid };
                        dtTemp = WorkloadEvent.GenerateWorkloadData(workloadProcessID,
                                                                      unitGuid,
                                                                      WorkloadTransactionType.UnitAccept,
                                                                      false);
                    }
                    else if (pendingTestModel is IPendingSpecimenTestModel)
                    {
                        var patientGuid = new Guid[] {((IPendingSpecimenTestModel) pendingTestModel).OrderedTest.PatientGuid};
                        dtTemp = WorkloadEvent.GenerateWorkloadData(workloadProcessID,
                                                                                ((IPendingSpecimenTestModel) pendingTestModel).OrderedTest.OrderedTestGuid,
                                                                                Guid.Empty,
                                                                                patientGuid,
                                                                                WorkloadTransactionType.TestAccept,
                                                                                false);
                    }

                    if (dtTemp != null)
                    {
                        // The first table produced becomes the accumulator. Rows from later tables
                        // are copied into it by ItemArray, which assumes they all share its column
                        // layout.
                        if (dtWorkLoad == null)
                        {
                            dtWorkLoad = dtTemp;
                        }
                        else
                        {

                            foreach (DataRow dtR in dtTemp.Rows)
                            {
                                DataRow dtWorkLoadRow = dtWorkLoad.NewRow();
                                dtWorkLoadRow.ItemArray = dtR.ItemArray;
                                dtWorkLoad.Rows.Add(dtWorkLoadRow);
                            }
                        }
                    }
                }
            }

            if (dtWorkLoad != null)
            {
                // Last-update columns are added once, after all rows are merged.
                Utility.AppendLastUpdateInformation(dtWorkLoad, updateFunction);
            }

            // Example: with two models, if the second one's lookup returns no rows, the result is
            // false even though the rows from the first model are still returned.
            isWorkloadDefined = !workloadNotProperlyDefined;
        }
        public static bool IsAntigenTypingOrderableTest(OrderableTest orderableTest)
        {
            // Matches "AG" anywhere in the enum member's name, case-sensitively.
            return orderableTest.ToString().IndexOf("AG", StringComparison.InvariantCulture) >= 0;
        }
    }
}
