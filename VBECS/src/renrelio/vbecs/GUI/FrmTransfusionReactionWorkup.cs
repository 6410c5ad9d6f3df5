/*
 * Runs a transfusion reaction workup as a chain of saved stages. Each tab's OK button copies its
 * controls into _patientTransfusionReaction and saves it with a PartialSaveId naming the stage
 * reached, then calls ReturnToInitialState to rebuild the screen. The Populate*Tab methods compare
 * that id with the stage enum to decide which tabs appear and which single OK button is enabled.
 * So the stages only move forward, and each tab can be edited only at its own stage. Implicated
 * units are gathered in _addedReactions until their tab is saved.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using renrelio.vbecs.Common;
using renrelio.vbecs.GUI.controls;

namespace renrelio.vbecs.GUI
{
	/// <summary>
	/// The transfusion reaction workup (TRW) of an ordered test, over four tabs done in turn:
	/// the pre- and post-transfusion specimen checks, the units implicated, the patient's
	/// symptoms and the serologic tests; then the workup is finalized, or invalidated. Each tab
	/// saves its step; the order, the workup and both specimens are locked while it is open.
	/// </summary>
	public partial class FrmTransfusionReactionWorkup
	{
		private TabPage pageImplicatedUnits;
		private TabPage pageSymptoms;
		private TabPage pageSerologicTests;
		private ListView lvImplicatedUnits;
		private CheckBox chkBagReturned;
		private CheckBox chkBagClericalCheckOK;
		private TextBox txtOtherSymptom;
		/// <summary>
		/// These are the reactions of the units added since the units tab was last saved.
		/// btnUnitsOK_Click passes them to Save and then empties the list.
		/// </summary>
		private readonly ArrayList _addedReactions = new ArrayList();

		/// <summary>
		/// The workup of the ordered test (as the pending-task list gives it).
		/// </summary>
		public FrmTransfusionReactionWorkup(BOL.OrderedTest orderedTest)
		{
			_orderedTest = orderedTest;
			InitializeComponent();
			// The form's locks are taken under the transfusion reaction workup function.
			LockController.LockFunction = LockFunctions.TransfusionReactionWorkup;
			// Controls are filled only once the form loads, through the same rebuild that each
			// save ends with.
			Load += delegate { ReturnToInitialState(); };
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the four tabs. The pre- and post-transfusion specimen groups share
		/// AddSpecimenGroup, and each specimen UID box writes its trimmed text into its specimen
		/// object once that object exists. Each page's OK button sits in the same place. Every
		/// serologic row has a pre and a post result box, except the two crossmatch rows, which
		/// have one box each.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			patientDisplayPanel1 = new PatientDisplayPanel();
			patientDisplayPanel1.SetBounds(4, 34, 630, 24);
			tabTRW = new TabControl();
			tabTRW.SetBounds(4, 60, 630, 370);
			pageSpecimenChecks = new TabPage("Specimen Checks");
			pageImplicatedUnits = new TabPage("Implicated Units");
			pageSymptoms = new TabPage("Symptoms");
			pageSerologicTests = new TabPage("Serologic Tests");
			tabTRW.TabPages.AddRange(new TabPage[] { pageSpecimenChecks, pageImplicatedUnits, pageSymptoms, pageSerologicTests });

			// Specimen checks: the dates, then the pre- and post-transfusion specimens side by side.
			dtpDateNoted = AddDate(pageSpecimenChecks, "Reaction noted", 8, 8);
			dtpDateInvestigated = AddDate(pageSpecimenChecks, "Investigated", 310, 8);
			rdoPreTransfusionAvailable = new RadioButton();
			rdoPreTransfusionNotAvailable = new RadioButton();
			txtPreSpecimenUID = new TextBox();
			cmbPreHemolysis = new ComboBoxLookup();
			rdoPreClericalCheckOK = new RadioButton();
			rdoPreClericalCheckFail = new RadioButton();
			cmbPreSpecimenComments = new ComboBoxLookup();
			txtPreSpecimenComments = new TextBox();
			cmbPreComment = new ComboBoxLookup();
			txtPreDetails = new TextBox();
			AddSpecimenGroup("Pre-transfusion specimen", 8, rdoPreTransfusionAvailable, rdoPreTransfusionNotAvailable, txtPreSpecimenUID, cmbPreHemolysis,
				rdoPreClericalCheckOK, rdoPreClericalCheckFail, cmbPreSpecimenComments, txtPreSpecimenComments, cmbPreComment, txtPreDetails);
			rdoPostTransfusionAvailable = new RadioButton();
			rdoPostTransfusionNotAvailable = new RadioButton();
			txtPostSpecimenUID = new TextBox();
			cmbPostHemolysis = new ComboBoxLookup();
			rdoPostClericalCheckOK = new RadioButton();
			rdoPostClericalCheckFail = new RadioButton();
			cmbPostSpecimenComments = new ComboBoxLookup();
			txtPostSpecimenComments = new TextBox();
			cmbPostComment = new ComboBoxLookup();
			txtPostDetails = new TextBox();
			AddSpecimenGroup("Post-transfusion specimen", 314, rdoPostTransfusionAvailable, rdoPostTransfusionNotAvailable, txtPostSpecimenUID, cmbPostHemolysis,
				rdoPostClericalCheckOK, rdoPostClericalCheckFail, cmbPostSpecimenComments, txtPostSpecimenComments, cmbPostComment, txtPostDetails);
			txtPreSpecimenUID.TextChanged += delegate { if (_preSpecimen != null) _preSpecimen.SpecimenUid = txtPreSpecimenUID.Text.Trim(); };
			txtPostSpecimenUID.TextChanged += delegate { if (_postSpecimen != null) _postSpecimen.SpecimenUid = txtPostSpecimenUID.Text.Trim(); };
			lblCompleteMessage1 = new Label { Text = "The workup is complete: no unit was implicated.", Visible = false };
			lblCompleteMessage1.SetBounds(8, 290, 400, 18);
			btnSpecimenOK = AddButton(pageSpecimenChecks, 530, 310, new EventHandler(btnSpecimenOK_Click));
			pageSpecimenChecks.Controls.Add(lblCompleteMessage1);

			// Implicated units: a unit scanned or typed, its bag's checks, and the units added.
			AddLabel(pageImplicatedUnits, "Unit ID", 8, 12);
			txtUnitID = new UnitIDTextbox();
			txtUnitID.SetBounds(110, 8, 160, 20);
			txtUnitID.TextChanged += delegate { btnAddUnit.EnabledButton = txtUnitID.Text.Trim().Length > 0; };
			chkBagReturned = new CheckBox { Text = "Bag returned", Checked = true };
			chkBagReturned.SetBounds(8, 36, 120, 20);
			cmbUnitHemolysis = AddCombo(pageImplicatedUnits, "Bag hemolysis", 8, 62);
			chkBagClericalCheckOK = new CheckBox { Text = "Bag clerical checks OK", Checked = true };
			chkBagClericalCheckOK.SetBounds(8, 88, 180, 20);
			cmbBagComment = AddCombo(pageImplicatedUnits, "Clerical comment", 8, 114);
			cmbBagNotReturnedComment = AddCombo(pageImplicatedUnits, "Not returned", 8, 140);
			btnAddUnit = AddButton(pageImplicatedUnits, 280, 8, new EventHandler(btnAddUnit_Click));
			lvImplicatedUnits = new ListView { View = View.Details, FullRowSelect = true };
			lvImplicatedUnits.Columns.Add("Unit ID", 140);
			lvImplicatedUnits.Columns.Add("Bag returned", 90);
			lvImplicatedUnits.Columns.Add("Hemolysis", 120);
			lvImplicatedUnits.SetBounds(8, 172, 600, 130);
			btnUnitsOK = AddButton(pageImplicatedUnits, 530, 310, new EventHandler(btnUnitsOK_Click));
			pageImplicatedUnits.Controls.AddRange(new Control[] { txtUnitID, chkBagReturned, chkBagClericalCheckOK, lvImplicatedUnits });

			// Symptoms.
			clbSymptoms = new CheckedListBox { CheckOnClick = true };
			clbSymptoms.SetBounds(8, 8, 300, 280);
			txtOtherSymptom = new TextBox();
			txtOtherSymptom.SetBounds(320, 8, 280, 20);
			btnSymptomsOK = AddButton(pageSymptoms, 530, 310, new EventHandler(btnSymptomsOK_Click));
			pageSymptoms.Controls.AddRange(new Control[] { clbSymptoms, txtOtherSymptom });

			// Serologic tests: the result of each test before and after the transfusion.
			pnlABO = AddResultPanel("ABO", 8, 2);
			pnlRh = AddResultPanel("Rh", 36, 2);
			pnlABS = AddResultPanel("Antibody screen", 64, 2);
			pnlDAT = AddResultPanel("DAT", 92, 2);
			pnlPreXM = AddResultPanel("Crossmatch (pre)", 120, 1);
			pnlPostXM = AddResultPanel("Crossmatch (post)", 148, 1);
			dtpDateTested = AddDate(pageSerologicTests, "Tested", 8, 182);
			cmbTestedBy = AddCombo(pageSerologicTests, "Tested by", 8, 210);
			cmbRack = AddCombo(pageSerologicTests, "Rack", 8, 238);
			cmbTestComment = AddCombo(pageSerologicTests, "Comment", 8, 266);
			btnTestsOK = AddButton(pageSerologicTests, 530, 310, new EventHandler(btnTestsOK_Click));

			btnInvalidateTRW = new VbecsButton();
			btnInvalidateTRW.SetBounds(250, 436, 120, 23);
			btnInvalidateTRW.Click += new EventHandler(InvalidateTRW);
			btnFinalizePrint = new VbecsButton();
			btnFinalizePrint.SetBounds(376, 436, 140, 23);
			btnFinalizePrint.Click += new EventHandler(btnFinalizePrint_Click);
			Button btnCancel = new Button { Text = "&Close" };
			btnCancel.SetBounds(522, 436, 110, 23);
			btnCancel.Click += new EventHandler(btnCancel_Click);

			Controls.AddRange(new Control[] { patientDisplayPanel1, tabTRW, btnInvalidateTRW, btnFinalizePrint, btnCancel });
			ClientSize = new Size(640, 488);
			Name = "FrmTransfusionReactionWorkup";
			Text = "VBECS - Transfusion Reaction Workup";
			ResumeLayout(false);
		}

		private static void AddLabel(Control parent, string text, int x, int y)
		{
			Label label = new Label { Text = text };
			label.SetBounds(x, y, 100, 18);
			parent.Controls.Add(label);
		}

		private static DateTimePicker AddDate(Control parent, string text, int x, int y)
		{
			// The label starts 2 pixels lower than the picker, so its text lines up with the
			// picker's.
			AddLabel(parent, text, x, y + 2);
			DateTimePicker date = new DateTimePicker { Format = DateTimePickerFormat.Custom };
			date.SetBounds(x + 102, y, 150, 20);
			parent.Controls.Add(date);
			return date;
		}

		private static ComboBoxLookup AddCombo(Control parent, string text, int x, int y)
		{
			AddLabel(parent, text, x, y + 2);
			// DropDownList allows only list entries, so SelectedIndex is a position in the list's
			// source, which GetCannedCommentGuid and GetHemolysisCode rely on.
			ComboBoxLookup combo = new ComboBoxLookup { DropDownStyle = ComboBoxStyle.DropDownList };
			combo.SetBounds(x + 102, y, 180, 20);
			parent.Controls.Add(combo);
			return combo;
		}

		private VbecsButton AddButton(Control parent, int x, int y, EventHandler click)
		{
			VbecsButton button = new VbecsButton();
			button.SetBounds(x, y, 80, 23);
			button.Click += click;
			parent.Controls.Add(button);
			return button;
		}

		private void AddSpecimenGroup(string title, int x, RadioButton available, RadioButton notAvailable, TextBox uid, ComboBoxLookup hemolysis,
			RadioButton clericalOK, RadioButton clericalFail, ComboBoxLookup clericalComment, TextBox clericalDetails, ComboBoxLookup notAvailableComment, TextBox notAvailableDetails)
		{
			GroupBox group = new GroupBox { Text = title };
			// Both groups are 300 wide, placed at x 8 and 314, so they sit side by side on the
			// specimen checks page.
			group.SetBounds(x, 36, 300, 250);
			// Each pair is its own radio group: a specimen is available or not, and its clerical
			// checks are OK or failed.
			Panel availability = new Panel();
			availability.SetBounds(0, 14, 298, 26);
			available.Text = "Available";
			available.SetBounds(8, 4, 90, 20);
			notAvailable.Text = "Not available";
			notAvailable.SetBounds(110, 4, 110, 20);
			availability.Controls.AddRange(new Control[] { available, notAvailable });
			AddLabel(group, "Specimen UID", 8, 46);
			uid.SetBounds(110, 44, 180, 20);
			group.Controls.Add(uid);
			hemolysis.SetBounds(110, 70, 180, 20);
			AddLabel(group, "Hemolysis", 8, 72);
			Panel clerical = new Panel();
			clerical.SetBounds(0, 92, 298, 26);
			clericalOK.Text = "Clerical checks OK";
			clericalOK.SetBounds(8, 4, 140, 20);
			clericalFail.Text = "Failed";
			clericalFail.SetBounds(160, 4, 80, 20);
			clerical.Controls.AddRange(new Control[] { clericalOK, clericalFail });
			clericalComment.SetBounds(110, 122, 180, 20);
			AddLabel(group, "Clerical comment", 8, 124);
			clericalDetails.SetBounds(110, 148, 180, 20);
			notAvailableComment.SetBounds(110, 180, 180, 20);
			AddLabel(group, "Not available", 8, 182);
			notAvailableDetails.SetBounds(110, 206, 180, 20);
			group.Controls.AddRange(new Control[] { availability, hemolysis, clerical, clericalComment, clericalDetails, notAvailableComment, notAvailableDetails });
			// The radios sit inside the two panels rather than in the group itself, so the loop
			// below would miss them; they are wired here.
			foreach (RadioButton radio in new RadioButton[] { available, notAvailable, clericalOK, clericalFail })
				radio.CheckedChanged += new EventHandler(CheckSpecimensValid);
			// Only the group's direct children are seen: the UID box, the hemolysis combo, and the
			// comment and detail boxes.
			foreach (Control control in group.Controls)
			{
				if (control is TextBox || control is ComboBox)
					control.TextChanged += new EventHandler(CheckSpecimensValid);
			}
			pageSpecimenChecks.Controls.Add(group);
		}

		/// <summary>
		/// A test's row: its name and one result box per specimen (pre, post).
		/// </summary>
		private Panel AddResultPanel(string test, int y, int results)
		{
			// The Tag holds the test name, which btnTestsOK_Click saves as TestName.
			Panel panel = new Panel { Tag = test };
			panel.SetBounds(8, y, 600, 26);
			Label label = new Label { Text = test };
			label.SetBounds(0, 4, 140, 18);
			panel.Controls.Add(label);
			for (int i = 0; i < results; i++)
			{
				// The Tag is the specimen timing saved with each result. A row of two gets "Pre"
				// then "Post"; a single-box crossmatch row gets "Post" for its only box.
				ComboBoxLookup result = new ComboBoxLookup { DropDownStyle = ComboBoxStyle.DropDownList, Tag = i == 0 && results == 2 ? "Pre" : "Post" };
				// The boxes are placed at x 150 and 350.
				result.SetBounds(150 + 200 * i, 0, 180, 20);
				panel.Controls.Add(result);
			}
			pageSerologicTests.Controls.Add(panel);
			return panel;
		}
		#endregion

		#region Tabs
		/// <summary>
		/// Clears the unit entry of the implicated units tab.
		/// </summary>
		private void ClearImplicatedUnit()
		{
			txtUnitID.Text = string.Empty;
			// Both bag checks return to their default of checked.
			chkBagReturned.Checked = chkBagClericalCheckOK.Checked = true;
			// With no selection, GetHemolysisCode gives null for the next unit. btnUnitsOK_Click
			// then saves only the comments chosen after the last unit was added.
			cmbUnitHemolysis.SelectedIndex = cmbBagComment.SelectedIndex = cmbBagNotReturnedComment.SelectedIndex = -1;
			errError.SetVbecsError(txtUnitID, string.Empty);
			btnAddUnit.EnabledButton = false;
		}

		/// <summary>
		/// Shows the saved specimen checks.
		/// </summary>
		private void LoadSavedSpecimens()
		{
			// A specimen counts as available when its guid is not empty, the same rule
			// btnSpecimenOK_Click uses when it stores Guid.Empty for one that is not available.
			bool preAvailable = _patientTransfusionReaction.PreSpecimenGuid != Guid.Empty;
			bool postAvailable = _patientTransfusionReaction.PostSpecimenGuid != Guid.Empty;
			rdoPreTransfusionAvailable.Checked = preAvailable;
			rdoPreTransfusionNotAvailable.Checked = !preAvailable;
			rdoPostTransfusionAvailable.Checked = postAvailable;
			rdoPostTransfusionNotAvailable.Checked = !postAvailable;
			// The specimen objects are read only for available specimens.
			txtPreSpecimenUID.Text = preAvailable ? _preSpecimen.SpecimenUid : string.Empty;
			txtPostSpecimenUID.Text = postAvailable ? _postSpecimen.SpecimenUid : string.Empty;
			cmbPreHemolysis.SelectedIndex = GetHemolysisIndex(_patientTransfusionReaction.PreHemolysisCode);
			cmbPostHemolysis.SelectedIndex = GetHemolysisIndex(_patientTransfusionReaction.PostHemolysisCode);
		}

		/// <summary>
		/// The implicated units tab, once the specimen checks are saved and units are to be
		/// implicated; its entry is open until the units are saved.
		/// </summary>
		private void PopulateImplicatedUnitsTab()
		{
			// A workup can be invalidated only after it has first been saved.
			btnInvalidateTRW.EnabledButton = !_patientTransfusionReaction.IsNew;
			PatientTransfusionPartialSaveId saved = _patientTransfusionReaction.PartialSaveId;
			// This relies on the enum's order. Stages before the specimen checks, and
			// PreAndPostSpecimenOnly (specimens saved with no unit to implicate), show no units
			// tab.
			if (saved < PatientTransfusionPartialSaveId.Partial_SpecimenChecksOnly || saved == PatientTransfusionPartialSaveId.PreAndPostSpecimenOnly)
				return;

			AddTabPage(pageImplicatedUnits);
			lvImplicatedUnits.Items.Clear();
			// The list is rebuilt from the implicated records. _transfusionReaction is read right
			// after GetTransfusionReactionRecord runs for the same transfusion.
			foreach (BOL.PatientTransfusion transfusion in _implicatedTransfusionRecords)
			{
				GetTransfusionReactionRecord(transfusion);
				AddImplicatedUnitItem(transfusion, _transfusionReaction);
			}
			// Entry is open only at exactly the specimen-checks stage; later stages show the units
			// read-only.
			bool open = saved == PatientTransfusionPartialSaveId.Partial_SpecimenChecksOnly;
			txtUnitID.ReadOnly = !open;
			btnUnitsOK.EnabledButton = open;
		}

		/// <summary>
		/// The symptoms tab, once the implicated units are saved.
		/// </summary>
		private void PopulateSymptomsTab()
		{
			if (_patientTransfusionReaction.PartialSaveId < PatientTransfusionPartialSaveId.Partial_ImplicatedUnits)
				return;

			AddTabPage(pageSymptoms);
			// Symptoms can be edited only while the units stage is the latest one saved.
			bool open = _patientTransfusionReaction.PartialSaveId == PatientTransfusionPartialSaveId.Partial_ImplicatedUnits;
			clbSymptoms.Enabled = txtOtherSymptom.Enabled = open;
			btnSymptomsOK.EnabledButton = open;
		}

		/// <summary>
		/// The serologic tests tab, once the symptoms are saved; finalizing follows the tests.
		/// </summary>
		private void PopulateSerologicTestsTab()
		{
			if (_patientTransfusionReaction.PartialSaveId < PatientTransfusionPartialSaveId.Partial_Symptoms)
				return;

			AddTabPage(pageSerologicTests);
			// LoadInterps runs before the buttons are set, so the result combos are filled
			// whenever the tab shows.
			LoadInterps();
			// Each button is enabled only at its own stage: tests after the symptoms, finalizing
			// after the tests. At any other stage, such as a completed workup, both are off.
			btnTestsOK.EnabledButton = _patientTransfusionReaction.PartialSaveId == PatientTransfusionPartialSaveId.Partial_Symptoms;
			btnFinalizePrint.EnabledButton = _patientTransfusionReaction.PartialSaveId == PatientTransfusionPartialSaveId.Partial_SerologicTests;
		}

		private void AddImplicatedUnitItem(BOL.PatientTransfusion transfusion, BOL.TransfusionReaction reaction)
		{
			// The row shows the unit ID, Yes or No for the bag's return, and the hemolysis text.
			lvImplicatedUnits.Items.Add(new ListViewItem(new string[] { transfusion.EyeReadableUnitId, reaction.BagReturnedIndicator ? "Yes" : "No", GetHemolysis(reaction.BagHemolysisInspectionCode) }));
		}
		#endregion

		#region Saving
		private Guid GetCannedCommentGuid(DataTable comments, ComboBox combo)
		{
			// The combo's index is used as a row index into the table, so its items must follow
			// the table's row order. No selection (-1) gives Guid.Empty.
			return combo.SelectedIndex < 0 ? Guid.Empty : (Guid)comments.Rows[combo.SelectedIndex]["CannedCommentGuid"];
		}

		private string GetHemolysisCode(ComboBox combo)
		{
			// Each hemolysis entry is a list whose first item is the code. No selection gives
			// null.
			return combo.SelectedIndex < 0 ? null : ((ArrayList)_hemolysisInspections[combo.SelectedIndex])[0].ToString();
		}

		/// <summary>
		/// Saves the specimen checks; with neither specimen showing a failure and no unit to
		/// implicate, the workup may end here.
		/// </summary>
		private void btnSpecimenOK_Click(object sender, EventArgs e)
		{
			ArrayList comments = new ArrayList();
			// An unavailable specimen is stored as Guid.Empty, and LoadSavedSpecimens reads that
			// back as "not available".
			_patientTransfusionReaction.PreSpecimenGuid = rdoPreTransfusionAvailable.Checked ? _preSpecimen.SpecimenGuid : Guid.Empty;
			_patientTransfusionReaction.PostSpecimenGuid = rdoPostTransfusionAvailable.Checked ? _postSpecimen.SpecimenGuid : Guid.Empty;
			_patientTransfusionReaction.DateReactionNoted = dtpDateNoted.Value;
			_patientTransfusionReaction.DateInvestigated = dtpDateInvestigated.Value;
			_patientTransfusionReaction.PreHemolysisCode = GetHemolysisCode(cmbPreHemolysis);
			_patientTransfusionReaction.PostHemolysisCode = GetHemolysisCode(cmbPostHemolysis);
			// Not-available comments are added only for specimens marked unavailable. Clerical
			// comments are added only for failed checks, and pre and post failures can both add
			// one under the same code.
			if (rdoPreTransfusionNotAvailable.Checked)
				comments.Add(GetTransfusionComment("T1", GetCannedCommentGuid(_preSpecimenNotAvailableComments, cmbPreComment), txtPreDetails.Text.Trim()));
			if (rdoPostTransfusionNotAvailable.Checked)
				comments.Add(GetTransfusionComment("T2", GetCannedCommentGuid(_postSpecimenNotAvailableComments, cmbPostComment), txtPostDetails.Text.Trim()));
			if (rdoPreClericalCheckFail.Checked)
				comments.Add(GetTransfusionComment("TC", GetCannedCommentGuid(_clericalCheckComments, cmbPreSpecimenComments), txtPreSpecimenComments.Text.Trim()));
			if (rdoPostClericalCheckFail.Checked)
				comments.Add(GetTransfusionComment("TC", GetCannedCommentGuid(_clericalCheckComments, cmbPostSpecimenComments), txtPostSpecimenComments.Text.Trim()));

			// With no transfusions to implicate, the save is PreAndPostSpecimenOnly, which
			// PopulateImplicatedUnitsTab treats as having no units tab.
			bool unitsToImplicate = _patientTransfusions.Count > 0;
			_patientTransfusionReaction.Save(unitsToImplicate ? PatientTransfusionPartialSaveId.Partial_SpecimenChecksOnly : PatientTransfusionPartialSaveId.PreAndPostSpecimenOnly, comments, null, null);
			ReturnToInitialState();
		}

		/// <summary>
		/// Adds the unit entered: it must be one transfused to the patient.
		/// </summary>
		private void btnAddUnit_Click(object sender, EventArgs e)
		{
			// Every leading '=' is stripped, so "==ABC" is matched as "ABC".
			string unitId = txtUnitID.Text.Trim().TrimStart('=');
			foreach (BOL.PatientTransfusion transfusion in _patientTransfusions)
			{
				// The match ignores case, and the first matching transfusion is used.
				if (string.Equals(transfusion.EyeReadableUnitId, unitId, StringComparison.OrdinalIgnoreCase))
				{
					GetTransfusionReactionRecord(transfusion);
					_transfusionReaction.BagReturnedIndicator = chkBagReturned.Checked;
					_transfusionReaction.BagHemolysisInspectionCode = GetHemolysisCode(cmbUnitHemolysis);
					_transfusionReaction.BagClericalChecksOkIndicator = chkBagClericalCheckOK.Checked;
					// Adding the same unit again updates its reaction but keeps one entry in the
					// list that is saved.
					if (!_addedReactions.Contains(_transfusionReaction))
						_addedReactions.Add(_transfusionReaction);
					AddImplicatedUnitItem(transfusion, _transfusionReaction);
					ClearImplicatedUnit();
					return;
				}
			}
			// An unmatched unit keeps its entry so it can be corrected.
			errError.SetVbecsError(txtUnitID, "Unit " + unitId + " was not transfused to this patient.");
		}

		private void btnUnitsOK_Click(object sender, EventArgs e)
		{
			ArrayList comments = new ArrayList();
			if (cmbBagNotReturnedComment.SelectedIndex >= 0)
				comments.Add(GetTransfusionComment("TB", GetCannedCommentGuid(_bagNotReturnedComments, cmbBagNotReturnedComment), string.Empty));
			if (cmbBagComment.SelectedIndex >= 0)
				comments.Add(GetTransfusionComment("TC", GetCannedCommentGuid(_clericalCheckComments, cmbBagComment), string.Empty));
			_patientTransfusionReaction.Save(PatientTransfusionPartialSaveId.Partial_ImplicatedUnits, comments, _addedReactions, null);
			// The list is emptied after the save, so the next units save does not send these
			// reactions again.
			_addedReactions.Clear();
			ReturnToInitialState();
		}

		private void btnSymptomsOK_Click(object sender, EventArgs e)
		{
			DataTable symptoms = new DataTable("PatientSymptom");
			symptoms.Columns.Add("PatientTransfusionReactionGuid", typeof(Guid));
			symptoms.Columns.Add("PatientSymptomId");
			symptoms.Columns.Add("PatientSymptomText");
			symptoms.Columns.Add("DateNoted", typeof(DateTime));
			// Each checked index points into _patientSymptoms, whose entries hold the symptom's id
			// and then its text. At the "other" index the typed text replaces the stored text.
			// Every row takes the reaction-noted date.
			foreach (int index in clbSymptoms.CheckedIndices)
			{
				ArrayList symptom = (ArrayList)_patientSymptoms[index];
				symptoms.Rows.Add(_patientTransfusionReaction.PatientTransfusionReactionGuid, symptom[0], index == _otherSymptomIndex ? txtOtherSymptom.Text.Trim() : symptom[1], dtpDateNoted.Value);
			}
			_patientTransfusionReaction.Save(PatientTransfusionPartialSaveId.Partial_Symptoms, null, null, symptoms);
			ReturnToInitialState();
		}

		private void btnTestsOK_Click(object sender, EventArgs e)
		{
			DataTable tests = new DataTable("SerologicTest");
			tests.Columns.Add("PatientTransfusionReactionGuid", typeof(Guid));
			tests.Columns.Add("TestName");
			tests.Columns.Add("SpecimenTiming");
			tests.Columns.Add("TestResultText");
			tests.Columns.Add("TestedBy");
			tests.Columns.Add("RackName");
			tests.Columns.Add("TestDate", typeof(DateTime));
			foreach (Panel panel in new Panel[] { pnlABO, pnlRh, pnlABS, pnlDAT, pnlPreXM, pnlPostXM })
			{
				// Only result combos with a selection become rows, so unanswered results and the
				// row labels are skipped. When no tester is chosen, the logged-on user's name is
				// saved.
				foreach (Control control in panel.Controls)
				{
					if (control is ComboBoxLookup && ((ComboBox)control).SelectedIndex >= 0)
						tests.Rows.Add(_patientTransfusionReaction.PatientTransfusionReactionGuid, panel.Tag, control.Tag, control.Text,
							cmbTestedBy.SelectedItem == null ? LogonUser.LogonUserName : ((BOL.VbecsUser)cmbTestedBy.SelectedItem).UserNTLoginID, cmbRack.Text, dtpDateTested.Value);
				}
			}
			ArrayList comments = new ArrayList();
			if (cmbTestComment.SelectedIndex >= 0)
				comments.Add(GetTransfusionComment("PT", GetCannedCommentGuid(_testingComments, cmbTestComment), string.Empty));
			_patientTransfusionReaction.Save(PatientTransfusionPartialSaveId.Partial_SerologicTests, comments, null, tests);
			ReturnToInitialState();
		}

		/// <summary>
		/// Finalizes the workup.
		/// </summary>
		private void btnFinalizePrint_Click(object sender, EventArgs e)
		{
			// Finalizing saves no new data; it only moves the workup to the Complete stage.
			_patientTransfusionReaction.Save(PatientTransfusionPartialSaveId.Complete, null, null, null);
			ReturnToInitialState();
		}
		#endregion
	}
}
