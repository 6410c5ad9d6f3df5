/*
 * Provides tooltip texts as static methods, grouped into the nested classes UC022, UC023, UC026,
 * UC028, UC031, UC032 and UC033 inside StrRes.Tooltips. Each method passes a literal key to
 * StrRes.Tooltips._resourceManager.GetString. The key is the class name, a dot and an item name.
 * The method then hands the string it gets back to GetStringResourceItem, tagged as
 * StringResourceType.Tooltip, and returns that result unchanged. A few methods also take object
 * arguments and forward them after the text. None of these methods stores anything, so every call
 * repeats the lookup, and the resource manager is the only state they share.
 */
namespace renrelio.vbecs.Common
{
    public sealed partial class StrRes
    {
        public sealed partial class Tooltips
        {
            public sealed partial class UC022
            {                
                #region New
                /// <summary>
                /// Each key here is a literal of the form "UC022." plus an item name, and it is not
                /// derived from the method name at run time. Renaming a method therefore leaves its
                /// key as it was. Adding a tooltip takes two steps: add a method here and add a
                /// resource entry under the exact key string. UC022 is declared partial, so other
                /// parts of the class may add members, and their names must not clash with these.
                /// </summary>
                public static StringResourceItem AddEquipmentMaintenance()
                {
                    // The string from GetString is passed straight to GetStringResourceItem
                    // without any check in this method. Whatever the lookup returns, including for
                    // a key that has no entry, is exactly what GetStringResourceItem receives.
                    // Every other method in the file follows this same two-step path, so changing
                    // how text is fetched means changing all of them.
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.AddEquipmentMaintenance"));
                }
                /// <summary>
                /// AddressList, AddressSelect, EnterNewAddress and SelectAddressOrNewAddress each
                /// read their own key. None of them falls back to another, so each key needs its
                /// own resource entry even when the controls sit together.
                /// </summary>
                public static StringResourceItem AddressList()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.AddressList"));
                }
                public static StringResourceItem AddressSelect()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.AddressSelect"));
                }
                /// <summary>
                /// The key is "UC022.DateReceivedInstalled" as one literal. If this entry is split
                /// or renamed in the resource file, only this string has to change, and callers are
                /// unaffected.
                /// </summary>
                public static StringResourceItem DateReceivedInstalled()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.DateReceivedInstalled"));
                }
                public static StringResourceItem EnterNewAddress()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.EnterNewAddress"));
                }
                public static StringResourceItem EquipmentInventory()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.EquipmentInventory"));
                }
                public static StringResourceItem EquipmentLoggedIn()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.EquipmentLoggedIn"));
                }
                public static StringResourceItem EquipmentName()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.EquipmentName"));
                }
                public static StringResourceItem EquipmentType()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.EquipmentType"));
                }
                public static StringResourceItem ExpirationRenewalDate()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.ExpirationRenewalDate"));
                }
                /// <summary>
                /// ExpirationRenewalDate and ExpirationRenewalDateOnOff are separate keys. Each
                /// returns its own item, so two controls tied to the same field can show different
                /// tooltips.
                /// </summary>
                public static StringResourceItem ExpirationRenewalDateOnOff()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.ExpirationRenewalDateOnOff"));
                }
                public static StringResourceItem IncludeOutOfService()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.IncludeOutOfService"));
                }
                public static StringResourceItem LocalEquipmentId()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.LocalEquipmentId"));
                }
                public static StringResourceItem MaintenanceDate()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.MaintenanceDate"));
                }
                public static StringResourceItem MaintenanceEvents()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.MaintenanceEvents"));
                }
                public static StringResourceItem MaintenanceResults()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.MaintenanceResults"));
                }
                public static StringResourceItem MaintenanceType()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.MaintenanceType"));
                }
                public static StringResourceItem NextScheduledEvent()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.NextScheduledEvent"));
                }
                public static StringResourceItem OutOfService()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.OutOfService"));
                }
                public static StringResourceItem PendingIssues()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.PendingIssues"));
                }
                public static StringResourceItem SelectAddressOrNewAddress()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.SelectAddressOrNewAddress"));
                }
                public static StringResourceItem SerialNumber()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.SerialNumber"));
                }
                /// <summary>
                /// SerialNumber, SerialNumberSearch and SerialNumberSearchButton are three
                /// independent lookups. Calling one never triggers or caches the others.
                /// </summary>
                public static StringResourceItem SerialNumberSearch()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.SerialNumberSearch"));
                }
                public static StringResourceItem SerialNumberSearchButton()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.SerialNumberSearchButton"));
                }
                public static StringResourceItem UpdateEquipment()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.UpdateEquipment"));
                }
                public static StringResourceItem UpdateEquipmentMaintenance()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.UpdateEquipmentMaintenance"));
                }
                /// <summary>
                /// The View and Update methods near the end of UC022 read keys apart from the plain
                /// EquipmentName and EquipmentType keys. Changing the text for one control
                /// therefore does not change it for the others.
                /// </summary>
                public static StringResourceItem ViewEquipmentName()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.ViewEquipmentName"));
                }
                public static StringResourceItem ViewEquipmentType()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.ViewEquipmentType"));
                }
                /// <summary>
                /// This is the last member in UC022. The keys in this class are listed in
                /// alphabetical order of method name, and that order has no effect on lookup.
                /// </summary>
                public static StringResourceItem WarrantyServiceContractNumber()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC022.WarrantyServiceContractNumber"));
                }
                #endregion
            }

            /// <summary>
            /// UC023 is not partial, unlike UC022 and UC033. Its four tooltip methods are therefore
            /// its complete set of members, all declared here, and each reads a key beginning with
            /// "UC023.".
            /// </summary>
            public sealed class UC023
            {
                #region New
                /// <summary>
                /// Like every method in the file, this one reaches GetStringResourceItem
                /// unqualified through the enclosing classes. It reads the resource manager through
                /// the fully qualified StrRes.Tooltips path.
                /// </summary>
                public static StringResourceItem AntibodiesList()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC023.AntibodiesList"));
                }
                public static StringResourceItem AntibodyName()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC023.AntibodyName"));
                }
                public static StringResourceItem AntibodyPercentage()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC023.AntibodyPercentage"));
                }
                public static StringResourceItem HigherLevel()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC023.HigherLevel"));
                }
                #endregion
            }

            /// <summary>
            /// UC026 holds the largest group of tooltips in the file. Four of its methods differ
            /// from the plain pattern: CancelBatchTab and MustSelectXUnitsToContinue take
            /// arguments, and the two RBC methods use keys whose spelling differs from their method
            /// names.
            /// </summary>
            public sealed class UC026
            {
                #region New
                public static StringResourceItem AddContainer()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.AddContainer"));
                }
                public static StringResourceItem AddEquipment()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.AddEquipment"));
                }
                public static StringResourceItem AddSupplies()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.AddSupplies"));
                }
                public static StringResourceItem AddWafer()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.AddWafer"));
                }
                /// <summary>
                /// The single argument is typed object, so any value can be passed, and value types
                /// are boxed on the way in. This method neither checks nor converts arg0, and null
                /// reaches GetStringResourceItem as given. How arg0 is combined with the looked-up
                /// text is decided inside GetStringResourceItem.
                /// </summary>
                public static StringResourceItem CancelBatchTab(object arg0)
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.CancelBatchTab"), arg0);
                }
                public static StringResourceItem CancelVerification()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.CancelVerification"));
                }
                public static StringResourceItem CompleteWeld()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.CompleteWeld"));
                }
                public static StringResourceItem ContainerList()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.ContainerList"));
                }
                public static StringResourceItem EnterAComment()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.EnterAComment"));
                }
                public static StringResourceItem EquipmentList()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.EquipmentList"));
                }
                public static StringResourceItem IncompleteWeld()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.IncompleteWeld"));
                }
                /// <summary>
                /// Both arguments are forwarded in the order arg0, arg1, which is the order the
                /// caller supplies them. This method does not count, reorder or validate them, so
                /// any callers that supply them in another order get another result.
                /// </summary>
                public static StringResourceItem MustSelectXUnitsToContinue(object arg0, object arg1)
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.MustSelectXUnitsToContinue"), arg0, arg1);
                }
                public static StringResourceItem NoTargetProducts()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.NoTargetProducts"));
                }
                public static StringResourceItem NoDivisionModificationsEnabled()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.NoDivisionModificationsEnabled"));
                }
                /// <summary>
                /// UC033 also has a method named OKToSave. The two stay apart because each class
                /// hard-codes its own prefix, "UC026.OKToSave" here, so callers must name the class
                /// to get the intended text.
                /// </summary>
                public static StringResourceItem OKToSave()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OKToSave"));
                }
                /// <summary>
                /// The Original… methods and the Target… methods come in matching pairs whose keys
                /// differ only in that prefix. Showing a new field on both sides therefore needs
                /// two methods and two resource entries.
                /// </summary>
                public static StringResourceItem OriginalAboRH()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalAboRH"));
                }
                public static StringResourceItem OriginalAntigens()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalAntigens"));
                }
                public static StringResourceItem OriginalCMVNegative()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalCMVNegative"));
                }
                public static StringResourceItem OriginalDonationType()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalDonationType"));
                }
                public static StringResourceItem OriginalExpirationDate()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalExpirationDate"));
                }
                /// <summary>
                /// The method name spells Rbc, but the key spells RBC in capitals. The resource
                /// entry must match the key string, "UC026.OriginalRBCContamination", not the
                /// method name. Anyone regenerating keys from method names would produce a
                /// different key here.
                /// </summary>
                public static StringResourceItem OriginalRbcContamination()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalRBCContamination"));
                }
                public static StringResourceItem OriginalRestrictedName()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalRestrictedName"));
                }
                public static StringResourceItem OriginalRestrictedSSN()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalRestrictedSSN"));
                }
                public static StringResourceItem OriginalRestrictedStatus()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalRestrictedStatus"));
                }
                /// <summary>
                /// The sickle cell pair is not named in parallel: this one ends in Neg, and its
                /// Target partner ends in Negative. Each key copies its own method name, so the
                /// resource file needs both "UC026.OriginalSickleCellNeg" and
                /// "UC026.TargetSickleCellNegative" exactly as written.
                /// </summary>
                public static StringResourceItem OriginalSickleCellNeg()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalSickleCellNeg"));
                }
                public static StringResourceItem OriginalUnitId()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalUnitId"));
                }
                public static StringResourceItem OriginalUnitStatus()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalUnitStatus"));
                }
                public static StringResourceItem OriginalVolume()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.OriginalVolume"));
                }
                /// <summary>
                /// The three PatientAssignment methods each read their own key under the "UC026."
                /// prefix. They share nothing beyond that prefix and the resource manager.
                /// </summary>
                public static StringResourceItem PatientAssignmentCancel()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.PatientAssignmentCancel"));
                }
                public static StringResourceItem PatientAssignmentListview()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.PatientAssignmentListview"));
                }
                public static StringResourceItem PatientAssignmentOK()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.PatientAssignmentOK"));
                }
                /// <summary>
                /// SelectModificationDate, SelectModificationMethod and SelectProductModification
                /// are independent lookups. The order in which they are called does not matter,
                /// because no call depends on another's result.
                /// </summary>
                public static StringResourceItem SelectModificationDate()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.SelectModificationDate"));
                }
                public static StringResourceItem SelectModificationMethod()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.SelectModificationMethod"));
                }
                public static StringResourceItem SelectProductModification()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.SelectProductModification"));
                }
                public static StringResourceItem SelectTargetProduct()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.SelectTargetProduct"));
                }
                public static StringResourceItem SupplyList()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.SupplyList"));
                }
                public static StringResourceItem TargetAboRH()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetAboRH"));
                }
                public static StringResourceItem TargetAntigens()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetAntigens"));
                }
                public static StringResourceItem TargetCMVNegative()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetCMVNegative"));
                }
                public static StringResourceItem TargetDonationType()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetDonationType"));
                }
                public static StringResourceItem TargetExpirationDate()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetExpirationDate"));
                }
                /// <summary>
                /// As with the Original partner, the key here capitalises RBC while the method name
                /// writes Rbc. The entry must be "UC026.TargetRBCContamination".
                /// </summary>
                public static StringResourceItem TargetRbcContamination()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetRBCContamination"));
                }
                public static StringResourceItem TargetRestrictedName()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetRestrictedName"));
                }
                public static StringResourceItem TargetRestrictedSSN()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetRestrictedSSN"));
                }
                public static StringResourceItem TargetRestrictedStatus()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetRestrictedStatus"));
                }
                /// <summary>
                /// This key ends in SickleCellNegative, unlike the Neg form used by the Original
                /// partner. The two entries cannot share a single key.
                /// </summary>
                public static StringResourceItem TargetSickleCellNegative()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetSickleCellNegative"));
                }
                public static StringResourceItem TargetUnitId()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetUnitId"));
                }
                public static StringResourceItem TargetUnitStatus()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetUnitStatus"));
                }
                public static StringResourceItem TargetVolume()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.TargetVolume"));
                }
                public static StringResourceItem VerifyLabel()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.VerifyLabel"));
                }
                /// <summary>
                /// This is the last method in UC026. Like every method without arguments here, it
                /// can be called at any time and in any order, because it reads nothing but its own
                /// key.
                /// </summary>
                public static StringResourceItem WaferList()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC026.WaferList"));
                }
                #endregion
            }

            /// <summary>
            /// UC028 has no #region block, unlike the classes around it. Regions only group code in
            /// the editor, so its six methods behave exactly like the others: each reads a literal
            /// "UC028." key and returns the resulting item.
            /// </summary>
            public sealed class UC028
            {
                /// <summary>
                /// Each call does a fresh lookup rather than returning a stored item. If the
                /// resource manager's culture or source changes between calls, a later call may
                /// return different text.
                /// </summary>
                public static StringResourceItem EnterDailyQuality()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC028.EnterDailyQuality"));
                }
                public static StringResourceItem RackNotUsed()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC028.RackNotUsed"));
                }
                public static StringResourceItem RecordLotAndExpDate()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC028.RecordLotAndExpDate"));
                }
                /// <summary>
                /// SelectRackForRetesting, SelectRackForTesting and SelectRackToFinishTesting are
                /// three separate keys. A control showing one of them does not pick up changes made
                /// to the others.
                /// </summary>
                public static StringResourceItem SelectRackForRetesting()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC028.SelectRackForRetesting"));
                }
                public static StringResourceItem SelectRackForTesting()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC028.SelectRackForTesting"));
                }
                public static StringResourceItem SelectRackToFinishTesting()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC028.SelectRackToFinishTesting"));
                }
            }

            /// <summary>
            /// UC031 is not partial, so these six methods are all of its members. Each reads a key
            /// under the "UC031." prefix.
            /// </summary>
            public sealed class UC031
            {
                #region New
                public static StringResourceItem AddComment()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC031.AddComment"));
                }
                public static StringResourceItem CannedCommentList()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC031.CannedCommentList"));
                }
                /// <summary>
                /// The key here is "UC031.CommentCategory". Like the other keys, it matches the
                /// method name exactly, including case.
                /// </summary>
                public static StringResourceItem CommentCategory() 
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC031.CommentCategory"));
                }
                public static StringResourceItem CommentText()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC031.CommentText"));
                }
                /// <summary>
                /// MoveCommentDown and MoveCommentUp read separate keys. Swapping which control
                /// uses which method is enough to swap their tooltips, and no key needs to change.
                /// </summary>
                public static StringResourceItem MoveCommentDown()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC031.MoveCommentDown"));
                }
                public static StringResourceItem MoveCommentUp()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC031.MoveCommentUp"));
                }
                #endregion
            }

            /// <summary>
            /// UC032 is not partial and holds twelve tooltip methods. Each reads a literal key
            /// under the "UC032." prefix with no arguments.
            /// </summary>
            public sealed class UC032
            {
                #region New
                public static StringResourceItem ActivateComponent()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.ActivateComponent"));
                }
                public static StringResourceItem ActivateSurgery()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.ActivateSurgery"));
                }
                public static StringResourceItem AddSurgeryItem()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.AddSurgeryItem"));
                }
                public static StringResourceItem ComponentClass()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.ComponentClass"));
                }
                public static StringResourceItem EnterSurgeryName()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.EnterSurgeryName"));
                }
                public static StringResourceItem ExistingSurgeryName()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.ExistingSurgeryName"));
                }
                /// <summary>
                /// The key keeps MSBOS in capitals, exactly as the method name does. Any change to
                /// the method name does not carry into the key.
                /// </summary>
                public static StringResourceItem ListMSBOSDetails()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.ListMSBOSDetails"));
                }
                public static StringResourceItem NoBloodRecommended()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.NoBloodRecommended"));
                }
                public static StringResourceItem SelectComponentClass()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.SelectComponentClass"));
                }
                public static StringResourceItem SelectUnits()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.SelectUnits"));
                }
                /// <summary>
                /// SurgeryExists and ExistingSurgeryName read different keys. Each returns its own
                /// item even though both names mention an existing surgery.
                /// </summary>
                public static StringResourceItem SurgeryExists()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.SurgeryExists"));
                }
                public static StringResourceItem TypeAndScreen()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC032.TypeAndScreen"));
                }
                #endregion
            }

            public sealed partial class UC033
            {
                /// <summary>
                /// UC033 is declared partial, like UC022, so other parts of the class may define
                /// more members. The methods here all read keys under the "UC033." prefix.
                /// </summary>
                public static StringResourceItem ClearTest()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.ClearTest"));
                }
                public static StringResourceItem ClickSearch()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.ClickSearch"));
                }
                /// <summary>
                /// ClickSearch and ClickToSearch are distinct keys that differ only by the word To.
                /// Each method returns whatever is stored under its own key.
                /// </summary>
                public static StringResourceItem ClickToSearch()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.ClickToSearch"));
                }
                public static StringResourceItem EnterSearchString()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.EnterSearchString"));
                }
                public static StringResourceItem LabTestList()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.LabTestList"));
                }
                /// <summary>
                /// The one object argument is forwarded unchanged after the text, so null or any
                /// boxed value reaches GetStringResourceItem as given. The same pattern appears in
                /// LabTestSearch just below.
                /// </summary>
                public static StringResourceItem LabTestName(object arg0)
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.LabTestName"), arg0);
                }
                /// <summary>
                /// As with LabTestName, this method adds nothing to arg0 and does not check it. How
                /// the value appears in the returned item depends only on GetStringResourceItem and
                /// the stored text for "UC033.LabTestSearch".
                /// </summary>
                public static StringResourceItem LabTestSearch(object arg0)
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.LabTestSearch"), arg0);
                }
                public static StringResourceItem NoThreshold()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.NoThreshold"));
                }
                public static StringResourceItem NumericThreshold()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.NumericThreshold"));
                }
                /// <summary>
                /// This method shares its name with UC026.OKToSave but reads "UC033.OKToSave".
                /// Which text a caller gets depends on the class it names, not on the method name
                /// alone.
                /// </summary>
                public static StringResourceItem OKToSave()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.OKToSave"));
                }
                public static StringResourceItem PartialLabTestName()
                {
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.PartialLabTestName"));
                }
                public static StringResourceItem PositiveThreshold()
                {
                    // This is the last member of UC033. NoThreshold, NumericThreshold and
                    // PositiveThreshold each read their own key, so each threshold choice can
                    // carry its own tooltip.
                    return GetStringResourceItem(StringResourceType.Tooltip, StrRes.Tooltips._resourceManager.GetString("UC033.PositiveThreshold"));
                }
            }
        }
    }
}
