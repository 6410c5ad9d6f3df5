/*
 * Turns fixed resource keys into StrRes.StringResourceItem values marked as tooltips. Each
 * accessor reads its text from the shared StrRes.Tooltips._resourceManager and passes it to
 * StrRes.GetStringResourceItem with StringResourceType.Tooltip. The accessors are grouped into
 * nested sealed classes under StrRes.Tooltips. Every key is the nested class name, a dot and the
 * method name, for example "UC016.NoLabData". Nothing is cached, so each call repeats the lookup
 * and needs _resourceManager to be usable when it runs. Only the two UC010 accessors take an
 * argument, and they forward it unchanged as a third argument.
 */
namespace renrelio.vbecs.Common
{
    public sealed partial class StrRes
    {
        /// <summary>
        /// The Tooltips class contains the tool tip strings used within VBECS
        /// </summary>
        public sealed partial class Tooltips
        {
            /// <summary>
            /// AddOrder
            /// </summary>
            public sealed class UC002
            {
                #region public static StrRes.StringResourceItem SelectUnit()
                /// <summary>
                /// The key "UC002.SelectUnit" is a string literal, so it alone decides which entry
                /// is read. Renaming the method would leave the lookup unchanged, but editing the
                /// literal would point it at a different entry.
                /// </summary>
                public static StrRes.StringResourceItem SelectUnit()
                {
                    // The tooltip type goes first, then the text from GetString. There is no null
                    // or empty check between them, so whatever GetString returns reaches
                    // GetStringResourceItem unchanged.
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                             StrRes.Tooltips._resourceManager.GetString("UC002.SelectUnit"));
                }
                #endregion
                #region public static StrRes.StringResourceItem NeedOneValidTestToSave()
                /// <summary>
                /// Takes no input, so the entry read depends only on the key
                /// "UC002.NeedOneValidTestToSave" and on _resourceManager.
                /// </summary>
                public static StrRes.StringResourceItem NeedOneValidTestToSave()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                             StrRes.Tooltips._resourceManager.GetString("UC002.NeedOneValidTestToSave"));
                }
                #endregion
                #region public static StrRes.StringResourceItem IncompleteABOResults()
                /// <summary>
                /// Reads "UC002.IncompleteABOResults". The key keeps the upper-case "ABO" of the
                /// method name, so the entry name must use the same letters.
                /// </summary>
                public static StrRes.StringResourceItem IncompleteABOResults()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                             StrRes.Tooltips._resourceManager.GetString("UC002.IncompleteABOResults"));
                }
                #endregion
                #region public static StrRes.StringResourceItem IncompleteRhResults()
                /// <summary>
                /// Reads "UC002.IncompleteRhResults". Here "Rh" is mixed case while its sibling
                /// above uses "ABO", and each key follows its own method name letter for letter.
                /// </summary>
                public static StrRes.StringResourceItem IncompleteRhResults()
                {
                    // Same two-argument call shape as every accessor in this class. Only the key
                    // literal differs between them.
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                             StrRes.Tooltips._resourceManager.GetString("UC002.IncompleteRhResults"));
                }
                #endregion
            }
            /// <summary>
            /// End of Day Processing
            /// </summary>
            public sealed class UC005
            {
                #region "tiDeselectAllABORh()"
                /// <summary>
                /// First of three UC005 accessors that share the "DeselectAll" stem. Each reads its
                /// own key, so the three can return different text.
                /// </summary>
                public static StrRes.StringResourceItem DeselectAllABORh()
                {
                    // The key "UC005.DeselectAllABORh" is built from the class name and the method
                    // name with no separator other than the dot.
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC005.DeselectAllABORh"));
                }
                #endregion
                #region "tiDeselectAllProducts()"
                /// <summary>
                /// Reads "UC005.DeselectAllProducts". The lookup and wrapping match
                /// DeselectAllABORh step for step.
                /// </summary>
                public static StrRes.StringResourceItem DeselectAllProducts()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC005.DeselectAllProducts"));
                }
                #endregion
                #region "tiDeselectAllSpecialTesting()"
                /// <summary>
                /// Reads "UC005.DeselectAllSpecialTesting", the last of the three UC005 keys.
                /// </summary>
                public static StrRes.StringResourceItem DeselectAllSpecialTesting()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC005.DeselectAllSpecialTesting"));
                }
                #endregion
            }
            /// <summary>
            /// SearchSite
            /// </summary>
            public sealed class UC006
            {
                #region "tiClear()"
                /// <summary>
                /// UC006 and UC008 both declare btnClear. The class prefix keeps them apart: this
                /// one reads "UC006.btnClear", while UC008's reads "UC008.btnClear".
                /// </summary>
                public static StrRes.StringResourceItem btnClear()
                {
                    // The region label above says tiClear(), but the lookup uses the method-name
                    // form of the key. The region text plays no part in the result.
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.btnClear"));
                }
                #endregion
                #region "tiSearch()"
                /// <summary>
                /// Same pairing as btnClear: this reads "UC006.btnSearch", and the UC008 method of
                /// the same name reads "UC008.btnSearch".
                /// </summary>
                public static StrRes.StringResourceItem btnSearch()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.btnSearch"));
                }
                #endregion
                #region "tiActive()"
                /// <summary>
                /// The key is "UC006.cbActive". The "cb" part comes from the method name, not from
                /// the tiActive() region label.
                /// </summary>
                public static StrRes.StringResourceItem cbActive()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.cbActive"));
                }
                #endregion
                #region "tiAlpha()"
                /// <summary>
                /// Reads "UC006.cbAlpha". Like every UC006 accessor it has no parameters, so
                /// nothing from the caller can change the key.
                /// </summary>
                public static StrRes.StringResourceItem cbAlpha()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.cbAlpha"));
                }
                #endregion
                #region "tiCollectionFacility()"
                /// <summary>
                /// Reads "UC006.cbCollectionFacility". It sits beside cbTestingFacility, but the
                /// two keys share nothing after the prefix except "Facility".
                /// </summary>
                public static StrRes.StringResourceItem cbCollectionFacility()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.cbCollectionFacility"));
                }
                #endregion
                #region "tiTestingFacility()"
                /// <summary>
                /// Reads "UC006.cbTestingFacility", a separate entry from cbCollectionFacility.
                /// </summary>
                public static StrRes.StringResourceItem cbTestingFacility()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.cbTestingFacility"));
                }
                #endregion
                #region "tiState()"
                /// <summary>
                /// Reads "UC006.cmbState". The method name is used exactly as spelled, including
                /// its "cmb" start.
                /// </summary>
                public static StrRes.StringResourceItem cmbState()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.cmbState"));
                }
                #endregion
                #region "tiPrefix()"
                /// <summary>
                /// Reads "UC006.edtPrefix".
                /// </summary>
                public static StrRes.StringResourceItem edtPrefix()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.edtPrefix"));
                }
                #endregion
                #region "tiIccbbaRegistrationNumber()"
                /// <summary>
                /// Reads "UC006.IccbbaRegistrationNumber". UC009 has an accessor whose key is
                /// spelled "IccbaRegistrationNumber", so apart from the class prefix the two keys
                /// also differ in that word. Matching one spelling will not find the other.
                /// </summary>
                public static StrRes.StringResourceItem IccbbaRegistrationNumber()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.IccbbaRegistrationNumber"));
                }
                #endregion
                #region "tiFax()"
                /// <summary>
                /// Reads "UC006.mtxtFax". The neighbouring mtxtPhone and mtxtZip keys share the
                /// "mtxt" start but are separate entries.
                /// </summary>
                public static StrRes.StringResourceItem mtxtFax()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.mtxtFax"));
                }
                #endregion
                #region "tiPhone()"
                /// <summary>
                /// Reads "UC006.mtxtPhone".
                /// </summary>
                public static StrRes.StringResourceItem mtxtPhone()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.mtxtPhone"));
                }
                #endregion
                #region "tiZip()"
                /// <summary>
                /// Reads "UC006.mtxtZip".
                /// </summary>
                public static StrRes.StringResourceItem mtxtZip()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.mtxtZip"));
                }
                #endregion
                #region "tiAddress1()"
                /// <summary>
                /// First of three address accessors. They differ only by the final digit of the
                /// key, 1 to 3: "UC006.txtAddress1", "UC006.txtAddress2", "UC006.txtAddress3".
                /// </summary>
                public static StrRes.StringResourceItem txtAddress1()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.txtAddress1"));
                }
                #endregion
                #region "tiAddress2()"
                /// <summary>
                /// Reads "UC006.txtAddress2", the second of the numbered address keys.
                /// </summary>
                public static StrRes.StringResourceItem txtAddress2()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.txtAddress2"));
                }
                #endregion
                #region "tiAddress3()"
                /// <summary>
                /// Reads "UC006.txtAddress3", the last of the numbered address keys. Nothing here
                /// supplies a fourth.
                /// </summary>
                public static StrRes.StringResourceItem txtAddress3()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.txtAddress3"));
                }
                #endregion
                #region "tiCity()"
                /// <summary>
                /// Reads "UC006.txtCity".
                /// </summary>
                public static StrRes.StringResourceItem txtCity()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.txtCity"));
                }
                #endregion
                #region "tiFacilityName()"
                /// <summary>
                /// Reads "UC006.txtFacilityName".
                /// </summary>
                public static StrRes.StringResourceItem txtFacilityName()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.txtFacilityName"));
                }
                #endregion
                #region "tiFDAReg()"
                /// <summary>
                /// Reads "UC006.txtFDAReg", the last UC006 key. Its upper-case "FDA" is kept as
                /// written in the method name.
                /// </summary>
                public static StrRes.StringResourceItem txtFDAReg()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC006.txtFDAReg"));
                }
                #endregion
            }
            /// <summary>
            /// Modify Product
            /// </summary>
            public sealed class UC008
            {
                #region "tiAdd()"
                /// <summary>
                /// Reads "UC008.btnAdd". UC008 has no other Add accessor, so this key is not paired
                /// with any in another class.
                /// </summary>
                public static StrRes.StringResourceItem btnAdd()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.btnAdd"));
                }
                #endregion
                #region "tiClear()"
                /// <summary>
                /// Twin of UC006.btnClear by name, but reads "UC008.btnClear", so the two can carry
                /// different text.
                /// </summary>
                public static StrRes.StringResourceItem btnClear()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.btnClear"));
                }
                #endregion
                #region "tiHistory()"
                /// <summary>
                /// Reads "UC008.btnHistory".
                /// </summary>
                public static StrRes.StringResourceItem btnHistory()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.btnHistory"));
                }
                #endregion
                #region "tiSearch()"
                /// <summary>
                /// Twin of UC006.btnSearch by name. It reads "UC008.btnSearch".
                /// </summary>
                public static StrRes.StringResourceItem btnSearch()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.btnSearch"));
                }
                #endregion
                #region "tiFDA()"
                /// <summary>
                /// Reads "UC008.cmbFDARegNum". The key differs from UC006's "txtFDAReg", so the two
                /// do not share an entry.
                /// </summary>
                public static StrRes.StringResourceItem cmbFDARegNum()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.cmbFDARegNum"));
                }
                #endregion
                #region "tiHCPCSCode()"
                /// <summary>
                /// Reads "UC008.cmbHCPCSCode". It pairs with cmbHCPCSText below, and the keys
                /// differ only in the final word.
                /// </summary>
                public static StrRes.StringResourceItem cmbHCPCSCode()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.cmbHCPCSCode"));
                }
                #endregion
                #region "tiHCPCSText()"
                /// <summary>
                /// Reads "UC008.cmbHCPCSText", a separate entry from cmbHCPCSCode.
                /// </summary>
                public static StrRes.StringResourceItem cmbHCPCSText()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.cmbHCPCSText"));
                }
                #endregion
                #region "tiSupplier()"
                /// <summary>
                /// Reads "UC008.cmbSupplier". It is distinct from lvSuppliers below, which ends in
                /// the plural and has a different start.
                /// </summary>
                public static StrRes.StringResourceItem cmbSupplier()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.cmbSupplier"));
                }
                #endregion
                #region "tiSuppliers()"
                /// <summary>
                /// Reads "UC008.lvSuppliers".
                /// </summary>
                public static StrRes.StringResourceItem lvSuppliers()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.lvSuppliers"));
                }
                #endregion
                #region "tiActiveProduct()"
                /// <summary>
                /// The key "UC008.ProductMustBeActive" follows the method name, not the
                /// tiActiveProduct() region label. Searching for the label text will not find the
                /// key.
                /// </summary>
                public static StrRes.StringResourceItem ProductMustBeActive()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.ProductMustBeActive"));
                }
                #endregion
                #region "tiActiveSupplier()"
                /// <summary>
                /// Reads "UC008.SupplierMustBeActive". Its region is labelled tiActiveSupplier(),
                /// which again is not the key.
                /// </summary>
                public static StrRes.StringResourceItem SupplierMustBeActive()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.SupplierMustBeActive"));
                }
                #endregion
                #region "tiCode()"
                /// <summary>
                /// Reads "UC008.txtCode".
                /// </summary>
                public static StrRes.StringResourceItem txtCode()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.txtCode"));
                }
                #endregion
                #region "tiDays()"
                /// <summary>
                /// Reads "UC008.txtDays". It sits next to txtHours, and each of the two has its own
                /// entry.
                /// </summary>
                public static StrRes.StringResourceItem txtDays()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.txtDays"));
                }
                #endregion
                #region "tiHours()"
                /// <summary>
                /// Reads "UC008.txtHours".
                /// </summary>
                public static StrRes.StringResourceItem txtHours()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.txtHours"));
                }
                #endregion
                #region "tiName()"
                /// <summary>
                /// Reads "UC008.txtName". It is distinct from txtShortName below, even though one
                /// name contains the other.
                /// </summary>
                public static StrRes.StringResourceItem txtName()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.txtName"));
                }
                #endregion
                #region "tiShortName()"
                /// <summary>
                /// Reads "UC008.txtShortName".
                /// </summary>
                public static StrRes.StringResourceItem txtShortName()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.txtShortName"));
                }
                #endregion
                #region "tiType()"
                /// <summary>
                /// Reads "UC008.txtType".
                /// </summary>
                public static StrRes.StringResourceItem txtType()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.txtType"));
                }
                #endregion
                #region "tiVolume()"
                /// <summary>
                /// Reads "UC008.txtVolume".
                /// </summary>
                public static StrRes.StringResourceItem txtVolume()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.txtVolume"));
                }
                #endregion
                #region "tiProductCost()"
                /// <summary>
                /// The key "UC008.updCost" comes from the method name. The region label
                /// tiProductCost() plays no part in it.
                /// </summary>
                public static StrRes.StringResourceItem updCost()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.updCost"));
                }
                #endregion
                #region "tiReturnCredit()"
                /// <summary>
                /// UC008 and UC014 both declare updReturnCredit. This one reads
                /// "UC008.updReturnCredit", and UC014's reads "UC014.updReturnCredit".
                /// </summary>
                public static StrRes.StringResourceItem updReturnCredit()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC008.updReturnCredit"));
                }
                #endregion
            }
            /// <summary>
            /// Modify Site
            /// </summary>
            public sealed class UC009
            {
                #region "tiAntibodyScreen()"
                /// <summary>
                /// Reads "UC009.AntibodyScreen". UC009's keys drop the control-style starts used in
                /// UC006 and UC008 because its method names do.
                /// </summary>
                public static StrRes.StringResourceItem AntibodyScreen()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC009.AntibodyScreen"));
                }
                #endregion
                #region "tiCrossmatchEnabled()"
                /// <summary>
                /// Reads "UC009.CrossmatchEnabled".
                /// </summary>
                public static StrRes.StringResourceItem CrossmatchEnabled()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC009.CrossmatchEnabled"));
                }
                #endregion
                #region "tiIccbaRegistrationNumber()"
                /// <summary>
                /// Reads "UC009.IccbaRegistrationNumber", spelled as this method is. It is a
                /// different key from UC006's "IccbbaRegistrationNumber", so renaming either side
                /// alone would make them point at different entries than before.
                /// </summary>
                public static StrRes.StringResourceItem IccbaRegistrationNumber()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC009.IccbaRegistrationNumber"));
                }
                #endregion
                #region "tiMaximumSpecimenExpiration()"
                /// <summary>
                /// Reads "UC009.MaximumSpecimenExpiration".
                /// </summary>
                public static StrRes.StringResourceItem MaximumSpecimenExpiration()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC009.MaximumSpecimenExpiration"));
                }
                #endregion
                #region "tiMedicalDirectorName()"
                /// <summary>
                /// Reads "UC009.MedicalDirectorName", the last UC009 key.
                /// </summary>
                public static StrRes.StringResourceItem MedicalDirectorName()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC009.MedicalDirectorName"));
                }
                #endregion
            }
            /// <summary>
            /// Login
            /// </summary>
            public sealed class UC01
            {
                #region "tiCodeBar()"
                /// <summary>
                /// The key uses the class name exactly as written, two digits after "UC", giving
                /// "UC01.CodabarNoUnitInstance". The region label tiCodeBar() is not part of the
                /// key.
                /// </summary>
                public static StrRes.StringResourceItem CodabarNoUnitInstance()
                {
                    // The only accessor in UC01, so this class contributes a single key.
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC01.CodabarNoUnitInstance"));
                }
                #endregion
            }
            /// <summary>
            /// ModifyOrder
            /// </summary>
            public sealed class UC010
            {
                #region "tiVariablesEnableModification()"
                /// <summary>
                /// arg0 is typed object, so any value, including null or a boxed number, is
                /// accepted here without checks. It is passed on as GetStringResourceItem's third
                /// argument, and what it does with the value is decided there.
                /// </summary>
                public static StrRes.StringResourceItem EnableModification(object arg0)
                {
                    // The looked-up text comes second and arg0 third, the order the three-argument
                    // call receives them in. Swapping them would pass the caller's value where the
                    // text is expected.
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC010.EnableModification"),
                        arg0);
                }
                #endregion
                #region "tiVariablesModificationCost()"
                /// <summary>
                /// Has the same shape as EnableModification: the key "UC010.ModificationCost" plus
                /// one forwarded arg0. The two are the only accessors in this document that take a
                /// parameter.
                /// </summary>
                public static StrRes.StringResourceItem ModificationCost(object arg0)
                {
                    // As above, arg0 is not inspected here. Whatever the caller supplies, null
                    // included, goes straight to GetStringResourceItem.
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC010.ModificationCost"),
                        arg0);
                }
                #endregion
            }
            /// <summary>
            /// FixUnitCorrectable
            /// </summary>
            public sealed class UC013
            {
                #region "tiClickOKTORemoveStatus()"
                /// <summary>
                /// Reads "UC013.ClickOKTORemoveStatus". The upper-case "TO" in the key must match
                /// the stored entry exactly as written.
                /// </summary>
                public static StrRes.StringResourceItem ClickOKTORemoveStatus()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC013.ClickOKTORemoveStatus"));
                }
                #endregion
                #region "tiCurrentUnitStatus()"
                /// <summary>
                /// Reads "UC013.CurrentUnitStatus". It pairs with PreviousUnitStatus below, and
                /// each has its own entry.
                /// </summary>
                public static StrRes.StringResourceItem CurrentUnitStatus()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC013.CurrentUnitStatus"));
                }
                #endregion
                #region "tiPreviousUnitStatus()"
                /// <summary>
                /// Reads "UC013.PreviousUnitStatus".
                /// </summary>
                public static StrRes.StringResourceItem PreviousUnitStatus()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC013.PreviousUnitStatus"));
                }
                #endregion
                #region "tiSelectUserRole()"
                /// <summary>
                /// UC019 also declares SelectUserRole. This one reads "UC013.SelectUserRole", so
                /// the class chosen by the caller decides which text appears.
                /// </summary>
                public static StrRes.StringResourceItem SelectUserRole()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC013.SelectUserRole"));
                }
                #endregion
            }
            /// <summary>
            /// AddModification
            /// </summary>
            public sealed class UC014
            {
                #region "tiUpdBaseCost()"
                /// <summary>
                /// Reads "UC014.updBaseCost". It is separate from UC008's "updCost" even though
                /// both method names start with "upd".
                /// </summary>
                public static StrRes.StringResourceItem updBaseCost()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC014.updBaseCost"));
                }
                #endregion
                #region "tiUpdReturnCredit()"
                /// <summary>
                /// Same method name as in UC008, but it reads "UC014.updReturnCredit", a different
                /// entry.
                /// </summary>
                public static StrRes.StringResourceItem updReturnCredit()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC014.updReturnCredit"));
                }
                #endregion
                #region "tiUpdSpecialTestingCost()"
                /// <summary>
                /// Reads "UC014.updSpecialTestingCost", the last of the three UC014 keys.
                /// </summary>
                public static StrRes.StringResourceItem updSpecialTestingCost()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC014.updSpecialTestingCost"));
                }
                #endregion
            }
            /// <summary>
            /// Accept Specimen
            /// </summary>
            public sealed class UC016
            {
                #region "tiAlreadyAccepted()"
                /// <summary>
                /// Reads "UC016.AlreadyAccepted". UC016 has nine accessors, and each reads a
                /// distinct key under the "UC016." prefix.
                /// </summary>
                public static StrRes.StringResourceItem AlreadyAccepted()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC016.AlreadyAccepted"));
                }
                #endregion
                #region "tiMismatchedSpecimen()"
                /// <summary>
                /// Reads "UC016.MismatchedSpecimen". It is a separate entry from
                /// SpecimenInconsistent further down.
                /// </summary>
                public static StrRes.StringResourceItem MismatchedSpecimen()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC016.MismatchedSpecimen"));
                }
                #endregion
                #region "tiNoLabData()"
                /// <summary>
                /// Reads "UC016.NoLabData".
                /// </summary>
                public static StrRes.StringResourceItem NoLabData()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC016.NoLabData"));
                }
                #endregion
                #region "tiSearchCriteria()"
                /// <summary>
                /// Reads "UC016.SearchCriteria".
                /// </summary>
                public static StrRes.StringResourceItem SearchCriteria()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC016.SearchCriteria"));
                }
                #endregion
                #region "tiSelectOrder()"
                /// <summary>
                /// Reads "UC016.SelectOrder".
                /// </summary>
                public static StrRes.StringResourceItem SelectOrder()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC016.SelectOrder"));
                }
                #endregion
                #region "tiSpecimenDetailsRequired()"
                /// <summary>
                /// Reads "UC016.SpecimenDetailsRequired".
                /// </summary>
                public static StrRes.StringResourceItem SpecimenDetailsRequired()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC016.SpecimenDetailsRequired"));
                }
                #endregion
                #region "tiSpecimenInconsistent()"
                /// <summary>
                /// Reads "UC016.SpecimenInconsistent".
                /// </summary>
                public static StrRes.StringResourceItem SpecimenInconsistent()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC016.SpecimenInconsistent"));
                }
                #endregion
                #region "tiSpecimenUIDLength()"
                /// <summary>
                /// Reads "UC016.SpecimenUIDLength". It pairs with SpecimenUIDRequired below, and
                /// each has its own entry.
                /// </summary>
                public static StrRes.StringResourceItem SpecimenUIDLength()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC016.SpecimenUIDLength"));
                }
                #endregion
                #region "tiSpecimenUIDRequired()"
                /// <summary>
                /// Reads "UC016.SpecimenUIDRequired".
                /// </summary>
                public static StrRes.StringResourceItem SpecimenUIDRequired()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC016.SpecimenUIDRequired"));
                }
                #endregion
                #region "tiSpecimenUnacceptable()"
                /// <summary>
                /// Reads "UC016.SpecimenUnacceptable", the last UC016 key.
                /// </summary>
                public static StrRes.StringResourceItem SpecimenUnacceptable()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC016.SpecimenUnacceptable"));
                }
                #endregion
            }
            /// <summary>
            /// Lot Services - Accept/Edit/Transfer Lot
            /// </summary>
            public sealed class UC017
            {
                #region "tiOK()"
                /// <summary>
                /// Reads "UC017.btnOK". btnOKNoText below reads its own key, so the two can differ
                /// even though their names overlap.
                /// </summary>
                public static StrRes.StringResourceItem btnOK()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC017.btnOK"));
                }
                #endregion
                #region "tiOKNoText()"
                /// <summary>
                /// Reads "UC017.btnOKNoText".
                /// </summary>
                public static StrRes.StringResourceItem btnOKNoText()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                            StrRes.Tooltips._resourceManager.GetString("UC017.btnOKNoText"));
                }
                #endregion
            }
            /// <summary>
            /// SelectDivision
            /// </summary>
            public sealed class UC018
            {
                #region "tiCancel()"
                /// <summary>
                /// The method names carry a "SelectDivision" start inside the class, so the keys
                /// repeat it, for example "UC018.SelectDivisionbtnCancel".
                /// </summary>
                public static StrRes.StringResourceItem SelectDivisionbtnCancel()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC018.SelectDivisionbtnCancel"));
                }
                #endregion
                #region "tiOkWhenDisabled()"
                /// <summary>
                /// Reads "UC018.SelectDivisionbtnOkDisabled". Its counterpart below reads
                /// "UC018.SelectDivisionbtnOkEnabled", so the caller picks between the two texts by
                /// calling one method or the other.
                /// </summary>
                public static StrRes.StringResourceItem SelectDivisionbtnOkDisabled()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC018.SelectDivisionbtnOkDisabled"));
                }
                #endregion
                #region "tiOkWhenEnabled()"
                /// <summary>
                /// Reads "UC018.SelectDivisionbtnOkEnabled".
                /// </summary>
                public static StrRes.StringResourceItem SelectDivisionbtnOkEnabled()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC018.SelectDivisionbtnOkEnabled"));
                }
                #endregion
                #region "tiSelectDivisions()"
                /// <summary>
                /// Reads "UC018.SelectDivisionclstDivisions". The lower-case "clst" is kept as
                /// written in the method name.
                /// </summary>
                public static StrRes.StringResourceItem SelectDivisionclstDivisions()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC018.SelectDivisionclstDivisions"));
                }
                #endregion
            }
            /// <summary>
            /// User Administration
            /// </summary>
            public sealed class UC019
            {
                #region "tiUserList()"
                /// <summary>
                /// The key is "UC019.ActiveUserList". The region label tiUserList() does not
                /// contain "Active", so it cannot be used to find this key.
                /// </summary>
                public static StrRes.StringResourceItem ActiveUserList()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC019.ActiveUserList"));
                }
                #endregion
                #region "tiUserRoleSelection()"
                /// <summary>
                /// Reads "UC019.SelectUserRole". It shares its method name with UC013 but is a
                /// separate entry.
                /// </summary>
                public static StrRes.StringResourceItem SelectUserRole()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC019.SelectUserRole"));
                }
                #endregion
                #region "tiUserSelection()"
                /// <summary>
                /// Reads "UC019.SelectUsers".
                /// </summary>
                public static StrRes.StringResourceItem SelectUsers()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC019.SelectUsers"));
                }
                #endregion
            }
            /// <summary>
            /// SearchLot
            /// </summary>
            public sealed class UC020
            {
                #region "tiAddAtLeastOne()"
                /// <summary>
                /// Reads "UC020.AddAtLeastOne".
                /// </summary>
                public static StrRes.StringResourceItem AddAtLeastOne()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC020.AddAtLeastOne"));
                }
                #endregion
                #region "tiAddComment()"
                /// <summary>
                /// The key is "UC020.Comment". The region label says tiAddComment(), but "Add" is
                /// not part of the key.
                /// </summary>
                public static StrRes.StringResourceItem Comment()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC020.Comment"));
                }
                #endregion
                #region "tiDateTime()"
                /// <summary>
                /// Inside UC020, an unqualified DateTime in an expression resolves to this method
                /// rather than to System.DateTime. Code added to this class needs the full
                /// System.DateTime to reach the type's members. The key read here is
                /// "UC020.DateTime".
                /// </summary>
                public static StrRes.StringResourceItem DateTime()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC020.DateTime"));
                }
                #endregion
                #region "tiLotSearch()"
                /// <summary>
                /// Reads "UC020.LotSearch". It is a separate entry from Search below.
                /// </summary>
                public static StrRes.StringResourceItem LotSearch()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC020.LotSearch"));
                }
                #endregion
                #region "tiReasonForChange()"
                /// <summary>
                /// Reads "UC020.ReasonForChange".
                /// </summary>
                public static StrRes.StringResourceItem ReasonForChange()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC020.ReasonForChange"));
                }
                #endregion
                #region "tiSearch()"
                /// <summary>
                /// Reads "UC020.Search". The method name is the bare word, so the key is
                /// "UC020.Search", not "UC020.LotSearch".
                /// </summary>
                public static StrRes.StringResourceItem Search()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC020.Search"));
                }
                #endregion
            }
            /// <summary>
            /// Transfusion Reaction Report
            /// </summary>
            public sealed class UC021
            {
                #region "tiBagClericalCheckFailComment()"
                /// <summary>
                /// Reads "UC021.BagClericalCheckFailComment". UC021 holds the most accessors of any
                /// class here, each keyed "UC021." plus its method name.
                /// </summary>
                public static StrRes.StringResourceItem BagClericalCheckFailComment()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.BagClericalCheckFailComment"));
                }
                #endregion
                #region "tiDateTested()"
                /// <summary>
                /// Reads "UC021.DateTested". Unlike UC020.DateTime, this name does not collide with
                /// a type.
                /// </summary>
                public static StrRes.StringResourceItem DateTested()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.DateTested"));
                }
                #endregion
                #region "tiFreeTextSymptom()"
                /// <summary>
                /// Reads "UC021.FreeTextSymptom". It is separate from Symptoms and
                /// IndicateSymptoms, whose keys differ.
                /// </summary>
                public static StrRes.StringResourceItem FreeTextSymptom()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.FreeTextSymptom"));
                }
                #endregion
                #region "tiImplicatedUnitBagReturned()"
                /// <summary>
                /// Reads "UC021.ImplicatedUnitBagReturned". Six accessors share the
                /// "ImplicatedUnit" start, and each has its own entry.
                /// </summary>
                public static StrRes.StringResourceItem ImplicatedUnitBagReturned()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.ImplicatedUnitBagReturned"));
                }
                #endregion
                #region "tiImplicatedUnitClericalChecks()"
                /// <summary>
                /// Reads "UC021.ImplicatedUnitClericalChecks".
                /// </summary>
                public static StrRes.StringResourceItem ImplicatedUnitClericalChecks()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.ImplicatedUnitClericalChecks"));
                }
                #endregion
                #region "tiImplicatedUnitHemolysis()"
                /// <summary>
                /// Reads "UC021.ImplicatedUnitHemolysis".
                /// </summary>
                public static StrRes.StringResourceItem ImplicatedUnitHemolysis()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.ImplicatedUnitHemolysis"));
                }
                #endregion
                #region "tiImplicatedUnitID()"
                /// <summary>
                /// Reads "UC021.ImplicatedUnitID". The upper-case "ID" is part of the key as
                /// written.
                /// </summary>
                public static StrRes.StringResourceItem ImplicatedUnitID()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.ImplicatedUnitID"));
                }
                #endregion
                #region "tiImplicatedUnitNoBagComment()"
                /// <summary>
                /// Reads "UC021.ImplicatedUnitNoBagComment".
                /// </summary>
                public static StrRes.StringResourceItem ImplicatedUnitNoBagComment()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.ImplicatedUnitNoBagComment"));
                }
                #endregion
                #region "tiImplicatedUnits()"
                /// <summary>
                /// Reads "UC021.ImplicatedUnits". The plural "s" makes it a different key from
                /// "UC021.ImplicatedUnitID" and the other singular-start keys.
                /// </summary>
                public static StrRes.StringResourceItem ImplicatedUnits()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.ImplicatedUnits"));
                }
                #endregion
                #region "tiIndicateImplicatedUnit()"
                /// <summary>
                /// Reads "UC021.IndicateImplicatedUnit".
                /// </summary>
                public static StrRes.StringResourceItem IndicateImplicatedUnit()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.IndicateImplicatedUnit"));
                }
                #endregion
                #region "tiIndicateSymptoms()"
                /// <summary>
                /// Reads "UC021.IndicateSymptoms".
                /// </summary>
                public static StrRes.StringResourceItem IndicateSymptoms()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.IndicateSymptoms"));
                }
                #endregion
                #region "tiNoPostSpecimenComment()"
                /// <summary>
                /// Reads "UC021.NoPostSpecimenComment". The Pre counterpart below reads
                /// "UC021.NoPreSpecimenComment", and the two differ only in "Post" versus "Pre".
                /// </summary>
                public static StrRes.StringResourceItem NoPostSpecimenComment()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.NoPostSpecimenComment"));
                }
                #endregion
                #region "tiNoPreSpecimenComment()"
                /// <summary>
                /// Reads "UC021.NoPreSpecimenComment".
                /// </summary>
                public static StrRes.StringResourceItem NoPreSpecimenComment()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.NoPreSpecimenComment"));
                }
                #endregion
                #region "tiPostSpecimenClericalCheckFailComment()"
                /// <summary>
                /// Starts the Post group. PostSpecimenClericalCheckFailComment,
                /// PostSpecimenClericalChecks, PostSpecimenPatientMismatch and
                /// PostTransfusionSpecimenAvailable each have a Pre twin whose key swaps "Post" for
                /// "Pre".
                /// </summary>
                public static StrRes.StringResourceItem PostSpecimenClericalCheckFailComment()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.PostSpecimenClericalCheckFailComment"));
                }
                #endregion
                #region "tiPostSpecimenClericalChecks()"
                /// <summary>
                /// Reads "UC021.PostSpecimenClericalChecks".
                /// </summary>
                public static StrRes.StringResourceItem PostSpecimenClericalChecks()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.PostSpecimenClericalChecks"));
                }
                #endregion
                #region "tiPostSpecimenPatientMismatch()"
                /// <summary>
                /// Reads "UC021.PostSpecimenPatientMismatch". It is separate from
                /// UnitPatientMismatch, which has no Pre or Post part.
                /// </summary>
                public static StrRes.StringResourceItem PostSpecimenPatientMismatch()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.PostSpecimenPatientMismatch"));
                }
                #endregion
                #region "tiPostTransfusionSpecimenAvailable()"
                /// <summary>
                /// Reads "UC021.PostTransfusionSpecimenAvailable". This key says "Transfusion"
                /// where its Post siblings say "Specimen" alone.
                /// </summary>
                public static StrRes.StringResourceItem PostTransfusionSpecimenAvailable()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.PostTransfusionSpecimenAvailable"));
                }
                #endregion
                #region "tiPreSpecimenClericalCheckFailComment()"
                /// <summary>
                /// Pre twin of PostSpecimenClericalCheckFailComment. It reads
                /// "UC021.PreSpecimenClericalCheckFailComment".
                /// </summary>
                public static StrRes.StringResourceItem PreSpecimenClericalCheckFailComment()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.PreSpecimenClericalCheckFailComment"));
                }
                #endregion
                #region "tiPreSpecimenClericalChecks()"
                /// <summary>
                /// Reads "UC021.PreSpecimenClericalChecks".
                /// </summary>
                public static StrRes.StringResourceItem PreSpecimenClericalChecks()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.PreSpecimenClericalChecks"));
                }
                #endregion
                #region "tiPreSpecimenPatientMismatch()"
                /// <summary>
                /// Reads "UC021.PreSpecimenPatientMismatch".
                /// </summary>
                public static StrRes.StringResourceItem PreSpecimenPatientMismatch()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.PreSpecimenPatientMismatch"));
                }
                #endregion
                #region "tiPreTransfusionSpecimenAvailable()"
                /// <summary>
                /// Reads "UC021.PreTransfusionSpecimenAvailable".
                /// </summary>
                public static StrRes.StringResourceItem PreTransfusionSpecimenAvailable()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.PreTransfusionSpecimenAvailable"));
                }
                #endregion
                #region "tiRack()"
                /// <summary>
                /// Reads "UC021.Rack".
                /// </summary>
                public static StrRes.StringResourceItem Rack()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.Rack"));
                }
                #endregion
                #region "tiSymptoms()"
                /// <summary>
                /// Reads "UC021.Symptoms".
                /// </summary>
                public static StrRes.StringResourceItem Symptoms()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.Symptoms"));
                }
                #endregion
                #region "tiTestedBy()"
                /// <summary>
                /// Reads "UC021.TestedBy".
                /// </summary>
                public static StrRes.StringResourceItem TestedBy()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.TestedBy"));
                }
                #endregion
                #region "tiTestingMethod()"
                /// <summary>
                /// Reads "UC021.TestingMethod".
                /// </summary>
                public static StrRes.StringResourceItem TestingMethod()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.TestingMethod"));
                }
                #endregion
                #region "tiUnitPatientMismatch()"
                /// <summary>
                /// Reads "UC021.UnitPatientMismatch".
                /// </summary>
                public static StrRes.StringResourceItem UnitPatientMismatch()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.UnitPatientMismatch"));
                }
                #endregion
                #region "tiValidAboInterps()"
                /// <summary>
                /// First of five "Valid...Interps" accessors: Abo, Abs, Dat, RH and XM. They follow
                /// the mixed letter case of each method name, so "ValidAboInterps" and
                /// "ValidRHInterps" differ in case style as well as in letters.
                /// </summary>
                public static StrRes.StringResourceItem ValidAboInterps()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.ValidAboInterps"));
                }
                #endregion
                #region "tiValidAbsInterps()"
                /// <summary>
                /// Reads "UC021.ValidAbsInterps". It differs from "UC021.ValidAboInterps" by a
                /// single letter, so a typo in either literal would read the other entry.
                /// </summary>
                public static StrRes.StringResourceItem ValidAbsInterps()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.ValidAbsInterps"));
                }
                #endregion
                #region "tiValidDatInterps()"
                /// <summary>
                /// Reads "UC021.ValidDatInterps".
                /// </summary>
                public static StrRes.StringResourceItem ValidDatInterps()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.ValidDatInterps"));
                }
                #endregion
                #region "tiValidRHInterps()"
                /// <summary>
                /// Reads "UC021.ValidRHInterps". Both letters of "RH" are upper case in the key.
                /// </summary>
                public static StrRes.StringResourceItem ValidRHInterps()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.ValidRHInterps"));
                }
                #endregion
                #region "tiValidXMInterps()"
                /// <summary>
                /// Reads "UC021.ValidXMInterps", the last UC021 key.
                /// </summary>
                public static StrRes.StringResourceItem ValidXMInterps()
                {
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC021.ValidXMInterps"));
                }
                #endregion
            }
            /// <summary>
            /// Manage Equipment
            /// </summary>
            public sealed partial class UC022
            {
                #region "tiAdd()"
                /// <summary>
                /// The key is "UC022.AddEquipment". It comes from the method name, not from the
                /// tiAdd() region label, and is separate from UC008's "btnAdd".
                /// </summary>
                public static StrRes.StringResourceItem AddEquipment()
                {
                    // Uses the same tooltip-typed call as every accessor in this document. The
                    // UC022 prefix keeps this key apart from the other classes.
                    return StrRes.GetStringResourceItem(StringResourceType.Tooltip,
                        StrRes.Tooltips._resourceManager.GetString("UC022.AddEquipment"));
                }
                #endregion
            }
        }
    }
}
