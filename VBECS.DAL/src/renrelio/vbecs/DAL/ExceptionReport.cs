/*
 * Runs the exception-report stored procedures and returns each result as a named DataSet. Every
 * public static method fills a SqlParameter array and passes it, with a procedure name, to
 * StoredProcedure.GetData. It then renames the returned data set and its first table so report
 * code can find them. Overloads come in three shapes: division plus date range, division plus
 * patient Guid, and blood-unit Guid alone. The blood-unit forms, and the QC patient form, read the
 * division from LogonUser.LogonUserDivisionCode at call time. The class keeps no field, so each
 * call is independent: six date-range methods and one patient method check their arguments and
 * throw ArgumentException first, and every call that passes its checks runs one procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Errors = renrelio.vbecs.Common.StrRes.SysErrMsg.Common;
using ExceptionReportType = renrelio.vbecs.Common.ExceptionReportType;
using LogonUser = renrelio.vbecs.Common.LogonUser;
using StoredProcedure = renrelio.vbecs.Common.StoredProcedure;

namespace renrelio.vbecs.DAL
{
    /// <summary>
    /// Static data-access helpers for the exception reports. Each method runs one stored procedure
    /// through StoredProcedure.GetData and returns its result with the data set and first table
    /// renamed for the report. Every method follows the same pattern, so a caller can look up the
    /// table by report name. When the procedure returns no table, a fresh DataSet is returned
    /// instead. That fresh DataSet keeps the default "NewDataSet" name and has no tables, so
    /// callers should test Tables.Count before reading Tables[0].
    /// </summary>
    public class ExceptionReport
    {
        /// <summary>
        /// Date-range form of the label-mismatch report. Nothing is checked before the call, so the
        /// division code and both dates go into the parameters exactly as the caller passed them. A
        /// reversed range or a missing division is left for the procedure to deal with, unlike
        /// GetExceptionReportCautionTagBTRF further down, which rejects bad input first.
        /// </summary>
        public static DataSet GetExceptionReportLabelMismatch(string divisionCode, DateTime startDate, DateTime endDate)
        {
            // The three parameters are filled by index below, so the array order must stay
            // division, start, end. Reordering the array without reordering the Value assignments
            // would send the dates as the division code.
            var parameters = new[] {
                new SqlParameter("@divisioncode", SqlDbType.VarChar),
                new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
            };
            // VarChar is set without a Size, so the length sent follows the value given. A
            // division code of any length is passed through, neither trimmed nor padded in this
            // method.
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            // The dates go into SQL datetime parameters, which keep time only in steps of about
            // three milliseconds. An endDate of 23:59:59.999 is rounded up to midnight of the next
            // day, so the range the procedure sees can reach one day further. No time-zone
            // conversion is made here either.
            parameters[2].Value = endDate;

            // GetData receives the procedure name as a plain string and the array exactly as
            // built. The DataSet it returns is renamed in place, and that same object is handed to
            // the caller.
            var result = StoredProcedure.GetData("dbo.spGetExceptionReportLabelMismatch", parameters);
            // The data set is renamed before the table count is checked. If the procedure returns
            // no table, that rename is discarded and the fresh DataSet below is returned instead.
            result.DataSetName = "ExceptionReportLabelMismatch";
            // Only the first table is renamed. Any further tables the procedure returns keep their
            // default names, such as "Table1".
            if (result.Tables.Count > 0) {
                // Renaming the table leaves its columns and rows untouched. Only the name a caller
                // passes to Tables[...] changes.
                result.Tables[0].TableName = "ExceptionReportLabelMismatch";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Blood-unit overload of the label-mismatch report. It calls the "ForBloodUnit" procedure
        /// and uses the same result names as the date-range form, so both results can be read the
        /// same way.
        /// </summary>
        public static DataSet GetExceptionReportLabelMismatch(Guid bloodUnitGuid)
        {
            // The blood-unit form sends two parameters, the division first and the unit Guid
            // second. The Value assignments below fill them by these indexes.
            var parameters = new[] {
                new SqlParameter("@divisioncode", SqlDbType.VarChar),
                new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier)
            };
            // Blood-unit overloads take no division argument. The division always comes from the
            // logged-on user, so the same blood unit can return different rows for users in
            // different divisions.
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            // The unit Guid is sent as a UniqueIdentifier without any check. A Guid that matches
            // no unit still reaches the procedure, and whatever the procedure returns for it comes
            // back under the usual report name.
            parameters[1].Value = bloodUnitGuid;

            // A separate ForBloodUnit procedure serves this form, so that procedure alone decides
            // the columns. This method only renames what comes back.
            var result = StoredProcedure.GetData("dbo.spGetExceptionReportLabelMismatchForBloodUnit", parameters);
            result.DataSetName = "ExceptionReportLabelMismatch";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportLabelMismatch";
                // The object GetData returned is passed on as it is, so any further tables it
                // holds come with it, under their default names.
                return result;
            }
            return new DataSet();
        }



        /// <summary>
        /// Date-range form of the patient ABO/Rh report. The method name spells AboRH, while the
        /// procedure and the result spell AboRh. The table is named ExceptionReportPatientAboRh,
        /// with a lower-case h.
        /// </summary>
        public static DataSet GetExceptionReportPatientAboRH(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
                new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            // The caller's division is used here, and LogonUser is not read. A caller can
            // therefore run this report for a division other than the logged-on one.
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            // Both dates keep whatever time of day they carry, because this method sets no day
            // boundaries. A caller who wants whole days must set the times before calling.
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientAboRh", parameters);
            result.DataSetName = "ExceptionReportPatientAboRh";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientAboRh";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Patient overload. The division code and patient Guid are passed as given, with no check,
        /// so Guid.Empty or a null code reaches the procedure unchanged.
        /// </summary>
        public static DataSet GetExceptionReportPatientAboRH(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            // Each patient form calls its report's procedure with a ForPatient suffix but keeps
            // the report's result name. One reader can therefore handle both the range result and
            // the patient result.
            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientAboRhForPatient", parameters);
            result.DataSetName = "ExceptionReportPatientAboRh";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientAboRh";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the patient ABO/Rh discrepancy report. The procedure name spells
        /// AboRHDiscrepancy, but the result is named ExceptionReportPatientAboRhDiscrepancy. The
        /// table name therefore cannot be derived from the procedure name by dropping dbo.spGet.
        /// </summary>
        public static DataSet GetExceptionReportPatientAboRHDiscrepancy(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
                new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientAboRHDiscrepancy", parameters);
            result.DataSetName = "ExceptionReportPatientAboRhDiscrepancy";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientAboRhDiscrepancy";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Patient form of the discrepancy report. Its procedure keeps the AboRH spelling and adds
        /// ForPatient, and its result takes the same name as the date-range form above.
        /// </summary>
        public static DataSet GetExceptionReportPatientAboRHDiscrepancy(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientAboRHDiscrepancyForPatient", parameters);
            result.DataSetName = "ExceptionReportPatientAboRhDiscrepancy";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientAboRhDiscrepancy";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the patient antigen discrepancy report. Here the procedure, the data
        /// set and the table share one stem, ExceptionReportPatientAntigenDiscrepancy, so dropping
        /// dbo.spGet from the procedure name gives the table name.
        /// </summary>
        public static DataSet GetExceptionReportPatientAntigenDiscrepancy(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientAntigenDiscrepancy", parameters);
            result.DataSetName = "ExceptionReportPatientAntigenDiscrepancy";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientAntigenDiscrepancy";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Patient form of the antigen discrepancy report. The division is typed VarChar and the
        /// patient UniqueIdentifier, and both are filled by index like the other explicitly typed
        /// patient forms.
        /// </summary>
        public static DataSet GetExceptionReportPatientAntigenDiscrepancy(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientAntigenDiscrepancyForPatient", parameters);
            result.DataSetName = "ExceptionReportPatientAntigenDiscrepancy";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientAntigenDiscrepancy";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the patient test report. Its result name ExceptionReportPatientTest
        /// is separate from ExceptionReportUnitTest and ExceptionReportEmergencyIssueUnitTest
        /// further down, so a reader must use the name of the method it called.
        /// </summary>
        public static DataSet GetExceptionReportPatientTest(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientTest", parameters);
            result.DataSetName = "ExceptionReportPatientTest";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientTest";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Patient form of the patient test report. The patient Guid is passed on unchanged, so the
        /// result is whatever the ForPatient procedure returns for that Guid in the given division.
        /// </summary>
        public static DataSet GetExceptionReportPatientTest(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientTestForPatient", parameters);
            result.DataSetName = "ExceptionReportPatientTest";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientTest";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the inactivated patient test report. This form and its patient form
        /// both return a data set and table named ExceptionReportPatientTestInactivated, matching
        /// the procedure stem.
        /// </summary>
        public static DataSet GetExceptionReportPatientTestInactivated(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientTestInactivated", parameters);
            result.DataSetName = "ExceptionReportPatientTestInactivated";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientTestInactivated";
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportPatientTestInactivated(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientTestInactivatedForPatient", parameters);
            result.DataSetName = "ExceptionReportPatientTestInactivated";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientTestInactivated";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the expired-unit-received report. The division and both dates are
        /// sent unchecked, with the division typed VarChar.
        /// </summary>
        public static DataSet GetExceptionReportExpiredUnitReceived(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportExpiredUnitReceived", parameters);
            // Both ExpiredUnitReceived overloads name the data set and table with a leading "Get".
            // Code that reads them must use "GetExceptionReportExpiredUnitReceived".
            result.DataSetName = "GetExceptionReportExpiredUnitReceived";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "GetExceptionReportExpiredUnitReceived";
                return result;
            }
            return new DataSet();
        }


        /// <summary>
        /// Date-range form of the QC report. All three QC overloads name their result
        /// ExceptionReportQC. The procedure is spelled QC here but Qc in the blood-unit and patient
        /// forms, so the procedure spelling tells nothing about the result name.
        /// </summary>
        public static DataSet GetExceptionReportQC(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportQC", parameters);
            result.DataSetName = "ExceptionReportQC";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportQC";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// The parameters here are written on one line but keep the same order as elsewhere:
        /// division, then blood unit.
        /// </summary>
        public static DataSet GetExceptionReportQC(Guid bloodUnitGuid)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier) };
            // The blood-unit QC form reads the division from the logged-on user when this
            // parameter is filled. It has no division argument, so a caller cannot choose another
            // division.
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            parameters[1].Value = bloodUnitGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportQcForBloodUnit", parameters);
            result.DataSetName = "ExceptionReportQC";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportQC";
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportQC(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
                new SqlParameter("@divisioncode", SqlDbType.VarChar),
                new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
            };
            // This overload sends the logged-on user's division code as @divisioncode, not the
            // divisionCode argument. Results therefore depend on who is logged on, whatever
            // division the caller passes.
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            parameters[1].Value = patientGuid;

            // The result is given the same ExceptionReportQC name as the other two QC forms.
            // Nothing in the returned names shows which form produced it.
            var result = StoredProcedure.GetData("dbo.spGetExceptionReportQcForPatient", parameters);
            result.DataSetName = "ExceptionReportQC";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportQC";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the inactivated QC report, the only form of it in this class. Its
        /// three parameters are declared on one line but in the usual division, start, end order
        /// that the index assignments below follow.
        /// </summary>
        public static DataSet GetExceptionReportQCInactivated(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportQCInactivated", parameters);
            result.DataSetName = "ExceptionReportQCInactivated";
            if (result.Tables.Count > 0)
            {
                // The table name here is "ExceptionQcInactivation", not the data set name
                // "ExceptionReportQCInactivated". Callers that find the table by name must use
                // this spelling, and changing either string breaks those lookups.
                result.Tables[0].TableName = "ExceptionQcInactivation";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the QC-not-performed report. The procedure is spelled QcNotPerformed
        /// while the result names spell QCNotPerformed, so the result name is not simply the
        /// procedure name without its prefix.
        /// </summary>
        public static DataSet GetExceptionReportQCNotPerformed(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportQcNotPerformed", parameters);
            result.DataSetName = "ExceptionReportQCNotPerformed";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportQCNotPerformed";
                return result;
            }
            return new DataSet();

        }

        /// <summary>
        /// Patient form of QC-not-performed. Unlike the patient form of the QC report itself, this
        /// form sends its own divisionCode argument rather than the logged-on user's division.
        /// </summary>
        public static DataSet GetExceptionReportQCNotPerformed(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportQcNotPerformedForPatient", parameters);
            result.DataSetName = "ExceptionReportQCNotPerformed";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportQCNotPerformed";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the quarantine report. The range and patient forms take the division
        /// as an argument, while the blood-unit form below does not.
        /// </summary>
        public static DataSet GetExceptionReportQuarantine(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportQuarantine", parameters);
            result.DataSetName = "ExceptionReportQuarantine";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportQuarantine";
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportQuarantine(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            // The ForPatient quarantine procedure gets the caller's division and the patient Guid.
            // The division is not compared with the logged-on user's division.
            var result = StoredProcedure.GetData("dbo.spGetExceptionReportQuarantineForPatient", parameters);
            result.DataSetName = "ExceptionReportQuarantine";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportQuarantine";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Three Quarantine overloads exist, for date range, patient and blood unit. All three name
        /// the result "ExceptionReportQuarantine", so one reader handles every form.
        /// </summary>
        public static DataSet GetExceptionReportQuarantine(Guid bloodUnitGuid)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier) };
            // As in the other blood-unit forms, the logged-on division fills index 0. A caller who
            // needs another division's quarantine data for a unit cannot get it through this
            // overload.
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            parameters[1].Value = bloodUnitGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportQuarantineForBloodUnit", parameters);
            result.DataSetName = "ExceptionReportQuarantine";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportQuarantine";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the reflex test report. This form and its patient form both return
        /// ExceptionReportReflexTest, with the division typed VarChar and filled by index.
        /// </summary>
        public static DataSet GetExceptionReportReflexTest(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportReflexTest", parameters);
            result.DataSetName = "ExceptionReportReflexTest";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportReflexTest";
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportReflexTest(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportReflexTestForPatient", parameters);
            result.DataSetName = "ExceptionReportReflexTest";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportReflexTest";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the specimen report. Its result name ExceptionReportSpecimen is
        /// separate from ExceptionReportTrwSpecimen, which GetExceptionReportTrwSpecimen returns
        /// further down.
        /// </summary>
        public static DataSet GetExceptionReportSpecimen(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportSpecimen", parameters);
            result.DataSetName = "ExceptionReportSpecimen";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportSpecimen";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Patient form of the specimen report, with explicit VarChar and UniqueIdentifier types.
        /// The TrwSpecimen patient form, by contrast, leaves its types to be inferred from the
        /// values.
        /// </summary>
        public static DataSet GetExceptionReportSpecimen(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportSpecimenForPatient", parameters);
            result.DataSetName = "ExceptionReportSpecimen";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportSpecimen";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the unit ABO/Rh report. Its result name ExceptionReportUnitAboRh
        /// differs from the patient ABO/Rh report's name only in Unit versus Patient, so the two
        /// are easy to mix up in a lookup.
        /// </summary>
        public static DataSet GetExceptionReportUnitAboRH(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitAboRh", parameters);
            result.DataSetName = "ExceptionReportUnitAboRh";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitAboRh";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Blood-unit form of the unit ABO/Rh report. This class defines no patient form of this
        /// report.
        /// </summary>
        public static DataSet GetExceptionReportUnitAboRH(Guid bloodUnitGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            parameters[1].Value = bloodUnitGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitAboRhForBloodUnit", parameters);
            result.DataSetName = "ExceptionReportUnitAboRh";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitAboRh";
                return result;
            }
            return new DataSet();
        }


        /// <summary>
        /// Date-range form of the unit modification report. With its blood-unit form it returns
        /// ExceptionReportUnitModification.
        /// </summary>
        public static DataSet GetExceptionReportUnitModification(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitModification", parameters);
            result.DataSetName = "ExceptionReportUnitModification";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitModification";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// The unit modification report has no patient form in this class. A unit Guid and the
        /// logged-on division are all its blood-unit procedure receives.
        /// </summary>
        public static DataSet GetExceptionReportUnitModification(Guid bloodUnitGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            parameters[1].Value = bloodUnitGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitModificationForBloodUnit", parameters);
            result.DataSetName = "ExceptionReportUnitModification";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitModification";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the unit selection report. All three unit selection forms call
        /// procedures named dbo.spGetExceptionReportUnitSelection, with ForPatient and ForBloodUnit
        /// suffixes for the two lookup forms.
        /// </summary>
        public static DataSet GetExceptionReportUnitSelection(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitSelection", parameters);
            result.DataSetName = "ExceptionReportUnitSelection";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitSelection";
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportUnitSelection(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitSelectionForPatient", parameters);
            result.DataSetName = "ExceptionReportUnitSelection";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitSelection";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Three UnitSelection overloads exist, for date range, patient and blood unit. They share
        /// one result name, and only the blood-unit form uses the logged-on user's division.
        /// </summary>
        public static DataSet GetExceptionReportUnitSelection(Guid bloodUnitGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            parameters[1].Value = bloodUnitGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitSelectionForBloodUnit", parameters);
            result.DataSetName = "ExceptionReportUnitSelection";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitSelection";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the remove-final-unit-status report. ToString on
        /// ExceptionReportType.InvalidDisposition returns the member name InvalidDisposition, so
        /// Tables["ExceptionReportRemoveFinalUnitStatus"] would not find this table.
        /// </summary>
        public static DataSet GetExceptionReportRemoveFinalUnitStatus(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportRemoveFinalUnitStatus", parameters);
            // This report's data set and table take their name from
            // ExceptionReportType.InvalidDisposition. That name differs from the procedure name,
            // and renaming the enum member changes the name callers see.
            result.DataSetName = ExceptionReportType.InvalidDisposition.ToString();
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = ExceptionReportType.InvalidDisposition.ToString();
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportRemoveFinalUnitStatus(Guid bloodUnitGuid)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier) };
            // The blood-unit form of this report takes the same InvalidDisposition name, so one
            // reader serves both forms.
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            parameters[1].Value = bloodUnitGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportRemoveFinalUnitStatusForBloodUnit", parameters);
            result.DataSetName = ExceptionReportType.InvalidDisposition.ToString();
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = ExceptionReportType.InvalidDisposition.ToString();
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the return-issued-unit report. The enum member ReturnIssuedUnit gives
        /// this form's result the name ReturnIssuedUnit, while the other two forms use
        /// ExceptionReportReturnIssuedUnit. The same report therefore reaches callers under two
        /// names, depending on the overload.
        /// </summary>
        public static DataSet GetExceptionReportReturnIssuedUnit(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportReturnIssuedUnit", parameters);
            // The date-range overload names the result from ExceptionReportType.ReturnIssuedUnit,
            // while the patient and blood-unit overloads use the literal
            // "ExceptionReportReturnIssuedUnit". Renaming the enum member therefore changes only
            // this overload's names.
            result.DataSetName = ExceptionReportType.ReturnIssuedUnit.ToString();
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = ExceptionReportType.ReturnIssuedUnit.ToString();
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportReturnIssuedUnit(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportReturnIssuedUnitForPatient", parameters);
            result.DataSetName = "ExceptionReportReturnIssuedUnit";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportReturnIssuedUnit";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// The blood-unit form uses the literal name ExceptionReportReturnIssuedUnit, as the
        /// patient form does, and takes its division from the logged-on user.
        /// </summary>
        public static DataSet GetExceptionReportReturnIssuedUnit(Guid bloodUnitGuid)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier) };
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            parameters[1].Value = bloodUnitGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportReturnIssuedUnitForBloodUnit", parameters);
            result.DataSetName = "ExceptionReportReturnIssuedUnit";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportReturnIssuedUnit";
                return result;
            }
            return new DataSet();
        }


        /// <summary>
        /// Date-range form of the ABO-incompatible transfusion report. The division is typed
        /// VarChar and filled by index after the array is built.
        /// </summary>
        public static DataSet GetExceptionReportAboIncompatibleTransfusion(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
				new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportAboIncompatibleTransfusion", parameters);
            result.DataSetName = "ExceptionReportAboIncompatibleTransfusion";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportAboIncompatibleTransfusion";
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportAboIncompatibleTransfusion(string divisionCode, Guid patientGuid)
        {
            // Each value is given in the constructor, and the object initializer sets DbType
            // afterwards, which replaces the inferred type. DbType.String sends the division as
            // NVarChar rather than the VarChar of the range form, and DbType.Guid gives
            // UniqueIdentifier.
            var parameters = new[] {
				new SqlParameter("@divisioncode", divisionCode) { DbType = DbType.String},
				new SqlParameter("@patientguid", patientGuid) { DbType = DbType.Guid}
			};

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportAboIncompatibleTransfusionForPatient", parameters);
            result.DataSetName = "ExceptionReportAboIncompatibleTransfusion";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportAboIncompatibleTransfusion";
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportCautionTagBTRF(string divisionCode, DateTime startDate, DateTime endDate)
        {
            // The date-range overloads that validate do so before any database call. A null or
            // empty division code, or a DateTime.MinValue date, throws ArgumentException and the
            // procedure is never run. Nothing checks that startDate is on or before endDate, so a
            // reversed range reaches the procedure as given.
            if (divisionCode == null || divisionCode == string.Empty)
                throw new ArgumentException(Errors.InvalidArgument("division code").ResString);
            // DateTime.MinValue is the default of an unassigned DateTime. It also lies below the
            // SQL Server datetime minimum of 1 January 1753, so rejecting it here avoids a failure
            // when the command executes.
            if (startDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("start date").ResString);
            // The checks run in order, so the first bad argument decides the message. With a null
            // division and both dates at DateTime.MinValue, the call throws for the division code.
            // With a good division and both dates at MinValue, it throws for the start date.
            if (endDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("end date").ResString);

            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportCautionTagBTRF", parameters);
            result.DataSetName = "ExceptionReportCautionTagBTRF";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportCautionTagBTRF";
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportCautionTagBTRF(string divisionCode, Guid patientGuid)
        {
            // The values go in through the constructor, so no later assignment by index follows.
            // Reordering these two parameters therefore cannot send a value under the wrong name.
            var parameters = new[] {
				new SqlParameter("@divisioncode", divisionCode),
				new SqlParameter("@patientguid", patientGuid)
			};

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportCautionTagBtrfForPatient", parameters);
            // The patient overload names the result from ExceptionReportType.CautionTagBTRF, while
            // the date-range overload uses "ExceptionReportCautionTagBTRF". The two stay aligned
            // only as long as the enum member keeps its name.
            result.DataSetName = ExceptionReportType.CautionTagBTRF.ToString();
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = ExceptionReportType.CautionTagBTRF.ToString();
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the unit issue report, one of the methods that check their arguments.
        /// Each ArgumentException is built from a message only, so its ParamName stays null. A
        /// caller can tell which argument failed only from the message text.
        /// </summary>
        public static DataSet GetExceptionReportUnitIssue(string divisionCode, DateTime startDate, DateTime endDate)
        {
            if (divisionCode == null || divisionCode == string.Empty)
                throw new ArgumentException(Errors.InvalidArgument("division code").ResString);
            if (startDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("start date").ResString);
            if (endDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("end date").ResString);

            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitIssue", parameters);
            result.DataSetName = "ExceptionReportUnitIssue";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitIssue";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the emergency issue order report. Its checks match those of the other
        /// validating range forms, so any input that throws in GetExceptionReportUnitIssue also
        /// throws here.
        /// </summary>
        public static DataSet GetExceptionReportEmergencyIssueOrder(string divisionCode, DateTime startDate, DateTime endDate)
        {
            if (divisionCode == null || divisionCode == string.Empty)
                throw new ArgumentException(Errors.InvalidArgument("division code").ResString);
            if (startDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("start date").ResString);
            if (endDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("end date").ResString);

            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportEmergencyIssueOrder", parameters);
            result.DataSetName = "ExceptionReportEmergencyIssueOrder";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportEmergencyIssueOrder";
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportEmergencyIssueOrder(string divisionCode, Guid patientGuid)
        {
            // This patient overload checks its arguments before the call: a null or empty division
            // or Guid.Empty throws ArgumentException. The other patient overloads pass those
            // values straight to the procedure.
            if (divisionCode == null || divisionCode == string.Empty)
                throw new ArgumentException(Errors.InvalidArgument("division code").ResString);
            // Guid.Empty is the default of an unassigned Guid, so this rejects a patient that was
            // never set.
            if (patientGuid == Guid.Empty)
                throw new ArgumentException(Errors.InvalidArgument("patient guid").ResString);

            // Once both checks pass, the parameters are typed explicitly and filled by index, as
            // in the other explicitly typed patient forms.
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportEmergencyIssueOrderForPatient", parameters);
            result.DataSetName = "ExceptionReportEmergencyIssueOrder";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportEmergencyIssueOrder";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// This overload's parameter types are inferred from the values, unlike the explicit
        /// VarChar and UniqueIdentifier of the date-range form.
        /// </summary>
        public static DataSet GetExceptionReportUnitIssue(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", divisionCode),
				new SqlParameter("@patientguid", patientGuid)
			};

            // The UnitIssue patient form calls UnitIssueForPatient and keeps the
            // ExceptionReportUnitIssue name of its range form.
            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitIssueForPatient", parameters);
            result.DataSetName = "ExceptionReportUnitIssue";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitIssue";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the TRW specimen report. A null or empty division code, or a
        /// DateTime.MinValue date, is rejected before any SqlParameter is built.
        /// </summary>
        public static DataSet GetExceptionReportTrwSpecimen(string divisionCode, DateTime startDate, DateTime endDate)
        {
            if (divisionCode == null || divisionCode == string.Empty)
                throw new ArgumentException(Errors.InvalidArgument("division code").ResString);
            if (startDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("start date").ResString);
            if (endDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("end date").ResString);

            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportTrwSpecimen", parameters);
            result.DataSetName = "ExceptionReportTrwSpecimen";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportTrwSpecimen";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Types are inferred from the values here, and neither argument is checked, unlike the
        /// date-range overload above.
        /// </summary>
        public static DataSet GetExceptionReportTrwSpecimen(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", divisionCode),
				new SqlParameter("@patientguid", patientGuid)
			};

            // The result name ExceptionReportTrwSpecimen is shared with the range form, so a
            // reader does not need to know which form ran.
            var result = StoredProcedure.GetData("dbo.spGetExceptionReportTrwSpecimenForPatient", parameters);
            result.DataSetName = "ExceptionReportTrwSpecimen";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportTrwSpecimen";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the transfusion reaction workup report, with the same three checks as
        /// the other validating range forms.
        /// </summary>
        public static DataSet GetExceptionReportTransfusionReactionWorkup(string divisionCode, DateTime startDate, DateTime endDate)
        {
            if (divisionCode == null || divisionCode == string.Empty)
                throw new ArgumentException(Errors.InvalidArgument("division code").ResString);
            if (startDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("start date").ResString);
            if (endDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("end date").ResString);

            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportTransfusionReactionWorkup", parameters);
            result.DataSetName = "ExceptionReportTransfusionReactionWorkup";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportTransfusionReactionWorkup";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Types are inferred from the values here, and neither argument is checked, unlike the
        /// date-range overload above.
        /// </summary>
        public static DataSet GetExceptionReportTransfusionReactionWorkup(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", divisionCode),
				new SqlParameter("@patientguid", patientGuid)
			};

            // The ForPatient procedure receives the caller's division and patient Guid as given.
            // The result shares the name ExceptionReportTransfusionReactionWorkup with the range
            // form.
            var result = StoredProcedure.GetData("dbo.spGetExceptionReportTransfusionReactionWorkupForPatient", parameters);
            result.DataSetName = "ExceptionReportTransfusionReactionWorkup";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportTransfusionReactionWorkup";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the invalidated antigen test report. The blood-unit form below is its
        /// only other form in this class.
        /// </summary>
        public static DataSet GetExceptionReportAntigenTestInvalidated(string divisionCode, DateTime startDate, DateTime endDate)
        {
            if (divisionCode == null || divisionCode == string.Empty)
                throw new ArgumentException(Errors.InvalidArgument("division code").ResString);
            if (startDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("start date").ResString);
            if (endDate == DateTime.MinValue)
                throw new ArgumentException(Errors.InvalidArgument("end date").ResString);

            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportAntigenTestInvalidated", parameters);
            // Both AntigenTestInvalidated overloads name the result "ExceptionAntigenTest",
            // without the "Report" part the method name carries.
            result.DataSetName = "ExceptionAntigenTest";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionAntigenTest";
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportAntigenTestInvalidated(Guid bloodUnitGuid)
        {
            // The constructor taking a name and a value infers the type from the value. A Guid
            // becomes UniqueIdentifier and the division code string becomes NVarChar.
            var parameters = new[] { new SqlParameter("@divisioncode", LogonUser.LogonUserDivisionCode), new SqlParameter("@bloodunitguid", bloodUnitGuid) };

            // The blood-unit form also names its result ExceptionAntigenTest, so both forms are
            // looked up under the same name.
            var result = StoredProcedure.GetData("dbo.spGetExceptionReportAntigenTestInvalidatedForBloodUnit", parameters);
            result.DataSetName = "ExceptionAntigenTest";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionAntigenTest";
                return result;
            }
            return new DataSet();

        }

        /// <summary>
        /// This method has no argument checks, so a DateTime.MinValue date is only rejected when
        /// the command executes against the database.
        /// </summary>
        public static DataSet GetExceptionReportUnitTest(string divisionCode, DateTime startDate, DateTime endDate)
        {
            // All three parameters are explicitly typed and filled by index. This class defines
            // only a date-range form of the unit test report.
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitTest", parameters);
            result.DataSetName = "ExceptionReportUnitTest";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitTest";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the transfusion report. ExceptionReportType.Transfusion.ToString()
        /// returns Transfusion, so the table is found under Tables["Transfusion"] and not under a
        /// name starting with ExceptionReport.
        /// </summary>
        public static DataSet GetExceptionReportTransfusion(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportTransfusion", parameters);
            // The Transfusion overloads all take their names from ExceptionReportType.Transfusion,
            // so renaming that enum member renames the data set and table for every caller.
            result.DataSetName = ExceptionReportType.Transfusion.ToString();
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = ExceptionReportType.Transfusion.ToString();
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Patient form of the transfusion report. The caller's division is typed VarChar and the
        /// patient Guid UniqueIdentifier, both filled by index.
        /// </summary>
        public static DataSet GetExceptionReportTransfusion(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportTransfusionForPatient", parameters);
            result.DataSetName = ExceptionReportType.Transfusion.ToString();
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = ExceptionReportType.Transfusion.ToString();
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Blood-unit form of the transfusion report. Like the other two forms, it calls ToString
        /// on the same enum member for both names, so all three results are named Transfusion.
        /// </summary>
        public static DataSet GetExceptionReportTransfusion(Guid bloodUnitGuid)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier) };
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            parameters[1].Value = bloodUnitGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportTransfusionForBloodUnit", parameters);
            result.DataSetName = ExceptionReportType.Transfusion.ToString();
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = ExceptionReportType.Transfusion.ToString();
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// DateTime.MinValue dates are not rejected here; they fail only when the command runs,
        /// because they lie below the SQL datetime range.
        /// </summary>
        public static DataSet GetExceptionReportExpiredTask(string divisionCode, DateTime startDate, DateTime endDate)
        {
            // Date-range form of the expired task report, the only form of it in this class.
            // Whenever a table comes back, it is named ExceptionReportExpiredTask.
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@startdate", SqlDbType.DateTime), new SqlParameter("@enddate", SqlDbType.DateTime) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportExpiredTask", parameters);

            //Set the Dataset Name...
            result.DataSetName = "ExceptionReportExpiredTask";
            // Only the first table gets the report name. When the procedure returns nothing, the
            // empty DataSet below carries neither name.
            if (result.Tables.Count > 0)
            {
                //...and the table name
                result.Tables[0].TableName = "ExceptionReportExpiredTask";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the emergency-issue unit test report. Its result name is the literal
        /// ExceptionReportEmergencyIssueUnitTest.
        /// </summary>
        public static DataSet GetExceptionReportEmergencyIssueUnitTest(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportEmergencyIssueUnitTest", parameters);
            result.DataSetName = "ExceptionReportEmergencyIssueUnitTest";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportEmergencyIssueUnitTest";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Patient form of the emergency-issue unit test report. The enum member gives the name
        /// EmergencyIssueUnitTest, without the ExceptionReport prefix of the range form, so the two
        /// forms return tables under different names.
        /// </summary>
        public static DataSet GetExceptionReportEmergencyIssueUnitTest(string divisionCode, Guid patientGuid)
        {
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier) };
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportEmergencyIssueUnitTestForPatient", parameters);
            // The patient overload takes its names from
            // ExceptionReportType.EmergencyIssueUnitTest, while the date-range overload uses the
            // literal "ExceptionReportEmergencyIssueUnitTest".
            result.DataSetName = ExceptionReportType.EmergencyIssueUnitTest.ToString();
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = ExceptionReportType.EmergencyIssueUnitTest.ToString();
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// The division comes from the logged-on user, as in every blood-unit overload.
        /// </summary>
        public static DataSet GetExceptionReportUnitSupply(Guid bloodUnitGuid)
        {
            // The logged-on division fills index 0 and the unit Guid index 1, the same order as in
            // every other blood-unit form.
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.VarChar), new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier) };
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            parameters[1].Value = bloodUnitGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitSupplyForBloodUnit", parameters);
            // The blood-unit variant names its data set and table
            // "ExceptionReportUnitSupplyForBloodUnit". The date-range variant below uses
            // "ExceptionReportUnitSupply", so code reading either result must use the matching
            // name.
            result.DataSetName = "ExceptionReportUnitSupplyForBloodUnit";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitSupplyForBloodUnit";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Date-range form of the unit supply report. The division and dates are sent unchecked,
        /// typed VarChar and DateTime.
        /// </summary>
        public static DataSet GetExceptionReportUnitSupply(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.VarChar),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportUnitSupply", parameters);
            result.DataSetName = "ExceptionReportUnitSupply";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportUnitSupply";
                return result;
            }
            return new DataSet();

        }

        /// <summary>
        /// Date-range form of the patient restriction report. This form and the patient form below
        /// type the division as Char, unlike the VarChar used by most forms above.
        /// </summary>
        public static DataSet GetExceptionReportPatientRestriction(string divisionCode, DateTime startDate, DateTime endDate) {
            var parameters = new[] {
                new SqlParameter("@divisioncode", SqlDbType.Char),
                new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
            };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientRestriction", parameters);
            result.DataSetName = "ExceptionReportPatientRestriction";
            if (result.Tables.Count>0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientRestriction";
                return result;
            }
            return new DataSet();
        }
        /// <summary>
        /// Patient form of the patient restriction report. Like the range form, it sends the
        /// division as Char and names its result ExceptionReportPatientRestriction.
        /// </summary>
        public static DataSet GetExceptionReportPatientRestriction(string divisionCode, Guid patientGuid) {
            var parameters = new[] {
                new SqlParameter("@divisioncode", SqlDbType.Char),
                new SqlParameter("@patientguid", SqlDbType.UniqueIdentifier)
            };
            parameters[0].Value = divisionCode;
            parameters[1].Value = patientGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportPatientRestrictionForPatient", parameters);
            result.DataSetName = "ExceptionReportPatientRestriction";
            if (result.Tables.Count>0)
            {
                result.Tables[0].TableName = "ExceptionReportPatientRestriction";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// Only a date-range form exists for this report; there is no patient or blood-unit
        /// overload.
        /// </summary>
        public static DataSet GetExceptionReportInconclusiveCrossmatch(string divisionCode, DateTime startDate, DateTime endDate) {
            // Char is used for the division here as well. The caller's division and both dates go
            // to the procedure without any check.
            var parameters = new[] {
                new SqlParameter("@divisioncode", SqlDbType.Char),
                new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
            };
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportInconclusiveCrossmatch", parameters);
            result.DataSetName = "ExceptionReportInconclusiveCrossmatch";
            if (result.Tables.Count>0)
            {
                result.Tables[0].TableName = "ExceptionReportInconclusiveCrossmatch";
                return result;
            }
            return new DataSet();
        }

        public static DataSet GetExceptionReportExpiredUnitReceived(Guid bloodUnitGuid)
        {
            // Char here, unlike the VarChar in the date-range overload of the same report. The
            // logged-on user's division code is sent as a fixed-length value.
            var parameters = new[] { new SqlParameter("@divisioncode", SqlDbType.Char), new SqlParameter("@bloodunitguid", SqlDbType.UniqueIdentifier) };
            // The logged-on user's division is read when this parameter is filled, so the result
            // depends on who is logged on, as in the other blood-unit forms.
            parameters[0].Value = LogonUser.LogonUserDivisionCode;
            parameters[1].Value = bloodUnitGuid;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportExpiredUnitReceivedForBloodUnit", parameters);
            result.DataSetName = "GetExceptionReportExpiredUnitReceived";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "GetExceptionReportExpiredUnitReceived";
                return result;
            }
            return new DataSet();
        }

        /// <summary>
        /// The division code is sent as Char. The data set and table are both named
        /// "ExceptionReportElectronicTransfusion", and an empty DataSet is returned when no table
        /// comes back.
        /// </summary>
        public static DataSet GetExceptionReportElectronicTransfusion(string divisionCode, DateTime startDate, DateTime endDate)
        {
            var parameters = new[] {
				new SqlParameter("@divisioncode", SqlDbType.Char),
				new SqlParameter("@startdate", SqlDbType.DateTime),
                new SqlParameter("@enddate", SqlDbType.DateTime)
			};
            // The caller's division, start date and end date fill indexes 0, 1 and 2, in the order
            // the array above declares them.
            parameters[0].Value = divisionCode;
            parameters[1].Value = startDate;
            parameters[2].Value = endDate;

            var result = StoredProcedure.GetData("dbo.spGetExceptionReportElectronicTransfusion", parameters);
            result.DataSetName = "ExceptionReportElectronicTransfusion";
            if (result.Tables.Count > 0)
            {
                result.Tables[0].TableName = "ExceptionReportElectronicTransfusion";
                return result;
            }
            return new DataSet();
        }
    }
}
