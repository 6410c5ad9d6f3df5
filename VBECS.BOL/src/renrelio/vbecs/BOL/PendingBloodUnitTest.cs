/*
 * Loads pending automated blood unit test results for a division, builds ABO/Rh or antigen typing
 * review models from them, and writes the reviewer's accept or reject decision back.
 * GetPendingBloodUnitTests reads a two-table DataSet of test rows and unit rows. It groups the
 * test rows by result set, and the two build methods fill and validate one model per group.
 * RejectTests sends one update table that marks each result Rejected. AcceptTests gathers inserted
 * test rows, pending test updates, quarantine status rows, exception reports and workload events,
 * and passes every stored procedure to a single TransactionalGetValue call. GetValidBloodUnits
 * looks up candidate units by unit id, or by unit id and specimen.
 */
using System; 
using System.Collections; 
using System.Collections.Generic; 
using System.Linq; 
using System.Data;
using renrelio.vbecs.DAL; 
using renrelio.vbecs.Common;
using renrelio.vbecs.Common.Extensions;
using renrelio.vbecs.BOL.Validation;

namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// Holds no state; every member is static and works only on its arguments and the data layer.
    /// </summary>
    public class PendingBloodUnitTest
    {
        /// <summary>
        /// Returns one model per result set whose orderable test is antigen typing, Corrective or
        /// Comprehensive; groups of any other test are dropped, so the list can be shorter than the
        /// number of groups, and empty tables give an empty list.
        /// </summary>
        public static IList<IPendingBloodUnitTestModel> GetPendingBloodUnitTests(string divisionCode, PendingTestStatus pendingTestStatus)
        {
            var pendingBloodUnitTestModelList = new List<IPendingBloodUnitTestModel>();

            // There are currently two queries involved in returning the pending test results.
            // The first query returns the pending test info and test results and the second
            // returns the blood unit.
            DataSet pendingTestsAndBloodUnitsDataSet = DAL.PendingBloodUnitTest.GetPendingBloodUnitTestResults(divisionCode, pendingTestStatus);

            // Get the pending tests from the first table in the dataset.
            IList<PendingBloodUnitTestDao> pendingBloodUnitTestDaoList = pendingTestsAndBloodUnitsDataSet.Tables[0].ToList<PendingBloodUnitTestDao>();

            // Get the units from already retrieved dao.
            IList<PendingBloodUnitDao> pendingBloodUnitDaoList = pendingTestsAndBloodUnitsDataSet.Tables[1].ToList<PendingBloodUnitDao>();

            // Group by the UnitResultSetGuid in case comprehensive ABO/Rh, which results in two tests being returned for one unit.
            IEnumerable<IGrouping<Guid, PendingBloodUnitTestDao>> bloodUnitTestDaoGroups = pendingBloodUnitTestDaoList.GroupBy(g => g.UnitResultSetGuid);

            // Each group is one result set, so the two rows of a comprehensive ABO/Rh become a
            // single model carrying both results.
            foreach (IGrouping<Guid, PendingBloodUnitTestDao> testDaoGroup in bloodUnitTestDaoGroups)
            {
                PendingBloodUnitTestDao firstTestDao = testDaoGroup.First();
                // Only the first row's BloodUnitGuid is used to find the unit row, and the search
                // scans the whole unit list once per group; with no matching unit row, null is
                // passed to the builder.
                PendingBloodUnitDao pendingBloodUnitDao = pendingBloodUnitDaoList.Where(x => x.BloodUnitGuid == firstTestDao.BloodUnitGuid).FirstOrDefault();

                // The raw OrderableTestId is cast straight to the enum, and the first row alone
                // decides which kind of model the whole group becomes.
                OrderableTest orderableTest = (OrderableTest)firstTestDao.OrderableTestId;
                
                if(PendingTestHelper.IsAntigenTypingOrderableTest(orderableTest))
                {
                    pendingBloodUnitTestModelList.Add(BuildPendingBloolUnitAntigenTypingModel(testDaoGroup.ToList(), pendingBloodUnitDao));
                }
                else if (orderableTest == OrderableTest.Corrective ||
                         orderableTest == OrderableTest.Comprehensive)
                {
                    pendingBloodUnitTestModelList.Add(BuildPendingBloodUnitAboRhModel(testDaoGroup.ToList(), pendingBloodUnitDao));
                }
            }

            return pendingBloodUnitTestModelList;
        }

        /// <summary>
        /// Fills the model in a fixed order: shared properties from all rows, then the identifiers
        /// from the first row, then the unit model, then validation.
        /// </summary>
        private static PendingBloodUnitAboRhModel BuildPendingBloodUnitAboRhModel(IList<PendingBloodUnitTestDao> pendingBloodUnitTestDaoList, PendingBloodUnitDao pendingBloodUnitDao)
        {
            PendingBloodUnitAboRhModel pendingBloodUnitAboRhModel = new PendingBloodUnitAboRhModel();

            // Guaranteed to get at least one PendingBloodUnitTestDao because this test's unit results are in a DAO.
            PendingBloodUnitTestDao firstPendingBloodUnitTestDao = pendingBloodUnitTestDaoList.First();

            PendingTestHelper.AssignPropertiesFromDao(pendingBloodUnitAboRhModel, pendingBloodUnitTestDaoList);
            
            pendingBloodUnitAboRhModel.BloodUnitId = firstPendingBloodUnitTestDao.BloodUnitId;
            pendingBloodUnitAboRhModel.OrderedTestGuid = firstPendingBloodUnitTestDao.OrderedTestGuid;
            pendingBloodUnitAboRhModel.OrderedComponentGuid = firstPendingBloodUnitTestDao.OrderedComponentGuid;
            pendingBloodUnitAboRhModel.ResultSetGuid = firstPendingBloodUnitTestDao.UnitResultSetGuid;

            pendingBloodUnitAboRhModel.BloodUnitModel = PendingTestHelper.GetBloodUnitModel(pendingBloodUnitDao);

            // Validation must come last because it reads the BloodUnitModel assigned just above;
            // moving it earlier would validate against a missing unit.
            pendingBloodUnitAboRhModel.TestValidation = pendingBloodUnitAboRhModel.Validate(pendingBloodUnitAboRhModel.BloodUnitModel);

            return pendingBloodUnitAboRhModel;
        }

        /// <summary>
        /// Same steps and order as the ABO/Rh builder; only the model type, and so its Validate
        /// logic, differs.
        /// </summary>
        private static PendingBloodUnitAntigenTypingModel BuildPendingBloolUnitAntigenTypingModel(IList<PendingBloodUnitTestDao> pendingBloodUnitTestDaoList, PendingBloodUnitDao pendingBloodUnitDao)
        {
            PendingBloodUnitAntigenTypingModel pendingBloodUnitAntigenTypingModel = new PendingBloodUnitAntigenTypingModel();

            // Guaranteed to get at least one PendingBloodUnitTestDao because this test's unit results are in a DAO.
            PendingBloodUnitTestDao firstPendingBloodUnitTestDao = pendingBloodUnitTestDaoList.First();

            PendingTestHelper.AssignPropertiesFromDao(pendingBloodUnitAntigenTypingModel, pendingBloodUnitTestDaoList);

            pendingBloodUnitAntigenTypingModel.BloodUnitId = firstPendingBloodUnitTestDao.BloodUnitId;
            pendingBloodUnitAntigenTypingModel.OrderedTestGuid = firstPendingBloodUnitTestDao.OrderedTestGuid;
            pendingBloodUnitAntigenTypingModel.OrderedComponentGuid = firstPendingBloodUnitTestDao.OrderedComponentGuid;
            pendingBloodUnitAntigenTypingModel.ResultSetGuid = firstPendingBloodUnitTestDao.UnitResultSetGuid;

            pendingBloodUnitAntigenTypingModel.BloodUnitModel = PendingTestHelper.GetBloodUnitModel(pendingBloodUnitDao);

            pendingBloodUnitAntigenTypingModel.TestValidation = pendingBloodUnitAntigenTypingModel.Validate(pendingBloodUnitAntigenTypingModel.BloodUnitModel);

            return pendingBloodUnitAntigenTypingModel;
        }

        public static bool DoTestsExist(string divisionCode, PendingTestStatus pendingTestStatus)
        {
            // Uses a count query instead of loading the result DataSet, so it is cheap to call
            // before opening the review view.
            return 0 < DAL.PendingBloodUnitTest.GetCount(divisionCode, pendingTestStatus);
        }

        /// <summary>
        /// Returns false for a null or empty list without touching the database; otherwise returns
        /// the data layer's update result.
        /// </summary>
        public static bool RejectTests(IList<IPendingBloodUnitTestModel> pendingTestList)
        {
            if (pendingTestList == null || (false == pendingTestList.Any()))
            {
                return false;
            }

            DataTable dataChanges = DAL.PendingBloodUnitTest.GetEmptyPendingBloodUnitTestTableSchemaForUpdate();

            foreach (IPendingBloodUnitTestModel pendingTest in pendingTestList)
            {
                // A blank comment on any model throws before the update is sent, so no row is
                // written for earlier models either, because they are only held in the DataTable.
                if (string.IsNullOrWhiteSpace(pendingTest.ReviewComment))
                {
                    throw new Exception(renrelio.vbecs.Common.StrRes.ValidMsg.UC115.ReviewCommentRequired().ResString);
                }

                // One update row is written per test result, so a comprehensive ABO/Rh with two
                // results gives two rows that share the same rejection comment.
                foreach (PendingTestResultModel pendingTestResult in pendingTest.TestResultList)
                {
                    DataRow myRow = dataChanges.NewRow();
                    myRow["PendingBloodUnitTestId"] = pendingTestResult.PendingTestId;

                    // Rejected tests do not create a blood unit test; null it out.
                    myRow["BloodUnitTestGuid"] = DBNull.Value;

                    myRow["PendingTestStatusId"] = (byte)PendingTestStatus.Rejected;
                    myRow["RejectionComment"] = pendingTest.ReviewComment;
                    myRow["LastUpdateUser"] = LogonUser.LogonUserName;
                    myRow["RowVersion"] = pendingTestResult.RowVersion;
                    myRow["LastUpdateFunctionId"] = (int)UpdateFunction.VerifyResultsView;

                    dataChanges.Rows.Add(myRow);
                }
            }
            return DAL.PendingBloodUnitTest.Update(dataChanges);
        }

        /// <summary>
        /// Returns false for a null or empty list, and true only when the transactional call
        /// returns 0; isWorkLoadDefined is set by the workload builder.
        /// </summary>
        public static bool AcceptTests(string divisionCode, IList<IPendingBloodUnitTestModel> pendingTestList, ref bool isWorkLoadDefined)
        {
            if (pendingTestList == null || (false == pendingTestList.Any()))
            {
                return false;
            }

            // Get accept multiple stored procedures from PendingBlodUintTestModel objects
            ArrayList storedProcDataTables = new ArrayList();
            // The procedure names and the tables travel in two parallel lists matched by position,
            // so every Add to one list needs an Add to the other in the same order.
            ArrayList storedProcedures = new ArrayList();

            DataTable bloodUnitTestTable = null;
            DataTable pendingBloodUnitTestTable = null;
            DataTable bloodUnitStatusTable = null;
            // Throws before anything is queued if a model has no unit, has a status other than
            // Valid or Warning, or if no quarantine canned comment exists.
            BuildBloodUnitTestTablesForAccepting(divisionCode, pendingTestList, ref bloodUnitTestTable, ref bloodUnitStatusTable, ref pendingBloodUnitTestTable);

            // dtBloodUnitTests and dtPendingBloodUnitTest should always have values
            storedProcDataTables.Add(bloodUnitTestTable);
            // The BloodUnitTest insert is listed before the PendingBloodUnitTest update, whose
            // rows carry the newly generated BloodUnitTestGuid values.
            storedProcedures.Add("dbo.spInsertBloodUnitTest");
            storedProcDataTables.Add(pendingBloodUnitTestTable);
            storedProcedures.Add("dbo.spUpdatePendingBloodUnitTest");
            
            // Add the blood unit status rows if any units need to be quarantined
            if (bloodUnitStatusTable != null && bloodUnitStatusTable.Rows.Count > 0)
            {
                storedProcDataTables.Add(bloodUnitStatusTable);
                storedProcedures.Add("dbo.spUpdateBloodUnitStatus");
            }

            IList<ExceptionReport> exceptionReports = ExceptionReportCreator.CreateExceptionReports(pendingTestList);
            if (exceptionReports != null && exceptionReports.Any())
            {
                foreach (ExceptionReport exceptionReport in exceptionReports)
                {
                    // ExceptionData is a row whose values are added as a new row to its own table;
                    // that table is queued with the procedure chosen for the report's exception
                    // type, one pair per report.
                    DataTable exceptionReportTable = exceptionReport.ExceptionData.Table;
                    exceptionReportTable.Rows.Add(exceptionReport.ExceptionData.ItemArray);

                    storedProcDataTables.Add(exceptionReportTable);
                    storedProcedures.Add(ExceptionReport.GetStoredProcName(exceptionReport.ExceptionType));
                }
            }

            // Create the workload table and add it to the the stored procs all exceptions
            DataTable workloadEventTable = null;
            // Workload events are queued last and only when the builder produced rows; the
            // isWorkLoadDefined flag is passed through to the caller.
            PendingTestHelper.BuildWorkLoadTableForAccepting(pendingTestList, UpdateFunction.VerifyResultsView, ref workloadEventTable, ref isWorkLoadDefined);
            if (workloadEventTable != null && workloadEventTable.Rows.Count > 0)
            {
                storedProcDataTables.Add(workloadEventTable);
                storedProcedures.Add("dbo.spInsertWorkloadEvents");
            }

            // All queued procedures go in one call, so the test inserts, pending updates,
            // quarantines, exception reports and workload events are submitted together.
            int result = new StoredProcedure().TransactionalGetValue(storedProcedures, storedProcDataTables);
            return (result == 0);
        }

        /// <summary>
        /// Replaces whatever tables the caller passed with fresh empty schemas and fills them; the
        /// status table stays empty when no model needs quarantine.
        /// </summary>
        private static void BuildBloodUnitTestTablesForAccepting(string divisionCode, IEnumerable<IPendingBloodUnitTestModel> pendingTestList, ref DataTable dtBloodUnitTests, ref DataTable dtBloodUnitStatus, ref DataTable dtPendingBloodUnitTests)
        {
            // Get the schemas for bloodunittest and pendingbloodUnittest
            dtBloodUnitTests = DAL.BloodUnitTest.GetEmptyBloodUnitTestTableSchema(false);
            dtPendingBloodUnitTests = DAL.PendingBloodUnitTest.GetEmptyPendingBloodUnitTestTableSchemaForUpdate();
            dtBloodUnitStatus = DAL.BloodUnitStatus.GetEmptyBloodUnitStatusTableSchema(true);

            // Get the Quarantine Canned Comment
            DataTable cannedCommentTable = DAL.CannedComment.GetCannedComments(divisionCode, "QD");
            // Takes the first canned comment returned for code QD; an empty result makes Rows[0]
            // throw IndexOutOfRangeException, even when no unit will be quarantined.
            Guid quarantineCommentGuid = (Guid)cannedCommentTable.Rows[0]["CannedCommentGuid"];

            foreach (IPendingBloodUnitTestModel pendingTest in pendingTestList)
            {
                // These checks throw partway through the loop; rows already built for earlier
                // models remain in the tables, but AcceptTests never reaches the submit.
                if (pendingTest.BloodUnitModel == null)
                {
                    throw new Exception("ProductCode must be selected before saving");
                }
                if (pendingTest.TestValidation.TestValidationStatus != TestValidationStatus.Valid && pendingTest.TestValidation.TestValidationStatus != TestValidationStatus.Warning)
                {
                    throw new Exception("Cannot accept a test that is not in a Valid or Warning validation status.");
                }
                
                // A result is skipped only when its type is WeakD and the orderable test is not
                // Weak D. For example, a Comprehensive test with ABO, Rh and WeakD results inserts
                // two rows, and the WeakD result's pending row gets no update.
                foreach (PendingTestResultModel testResult in pendingTest.TestResultList)
                {
                    // Weak D is processed incorrectly currently. Weak D is entered as another ABO/Rh test result, and then it is
                    // evaluated. We need to prevent that result from being accepted because it will be accepted a second time
                    // when Weak D is evaluated.
                    if (pendingTest.OrderableTest.IsWeakD || testResult.TestType != TestType.WeakD)
                    {
                        DataRow myRow = dtBloodUnitTests.NewRow();

                        // The same new guid is written to the inserted test and to its pending
                        // row, linking the accepted pending result to the blood unit test it
                        // created.
                        Guid bloodUnitTestGuid = Guid.NewGuid();

                        myRow["BloodUnitTestGuid"] = bloodUnitTestGuid;
                        myRow["BloodUnitGuid"] = pendingTest.BloodUnitModel.BloodUnitGuid;
                        myRow["BloodTestTypeId"] = testResult.TestType;
                        myRow["TestResultId"] = testResult.TestResultId;
                        myRow["TestDate"] = pendingTest.TestedDateTime;
                        myRow["TestTechId"] = pendingTest.InstrumentUserId;
                        myRow["EntryMethodCode"] = Convert.ToString(TestEntryMethod.Automated);

                        // The reviewer's comment is stored only on the interpretation result; the
                        // raw reaction rows get an empty string.
                        if (testResult.IsInterp)
                        {
                            myRow["TestComments"] = pendingTest.ReviewComment;
                        }
                        else
                        {
                            myRow["TestComments"] = string.Empty;
                        }

                        myRow["DivisionCode"] = pendingTest.DivisionCode;
                        myRow["LastUpdateUser"] = LogonUser.LogonUserName;
                        myRow["LastUpdateFunctionId"] = (int)UpdateFunction.VerifyResultsView;
                        myRow["ConfirmationWorklistUnitGuid"] = DBNull.Value;
                        myRow["EntryTechId"] = LogonUser.LogonUserName;
                        myRow["TestingMethodCode"] = TestingMethod.Analyzer;
                        myRow["RackGuid"] = DBNull.Value;
                        myRow["AutoInstrumentName"] = pendingTest.InstrumentName;
                        myRow["RecordStatusCode"] = RecordStatusCode.Active;

                        dtBloodUnitTests.Rows.Add(myRow);

                        // Setup the PendingBloodUnitTest table for update
                        DataRow dr = dtPendingBloodUnitTests.NewRow();
                        // Exactly one pending update is built per inserted test, so results
                        // skipped by the Weak D filter are not marked Accepted.
                        dr["PendingBloodUnitTestId"] = testResult.PendingTestId;
                        dr["BloodUnitTestGuid"] = bloodUnitTestGuid;
                        dr["PendingTestStatusId"] = (byte)PendingTestStatus.Accepted;
                        dr["RejectionComment"] = DBNull.Value;
                        dr["LastUpdateUser"] = LogonUser.LogonUserName;
                        dr["LastUpdateFunctionId"] = (int)UpdateFunction.VerifyResultsView;
                        dr["RowVersion"] = testResult.RowVersion;

                        dtPendingBloodUnitTests.Rows.Add(dr);
                    }
                }

                // Update quarantine status if needed
                if (pendingTest.TestValidation.Quarantine)
                {
                    // Called once per model whose validation asks for quarantine; the helper adds
                    // no row when the unit is already quarantined.
                    AppendQuarantineBloodUnitStatusRow(pendingTest.BloodUnitModel.BloodUnitGuid, pendingTest.BloodUnitModel.BloodUnitStatusRowVersion, quarantineCommentGuid, ref dtBloodUnitStatus);
                }
            }

            if (dtBloodUnitStatus != null)
            {
                // Runs once, after every quarantine row has been added, so each status row
                // receives the last-update information.
                Common.Utility.AppendLastUpdateInformation(dtBloodUnitStatus, UpdateFunction.VerifyResultsView);
            }
        }

        /// <summary>
        /// Reads the unit's current status and requires exactly one row, throwing on none or
        /// several. A unit already quarantined is left as is; otherwise the status row is copied
        /// into a new row and changed.
        /// </summary>
        private static void AppendQuarantineBloodUnitStatusRow(Guid bloodUnitGuid, byte[] bloodUnitStatusRowVersion, Guid quarantineCommentGuid, ref DataTable dtBloodUnitStatus)
        {
            DataTable existingBloodUnitStatus = DAL.BloodUnitStatus.GetBloodUnitStatusByGuid(bloodUnitGuid);

            if (existingBloodUnitStatus.Rows.Count == 0)
            {
                throw new Exception("Existing Blood Unit Status not found");
            }
            else if (existingBloodUnitStatus.Rows.Count > 1)
            {
                throw new Exception("Multiple Blood Unit Status records found");
            }

            bool isExistingUnitQuarantined = (bool)existingBloodUnitStatus.Rows[0]["QuarantineIndicator"];

            if (isExistingUnitQuarantined == false)
            {
                DataRow newBloodUnitStatusRow = dtBloodUnitStatus.NewRow();

                // Copies only the columns that exist in both tables; target columns missing from
                // the read row keep their NewRow defaults.
                foreach (DataColumn existingBloodUnitStatusColumn in dtBloodUnitStatus.Columns)
                {
                    if (existingBloodUnitStatus.Columns.Contains(existingBloodUnitStatusColumn.ColumnName))
                    {
                        if (existingBloodUnitStatusColumn.ColumnName == "RowVersion")
                        {
                            // For optimistic locking, the legacy RowVersion from the pending test results must be used.
                            newBloodUnitStatusRow[existingBloodUnitStatusColumn.ColumnName] = bloodUnitStatusRowVersion;
                        }
                        else
                        {
                            newBloodUnitStatusRow[existingBloodUnitStatusColumn.ColumnName] = existingBloodUnitStatus.Rows[0][existingBloodUnitStatusColumn.ColumnName];
                        }
                    }
                }

                // override defaults
                newBloodUnitStatusRow["TestingLimitIndicator"] = true;
                // Set after the copy so these three values replace the copied ones.
                newBloodUnitStatusRow["QuarantineIndicator"] = 1;
                newBloodUnitStatusRow["QuarantineCannedCommentGuid"] = quarantineCommentGuid;

                dtBloodUnitStatus.Rows.Add(newBloodUnitStatusRow);
            }          
        }

        // Return list of BloodUnitModels sorted first by ProductType to be used for divided unit handling
        public static IEnumerable<BloodUnitModel> GetValidBloodUnits(string divisionCode, string bloodUnitId, string specimenUid)
        {
            // Returns an empty list when no unit matches.
            List<BloodUnitModel> bloodUnitList = new List<BloodUnitModel>();
            // The initial list is always replaced by one of the two branches below.
            List<BloodUnitDao> bloodUnitDaoList = new List<BloodUnitDao>();

            // if specimenUID is blank, use unit id only, if not, use XM specific stored procedure
            if (string.IsNullOrWhiteSpace(specimenUid))
            {
                DataTable bloodUnitTable = DAL.PendingBloodUnitTest.GetBloodUnitsByUnitId(divisionCode, bloodUnitId);
                // OrderBy is a stable sort, so units with the same ProductTypeSortColumn keep the
                // order the query returned them in.
                bloodUnitDaoList = bloodUnitTable.ToList<BloodUnitDao>().OrderBy(x => (x.ProductTypeSortColumn)).ToList();
            }
            else
            {
                DataTable bloodUnitTable = DAL.PendingBloodUnitTest.GetXMBloodUnitsBySpecimenUIDAndUnitId(divisionCode, bloodUnitId, specimenUid);
                bloodUnitDaoList = bloodUnitTable.ToList<BloodUnitDao>().OrderBy(x => (x.ProductTypeSortColumn)).ToList();
            }

            foreach (BloodUnitDao bloodUnitDao in bloodUnitDaoList)
            {
                // Uses the same helper that builds the unit model for pending tests, so a unit
                // chosen here has the same shape as one loaded with a pending result.
                BloodUnitModel bloodUnit = PendingTestHelper.GetBloodUnitModel(bloodUnitDao);
                bloodUnitList.Add(bloodUnit);
            }

            return bloodUnitList;
        }
    }
}
