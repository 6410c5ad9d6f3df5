using System;
using System.Data;
using System.Windows.Forms;

namespace renrelio.vbecs.GUI
{
	/// <summary>
	/// Summary description for FrmTransfusionReactionWorkup.
	/// </summary>
	public partial class FrmTransfusionReactionWorkup : VbecsBaseForm
	{
		private renrelio.vbecs.GUI.controls.PatientDisplayPanel patientDisplayPanel1;
		private renrelio.vbecs.GUI.controls.VbecsButton btnSpecimenOK;
		private System.Windows.Forms.TabControl tabTRW;
		private System.Windows.Forms.TabPage pageSpecimenChecks;
		private System.Windows.Forms.TextBox txtPostSpecimenUID;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbPostHemolysis;
		private System.Windows.Forms.RadioButton rdoPostClericalCheckFail;
		private System.Windows.Forms.RadioButton rdoPostClericalCheckOK;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbPostComment;
		private System.Windows.Forms.TextBox txtPostDetails;
		private System.Windows.Forms.TextBox txtPreSpecimenUID;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbPreHemolysis;
		private System.Windows.Forms.RadioButton rdoPreClericalCheckFail;
		private System.Windows.Forms.RadioButton rdoPreClericalCheckOK;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbPreComment;
		private System.Windows.Forms.TextBox txtPreDetails;
		private renrelio.vbecs.GUI.controls.VbecsButton btnAddUnit;
		private renrelio.vbecs.GUI.controls.UnitIDTextbox txtUnitID;
		private renrelio.vbecs.GUI.controls.VbecsButton btnUnitsOK;
		private renrelio.vbecs.GUI.controls.VbecsButton btnTestsOK;
		private System.Windows.Forms.DateTimePicker dtpDateNoted;
		private System.Windows.Forms.DateTimePicker dtpDateInvestigated;
		private renrelio.vbecs.GUI.controls.VbecsButton btnSymptomsOK;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbUnitHemolysis;
		private System.Windows.Forms.RadioButton rdoPreTransfusionAvailable;
		private System.Windows.Forms.RadioButton rdoPreTransfusionNotAvailable;
		private System.Windows.Forms.RadioButton rdoPostTransfusionNotAvailable;
		private System.Windows.Forms.TextBox txtPreSpecimenComments;
		private System.Windows.Forms.TextBox txtPostSpecimenComments;
		private System.Windows.Forms.CheckedListBox clbSymptoms;
		private System.Windows.Forms.Panel pnlABS;
		private System.Windows.Forms.Panel pnlDAT;
		private System.Windows.Forms.RadioButton rdoPostTransfusionAvailable;
		private renrelio.vbecs.GUI.controls.VbecsButton btnInvalidateTRW;
		private System.Windows.Forms.Panel pnlABO;
		private System.Windows.Forms.Panel pnlRh;
		private System.Windows.Forms.DateTimePicker dtpDateTested;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbTestedBy;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbRack;
		private System.Windows.Forms.Panel pnlPreXM;
		private System.Windows.Forms.Panel pnlPostXM;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbPreSpecimenComments;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbPostSpecimenComments;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbBagComment;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbBagNotReturnedComment;
		private renrelio.vbecs.GUI.controls.VbecsButton btnFinalizePrint;
		private renrelio.vbecs.GUI.controls.ComboBoxLookup cmbTestComment;
		System.Windows.Forms.Label lblCompleteMessage1;
		#region Member Variables
		// The PatientTransfusionReaction entity that represents this form
		renrelio.vbecs.BOL.PatientTransfusionReaction _patientTransfusionReaction;
		// The patient's post angtibody sample
		renrelio.vbecs.BOL.Specimen _postSpecimen;
		// The patient's pre angtibody sample
		renrelio.vbecs.BOL.Specimen _preSpecimen;
		// The ordered transfusion reaction test
		renrelio.vbecs.BOL.OrderedTest _orderedTest;
		// List of hemolysis inspections
		// FYI - at the moment we are using the same list for pre, post, and unit comments
		System.Collections.ArrayList _hemolysisInspections;
		// List of canned comments related to the TRW screen
		System.Data.DataTable _preSpecimenNotAvailableComments;
		System.Data.DataTable _postSpecimenNotAvailableComments;
		System.Data.DataTable _clericalCheckComments;
		System.Data.DataTable _bagNotReturnedComments;
		System.Data.DataTable _testingComments;
		// List of patient symptoms
		System.Collections.ArrayList _patientSymptoms;
		int _otherSymptomIndex;
		// List of serologic test results
		System.Collections.ArrayList _aboInterps;
		System.Collections.ArrayList _rhInterps;
		System.Collections.ArrayList _datInterps;
		System.Collections.ArrayList _xmInterps;
		System.Collections.ArrayList _absInterps;
		System.Collections.ArrayList _patientTransfusions;
		System.Collections.ArrayList _implicatedTransfusionRecords;
		System.Collections.ArrayList _transfusionReactions;
		// The currently selected transfusion reaction
		renrelio.vbecs.BOL.TransfusionReaction _transfusionReaction;
		System.Collections.ArrayList _patientTransfusionReactionComments;
		// List of racks
		System.Data.DataTable _racks;
		System.Collections.ArrayList _alWorkloadProcessIds;
		#endregion
		#region Set New Form Properties
		/// <summary>
		/// Loads property values from the database
		/// </summary>
		private void SetComponentProperties()
		{
			this.vbecsLogo1.Title = this.Text.Replace("VBECS - ", "");

			this.hlpHelp.HelpNamespace = System.Environment.CurrentDirectory + "\\VBECS.chm";
			this.hlphelpChm.HelpNamespace = System.Environment.CurrentDirectory + "\\VBECS.chm";
			base.SetThisHelpFile(this, Common.StrRes.HelpFiles.UC021.FrmTransfusionReactionWorkup());

			this.btnSpecimenOK.Text = "&OK";
			this.btnSpecimenOK.EnabledButton = false;
			this.btnInvalidateTRW.Text = "&Invalidate TRW";
			this.btnInvalidateTRW.EnabledButton = false;
			this.btnFinalizePrint.Text = "&Finalize/Print TRW";
			this.btnFinalizePrint.EnabledButton = false;
			this.btnAddUnit.Text = "&Add";
			this.btnAddUnit.EnabledButton = false;
			this.btnUnitsOK.Text = "&OK";
			this.btnUnitsOK.EnabledButton = false;
			this.btnSymptomsOK.Text = "&OK";
			this.btnSymptomsOK.EnabledButton = false;
			this.btnTestsOK.Text = "&OK";
			this.btnTestsOK.EnabledButton = true;

			dtpDateInvestigated.CustomFormat = Common.VBECSDateTime.DateTimeFormat;
			dtpDateNoted.CustomFormat = Common.VBECSDateTime.DateTimeFormat;
			dtpDateTested.CustomFormat = Common.VBECSDateTime.DateTimeFormat;
			DateTime currentDateTime = BOL.VBECSDateTime.GetDivisionCurrentDateTime();
			dtpDateInvestigated.MaxDate = currentDateTime;
			dtpDateInvestigated.Value = currentDateTime;
			dtpDateNoted.MaxDate = currentDateTime;
			dtpDateNoted.Value = currentDateTime;
			dtpDateTested.MaxDate = currentDateTime;
			dtpDateTested.Value = currentDateTime;

			using (new WaitCursor())
			{
				LoadHemolysisInspection();
				LoadSpecimenNotAvailableComments();
				LoadClericalCheckComments();
				LoadBagNotReturnedComments();
				LoadPatientSymptoms();
				LoadPatientDetails();
				LoadRacks();
				LoadUsers();
				LoadTestingComments();
			}

			this.tabTRW.TabPages.Clear();
			base.IsDirty = false;

			this._alWorkloadProcessIds = new System.Collections.ArrayList();
			this._alWorkloadProcessIds.Add(Common.WorkloadProcessID.TransfusionReactionWorkup);
		}
		/// <summary>
		/// Form reset
		/// </summary>
		void ReturnToInitialState()
		{
			ClearImplicatedUnit();
			this.tabTRW.TabPages.Clear();
			this.errError.SetVbecsError(this.txtPreSpecimenUID, "");
			this.errError.SetVbecsError(this.txtPostSpecimenUID, "");
			LoadInitialObjects();
			SetComponentProperties();
			PopulateSpecimenChecksTab();
			PopulateImplicatedUnitsTab();
			PopulateSymptomsTab();
			PopulateSerologicTestsTab();
		}
		/// <summary>
		/// Loads business objects for the TRW screen
		/// </summary>
		private void LoadInitialObjects()
		{
			using (new WaitCursor())
			{
				_orderedTest = new BOL.OrderedTest(_orderedTest.OrderedTestGuid, _orderedTest.PatientOrderGuid);

				_patientTransfusionReaction = new BOL.PatientTransfusionReaction(_orderedTest.OrderedTestGuid);
				_patientTransfusionReaction.SetInitialBrokenRules(this.Name, "TrwHemolysis");

				_patientTransfusionReaction.Valid += new EventHandler(CheckSpecimensValid);
				_patientTransfusionReaction.Invalid += new EventHandler(CheckSpecimensValid);
				_patientTransfusionReaction.IsDirtyChanged += new EventHandler(CheckSpecimensValid);

				if (_patientTransfusionReaction.IsNew)
				{
					_patientTransfusionReaction.PatientGuid = _orderedTest.PatientGuid;
					_patientTransfusionReaction.EntryDateTime = BOL.VBECSDateTime.GetDivisionCurrentDateTime();
					_patientTransfusionReaction.EntryTechId = Common.LogonUser.LogonUserName;
				}

				_preSpecimen = new BOL.Specimen(_patientTransfusionReaction.PreSpecimenGuid);
				_postSpecimen = new BOL.Specimen(_patientTransfusionReaction.PostSpecimenGuid);

				Guid[] lockGuids ={_orderedTest.OrderedTestGuid, _patientTransfusionReaction.PatientTransfusionReactionGuid, _patientTransfusionReaction.PreSpecimenGuid, _patientTransfusionReaction.PostSpecimenGuid};
				if (!SetLocks(lockGuids))
				{
					this.DialogResult = DialogResult.Abort;
					this.Close();
					return;
				}

				_patientTransfusions = BOL.PatientTransfusion.GetPatientTransfusionRecords(_patientTransfusionReaction.PatientGuid);
				_implicatedTransfusionRecords = _patientTransfusionReaction.GetImplicatedTransfusionRecords();
				_transfusionReactions = _patientTransfusionReaction.GetTransfusionReactionRecords();
				_patientTransfusionReactionComments = BOL.PatientTransfusionComment.GetComments(Guid.Empty, _patientTransfusionReaction.PatientTransfusionReactionGuid);

				SetPreSpecimenBrokenRules();
				SetPostSpecimenBrokenRules();
			}
		}
		/// <summary>
		/// Check if comment is selected from the combobox/typed in the textbox
		/// </summary>
		/// <param name="cmb">combobox</param>
		/// <param name="txt">textbox</param>
		/// <returns>true if comment is complete, otherwise false</returns>
		bool IsCommentComplete(controls.ComboBoxLookup cmb, TextBox txt)
		{
			if (cmb.SelectedIndex < 0)
				return false;
			else if (cmb.Text.ToUpper() == "OTHER" && txt.Text.Trim().Length == 0)
				return false;
			else
				return true;
		}
		/// <summary>
		/// Load hemolysis options for Pre and Post Specimen Checks
		/// </summary>
		void LoadHemolysisInspection()
		{
			cmbPreHemolysis.Items.Clear();
			cmbPostHemolysis.Items.Clear();
			cmbUnitHemolysis.Items.Clear();
			_hemolysisInspections = BOL.PatientTransfusionReaction.GetHemolysisInspectionList();
			foreach (System.Collections.ArrayList al in _hemolysisInspections)
			{
				cmbPreHemolysis.Items.Add(al[1].ToString());
				cmbPostHemolysis.Items.Add(al[1].ToString());
				cmbUnitHemolysis.Items.Add(al[1].ToString()); 
			}
		}
		/// <summary>
		/// Load comments for the T1 and T2 contexts (not available for Pre and Post)
		/// </summary>
		void LoadSpecimenNotAvailableComments()
		{
			cmbPreComment.Items.Clear();
			cmbPostComment.Items.Clear();
			_preSpecimenNotAvailableComments = BOL.CannedComment.GetCannedComments(Common.LogonUser.LogonUserDivisionCode, "T1");
			_postSpecimenNotAvailableComments = BOL.CannedComment.GetCannedComments(Common.LogonUser.LogonUserDivisionCode, "T2");
			foreach (DataRow dr in _preSpecimenNotAvailableComments.Rows)
				cmbPreComment.Items.Add(dr["CannedCommentText"].ToString());
			foreach (DataRow dr in _postSpecimenNotAvailableComments.Rows)
				cmbPostComment.Items.Add(dr["CannedCommentText"].ToString());
		}
		/// <summary>
		/// Load comments the for TC context (clerical check)
		/// </summary>
		void LoadClericalCheckComments()
		{
			cmbPreSpecimenComments.Items.Clear();
			cmbPostSpecimenComments.Items.Clear();
			cmbBagComment.Items.Clear();
			_clericalCheckComments = BOL.CannedComment.GetCannedComments(Common.LogonUser.LogonUserDivisionCode, "TC");
			foreach (DataRow dr in _clericalCheckComments.Rows)
			{
				cmbPreSpecimenComments.Items.Add(dr["CannedCommentText"].ToString());
				cmbPostSpecimenComments.Items.Add(dr["CannedCommentText"].ToString());
				cmbBagComment.Items.Add(dr["CannedCommentText"].ToString());
			}
		}
		/// <summary>
		/// Load comments the for TB context (bag not returned)
		/// </summary>
		void LoadBagNotReturnedComments()
		{
			cmbBagNotReturnedComment.Items.Clear();
			_bagNotReturnedComments = BOL.CannedComment.GetCannedComments(Common.LogonUser.LogonUserDivisionCode, "TB");
			foreach (DataRow dr in _bagNotReturnedComments.Rows)
				cmbBagNotReturnedComment.Items.Add(dr["CannedCommentText"].ToString());
		}
		/// <summary>
		/// Load comments the for PT context (testing)
		/// </summary>
		void LoadTestingComments()
		{
			cmbTestComment.Items.Clear();
			_testingComments = BOL.CannedComment.GetCannedComments(Common.LogonUser.LogonUserDivisionCode, "PT");
			foreach (DataRow dr in _testingComments.Rows)
				cmbTestComment.Items.Add(dr["CannedCommentText"].ToString());
		}
		/// <summary>
		/// Load patient symptoms and store the index of other in a member variable
		/// </summary>
		void LoadPatientSymptoms()
		{
			int count = 0;
			clbSymptoms.Items.Clear();
			_patientSymptoms = BOL.PatientTransfusionReaction.GetPatientSymptomList();
			count = _patientSymptoms.Count;
			for (int i = 0; i < count; i++)
			{
				System.Collections.ArrayList symptoms = (System.Collections.ArrayList)_patientSymptoms[i];
				clbSymptoms.Items.Add(symptoms[1].ToString());
				if (symptoms[1].ToString().Trim().ToUpper().StartsWith("OTHER"))
					_otherSymptomIndex = i;
			}
		}
		/// <summary>
		/// Loads patient details into the patientDisplayPanel
		/// </summary>
		void LoadPatientDetails()
		{
			this.patientDisplayPanel1.Patient = _orderedTest.Patient;
		}
		/// <summary>
		/// Load serologic test results to the corresponding combo boxes
		/// </summary>
		void LoadInterps()
		{
			System.Data.DataTable dataTable = BOL.ReferenceData.GetTestResultList();
			_absInterps = new System.Collections.ArrayList(3);
			_datInterps = new System.Collections.ArrayList(3);
			_aboInterps = new System.Collections.ArrayList(6);
			_rhInterps = new System.Collections.ArrayList(4);
			_xmInterps = new System.Collections.ArrayList(5);
			foreach (System.Data.DataRow dRow in dataTable.Rows)
			{
				BOL.TestResult tr = new renrelio.vbecs.BOL.TestResult(dRow);
				switch (tr.TestResultId.Trim())
				{
					case "A":
						_aboInterps.Add(tr);
						break;
					case "AB":
						_aboInterps.Add(tr);
						break;
					case "B":
						_aboInterps.Add(tr);
						break;
					case "C":
						_xmInterps.Add(tr);
						break;
					case "D":
						_xmInterps.Add(tr);
						break;
					case "G":
						_xmInterps.Add(tr);
						break;
					case "I":
						_rhInterps.Add(tr);
						break;
					case "J":
						_xmInterps.Add(tr);
						break;
					case "N":
						_rhInterps.Insert(0, tr);
						_absInterps.Insert(0, tr);
						_datInterps.Insert(0, tr);
						break;
					case "O":
						_aboInterps.Add(tr);
						break;
					case "P":
						_rhInterps.Insert(0, tr);
						_absInterps.Insert(0, tr);
						_datInterps.Insert(0, tr);
						break;
					case "X":
						_aboInterps.Add(tr);
						_rhInterps.Add(tr);
						_absInterps.Add(tr);
						_datInterps.Add(tr);
						_xmInterps.Add(tr);
						break;
					default:
						break;
				}
			}
			AddInterps(pnlABO, _aboInterps);
			AddInterps(pnlRh, _rhInterps);
			AddInterps(pnlABS, _absInterps);
			AddInterps(pnlDAT, _datInterps);
			AddInterps(pnlPreXM, _xmInterps);
			AddInterps(pnlPostXM, _xmInterps);
		}
		/// <summary>
		/// Load racks for the logged in division
		/// </summary>
		void LoadRacks()
		{
			cmbRack.Items.Clear();
			_racks = BOL.Rack.GetDailyQCRacks(BOL.VBECSDateTime.GetDivisionCurrentDateTime());
			foreach (DataRow dr in _racks.Rows)
				cmbRack.Items.Add(dr["RackName"].ToString().Trim());
		}
		/// <summary>
		/// Load active users for the logged in division and selects current user in combo box
		/// </summary>
		void LoadUsers()
		{
			cmbTestedBy.Items.Clear();
			cmbTestedBy.DisplayMember = "UserName";
			System.Collections.ArrayList al = BOL.VbecsUser.GetActiveDivisionUsers(Common.LogonUser.LogonUserDivisionCode);
			foreach (BOL.VbecsUser vu in al)
			{
				cmbTestedBy.Items.Add(vu);
				if (vu.UserNTLoginID == VbecsBaseForm.ThisUser.UserNTLoginID)
					cmbTestedBy.SelectedItem = vu;
			}
		}
		/// <summary>
		/// Load interpretations into groups of mutually exclusive radio buttons of the corresponding tests
		/// </summary>
		/// <param name="controlPanel">Panel which hosts the groups of radio buttons</param>
		/// <param name="interps">List of serologic test results</param>
		void AddInterps(System.Windows.Forms.Panel controlPanel, System.Collections.ArrayList interps)
		{
			foreach (System.Windows.Forms.Control control in controlPanel.Controls)
			{
				if (control.GetType() == typeof(controls.ComboBoxLookup))
				{
					((ComboBox)control).Items.Clear();
					foreach (BOL.TestResult tr in interps)
						((ComboBox)control).Items.Add(tr.TestResultText);
				}
			}
		}
		/// <summary>
		/// Returns the selected transfusion comment object 
		/// </summary>
		/// <param name="context">transfusion comment context</param>
		/// <param name="cannedCommentGuid">guid of selected canned comment</param>
		/// <param name="details">detailed comment</param>
		/// <returns>The selected transfusion comment with the properties appropriately set</returns>
		private renrelio.vbecs.BOL.PatientTransfusionComment GetTransfusionComment(string context, Guid cannedCommentGuid, string details)
		{
			BOL.PatientTransfusionComment trc = new BOL.PatientTransfusionComment();
			trc.CommentCategoryCode = context;
			trc.PatientTransfusionReactionGuid = _patientTransfusionReaction.PatientTransfusionReactionGuid;
			if (details.Length > 0)
				trc.PatientTransfusionCommentText = details;
			if (cannedCommentGuid != Guid.Empty)
				trc.CannedCommentGuid = cannedCommentGuid;
			trc.RecordStatusCode = Common.Utility.GetRecordStatusCodeCharFromEnum(Common.RecordStatusCode.Active).ToString();
			return trc;
		}
		/// <summary>
		/// Adds a tab-page to the box if it is not already there
		/// </summary>
		/// <param name="tabPage">Tab page to be added</param>
		void AddTabPage(TabPage tabPage)
		{
			if (tabTRW.TabPages.IndexOf(tabPage) < 0)
				tabTRW.TabPages.Add(tabPage);
		}
		/// <summary>
		/// Event fires when Cancel button clicked
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Check through a list of transfusion records to locate the record that belongs to the current reaction, if it does not exist create one
		/// </summary>
		/// <param name="transfusion">Patient transfusion record</param>
		void GetTransfusionReactionRecord(BOL.PatientTransfusion transfusion)
		{
			foreach (BOL.TransfusionReaction tr in _transfusionReactions)
				if (tr.PatientTransfusionGuid == transfusion.PatientTransfusionGuid)
				{
					_transfusionReaction = tr;
					return;
				}
			_transfusionReaction = new renrelio.vbecs.BOL.TransfusionReaction();
			_transfusionReaction.PatientTransfusionGuid = transfusion.PatientTransfusionGuid;
			_transfusionReaction.PatientTransfusionReactionGuid = _patientTransfusionReaction.PatientTransfusionReactionGuid;
			_transfusionReaction.TagNotScannedIndicator = !(this.txtUnitID.Barcode);
		}
		/// <summary>
		/// Return hemolysis covenience text based on the given code
		/// </summary>
		/// <param name="hemolysisCode">Hemolysis check code</param>
		/// <returns>Hemolysis covenience text</returns>
		private string GetHemolysis(string hemolysisCode)
		{
			foreach (System.Collections.ArrayList al in _hemolysisInspections)
				if (al[0].ToString() == hemolysisCode)
					return al[1].ToString();
			return "";
		}
		/// <summary>
		/// Used in the population of a hemolysis combobox from the hemolysis table
		/// </summary>
		/// <param name="hemolysisCode">code string from the Transfusion Reaction object</param>
		/// <returns>integer of the combo box item index (-1 if no item matches)</returns>
		int GetHemolysisIndex(string hemolysisCode)
		{
			for (int i = 0; i < _hemolysisInspections.Count; i++)
			{
				System.Collections.ArrayList al = (System.Collections.ArrayList)_hemolysisInspections[i];
				if (al[0].ToString() == hemolysisCode)
					return i;
			}
			return -1;
		}
		/// <summary>
		/// Event fires when Invalidate TRW button is clicked
		/// </summary>
		private void InvalidateTRW(object sender, System.EventArgs e)
		{
			if (GuiMessenger.ShowMessageBox(Common.StrRes.ConfMsg.Common.InvalidateTestResults()) == DialogResult.Yes)
			{
				_patientTransfusionReaction.Invalidate(_orderedTest);
				ReturnToInitialState();
			}
		}
		/// <summary>
		/// Enables/Disables specimen validation controls
		/// </summary>
		/// <param name="enable">Value to enable/disable controls</param>
		void EnableSpecimenCheckControls(bool enable)
		{
			this.dtpDateInvestigated.Enabled = enable;
			this.dtpDateNoted.Enabled = enable;
			this.rdoPreTransfusionAvailable.Enabled = enable;
			this.rdoPreTransfusionNotAvailable.Enabled = enable;
			this.txtPreSpecimenUID.ReadOnly = !enable;
			this.cmbPreHemolysis.Enabled = enable;
			this.rdoPreClericalCheckOK.Enabled = enable;
			this.rdoPreClericalCheckFail.Enabled = enable;
			this.cmbPreSpecimenComments.Enabled = enable;
			this.txtPreSpecimenComments.ReadOnly = !enable;
			this.cmbPreComment.Enabled = enable;
			this.txtPreDetails.ReadOnly = !enable;
			this.rdoPostTransfusionAvailable.Enabled = enable;
			this.rdoPostTransfusionNotAvailable.Enabled = enable;
			this.txtPostSpecimenUID.ReadOnly = !enable;
			this.cmbPostHemolysis.Enabled = enable;
			this.rdoPostClericalCheckOK.Enabled = enable;
			this.rdoPostClericalCheckFail.Enabled = enable;
			this.cmbPostSpecimenComments.Enabled = enable;
			this.txtPostSpecimenComments.ReadOnly = !enable;
			this.cmbPostComment.Enabled = enable;
			this.txtPostDetails.ReadOnly = !enable;
			this.btnSymptomsOK.Enabled = enable;
			this.btnSpecimenOK.EnabledButton = false;
		}
		/// <summary>
		/// Resets Specimen Checks screen values
		/// </summary>
		void ResetSpecimenChecks()
		{
			this.rdoPreTransfusionAvailable.Checked = false;
			this.rdoPreTransfusionNotAvailable.Checked = false;
			this.txtPreSpecimenUID.Text = "";
			this.cmbPreHemolysis.Text = "";
			this.cmbPreHemolysis.SelectedIndex = -1;
			this.rdoPreClericalCheckFail.Checked = false;
			this.rdoPreClericalCheckOK.Checked = false;
			this.cmbPreComment.Text = "";
			this.cmbPreComment.SelectedIndex = -1;
			this.txtPreDetails.Text = "";
			this.cmbPreSpecimenComments.Text = "";
			this.cmbPreSpecimenComments.SelectedIndex = -1;
			this.txtPreSpecimenComments.Text = "";

			this.rdoPostTransfusionAvailable.Checked = false;
			this.rdoPostTransfusionNotAvailable.Checked = false;
			this.txtPostSpecimenUID.Text = "";
			this.cmbPostHemolysis.Text = "";
			this.cmbPostHemolysis.SelectedIndex = -1;
			this.rdoPostClericalCheckFail.Checked = false;
			this.rdoPostClericalCheckOK.Checked = false;
			this.cmbPostComment.Text = "";
			this.cmbPostComment.SelectedIndex = -1;
			this.txtPostDetails.Text = "";
			this.cmbPostSpecimenComments.Text = "";
			this.cmbPostSpecimenComments.SelectedIndex = -1;
			this.txtPostSpecimenComments.Text = "";
		}
		/// <summary>
		/// Sets pre specimen related rules
		/// </summary>
		private void SetPreSpecimenBrokenRules()
		{
			if (_preSpecimen != null)
			{
				_preSpecimen.SetInitialBrokenRules(this.Name, "PreSpecimenTrwAvailable");
				_preSpecimen.Valid += new EventHandler(CheckSpecimensValid);
				_preSpecimen.Invalid += new EventHandler(CheckSpecimensValid);
				_preSpecimen.IsDirtyChanged += new EventHandler(CheckSpecimensValid);
				CheckSpecimensValid(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Sets post specimen related rules
		/// </summary>
		private void SetPostSpecimenBrokenRules()
		{
			if (_postSpecimen != null)
			{
				_postSpecimen.SetInitialBrokenRules(this.Name, "PostSpecimenTrwAvailable");
				_postSpecimen.Valid += new EventHandler(CheckSpecimensValid);
				_postSpecimen.Invalid += new EventHandler(CheckSpecimensValid);
				_postSpecimen.IsDirtyChanged += new EventHandler(CheckSpecimensValid);
				CheckSpecimensValid(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Verifies Pre and Post specimens are valid
		/// </summary>
		private void CheckSpecimensValid(object sender, System.EventArgs e)
		{
			if (_patientTransfusionReaction.PartialSaveId >= Common.PatientTransfusionPartialSaveId.Partial_SpecimenChecksOnly)
				btnSpecimenOK.EnabledButton = false;
			else
			{
				//
				// Pre Specimen Checks
				//
				bool preTrwComplete = true;
				//sample available and valid
				if (rdoPreTransfusionAvailable.Checked)
				{
					if (!_preSpecimen.IsValid || !_patientTransfusionReaction.IsValid || (!rdoPreClericalCheckOK.Checked && !rdoPreClericalCheckFail.Checked))
						preTrwComplete = false;
					if (rdoPreClericalCheckFail.Checked && !IsCommentComplete(this.cmbPreSpecimenComments, this.txtPreSpecimenComments))
						preTrwComplete = false;
				}
				//sample not available
				else if (rdoPreTransfusionNotAvailable.Checked)
				{
					if (!IsCommentComplete(this.cmbPreComment, this.txtPreDetails))
						preTrwComplete = false;
				}
				else
					preTrwComplete = false;

				//
				// Post Specimen Checks
				//
				bool postTrwComplete = true;
				//sample available and valid
				if (rdoPostTransfusionAvailable.Checked)
				{
					if (!_postSpecimen.IsValid || !_patientTransfusionReaction.IsValid || (!rdoPostClericalCheckOK.Checked && !rdoPostClericalCheckFail.Checked))
						postTrwComplete = false;
					if (rdoPostClericalCheckFail.Checked && !IsCommentComplete(this.cmbPostSpecimenComments, this.txtPostSpecimenComments))
						postTrwComplete = false;
				}
				//sample not available
				else if (rdoPostTransfusionNotAvailable.Checked)
				{
					if (!IsCommentComplete(this.cmbPostComment, this.txtPostDetails))
						postTrwComplete = false;
				}
				else
					postTrwComplete = false;

				btnSpecimenOK.EnabledButton =
					preTrwComplete && postTrwComplete;
			}
		}
		/// <summary>
		/// Populates the specimen checks tab with data
		/// </summary>
		private void PopulateSpecimenChecksTab()
		{
			if (_patientTransfusionReaction.PartialSaveId >= Common.PatientTransfusionPartialSaveId.Partial_SpecimenChecksOnly)
			{
				AddTabPage(this.pageSpecimenChecks);
				_preSpecimen = new renrelio.vbecs.BOL.Specimen(_patientTransfusionReaction.PreSpecimenGuid);
				_postSpecimen = new renrelio.vbecs.BOL.Specimen(_patientTransfusionReaction.PostSpecimenGuid);
				LoadSavedSpecimens();
				EnableSpecimenCheckControls(false);
			}
			else
			{
				AddTabPage(this.pageSpecimenChecks);
				EnableSpecimenCheckControls(true);
				ResetSpecimenChecks();
			}
			lblCompleteMessage1.Visible = _patientTransfusionReaction.PartialSaveId == Common.PatientTransfusionPartialSaveId.PreAndPostSpecimenOnly;
		}
		#endregion
	}
}
