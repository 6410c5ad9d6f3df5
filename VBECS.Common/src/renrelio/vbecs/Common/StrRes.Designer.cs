namespace renrelio.vbecs.Common {
    public sealed partial class StrRes {
        private StrRes() {
        }
        private static System.Resources.ResourceManager CreateResourceManagerInstance(string resourceFileNameRoot) {
            return new System.Resources.ResourceManager(string.Format("renrelio.vbecs.AppResources.{0}", resourceFileNameRoot), System.Reflection.Assembly.Load("VBECS.AppResources"));
        }
        private static StrRes.StringResourceItem GetStringResourceItem(StringResourceType resourceType, string rawString, params object[] args) {
            try {
                return new StrRes.StringResourceItem(string.Format(rawString, args), resourceType);
            } catch {
                return new StrRes.StringResourceItem(StringRetrievalFailureMessage, StringResourceType.Other);
            }
        }
        public struct StringResourceItem {
            public string ResString;
            
            public StringResourceType ResType;
            
            public StringResourceItem(string resourceString, StringResourceType resourceType) {
                if (((resourceString != null) 
                            && (resourceType != StringResourceType.ResourceRetrievalFailure))) {
                    this.ResString = resourceString;
                    this.ResType = resourceType;
                }
                else {
                    this.ResString = StrRes.StringRetrievalFailureMessage;
                    this.ResType = StringResourceType.ResourceRetrievalFailure;
                }
            }
        }
        public sealed partial class ConfMsg {
            private const StringResourceType _classResType = StringResourceType.Confirmation;
            
            private static readonly System.Resources.ResourceManager _resourceManager;

            private ConfMsg() {
            }
            
            static ConfMsg() {
                _resourceManager = StrRes.CreateResourceManagerInstance("ConfirmationMessages");
            }

            public sealed class Common {
                public static StrRes.StringResourceItem ActivateBloodProduct() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.ActivateBloodProduct"));
                }
                public static StrRes.StringResourceItem AntiseraWillExpire(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.AntiseraWillExpire"), arg0);
                }
                public static StrRes.StringResourceItem ConfirmInvalidQCResults() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.ConfirmInvalidQCResults"));
                }
                public static StrRes.StringResourceItem Dynamic(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.Dynamic"), arg0);
                }
                public static StrRes.StringResourceItem ExitVbecs() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.ExitVbecs"));
                }
                public static StrRes.StringResourceItem ReportExportSuccess(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.ReportExportSuccess"), arg0);
                }
                public static StrRes.StringResourceItem ExpirationDateExtensionWarning(object arg0, object arg1, object arg2) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.ExpirationDateExtensionWarning"), arg0, arg1, arg2);
                }
                public static StrRes.StringResourceItem ExpirationDateOutOfRangeOverride() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.ExpirationDateOutOfRangeOverride"));
                }
                public static StrRes.StringResourceItem InvalidateTestResults() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.InvalidateTestResults"));
                }
                public static StrRes.StringResourceItem MakeAvailableExpiredorUnacceptableSpecimen() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.MakeAvailableExpiredorUnacceptableSpecimen"));
                }
                public static StrRes.StringResourceItem OKToSave(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.OKToSave"), arg0);
                }
                public static StrRes.StringResourceItem PrintModifiedLabel(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.PrintModifiedLabel"), arg0);
                }
                public static StrRes.StringResourceItem ReadyToVerifyLabeling(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.ReadyToVerifyLabeling"), arg0);
                }
                public static StrRes.StringResourceItem ScheduledReportGreaterThanThirtyDays() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.ScheduledReportGreaterThanThirtyDays"));
                }
                public static StrRes.StringResourceItem SelectDeceasedPatient(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.SelectDeceasedPatient"), arg0);
                }
                public static StrRes.StringResourceItem UnhandledExceptionDialog() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.UnhandledExceptionDialog"));
                }
                public static StrRes.StringResourceItem UnsatisfactoryReagent(object arg0, object arg1, object arg2) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.UnsatisfactoryReagent"), arg0, arg1, arg2);
                }
                public static StrRes.StringResourceItem UnsavedData() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.UnsavedData"));
                }
                public static StrRes.StringResourceItem UseUnQCdRack(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("Common.UseUnQCdRack"), arg0);
                }
            }
            
            public sealed class MUC02 {
                public static StrRes.StringResourceItem DivisionDataNotSaved(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("MUC02.DivisionDataNotSaved"), arg0);
                }
                public static StrRes.StringResourceItem InactivateDivision(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("MUC02.InactivateDivision"), arg0);
                }
            }
            
            public sealed class MUC03 {
                public static StrRes.StringResourceItem ChangeUserActivation(object arg0, object arg1) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("MUC03.ChangeUserActivation"), arg0, arg1);
                }
                public static StrRes.StringResourceItem OkToSaveUserChanges() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("MUC03.OkToSaveUserChanges"));
                }
                public static StrRes.StringResourceItem UserDataNotSaved() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("MUC03.UserDataNotSaved"));
                }
            }
            
            public sealed class MUC04 {
                public static StrRes.StringResourceItem DisableInterface(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("MUC04.DisableInterface"), arg0);
                }
                public static StrRes.StringResourceItem EnableInterface(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("MUC04.EnableInterface"), arg0);
                }
                public static StrRes.StringResourceItem InterfaceDataNotSaved(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("MUC04.InterfaceDataNotSaved"), arg0);
                }
            }
            
            public sealed class UC001 {
                public static StrRes.StringResourceItem AddUnit() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC001.AddUnit"));
                }
                public static StrRes.StringResourceItem AddUnitsToExistingInvoice() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC001.AddUnitsToExistingInvoice"));
                }
                public static StrRes.StringResourceItem BR1_61() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC001.BR1.61"));
                }
                public static StrRes.StringResourceItem BR140Full() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC001.BR140Full"));
                }
                public static StrRes.StringResourceItem BR140Trans() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC001.BR140Trans"));
                }
                public static StrRes.StringResourceItem CreateNewInvoice() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC001.CreateNewInvoice"));
                }
                public static StrRes.StringResourceItem MustbeUnitinIncomingShipmentTable() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC001.MustbeUnitinIncomingShipmentTable"));
                }
            }
            
            public sealed class UC002 {
                public static StrRes.StringResourceItem IncompleteTestsNotSaved() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC002.IncompleteTestsNotSaved"));
                }
            }
            
            public sealed class UC003 {
                public static StrRes.StringResourceItem BR316ABORhConfirmation() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC003.BR316ABORhConfirmation"));
                }
                public static StrRes.StringResourceItem EXM(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC003.EXM"), arg0);
                }
                public static StrRes.StringResourceItem PrintTags(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC003.PrintTags"), arg0);
                }
                public static StrRes.StringResourceItem XM() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC003.XM"));
                }
            }
            
            public sealed class UC006 {
                public static StrRes.StringResourceItem AddorMaintainAnotherCollectionFacility() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC006.AddorMaintainAnotherCollectionFacility"));
                }
                public static StrRes.StringResourceItem InactivateFacility() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC006.InactivateFacility"));
                }
            }
            
            public sealed class UC008 {
                public static StrRes.StringResourceItem ContinueWithDeactivatedProduct() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC008.ContinueWithDeactivatedProduct"));
                }
            }
            
            public sealed class UC011 {
                public static StrRes.StringResourceItem CrossmatchedUnit(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC011.CrossmatchedUnit"), arg0);
                }
                public static StrRes.StringResourceItem ExpiredUnit(object arg0, object arg1) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC011.ExpiredUnit"), arg0, arg1);
                }
                public static StrRes.StringResourceItem QuarantinedUnit(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC011.QuarantinedUnit"), arg0);
                }
                public static StrRes.StringResourceItem RemoveAllUnits() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC011.RemoveAllUnits"));
                }
                public static StrRes.StringResourceItem RemoveUnit() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC011.RemoveUnit"));
                }
                public static StrRes.StringResourceItem Save() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC011.Save"));
                }
            }
            
            public sealed class UC014 {
                public static StrRes.StringResourceItem UpdateSpecialTestCost() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC014.UpdateSpecialTestCost"));
                }
            }
            
            public sealed class UC016 {
                public static StrRes.StringResourceItem FailedTests(object arg0, object arg1) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC016.FailedTests"), arg0, arg1);
                }
            }
            
            public sealed class UC018 {
                public static StrRes.StringResourceItem ConfirmClosingAllWindowsBeforeDivisionChange() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC018.ConfirmClosingAllWindowsBeforeDivisionChange"));
                }
            }
            
            public sealed class UC019 {
                public static StrRes.StringResourceItem OKToUpdateUserRoles(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC019.OKToUpdateUserRoles"), arg0);
                }
            }
            
            public sealed class UC020 {
                public static StrRes.StringResourceItem NothingToSave() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC020.NothingToSave"));
                }
            }
            
            public sealed class UC022 {
                public static StrRes.StringResourceItem EquipmentChangesNotSaved() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC022.EquipmentChangesNotSaved"));
                }
                public static StrRes.StringResourceItem MaintainExistingEquipment() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC022.MaintainExistingEquipment"));
                }
            }
            
            public sealed class UC024 {
                public static StrRes.StringResourceItem PrintNewLabel() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC024.PrintNewLabel"));
                }
            }
            
            public sealed class UC026 {
                public static StrRes.StringResourceItem OverrideExpiredSupply(object arg0, object arg1, object arg2) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC026.OverrideExpiredSupply"), arg0, arg1, arg2);
                }
            }
            
            public sealed class UC027 {
                public static StrRes.StringResourceItem InvalidDateCanOverride(object arg0, object arg1) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC027.InvalidDateCanOverride"), arg0, arg1);
                }
            }
            
            public sealed class UC028 {
                public static StrRes.StringResourceItem CancelTestResults() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC028.CancelTestResults"));
                }
                public static StrRes.StringResourceItem ClearTestResults() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC028.ClearTestResults"));
                }
                public static StrRes.StringResourceItem DecreaseInReagentReactivity() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC028.DecreaseInReagentReactivity"));
                }
                public static StrRes.StringResourceItem OverrideTestResult() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC028.OverrideTestResult"));
                }
                public static StrRes.StringResourceItem SavePartialTestResults(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC028.SavePartialTestResults"), arg0);
                }
                public static StrRes.StringResourceItem SaveTestResults(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC028.SaveTestResults"), arg0);
                }
            }
            
            public sealed class UC035 {
                public static StrRes.StringResourceItem AntibodyFormation() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC035.AntibodyFormation"));
                }
                public static StrRes.StringResourceItem ExpiredSpecimen() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC035.ExpiredSpecimen"));
                }
                public static StrRes.StringResourceItem Transfusion() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC035.Transfusion"));
                }
            }
            
            public sealed class UC040 {
                public static StrRes.StringResourceItem PrintBTRFandCautionTag() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC040.PrintBTRFandCautionTag"));
                }
            }
            
            public sealed class UC041 {
                public static StrRes.StringResourceItem DeleteAntiseraWorklist() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC041.DeleteAntiseraWorklist"));
                }
                public static StrRes.StringResourceItem IncorrectPhase() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC041.IncorrectPhase"));
                }
            }
            
            public sealed class UC049 {
                public static StrRes.StringResourceItem PageCountAlert() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC049.PageCountAlert"));
                }
            }
            
            public sealed class UC051 {
                public static StrRes.StringResourceItem OverwriteQCTemplate() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC051.OverwriteQCTemplate"));
                }
            }
            
            public sealed class UC052 {
                public static StrRes.StringResourceItem ABORhMismatch() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC052.ABORhMismatch"));
                }
            }
            
            public sealed class UC056 {
                public static StrRes.StringResourceItem CancelTest() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC056.CancelTest"));
                }
                public static StrRes.StringResourceItem ClearTestResults() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC056.ClearTestResults"));
                }
                public static StrRes.StringResourceItem ExpiredTaskProcessed() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC056.ExpiredTaskProcessed"));
                }
                public static StrRes.StringResourceItem SaveAboRh() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC056.SaveAboRh"));
                }
                public static StrRes.StringResourceItem UnitPosForAntibodyAntigenReq(object arg0, object arg1) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC056.UnitPosForAntibodyAntigenReq"), arg0, arg1);
                }
            }
            
            public sealed class UC070 {
                public static StrRes.StringResourceItem InactivateAboRhConfirmation() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC070.InactivateAboRhConfirmation"));
                }
                public static StrRes.StringResourceItem InactivateAntigenTyping() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC070.InactivateAntigenTyping"));
                }
                public static StrRes.StringResourceItem InactivateUnit() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC070.InactivateUnit"));
                }
            }
            
            public sealed class UC071 {
                public static StrRes.StringResourceItem RemoveRestriction() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC071.RemoveRestriction"));
                }
            }
            
            public sealed class UC072 {
                public static StrRes.StringResourceItem CancelActiveCompoentOrder() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC072.CancelActiveCompoentOrder"));
                }
            }
            
            public sealed class UC073 {
                public static StrRes.StringResourceItem AboIncompatibleUnitIssued() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.AboIncompatibleUnitIssued"));
                }
                public static StrRes.StringResourceItem AboIncompatibleUnitIssuedSystemInterp() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.AboIncompatibleUnitIssuedSystemInterp"));
                }
                public static StrRes.StringResourceItem AntibodyProblem(object arg0, object arg1, object arg2) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.AntibodyProblem"), arg0, arg1, arg2);
                }
                public static StrRes.StringResourceItem AntigenProblem(object arg0, object arg1) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.AntigenProblem"), arg0, arg1);
                }
                public static StrRes.StringResourceItem Biohazardous() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.Biohazardous"));
                }
                public static StrRes.StringResourceItem EmergencyIssue() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.EmergencyIssue"));
                }
                public static StrRes.StringResourceItem NoError() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.NoError"));
                }
                public static StrRes.StringResourceItem RestrictiveUnits() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.RestrictiveUnits"));
                }
                public static StrRes.StringResourceItem RhNegative() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.RhNegative"));
                }
                public static StrRes.StringResourceItem RhNegativeFemale() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.RhNegativeFemale"));
                }
                public static StrRes.StringResourceItem SpecimenExpired() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.SpecimenExpired"));
                }
                public static StrRes.StringResourceItem TRNotSatisfied(object arg0) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.TRNotSatisfied"), arg0);
                }
                public static StrRes.StringResourceItem UnitExpired() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.UnitExpired"));
                }
                public static StrRes.StringResourceItem UnitsSatisfactory() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.UnitsSatisfactory"));
                }
                public static StrRes.StringResourceItem UnitUnsatisfactory() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC073.UnitUnsatisfactory"));
                }
            }
            
            public sealed class UC081 {
                public static StrRes.StringResourceItem EditExistingSupply() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC081.EditExistingSupply"));
                }
            }
            
            public sealed class UC098 {
                public static StrRes.StringResourceItem HistoricalMismatch() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC098.HistoricalMismatch"));
                }
            }
            
            public sealed class UC102 {
                public static StrRes.StringResourceItem VistASignOnCancellation() {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UC102.VistASignOnCancellation"));
                }
            }
            
            public sealed class UnitTest {
                public static StrRes.StringResourceItem TestString(object arg0, object arg1) {
                    return StrRes.GetStringResourceItem(StringResourceType.Confirmation, ConfMsg._resourceManager.GetString("UnitTest.TestString"), arg0, arg1);
                }
            }
        }
        public const string StringRetrievalFailureMessage = "There was an error while retrieving string from application resources";
    }
}
