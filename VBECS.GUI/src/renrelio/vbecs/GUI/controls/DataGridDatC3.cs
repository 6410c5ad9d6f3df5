/*
 * Hosts a single grid where a technologist enters an anti-complement (C3d) result for one patient
 * test, with optional positive and negative control rows. CreateDatC3Table builds the one-row
 * backing table from an OrderedTest, and SetDataSource binds it and keeps it in _dtDATC3d, which
 * every later handler indexes by the grid's current row. Keystrokes and text edits in the C3d, CC
 * and Interp cells are checked against per-column character sets, written to the row, and then
 * UpdateIndicator sets each row's "V", "E" or blank status. Choosing a lot number loads reagents
 * into a combo box, checks expiry and inspection, and adds or drops the control rows depending on
 * whether the reagent already has a result on TestDate. The division's ServiceTypeIndicator, or an
 * inactive test, decides whether full reactions are entered or only the interpretation.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using renrelio.vbecs.BOL;
using VBECSCommon = renrelio.vbecs.Common;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// Summary description for DataGridDatC3.
	/// </summary>
	public class DataGridDatC3 : Panel
	{
		#region Field Declarations
		/// <summary>
		/// Maps a raw reaction code to "P", "N" or "X". InitializeLookup fills it and
		/// UpdateIndicator reads it for the C3d and CC cells.
		/// </summary>
		private System.Collections.Hashtable	resultLookup;
		private System.Windows.Forms.DataGridTableStyle		_dgAntiC3TableStyle;
		private System.Windows.Forms.DataGridTextBoxColumn	_dcTextBox;
		private DataGridKeyTrapTextBoxColumn		_dcTextKeyTrapCol;
        private VbecsDataGrid dgAntiC3;
		private System.ComponentModel.IContainer	components;
		/// <summary>
		/// The bound results table. Only SetDataSource assigns it, and only when the table has
		/// rows. Nearly every handler reads it with the grid's current row number.
		/// </summary>
		private System.Data.DataTable				_dtDATC3d;
		/// <summary>
		/// Built from the logon user's division in the constructor, where a failure is swallowed
		/// and leaves it null. AddAntiC3CustomDataTableStyle checks it for null, and the
		/// DivisionCode setter replaces it.
		/// </summary>
		private Division							_division;
		/// <summary>
		/// Help text for the current column. SetValidEntries writes it and the ValidEntries
		/// property returns it.
		/// </summary>
		private string								_validEntries;		
		private Guid								_parentFormGuid	= Guid.Empty;	//Guid of parent Form
        private Button btnClear;
		private System.Windows.Forms.ToolTip toolTip1;
		private ComboBoxLookup cmbBox;
		private ComboBoxLookup cmbBoxComment;
		/// <summary>
		/// Reagent rows loaded when the lot number cell is entered. cmbBox_SelectedIndexChanged
		/// looks the chosen lot up in this table, so it must be filled before a lot can be picked.
		/// </summary>
		private System.Data.DataTable		_dtReagents;		
		private OrderedTest					_orderedTest;
		private string						_testingTech;
		private DateTime					_testDate;
		/// <summary>
		/// Lot number and manufacturer pairs the user refused in the expired-antisera dialog. These
		/// lots are left out of the lot list for the life of the control.
		/// </summary>
		private DataTable					_dtRemovedLotNumbers;
		/// <summary>
		/// Guard that is true while this code itself writes into a cell's text box. It makes
		/// _dcTextKeyTrapCol_TextChanged return at once, so the control's own writes are not
		/// validated a second time.
		/// </summary>
		private bool  _keyPressEventHandled = false;
		/// <summary>
		/// Set by SetDataSource: false when the bound table is empty and true otherwise.
		/// </summary>
		public bool enableInvalidation = false;
		#endregion
		
		/// <summary>
		/// Raised by OnCellChanged with the inner grid as the sender, not this panel.
		/// </summary>
		public event CellChangedEventHandler CellChanged;

		public DataGridDatC3()
		{
			// InitializeComponent must run first, because InitializeGrid wires events on the
			// controls it creates.
			InitializeComponent();

			try
			{
				// The division is created before InitializeGrid because the style builder reads
				// ServiceTypeIndicator to decide what kind of lot number column to add.
				_division = new Division(VBECSCommon.LogonUser.LogonUserDivisionCode);
			}
			catch
			{
			}
			
			InitializeGrid();

			// Holds the lots refused by CheckForExpiredAntisera. CaseSensitive makes Select
			// compare lot numbers and manufacturers exactly.
			_dtRemovedLotNumbers = new DataTable();
			_dtRemovedLotNumbers.Columns.Add("Lot_Number");
			_dtRemovedLotNumbers.Columns.Add("Manufacturer");
			_dtRemovedLotNumbers.CaseSensitive = true;

		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container, and with it the tooltip, before the base panel
			// releases its child controls.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataGridDatC3));
            this.dgAntiC3 = new renrelio.vbecs.GUI.controls.VbecsDataGrid();
            this.cmbBox = new renrelio.vbecs.GUI.controls.ComboBoxLookup();
            this.cmbBoxComment = new renrelio.vbecs.GUI.controls.ComboBoxLookup();
            this.btnClear = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgAntiC3)).BeginInit();
            this.SuspendLayout();
            // 
            // dgAntiC3
            // 
            this.dgAntiC3.AllowSorting = false;
            this.dgAntiC3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgAntiC3.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgAntiC3.CaptionText = "Direct Antiglobulin Test (DAT Comp)";
            this.dgAntiC3.CaptionVisible = false;
            this.dgAntiC3.DataMember = "";
            this.dgAntiC3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgAntiC3.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgAntiC3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgAntiC3.Name = "dgAntiC3";
            this.dgAntiC3.RowHeadersVisible = false;
            this.dgAntiC3.Size = new System.Drawing.Size(344, 76);
            this.dgAntiC3.TabIndex = 63;
            this.dgAntiC3.ToolTipColumn = -1;
            this.dgAntiC3.CurrentCellChanged += new System.EventHandler(this.dgAntiC3_CurrentCellChanged);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.Location = new System.Drawing.Point(322, 1);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(20, 20);
            this.btnClear.TabIndex = 64;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.toolTip1.SetToolTip(this.btnClear, renrelio.vbecs.Common.StrRes.Tooltips.Common.ClearResults().ResString);
            // 
            // cmbBox
            // 
            this.cmbBox.MaxLength = 15;
            this.cmbBox.Name = "cmbBox";
            this.cmbBox.TabIndex = 0;
            this.cmbBox.Width = 93;
            this.cmbBox.SelectedIndexChanged += new System.EventHandler(this.cmbBox_SelectedIndexChanged);
            this.cmbBox.Validating += new System.ComponentModel.CancelEventHandler(this.cmbBox_Validating);
            // 
            // cmbBoxComment
            // 
            this.cmbBoxComment.MaxLength = 255;
            this.cmbBoxComment.Name = "cmbBoxComment";
            this.cmbBoxComment.TabIndex = 0;
            this.cmbBoxComment.Width = 58;
            this.cmbBoxComment.Validating += new System.ComponentModel.CancelEventHandler(this.cmbBoxComment_Validating);
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // DataGridDatC3
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btnClear,
            this.dgAntiC3});
            this.Name = "DataGridDatC3";
            this.Size = new System.Drawing.Size(344, 76);
            ((System.ComponentModel.ISupportInitialize)(this.dgAntiC3)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion

        #region IUserActivity_CodeBlock
        public event EventHandler UserActivity;
        /// <summary>
        /// Raises UserActivity. It runs on key presses, on the clear button and on every
        /// OnCellChanged, so any of these counts as activity.
        /// </summary>
        protected void OnUserActivity()
        {
            if (UserActivity != null)
            {
                UserActivity(this, EventArgs.Empty);
            }
        }
        #endregion
		#region Properties
		/// <summary>
		/// Sets the DataGridPanel with the appropriate form guid.  This 
		/// Guid represents the initial parent of the datagrid.  This will
		/// determine what message to place at the top of the screen, as well
		/// as, which form to close in cacse of a lock.
		/// </summary>
		public Guid ParentFormGuid
		{
			// Throws BusinessObjectException while the value is still Guid.Empty, so the host form
			// must assign it before anything reads it.
			get 
			{
				if (_parentFormGuid == Guid.Empty)
					throw new BusinessObjectException("Locking Requirement missing -- ParentFormGuid not set.");
				return _parentFormGuid;
			}
			set 
			{
				_parentFormGuid = value;
			}
		}

		/// <summary>
		/// Gets/sets Division Code.
		/// </summary> 
		public string DivisionCode
		{
			get
			{
				// Reads through _division, which is null if the constructor's lookup failed.
				return _division.DivisionCode;
			} 
			// A null value is ignored and the old division is kept. A new division does not
			// rebuild the table style, so the lot column kind stays as it was chosen at
			// construction.
			set
			{
				if (value != null)
					_division = new Division(value);
			}
		}

		/// <summary>
		/// Gets valid inputs for the current column.
		/// </summary> 
		public string ValidEntries
		{
			get
			{				
				return _validEntries;
			}			
		}
		
		/// <summary>
		/// Gets the Lot Number that was entered in the grid.
		/// </summary> 
		public string LotNumber
		{
			get
			{
				// Like the other row accessors, this reads the grid's current row. A DBNull lot
				// number comes back as an empty string.
				int row = dgAntiC3.CurrentCell.RowNumber;

				if (!_dtDATC3d.Rows[row].IsNull("LotNumber"))
					return _dtDATC3d.Rows[row]["LotNumber"].ToString();
				else
					return String.Empty;
			}
		}

		/// <summary>
		/// Gets the Expiration Date that was entered in the grid.
		/// </summary> 
		public DateTime ExpirationDate
		{
			get
			{
				// A null expiration comes back as DateTime.MinValue, which callers can test for.
				int row = dgAntiC3.CurrentCell.RowNumber;

				if (!_dtDATC3d.Rows[row].IsNull("ExpirationDate"))
					return (DateTime)_dtDATC3d.Rows[row]["ExpirationDate"];
				else
					return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Gets the Manufacturer Name that has been chosen for the entered lot number.
		/// </summary> 
		public string Manufacturer
		{
			get
			{
				// The manufacturer is filled from the chosen reagent row in
				// cmbBox_SelectedIndexChanged and is blank until a lot is picked.
				int row = dgAntiC3.CurrentCell.RowNumber;

				if (!_dtDATC3d.Rows[row].IsNull("Manufacturer"))
					return _dtDATC3d.Rows[row]["Manufacturer"].ToString();
				else
					return String.Empty;
			}
		}

		/// <summary>
		/// Gets the Reagent Guid that he user has chosen based on the entered lot number.
		/// </summary> 
		public Guid ReagentGuid
		{
			get
			{
				// Returns Guid.Empty until a lot has been chosen. IsReadyToSave and
				// CurrentCellChanged also treat a null ReagentGuid as "no lot yet".
				int row = dgAntiC3.CurrentCell.RowNumber;

				if (!_dtDATC3d.Rows[row].IsNull("ReagentGuid"))
					return (Guid)_dtDATC3d.Rows[row]["ReagentGuid"];
				else
					return Guid.Empty;
			}
		}

		/// <summary>
		/// Gets/Sets the patient test that this grid is attached to.
		/// </summary> 
		public OrderedTest OrderedTest
		{
			get
			{
				return _orderedTest;
			}
			set
			{
				_orderedTest = value;
			}
		}

		/// <summary>
		/// Gets/Sets the technologist who is entering data into the grid.
		/// </summary> 
		public string TestingTech
		{
			get
			{
				return _testingTech;
			}
			set
			{
				_testingTech = value;
			}
		}

		/// <summary>
		/// Gets/Sets the datetime that the results are entered (NotNull)
		/// </summary> 
		public DateTime TestDate
		{
			get
			{
				return _testDate;
			}
			set
			{
				_testDate = value;
			}
		}

		/// <summary>
		/// Gets the Rack Name from the GridDatC3 view.
		/// </summary> 
		public string RackName
		{
			get
			{
				// Reads only row 0. The control rows copy RackGuid from the patient row, so every
				// row holds the same value. Each read builds a new Rack object from that Guid.
				if (!_dtDATC3d.Rows[0].IsNull("RackGuid"))
				{
					Rack rack = new Rack((Guid)_dtDATC3d.Rows[0]["RackGuid"]);
					return rack.RackName;
				}
				else
					return String.Empty;
			}
		}
		#endregion

		/// <summary>
		/// Raises CellChanged and then reports user activity, so subscribers to either event hear
		/// about every cell change.
		/// </summary>
		protected virtual void OnCellChanged(EventArgs e)
		{
			if(CellChanged!= null)
				CellChanged(dgAntiC3, e);

            OnUserActivity();
		}
		
		/// <summary>
		/// Initializes the Grid.
		/// </summary>
		private void InitializeGrid()
		{
			// Overrides the designer's CaptionVisible setting of false.
			dgAntiC3.CaptionVisible = true;

			// add events to handle grid navigation
			dgAntiC3.Enter += new System.EventHandler(dgAntiC3_Enter);
			dgAntiC3.Leave += new System.EventHandler(dgAntiC3_Leave);
			dgAntiC3.LostFocus += new System.EventHandler(dgAntiC3_LostFocus);
			dgAntiC3.SizeChanged += new EventHandler(dgAntiC3_SizeChanged);
			// The grid's NextCell event uses the same movement rules as the key handlers.
			dgAntiC3.NextCell += new NextCellEventHandler(this.SetNextCell);

			// The lookup and the table style are built once here. The style's column numbers are
			// the fixed indices the handlers use later.
			InitializeLookup();
			AddAntiC3CustomDataTableStyle();
			_keyPressEventHandled = false;
		}

		/// <summary>
		/// Fills resultLookup. UpdateIndicator calls ToString on the lookup result, so every value
		/// that can reach the C3d or CC cells needs a key here. The key handlers uppercase input so
		/// that it matches these keys.
		/// </summary>
		private void InitializeLookup()
		{
			resultLookup = new Hashtable();
			// A blank cell maps to "X", so an empty C3d or CC reaction is classed like "not
			// tested". For example "2" gives "P", "0" gives "N" and "" gives "X".
			resultLookup.Add(string.Empty, "X");
			resultLookup.Add("X", "X");
			resultLookup.Add("H", "P");
			resultLookup.Add("W", "P");
			resultLookup.Add("F", "P");
			resultLookup.Add("M", "P");
			resultLookup.Add("1", "P");
			resultLookup.Add("2", "P");
			resultLookup.Add("3", "P");
			resultLookup.Add("4", "P");

			resultLookup.Add("P", "P");

			resultLookup.Add("R", "N");
			resultLookup.Add("0", "N");

			resultLookup.Add("N", "N");

		}

		/// <summary>
		/// Builds a one-row table for the test. It also stores the test in _orderedTest, which
		/// UpdateIndicator and the other mode checks read later.
		/// </summary>
		public System.Data.DataTable CreateDatC3Table(OrderedTest test, Guid rackGuid)
		{
			_orderedTest = test;

			// The table name must match the table style's MappingName "DATC3d", or the grid will
			// not apply the custom columns.
			DataTable dtDatC3d = new DataTable("DATC3d");
			dtDatC3d.Columns.Add("Indicator", typeof(System.String));
			dtDatC3d.Columns.Add("TestType", typeof(System.String));
			dtDatC3d.Columns.Add("LotNumber", typeof(System.String));
			dtDatC3d.Columns.Add("C3d", typeof(System.String));
			dtDatC3d.Columns.Add("CC", typeof(System.String));
			dtDatC3d.Columns.Add("C3dInterp", typeof(System.String));
			dtDatC3d.Columns.Add("C3dComment", typeof(System.String));
			dtDatC3d.Columns.Add("PatientGuid", typeof(System.Guid));
			dtDatC3d.Columns.Add("PatientSpecimenGuid", typeof(System.Guid));
			dtDatC3d.Columns.Add("OrderedTestGuid", typeof(System.Guid));
			dtDatC3d.Columns.Add("ReagentGuid", typeof(System.Guid));
			dtDatC3d.Columns.Add("ReagentTypeId", typeof(System.Int32));
			dtDatC3d.Columns.Add("Manufacturer", typeof(System.String));
			dtDatC3d.Columns.Add("ExpirationDate", typeof(System.DateTime));
			dtDatC3d.Columns.Add("OrderableTestId");
			dtDatC3d.Columns.Add("SystemC3dInterp", typeof(System.String));
			dtDatC3d.Columns.Add("PartiallyCompleted", typeof(System.Boolean));
			dtDatC3d.Columns.Add("LotNumberSave", typeof(System.Boolean));
			dtDatC3d.Columns.Add("C3dSave", typeof(System.Boolean));
			dtDatC3d.Columns.Add("CCSave", typeof(System.Boolean));
			dtDatC3d.Columns.Add("C3dInterpSave", typeof(System.Boolean));
			dtDatC3d.Columns.Add("C3dGuid", typeof(System.Guid));
			dtDatC3d.Columns.Add("CCGuid", typeof(System.Guid));
			dtDatC3d.Columns.Add("C3dInterpGuid", typeof(System.Guid));
			dtDatC3d.Columns.Add("C3dRowVersion", typeof(System.Byte[]));
			dtDatC3d.Columns.Add("CCRowVersion", typeof(System.Byte[]));
			dtDatC3d.Columns.Add("C3dInterpRowVersion", typeof(System.Byte[]));
			dtDatC3d.Columns.Add("OrderedTestRowVersion", typeof(System.Byte[]));
			// Holds the ExceptionReport object that CheckForExpiredAntisera builds when an expired
			// reagent is accepted.
			dtDatC3d.Columns.Add("ReagentExpiredException", typeof(ExceptionReport));
			dtDatC3d.Columns.Add("CorrectedResultIndicator", typeof(bool));
			dtDatC3d.Columns.Add("RackGuid", typeof(System.Guid));
			// Must stay the last column, because ToolTipColumn is set to Columns.Count - 1 below.
			// With the 32 columns added here that is index 31.
			dtDatC3d.Columns.Add("IndicatorMessage");

			DataRow dr = dtDatC3d.NewRow();
			// The test is cast to PatientOrder, so a test that is not a patient order cannot build
			// this table.
			dr["PatientGuid"] = ((PatientOrder)test).Patient.PatientGuid;
			dr["PatientSpecimenGuid"] = test.Specimen.SpecimenGuid;
			dr["OrderedTestGuid"] = test.OrderedTestGuid;
			dr["OrderableTestId"] = test.OrderableTestId;
			dr["OrderedTestRowVersion"] = test.RowVersion;
			dr["Indicator"] = string.Empty;

			// Inactive test: the reaction cells start as DBNull and their Save flags are false.
			// CurrentCellChanged skips a cell whose Save flag is false, and
			// ClearTestResults(false) leaves it alone.
			if(test.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(VBECSCommon.TaskStatus.Inactive))
			{
				dr["LotNumber"] = System.DBNull.Value;
				dr["C3d"] = System.DBNull.Value;
				dr["CC"] = System.DBNull.Value;
				dr["LotNumberSave"] = false;
				dr["C3dSave"] = false;
				dr["CCSave"] = false;
				dr["TestType"] = "Patient";				
			}
			else 
			{
				dr["TestType"] = "Anti-Comp";
				// Full-entry division: the lot and reaction cells start blank and editable. In the
				// other case below they stay DBNull and locked, and only the interpretation is
				// entered.
				if(_division.ServiceTypeIndicator)
				{
					dr["LotNumber"] = string.Empty;
					dr["C3d"] = string.Empty;
					dr["CC"] = string.Empty;
					dr["LotNumberSave"] = true;
					dr["C3dSave"] = true;
					dr["CCSave"] = true;
				}
				else
				{
					dr["LotNumber"] = System.DBNull.Value;
					dr["C3d"] = System.DBNull.Value;
					dr["CC"] = System.DBNull.Value;
					dr["LotNumberSave"] = false;
					dr["C3dSave"] = false;
					dr["CCSave"] = false;
				}
			}
			dr["C3dInterp"] = string.Empty;
			dr["C3dComment"] = string.Empty;
			// Interp starts editable in every case, so the interpretation can always be entered.
			dr["C3dInterpSave"] = true;
			dr["PartiallyCompleted"] = false;
			// Anti_C3d is the reagent type used to fill the lot list for the patient row.
			dr["ReagentTypeId"] = (System.Int32)VBECSCommon.ReagentType.Anti_C3d;
			dr["IndicatorMessage"] = string.Empty;

			// The RackGuid column stays DBNull when there is no rack, and then RackName returns an
			// empty string.
			if(rackGuid != Guid.Empty)
			{
				dr["RackGuid"] = rackGuid;
			}

			// A corrected test is flagged so later save code can tell corrected results apart.
			if(test.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(VBECSCommon.TaskStatus.Corrected))
			{
				dr["CorrectedResultIndicator"] = true;
			}
			else
			{
				dr["CorrectedResultIndicator"] = false;
			}

			// After this the table always holds exactly one row. AddRemoveQCRowsToDataGrid may
			// later grow it to three.
			dtDatC3d.Rows.Add(dr);

			// Set the indicator tool tip column
			dgAntiC3.ToolTipColumn = dtDatC3d.Columns.Count - 1;

			return dtDatC3d;
		}

		/// <summary>
		/// Adding builds POS and NEG control rows that copy the identity fields from the patient
		/// row, then reorders the table to POS, NEG, patient. Removing deletes the first two rows,
		/// so it depends on the controls sitting at the top. With only one row and addRows false,
		/// nothing happens.
		/// </summary>
		private void AddRemoveQCRowsToDataGrid(bool addRows)
		{
			if(addRows)
			{
				DataRow drNEG = _dtDATC3d.NewRow();
				drNEG["PatientGuid"] = _dtDATC3d.Rows[0]["PatientGuid"];
				drNEG["PatientSpecimenGuid"] = _dtDATC3d.Rows[0]["PatientSpecimenGuid"];
				drNEG["OrderedTestGuid"] = _dtDATC3d.Rows[0]["OrderedTestGuid"];
				drNEG["OrderableTestId"] = _dtDATC3d.Rows[0]["OrderableTestId"];
				drNEG["Indicator"] = string.Empty;
				// NEG and POS are the TestType values UpdateIndicator checks, and
				// CurrentCellChanged uses them to build the combined reagent list for control
				// rows.
				drNEG["TestType"] = "NEG";
				drNEG["LotNumber"] = string.Empty;
				drNEG["C3d"] = string.Empty;
				drNEG["CC"] = string.Empty;
				drNEG["C3dInterp"] = string.Empty;
				drNEG["C3dComment"] = string.Empty;
				drNEG["LotNumberSave"] = true;
				drNEG["C3dSave"] = true;
				drNEG["CCSave"] = true;
				drNEG["C3dInterpSave"] = true;
				drNEG["PartiallyCompleted"] = false;
				// The NEG row uses the Cell_II reagent type and the POS row uses Anti_IgG.
				drNEG["ReagentTypeId"] = (System.Int32)VBECSCommon.ReagentType.Cell_II;
				drNEG["OrderedTestRowVersion"] = _dtDATC3d.Rows[0]["OrderedTestRowVersion"];
				drNEG["RackGuid"] = _dtDATC3d.Rows[0]["RackGuid"];
				drNEG["IndicatorMessage"] = string.Empty;

				DataRow drPOS = _dtDATC3d.NewRow();
				drPOS["PatientGuid"] = _dtDATC3d.Rows[0]["PatientGuid"];
				drPOS["PatientSpecimenGuid"] = _dtDATC3d.Rows[0]["PatientSpecimenGuid"];
				drPOS["OrderedTestGuid"] = _dtDATC3d.Rows[0]["OrderedTestGuid"];
				drPOS["OrderableTestId"] = _dtDATC3d.Rows[0]["OrderableTestId"];
				drPOS["Indicator"] = string.Empty;
				drPOS["TestType"] = "POS";
				drPOS["LotNumber"] = string.Empty;
				drPOS["C3d"] = string.Empty;
				drPOS["CC"] = string.Empty;
				drPOS["C3dInterp"] = string.Empty;
				drPOS["C3dComment"] = string.Empty;
				drPOS["LotNumberSave"] = true;
				drPOS["C3dSave"] = true;
				drPOS["CCSave"] = true;
				drPOS["C3dInterpSave"] = true;
				drPOS["PartiallyCompleted"] = false;
				drPOS["ReagentTypeId"] = (System.Int32)VBECSCommon.ReagentType.Anti_IgG;
				drPOS["OrderedTestRowVersion"] = _dtDATC3d.Rows[0]["OrderedTestRowVersion"];
				drPOS["RackGuid"] = _dtDATC3d.Rows[0]["RackGuid"];
				drPOS["IndicatorMessage"] = string.Empty;

				// A DataRow cannot be re-added at a new position. So the patient row's values are
				// copied into a fresh row, the fresh row is appended after the controls, and the
				// original is removed from index 0.
				object [] temp = _dtDATC3d.Rows[0].ItemArray;

				DataRow drTemp = _dtDATC3d.NewRow();
				drTemp.ItemArray = temp;

				_dtDATC3d.Rows.Add(drPOS);
				_dtDATC3d.Rows.Add(drNEG);
				_dtDATC3d.Rows.Add(drTemp);
				_dtDATC3d.Rows.RemoveAt(0);

				// Setting the current cell raises CurrentCellChanged, which sends the cursor to
				// the first editable cell.
				dgAntiC3.SetCurrentCell(0,0);
			}
			else if(_dtDATC3d.Rows.Count > 1)
			{
				_dtDATC3d.Rows.RemoveAt(0);
				_dtDATC3d.Rows.RemoveAt(0);

				dgAntiC3.SetCurrentCell(0,0);
			}
		}

		/// <summary>
		/// Sets the Grid's DataSource and triggers a 'Current Cell Change'.
		/// </summary> 
		public void SetDataSource(System.Data.DataTable dt)
		{
			// An empty table is bound with no headers and the clear button disabled. _dtDATC3d is
			// left unchanged in this case.
			if (dt.Rows.Count == 0)
			{
				dgAntiC3.ColumnHeadersVisible = false;
				dgAntiC3.DataSource = dt.DefaultView;
				btnClear.Enabled = false;
				enableInvalidation = false; //UC056 - don't validate since there's nothing to process
			}
			else
			{
				btnClear.Enabled = true;
				enableInvalidation = true; //UC056 - continue to validate
				dgAntiC3.ColumnHeadersVisible = true;
				dgAntiC3.DataSource = dt.DefaultView;
				((DataView)dgAntiC3.DataSource).AllowNew = false;
				((DataView)dgAntiC3.DataSource).AllowDelete = false;				
				cmbBoxComment.SelectedIndex = -1;
				// From here on every handler works on this same table instance through _dtDATC3d.
				_dtDATC3d = dt;

				// The indicators are computed at once, so rows loaded with saved data show their
				// status before any edit.
				for(int i = 0; i < dt.Rows.Count; i++)
				{
					UpdateIndicator(i);
				}
			}
		}

		/// <summary>
		/// Sets the Grid's Enabled property.
		/// </summary> 
		public void SetGridStatus(bool status)
		{
			// Turns the whole grid on or off. CurrentCellChanged also disables the grid by itself
			// once every cell is saved.
			dgAntiC3.Enabled = status;
		}

		/// <summary>
		/// Checks whether the grid's results are ready to be saved.
		/// </summary> 
		public bool IsReadyToSave()
		{
			// get the dataview's datatable
			DataTable dtCheck = ((DataView)dgAntiC3.DataSource).Table;

			// check for empty grid
			if (dtCheck.Rows.Count == 0)
				return true;
			
			// check for unsaved data
			if (_division.ServiceTypeIndicator || _orderedTest.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(VBECSCommon.TaskStatus.Inactive))
			{
				// Full-entry mode: any row with no reagent chosen, or marked "E", blocks saving.
				// For example, a patient row with ReagentGuid set but C3d "W" and Interp "N" is
				// marked "E", so this returns false.
				for(int i = 0; i < _dtDATC3d.Rows.Count; i++)
				{
					// check for error indicator or no save
					if ((dtCheck.Rows[i].IsNull("ReagentGuid")) || (dtCheck.Rows[i]["Indicator"].ToString() == "E") )
						return false;
				}
			}
			else
			{
				// Interpretation-only mode: UpdateIndicator leaves the indicator blank only while
				// C3dInterp is blank, so a blank indicator means the interpretation is missing.
				for(int i = 0; i < _dtDATC3d.Rows.Count; i++)
				{
					// check for blank indicator - for anti-sera lot numbers not required - so don't check on reagent guid
					if (dtCheck.Rows[i]["Indicator"].ToString() == string.Empty )
						return false;
				}
			}
			// Reached for an empty grid and when no row failed its check.
			return true;
		}

		/// <summary>
		/// Adds Custom Style for DAT Comp
		/// </summary> 
		private void AddAntiC3CustomDataTableStyle()
		{
			// Set up the database grid display atributes
			_dgAntiC3TableStyle = new System.Windows.Forms.DataGridTableStyle();
			// The row height leaves room for the combo boxes laid over the lot and comment cells.
			_dgAntiC3TableStyle.PreferredRowHeight = 22;
			_dgAntiC3TableStyle.AllowSorting = false;
			_dgAntiC3TableStyle.DataGrid = dgAntiC3;
			_dgAntiC3TableStyle.HeaderFont = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)), true);
			_dgAntiC3TableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			// Must equal the table name given in CreateDatC3Table.
			_dgAntiC3TableStyle.MappingName = "DATC3d";
			_dgAntiC3TableStyle.RowHeadersVisible = false;

			// Indicator and test type columns
			_dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
			// Column 0 shows the row status letter and cannot be edited.
			_dcTextKeyTrapCol.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			_dcTextKeyTrapCol.MappingName = "Indicator";
			_dcTextKeyTrapCol.ReadOnly = true;
			_dcTextKeyTrapCol.Width = 20;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.HeaderText = string.Empty;
			_dcTextBox.MappingName = "TestType";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 60;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			// The fixed column numbers used by the handlers (2 lot, 3 C3d, 4 CC, 5 Interp, 6
			// Comment) hold only when this block adds a lot number column.
			if (_division != null)
			{
				if (_division.ServiceTypeIndicator)
				{
					// Full-entry division: the lot column is a plain text column whose editing
					// text box hosts cmbBox, so the combo appears over the cell being edited.
					_dcTextBox = new DataGridTextBoxColumn();
					_dcTextBox.HeaderText = "Lot Number";
					_dcTextBox.MappingName = "LotNumber";
					_dcTextBox.Width = 95;
					_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

					// Add the combo box
					_dcTextBox.TextBox.Controls.Add(cmbBox);
                    cmbBox.BringToFront();
					cmbBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
				}
				else
				{
					// Otherwise the lot column is a key-trap column with no key handlers attached.
					// Navigation in this mode jumps from any column below 5 to the interpretation.
					_dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
					_dcTextKeyTrapCol.HeaderText = "Lot Number";
					_dcTextKeyTrapCol.MappingName = "LotNumber";
					_dcTextKeyTrapCol.Width = 95;
					_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
				}
			}

			// C3d reaction column (index 3). It has three handlers: KeyPress checks each
			// character, TextChanged catches changes that did not come from a key press, such as a
			// paste, and MouseDown opens the context menu on a right click.
			_dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
			_dcTextKeyTrapCol.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			_dcTextKeyTrapCol.HeaderText = "Anti-Comp";
			_dcTextKeyTrapCol.MappingName = "C3d";
			_dcTextKeyTrapCol.Width = 60;
			_dcTextKeyTrapCol.ProcessAcross = false;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
			_dcTextKeyTrapCol.TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
			_dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
			_dcTextKeyTrapCol.TextBox.TextChanged +=new EventHandler(this._dcTextKeyTrapCol_TextChanged);

			// CC column (index 4). It uses the same handlers, but its character set also accepts
			// X.
			_dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
			_dcTextKeyTrapCol.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			_dcTextKeyTrapCol.HeaderText = "CC";
			_dcTextKeyTrapCol.MappingName = "CC";
			_dcTextKeyTrapCol.Width = 25;
			_dcTextKeyTrapCol.ProcessAcross = false;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
			_dcTextKeyTrapCol.TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
			_dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
			_dcTextKeyTrapCol.TextBox.TextChanged +=new EventHandler(this._dcTextKeyTrapCol_TextChanged);

			// Interpretation column (index 5). Only P or N are accepted.
			_dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
			_dcTextKeyTrapCol.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			_dcTextKeyTrapCol.HeaderText = "Interp.";
			_dcTextKeyTrapCol.MappingName = "C3dInterp";
			_dcTextKeyTrapCol.Width = 35;
			_dcTextKeyTrapCol.ProcessAcross = false;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
			_dcTextKeyTrapCol.TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
			_dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
			_dcTextKeyTrapCol.TextBox.TextChanged +=new EventHandler(this._dcTextKeyTrapCol_TextChanged);

			// Comment column (index 6). Its text box hosts cmbBoxComment, which is filled with
			// canned comments the first time the cell is entered.
			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.HeaderText = "Comment";
			_dcTextBox.MappingName = "C3dComment";
			_dcTextBox.Width = 60;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			// Add the combo box
			_dcTextBox.TextBox.Controls.Add(cmbBoxComment);			
			cmbBoxComment.BringToFront();
			cmbBoxComment.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);

			// Hidden columns

			_dcTextBox = new DataGridTextBoxColumn();
			// The zero-width, read-only columns keep the rest of the row's fields in the style
			// without showing them, and they occupy indices 7 and above. CurrentCellChanged moves
			// any selection beyond column 6 back to the comment column.
			_dcTextBox.MappingName = "PatientGuid";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "PatientSpecimenGuid";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "OrderedTestGuid";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "ReagentGuid";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "ReagentTypeId";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "Manufacturer";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "ExpirationDate";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "OrderableTestId";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "SystemIgGInterp";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "PartiallyCompleted";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "LotNumberSave";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "C3dSave";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "CCSave";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "C3dInterpSave";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "C3dGuid";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "CCGuid";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "C3dInterpGuid";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "C3dRowVersion";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "CCRowVersion";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "C3dInterpRowVersion";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "OrderedTestRowVersion";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "ReagentExpiredException";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "CorrectedResultIndicator";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "RackGuid";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);

			_dcTextBox = new DataGridTextBoxColumn();
			_dcTextBox.MappingName = "IndicatorMessage";
			_dcTextBox.ReadOnly = true;
			_dcTextBox.Width = 0;
			_dgAntiC3TableStyle.GridColumnStyles.Add(_dcTextBox);			

			// The style is registered last, after all its columns exist, so the grid applies it
			// whole.
			dgAntiC3.TableStyles.Add(_dgAntiC3TableStyle);
		}

        /// <summary>
        /// Validates one keystroke in the C3d, CC or Interp cell. It works out the text the key
        /// would produce, checks it against the column's one-character pattern, writes it straight
        /// into the table, moves to the next cell and refreshes the row indicator. A rejected key
        /// shows a message.
        /// </summary>
        private void _dcTextKeyTrapCol_TextBoxKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                OnUserActivity();

                int row, col;
                String workingText = String.Empty;
                String newText = String.Empty;
                String singleChar = String.Empty;
                String regexString = String.Empty;

                TextBox senderBox;

                row = dgAntiC3.CurrentCell.RowNumber;
                col = dgAntiC3.CurrentCell.ColumnNumber;

                senderBox = (TextBox)sender;
                workingText = senderBox.Text;

                // Non-alphanumeric keys: Enter in the comment column advances. Control keys such
                // as Backspace pass through to the text box, and any other symbol is swallowed.
                if (!char.IsLetterOrDigit(e.KeyChar)) //User did not type a character or number.
                {
                    if ((col == 6) && (e.KeyChar == Convert.ToChar(Keys.Return))) // move next cell
                    {
                        this.SetNextCell();
                    }

                    //0 = No Agglutination, 1 = 1+, 2 = 2+, 3 = 3+, 4 = 4+, H = Hemolysis, W = Weak, F = Mixed Field, M = Microscopic, X = Not Tested
                    e.Handled = !char.IsControl(e.KeyChar);
                    return;
                }
                // Free text is allowed in the comment column, so the key is left unhandled and the
                // text box inserts it normally.
                if (col == 6) //Comment column - allow free text
                    return;

                // Input is uppercased so it matches the pattern sets and the keys in resultLookup.
                singleChar = e.KeyChar.ToString().ToUpper()[0].ToString();

                if (workingText.Length > 0)
                {
                    // Builds the text as it would read after the key replaces the selection. For
                    // example, with "2" fully selected (start 0, length 1), typing "w" gives "" +
                    // "W" + "" = "W".
                    newText = workingText.Substring(0, senderBox.SelectionStart) + singleChar +
                        workingText.Substring(senderBox.SelectionStart + senderBox.SelectionLength, workingText.Length - (senderBox.SelectionLength + senderBox.SelectionStart));
                }
                else
                {
                    newText = singleChar;
                }

                // The \A and \z anchors allow exactly one character. With "2" in the cell, the
                // caret at the end and nothing selected, typing "3" gives "23", which fails. An
                // empty pattern, left for any other column, matches anything.
                if (col == 5) //Interp column - (P, N)
                    regexString = "(\\A[PN]\\z)";
                else if (col == 3) //C3d column - (0,1,2,3,4,H,W,F,M)
                    regexString = "(\\A[HWFM01234]\\z)";
                else if (col == 4) //CC column - (0,1,2,3,4,H,W,F,M,X)
                    regexString = "(\\A[HWFM01234X]\\z)";

                if (Regex.IsMatch(newText, regexString))
                {
                    // Raised so that the TextChanged event caused by the next assignment is
                    // ignored.
                    _keyPressEventHandled = true;			

                    senderBox.Text = newText;
                    senderBox.SelectionStart = senderBox.SelectionLength + 1;

                    DataTable dt = ((DataView)dgAntiC3.DataSource).Table;
                    // The value goes directly into the table instead of waiting for the grid to
                    // commit, so it is kept even though SetNextCell moves the current cell at
                    // once.
                    dt.Rows[row][col] = senderBox.Text;

                    // The row was captured before the move, so the indicator below updates the row
                    // just edited.
                    SetNextCell();

                    // Update the indicator status
                    this.UpdateIndicator(row);

                    _keyPressEventHandled = false;
                }
                else
                {
                    // The key is still marked handled below, so the rejected character never
                    // reaches the text box.
                    MessageBox.Show(VBECSCommon.StrRes.ValidMsg.Common.DataGridInvalidKeyLngMsg().ResString, VBECSCommon.StrRes.ValidMsg.Common.InvalidKeyPressed().ResString);
                }

                e.Handled = true;		
            }
            catch (System.ObjectDisposedException)
            {
            }
        }

		/// <summary>
		/// Handles text changes not driven by KeyPress. The first change after the grid is entered
		/// is skipped, which also clears that flag. Changes made by this control's own code, and
		/// changes from the Enter key, are skipped too. Empty text clears the cell, valid text is
		/// stored, and invalid text is replaced with the table's current value.
		/// </summary>
		private void _dcTextKeyTrapCol_TextChanged(object sender, EventArgs e)
		{
			if(this.dgAntiC3.GridEntered)
			{
				this.dgAntiC3.GridEntered=false;
				return;
			}

			if(_keyPressEventHandled || this.dgAntiC3.EnterKeyPressed)
				return;

			int row = dgAntiC3.CurrentCell.RowNumber;
			int col = dgAntiC3.CurrentCell.ColumnNumber;

			DataTable dt = ((DataView)dgAntiC3.DataSource).Table;

			if(sender is DataGridTextBox)
			{

				// "(null)" is the DataGrid's default display text for a DBNull value, so it is
				// treated like an empty cell.
				if(((DataGridTextBox)sender).Text != "" && ((DataGridTextBox)sender).Text != "(null)")
				{
					String regexString = "";

					// The same per-column one-character patterns as the key handler.
					if(col == 5) //Interp column - (P, N)
						regexString = "(\\A[PN]\\z)";
					else if(col == 3) //C3d column - (0,1,2,3,4,H,W,F,M)
						regexString = "(\\A[HWFM01234]\\z)";
					else if(col == 4) //CC column - (0,1,2,3,4,H,W,F,M,X)
						regexString = "(\\A[HWFM01234X]\\z)";

					// Valid text is stored and then every row's indicator is recomputed. A change
					// to one row can matter only after the grid is refreshed, which is why all
					// rows and the refresh follow.
					if(Regex.IsMatch(((DataGridTextBox)sender).Text, regexString))
					{
						_keyPressEventHandled = true;			
						dt.Rows[row][col] = ((DataGridTextBox)sender).Text;

						// Update all the indicators if the cell is manually changed
						for(int i = 0; i < this._dtDATC3d.Rows.Count; i++)
						{
							UpdateIndicator(i);
						}

						dgAntiC3.Refresh();
			
						OnCellChanged(EventArgs.Empty);
						_keyPressEventHandled = false;
					}
					else
					{
						// The text box is reset from the table under the guard, so this reset does
						// not fire the handler again before the message is shown.
						_keyPressEventHandled = true;
						((DataGridTextBox)sender).Text = dt.Rows[row][col].ToString();
						_keyPressEventHandled = false;
						GuiMessenger.ShowMessageBox(VBECSCommon.StrRes.ValidMsg.Common.InvalidKeyPressed());
					}
				}
				else // clear the column and update the indicator
				{
					// Clearing stores an empty string, not DBNull. resultLookup maps that empty
					// string to "X".
					_keyPressEventHandled = true;			
					dt.Rows[row][col] = string.Empty;

					// Update all the indicators if the cell entry is changed.
					for(int i = 0; i < this._dtDATC3d.Rows.Count; i++)
					{
						UpdateIndicator(i);
					}

					dgAntiC3.Refresh();
			
					OnCellChanged(EventArgs.Empty);
					_keyPressEventHandled = false;
				}
			}
		}

		/// <summary>
		/// Moves down the current column. From the last row it moves to the top of the next column
		/// for columns 2 to 5, and from the comment column back to (0,0). With three rows: (0,3)
		/// goes to (1,3), (2,3) goes to (0,4) and (2,6) goes to (0,0). On the last row, columns 0
		/// and 1 do not move. With one row, every move goes across.
		/// </summary>
		private void SetNextCell()
		{
			int row = dgAntiC3.CurrentCell.RowNumber;
			int col = dgAntiC3.CurrentCell.ColumnNumber;

			// do not move down
			if(row == this._dtDATC3d.Rows.Count - 1)
			{				
				if(col < 6 && col > 1)  // between c3d and comment
					dgAntiC3.SetCurrentCell(0, col + 1);
				else if(col == 6) // comment - goto top
					dgAntiC3.SetCurrentCell(0, 0);
			}
			else // all moves down work
				dgAntiC3.SetCurrentCell(row + 1, col);
		}

		/// <summary>
		/// Sets Indicator, IndicatorMessage and PartiallyCompleted for one row. In full-entry mode
		/// it checks the reactions against the interpretation and the row's test type. In
		/// interpretation-only mode it only checks that an interpretation exists.
		/// </summary>
		private void UpdateIndicator(Int32 row)
		{
			DataRow dr = this._dtDATC3d.Rows[row];

			if(_division.ServiceTypeIndicator || _orderedTest.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(VBECSCommon.TaskStatus.Inactive))
			{
				// Raw reactions are reduced to P, N or X through resultLookup. A blank cell
				// becomes "X", which satisfies none of the P or N comparisons below.
				string c3d = this.resultLookup[dr["C3d"].ToString()].ToString();
				string cc = this.resultLookup[dr["CC"].ToString()].ToString();
				string c3dInterp = dr["C3dInterp"].ToString();
				if(c3d == string.Empty || cc == string.Empty)
				{
					dr["PartiallyCompleted"] = true;
					dr["Indicator"] = string.Empty;				
				}
				else if(c3dInterp != string.Empty)
				{				
					// A negative CC, or a blank CC, makes any interpretation an error. For
					// example, C3d "2", CC "0" and Interp "P" gives cc "N" and so "E".
					if(cc == "N" || dr["CC"].ToString().Trim() == string.Empty)
					{
						// A row already marked "E" is not rewritten, so its message stays as it
						// is.
						if (dr["Indicator"].ToString() != "E") // not an error
						{
							dr["Indicator"] = "E"; // E for error
							dr["IndicatorMessage"] = VBECSCommon.StrRes.SysErrMsg.UC054.InvalidEntry().ResString;
						}
						dr["PartiallyCompleted"] = true;
					}
					else if(dr["TestType"].ToString() == "Patient") // Validate Patient Test
					{
						// The patient interpretation must agree with the reaction. C3d "0" (N)
						// with Interp "N" is valid, and C3d "W" (P) with Interp "N" is an error.
						if( (c3d == "P" && c3dInterp == "P") // Antisera = Pos AND c3dInterp = Pos
							|| (c3d == "N" && c3dInterp == "N")) // Antisera = Neg AND c3dInterp = Neg
						{
							dr["Indicator"] = "V"; 
							dr["IndicatorMessage"] = string.Empty;
							dr["PartiallyCompleted"] = false;
						}
						else 
						{
							if (dr["Indicator"].ToString() != "E") // not an error
							{
								dr["Indicator"] = "E"; // E for error
								dr["IndicatorMessage"] = VBECSCommon.StrRes.SysErrMsg.UC054.InvalidEntry().ResString;
							}
							dr["PartiallyCompleted"] = true;
						}
					}
					else if(dr["TestType"].ToString() == "POS") // Validate Pos Control
					{
						// The positive control is valid only when it reacts positive and is
						// interpreted positive.
						if( (c3d == "P" && c3dInterp == "P") ) // Antisera = Pos AND c3dInterp = Pos
						{
							dr["Indicator"] = "V"; 
							dr["IndicatorMessage"] = string.Empty;
							dr["PartiallyCompleted"] = false;
						}
						else 
						{
							if (dr["Indicator"].ToString() != "E") // not an error
							{
								dr["Indicator"] = "E"; // E for error
								dr["IndicatorMessage"] = VBECSCommon.StrRes.SysErrMsg.UC054.InvalidEntry().ResString;
							}
							dr["PartiallyCompleted"] = true;
						}
					}
					else if(dr["TestType"].ToString() == "NEG") // Validate Neg Control
					{
						// The negative control is valid only when it reacts negative and is
						// interpreted negative.
						if( (c3d == "N" && c3dInterp == "N") ) // Antisera = Neg AND c3dInterp = Neg
						{
							dr["Indicator"] = "V"; 
							dr["IndicatorMessage"] = string.Empty;
							dr["PartiallyCompleted"] = false;
						}
						else 
						{
							if (dr["Indicator"].ToString() != "E") // not an error
							{
								dr["Indicator"] = "E"; // E for error
								dr["IndicatorMessage"] = VBECSCommon.StrRes.SysErrMsg.UC054.InvalidEntry().ResString;
							}
							dr["PartiallyCompleted"] = true;
						}
					}
				}
				else
				{
					// With no interpretation the row is just incomplete, and any earlier "E" is
					// cleared.
					dr["Indicator"] = string.Empty;
					dr["IndicatorMessage"] = string.Empty;
					dr["PartiallyCompleted"] = true;
				}
			}
			else // just check the interpretation.
			{				
				// Interpretation-only mode: any non-blank interpretation counts as valid.
				if(dr["C3dInterp"].ToString().Trim() != string.Empty)
				{
					dr["Indicator"] = "V"; // Valid entry. 
					dr["IndicatorMessage"] = string.Empty; 
					dr["PartiallyCompleted"] = false;
				}
				else
				{
					dr["Indicator"] = string.Empty;
					dr["IndicatorMessage"] = string.Empty; 
					dr["PartiallyCompleted"] = true;
				}
			}
		}

		/// <summary>
		/// Gets valid inputs for the current column.
		/// </summary> 
		public void SetValidEntries(Int32 column)
		{
			// The column numbers match the grid's fixed layout. ValidEntries hands this text to
			// the host, and columns 0, 1 and the hidden columns report "Read-Only".
			if (column == 2)
				_validEntries = "Lot Number";
			else if (column == 3)
				_validEntries = "0 = No Agglutination, " +
					"1 = 1+, 2 = 2+, 3 = 3+, 4 = 4+, " + 
					"H = Hemolysis, W = Weak, F = Mixed Field, M = Microscopic";			
			else if (column == 4)
				_validEntries = "0 = No Agglutination, " +
					"1 = 1+, 2 = 2+, 3 = 3+, 4 = 4+, " +
					"H = Hemolysis, W = Weak, F = Mixed Field, M = Microscopic, X = Not Tested";
			else if (column == 5)			
				_validEntries = "P = Positive, N = Negative";						
			else if (column == 6)			
				_validEntries = "Any Text";						
			else
				_validEntries = "Read-Only";
		}

		/// <summary>
		/// With clearAll false, only cells whose Save flag is true (not yet saved) are cleared.
		/// With clearAll true, every result is wiped, including its Guid and row version, and all
		/// Save flags are set true so the cells can be edited again.
		/// </summary>
		private void ClearTestResults(bool clearAll)
		{
			if(_dtDATC3d.Rows.Count > 0)
			{
				if(_division.ServiceTypeIndicator || _orderedTest.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(VBECSCommon.TaskStatus.Inactive))
				{
					foreach (DataRow dr in _dtDATC3d.Rows)
					{
						if((bool)dr["LotNumberSave"]||clearAll)
						{
							// Clearing the lot also clears its expiration, manufacturer and
							// ReagentGuid. CurrentCellChanged then forces the cursor back to the
							// lot column, and IsReadyToSave reports false.
							dr["LotNumber"] = String.Empty;
							dr["ExpirationDate"] = DBNull.Value;
							dr["Manufacturer"] = String.Empty;		
							dr["ReagentGuid"] = DBNull.Value;
							if(clearAll)
							{
								dr["LotNumberSave"] = true;
							}
						}

						if((bool)dr["C3dSave"]||clearAll)
						{
							dr["C3d"] = String.Empty;
							if(clearAll)
							{
								dr["C3dGuid"] = System.DBNull.Value;
								dr["C3dRowVersion"] = System.DBNull.Value;
								dr["C3dSave"] = true;
							}
						}

						if((bool)dr["CCSave"]||clearAll)
						{
							dr["CC"] = string.Empty;
							if(clearAll)
							{
								dr["CCGuid"] = System.DBNull.Value;
								dr["CCRowVersion"] = System.DBNull.Value;
								dr["CCSave"] = true;
							}
						}

						if((bool)dr["C3dInterpSave"]||clearAll)
						{
							dr["C3dInterp"] = String.Empty;
							if(clearAll)
							{
								dr["C3dInterpGuid"] = System.DBNull.Value;
								dr["C3dInterpRowVersion"] = System.DBNull.Value;
								dr["C3dInterpSave"] = true;
							}
						}
						// The comment and any expired-reagent exception are always cleared,
						// whether or not the reactions were saved.
						dr["C3dComment"] = String.Empty;
						dr["ReagentExpiredException"] = DBNull.Value;
					}
				}
				else
				{
					// Interpretation-only mode clears just the interpretation and the comment.
					foreach (DataRow dr in _dtDATC3d.Rows)
					{
						if((bool)dr["C3dInterpSave"]||clearAll)
						{
							dr["C3dInterp"] = String.Empty;
							if(clearAll)
							{
								dr["C3dInterpGuid"] = System.DBNull.Value;
								dr["C3dInterpRowVersion"] = System.DBNull.Value;
								dr["C3dInterpSave"] = true;
							}
						}
						dr["C3dComment"] = String.Empty;
					}
				}
				// The indicators are recomputed because the cleared rows change their status.
				for(int i = 0; i < _dtDATC3d.Rows.Count; i++)
				{
					UpdateIndicator(i);
				}

				// Column 1 is read-only, so CurrentCellChanged moves the cursor on to the first
				// editable column.
				dgAntiC3.SetCurrentCell(0, 1);
			}
		}
		
		/// <summary>
		/// Controls navigation. It disables a fully saved grid, keeps the cursor on editable cells,
		/// opens the lot or comment combo box when its column is entered, then recomputes all
		/// indicators and raises CellChanged. Each SetCurrentCell inside raises this handler again
		/// for the new cell, so the early returns end the outer call.
		/// </summary>
		private void dgAntiC3_CurrentCellChanged(object sender, EventArgs e)
		{
			try
			{
				int col, row;

				col = dgAntiC3.CurrentCell.ColumnNumber;
				row = dgAntiC3.CurrentCell.RowNumber;

				// A Save flag set to false means that cell is already saved. If no row has any
				// unsaved cell, nothing is left to edit.
				bool allRowsSaved = true;
				foreach (DataRow dr in _dtDATC3d.Rows)
				{
					if((bool)dr["LotNumberSave"] || (bool)dr["C3dSave"] || (bool)dr["CCSave"] || (bool)dr["C3dInterpSave"])
					{
						allRowsSaved = false;
					}
				}

				if (allRowsSaved == true) 
				{
					dgAntiC3.Enabled = false;
					return;
				}

				if(_division.ServiceTypeIndicator || _orderedTest.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(VBECSCommon.TaskStatus.Inactive))
				{
			
					// never leave the lot number
					if (_dtDATC3d.Rows[row].IsNull("ReagentGuid") && (bool)_dtDATC3d.Rows[row]["LotNumberSave"] && col != 2)
					{
						dgAntiC3.SetCurrentCell(row, 2);
						return;
					}
					else if (col == 0 || col == 1)
					{	
						dgAntiC3.SetCurrentCell(row, 2);
						return;
					}

					// A cell that is already saved is skipped by SetNextCell. The handler then
					// runs again for the new cell.
					switch (dgAntiC3.CurrentCell.ColumnNumber)
					{
						case 2:
							if ((bool)_dtDATC3d.Rows[row]["LotNumberSave"] == false)
							{
								SetNextCell();
								return;
							}
							break;
						case 3:
							if ((bool)_dtDATC3d.Rows[row]["C3dSave"] == false)
							{
								SetNextCell();
								return;
							}
							break;
						case 4:
							if ((bool)this._dtDATC3d.Rows[row]["CCSave"] == false)
							{
								SetNextCell();
								return;
							}
							break;
						case 5:
							if ((bool)_dtDATC3d.Rows[row]["C3dInterpSave"] == false)
							{
								SetNextCell();
								return;
							}
							break;
					}				
				}
				else // only the interpretation is entered
				{
					// Only the interpretation is entered in this mode, so any earlier column jumps
					// to column 5.
					if (col < 5)
					{
						dgAntiC3.SetCurrentCell(row, 5);
					}
				}
				
				// never leave comment column
				if (col > 6)
				{
					// Columns after 6 are the hidden, zero-width fields and are never edit
					// targets.
					dgAntiC3.SetCurrentCell(row, 6);
				}
				else if (col == 2)  // lot number
				{
					// Control rows get a single list that merges several reagent types into a copy
					// of the first table. The copy keeps the appended rows out of the table that
					// GetReagentsByType returned. Appending by ItemArray assumes every type comes
					// back with the same column layout.
					if (_dtDATC3d.Rows[row]["TestType"].ToString() == "POS" || _dtDATC3d.Rows[row]["TestType"].ToString() == "NEG") // QC controls
					{
						// collect the reagents of all control types
						_dtReagents = renrelio.vbecs.BOL.Reagent.GetReagentsByType(DivisionCode, (System.Int32)VBECSCommon.ReagentType.A_B_GEL).Copy();
						// Lot numbers are compared exactly when cmbBox_SelectedIndexChanged
						// selects from this table.
						_dtReagents.CaseSensitive = true;
						DataTable dtTemp = renrelio.vbecs.BOL.Reagent.GetReagentsByType(DivisionCode, (System.Int32)VBECSCommon.ReagentType.Antisera);
						foreach(DataRow temp in dtTemp.Rows)
						{
							_dtReagents.Rows.Add(temp.ItemArray);
						}
						dtTemp = renrelio.vbecs.BOL.Reagent.GetReagentsByType(DivisionCode, (System.Int32)VBECSCommon.ReagentType.Cell_II);
						foreach(DataRow temp in dtTemp.Rows)
						{
							_dtReagents.Rows.Add(temp.ItemArray);
						}						
						dtTemp = renrelio.vbecs.BOL.Reagent.GetReagentsByType(DivisionCode, (System.Int32)VBECSCommon.ReagentType.Anti_IgG);
						foreach(DataRow temp in dtTemp.Rows)
						{
							_dtReagents.Rows.Add(temp.ItemArray);
						}
						dtTemp = renrelio.vbecs.BOL.Reagent.GetReagentsByType(DivisionCode, (System.Int32)VBECSCommon.ReagentType.Test_System_Cell);
						foreach(DataRow temp in dtTemp.Rows)
						{
							_dtReagents.Rows.Add(temp.ItemArray);
						}
						dtTemp = renrelio.vbecs.BOL.Reagent.GetReagentsByType(DivisionCode, (System.Int32)VBECSCommon.ReagentType.Test_System_Serum);
						foreach(DataRow temp in dtTemp.Rows)
						{
							_dtReagents.Rows.Add(temp.ItemArray);
						}  
					}
					else
					{
						// The patient row uses its own ReagentTypeId: Anti_C3d at first, or the
						// type of the reagent chosen last.
						_dtReagents = renrelio.vbecs.BOL.Reagent.GetReagentsByType(DivisionCode, 
							(System.Int32)((DataRow)(_dtDATC3d.Rows[row]))["ReagentTypeId"]);
						_dtReagents.CaseSensitive = true;
					}

					DataView dv = new DataView(_dtReagents);
					// Lots are listed with the latest expiration first.
					dv.Sort = "LotExpirationDate DESC";
					cmbBox.Items.Clear();

					// Refused lots are filtered out. Single quotes are doubled for the Select
					// expression syntax, so lot A'1 becomes 'A''1'.
					foreach (DataRowView rowView in dv)
					{
						// Don't add lot numbers that have been removed from list
						if(_dtRemovedLotNumbers.Select("Lot_Number = '" + rowView.Row["LotNumber"].ToString().Replace("'","''") 
							+ "' AND Manufacturer = '"
							+ rowView.Row["ReagentManufacturerName"].ToString().Replace("'","''") +"'").Length == 0)
							cmbBox.Items.Add(rowView["LotNumber"].ToString());
					}
					// The combo shows the row's current lot, then takes focus so the user can pick
					// or type a lot at once.
					cmbBox.Text = _dtDATC3d.Rows[row]["LotNumber"].ToString();
					cmbBox.Show();
					cmbBox.Focus();
				}
				else if (col == 6) 
				{
					// The comment is skipped when the interpretation is saved or still blank, so a
					// comment is only entered alongside a new interpretation.
					if((bool)_dtDATC3d.Rows[row]["C3dInterpSave"]==false || _dtDATC3d.Rows[row]["C3dInterp"].ToString() == string.Empty )
					{
						SetNextCell();
					}
					else
					{
						// Canned comments for the "PT" category are loaded only once, the first
						// time any comment cell is entered, and stay for the life of the control.
						if(cmbBoxComment.Items.Count == 0)
						{
							DataTable dtCannedComments = CannedComment.GetCannedComments(DivisionCode, "PT");
							foreach(DataRow dr in dtCannedComments.Rows)
							{
								cmbBoxComment.Items.Add(dr["CannedCommentText"]);
							}
							cmbBoxComment.LookupEnabled = false;
						}

						cmbBoxComment.Text = _dtDATC3d.Rows[row]["C3dComment"].ToString();
						cmbBoxComment.Show();
						cmbBoxComment.Focus();
					}
				}				

				// Update the indicator status
				for(int i = 0; i < _dtDATC3d.Rows.Count; i++)
				{
					// Every cell change recomputes all row indicators.
					UpdateIndicator(i);
				}

				// Set the valid entry for the tooltip
				SetValidEntries(dgAntiC3.CurrentCell.ColumnNumber);
				// The current column is read again here, after any redirection above, so the help
				// text matches the cell the cursor actually ended on.
				OnCellChanged(EventArgs.Empty);
			}
			catch (System.ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// Return moves down the lot column and keeps the combo shown. On the last row it moves to
		/// the top of the next column and hides the combo.
		/// </summary>
		private void cmbBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// When this combobox traps the return key, move to the next cell.
				if (e.KeyCode == Keys.Return)
				{
					if (dgAntiC3.CurrentCell.RowNumber < ((DataTable)(dgAntiC3.DataSource)).Rows.Count - 1) 
					{
						dgAntiC3.SetCurrentCell(dgAntiC3.CurrentCell.RowNumber + 1, dgAntiC3.CurrentCell.ColumnNumber);
						cmbBox.Show();
						cmbBox.Focus();
					}
					else 
					{
						dgAntiC3.SetCurrentCell(0, dgAntiC3.CurrentCell.ColumnNumber + 1);
						cmbBox.Hide();
					}
				}
			}
			catch (System.ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// Applies a lot picked from the combo. It finds the reagent row, runs the expiry and
		/// inspection checks, and copies the reagent details into the grid row. For a patient row
		/// it also decides whether control rows are needed.
		/// </summary>
		private void cmbBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (cmbBox.SelectedIndex != -1)
				{
					int row = dgAntiC3.CurrentCell.RowNumber;
					// [0] takes the first reagent row whose lot number matches, so a lot number
					// held by more than one manufacturer resolves to whichever row Select returns
					// first.
					DataRow dr = _dtReagents.Select("LotNumber='"+cmbBox.SelectedItem.ToString().Replace("'", "''")+"'")[0];

					// Picking the lot already on the row does nothing, so the expiry prompts are
					// not repeated.
					if (_dtDATC3d.Rows[row]["LotNumber"].ToString().Trim() != dr["LotNumber"].ToString().Trim())
					{
						// Check for exipred antisera
						if (CheckForExpiredAntisera(dr) && CheckForSatisfactoryReagent(dr))
						{
							// Reached only when both checks pass. The && stops after the expiry
							// check if it fails, so the inspection check runs only for lots that
							// passed it.
							_dtDATC3d.Rows[row]["LotNumber"] = dr["LotNumber"];
							_dtDATC3d.Rows[row]["ExpirationDate"] = dr["LotExpirationDate"];
							_dtDATC3d.Rows[row]["Manufacturer"] = dr["ReagentManufacturerName"];		
							_dtDATC3d.Rows[row]["ReagentGuid"] = dr["ReagentGuid"];
							_dtDATC3d.Rows[row]["ReagentTypeId"] = dr["ReagentTypeId"];

							// Once a reagent is chosen, the row becomes "Patient", so
							// UpdateIndicator's patient rules apply to it.
							if(_dtDATC3d.Rows[row]["TestType"].ToString() == "Anti-Comp")
								_dtDATC3d.Rows[row]["TestType"] = "Patient";
							

							if(_dtDATC3d.Rows[row]["TestType"].ToString() == "Patient")
							{
								// Control rows are added when the reagent has no result on
								// TestDate and only the patient row exists. They are removed when
								// a result exists and all three rows are present. Other
								// combinations leave the table as it is.
								DataTable dt = renrelio.vbecs.BOL.RackTest.GetReagentTestResult(DivisionCode, 
									(Guid)_dtDATC3d.Rows[row]["ReagentGuid"], TestDate);

								if(dt.Rows.Count == 0 && _dtDATC3d.Rows.Count == 1)
								{
									this.AddRemoveQCRowsToDataGrid(true);
								}
								else if(dt.Rows.Count > 0 && _dtDATC3d.Rows.Count == 3)
								{
									this.AddRemoveQCRowsToDataGrid(false);
								}
							}

							// Column 1 is read-only, so CurrentCellChanged moves the cursor on
							// from here.
							dgAntiC3.SetCurrentCell(row, 1);
						}
						else 
						{
							// A rejected lot is cleared from the combo, and the grid row keeps its
							// previous values.
							cmbBox.Text = String.Empty;
							dgAntiC3.SetCurrentCell(row, 1);
						}
					}
				}
			}
			catch (System.ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// Typed text that matches no listed lot cancels the focus change, so only a listed lot or
		/// an empty box can be left.
		/// </summary>
		private void cmbBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (cmbBox.SelectedIndex == -1 && cmbBox.Text.Trim() != string.Empty)
					e.Cancel = true;
			}
			catch (System.ObjectDisposedException)
			{
			}
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			ClearGrid();
            OnUserActivity();
		}

		/// <summary>
		/// Clears the grid's results after asking first. A grid with nothing entered returns at
		/// once. If any cell was already saved, the user must enter an override comment, and the
		/// test's results are inactivated with an exception report before a full clear. Otherwise a
		/// yes/no confirmation clears only the unsaved cells. Both paths then drop the control
		/// rows.
		/// </summary>
		public void ClearGrid()
		{
			if( IsGridEmpty() )
			{
				return;
			}

			// Saved results cannot just be erased. Their test is inactivated through an exception
			// report, then ClearTestResults(true) resets all flags.
			if( IsGridPartiallyCompleted() )
			{
				DlgOverrideComment dlg = new DlgOverrideComment("Inactivate test results", "Do you want to inactivate test results for this task?", "PT");
				VbecsBaseForm frm = (VbecsBaseForm)this.FindForm();
				dlg.ShowDialogFromLockedParent(frm, willChildFormHaveLocks: false);

				if( dlg.DialogResult == DialogResult.OK )
				{
					ExceptionReport exceptionReport = new ExceptionReport(VBECSCommon.ExceptionType.InactivatePatientTestQCHighFailure, dlg.Comment, LogonUser.LogonUserName);
					exceptionReport.GenerateExceptionPatientTestInactivated((PatientOrder)_orderedTest, _testingTech);
					_orderedTest.InactivateTestResults(exceptionReport, VBECSCommon.UpdateFunction.InactivateTestsFailedQCHigh);

					ClearTestResults(true);
					// Removes the POS and NEG rows if present. With a single row nothing changes.
					AddRemoveQCRowsToDataGrid(false);
				}
				else
				{
					return;
				}
			}
			else
			{
				if (GuiMessenger.ShowMessageBox(renrelio.vbecs.Common.StrRes.ConfMsg.UC056.ClearTestResults()) == DialogResult.Yes)
				{
					ClearTestResults(false);
					AddRemoveQCRowsToDataGrid(false);
				}
				else
				{
					return;
				}
			}
			
			// InactivateTestResults changes the test, so its new row version is copied into the
			// remaining row. After the control rows are removed, that row is the patient row at
			// index 0.
			_dtDATC3d.Rows[0]["OrderedTestRowVersion"] = this._orderedTest.RowVersion;
		}

		/// <summary>
		/// Any non-blank lot, reaction, interpretation or comment in any row means the grid is not
		/// empty. DBNull reads as an empty string here, so null cells count as blank.
		/// </summary>
		public bool IsGridEmpty()
		{
			// No rows, return empty
			if(((DataView)(dgAntiC3.DataSource)).Table.Rows.Count == 0)
			{
				return true;
			}

			foreach (DataRow dr in _dtDATC3d.Rows)
			{
				if(dr["LotNumber"].ToString().Trim() != string.Empty)
				{
					return false;				
				}
				
				if(dr["C3d"].ToString().Trim() != string.Empty)
				{
					return false;
				}

				if(dr["CC"].ToString().Trim() != string.Empty)
				{
					return false;
				}

				if(dr["C3dInterp"].ToString().Trim() != string.Empty)
				{
					return false;
				}

				if(dr["C3dComment"].ToString().Trim() != string.Empty)
				{
					return false;
				}
			}
			
			return true;
		}

		/// <summary>
		/// Reports whether any cell is already saved (Save flag false). Lot and reaction flags
		/// count only for full-entry divisions. An inactive test in another division starts with
		/// those three flags false, and they are ignored here.
		/// </summary>
		private bool IsGridPartiallyCompleted()
		{
			// Any result already saved, return true
			foreach (DataRow dr in _dtDATC3d.Rows)
			{
				if(_division.ServiceTypeIndicator && (bool)dr["LotNumberSave"] == false)
				{
					return true;
				}
				
				if(_division.ServiceTypeIndicator && (bool)dr["C3dSave"] == false)
				{
					return true;
				}

				if(_division.ServiceTypeIndicator && (bool)dr["CCSave"] == false)
				{
					return true;
				}

				if((bool)dr["C3dInterpSave"] == false)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The comment is copied from the combo when focus leaves it, and only while the current
		/// cell is the comment column.
		/// </summary>
		private void cmbBoxComment_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int row = dgAntiC3.CurrentCell.RowNumber;
				int col = dgAntiC3.CurrentCell.ColumnNumber;
				if (col == 6)
					_dtDATC3d.Rows[row]["C3dComment"] = cmbBoxComment.Text;
			}
			catch (System.ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// A right click shows the panel's ContextMenu at the click point once the table has rows.
		/// </summary>
		private void _dcTextKeyTrapCol_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if ((e.Button == MouseButtons.Right) && this._dtDATC3d.Rows.Count > 0)
				{
					this.ContextMenu.Show(this, new Point(e.X, e.Y));
				}
			}
			catch (System.ObjectDisposedException)
			{
			}
		}

		private void dgAntiC3_Enter(object sender, System.EventArgs e)
		{
			try
			{
				// Entering the grid jumps to the lot cell. CurrentCellChanged then moves the
				// cursor on if that cell is not editable.
				dgAntiC3.SetCurrentCell(0, 2);
			}
			catch (System.ObjectDisposedException)
			{
			}
		}

		private void dgAntiC3_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// The indicators are recomputed on leaving, so the status is current when the host
				// checks IsReadyToSave.
				for(int i = 0; i < this._dtDATC3d.Rows.Count; i++)
				{
					UpdateIndicator(i);
				}
			}
			catch (System.ObjectDisposedException)
			{
			}
		}
		
		private void dgAntiC3_LostFocus(object sender, System.EventArgs e)
		{
			try
			{
				// Go to the next control on tab key
				if ((e.GetType().FullName == typeof(VbecsGridEventArgs).FullName)
					&& ((VbecsGridEventArgs)(object)e).TabKeyPressed )
				{
					// Only a VbecsGridEventArgs with TabKeyPressed set moves focus forward. Other
					// focus loss is left alone.
					this.SelectNextControl(dgAntiC3, true, true, false, false);
				}
			}
			catch (System.ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// Returns false to reject the lot. A lot with no expiration is treated as never expiring.
		/// A lot expiring within a day asks for confirmation. Expired lots need the
		/// expired-antisera dialog, where a refusal hides the lot from later lists and acceptance
		/// stores an exception report on the row.
		/// </summary>
		private bool CheckForExpiredAntisera(DataRow drLotNumber)
		{
			// Gets the Lot Expiration datetime
			DateTime dtLotExpirationDate;

			DialogResult res = DialogResult.Yes;

			// Get the grid row
			int row = dgAntiC3.CurrentCell.RowNumber;

			// Get division current date/time to use to compare with
			// reagent expire date.
			DateTime dtDivisionCurrentDateTime = BOL.VBECSDateTime.GetDivisionCurrentDateTime();

			if(!drLotNumber.IsNull("LotExpirationDate"))
			{
				dtLotExpirationDate = Convert.ToDateTime(drLotNumber["LotExpirationDate"]);
			}
			else
			{
				// Assume forever
				dtLotExpirationDate = DateTime.MaxValue;
			}

			// not expired
			if(dtLotExpirationDate >= dtDivisionCurrentDateTime)
			{
				// TimeSpan.Days truncates, so less than 24 hours left gives 0. For example,
				// expiring at 10:00 tomorrow with the time now 14:00 leaves 20 hours, Days is 0,
				// and the user is asked.
				if ((dtLotExpirationDate - dtDivisionCurrentDateTime).Days < 1)
				{
					string message = "Antisera will expire at ";
					message += Common.VBECSDateTime.FormatDateTimeString(dtLotExpirationDate);
					message += ". ";
					message += "Continue to use?";

					res = MessageBox.Show(message, 
						VBECSCommon.StrRes.ValidMsg.UC041.AntiseraExpire().ResString,
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Exclamation);

					if(res != DialogResult.Yes )
						return false;
				}

				// A valid lot replaces any exception recorded for an expired lot picked earlier on
				// this row.
				this._dtDATC3d.Rows[row]["ReagentExpiredException"] = DBNull.Value;

			}
			else
			{
				// Reagent has expired
				DlgExpiredAntisera dlg = new DlgExpiredAntisera(string.Empty, (System.Guid)drLotNumber["ReagentGuid"], 
					drLotNumber["ReagentTypeName"].ToString(), drLotNumber["LotNumber"].ToString(), 
					(DateTime)drLotNumber["LotExpirationDate"]);
				dlg.RefreshParentLockTimeEvent += new EventHandler(this.UserActivity);
                VbecsBaseForm frm = (VbecsBaseForm)this.FindForm();
                dlg.ShowDialogFromLockedParent(frm, willChildFormHaveLocks: false);

				// A refused lot is added to _dtRemovedLotNumbers, so it is filtered out the next
				// time CurrentCellChanged fills the lot list.
				if (dlg.DialogResult != DialogResult.Yes)
				{
					// Remove this lot number from the drop down list
					DataRow drRemovedLotNumber = _dtRemovedLotNumbers.NewRow();
					drRemovedLotNumber["Lot_Number"] = drLotNumber["LotNumber"];
					drRemovedLotNumber["Manufacturer"] = drLotNumber["ReagentManufacturerName"];
					_dtRemovedLotNumbers.Rows.Add(drRemovedLotNumber);

					return false;
				}

				// Acceptance records the use of an expired reagent against its Guid and the
				// testing tech.
				ExceptionReport report = new ExceptionReport(VBECSCommon.ExceptionType.UsedExpiredReagent, dlg.Comment, LogonUser.LogonUserName);
				
				report.GenerateExceptionQC(
					(Guid)drLotNumber["ReagentGuid"],
					Guid.Empty,
					Guid.Empty,
					Guid.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					this.TestingTech);

				// The report is kept on the row in ReagentExpiredException. ClearTestResults
				// resets this column to DBNull.
				this._dtDATC3d.Rows[row]["ReagentExpiredException"] = report;
			}
			return true;
		}

		//UC041 - verify antiglobulin is ok to use.
		private bool CheckForSatisfactoryReagent(DataRow drLotNumber)
		{
			// A reagent whose InspectionIndicator is false cannot be used: the user is told and
			// the lot is rejected.
			if(!((bool)drLotNumber["InspectionIndicator"]))
			{
				string message = "Reagent (" ;
				message += drLotNumber["ReagentManufacturerName"].ToString();
				message += " ";
				message += drLotNumber["LotNumber"].ToString();
				message += " ";
				message += drLotNumber["LotExpirationDate"].ToString();
				message += ") was recorded as Unsatisfactory during shipment receipt. You are not allowed to use this reagent.";

				MessageBox.Show(message,
					VBECSCommon.StrRes.ValidMsg.UC041.AntigenTypingWeakD().ResString,
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);

				return false;
			}
			
			return true;
		}
		/// <summary>
		/// Stretches the comment column to fill the grid's width left over after the other visible
		/// columns and 7 extra pixels, then sizes the comment combo to match. For example, at width
		/// 344 the other columns take 20+60+95+60+25+35 = 295, so the comment gets 344 - 302 = 42.
		/// If any named column is missing, the width is left unchanged.
		/// </summary>
		private void dgAntiC3_SizeChanged(object sender, EventArgs e)
		{
			try
			{
				if(dgAntiC3.TableStyles.Count > 0)
				{
					DataGridTableStyle datGridTableStyle = dgAntiC3.TableStyles[0];

					DataGridColumnStyle dataGridColumn = datGridTableStyle.GridColumnStyles["C3dComment"];
					if (dataGridColumn != null)
					{ 
						DataGridColumnStyle dataGridColumnIndicator = datGridTableStyle.GridColumnStyles["Indicator"];
						if (dataGridColumnIndicator != null)
						{ 
							DataGridColumnStyle dataGridColumnTestType = datGridTableStyle.GridColumnStyles["TestType"];
							if (dataGridColumnTestType != null)
							{ 
								DataGridColumnStyle dataGridColumnLotNumber = datGridTableStyle.GridColumnStyles["LotNumber"];
								if (dataGridColumnLotNumber != null)
								{ 
									DataGridColumnStyle dataGridColumnC3d = datGridTableStyle.GridColumnStyles["C3d"];
									if (dataGridColumnC3d != null)
									{ 
										DataGridColumnStyle dataGridColumnCC = datGridTableStyle.GridColumnStyles["CC"];
										if (dataGridColumnCC != null)
										{ 
											DataGridColumnStyle dataGridColumnC3dInterp = datGridTableStyle.GridColumnStyles["C3dInterp"];
											if (dataGridColumnC3dInterp != null)
											{ 
												dataGridColumn.Width = dgAntiC3.Width - (dataGridColumnIndicator.Width + dataGridColumnTestType.Width + dataGridColumnLotNumber.Width +
													dataGridColumnC3d.Width + dataGridColumnCC.Width + dataGridColumnC3dInterp.Width + 7);
											}
										}
									}
								}
							}
						}
					}
					DataGridColumnStyle dataGridColumnCbox = datGridTableStyle.GridColumnStyles["C3dComment"];
					if (dataGridColumnCbox != null)
					{ 
						// The combo is kept as wide as the comment column it sits over.
						this.cmbBoxComment.Width = dataGridColumnCbox.Width;
					}
				}
			}
			catch (System.ObjectDisposedException)
			{
			}
		}

	}
}
