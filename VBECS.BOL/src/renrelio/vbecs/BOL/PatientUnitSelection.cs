/*
 * Decides which blood units may be chosen for one patient's ordered component, and keeps the
 * chosen units until they are saved. The outer class is built from an ordered component and a
 * user. At construction it loads the component-class mapping and decides once whether the order is
 * an emergency issue. It then creates the nested SelectedUnits collection, which reads the owner's
 * order and patient fields directly. Callers list candidates with GetCompatibleUnitsForDisplay,
 * and SelectedUnits.AddUnit runs ValidateUnit; every validation helper appends to the one shared
 * ValidationMessages list, and a unit is kept only when that list is empty after
 * SelectMessagesEvent handlers have run. Accepted units become rows in in-memory ordered-unit and
 * comment tables, which SaveUnits hands to the data layer together with specimen association,
 * exception and workload data.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using renrelio.vbecs.Common;
using renrelio.vbecs.DAL;
using VBECS.Shared.AppServices;


namespace renrelio.vbecs.BOL
{
    /// <summary>
    /// Summary description for PatientUnitSelection.
    /// </summary>
    public class PatientUnitSelection : BaseBusinessObject
    {
        #region Member Data

        /// <summary>
        /// User the selection runs under; its function rights decide whether expiry, antigen and
        /// sickle-cell/CMV messages are built in their override or non-override form.
        /// </summary>
        VbecsUser _thisUser;
        Patient _patient;
        /// <summary>
        /// Nested collection of chosen units; created last in the constructor because its own
        /// constructor reads _orderedComponent and _patient from this object.
        /// </summary>
        SelectedUnits _selectedUnits;
        OrderedComponent _orderedComponent;
        /// <summary>
        /// Result flag left by DetermineUnitEXM; GetUnitEXMStatus reads it right after calling that
        /// method, so it is only meaningful immediately after a call.
        /// </summary>
        bool _bloodUnitEligibleForEXM;
        /// <summary>
        /// One list shared by every validator in the class; ValidateUnit clears it first, and each
        /// helper appends a PatientUnitSelectionMessage instead of returning its reasons.
        /// </summary>
        ArrayList _validationMessages;
        ArrayList _orderedComponentComments;
        /// <summary>
        /// Division service type indicator; when true, ValidateUnit also checks ABO/Rh confirmation
        /// on units that require it.
        /// </summary>
        bool _isFullService;
        /// <summary>
        /// Fixed at construction from GetEmergencyIssueStatus; calling that method again later does
        /// not update this field.
        /// </summary>
        bool _isEmergencyIssue;
        /// <summary>
        /// Set only by GetEmergencyIssueStatus, to the reason of the first emergency rule that
        /// matched; it is never reset when the method returns false.
        /// </summary>
        string _emergencyIssueReason;
        /// <summary>
        /// Blood unit Guids for which an optional crossmatch was requested; ArrayList allows the
        /// same Guid to be added more than once.
        /// </summary>
        ArrayList _optionalCrossmatchUnits;
        /// <summary>
        /// True when the order already had a specimen at construction; it keeps
        /// RemoveOptionalCrossmatch from detaching that earlier specimen.
        /// </summary>
        bool _previousSpecimenAssociation;
        /// <summary>
        /// Flag set by callers and read by SaveUnits; it is separate from the ordered component's
        /// own SpecimenIdentified value.
        /// </summary>
        bool _specimenIdentified;
        /// <summary>
        /// Cached mapping of which unit component classes may fill which ordered component classes;
        /// ValidateComponentClassSelection reloads it if it is null.
        /// </summary>
        DataTable _dtComponentClassSelectionMapping;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// The field assignments below must stay in this order: GetEmergencyIssueStatus reads
        /// _patient and OrderedComponent, and the SelectedUnits constructor reads _orderedComponent
        /// and _patient, so both must be set before those calls.
        /// </summary>
        public PatientUnitSelection(OrderedComponent orderedComponent, VbecsUser thisUser)
        {

            // Both arguments are dereferenced straight away, so a null for either is rejected with
            // an ArgumentException rather than failing later with a null reference.
            if (orderedComponent == null || thisUser == null)
                throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidFormat("OrderedComponent, VbecsUser").ResString);

            // The table is fetched through the global cached-tables reader under the name and
            // stored procedure given here.
            _dtComponentClassSelectionMapping = GlobalContext.Instance().CachedTablesReader.GetTable("ComponentClassSelectionMapping", "dbo.spGetComponentClassSelectionMapping");

            _orderedComponent = orderedComponent;
            _thisUser = thisUser;
            // A Division built from the order's division code supplies the service type flag used
            // later for ABO/Rh confirmation checks.
            Division tmpDiv = new Division(_orderedComponent.DivisionCode);
            _isFullService = tmpDiv.ServiceTypeIndicator;
            _patient = orderedComponent.Patient;

            _optionalCrossmatchUnits = new ArrayList();
            // Emergency status is decided once here and then drives unit listing
            // (GetCompatibleUnitsForDisplay), eligibility checks and the TT 310 check in
            // ValidateUnit.
            _isEmergencyIssue = GetEmergencyIssueStatus();
            // Constructing SelectedUnits queries the database for this patient's directed units
            // and the units already ordered on this component, so construction performs database
            // reads.
            _selectedUnits = new SelectedUnits(this);
            _validationMessages = new ArrayList();
            _orderedComponentComments = new ArrayList();

            // Records that a specimen was attached before this session; RemoveOptionalCrossmatch
            // then leaves that specimen association in place.
            if (_orderedComponent.SpecimenIdentified)
                _previousSpecimenAssociation = true;
        }

        #endregion Constructor(s)

        #region Properties

        public bool SpecimenIdentified
        {
            get { return _specimenIdentified; }
            set { _specimenIdentified = value; }
        }

        /// <summary>
        /// Returns a datatable with a collection of all the selected and crossmatched units 
        /// in and other orders of the same type.
        /// </summary>
        public DataTable AlreadyOrderedUnits
        {
            // Table loaded once in the SelectedUnits constructor from the ordered units of this
            // ordered component and division; it is not refreshed as units are added.
            get { return _selectedUnits.AlreadySelectedUnits; }
        }

        public bool IsEmergencyIssue
        {
            get { return _isEmergencyIssue; }
        }

        public string EmergencyIssueReason
        {
            // Maps a reason that was never set to an empty string, so callers can show the value
            // without a null check.
            get
            {
                if (_emergencyIssueReason != null)
                    return _emergencyIssueReason;
                else
                    return string.Empty;
            }
        }

        public OrderedComponent OrderedComponent
        {
            get { return _orderedComponent; }
            set { _orderedComponent = value; }
        }

        public SelectedUnits SelectedUnitsCollection
        {
            get { return _selectedUnits; }
        }

        public DataTable DirectedBloodUnits
        {
            // Patient's directed units, already filtered by the SelectedUnits constructor to the
            // ordered component class and an "A" or "L" status, with units already on this order
            // removed.
            get { return _selectedUnits.DirectedUnits; }
        }

        /// <summary>
        /// Same list object the validators fill; replacing it through the setter means later
        /// validations write into the new list.
        /// </summary>
        public ArrayList ValidationMessages
        {
            get { return _validationMessages; }
            set { _validationMessages = value; }
        }

        public ArrayList OrderedComponentComments
        {
            get { return _orderedComponentComments; }
            set { _orderedComponentComments = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// An empty Guid is rejected. The Guid is appended even if already present, and the
        /// OptionalCrossmatchUnits rule is marked broken while any optional crossmatch exists and
        /// the order has no identified specimen.
        /// </summary>
        public void AddOptionalCrossmatch(Guid bloodUnitGuid)
        {
            if (bloodUnitGuid == Guid.Empty)
                throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidFormat("bloodUnitGuid").ResString);

            _optionalCrossmatchUnits.Add(bloodUnitGuid);
            RuleBroken("OptionalCrossmatchUnits", (_optionalCrossmatchUnits.Count > 0) && (!_orderedComponent.SpecimenIdentified));
        }

        /// <summary>
        /// Only the first matching entry is removed, so a Guid added twice stays listed once. The
        /// broken-rule state is then recomputed the same way as when adding.
        /// </summary>
        public void RemoveOptionalCrossmatch(Guid bloodUnitGuid)
        {
            if (bloodUnitGuid == Guid.Empty)
                throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidFormat("bloodUnitGuid").ResString);

            if (_optionalCrossmatchUnits.Contains(bloodUnitGuid))
                _optionalCrossmatchUnits.Remove(bloodUnitGuid);

            // When the last optional crossmatch is gone and no specimen existed at construction,
            // the specimen attached for the crossmatch is detached from the order by passing null.
            RuleBroken("OptionalCrossmatchUnits", (_optionalCrossmatchUnits.Count > 0) && (!_orderedComponent.SpecimenIdentified));

            // if no crossmatches and no specimen or specimen previously
            // dis-associated, remove the specimen and disassociate it
            // with the order. If there was a specimen previously associated
            // with a component, we would disasociate it here (ie. request no
            // longer crossmmatch component).
            if ((_optionalCrossmatchUnits.Count == 0) && (!_previousSpecimenAssociation))
                _orderedComponent.AssociateWithSpecimen(null);
        }

        /// <summary>
        /// True when at least one optional crossmatch Guid is held; SaveUnits uses this to decide
        /// whether to write a specimen association.
        /// </summary>
        public bool OptionalCrossmatchOrdered()
        {
            return _optionalCrossmatchUnits.Count > 0;
        }

        /// <summary>
        /// Tests a single unit; Guid.Empty is accepted here and simply returns false unless it was
        /// somehow added.
        /// </summary>
        public bool OptionalCrossmatchOrdered(Guid bloodUnitGuid)
        {
            return _optionalCrossmatchUnits.Contains(bloodUnitGuid);
        }

        /// <summary>
        /// Disposes the user, the patient's ABO/Rh object, the patient, the ordered component and
        /// every validation message, and drops the remaining references. Methods that later read
        /// _selectedUnits, _optionalCrossmatchUnits or the comment list would meet null references,
        /// so the instance is not reusable afterwards.
        /// </summary>
        public void ClearClassObjects()
        {
            _thisUser.Dispose();
            _patient.AboRh.Dispose();
            _patient.Dispose();
            _selectedUnits = null;
            _orderedComponent.Dispose();
            for (int i = 0; i < _validationMessages.Count; i++)
            {
                ((PatientUnitSelectionMessage)_validationMessages[i]).Dispose();
            }
            _orderedComponentComments = null;
            _emergencyIssueReason = null;
            _optionalCrossmatchUnits = null;
        }

        /// <summary>
        /// Passing Guid.Empty means no candidate unit is counted in advance, so the result reflects
        /// only units already in the selected collection.
        /// </summary>
        public bool AllAutologousUnitsChosen()
        {
            return _selectedUnits.AllAutologousUnitsChosen(Guid.Empty);
        }

        public bool AllDirectedUnitsChosen()
        {
            return _selectedUnits.AllDirectedUnitsChosen(Guid.Empty);
        }

        public bool AllRestrictedUnitsChosen()
        {
            return _selectedUnits.AllRestrictedUnitsChosen(Guid.Empty);
        }

        /// <summary>
        /// Builds a row filter on the Guid's string form; any matching row in the already-ordered
        /// table counts as selected in an earlier session.
        /// </summary>
        public bool AlreadySelectedInPreviousSession(Guid bloodUnitGuid)
        {
            if (this.AlreadyOrderedUnits.Select("BloodUnitGuid = '" + bloodUnitGuid.ToString() + "'").Length > 0)
                return true;

            return false;
        }
        /// <summary>
        /// Return true if the patient is an emergency issue type
        /// </summary>
        /// <returns></returns>
        public bool GetEmergencyIssueStatus()
        {
            // Rules are tested in a fixed order and the first match sets the reason and returns
            // true: unlisted or external-facility source or unknown ABO or Rh first, then, only
            // when a specimen is required, no valid specimen, neonatal or donor source, a
            // repeat-test discrepancy, and a justified ABO/Rh with an untested specimen.
            ABORhSource origABORhSource = _patient.ABORhSource;

            // Check the ABORhSource from the patient based on our test reports
            if (this._patient.ABORhSource == ABORhSource.Unlisted ||
                this._patient.ABORhSource == ABORhSource.ExternalFacility ||
                this._patient.AboRh.Abo == ABO.Unknown ||
                this._patient.AboRh.RH == RH.Unknown)
            {
                _emergencyIssueReason = StrRes.ValidMsg.UC003.BR305NoABORhResults().ResString;
                return true;
            }

            // The specimen-based rules below run only for orders that require a specimen; for
            // other orders only the patient ABO/Rh rules above can make the order an emergency
            // issue.
            if (this.OrderedComponent.SpecimenRequiredIndicator)
            {
                // check specimen ABORhConf and repeats for Emergency issuance
                if (!ValidSpecimenExists())
                {
                    _emergencyIssueReason = StrRes.ValidMsg.UC003.BR301Specimen().ResString;
                    return true;
                }
                else if (this._patient.ABORhSource == ABORhSource.Neonatal ||
                    this._patient.ABORhSource == ABORhSource.Donor)
                {
                    _emergencyIssueReason = StrRes.ValidMsg.UC003.BR330SpecimenResults().ResString;
                    return true;
                }
                else if (this._orderedComponent.GetSpecimen().RepeatABORhTestsMatch == TypingTestResults.Discrepancy)
                {
                    _emergencyIssueReason = StrRes.ValidMsg.UC003.BR340SpecimenResults().ResString;
                    return true;
                }
                else if (this._patient.JustifiedAboRH && !_orderedComponent.GetSpecimen().ABORhTested)
                {
                    string reason = _patient.GetPatientAboRhJustificationReason();
                    _emergencyIssueReason = StrRes.ValidMsg.UC003.BR324ABORhConfirmation(reason).ResString;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check that the user has the function to issue Antigen positive and antibody positive and untyped antigen units.
        /// </summary>
        /// <returns>Returns true if user can override the validation message.</returns>
        private bool HasAuthorityToIssueAntigenPositiveOrUntypedRBCs()
        {
            // Antigen-positive, untyped and sickle-cell/CMV messages switch to their override form
            // when the user holds this function.
            return _thisUser.IsAuthorizedForFunction(FunctionCode.IssueBagsWithAntigenNEG);
        }

        /// <summary>
        /// Check that the user has the function to issue expired units
        /// </summary>
        /// <returns>Return true if user has authority to override the validation message</returns>
        private bool HasAuthorityToIssueExpiredUnits()
        {
            // ExpiredUnit builds the overridable expiry message instead of the blocking one when
            // this returns true.
            return _thisUser.IsAuthorizedForFunction(FunctionCode.UseExpiredUnits);
        }

        /// <summary>
        /// A null division is rejected. If the division has electronic crossmatch turned off, a
        /// fixed disabled message is returned without asking the patient object; otherwise the
        /// patient decides eligibility from the specimen, passing null when the order has no
        /// identified specimen.
        /// </summary>
        public string GetDivisionAndPatientEXMStatus(Division division)
        {
            if (division == null)
                throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidFormat("Division").ResString);

            string eXMStatus = string.Empty;

            if (!division.ElectronicCrossmatchIndicator)
                return StrRes.InfoMsg.Common.UnitEXMDisabled().ResString;

            return this._patient.DetermineElectronicCrossmatchEligibility(this.OrderedComponent.SpecimenIdentified ? this.OrderedComponent.GetSpecimen() : null, _orderedComponent.DivisionCode);
        }

        /// <summary>
        /// Runs DetermineUnitEXM, so besides returning the status text it also resets and may set
        /// the eligibility flag and may clear ValidationMessages.
        /// </summary>
        public string GetUnitEXMStatusText(BloodUnit bloodUnit)
        {
            return DetermineUnitEXM(bloodUnit);
        }

        /// <summary>
        /// Returns "Expired" once the division's current time passes expiry. Otherwise it picks the
        /// largest unit: 30 hours left gives Days 1, so "1 day"; 5 h 20 min gives Days 0, Hours 5,
        /// so "5 hours"; 59 minutes gives "59 minutes". Partial units are dropped, so 47 hours is
        /// still "1 day".
        /// </summary>
        public string GetTimeUntilExpiration(BloodUnit bloodUnit)
        {
            if (bloodUnit == null)
                throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidFormat("bloodUnit").ResString);

            DateTime expiration = bloodUnit.BloodUnitMedia.UnitExpirationDate;
            if (VBECSDateTime.GetDivisionCurrentDateTime() > expiration)
                return "Expired";

            string returnVal = string.Empty;
            // The current time is read a second time here, so the span is measured from a slightly
            // later instant than the expired check used.
            TimeSpan ts = expiration.Subtract(VBECSDateTime.GetDivisionCurrentDateTime());
            int i_days = ts.Days;
            int i_hours = ts.Hours;
            int i_mins = ts.Minutes;
            if (i_days > 1)
                return i_days + " days";
            else if (i_days == 1)
                return i_days + " day";
            else if (i_hours > 1)
                return i_hours + " hours";
            else if (i_hours == 1)
                return i_hours + " hour";
            else
                return i_mins + " minutes";
        }

        /// <summary>
        /// Check to see if a unit is eligible for electronic crossmatch validation.
        /// </summary>
        /// <param name="bloodUnit"></param>
        /// <returns></returns>
        private string DetermineUnitEXM(BloodUnit bloodUnit)
        {
            // The flag is reset first so that every early return below leaves the unit marked not
            // eligible.
            this._bloodUnitEligibleForEXM = false;

            // Whole blood, plasma and RBC-contaminated units must pass the ABO compatibility check
            // before their test results are examined; ValidationMessages is cleared first so only
            // this check's messages are counted.
            ComponentClass bloodComponentClassId = (ComponentClass)bloodUnit.BloodComponentClassId;
            if (bloodComponentClassId == ComponentClass.Plasma ||
                bloodComponentClassId == ComponentClass.WholeBlood ||
                bloodUnit.BloodUnitMedia.ContaminatedWithRBC)
            {
                // The clear also discards any messages an earlier ValidateUnit call left in the
                // shared list.
                _validationMessages.Clear();

                switch (bloodComponentClassId)
                {
                    case ComponentClass.WholeBlood:
                        ValidateWholeBloodTT301(bloodUnit);
                        break;
                    case ComponentClass.Plasma:
                        ValidateNonWholeBloodNonPlasmaTT302(bloodUnit);
                        break;
                    default:
                        ValidateNonWholeBloodNonPlasmaTT302(bloodUnit);
                        break;
                }

                // Any compatibility message ends the check as ABO-incompatible; no test rows are
                // read for such a unit.
                if (_validationMessages.Count > 0)
                {
                    return StrRes.InfoMsg.Common.UnitEXMDisabledABOIncompatible().ResString;
                }
            }

            // The unit's test rows for the order's division are split by test type into ABO and Rh
            // rows through DataTable filters on BloodTestTypeId.
            DataTable unitTests = BloodUnitTest.GetBloodUnitTests(bloodUnit.BloodUnitGuid, _orderedComponent.DivisionCode);

            DataRow[] abotest = unitTests.Select("BloodTestTypeId = " + (int)BloodTestType.ABO);
            DataRow[] rhtest = unitTests.Select("BloodTestTypeId = " + (int)BloodTestType.RH);

            // A unit with no ABO confirmation row at all cannot be electronically crossmatched.
            if (abotest.Length == 0)
            {
                return StrRes.InfoMsg.Common.UnitEXMDisabledNoABORhConfirm().ResString;
            }

            // Every ABO test result must equal the unit's labelled group; one mismatch among
            // several results is enough to disable the unit.
            foreach (DataRow abo in abotest)
            {
                if (bloodUnit.BloodUnitMedia.AboRh.Abo != AboRh.GetAboFromString(abo["TestResultId"].ToString()))
                {
                    return StrRes.InfoMsg.Common.UnitEXMDisabledABOConfirmNoMatch().ResString;
                }
            }

            // An Rh-negative unit needs at least one Rh confirmation test; any Rh result that
            // differs from the unit label disables it.
            if (bloodUnit.BloodUnitMedia.AboRh.RH == RH.Negative && rhtest.Length == 0)
            {
                return StrRes.InfoMsg.Common.UnitEXMDisabledNoABORhConfirm().ResString;
            }

            // Rh-positive units with no Rh rows skip this loop and still pass; every Rh row that
            // does exist must match the label.
            foreach (DataRow rh in rhtest)
            {
                if (bloodUnit.BloodUnitMedia.AboRh.RH != AboRh.GetRHFromCode(rh["TestResultId"].ToString()))
                {
                    return  StrRes.InfoMsg.Common.UnitEXMDisabledRhConfirmNoMatch().ResString;
                }
            }

            // The flag is set only on this path, after every check has passed.
            this._bloodUnitEligibleForEXM = true;
            return StrRes.InfoMsg.Common.UnitEXMEnabled().ResString;
        }

        /// <summary>
        /// Returns the side-effect flag, so the result is true only when DetermineUnitEXM reached
        /// its final enabled return.
        /// </summary>
        public bool GetUnitEXMStatus(BloodUnit bloodUnit)
        {
            DetermineUnitEXM(bloodUnit);
            return this._bloodUnitEligibleForEXM;
        }

        /// <summary>
        /// Evaluation stops at the first false term, so GetSpecimen is only called when the order
        /// has an identified specimen; the specimen must also be stored (not new), not marked
        /// unacceptable and marked maintainable.
        /// </summary>
        public bool ValidSpecimenExists()
        {
            return (this._orderedComponent.SpecimenIdentified && !this._orderedComponent.GetSpecimen().IsNew && !this._orderedComponent.GetSpecimen().UnacceptableSpecimenIndicator && this._orderedComponent.GetSpecimen().MaintainableSpecimenIndicator);
        }

        /// <summary>
        /// Lists candidate units for the ordered class, optionally narrowed by unit ID and product
        /// code, then removes units the patient cannot receive. Filtering records removal reasons
        /// in ValidationMessages, which is not cleared here, so messages build up across calls.
        /// </summary>
        public DataTable GetCompatibleUnitsForDisplay(string unitId, string productCode)
        {
            // The ordered component's class picks the query; classes with no case here leave
            // dtUnits as an empty table with no columns, and the filter block below is skipped.
            ComponentClass ocClassType = (ComponentClass)this._orderedComponent.ComponentOrdered.BloodComponentClassId;

            DataTable dtUnits = new DataTable();

            switch (ocClassType)
            {
                case ComponentClass.WholeBlood:
                    dtUnits = DAL.PatientUnitSelection.GetCompatibleWholeBloodUnits(this._patient.AboRh.Abo.ToString(), this._patient.AboRh.RHFactorCode, this._patient.PatientGuid,
                        this._orderedComponent.DivisionCode, unitId, productCode);
                    // Whole-blood orders also list plasma-class units, merged into the whole-blood
                    // table's schema.
                    dtUnits = GetOtherUnits(true, dtUnits, unitId, productCode);
                    break;
                case ComponentClass.Plasma:
                    dtUnits = DAL.PatientUnitSelection.GetCompatibleNonWholeBloodNonPlasmaUnits(this._patient.AboRh.Abo.ToString(), this._patient.AboRh.RHFactorCode,
                        ComponentClass.Plasma, this._orderedComponent.DivisionCode, unitId, productCode);
                    // Plasma orders add whole-blood units only outside an emergency issue.
                    if (!_isEmergencyIssue)
                        dtUnits = GetOtherUnits(false, dtUnits, unitId, productCode);
                    break;
                case ComponentClass.FFP:
                    dtUnits = DAL.PatientUnitSelection.GetCompatibleFFPUnits(this._patient.AboRh.Abo.ToString(), this._orderedComponent.DivisionCode, unitId, productCode);
                    break;
                case ComponentClass.CRYO:
                    dtUnits = DAL.PatientUnitSelection.GetCompatibleCryoUnits(this._patient.AboRh.Abo.ToString(), this._orderedComponent.DivisionCode, unitId, productCode);
                    break;
                case ComponentClass.RBC:
                    dtUnits = DAL.PatientUnitSelection.GetCompatibleOtherBloodUnits(this._orderedComponent.DivisionCode, unitId, productCode);
                    // RBC and platelet orders add RBC-contaminated units of the same class, with
                    // the result taking the contaminated table's schema.
                    dtUnits = this.AddContaminatedNonRBCNonWBUnits(dtUnits, ComponentClass.RBC, unitId, productCode);
                    break;
                case ComponentClass.Platelet:
                    dtUnits = DAL.PatientUnitSelection.GetCompatiblePlateletBloodUnits(this._orderedComponent.DivisionCode, unitId, productCode);
                    dtUnits = this.AddContaminatedNonRBCNonWBUnits(dtUnits, ComponentClass.Platelet, unitId, productCode);
                    break;
            }

            if (dtUnits != null && dtUnits.Rows.Count > 0)
            {
                // All units ordered for this patient, loaded once and compared against every
                // candidate row below.
                DataTable dtAlreadyOrdered = OrderedUnit.GetOrderedUnitsForPatient(this._patient.PatientGuid);

                ArrayList removeRowList = new ArrayList();

                foreach (DataRow dr in dtUnits.Rows)
                {
                    // The crossmatch lookup runs for every row before any other test, so it costs
                    // one data-layer call per candidate and may add a BR313 message even for rows
                    // removed for another reason.
                    bool crossMatchCheck = AlreadyCrossMatched((Guid)dr["BloodUnitGuid"], (string)dr["EyeReadableUnitId"]);
                    UnitStatusCode unitStatus = Utility.GetUnitStatusCodeFromString((string)dr["UnitStatusCode"]);
                    Guid directedPatientGuid = Guid.Empty;

                    // Only some queries return a DirectedPatientGuid column, and a null value
                    // means the unit is not directed; both cases leave Guid.Empty, which the
                    // restriction check treats as unrestricted.
                    if (dr.Table.Columns.Contains("DirectedPatientGuid")
                        && dr["DirectedPatientGuid"] != System.DBNull.Value)
                    {
                        directedPatientGuid = (Guid)dr["DirectedPatientGuid"];
                    }

                    // Available or Outdated units already ordered for this patient are removed and
                    // skip the later checks through continue.
                    if (unitStatus == UnitStatusCode.Available || unitStatus == UnitStatusCode.Outdated)
                    {
                        bool removeRow = false;

                        foreach (DataRow orderedRow in dtAlreadyOrdered.Rows)
                        {
                            if ((Guid)orderedRow["BloodUnitGuid"] == (Guid)dr["BloodUnitGuid"])
                            {
                                removeRow = true;
                                removeRowList.Add(dr);
                                break;
                            }
                        }

                        if (removeRow)
                            continue;
                    }

                    // The non-short-circuit | makes the restriction check run, and possibly add
                    // its message, even when the unit is already crossmatched.
                    if (IsRestrictedForDifferentPatient((string)dr["EyeReadableUnitId"], directedPatientGuid) | crossMatchCheck)
                    {
                        removeRowList.Add(dr);
                    }
                    else if (_isEmergencyIssue)
                    {
                        int bloodCompClassId = (int)dr["ComponentClassId"];
                        ABO bloodTypeCode = Utility.GetAboFromString(dr["BloodTypeCode"].ToString());

                        if (bloodCompClassId == (int)ComponentClass.Plasma
                            && bloodTypeCode != ABO.O)
                        {
                            removeRowList.Add(dr);
                        }
                        else if (bloodCompClassId == (int)ComponentClass.FFP
                            && bloodTypeCode != ABO.AB)
                        {
                            removeRowList.Add(dr);
                        }
                    }
                }

               
                // Rows are removed after the loop because removing rows from a table while
                // enumerating its Rows with foreach throws.
                foreach (DataRow dr in removeRowList)
                {
                    dtUnits.Rows.Remove(dr);
                }
            }
            
            return dtUnits;
        }

        /// <summary>
        /// Merges the two tables into the contaminated one. If it is empty the original table is
        /// returned untouched; if the original is empty the contaminated table is returned;
        /// otherwise each original row is copied in.
        /// </summary>
        private DataTable AddContaminatedNonRBCNonWBUnits(DataTable dtNonContaminatedUnits, ComponentClass componentClassId, string unitId, string productCode)
        {
            DataTable dtContaminated = null;
            dtContaminated = DAL.PatientUnitSelection.GetCompatibleNonWholeBloodNonPlasmaUnits(this._patient.AboRh.Abo.ToString(), this._patient.AboRh.RHFactorCode,
                componentClassId, this._orderedComponent.DivisionCode, unitId, productCode);

            if (dtContaminated.Rows.Count == 0)
                return dtNonContaminatedUnits;

            if (dtNonContaminatedUnits.Rows.Count == 0)
                return dtContaminated;

            // Only columns present in both tables are copied; columns missing from the original
            // stay at their defaults in the new row.
            for (int i = 0; i < dtNonContaminatedUnits.Rows.Count; i++)
            {
                DataRow newRow = dtContaminated.NewRow();
                foreach (DataColumn dc in newRow.Table.Columns)
                {
                    if (dtNonContaminatedUnits.Columns.Contains(dc.ColumnName))
                        newRow[dc.ColumnName] = dtNonContaminatedUnits.Rows[i][dc.ColumnName];
                }

                dtContaminated.Rows.Add(newRow);
            }

            return dtContaminated;
        }

        /// <summary>
        /// With wb true plasma-class units are fetched, otherwise whole-blood units. Unlike the
        /// contaminated merge, rows are added to dtUnits, so its schema wins. For example 4
        /// whole-blood rows plus 2 plasma rows give 6 rows in the whole-blood layout.
        /// </summary>
        private DataTable GetOtherUnits(bool wb, DataTable dtUnits, string unitId, string productCode)
        {
            DataTable dtOtherUnits = null;

            if (wb)
                dtOtherUnits = DAL.PatientUnitSelection.GetCompatibleNonWholeBloodNonPlasmaUnits(this._patient.AboRh.Abo.ToString(), this._patient.AboRh.RHFactorCode,
                    ComponentClass.Plasma, this._orderedComponent.DivisionCode, unitId, productCode);
            else
                dtOtherUnits = DAL.PatientUnitSelection.GetCompatibleWholeBloodUnits(this._patient.AboRh.Abo.ToString(), this._patient.AboRh.RHFactorCode, this._patient.PatientGuid,
                    this._orderedComponent.DivisionCode, unitId, productCode);

            // An empty second result leaves the first table as it is, and an empty first table is
            // replaced by the second table with the second table's schema.
            if (dtOtherUnits.Rows.Count == 0)
                return dtUnits;

            if (dtUnits.Rows.Count == 0)
                return dtOtherUnits;

            for (int i = 0; i < dtOtherUnits.Rows.Count; i++)
            {
                DataRow newRow = dtUnits.NewRow();
                foreach (DataColumn dc in newRow.Table.Columns)
                {
                    if (dtOtherUnits.Columns.Contains(dc.ColumnName))
                        newRow[dc.ColumnName] = dtOtherUnits.Rows[i][dc.ColumnName];
                }

                dtUnits.Rows.Add(newRow);
            }

            return dtUnits;
        }

        /// <summary>
        /// Asks the finance data layer about the unit; when it is listed, a non-overridable BR345
        /// message is added and true is returned.
        /// </summary>
        public bool IsOnPendingOutgoingShipmentList(BloodUnit bu)
        {
            if (DAL.BloodUnitFinance.IsBloodUnitOnPendingOutgoingShipmentList(bu.BloodUnitGuid))
            {
                string stringReason = StrRes.ValidMsg.UC003.BR345OutgoingShipment().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.IsOnPendingOutgoingShipmentList, false, stringReason));

                return true;
            }
            return false;
        }

        private bool IsRestrictedForDifferentPatient(string eyeReadableUnitID, Guid directedPatientGuid)
        {
            // A unit counts as restricted only when it names a directed patient who is not this
            // patient; Guid.Empty means no direction and passes.
            if (directedPatientGuid != Guid.Empty && directedPatientGuid != this._patient.PatientGuid)
            {
                string stringReason = StrRes.ValidMsg.UC003.BR346UnitRestricted().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(eyeReadableUnitID, UC03UnitSelectErrorMessages.IsDirected, false, stringReason));
                return true;
            }
            return false;
        }
        /// <summary>
        /// True only for RBC-contaminated units that are neither plasma nor whole blood, which are
        /// the units DetermineUnitEXM and ValidateUnit send to the TT302 check in their default
        /// branch.
        /// </summary>
        public bool DisplayOptionalCrossmatch(BloodUnit bloodUnit)
        {
            if ((bloodUnit.BloodComponentClassId != (int)ComponentClass.Plasma) && (bloodUnit.BloodComponentClassId != (int)ComponentClass.WholeBlood) && bloodUnit.BloodUnitMedia.ContaminatedWithRBC)
            {
                return true;
            }

            return false;

        }
        /// <summary>
        /// Whole blood must match the patient's ABO group while either Rh is accepted. A patient of
        /// group A accepts "A POS" or "A NEG" but gets a message for "O POS". Any other patient ABO
        /// adds the message whatever the unit. Returns the reason, or an empty string when
        /// compatible.
        /// </summary>
        public string ValidateWholeBloodTT301(BloodUnit bu)
        {
            string stringReason = string.Empty;

            // The unit's ABO/Rh text is upper-cased so the literal comparisons below do not depend
            // on case.
            string UnitABORh = bu.BloodUnitMedia.AboRh.AboRHText.ToUpper();

            switch (this._patient.AboRh.Abo)
            {
                case ABO.O:
                    if ((UnitABORh != "O POS") && (UnitABORh != "O NEG"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                case ABO.A:
                    if ((UnitABORh != "A POS") && (UnitABORh != "A NEG"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                case ABO.B:
                    if ((UnitABORh != "B POS") && (UnitABORh != "B NEG"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                case ABO.AB:
                    if ((UnitABORh != "AB POS") && (UnitABORh != "AB NEG"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                // Patient ABO values without a case here, such as an unknown group, always add the
                // message.
                default:
                    stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    break;
            }

            return stringReason;

        }
        /// <summary>
        /// Compatibility is decided on the patient's full upper-cased ABO/Rh text; Rh is ignored,
        /// and the "POOLED" forms count for the matching groups.
        /// </summary>
        public void ValidateNonWholeBloodNonPlasmaTT302(BloodUnit bu)
        {
            string stringReason = string.Empty;

            string UnitABORh = bu.BloodUnitMedia.AboRh.AboRHText.ToUpper();

            // For example a patient "A NEG" accepts "A POS", "O NEG", "A POOLED" or "O POOLED",
            // while "B POS" adds the overridable BR310 message.
            switch (this._patient.AboRh.AboRHText.ToUpper())
            {
                case "O POS":
                case "O NEG":
                    if ((UnitABORh != "O POS") && (UnitABORh != "O NEG") && (UnitABORh != "O POOLED"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                case "A POS":
                case "A NEG":
                    if ((UnitABORh != "A POS") && (UnitABORh != "A NEG") && (UnitABORh != "O POS") && (UnitABORh != "O NEG") && (UnitABORh != "A POOLED") && (UnitABORh != "O POOLED"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                case "B POS":
                case "B NEG":
                    if ((UnitABORh != "B POS") && (UnitABORh != "B NEG") && (UnitABORh != "O POS") && (UnitABORh != "O NEG") && (UnitABORh != "B POOLED") && (UnitABORh != "O POOLED"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                // Patients "AB POS" or "AB NEG" accept every group A, B, AB and O unit, whole or
                // pooled.
                case "AB POS":
                case "AB NEG":
                    if ((UnitABORh != "AB POS") && (UnitABORh != "AB NEG") && (UnitABORh != "A POS") && (UnitABORh != "A NEG") && (UnitABORh != "B POS") && (UnitABORh != "B NEG") && (UnitABORh != "O POS") && (UnitABORh != "O NEG") && (UnitABORh != "AB POOLED") && (UnitABORh != "O POOLED") && (UnitABORh != "B POOLED") && (UnitABORh != "A POOLED"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                // "I POS" and "I NEG" patients accept only group O units, and the reason text is
                // UnitNotCompatible rather than BR310Override.
                case "I POS":
                case "I NEG":
                    if ((UnitABORh != "O POS") && (UnitABORh != "O NEG") && (UnitABORh != "O POOLED"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.UnitNotCompatible().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                case "A INC":
                    if ((UnitABORh != "A POS") && (UnitABORh != "A NEG") && (UnitABORh != "O POS") && (UnitABORh != "O NEG") && (UnitABORh != "A POOLED") && (UnitABORh != "O POOLED"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                case "B INC":
                    if ((UnitABORh != "B POS") && (UnitABORh != "B NEG") && (UnitABORh != "O POS") && (UnitABORh != "O NEG") && (UnitABORh != "B POOLED") && (UnitABORh != "O POOLED"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                case "AB INC":
                    if ((UnitABORh != "AB POS") && (UnitABORh != "AB NEG") && (UnitABORh != "A POS") && (UnitABORh != "A NEG") && (UnitABORh != "B POS") && (UnitABORh != "B NEG") && (UnitABORh != "O POS") && (UnitABORh != "O NEG") && (UnitABORh != "AB POOLED") && (UnitABORh != "O POOLED") && (UnitABORh != "B POOLED") && (UnitABORh != "A POOLED"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                // "O INC" is the only case here that uses the non-override message type and the
                // plain BR310 reason.
                case "O INC":
                    if ((UnitABORh != "O POS") && (UnitABORh != "O NEG") && (UnitABORh != "O POOLED"))
                    {

                        stringReason = StrRes.ValidMsg.UC003.BR310().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationNoOverride, false, stringReason));
                    }

                    break;

                case "I INC":
                    if ((UnitABORh != "O POS") && (UnitABORh != "O NEG") && (UnitABORh != "O POOLED"))
                    {

                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                // Patient texts with no case here accept only group O units.
                default:
                    if ((UnitABORh != "O POS") && (UnitABORh != "O NEG") && (UnitABORh != "O POOLED"))
                    {

                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;
            }
        }

        /// <summary>
        /// Plasma-only units are compared by ABO group alone. A patient "O" accepts O, A, B, AB or
        /// "MX"; "A" accepts A, AB or MX; "B" accepts B, AB or MX; "AB", "I" and any other value
        /// accept only AB or MX.
        /// </summary>
        public void ValidatePlasmaOnlyTT303A(BloodUnit bu)
        {
            string stringReason = string.Empty;
            // Abo.ToString() gives the enum member name, so the literals below are compared
            // against enum names in upper case.
            string unitABORh = bu.BloodUnitMedia.AboRh.Abo.ToString().ToUpper();

            switch (this._patient.AboRh.Abo.ToString().ToUpper())
            {
                case "O":
                    if ((unitABORh != "O") && (unitABORh != "A") && (unitABORh != "B") && (unitABORh != "AB") && (unitABORh != "MX"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.UnitNotCompatible().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                case "A":
                    if ((unitABORh != "A") && (unitABORh != "AB") && (unitABORh != "MX"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.UnitNotCompatible().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                case "B":
                    if ((unitABORh != "B") && (unitABORh != "AB") && (unitABORh != "MX"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310Override().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                case "AB":
                    if ((unitABORh != "AB") && (unitABORh != "MX"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;
                // "I" and the default share the AB-or-MX rule and the BR310 reason.
                case "I":
                    if ((unitABORh != "AB") && (unitABORh != "MX"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;

                default:
                    if ((unitABORh != "AB") && (unitABORh != "MX"))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR310().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
                    }

                    break;
            }
        }

        /// <summary>
        /// The patient's group plays no part here: any unit whose ABO name is O, A, B, AB or MX
        /// passes, and every other value adds the UnitNotCompatible message.
        /// </summary>
        public void ValidatePlasmaOnlyTT303B(BloodUnit bu)
        {
            string stringReason = string.Empty;
            string unitABORh = bu.BloodUnitMedia.AboRh.Abo.ToString().ToUpper();

            if ((unitABORh != "O") && (unitABORh != "A") && (unitABORh != "B") && (unitABORh != "AB") && (unitABORh != "MX"))
            {
                    stringReason = StrRes.ValidMsg.UC003.UnitNotCompatible().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NWBNonPlasmaTT302ValidationOverride, false, stringReason));
            }
        }

        /// <summary>
        /// Checks run in a fixed order. Blocking failures return false at once; the rest add
        /// messages and the method continues. The result is true only when no message of any kind
        /// was added, so messages built with an override flag also make it false.
        /// </summary>
        public bool ValidateUnit(BloodUnit bu, DateTime dateTimeSelected)
        {
            // The shared list is cleared at the start, so messages from earlier units or from
            // GetCompatibleUnitsForDisplay do not carry into this result.
            _validationMessages.Clear();
            string stringReason = string.Empty;
            ComponentClass ocClassType = (ComponentClass)this._orderedComponent.ComponentOrdered.BloodComponentClassId;

            // These unit statuses end validation immediately, with the status text placed into the
            // BadStatus reason.
            if (bu.BloodUnitStatus.UnitStatusCode == UnitStatusCode.Discarded
                || bu.BloodUnitStatus.UnitStatusCode == UnitStatusCode.InProcess
                || bu.BloodUnitStatus.UnitStatusCode == UnitStatusCode.TemporaryEmergency
                || bu.BloodUnitStatus.UnitStatusCode == UnitStatusCode.OutSideAgencyComp
                || bu.BloodUnitStatus.UnitStatusCode == UnitStatusCode.Unsuitable)
            {
                stringReason = StrRes.ValidMsg.UC003.BadStatus(Utility.GetUnitStatusTextFromEnum(bu.BloodUnitStatus.UnitStatusCode)).ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BadStatus, false, stringReason));
                return false;
            }
            // The chain below stops at the first failure: not in the blood bank, a class mapping
            // or assignability failure, not eligible for emergency issue, or a failed ABO/Rh
            // confirmation at a full-service division.
            if (bu.BloodUnitStatus.UnitStatusCode == UnitStatusCode.NotInBloodBank)
            {
                stringReason = StrRes.ValidMsg.UC003.BR344NotInBloodBank().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NotInBloodBank, false, stringReason));
                return false;
            }
            else if (!this.ValidateComponentClassSelection((int)ocClassType, bu.BloodComponentClassId) || !bu.IsAssignable)
            {
                stringReason = StrRes.ValidMsg.UC003.BR333InvalidProductType().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.Invalid, false, stringReason));
                return false;
            }
            else if (_isEmergencyIssue && !bu.EligibleForEmergencyIssue((this._patient.ABORhSource == ABORhSource.Neonatal || this._patient.ABORhSource == ABORhSource.Donor || (this._orderedComponent.SpecimenIdentified && this._orderedComponent.GetSpecimen().RepeatABORhTestsMatch == TypingTestResults.Discrepancy)), (this._orderedComponent.SpecimenIdentified && this._orderedComponent.GetSpecimen().ABORhTested)))
            {
                stringReason = StrRes.ValidMsg.UC003.MustEmergencyIssue().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR113MustIssueEmergency, false, stringReason));
                return false;
            }
            else if (_isFullService && bu.ABORhConfirmationRequired && !ValidateABORhConfirmation(bu))
            {
                return false;
            }
            else if (bu.BloodUnitStatus.UnitStatusCode == UnitStatusCode.Available || bu.BloodUnitStatus.UnitStatusCode == UnitStatusCode.Outdated)
            {
                // An Available or Outdated unit that already has an ordered-unit row for this
                // patient is rejected as already selected for this patient.
                DataTable dtCrossmatchedOrders = OrderedUnit.GetOrderedUnit(bu.BloodUnitGuid, this.OrderedComponent.DivisionCode);
                DataRow[] drAlreadyOrdered = dtCrossmatchedOrders.Select("PatientGuid = '" + _patient.PatientGuid.ToString() + "'");

                if (drAlreadyOrdered.Length > 0)
                {
                    stringReason = StrRes.ValidMsg.UC003.AlreadySelectedForThisPatient().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.AlreadySelectedForThisPatient, false, stringReason));
                    return false;
                }
                else
                {
                    stringReason = StrRes.ValidMsg.UC003.BR328AssignedToAnotherPatient().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR317RestrictedByAnotherPatient, true, stringReason));
                }
            }

            // A unit from another division adds a BR344 message but validation continues, so later
            // messages may join it.
            if (bu.DivisionCode.Trim() != this._orderedComponent.DivisionCode.Trim())
            {
                stringReason = StrRes.ValidMsg.UC003.BR344NotInBloodBank().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NotInBloodBank, false, stringReason));
            }
            // These four checks each add their own message when they fail and end validation; the
            // order decides which single blocking message the caller sees.
            if (AlreadyCrossMatched(bu.BloodUnitGuid, bu.EyeReadableUnitId))
                return false;

            if (QuarantinedUnit(bu))
                return false;

            if (IsOnPendingOutgoingShipmentList(bu))
                return false;

            // The restriction check dereferences DirectedPatient here to read its PatientGuid.
            if (IsRestrictedForDifferentPatient(bu.EyeReadableUnitId, bu.DirectedPatient.PatientGuid))
                return false;

            // An existing incompatible crossmatch for this patient and unit adds an overridable
            // message; the return value is not used.
            IncompatibleCrossmatchResultsExist(bu);

            // Antigen and antibody requirements apply only to units with antigen typing enabled
            // and a non-autologous donation type.
            if (bu.AntigenTypingEnabled)
            {
                //only check requirements against non-autologous unit   
                if (!bu.DonationType.IsAutologous)
                    ValidateAntibodyAntigenRequirementsMet(bu);
            }

            // The ABO check follows the unit's own class; RBC-contaminated units of other classes
            // take the TT302 rules, and uncontaminated ones get no ABO check here.
            switch ((ComponentClass)bu.BloodComponentClassId)
            {
                case ComponentClass.WholeBlood:
                    ValidateWholeBloodTT301(bu);
                    break;
                case ComponentClass.Plasma:
                    ValidateNonWholeBloodNonPlasmaTT302(bu);
                    break;
                case ComponentClass.FFP:
                    this.ValidatePlasmaOnlyTT303A(bu);
                    break;
                case ComponentClass.CRYO:
                    this.ValidatePlasmaOnlyTT303B(bu);
                    break;
                default:
                    if (bu.BloodUnitMedia.ContaminatedWithRBC)
                        ValidateNonWholeBloodNonPlasmaTT302(bu);
                    break;
            }

            // Expiry is judged against the selection time passed in, not the current clock.
            ExpiredUnit(bu, dateTimeSelected);

            ValidateUnitRhRequirement(bu);

            #region TT 304

            // TT 304 reads only active component-requirement rows from the patient's transfusion
            // requirements.
            DataTable dtPatientTransfusionReqs = this._patient.TransfusionRequirements;

            //CR stands for component requirements, while CI stands for component instructions.
            DataRow[] dr = dtPatientTransfusionReqs.Select("TransfusionRequirementCategoryCode = 'CR' AND RecordStatusCode = 'A'");

            bool irCells = false;
            bool waRBC = false;
            bool waPLT = false;
            bool rleRBC = false;
            bool rleRBCWithDefault = false;
            bool rleRBCWithSickleCell = false;

            // With zero requirement rows the loop body never runs, so neither the single
            // requirement checks nor the combined sickle-cell/CMV check happen.
            int requirementCount = dr.GetLength(0);

            for (int i = 0; i < requirementCount; i++)
            {
                DataRow currentrow = dr[i];
                // The cast needs the column to hold byte values. The flags make each requirement
                // check run once even when the patient has the same requirement on several rows.
                switch ((byte)currentrow["ComponentRequirementId"])
                {
                    //CPD = 1, //Irradiate Cells
                    //RLE = 2, //Leukoreduced
                    //WWP = 3, //Washed Red Cells
                    //WPP = 4, //Washed Platelets
                    //CMV = 5, //CMV Negative
                    //SCD = 6, //Sickle Cell Negative

                    case 1:
                        if (!irCells)
                        {
                            ValidateTT304TRsIrradiateCells(bu);
                            irCells = true;
                        }
                        break;
                    case 3:
                        if (!waRBC)
                        {
                            ValidateTT304TRsWashedRBC(bu);
                            waRBC = true;
                        }
                        break;
                    case 4:
                        if (!waPLT)
                        {
                            ValidateTT304TRsWashedPLT(bu);
                            waPLT = true;
                        }
                        break;
                    case 2:
                        if (!rleRBC)
                        {
                            ValidateTT304TRsLeukoReduced(bu);
                            rleRBC = true;
                        }
                        break;
                    case 6:
                        rleRBCWithSickleCell = true;
                        break;
                    case 5:
                        rleRBCWithDefault = true;
                        break;
                }

                // The sickle-cell and CMV flags are only collected inside the loop; the combined
                // check runs after the last row so that both flags are known. For rows with ids 6,
                // 1, 5, irradiation is checked at the second row and the combined check runs at
                // the third with both flags true.
                if (i == ((requirementCount) - 1))
                {
                    if (rleRBCWithSickleCell || rleRBCWithDefault)
                    {
                        ValidateTT304TRsSCAndCMVNeg(bu, rleRBCWithDefault, rleRBCWithSickleCell);
                    }
                }
            }

            #endregion

            #region TT 305

            //don't validate for autologous units
            if (!bu.DonationType.IsAutologous)
            {
                // A directed unit needs every autologous unit for the patient already chosen; the
                // candidate itself counts as chosen.
                if (bu.DonationType.IsDirected)
                {
                    if (!this._selectedUnits.AllAutologousUnitsChosen(bu.BloodUnitGuid))
                    {
                        stringReason = StrRes.ValidMsg.UC003.BR334RestrictiveUnits().ResString;
                        _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR318AutologousOrDirectedUnitsNotChosen, true, stringReason));
                    }
                }
                else
                {
                    // A non-directed donation that still names a directed patient needs every
                    // directed and autologous unit chosen.
                    if (bu.DirectedPatient != null && bu.DirectedPatient.PatientGuid != Guid.Empty)
                    {
                        if (!this._selectedUnits.AllDirectedUnitsChosen(bu.BloodUnitGuid) || !this._selectedUnits.AllAutologousUnitsChosen(bu.BloodUnitGuid))
                        {
                            stringReason = StrRes.ValidMsg.UC003.BR334RestrictiveUnits().ResString;
                            _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR318AutologousOrDirectedUnitsNotChosen, true, stringReason));
                        }
                    }
                    else
                    {
                        // Any other unit needs every restricted, directed and autologous unit
                        // chosen; empty lists count as fully chosen.
                        if (!this._selectedUnits.AllRestrictedUnitsChosen(bu.BloodUnitGuid) || !this._selectedUnits.AllDirectedUnitsChosen(bu.BloodUnitGuid) || !this._selectedUnits.AllAutologousUnitsChosen(bu.BloodUnitGuid))
                        {
                            stringReason = StrRes.ValidMsg.UC003.BR334RestrictiveUnits().ResString;
                            _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR318AutologousOrDirectedUnitsNotChosen, true, stringReason));
                        }
                    }
                }
            }

            #endregion

            #region TT 310

            // we don't validate unless this is not an emergency issue and crossmatch required
            if (!_isEmergencyIssue && this._orderedComponent.SpecimenRequiredIndicator)
            {
                // Outside an emergency issue, orders that need a specimen must have an identified
                // specimen with an ABO/Rh test; lacking either adds an overridable BR311 message.
                if (!this._orderedComponent.SpecimenIdentified || !this._orderedComponent.GetSpecimen().ABORhTested)
                {
                    stringReason = StrRes.ValidMsg.UC003.BR311NoABORhResults().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR311RequiresABORhResults, true, stringReason));
                }
            }
            #endregion

            #region EoR TT 301

            // Biohazardous units get an overridable warning but remain selectable.
            if (bu.BloodUnitStatus.BiohazardousWarningIndicator)
            {
                stringReason = StrRes.ValidMsg.UC003.BR339BiohazardousWarningIndicator().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR338IndicatorSet, true, stringReason));
            }

            #endregion

            #region EoR TT 312

            // Frozen units get an overridable BR312 message; the boolean result is not used here.
            IsFrozenUnit(bu);

            #endregion

            #region EoR TT 325

            // FFP on an order that needs no specimen, for a patient with a justified ABO/Rh, gets
            // an overridable BR352 message.
            if (bu.BloodComponentClassId == (int)ComponentClass.FFP && !this._orderedComponent.SpecimenRequiredIndicator && this._patient.JustifiedAboRH)
            {
                stringReason = StrRes.ValidMsg.UC003.BR352JustifiedABORh().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR352JustifiedAboRh, true, stringReason));
            }

            #endregion

            return (this._validationMessages.Count == 0);
        }

        /// <summary>
        /// One data-layer query per call; any returned row means this patient already has the unit
        /// crossmatched, and a blocking BR313 message is added.
        /// </summary>
        private bool AlreadyCrossMatched(Guid bloodUnitGuid, string eyeReadableUnitID)
        {
            bool isAlreadyCrossMatched = (DAL.OrderedUnit.CheckIsAlreadyCrossMatched(bloodUnitGuid, this._orderedComponent.DivisionCode, this._patient.PatientGuid).Rows.Count > 0);
            if (isAlreadyCrossMatched)
            {
                string stringReason = StrRes.ValidMsg.UC003.BR313AlreadySelected().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(eyeReadableUnitID, UC03UnitSelectErrorMessages.BR313AlreadySelected, false, stringReason));
            }

            return isAlreadyCrossMatched;
        }

        /// <summary>
        /// Adds a blocking message for a quarantined unit and returns the unit's quarantine
        /// indicator.
        /// </summary>
        public bool QuarantinedUnit(BloodUnit bu)
        {
            if (bu.BloodUnitStatus.QuarantineIndicator)
            {
                string stringReason = StrRes.ValidMsg.UC003.BR343UnitQuarantined().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR343UnitInQuarantine, false, stringReason));
            }

            return bu.BloodUnitStatus.QuarantineIndicator;
        }

        /// <summary>
        /// A unit counts as expired when its expiration is at or before the selection time, so
        /// expiry equal to the selected time is already expired. Users who may use expired units
        /// get the overridable form; others get the blocking form.
        /// </summary>
        public bool ExpiredUnit(BloodUnit bu, DateTime dateTimeSelected)
        {
            bool unitExpired = (bu.BloodUnitMedia.UnitExpirationDate <= dateTimeSelected);

            if (unitExpired)
            {
                if (HasAuthorityToIssueExpiredUnits())
                {
                    string stringReason = StrRes.ValidMsg.UC003.BR319UnitExpiredOverride().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR319UnitExpiredOverride, true, stringReason));
                }
                else
                {
                    string stringReason = StrRes.ValidMsg.UC003.BR319UnitExpired().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR319UnitExpired, false, stringReason));
                }
            }

            return unitExpired;
        }

        /// <summary>
        /// Compares trimmed division codes; on a mismatch it adds a blocking BR319 message and
        /// returns false.
        /// </summary>
        public bool InSameDivision(BloodUnit bu)
        {
            if (bu.DivisionCode.Trim() != this.OrderedComponent.DivisionCode.Trim())
            {
                string stringReason = StrRes.ValidMsg.UC003.BR319UnitNotInSameDivision().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR319UnitNotInSameDivision, false, stringReason));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The patient object compares its antigen and antibody needs with the unit and returns one
        /// message object per problem, each turned into a selection message here.
        /// </summary>
        public void ValidateAntibodyAntigenRequirementsMet(BloodUnit bu)
        {
            string stringReason = string.Empty;
            ArrayList antigenNegativeMessageArray = this._patient.ValidateAntibodyAntigenRequirementsMet(bu);

            foreach (AntigenNegativeMessage anm in antigenNegativeMessageArray)
            {
                // An untested antigen on the unit produces an overridable message whether or not
                // the user has override rights.
                if (!anm.Tested)
                {
                    stringReason = StrRes.ValidMsg.UC003.BR315UnitNotTyped(anm.AntigenName).ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR315PatientAntigenReqAgainstUntypedUnit, true, stringReason));
                }
                else
                {
                    // With override rights the message names either the antigen or, when an
                    // antibody name is present, the antibody, together with the unit ID and
                    // product name.
                    if (HasAuthorityToIssueAntigenPositiveOrUntypedRBCs())
                    {
                        if (anm.AntibodyName == string.Empty)
                        {
                            stringReason = StrRes.ValidMsg.UC003.BR306AntigenOverride(anm.AntigenName, (bu.EyeReadableUnitId + ", " + bu.ProductName)).ResString;
                            _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.AntigenOverride, true, stringReason));
                        }
                        else
                        {
                            stringReason = StrRes.ValidMsg.UC003.BR306AntibodyOverride(anm.AntibodyName, (bu.EyeReadableUnitId + ", " + bu.ProductName)).ResString;
                            _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.AntigenOverride, true, stringReason));
                        }
                    }
                    else
                    {
                        if (anm.AntibodyName == string.Empty)
                        {
                            // Without override rights the shared list is cleared first, which
                            // discards every message gathered so far, including earlier antigen
                            // messages in this loop; only the latest blocking antigen or antibody
                            // message and any later messages remain.
                            _validationMessages.Clear();
                            stringReason = StrRes.ValidMsg.UC003.BR306Antigen(anm.AntigenName, (bu.EyeReadableUnitId + ", " + bu.ProductName)).ResString;
                            _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NoAntigenOverride, false, stringReason));
                        }
                        else
                        {
                            _validationMessages.Clear();
                            stringReason = StrRes.ValidMsg.UC003.BR306Antibody(anm.AntibodyName, (bu.EyeReadableUnitId + ", " + bu.ProductName)).ResString;
                            _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.NoAntigenOverride, false, stringReason));
                        }
                    }
                }
            }

            antigenNegativeMessageArray = null;
        }

        /// <summary>
        /// Adds an overridable BR312 message for a frozen unit and returns whether the unit is
        /// frozen.
        /// </summary>
        public bool IsFrozenUnit(BloodUnit bu)
        {
            if (bu.IsFrozen)
            {
                string stringReason = StrRes.ValidMsg.UC003.BR312UnitFrozen().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR312Frozen, true, stringReason));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Confirmation is checked against the unit's own division; a mismatch adds a blocking
        /// BR316 message and returns false.
        /// </summary>
        private bool ValidateABORhConfirmation(BloodUnit bu)
        {
            if (bu.BloodUnitMedia.DoAboRHConfirmationsMatch(bu.DivisionCode))
            {
                return true;
            }

            string stringReason = StrRes.ValidMsg.UC003.BR316ABORhConfirmation().ResString;
            _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR316ABORhConfirmation, false, stringReason));
            return false;
        }

        /// <summary>
        /// The patient object decides whether the unit's Rh is acceptable; if not, an overridable
        /// BR321 message is added.
        /// </summary>
        public void ValidateUnitRhRequirement(BloodUnit bu)
        {
            if (!this._patient.IsUnitRhSatisfactory(bu))
            {
                string stringReason = StrRes.ValidMsg.UC003.BR321().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR321CheckUnitRH, true, stringReason));
            }
        }

        /// <summary>
        /// Looks up previous incompatible crossmatch results for this patient and unit; if any
        /// exist, an overridable BR323 message is added and true is returned.
        /// </summary>
        private bool IncompatibleCrossmatchResultsExist(BloodUnit bu)
        {
            if (OrderedUnit.IncompatibleCrossmatchResultsExist(this._patient.PatientGuid, bu.BloodUnitGuid))
            {
                string stringReason = StrRes.ValidMsg.UC003.BR323UnitIncompatible().ResString;
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR323Incompatible, true, stringReason));
                return true;
            }

            return false;
        }

        /// <summary>
        /// A requirement whose flag is false counts as satisfied, so with cmv true and sc false
        /// only the CMV-negative requirement is tested.
        /// </summary>
        public void ValidateTT304TRsSCAndCMVNeg(BloodUnit bu, bool cmv, bool sc)
        {
            string stringReason = string.Empty;
            bool cmvValid = false;
            bool scValid = false;

            // Checks to see if the bloodunit has requirements applied
            cmvValid = cmv ? bu.IsComponentRequirementSatisfied(ComponentRequirement.CMVNegative) : true;
            scValid = sc ? bu.IsComponentRequirementSatisfied(ComponentRequirement.SickleCellRemoval) : true;

            // Exactly one message is added: the combined one when both requirements fail,
            // otherwise the one that failed, each in override form when the user holds the
            // antigen-override function.
            if (((!scValid) && (!cmvValid)))
            {
                if (HasAuthorityToIssueAntigenPositiveOrUntypedRBCs())
                {
                    stringReason = StrRes.ValidMsg.UC003.BR332SickleCellAndCMVNegRequiredOverride().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.SCAndCMVNegRequiredOveride, true, stringReason));
                }
                else
                {
                    stringReason = StrRes.ValidMsg.UC003.BR332SickleCellAndCMVNegRequired().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.SCAndCMVNegRequired, false, stringReason));
                }
                return;
            }
            else if (!scValid)
            {
                if (HasAuthorityToIssueAntigenPositiveOrUntypedRBCs())
                {
                    stringReason = StrRes.ValidMsg.UC003.BR332SickleCellNegRequiredOverride().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.SCNegRequiredOverride, true, stringReason));
                }
                else
                {
                    stringReason = StrRes.ValidMsg.UC003.BR332SickleCellNegRequired().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.SCNegRequired, false, stringReason));
                }
                return;
            }
            else if (!cmvValid)
            {
                if (HasAuthorityToIssueAntigenPositiveOrUntypedRBCs())
                {
                    stringReason = StrRes.ValidMsg.UC003.BR332CMVNegRequiredOverride().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.CMVNegRequiredOverride, true, stringReason));
                }
                else
                {
                    stringReason = StrRes.ValidMsg.UC003.BR332CMVNegRequired().ResString;
                    _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.CMVNegRequired, false, stringReason));
                }
                return;
            }
        }

        /// <summary>
        /// Each TT304 single-requirement check adds an overridable BR314 message naming the unmet
        /// requirement when the unit does not satisfy it.
        /// </summary>
        public void ValidateTT304TRsLeukoReduced(BloodUnit bu)
        {
            if (!bu.IsComponentRequirementSatisfied(ComponentRequirement.LeukocyteReduced))
            {
                // The newline at the end of the reason separates the requirement texts when
                // several are shown together.
                string stringReason = StrRes.ValidMsg.UC003.BR314TransfusionRequirements("Leuko Reduced").ResString + "\n";
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR314TransfusionRequirements, true, stringReason));

            }
        }

        /// <summary>
        /// Platelet washing is checked against the WashedPlatelet requirement, while the reason
        /// text is the same "Washed" wording as for red cells.
        /// </summary>
        public void ValidateTT304TRsWashedPLT(BloodUnit bu)
        {
            if (!bu.IsComponentRequirementSatisfied(ComponentRequirement.WashedPlatelet))
            {
                string stringReason = StrRes.ValidMsg.UC003.BR314TransfusionRequirements("Washed").ResString + "\n";
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR314TransfusionRequirements, true, stringReason));
            }
        }

        public void ValidateTT304TRsWashedRBC(BloodUnit bu)
        {
            if (!bu.IsComponentRequirementSatisfied(ComponentRequirement.WashedRBCs))
            {
                string stringReason = StrRes.ValidMsg.UC003.BR314TransfusionRequirements("Washed").ResString + "\n";
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR314TransfusionRequirements, true, stringReason));
            }
        }

        /// <summary>
        /// The irradiation requirement is reported with the "Pre-treated to Prevent GVHD" wording.
        /// </summary>
        public void ValidateTT304TRsIrradiateCells(BloodUnit bu)
        {
            if (!bu.IsComponentRequirementSatisfied(ComponentRequirement.IrradiatedRBCs))
            {
                string stringReason = StrRes.ValidMsg.UC003.BR314TransfusionRequirements("Pre-treated to Prevent GVHD").ResString + "\n";
                _validationMessages.Add(new PatientUnitSelectionMessage(bu.EyeReadableUnitId, UC03UnitSelectErrorMessages.BR314TransfusionRequirements, true, stringReason));
            }
        }

        /// <summary>
        /// This object is never loaded from or saved to a DataRow; both base-class overrides throw
        /// on every call.
        /// </summary>
        public override DataRow LoadDataRowFromThis(DataRow dtRow)
        {
            throw new BusinessObjectException("This is not implemented and should not be called!");
        }

        protected override void LoadFromDataRow(DataRow dtRow)
        {
            throw new BusinessObjectException("This is not implemented and should not be called!");
        }

        /// <summary>
        /// A unit class is allowed when the mapping table has a row pairing the ordered class with
        /// the unit class. For ordered class 1 and unit class 2 the filter is
        /// "OrderedComponentClassId = 1 AND BloodComponentClassId = 2".
        /// </summary>
        private bool ValidateComponentClassSelection(int orderedComponentClass, int bloodUnitComponentClass)
        {
            // The mapping may be null here after construction, so it is reloaded from the cache
            // before filtering.
            if (this._dtComponentClassSelectionMapping == null)
            {
                this._dtComponentClassSelectionMapping = GlobalContext.Instance().CachedTablesReader.GetTable("ComponentClassSelectionMapping", "dbo.spGetComponentClassSelectionMapping");
            }


            string filter = "OrderedComponentClassId = " + orderedComponentClass;
            filter += " AND ";
            filter += "BloodComponentClassId = " + bloodUnitComponentClass;

            if (this._dtComponentClassSelectionMapping.Select(filter).Length > 0)
                return true;

            return false;
        }

        #endregion Methods

        #region "SelectedUnits Class"

        /// <summary>
        /// Holds the units chosen in this session, keyed by blood unit Guid, and the pending
        /// ordered-unit and comment rows built for them. It also sorts the patient's directed units
        /// into autologous, directed and restricted lists for the TT 305 checks.
        /// </summary>
        public class SelectedUnits : ICollection
        {
            int _alreadySelectedUnitsCrossmatchedSuccessfully;
            /// <summary>
            /// Selected units keyed by BloodUnitGuid with the BloodUnit as value; Hashtable.Add
            /// throws on a duplicate key, so one unit cannot be added twice.
            /// </summary>
            Hashtable _bloodUnitsSelected;
            PatientUnitSelection _patientUnitSelection;
            /// <summary>
            /// Pending ordered-unit rows created by AddUnit and removed by RemoveUnit; SaveUnits
            /// writes only these rows.
            /// </summary>
            DataTable _dtOrderedUnits;
            /// <summary>
            /// Staging table for comments on the unit being added; AddUnit clears it before
            /// validating, and AddOrderedUnitComments copies its rows onto the new ordered unit.
            /// </summary>
            DataTable _dtTempOrderedUnitComments;
            /// <summary>
            /// Comment rows already tied to pending ordered units through OrderedUnitGuid.
            /// </summary>
            DataTable _dtOrderedUnitComments;
            /// <summary>
            /// Unit Guid mapped to the Guid read from the unit's status object at selection time.
            /// </summary>
            Hashtable _lockedUnits;
            DataTable _dtDirectedBloodUnits;
            /// <summary>
            /// The three lists hold only units in the logon user's division and are filled before
            /// units already on this order are removed from the directed table.
            /// </summary>
            ArrayList _directedUnitsAvailableForSelection;
            ArrayList _autologousUnitsAvailableForSelection;
            ArrayList _restrictedUnitsAvailableForSelection;
            DataTable _dtAlreadySelectedUnits;

            #region "Events"

            /// <summary>
            /// Carries the unit and unit status Guids of a unit whose validation produced messages.
            /// </summary>
            public class SelectEventArgs : EventArgs
            {
                Guid _bloodUnitGuid;
                Guid _bloodUnitStatusGuid;

                public SelectEventArgs(Guid bloodUnitGuid, Guid bloodUnitStatusGuid)
                {
                    this._bloodUnitGuid = bloodUnitGuid;
                    this._bloodUnitStatusGuid = bloodUnitStatusGuid;
                }

                public Guid BloodUnitStatusGuid
                {
                    get { return this._bloodUnitStatusGuid; }
                }

                public Guid BloodUnitGuid
                {
                    get { return this._bloodUnitGuid; }
                }
            }

            /// <summary>
            /// Raised from AddUnit when ValidateUnit returns false, before the messages are checked
            /// again.
            /// </summary>
            public delegate void SelectMessagesEventHandler(object sender, SelectEventArgs e);
            public event SelectMessagesEventHandler SelectMessagesEvent;

            /// <summary>
            /// Nothing happens when no handler is attached; the args object is still created.
            /// </summary>
            protected virtual void SelectMessagesGenerated(Guid bloodUnitGuid, Guid bloodUnitStatusGuid)
            {
                SelectEventArgs se = new SelectEventArgs(bloodUnitGuid, bloodUnitStatusGuid);

                if (SelectMessagesEvent != null)
                {
                    SelectMessagesEvent(this, se);
                }
            }
            #endregion

            #region Constructor(s)

            /// <summary>
            /// Contructor will initialize a new empty collection.
            /// </summary>
            public SelectedUnits(PatientUnitSelection patientUnitSelection)
            {
                this._patientUnitSelection = patientUnitSelection;
                this._bloodUnitsSelected = new Hashtable();
                this._dtOrderedUnits = OrderedUnit.InitializeOrderedUnitTable();
                this._dtTempOrderedUnitComments = OrderedUnitComment.InitializeBlankOrderedUnitCommentTable();
                this._dtOrderedUnitComments = OrderedUnitComment.InitializeBlankOrderedUnitCommentTable();
                this._lockedUnits = new Hashtable();
                // Units already ordered on this component, read once; later used to hide those
                // units from the directed table and as a fallback in GetOrderedUnit.
                this._dtAlreadySelectedUnits = OrderedUnit.GetOrderedUnitByComponent(this._patientUnitSelection._orderedComponent.OrderedComponentGuid, this._patientUnitSelection._orderedComponent.DivisionCode);

                //Get the list of units that we can choose from
                this._dtDirectedBloodUnits = BloodUnitMedia.GetBloodUnitsByPatient(this._patientUnitSelection._patient.PatientGuid);

                // Filter out units by class based on the ordered component class
                ArrayList removeRowList = new ArrayList();

                // Filters on component class setup.
                for (int i = 0; i < this._dtDirectedBloodUnits.Rows.Count; i++)
                {
                    // Whole-blood and plasma orders keep both whole-blood and plasma units; other
                    // orders keep only units of exactly the ordered class.
                    int bloodComponentClassId = (int)this._dtDirectedBloodUnits.Rows[i]["ComponentClassId"];
                    if ((this._patientUnitSelection._orderedComponent.ComponentOrdered.BloodComponentClassId == (int)ComponentClass.WholeBlood) || (this._patientUnitSelection._orderedComponent.ComponentOrdered.BloodComponentClassId == (int)ComponentClass.Plasma))
                    {
                        if ((bloodComponentClassId != (int)ComponentClass.WholeBlood) && (bloodComponentClassId != (int)ComponentClass.Plasma))
                        {
                            removeRowList.Add(this._dtDirectedBloodUnits.Rows[i]);
                        }
                    }
                    else
                    {
                        if (this._patientUnitSelection._orderedComponent.ComponentOrdered.BloodComponentClassId != bloodComponentClassId)
                        {
                            removeRowList.Add(this._dtDirectedBloodUnits.Rows[i]);
                        }
                    }

                }

                // We will not list th unit if it is marked as discarded, unsuitable, not in blood bank  or in process.
                for (int i = 0; i < this._dtDirectedBloodUnits.Rows.Count; i++)
                {
                    // Units whose trimmed status code is neither "A" nor "L" are removed; the
                    // Contains check keeps a row already marked by the class filter from being
                    // listed twice.
                    if (((string)this._dtDirectedBloodUnits.Rows[i]["UnitStatusCode"]).Trim() != "A" &&
                        ((string)this._dtDirectedBloodUnits.Rows[i]["UnitStatusCode"]).Trim() != "L" &&
                        !removeRowList.Contains(this._dtDirectedBloodUnits.Rows[i]))
                        removeRowList.Add(this._dtDirectedBloodUnits.Rows[i]);
                }

                // Removal waits until both passes are done because removing rows inside the
                // indexed loops would shift the row indexes.
                for (int i = 0; i < removeRowList.Count; i++)
                {
                    this._dtDirectedBloodUnits.Rows.Remove((DataRow)removeRowList[i]);
                }

                this._directedUnitsAvailableForSelection = new ArrayList();
                this._autologousUnitsAvailableForSelection = new ArrayList();
                this._restrictedUnitsAvailableForSelection = new ArrayList();

                // Only units in the logon user's division are sorted into the lists; units from
                // other divisions stay in the table but count toward no list.
                for (int i = 0; i < this._dtDirectedBloodUnits.Rows.Count; i++)
                {
                    //verify unit is in processing division
                    if (this._dtDirectedBloodUnits.Rows[i]["DivisionCode"].ToString().Trim() == LogonUser.LogonUserDivisionCode.Trim())
                    {
                        DataRow drBloodProduct = ReferenceData.GetBloodProductFromCache((Guid)this._dtDirectedBloodUnits.Rows[i]["BloodProductGuid"]);
                        int productCategoryId = (int)drBloodProduct["ProductCategoryId"];
                        // Single throws unless exactly one donation type matches both the row's
                        // DonationTypeId and the product's category.
                        var donationType = ReferenceData.DonationTypeList.Single(s => s.DonationTypeId == (int)this._dtDirectedBloodUnits.Rows[i]["DonationTypeId"] && s.ProductCategoryId == productCategoryId);
                        // Autologous is tested first, then directed; any other donation type lands
                        // in the restricted list.
                        if (donationType.IsAutologous)
                        {
                            this._autologousUnitsAvailableForSelection.Add(((Guid)this._dtDirectedBloodUnits.Rows[i]["BloodUnitGuid"]));
                        }
                        else if (donationType.IsDirected)
                        {
                            this._directedUnitsAvailableForSelection.Add(((Guid)this._dtDirectedBloodUnits.Rows[i]["BloodUnitGuid"]));
                        }
                        else
                        {
                            this._restrictedUnitsAvailableForSelection.Add(((Guid)this._dtDirectedBloodUnits.Rows[i]["BloodUnitGuid"]));
                        }
                    }
                }

                // Runs last so the directed table no longer shows units already on this order.
                this.RemoveAlreadySelectedUnits();
            }

            #endregion

            #region Properties

            /// <summary>
            /// Table read once in the constructor; rows added by AddUnit go to the pending table
            /// instead, so they do not appear here.
            /// </summary>
            public DataTable AlreadySelectedUnits
            {
                get { return this._dtAlreadySelectedUnits; }
            }

            public DataTable DirectedUnits
            {
                get { return this._dtDirectedBloodUnits; }
            }

            public DataTable TempOrderedUnitComments
            {
                get { return this._dtTempOrderedUnitComments; }
                set { this._dtTempOrderedUnitComments = value; }
            }

            public int AlreadySelectedUnitsCrossmatchedSuccessfully
            {
                get { return this._alreadySelectedUnitsCrossmatchedSuccessfully; }
                set { this._alreadySelectedUnitsCrossmatchedSuccessfully = value; }
            }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Counts list entries that are selected or equal the candidate Guid and needs the
            /// count to equal the list size. With three directed units, two selected and the third
            /// as candidate, the result is true; an empty list gives 0 == 0, which is true.
            /// </summary>
            public bool AllDirectedUnitsChosen(Guid bloodUnitGuid)
            {
                int count = 0;

                for (int i = 0; i < this._directedUnitsAvailableForSelection.Count; i++)
                {
                    if (this.Contains((Guid)this._directedUnitsAvailableForSelection[i]) ||
                        bloodUnitGuid == (Guid)this._directedUnitsAvailableForSelection[i])
                    {
                        count++;
                    }
                }

                return (count == this._directedUnitsAvailableForSelection.Count);
            }

            /// <summary>
            /// Same counting rule as for directed units, applied to the autologous list.
            /// </summary>
            public bool AllAutologousUnitsChosen(Guid bloodUnitGuid)
            {
                int count = 0;

                for (int i = 0; i < this._autologousUnitsAvailableForSelection.Count; i++)
                {
                    if (this.Contains((Guid)this._autologousUnitsAvailableForSelection[i]) ||
                        bloodUnitGuid == (Guid)this._autologousUnitsAvailableForSelection[i])
                    {
                        count++;
                    }
                }

                return (count == this._autologousUnitsAvailableForSelection.Count);
            }

            /// <summary>
            /// Same counting rule, applied to the restricted list of units that are neither
            /// autologous nor directed.
            /// </summary>
            public bool AllRestrictedUnitsChosen(Guid bloodUnitGuid)
            {
                int count = 0;

                for (int i = 0; i < this._restrictedUnitsAvailableForSelection.Count; i++)
                {
                    if (this.Contains((Guid)this._restrictedUnitsAvailableForSelection[i]) ||
                        bloodUnitGuid == (Guid)this._restrictedUnitsAvailableForSelection[i])
                    {
                        count++;
                    }
                }

                return (count == this._restrictedUnitsAvailableForSelection.Count);
            }

            /// <summary>
            /// Each already-ordered unit is taken out of the directed table. Two matching rows for
            /// one unit throw, one row is removed, and none is ignored.
            /// </summary>
            private void RemoveAlreadySelectedUnits()
            {
                foreach (DataRow alreadySelectedRow in this._dtAlreadySelectedUnits.Rows)
                {
                    //there is only one entry per order per unit in OrderedUnit
                    DataRow[] drRows = this._dtDirectedBloodUnits.Select("BloodUnitGuid = '" + alreadySelectedRow["BloodUnitGuid"] + "'");
                    if (drRows.Length > 1)
                        throw new BusinessObjectException("A unit is selected twice for a patient in this order; not right!");
                    else if (drRows.Length == 1)
                        this._dtDirectedBloodUnits.Rows.Remove(drRows[0]);
                }
            }

            /// <summary>
            /// Determine if collection contains specified object.
            /// </summary>
            /// <param name="bloodUnitGuid">Blood Unit Guid</param>
            /// <returns>True if collection contains item.</returns>
            /// <remarks>Specified BloodUnit must define BloodUnitGuid.</remarks>
            public bool Contains(Guid bloodUnitGuid)
            {
                // Looks the Guid up among the keys of the selected-units table.
                if (this._bloodUnitsSelected.Contains(bloodUnitGuid))
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Add item to collection.
            /// </summary>
            /// <param name="bloodUnit">BloodUnit to be added.</param>
            /// <param name="dateTimeSelected">System date and time that unit was selected.</param>
            /// <returns>True if item was successfully added.</returns>
            public bool AddUnit(BloodUnit bloodUnit, DateTime dateTimeSelected, string assigningTech, UserRoleType userRole)
            {
                // Null units, DateTime.MinValue and UserRoleType.None are rejected before any work
                // is done.
                if (bloodUnit == null)
                    throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidFormat("bloodUnit").ResString);

                if (dateTimeSelected == DateTime.MinValue)
                    throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidFormat("dateTimeSelected").ResString);

                if (userRole == UserRoleType.None)
                    throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidFormat("userRole").ResString);

                // Staging comments are cleared before validation, so only comments supplied during
                // this call, such as by a SelectMessagesEvent handler, reach the new ordered unit.
                this._dtTempOrderedUnitComments.Clear();

                //validate unit before adding
                if (!this._patientUnitSelection.ValidateUnit(bloodUnit, dateTimeSelected))
                {
                    // Handlers run while the messages are still in ValidationMessages and can act
                    // on them before the count is read again below.
                    this.SelectMessagesGenerated(bloodUnit.BloodUnitGuid, bloodUnit.BloodUnitStatus.BloodUnitStatusGuid);
                }

                // The messages are counted again after the event, so a handler that empties
                // ValidationMessages lets a unit that failed validation be added. With any message
                // left, the unit is dropped from the locked table, which Hashtable.Remove allows
                // even when the key is absent.
                if (this._patientUnitSelection.ValidationMessages.Count == 0)
                {
                    // Both hashtables are keyed by the unit Guid, so adding a unit that is already
                    // selected throws here.
                    this._bloodUnitsSelected.Add(bloodUnit.BloodUnitGuid, bloodUnit);
                    this._lockedUnits.Add(bloodUnit.BloodUnitGuid, bloodUnit.BloodUnitStatus.BloodUnitGuid);
                    this.AddOrderedUnit(bloodUnit, dateTimeSelected, assigningTech);
                    return true;
                }
                else
                {
                    //Remove unit from pulled collection if it did not pass validation
                    this._lockedUnits.Remove(bloodUnit.BloodUnitGuid);
                }

                return false;
            }

            /// <summary>
            /// Remove item from collection.
            /// </summary>
            /// <param name="bloodUnitGuid">Blood Unit Guid</param>
            /// <remarks>Specified BloodUnit must define BloodUnitGuid.</remarks>
            public void RemoveUnit(Guid bloodUnitGuid)
            {
                // Removing a unit also drops its optional crossmatch, which may detach the order's
                // specimen, and deletes its pending ordered-unit row and comments.
                if (bloodUnitGuid == Guid.Empty)
                    throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidFormat("bloodUnitGuid").ResString);

                // Hashtable.Remove does nothing when the Guid is not present, so removing an
                // unselected unit is allowed.
                this._bloodUnitsSelected.Remove(bloodUnitGuid);

                //remove corresponding optional crossmatch if applicable
                this._patientUnitSelection.RemoveOptionalCrossmatch(bloodUnitGuid);

                if (this._lockedUnits.Contains(bloodUnitGuid))
                {
                    Guid temp = (Guid)this._lockedUnits[bloodUnitGuid];
                    this._lockedUnits.Remove(bloodUnitGuid);
                }

                //because whoever calls removeunit doesn't call save next
                this.RemoveOrderedUnit(bloodUnitGuid);
            }

            /// <summary>
            /// Gets Ordered Unit DataRow from datatable.
            /// </summary>
            /// <param name="bloodUnitGuid">Blood Unit Guid</param>
            public DataRow GetOrderedUnit(Guid bloodUnitGuid)
            {
                // Pending rows are searched first, then rows ordered earlier. Two pending matches
                // throw, and the earlier-ordered table returns a row only when exactly one
                // matches, otherwise null.
                if (bloodUnitGuid == Guid.Empty)
                    throw new ArgumentException(StrRes.SysErrMsg.Common.InvalidFormat("bloodUnitGuid").ResString);

                DataRow[] drResults = this._dtOrderedUnits.Select("BloodUnitGuid = '" + bloodUnitGuid.ToString() + "'");

                if (drResults.Length == 1)
                    return drResults[0];
                else if (drResults.Length == 0)
                {
                    //also search for already selected units
                    drResults = this._dtAlreadySelectedUnits.Select("BloodUnitGuid = '" + bloodUnitGuid.ToString() + "'");
                    if (drResults.Length == 1)
                        return drResults[0];

                    return null;
                }
                else
                    throw new BusinessObjectException("More than one row returned!");
            }

            /// <summary>
            /// With pending rows it writes ordered units, comments, an optional specimen row,
            /// exceptions and NO_NIL workload rows through one data-layer call. With none it only
            /// updates the order's specimen row when SpecimenIdentified is set, and otherwise
            /// returns true without any database call.
            /// </summary>
            public bool SaveUnits(UpdateFunction lastUpdateFunctionId, ArrayList bloodUnitSelectionExceptions, ref WorkloadProcessID workloadProcessID, DataTable dtBCEMessages)
            {
                //This is the where the class calls the datalayer if there are any changes to the ordered unit list
                if (this._dtOrderedUnits.Rows.Count > 0)
                {
                    //If there is a specimen or optional crossmatch, associate the specimen with the order
                    //create a DataTable for _orderedComponent specific fields

                    DataTable dtOrderedComponent = OrderedComponent.InitializeOrderedComponentTable();

                    // Associate the specimen with the ordered componenet because the optional crossmatch has been ordered.
                    if (this._patientUnitSelection.SpecimenIdentified || this._patientUnitSelection.OptionalCrossmatchOrdered())
                    {
                        // A specimen row is built only when a specimen was identified or an
                        // optional crossmatch is ordered; GetSpecimen is called for it, so a
                        // specimen must be attached to the order at that point.
                        DataRow drOrderedComponent = dtOrderedComponent.NewRow();        //returns a row with the specified table schema
                        drOrderedComponent["OrderedComponentGuid"] = this._patientUnitSelection.OrderedComponent.OrderedComponentGuid;
                        drOrderedComponent["PatientSpecimenGuid"] = this._patientUnitSelection.OrderedComponent.GetSpecimen().SpecimenGuid;
                        drOrderedComponent["SpecimenWorkloadUid"] = this._patientUnitSelection.OrderedComponent.GetSpecimen().SpecimenUid;
                        drOrderedComponent["OrderStatusCode"] = this._patientUnitSelection.OrderedComponent.OrderStatusCode;
                        drOrderedComponent["SpecimenAccessionNumber"] = this._patientUnitSelection.OrderedComponent.SpecimenAccessionNumber;
                        drOrderedComponent["NoInappropriateReportText"] = this._patientUnitSelection.OrderedComponent.NoInappropriateReportText;
                        drOrderedComponent["InappropriateRequestIndicator"] = this._patientUnitSelection.OrderedComponent.InappropriateRequestIndicator;
                        drOrderedComponent["EmergencyOrderIndicator"] = false;
                        drOrderedComponent["LastUpdateUser"] = LogonUser.LogonUserName;
                        drOrderedComponent["RowVersion"] = this._patientUnitSelection.OrderedComponent.RowVersion;

                        dtOrderedComponent.Rows.Add(drOrderedComponent);
                    }

                    //apply any exception tagging from UC003 validation errors - e.g. exception reasons selected in Show Also in UC003
                    DataTable dtExceptions = null;

                    // The first exception's row supplies the schema through Clone, and each
                    // exception's values are appended; with no exceptions the table stays null.
                    foreach (ExceptionReport er in bloodUnitSelectionExceptions)
                    {
                        if (dtExceptions == null)
                            dtExceptions = er.ExceptionData.Table.Clone();

                        dtExceptions.Rows.Add(er.ExceptionData.ItemArray);
                    }

                    //now apply workload transaction for no-NIL;
                    //create a generic workload transaction DataTable;
                    DataTable dtNoNILGenericDataTable = null;
                    DataTable dtOneRowAtTime = null;
                    Guid[] patientGuidArray = { this._patientUnitSelection.OrderedComponent.Patient.PatientGuid };
                    // Each pending row whose crossmatch result is NO_NIL adds one workload row;
                    // the first call creates the table and later calls copy only the first row of
                    // a freshly generated table into it.
                    foreach (DataRow dr in this._dtOrderedUnits.Rows)
                    {
                        //check CrossmatchResultCode
                        if (dr.IsNull("CrossmatchResultCode") == false &&
                             dr["CrossmatchResultCode"].ToString() == Utility.GetCrossmatchResultStringFromEnum(CrossmatchResult.NO_NIL))
                        {
                            // Three NO_NIL units give three workload rows, all for the same
                            // ordered component and patient.
                            if (dtNoNILGenericDataTable == null)
                                dtNoNILGenericDataTable = WorkloadEvent.GenerateWorkloadData(WorkloadProcessID.COMP, Guid.Empty,
                                    this._patientUnitSelection.OrderedComponent.OrderedComponentGuid, patientGuidArray, WorkloadTransactionType.WL, false);
                            else
                            {
                                dtOneRowAtTime = WorkloadEvent.GenerateWorkloadData(WorkloadProcessID.COMP, Guid.Empty,
                                    this._patientUnitSelection.OrderedComponent.OrderedComponentGuid, patientGuidArray, WorkloadTransactionType.WL, false);
                                if (dtOneRowAtTime.Rows.Count > 0)
                                    dtNoNILGenericDataTable.Rows.Add(dtOneRowAtTime.Rows[0].ItemArray);
                            }
                        }
                        //workloadProcessID is passed in by reference, so that we can overwrite its value in case NO_NIL was there.
                        workloadProcessID = WorkloadProcessID.COMP;
                    }

                    //After all NO_NIL added to generic workloadTransaction DataTable, 
                    //add last update information first and then call DAL's SaveUnits method.
                    dtNoNILGenericDataTable = Utility.AppendLastUpdateInformation(dtNoNILGenericDataTable, lastUpdateFunctionId);

                    // The result of the data-layer save is returned to the caller.
                    return DAL.PatientUnitSelection.SaveUnits(this._dtOrderedUnits, this._dtOrderedUnitComments, dtOrderedComponent, lastUpdateFunctionId, dtExceptions, dtNoNILGenericDataTable, dtBCEMessages);
                }

                //If there is a Specimen disassociate the specimen with the order.
                if (this._patientUnitSelection.SpecimenIdentified)
                {
                    // The status update row is built without an EmergencyOrderIndicator value,
                    // unlike the row built in the save branch above.
                    DataTable dtOrderedComponent = OrderedComponent.InitializeOrderedComponentTable();

                    DataRow drOrderedComponent = dtOrderedComponent.NewRow();        //returns a row with the specified table schema
                    drOrderedComponent["OrderedComponentGuid"] = this._patientUnitSelection.OrderedComponent.OrderedComponentGuid;
                    drOrderedComponent["PatientSpecimenGuid"] = this._patientUnitSelection.OrderedComponent.GetSpecimen().SpecimenGuid;
                    drOrderedComponent["SpecimenWorkloadUid"] = this._patientUnitSelection.OrderedComponent.GetSpecimen().SpecimenUid;
                    drOrderedComponent["OrderStatusCode"] = this._patientUnitSelection.OrderedComponent.OrderStatusCode;
                    drOrderedComponent["SpecimenAccessionNumber"] = this._patientUnitSelection.OrderedComponent.SpecimenAccessionNumber;
                    drOrderedComponent["NoInappropriateReportText"] = this._patientUnitSelection.OrderedComponent.NoInappropriateReportText;
                    drOrderedComponent["InappropriateRequestIndicator"] = this._patientUnitSelection.OrderedComponent.InappropriateRequestIndicator;
                    drOrderedComponent["LastUpdateUser"] = LogonUser.LogonUserName;
                    drOrderedComponent["RowVersion"] = this._patientUnitSelection.OrderedComponent.RowVersion;

                    dtOrderedComponent.Rows.Add(drOrderedComponent);

                    //make sure to add LastUpdateUser info, too.
                    Utility.AppendLastUpdateInformation(dtOrderedComponent, lastUpdateFunctionId);

                    // This path returns the status update result instead of saving units, since no
                    // pending ordered units exist.
                    return DAL.OrderedComponent.UpdateStatus(dtOrderedComponent, null, null);
                }

                return true;
            }

            #endregion Methods

            #region Private Methods

            /// <summary>
            /// Each pending ordered unit gets a new Guid, is marked active, and records whether the
            /// order requires a crossmatch through the order's specimen-required indicator.
            /// </summary>
            private void AddOrderedUnit(BloodUnit bloodUnit, DateTime dateTimeSelected, string assigningTech)
            {
                //creates a new row for DataTable to update; sort of a copy by value dataRow, plus some new modifications
                DataRow dr = this._dtOrderedUnits.NewRow();

                dr["OrderedUnitGuid"] = Guid.NewGuid();
                dr["OrderedComponentGuid"] = this._patientUnitSelection._orderedComponent.OrderedComponentGuid;
                dr["BloodUnitGuid"] = bloodUnit.BloodUnitGuid;
                dr["SelectedDate"] = dateTimeSelected;
                dr["SelectedTechId"] = assigningTech;
                dr["DivisionCode"] = this._patientUnitSelection.OrderedComponent.DivisionCode;
                dr["RecordStatusCode"] = Utility.GetRecordStatusCodeCharFromEnum(RecordStatusCode.Active);
                dr["LastUpdateUser"] = LogonUser.LogonUserName;
                dr["LastUpdateDate"] = VBECSDateTime.GetDivisionCurrentDateTime();
                dr["CrossmatchRequiredIndicator"] = this._patientUnitSelection._orderedComponent.SpecimenRequiredIndicator;

                this._dtOrderedUnits.Rows.Add(dr);

                // Staged comments are attached using the Guid just written to the new row.
                this.AddOrderedUnitComments((Guid)dr["OrderedUnitGuid"]);
            }

            /// <summary>
            /// Only a single matching pending row is removed, together with its comments; a unit
            /// with no pending row leaves the tables unchanged.
            /// </summary>
            private void RemoveOrderedUnit(Guid bloodUnitGUID)
            {
                DataRow[] drResults = this._dtOrderedUnits.Select("BloodUnitGuid = '" + bloodUnitGUID.ToString() + "'");
                if (drResults.Length == 1)
                {
                    Guid orderedUnitGuid = (Guid)drResults[0]["OrderedUnitGuid"];
                    this._dtOrderedUnits.Rows.Remove(drResults[0]);
                    this.RemoveOrderedUnitComments(orderedUnitGuid);
                }
            }

            /// <summary>
            /// Each staged comment is copied with its full value array, then given this ordered
            /// unit's Guid and a new comment Guid, so staged rows are never shared between units.
            /// </summary>
            private void AddOrderedUnitComments(Guid orderedUnitGUID)
            {
                foreach (DataRow dr in this._dtTempOrderedUnitComments.Rows)
                {
                    DataRow drNew = this._dtOrderedUnitComments.NewRow();
                    drNew.ItemArray = dr.ItemArray;
                    drNew["OrderedUnitGuid"] = orderedUnitGUID;
                    drNew["OrderedUnitCommentGuid"] = Guid.NewGuid();
                    this._dtOrderedUnitComments.Rows.Add(drNew);
                }
            }

            /// <summary>
            /// Matching rows are collected by Select first and removed afterwards, which avoids
            /// changing the table while it is being filtered.
            /// </summary>
            private void RemoveOrderedUnitComments(Guid orderedUnitGUID)
            {
                DataRow[] drResults = this._dtOrderedUnitComments.Select("OrderedUnitGuid = '" + orderedUnitGUID.ToString() + "'");

                foreach (DataRow dr in drResults)
                    this._dtOrderedUnitComments.Rows.Remove(dr);
            }

            #endregion Private Methods

            #region ICollection

            /// <summary>
            /// CopyTo and SyncRoot throw on every use, so this collection cannot be copied into an
            /// array or locked through SyncRoot.
            /// </summary>
            public void CopyTo(Array array, Int32 index)
            {
                throw new BusinessObjectException("This method has not been implemented!");
            }

            public bool IsSynchronized
            {
                get { return false; }
            }

            /// <summary>
            /// Counts the selected units only; pending rows and directed units are not included.
            /// </summary>
            public int Count
            {
                get { return this._bloodUnitsSelected.Count; }
            }

            public object SyncRoot
            {
                get { throw new BusinessObjectException("This method has not been implemented!"); }
            }

            #endregion ICollection

            #region IenumeratorImp
            /// <summary>
            /// Each call returns a new enumerator that walks the selected-units hashtable.
            /// </summary>
            public System.Collections.IEnumerator GetEnumerator()
            {
                return new SelectedUnitEnumerator(this);
            }

            /// <summary>
            /// The enumerator keeps a position and scans the hashtable from the start on every
            /// MoveNext, so a full walk over n units costs about n squared steps. Reset is not
            /// supported.
            /// </summary>
            public class SelectedUnitEnumerator : System.Collections.IEnumerator
            {
                private SelectedUnits _selectedUnits;
                private int _index;
                private object currentElement;

                /// <summary>
                /// The hashtable itself is stored as the current element to mean "not on an
                /// element", and an empty collection starts at index -1 so the first MoveNext
                /// returns false.
                /// </summary>
                internal SelectedUnitEnumerator(SelectedUnits selectedUnits)
                {
                    this._selectedUnits = selectedUnits;
                    this._index = 0;
                    this.currentElement = this._selectedUnits._bloodUnitsSelected;
                    if (this._selectedUnits._bloodUnitsSelected.Count == 0)
                    {
                        this._index = -1;
                    }
                }

                /// <summary>
                /// After the last element the index becomes -1, so the following call resets the
                /// current element to the marker and returns false.
                /// </summary>
                public virtual bool MoveNext()
                {
                    // Checks for -1 when the container has no members or when the enumerator is positioned
                    // after the last element of the container.
                    if (this._index < 0)
                    {
                        this.currentElement = this._selectedUnits._bloodUnitsSelected;
                        return false;
                    }

                    // A new hashtable enumerator is taken each time and advanced to the stored
                    // index; any change to the table between calls can shift which unit sits at
                    // that index.
                    System.Collections.IDictionaryEnumerator itr = this._selectedUnits._bloodUnitsSelected.GetEnumerator();
                    int count = 0;
                    while (itr.MoveNext())
                    {
                        if (count == this._index)
                        {
                            this.currentElement = itr.Value;
                            this._index = this._index + 1;
                            count = count + 1;
                            if (this._index == this._selectedUnits._bloodUnitsSelected.Count)
                            {
                                this._index = -1;
                            }
                            return true;
                        }
                        count = count + 1;
                    }
                    return false;
                }

                public virtual void Reset()
                {
                    throw new BusinessObjectException("This method has not been implemented!");
                }

                /// <summary>
                /// Reading Current before the first MoveNext, or after MoveNext has returned false,
                /// throws InvalidOperationException because the marker is still in place.
                /// </summary>
                public virtual object Current
                {
                    get
                    {
                        if (this.currentElement == this._selectedUnits._bloodUnitsSelected)
                        {
                            if (_index == 0)
                                throw new System.InvalidOperationException("Invalid Operation");
                            else
                                throw new System.InvalidOperationException("Invalid operation");
                        }
                        return this.currentElement;
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
