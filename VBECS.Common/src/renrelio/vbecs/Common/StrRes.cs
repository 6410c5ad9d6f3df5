/*
 * Maps screen, dialog and tab names to online help entries, and defines a data-access exception
 * that can carry the name of a conflicting database column. Inside StrRes.HelpFiles, each nested
 * class groups static accessors under one UC code. Each accessor reads a fixed "Class.Member" key
 * from the shared _resourceManager and passes the text to GetStringResourceItem, tagged as
 * StringResourceType.HelpFileMappings. The accessors keep no state and need no call order; each
 * call repeats the lookup. The exception leaves its column name null after every constructor, so
 * only its setter fills it in.
 */
using System;
using System.Linq;
using System.Resources;

namespace renrelio.vbecs.Common
{
    #region StrRes

    public sealed partial class StrRes
    {
        /// <summary>
        /// Help Keys ending with: "_Login" are the online help for the Login dialog.
        /// The assumption is that these keys are used for a Maintainance UC, but need to be called
        /// from the login screen.
        /// </summary>
        public sealed partial class HelpFiles
        {
            public sealed partial class UC078
            {
                /// <summary>
                /// If the resource set has no "UC078.FrmGenerateTrwReport" entry,
                /// ResourceManager.GetString returns null, and that null is what
                /// GetStringResourceItem receives, so a missing key does not fail here.
                /// </summary>
                public static StringResourceItem FrmGenerateTrwReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC078.FrmGenerateTrwReport"));
                }
            }

            /// <summary>
            /// Each key string is written out by hand, with the class name as prefix and the member
            /// name as suffix. Renaming a class or method leaves the looked-up key unchanged unless
            /// the string literal is edited too.
            /// </summary>
            public sealed class UC079
            {
                /// <summary>
                /// The criteria dialog and the report form below read separate keys, so each can
                /// point at its own help entry in the resource file.
                /// </summary>
                public static StringResourceItem DlgDivisionWorkloadReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC079.DlgDivisionWorkloadReportCriteria"));
                }

                public static StringResourceItem FrmDivisionWorkloadReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC079.FrmDivisionWorkloadReport"));
                }
            }

            /// <summary>
            /// All four accessors in this class follow the same pattern. Only the key differs, and
            /// one resource entry is needed per accessor.
            /// </summary>
            public sealed class UC081
            {
                public static StringResourceItem DlgSupplyInventoryCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC081.DlgSupplyInventoryCriteria"));
                }

                /// <summary>
                /// Each call does a fresh GetString lookup on the shared resource manager; nothing
                /// is cached in this class.
                /// </summary>
                public static StringResourceItem FrmLogInSupplies()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC081.FrmLogInSupplies"));
                }

                public static StringResourceItem FrmRecordSupplyUsage()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC081.FrmRecordSupplyUsage"));
                }

                public static StringResourceItem FrmSupplyInventory()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC081.FrmSupplyInventory"));
                }
            }

            /// <summary>
            /// With a two-key class like this, adding a help mapping means adding both the accessor
            /// and a matching resource entry. An accessor whose key has no entry yields a null text
            /// rather than an error at this point.
            /// </summary>
            public sealed class UC082
            {
                public static StringResourceItem DlgExceptionReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC082.DlgExceptionReportCriteria"));
                }
                public static StringResourceItem FrmExceptionReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC082.FrmExceptionReport"));
                }
            }

            public sealed class UC085
            {
                public static StringResourceItem DlgUnitDataReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC085.DlgUnitDataReportCriteria"));
                }

                public static StringResourceItem FrmUnitDataReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC085.FrmUnitDataReport"));
                }
            }

            /// <summary>
            /// Four accessors share the UC086 prefix: two dialogs and two variants of the order
            /// history report form.
            /// </summary>
            public sealed class UC086
            {
                public static StringResourceItem DlgOrderReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC086.DlgOrderReportCriteria"));
                }

                public static StringResourceItem DlgSelectPatientOrder()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC086.DlgSelectPatientOrder"));
                }

                public static StringResourceItem FrmOrderHistoryReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC086.FrmOrderHistoryReport"));
                }

                /// <summary>
                /// The "_Single" suffix makes this a separate key from
                /// "UC086.FrmOrderHistoryReport", so the two variants of the form can map to
                /// different help entries.
                /// </summary>
                public static StringResourceItem FrmOrderHistoryReport_Single()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC086.FrmOrderHistoryReport_Single"));
                }
            }

            /// <summary>
            /// A class with a single accessor still uses the full "UC088." prefix in its key, so
            /// the key stays unique across classes.
            /// </summary>
            public sealed class UC088
            {
                public static StringResourceItem FrmPendingOrderSearch()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC088.FrmPendingOrderSearch"));
                }
            }

            public sealed class UC089
            {
                public static StringResourceItem DlgTransfusionRequirementsReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC089.DlgTransfusionRequirementsReportCriteria"));
                }

                public static StringResourceItem FrmTransfusionRequirementsReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC089.FrmTransfusionRequirementsReport"));
                }
            }

            /// <summary>
            /// The two keys here are independent. Changing the help entry for the complication
            /// details dialog does not affect the complications report form.
            /// </summary>
            public sealed class UC090
            {
                public static StringResourceItem DlgTransfusionComplicationDetails()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC090.DlgTransfusionComplicationDetails"));
                }
                public static StringResourceItem FrmTransfusionComplicationsReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC090.FrmTransfusionComplicationsReport"));
                }
            }

            public sealed class UC091
            {
                public static StringResourceItem DlgTransfusionEffectivenessReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC091.DlgTransfusionEffectivenessReportCriteria"));
                }

                public static StringResourceItem FrmTransfusionEffectivenessReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC091.FrmTransfusionEffectivenessReport"));
                }
            }

            public sealed class UC092
            {
                public static StringResourceItem FrmPendingTaskList()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC092.FrmPendingTaskList"));
                }
            }

            /// <summary>
            /// Three keys cover the invalidate-test confirmation dialog, the invalidate-specimen
            /// dialog and the invalidate-results form.
            /// </summary>
            public sealed class UC094
            {
                public static StringResourceItem DlgInvalidatePatientTestConfirm()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC094.DlgInvalidatePatientTestConfirm"));
                }

                public static StringResourceItem DlgInvalidateSpecimen()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC094.DlgInvalidateSpecimen"));
                }

                public static StringResourceItem FrmInvalidatePatientTestResults()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC094.FrmInvalidatePatientTestResults"));
                }
            }

            public sealed class UC095
            {
                /// <summary>
                /// This reads the plain "UC095.DlgMaintainDivision" key; the accessor below differs
                /// only by its suffix.
                /// </summary>
                public static StringResourceItem DlgMaintainDivision()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC095.DlgMaintainDivision"));
                }

                /// <summary>
                /// This uses a distinct key from "UC095.DlgMaintainDivision". Callers choose
                /// between the two by calling a different method, not by passing a flag.
                /// </summary>
                public static StringResourceItem DlgMaintainDivision_Login()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC095.DlgMaintainDivision_Login"));
                }
            }

            public sealed class UC096
            {
                public static StringResourceItem DlgInappropriateRequestReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC096.DlgInappropriateRequestReportCriteria"));
                }

                public static StringResourceItem FrmInappropriateRequestReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC096.FrmInappropriateRequestReport"));
                }
            }

            public sealed class UC098
            {
                public static StringResourceItem DlgPatientAntigenTypingSpecificity()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC098.DlgPatientAntigenTypingSpecificity"));
                }

                public static StringResourceItem DlgPatientTestingComments()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC098.DlgPatientTestingComments"));
                }

                public static StringResourceItem FrmRecordTesting()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC098.FrmRecordTesting"));
                }
            }

            public sealed class UC100
            {
                public static StringResourceItem FrmJustifyAboRHChange()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC100.FrmJustifyAboRHChange"));
                }
            }

            public sealed class UC101
            {
                public static StringResourceItem DlgPatientRecordReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC101.DlgPatientRecordReportCriteria"));
                }

                public static StringResourceItem FrmPatientRecordReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC101.FrmPatientRecordReport"));
                }
            }

            /// <summary>
            /// Both keys here carry the UC102 prefix. The resource entries must use the same
            /// "VistA" casing, because the key text has to match the resource entry exactly.
            /// </summary>
            public sealed class UC102
            {
                public static StringResourceItem DlgVistAChangeVerifyCode()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC102.DlgVistAChangeVerifyCode"));
                }

                public static StringResourceItem DlgVistASignOn()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC102.DlgVistASignOn"));
                }
            }

            /// <summary>
            /// This class holds one accessor, for the restore-connection dialog.
            /// </summary>
            public sealed class UC103
            {
                /// <summary>
                /// Like the others, this returns whatever GetStringResourceItem builds from the
                /// looked-up text; this class adds no fallback.
                /// </summary>
                public static StringResourceItem DlgRestoreVistALinkConnection()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC103.DlgRestoreVistALinkConnection"));
                }

            }

            public sealed class UC104
            {
                public static StringResourceItem DlgCTRatioReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC104.DlgCTRatioReportCriteria"));
                }

                public static StringResourceItem FrmCTRatioReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC104.FrmCTRatioReport"));
                }
            }

            public sealed class UC105
            {
                public static StringResourceItem DlgProlongedTransfusionReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC105.DlgProlongedTransfusionReportCriteria"));
                }

                public static StringResourceItem FrmProlongedTransfusionReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC105.FrmProlongedTransfusionReport"));
                }
            }

            public sealed class UC106
            {
                public static StringResourceItem DlgTransfusionReactionCountReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC106.DlgTransfusionReactionCountReportCriteria"));
                }

                public static StringResourceItem FrmTransfusionReactionCountReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC106.FrmTransfusionReactionCountReport"));
                }
            }

            public sealed class UC107
            {
                public static StringResourceItem DlgAdministrativeDataReportCriteria()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC107.DlgAdministrativeDataReportCriteria"));
                }

                public static StringResourceItem FrmAdministrativeDataReport()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC107.FrmAdministrativeDataReport"));
                }
            }

            /// <summary>
            /// Nine accessors follow, and each reads its own UC115 key: seven for tabs, covering
            /// blood unit and patient testing, one for selecting pending orders, and so on. The
            /// member names do not all match their key text exactly.
            /// </summary>
            public sealed class UC115
            {
                public static StringResourceItem AutomatedTestingBloodUnitAboRhTab()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC115.AutomatedTestingBloodUnitAboRhTab"));
                }

                /// <summary>
                /// The key read here is "UC115.AutomatedTestingBloodUnitAntigenTypingTab". The
                /// resource file must contain that string, not the method name.
                /// </summary>
                public static StringResourceItem AutomatedTestingBloodUnitAntigentTypingTab()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC115.AutomatedTestingBloodUnitAntigenTypingTab"));
                }

                public static StringResourceItem AutomatedTestingPatientAboRhTab()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC115.AutomatedTestingPatientAboRhTab"));
                }

                public static StringResourceItem AutomatedTestingPatientAbsTab()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC115.AutomatedTestingPatientAbsTab"));
                }

                /// <summary>
                /// This is the patient antigen typing tab, a separate key from the blood unit
                /// antigen typing tab above.
                /// </summary>
                public static StringResourceItem AutomatedTestingPatientAntigenTypingTab()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC115.AutomatedTestingPatientAntigenTypingTab"));
                }

                public static StringResourceItem AutomatedTestingPatientDatTab()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC115.AutomatedTestingPatientDatTab"));
                }

                public static StringResourceItem AutomatedTestingPatientTasTab()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC115.AutomatedTestingPatientTasTab"));
                }

                public static StringResourceItem AutomatedTestingPatientXMatchTab()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC115.AutomatedTestingPatientXMatchTab"));
                }

                /// <summary>
                /// This is the one UC115 key that is not for a tab. It maps the pending-order
                /// selection step of automated testing.
                /// </summary>
                public static StringResourceItem AutomatedTestingPatientSelectPendingOrders()
                {
                    return GetStringResourceItem(StringResourceType.HelpFileMappings, _resourceManager.GetString("UC115.AutomatedTestingPatientSelectPendingOrders"));
                }
            }
        }
    }

    #endregion

    #region UniqueDatabaseConstraintViolatedException

    /// <summary>
    /// Extends DataAccessLayerException for unique-constraint violations. The only thing it adds to
    /// the base exception is the name of the conflicting database column, and no constructor sets
    /// that name.
    /// </summary>
    [Serializable]
    public class UniqueDatabaseConstraintViolatedException : DataAccessLayerException
    {
        #region Variables

        /// <summary>
        /// This field stays null until a caller assigns ConflictingDbColumnName. Code that catches
        /// this exception should expect null.
        /// </summary>
        private string _conflictingDbColumnName;

        #endregion

        #region Methods

        /// <summary>
        /// All three constructors call this, so each one starts from the same field state.
        /// Assigning null matches the default for a reference field, so the call makes the starting
        /// value explicit rather than changing it.
        /// </summary>
        private void SetInitialParams()
        {
            _conflictingDbColumnName = null;
        }

        #endregion

        #region Constructors, destructors

        /// <summary>
        /// This passes nothing to the base constructor, so the message comes from the base
        /// exception's default.
        /// </summary>
        public UniqueDatabaseConstraintViolatedException()
        {
            SetInitialParams();
        }

        /// <summary>
        /// The message goes to the base exception unchanged. The column name is not derived from it
        /// and stays null.
        /// </summary>
        public UniqueDatabaseConstraintViolatedException(string message)
            : base(message)
        {
            SetInitialParams();
        }

        /// <summary>
        /// This keeps the inner exception as the cause, so the underlying error stays reachable
        /// from the caught exception. The column name still starts as null.
        /// </summary>
        public UniqueDatabaseConstraintViolatedException(string message, Exception inner)
            : base(message, inner)
        {
            SetInitialParams();
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is a plain read/write wrapper with no validation. Any value, whether null, empty or
        /// already set, is stored as given and returned unchanged.
        /// </summary>
        public string ConflictingDbColumnName
        {
            get { return _conflictingDbColumnName; }
            set { _conflictingDbColumnName = value; }
        }

        #endregion
    }

    #endregion
}
