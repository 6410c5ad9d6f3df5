using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using renrelio.vbecs.BOL;
using renrelio.vbecs.Common;

namespace renrelio.vbecs.GUI.controls
{
	/// <summary>
	/// Grid control for entering antibody screen results.
	/// </summary>
	public class DataGridAbs : System.Windows.Forms.Panel
	{
                
        #region Class Level Variables

        /// <summary>
        /// Used in two ways: as the loop bound for the read-only Blood Bank layout, which yields
        /// SC1 to SC4 because the loop stops at one less than this value, and as the row number
        /// passed for the Auto row. That row number is non-zero, so the Auto row never receives the
        /// interpretation and comment cells.
        /// </summary>
        private const int MAXSCREENINGCELLS = 5; //Max Number of Screening Cells without interpretation

        //This is the lookup that will be used to interepret it to be in the format of Agglutination, and Non Agglutination
        System.Collections.Hashtable resultLookup;

		#region UI Controls

        /// <summary>
        /// Backing table for the grid, with one DataRow per screening cell. Only row 0 carries
        /// ABSInterp, ABSComment, NonStandardTestException and EmergencyIssueExceptions. Every
        /// indicator routine reads row 0 directly, so they must not run while the table is empty.
        /// </summary>
        private System.Data.DataTable _dtABS;
		/// <summary>
		/// Created once by AddCustomDataTableStyle and kept for the life of the control. Because
		/// its MappingName is "ABS", it only styles tables named "ABS", which is the name
		/// CreateAbsTable gives each table it builds.
		/// </summary>
		private System.Windows.Forms.DataGridTableStyle _dgTableStyle;
		private System.Windows.Forms.DataGridTextBoxColumn _dcTextBox;
		/// <summary>
		/// Reused as a scratch variable while the column styles are built. After
		/// AddCustomDataTableStyle finishes it refers to the ABSComment column, which hosts the
		/// comment combo box.
		/// </summary>
		private DataGridKeyTrapTextBoxColumn _dcTextKeyTrapCol;
		/// <summary>
		/// Created by the DivisionCode setter. CreateAbsTable, AddRow, the indicator routines and
		/// most grid methods dereference it, so DivisionCode must be assigned before any table is
		/// built.
		/// </summary>
		private Division _division;

        private OrderedTest _orderedTest;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        private VbecsDataGrid dgABS;
        private ComboBoxLookup cmbBoxComment;
        /// <summary>
        /// Technologist name passed into the exception reports generated for non-standard
        /// procedures, emergency-issued units and inactivated results.
        /// </summary>
        private string _testingTech;
        private DateTime _testDate;
        /// <summary>
        /// Chooses between the solid gel and tube decision trees everywhere indicators are
        /// recomputed. CreateAbsTable overwrites it only when the ordered test already has screen
        /// or Auto Control results; otherwise it keeps whatever the ReactivityPhase property last
        /// set.
        /// </summary>
        private ReactivityPhase _reactivityPhase;
        /// <summary>
        /// Task status code that switches the grid to the read-only layout. CreateAbsTable sets it
        /// to Inactivated when results exist on a completed test, or when the test itself is
        /// inactivated. Many branches treat that value like the Blood Bank path.
        /// </summary>
        private char _testStatusCode;
        /// <summary>
        /// Set by the owner. ClearGrid reads it to decide whether to raise RowVersionChanged after
        /// results are cleared.
        /// </summary>
        private bool _datExists;

		#endregion

        /// <summary>
        /// Set true whenever the grid has rows to edit. Set false for an empty grid, and also when
        /// UpdateTubeIndicator or UpdateSolidGelIndicator find that the interpretation was already
        /// saved (ABSInterpSave false).
        /// </summary>
        public bool enableInvalidation;
		/// <summary>
		/// Help text for the column that currently has focus. SetValidEntries fills it and the
		/// ValidEntries property exposes it.
		/// </summary>
		private string _validEntries = string.Empty;
        /// <summary>
        /// Guid.Empty means "not set", and the ParentFormGuid getter throws in that state.
        /// </summary>
        private Guid _parentFormGuid = Guid.Empty;
        private bool _keyPressEventHandled;    // flag so we don't process both the text changed event and the key down event.

        #endregion
        
        #region Events
        /// <summary>
        /// Raised with the inner grid as sender after a cell value or the current cell changes.
        /// Each raise is followed by UserActivity.
        /// </summary>
        public event CellChangedEventHandler CellChanged;
        /// <summary>
        /// Carries the ordered test's row version to listeners. ClearGrid raises it after
        /// inactivating or clearing results when the orderable test id is 7 or DATExists is true.
        /// </summary>
        public event RowVersionChangedEventHandler RowVersionChanged;
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because InitializeGrid attaches handlers to dgABS and
        /// btnClear, which it creates.
        /// </summary>
        public DataGridAbs()
        {
            InitializeComponent();
            InitializeGrid();
        }
        
        /// <summary>
        /// Designer-style layout: creates the grid and the clear button, anchors the grid to all
        /// four edges so it resizes with the panel, and wires CurrentCellChanged and the clear
        /// button's Click.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DataGridAbs));
			this.dgABS = new VbecsDataGrid();
			this.btnClear = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.dgABS)).BeginInit();
			this.SuspendLayout();
			// 
			// dgABS
			// 
			this.dgABS.AllowSorting = false;
			this.dgABS.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dgABS.CaptionFont = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgABS.CaptionText = "Antibody Screen (ABS)";
			this.dgABS.CaptionVisible = false;
			this.dgABS.DataMember = "";
			this.dgABS.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgABS.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgABS.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgABS.Name = "dgABS";
			this.dgABS.RowHeadersVisible = false;
			this.dgABS.Size = new System.Drawing.Size(492, 96);
			this.dgABS.TabIndex = 43;
			this.dgABS.ToolTipColumn = -1;
			this.dgABS.CurrentCellChanged += new System.EventHandler(this.dgABS_CurrentCellChanged);
			// 
			// btnClear
			// 
			this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
			this.btnClear.Location = new System.Drawing.Point(470, 1);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(20, 20);
			this.btnClear.TabIndex = 44;
			this.toolTip1.SetToolTip(this.btnClear, renrelio.vbecs.Common.StrRes.Tooltips.Common.ClearResults().ResString);
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			// 
			// DataGridAbs
			// 
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.dgABS);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "DataGridAbs";
			this.Size = new System.Drawing.Size(492, 96);
			((System.ComponentModel.ISupportInitialize)(this.dgABS)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion
        
        /// <summary>
        /// Raised on key presses, cell changes and clear-button clicks. It is also forwarded to
        /// modal dialogs so they can refresh the parent form's lock time while open.
        /// </summary>
        public event EventHandler UserActivity;

        /// <summary>
        /// Raises UserActivity only when at least one handler is attached.
        /// </summary>
        protected void OnUserActivity()
        {
            if (this.UserActivity != null)
                this.UserActivity(this, EventArgs.Empty);
        }

		/// <summary>
		/// Reading the property before a non-empty Guid is assigned throws BusinessObjectException.
		/// Assigning Guid.Empty returns it to that state.
		/// </summary>
		public Guid ParentFormGuid
		{
			get{ 
                if (_parentFormGuid == Guid.Empty) 
                    throw new BusinessObjectException("Locking Requirement missing -- ParentFormGuid not set."); //Programmer messed up.
                return _parentFormGuid; 
            }
			set{ _parentFormGuid = value;}
		}

        public string TestingTech
        {
            get { return _testingTech; }
            set { _testingTech = value; }
        }

        public DateTime TestDate
        {
            get { return _testDate; }
            set { _testDate = value; }
        }

        /// <summary>
        /// Reads RackGuid from row 0 only, so the table must have at least one row. A non-null
        /// value is resolved through a new Rack object; a null value yields an empty string.
        /// </summary>
        public string RackName
        {
            get {
                // AddRow leaves RackGuid as DBNull when it was given Guid.Empty, which leads to
                // the String.Empty branch.
                if (!_dtABS.Rows[0].IsNull("RackGuid"))
                {
                    Rack rack = new Rack((Guid)_dtABS.Rows[0]["RackGuid"]);
                    return rack.RackName;
                }
                else
                    return String.Empty;
            }
        }

        /// <summary>
        /// Plain flag owned by the caller. Inside this control only ClearGrid reads it.
        /// </summary>
        public bool DATExists
        {
            get { return _datExists; }
            set { _datExists = value; }
        }

        /// <summary>
        /// Write-only. It stores the new row version both in row 0 and on the OrderedTest object,
        /// so OrderedTest and at least one row must exist first.
        /// </summary>
        public byte[] RowVersionOrderedTest
        {
            set
            {
                _dtABS.Rows[0]["OrderedTestRowVersion"] = value;
                this.OrderedTest.RowVersion = value;

                // If all of the individual cell row versions are null, this means that the test has been deleted/inactivated
                // and that the test has been filed again without ever leaving the screen.  Therefore, reset the
                // individual cell row version values when the ordered test row version is updated

                if (!IsGridPartiallyCompleted())
                {
                    // Runs only when IsGridPartiallyCompleted finds no cell holding an
                    // already-filed value. Identifiers and row versions are reset on every row,
                    // while the Save flags and the entered values are left untouched.
                    foreach (DataRow row in _dtABS.Rows)
                    {
                        row["ISGuid"] = DBNull.Value;
                        row["37Guid"] = DBNull.Value;
                        row["AHGGuid"] = DBNull.Value;
                        row["CCGuid"] = DBNull.Value;
                        row["ABSInterpGuid"] = DBNull.Value;
 
                        row["ISRowVersion"] = DBNull.Value;
                        row["37RowVersion"] = DBNull.Value;
                        row["AHGRowVersion"] = DBNull.Value;
                        row["CCRowVersion"] = DBNull.Value;
                        row["ABSInterpRowVersion"] = DBNull.Value;
                    }
                }
                
                
            }
        }

        #region Methods
        /// <summary>
        /// Sets up the table columns and their properties.
        /// </summary>
		public void InitializeGrid()
		{
            //Initialize cmbBoxComment properties
            cmbBoxComment = new ComboBoxLookup();
            // Limits typed comments to 255 characters. The combo is placed inside the ABSComment
            // column's text box later, by AddCustomDataTableStyle.
            cmbBoxComment.MaxLength = 255;
            cmbBoxComment.Name = "cmbBoxComment";
            cmbBoxComment.TabIndex = 0;
            cmbBoxComment.Width = 115;
            // The Validating handler copies the combo text into row 0's ABSComment. That is the
            // only path from the combo into the table.
            cmbBoxComment.Validating += new CancelEventHandler(this.cmbBoxComment_Validating);
            // Lookup stays off both here and each time the comment cell is entered, so the combo
            // acts as free text with a canned-comment list.
            cmbBoxComment.LookupEnabled = false;

            //Initialize the user control
            dgABS.CaptionVisible = true;
			// Enter puts the caret on row 0, column IS. Leave recomputes indicators. LostFocus
			// handles tabbing out. SizeChanged stretches the comment column.
			dgABS.Enter += new EventHandler(this.dgABS_Enter);
			dgABS.Leave += new EventHandler(this.dgABS_Leave);
			dgABS.LostFocus += new EventHandler(this.dgABS_LostFocus);
			dgABS.SizeChanged += new EventHandler(this.dgABS_SizeChanged);
			// The grid's own NextCell event and the key-press handler both use SetNextCell, so
			// navigation after a valid entry follows one rule.
			dgABS.NextCell += new NextCellEventHandler(this.SetNextCell);
            
            //Initialize status lookup hashtable
            InitializeLookup();

			// An empty table with no columns. Binding it shows nothing until CreateAbsTable or the
			// GridDataSource setter supplies real data.
			_dtABS = new DataTable();			
			dgABS.DataSource = _dtABS.DefaultView;
		    // Assigning through the setter takes its zero-row branch: headers hidden and the clear
		    // button disabled. Its indicator loops run zero times, so row 0 and the still-unset
		    // division are never touched here.
		    GridDataSource = _dtABS;
		    
		    cmbBoxComment.SelectedIndex = -1;

			((DataView)dgABS.DataSource).AllowNew = false;
			((DataView)dgABS.DataSource).AllowDelete = false;
            // Ensures the TextChanged handler starts out processing changes, not ignoring them.
            _keyPressEventHandled = false;            
		}

        /// <summary>
        /// Maps every accepted single-character reaction code to one of four classes used by the
        /// decision trees: "P" agglutination, "N" none, "X" not tested, "" blank. For example "3"
        /// maps to "P" and "R" maps to "N".
        /// </summary>
        private void InitializeLookup()
        {
        // Initialize the resultLookup hashtable and add all the possible combinations
            resultLookup = new Hashtable();
            // The empty key lets blank or DBNull cells (DBNull.ToString() is empty) be looked up
            // without error and classify as blank.
            resultLookup.Add(String.Empty, String.Empty); //For Empty strings
            resultLookup.Add("X", "X"); // For Not Tested
            resultLookup.Add("H", "P"); // For Hemolysis
            resultLookup.Add("W", "P"); // Weak Positive
            resultLookup.Add("F", "P"); // Mixed Field
            resultLookup.Add("M", "P"); // Microscophic
            resultLookup.Add("1", "P"); // 1+
            resultLookup.Add("2", "P"); // 2+
            resultLookup.Add("3", "P"); // 3+
            resultLookup.Add("4", "P"); // 4+
            resultLookup.Add("P", "P"); // Positive
            resultLookup.Add("R", "N"); // Rouleaux
            resultLookup.Add("0", "N"); // No Agglutination
            resultLookup.Add("N", "N"); // Negative
        }

        /// <summary>
        /// Creates the ABS table.  This is called when the grid needs to be recreated
        /// </summary>
        /// <param name="Test">The associated ordered test</param>
        /// <param name="isAutoControl">True if this is an Auto Control</param>
        /// <param name="rackGuid">the rackGuid for this test, if it has been placed on a rack</param>
		public void CreateAbsTable(OrderedTest test, bool isAutoControl, Guid rackGuid)
		{
			// Becomes true only when the ordered test already has a screen or Auto Control result.
			// It drives the read-only layout and the Save flags chosen in AddRow.
			bool absResultsExist = false;

			 // The "ABS" name is what ties this table to the "ABS" table style. The column order
			 // below also fixes the indexes used throughout: 0 Indicator, 1 ScreeningCells, 2 IS,
			 // 3 37, 4 AHG, 5 CC, 6 ABSInterp, 7 ABSComment.
			 _dtABS = new DataTable("ABS");
             // Kept so the indicator routines and ClearGrid can query emergency-issued units,
             // generate exception reports and inactivate results for this test.
             _orderedTest = test;
			 // Create the columns
			_dtABS.Columns.Add("Indicator",typeof(string));
			_dtABS.Columns.Add("ScreeningCells", typeof(string));
			_dtABS.Columns.Add("IS",typeof(string));
			_dtABS.Columns.Add("37",typeof(string));
			_dtABS.Columns.Add("AHG",typeof(string));
			_dtABS.Columns.Add("CC",typeof(string));
			_dtABS.Columns.Add("ABSInterp",typeof(string));
			_dtABS.Columns.Add("ABSComment",typeof(string));
			// Per-row interpretation computed from the phase entries ("P", "N" or empty). Compared
			// with the technologist's ABSInterp on row 0.
			_dtABS.Columns.Add("SystemInterp",typeof(string));
			_dtABS.Columns.Add("PatientGuid",typeof(Guid));
			_dtABS.Columns.Add("PatientSpecimenGuid",typeof(Guid));
			_dtABS.Columns.Add("OrderedTestGuid",typeof(Guid));
			_dtABS.Columns.Add("OrderableTestId");
			// True while the row still needs entries or has an error. The indicator routines set
			// it false only when the whole grid is consistent with the entered interpretation.
			_dtABS.Columns.Add("PartiallyCompleted", typeof(bool));
			// Save flags: true means the cell is editable and will be saved. False with a value
			// means the result was already filed. False with DBNull means the phase is not used
			// for this layout.
			_dtABS.Columns.Add("ISSave", typeof(bool));
			_dtABS.Columns.Add("37Save", typeof(bool));
			_dtABS.Columns.Add("AHGSave", typeof(bool));
			_dtABS.Columns.Add("CCSave", typeof(bool));
			_dtABS.Columns.Add("ABSInterpSave", typeof(bool));
			// Database identifiers of filed results, one per phase plus the interpretation.
			// ClearTestResults(true) and RowVersionOrderedTest reset them to DBNull.
			_dtABS.Columns.Add("ISGuid",typeof(Guid));
			_dtABS.Columns.Add("37Guid",typeof(Guid));
			_dtABS.Columns.Add("AHGGuid",typeof(Guid));
			_dtABS.Columns.Add("CCGuid",typeof(Guid));
			_dtABS.Columns.Add("ABSInterpGuid",typeof(Guid));
			// Row versions for each saved result, plus the ordered test's. The
			// RowVersionOrderedTest setter and ClearGrid keep the latter in step with
			// OrderedTest.RowVersion.
			_dtABS.Columns.Add("ISRowVersion",typeof(byte[]));
			_dtABS.Columns.Add("37RowVersion",typeof(byte[]));
			_dtABS.Columns.Add("AHGRowVersion",typeof(byte[]));
			_dtABS.Columns.Add("CCRowVersion",typeof(byte[]));
			_dtABS.Columns.Add("ABSInterpRowVersion",typeof(byte[]));
			_dtABS.Columns.Add("OrderedTestRowVersion", typeof(byte[]));
			// Only row 0 is used: it holds the overridden non-standard ExceptionReport and the
			// ArrayList of emergency-issue reports until the test is saved.
			_dtABS.Columns.Add("NonStandardTestException", typeof(ExceptionReport));
			_dtABS.Columns.Add("NonStandardTestExceptionIndicator",typeof(bool));
			_dtABS.Columns.Add("EmergencyIssueExceptions",typeof(ArrayList));
			_dtABS.Columns.Add("CorrectedResultIndicator",typeof(bool));
	        _dtABS.Columns.Add("RackGuid", typeof(Guid));
	        _dtABS.Columns.Add("CprsOrderNumber");
            // Added last so that CreateAbsTable can point the grid's tooltip column at
            // Columns.Count - 1. With the 37 columns above, that is index 36.
            _dtABS.Columns.Add("IndicatorMessage", typeof(string));

            //if the style exists then don't create it again
            if (_dgTableStyle == null)
			    AddCustomDataTableStyle(); //add layout

            //Check if this is ABS screen or Auto Control
            DataTable Results = OrderedTest.GetTestResultsForTask(test.OrderedTestGuid);

            //Looks for an Auto Control test in the Ordered Test
            if (Results.Select("BloodTestName LIKE '*Screen*' OR BloodTestName LIKE '*Auto Control*'").Length > 0)
            {
                absResultsExist = true;
                // Runs the same LIKE filter again and takes the first matching result's
                // ReactivityPhaseCode. Any code other than SolidGel is treated as Tube.
                int reactivityPhase = Convert.ToInt32(Results.Select("BloodTestName LIKE '*Screen*' OR BloodTestName LIKE '*Auto Control*'")[0]["ReactivityPhaseCode"].ToString());
                if (reactivityPhase == (int)ReactivityPhase.SolidGel)
                    _reactivityPhase = ReactivityPhase.SolidGel;
                else
                    _reactivityPhase = ReactivityPhase.Tube; //Is an Auto Control
            }

            // Because && binds tighter than ||, this reads (results exist AND task completed) OR
            // task inactivated. A completed test with no screen results therefore keeps its status
            // code here.
            if (absResultsExist && test.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Completed) || test.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Inactivated))
                _testStatusCode = Utility.GetTaskStatusCodeFromEnum(TaskStatus.Inactivated);

            //if the Test Status is Inactivated, then make it read only for the user
            if (_testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Inactivated) && absResultsExist)
            {
                // The read-only layout: row values stay empty and phases are marked as not
                // editable, because AddRow takes its inactivated branch for each row.
                if (_division.ServiceTypeIndicator) //BB
                {
                    // With a limit of 5 the loop runs for i = 0 to 3, producing SC1, SC2, SC3 and
                    // SC4. Only row 0 (SC1) gets interpretation and comment cells.
                    for (int i = 0; i < MAXSCREENINGCELLS - 1; i++)
                    {
                        string colTitle = (i + 1).ToString();
                        AddRow(test, "SC" + colTitle, i, rackGuid, absResultsExist);
                    }
                    // The Auto row is always added in the read-only Blood Bank layout, regardless
                    // of isAutoControl.
                    AddRow(test, "Auto", MAXSCREENINGCELLS, rackGuid, absResultsExist);
                }
                else
                    AddRow(test, "SC", 0, rackGuid, absResultsExist); //Transfusion Service
            }
            else //Regular circumstance to file results
            {
                if (_division.ServiceTypeIndicator) //BB
                {
                    // Fetches the division's daily QC reagent types. Each screening-cell vial
                    // becomes a row titled "SC" plus its SetVialId, sorted by SetVialId.
                    DataTable dt = BOL.ReagentType.GetDailyQCReagentTypes(this.DivisionCode);
                    int i = 0;
                    try //for when the connection does not hold, or log off
                    {

                        // If an IndexOutOfRangeException escapes the loop, it is swallowed below
                        // and the rows added so far remain.
                        foreach (DataRow rw in dt.Select(@"ReagentTypeId = 63", "SetVialId"))  //Group Id # 63 is the FDI (Screen Cells)    
                        {

                            //Get the unique reagents
                            string colTitle = rw["SetVialId"].ToString();
                            // Only the first vial gets i = 0, so only that row can hold ABSInterp
                            // and ABSComment.
                            AddRow(test, "SC" + colTitle, i, rackGuid, absResultsExist);
                            i++;
                        }
                    }
                    catch (IndexOutOfRangeException) { }

                    // Here the Auto row appears only when the caller asks for it. Its row number
                    // of 5 keeps it from holding the interpretation.
                    if (isAutoControl) 
                        AddRow(test, "Auto", MAXSCREENINGCELLS, rackGuid, absResultsExist); //Add Auto always
                }
                else
                    AddRow(test, "SC", 0, rackGuid, absResultsExist); //Add Screen Cell
            }

            // Same binding logic as the GridDataSource setter: with no rows the grid hides its
            // headers and the clear button is disabled.
            if (_dtABS.Rows.Count == 0)
            {
                dgABS.DataSource = _dtABS.DefaultView;
                dgABS.ColumnHeadersVisible = false;
                btnClear.Enabled = false;
                enableInvalidation = false;
            }
            else
            {
                // Rebinding to the new table's DefaultView lets the "ABS" table style take effect.
                // New rows and deletions stay blocked so the row set is fixed by CreateAbsTable.
                dgABS.DataSource = _dtABS.DefaultView;

                ((DataView)dgABS.DataSource).AllowNew = false;
                ((DataView)dgABS.DataSource).AllowDelete = false;
                dgABS.ColumnHeadersVisible = true;
                enableInvalidation = true;
                btnClear.Enabled = true;
                cmbBoxComment.SelectedIndex = -1;
            }

            // Each call re-evaluates every row and row 0's interpretation, and the loop repeats
            // that once per row. An empty table skips the call entirely, which matters because the
            // routines read row 0.
            if (ReactivityPhase == ReactivityPhase.SolidGel)
            {
                for (int i = 0; i < _dtABS.Rows.Count; i++)
                    UpdateSolidGelIndicator();
            }
            else
            {
                for (int i = 0; i < _dtABS.Rows.Count; i++)
                    UpdateTubeIndicator();
            }

            // Points the tooltip at the last column, IndicatorMessage, so hovering shows why a row
            // is marked W or E.
            dgABS.ToolTipColumn = _dtABS.Columns.Count - 1;
        }

        /// <summary>
        /// Adds a row to the DataTable
        /// </summary>
        /// <param name="Test">The Associated Test</param>
        /// <param name="colTitle">The Title of the row</param>
        /// <param name="rowNumber">The row number</param>
        /// <param name="rackGuid">the rackGuid of this test, if it has already been placed on a rack</param>
        /// <param name="absResultsExist">If true, the data was retrieved from the database</param>
        private void AddRow(OrderedTest Test, string colTitle, int rowNumber, Guid rackGuid, bool absResultsExist)
        {            
            // Builds one screening-cell row. Which phases are editable depends on the layout: the
            // read-only layout, a Blood Bank tube row, a Blood Bank solid gel row, or a
            // Transfusion Service row. Only rowNumber 0 gets the interpretation and comment cells.
            DataRow row = _dtABS.NewRow();
            
            // These identifiers and the CPRS order number are copied onto every row, so any row
            // can be saved on its own.
            row["PatientGuid"] = Test.Patient.PatientGuid;
            row["PatientSpecimenGuid"] = Test.Specimen.SpecimenGuid;
            row["OrderedTestGuid"] = Test.OrderedTestGuid;
            row["OrderableTestId"] = Test.OrderableTestId;
            row["OrderedTestRowVersion"] = Test.RowVersion;
            row["Indicator"] = String.Empty;

            // Read-only layout: every phase is left null with Save false, so navigation skips it
            // and ClearTestResults leaves it alone.
            if (_testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Inactivated) && absResultsExist)// Inactivated Test
            {
                row["ScreeningCells"] = colTitle;
                row["IS"] = null;
                row["37"] = null;
                row["AHG"] = null;
                row["CC"] = null;
                row["ISSave"] = false;
                row["37Save"] = false;
                row["AHGSave"] = false;
                row["CCSave"] = false;
            }
            else if (_division.ServiceTypeIndicator) //BB
            {
                row["ScreeningCells"] = colTitle;
                // Solid gel uses only AHG: the other three phases are null and not saved. In a
                // tube row all four start as empty strings with Save true.
                if (ReactivityPhase == ReactivityPhase.SolidGel)
                {
                    row["IS"] = null;
                    row["37"] = null;
                    row["CC"] = null;
                    row["ISSave"] = false;
                    row["37Save"] = false;
                    row["CCSave"] = false;
                }
                else
                {
                    row["IS"] = string.Empty;
                    row["37"] = string.Empty;
                    row["CC"] = string.Empty;
                    row["ISSave"] = true;
                    row["37Save"] = true;
                    row["CCSave"] = true;
                }
                // AHG is editable in every Blood Bank row, whether tube or solid gel.
                row["AHG"] = string.Empty;
                row["AHGSave"] = true;
            }
            else //Transfusion Service
            {
                // Transfusion Service rows have no screening-cell title or phase values; only the
                // interpretation and comment on row 0 are entered.
                row["ScreeningCells"] = null;
                row["IS"] = null;
                row["37"] = null;
                row["AHG"] = null;
                row["CC"] = null;
                row["ISSave"] = false;
                row["37Save"] = false;
                row["AHGSave"] = false;
                row["CCSave"] = false;
            }

            // Empty strings make row 0's interpretation and comment editable and blank. The null
            // assigned on other rows marks those cells as unused, which is what IsGridEmpty and
            // ClearTestResults check for with DBNull.
            if (rowNumber == 0)
            {
                row["ABSInterp"] = string.Empty;
                row["ABSComment"] = string.Empty;
            }
            else
            {
                row["ABSInterp"] = null;
                row["ABSComment"] = null;
            }
        
            row["IndicatorMessage"]	= string.Empty;
            // ABSInterpSave is true on every new row, so the interpretation counts as editable
            // until loaded data says otherwise.
            row["ABSInterpSave"] = true;
            row["PartiallyCompleted"] = true;
            
            // Guid.Empty means no rack, so RackGuid stays DBNull and RackName returns an empty
            // string.
            if (rackGuid != Guid.Empty)
                row["RackGuid"] = rackGuid;

            //Determine if we are working with a corrected result
            if (_orderedTest.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Completed))
                row["CorrectedResultIndicator"] = true;
            else
                row["CorrectedResultIndicator"] = false;

			
			row["CprsOrderNumber"] = Test.CPRSOrderNumber;
            _dtABS.Rows.Add(row);
        }

        /// <summary>
        /// Adds a custom data table format
        /// </summary>
        private void AddCustomDataTableStyle()
        {
            // Builds the single table style for the grid. The column styles are added in exactly
            // the table's column order, so style index and table column index match (for example 6
            // is ABSInterp).
            _dgTableStyle = new DataGridTableStyle();
            _dgTableStyle.PreferredRowHeight = 22;
            // Added to the grid before MappingName is set. The style only affects tables named
            // "ABS".
            dgABS.TableStyles.Add(_dgTableStyle);
            _dgTableStyle.AllowSorting = false;
            _dgTableStyle.DataGrid = this.dgABS;
            _dgTableStyle.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)), true);
            _dgTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            _dgTableStyle.MappingName = "ABS";
            _dgTableStyle.RowHeadersVisible = false;

            //Add indicator column
            _dcTextKeyTrapCol	= new DataGridKeyTrapTextBoxColumn();
            // Indicator and ScreeningCells are read-only. The cell-changed handler also steers
            // focus away from them.
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.MappingName = "Indicator";
            _dcTextKeyTrapCol.ReadOnly = true;
            _dcTextKeyTrapCol.Width = 20;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);

            //Add Screeaning Cells column
            _dcTextKeyTrapCol	= new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.HeaderText = "SC";
            _dcTextKeyTrapCol.MappingName = "ScreeningCells";
            _dcTextKeyTrapCol.ReadOnly = true;
            _dcTextKeyTrapCol.Width = 35;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);

            //Add IS column
            _dcTextKeyTrapCol	= new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "IS";
            _dcTextKeyTrapCol.MappingName = "IS";
            _dcTextKeyTrapCol.Width = 30;
            _dcTextKeyTrapCol.ProcessAcross = false;    // this keeps the cursor from moving.  User must press up or down arrow if the entry isn't what they want.
            
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            // Only the IS, 37, AHG, CC and ABSInterp text boxes get these handlers. Typed keys,
            // pastes and right-clicks on them go through the validation below.
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(this._dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown +=new MouseEventHandler(this._dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(this._dcTextKeyTrapCol_TextChanged);
            
            //Add 37 column
            _dcTextKeyTrapCol	= new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "37";
            _dcTextKeyTrapCol.MappingName = "37";
            _dcTextKeyTrapCol.Width = 30;
            _dcTextKeyTrapCol.ProcessAcross = false;    // this keeps the cursor from moving.  User must press up or down arrow if the entry isn't what they want.
                        
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(this._dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown +=new MouseEventHandler(this._dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(this._dcTextKeyTrapCol_TextChanged);

            //Add AHG column
            _dcTextKeyTrapCol	= new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "AHG";
            _dcTextKeyTrapCol.MappingName = "AHG";
            _dcTextKeyTrapCol.Width = 35;
            _dcTextKeyTrapCol.ProcessAcross = false;    // this keeps the cursor from moving.  User must press up or down arrow if the entry isn't what they want.

            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(this._dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown +=new MouseEventHandler(this._dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(this._dcTextKeyTrapCol_TextChanged);  

            //Add CC column
            _dcTextKeyTrapCol	= new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "CC";
            _dcTextKeyTrapCol.MappingName = "CC";
            _dcTextKeyTrapCol.Width = 30;
            _dcTextKeyTrapCol.ProcessAcross = false;    // this keeps the cursor from moving.  User must press up or down arrow if the entry isn't what they want.

            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(this._dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown +=new MouseEventHandler(this._dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(this._dcTextKeyTrapCol_TextChanged);   

            //Add ABSInterp column
            _dcTextKeyTrapCol	= new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "ABS Interp.";
            _dcTextKeyTrapCol.MappingName = "ABSInterp";
            _dcTextKeyTrapCol.Width = 65;
            _dcTextKeyTrapCol.ProcessAcross = false;    // this keeps the cursor from moving.  User must press up or down arrow if the entry isn't what they want.

            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(this._dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown +=new MouseEventHandler(this._dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(this._dcTextKeyTrapCol_TextChanged);            

            //Add ABSComment column            
            _dcTextKeyTrapCol	= new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.HeaderText = "ABS Comment";
            _dcTextKeyTrapCol.MappingName = "ABSComment";
            _dcTextKeyTrapCol.Width = 120;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            
            // The comment combo is hosted inside the ABSComment column's edit box and brought to
            // the front, so entering that cell shows the combo instead of the plain text box.
            _dcTextKeyTrapCol.TextBox.Controls.Add(cmbBoxComment);
            cmbBoxComment.BringToFront();
            cmbBoxComment.MouseDown +=new MouseEventHandler(this._dcTextKeyTrapCol_MouseClick);
                        
            // From here on, every column is read-only with width 0. The values stay in the table
            // and keep their column indexes, but they are invisible to the user.
            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "SystemInterp";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "PatientGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "PatientSpecimenGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "OrderedTestGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "OrderableTestId";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "PartiallyCompleted";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ISSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "37Save";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AHGSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CCSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ABSInterpSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ISGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "37Guid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AHGGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CCGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ABSInterpGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ISRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "37RowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AHGRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CCRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ABSInterpRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "OrderedTestRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "NonStandardTestException";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "NonStandardTestExceptionIndicator";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "EmergencyIssueExceptions";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CorrectedResultIndicator";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "RackGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);
			
			_dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CprsOrderNumber";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "IndicatorMessage";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

           
        }

        #endregion

        #region ABS Table Events and Decision Trees

        /// <summary>
        /// Sets the next cell focus after a row has been filed
        /// </summary>
        private void SetNextCell()
        {
            // Moves focus after an accepted entry. A row below moves down in the same column; the
            // last row wraps to the top of the next column.
            int rowIndex = dgABS.CurrentCell.RowNumber;
            int columnIndex = dgABS.CurrentCell.ColumnNumber;

            // Example with four rows: from row 3 in column 3 (37) focus goes to row 0 column 4
            // (AHG). From row 3 in column 7 it goes to row 0 column 0. On the last row in columns
            // 0 or 1, focus does not move.
            if (rowIndex == _dtABS.Rows.Count - 1) // if this is the end of the reactions
            {              
                if (columnIndex < 7 && columnIndex > 1)
                    dgABS.SetCurrentCell(0, columnIndex + 1);
                else if (columnIndex == 7)
                    dgABS.SetCurrentCell(0, 0);                                
            }
            else
            {                       
                // Go to the next row in the same column      
                dgABS.SetCurrentCell(rowIndex + 1, columnIndex);
            }
        }

        /// <summary>
        /// Updates the tube type ABS indicator
        /// </summary>
        private void UpdateTubeIndicator()
        {            
            //retrieve the techInterp value, which is the value that the user selected for the overall interpretation
            string techInterp = _dtABS.Rows[0]["ABSInterp"].ToString();

            //check if the formula should be checked
            bool checkFormula = true;
            
            //if this is a partial interp update, don't check the formula
            if (_dtABS.Rows[0]["ABSInterp"].ToString().Trim() != string.Empty)
                if (_dtABS.Rows[0]["ABSInterpSave"] != System.DBNull.Value)
                    if (!(bool)_dtABS.Rows[0]["ABSInterpSave"])
                    {
                        // An interpretation that is already filed (ABSInterpSave false) blocks
                        // clearing and invalidation. It also suppresses both override dialogs,
                        // because the checks below require checkFormula.
                        btnClear.Enabled = false;
                        enableInvalidation = false;
                        checkFormula = false;
                    }
            
            //Pass certain indicators on to the top grid row where the interpretation is calculated
            string billingClaim = string.Empty;
            // billingClaim records which phases were skipped in a non-standard pattern. If several
            // rows warn, the last one processed wins.
            string systemInterp = string.Empty;

            //get the system interpretation
            for (int i = 0; i < _dtABS.Rows.Count; i++)
            {
                // First pass: classify each row's four phases and assign its own SystemInterp and
                // indicator.
                DataRow row = _dtABS.Rows[i];                
                
                if (_division.ServiceTypeIndicator) //BB
                {
                    // Each lookup relies on the cell holding a lookup key. DBNull and blank become
                    // "", and the key-press and paste checks admit only the other keys.
                    string 
                        tempIS = resultLookup[row["IS"].ToString()].ToString(),
                        temp37 = resultLookup[row["37"].ToString()].ToString(), 
                        tempAHG = resultLookup[row["AHG"].ToString()].ToString(),
                        tempCC = resultLookup[row["CC"].ToString()].ToString();

                    // While no interpretation has been entered, a row with any blank phase is just
                    // incomplete, not an error. Its indicator is cleared and it is skipped.
                    if (techInterp == String.Empty && (tempIS == String.Empty || temp37 == String.Empty || tempAHG == String.Empty || tempCC == String.Empty))
                    {
                        row["PartiallyCompleted"] = true;
                        row["Indicator"] = String.Empty;
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        continue;
                    }
                    // Each valid pattern below sets SystemInterp and a V indicator. Example: IS
                    // "0", 37 "0", AHG "2", CC "X" classify as N, N, P, X and give SystemInterp
                    // "P".
                    if (tempIS == "X" && temp37 == "X" && tempAHG == "N" && tempCC == "P")
                    {
                        row["SystemInterp"] = "N";
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "N" && temp37 == "N" && tempAHG == "N" && tempCC == "P")
                    {
                        row["SystemInterp"] = "N";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "N" && temp37 == "N" && tempAHG == "P" && tempCC == "X")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "N" && temp37 == "N" && tempAHG == "P" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "N" && temp37 == "P" && tempAHG == "P" && tempCC == "X")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "N" && temp37 == "P" && tempAHG == "P" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "N" && temp37 == "P" && tempAHG == "N" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "N" && temp37 == "X" && tempAHG == "P" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "N" && temp37 == "X" && tempAHG == "P" && tempCC == "N")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "P" && temp37 == "N" && tempAHG == "N" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "P" && temp37 == "P" && tempAHG == "N" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "P" && temp37 == "P" && tempAHG == "P" && tempCC == "X")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "P" && temp37 == "P" && tempAHG == "P" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "P" && temp37 == "N" && tempAHG == "P" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "P" && temp37 == "N" && tempAHG == "P" && tempCC == "X")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "X" && temp37 == "N" && tempAHG == "N" && tempCC == "P")
                    {
                        row["SystemInterp"] = "N";
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "X" && temp37 == "N" && tempAHG == "P" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "X" && temp37 == "P" && tempAHG == "P" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "X" && temp37 == "P" && tempAHG == "N" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "X" && temp37 == "N" && tempAHG == "P" && tempCC == "X")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "X" && temp37 == "P" && tempAHG == "P" && tempCC == "X")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "X" && temp37 == "X" && tempAHG == "P" && tempCC == "X")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "X" && temp37 == "X" && tempAHG == "P" && tempCC == "P")
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "V"; 
                        row["IndicatorMessage"] = String.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;

                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "N" && temp37 == "X" && tempAHG == "N" && tempCC == "P") // Warning Condition                            
                    {
                        // Patterns with 37 marked X but IS tested count as non-standard. The row
                        // keeps a W indicator and raises the exception flag that later forces the
                        // override dialog. Example: IS "0", 37 "X", AHG "0", CC "4" gives N, X, N,
                        // P, so SystemInterp is "N" and billingClaim is "37".
                        row["SystemInterp"] = "N";
                        row["Indicator"] = "W"; 
                        row["IndicatorMessage"] = "Non-standard test procedure";
                        row["NonStandardTestExceptionIndicator"] = true;
                        billingClaim = "37";
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "N" && temp37 == "X" && tempAHG == "P" && tempCC == "X") // Warning Condition
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "W"; 
                        row["IndicatorMessage"] = "Non-standard test procedure";
                        row["NonStandardTestExceptionIndicator"] = true;
                        billingClaim = "37/CC";
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "P" && temp37 == "X" && tempAHG == "P" && tempCC == "P") // Warning Condition
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "W"; 
                        row["IndicatorMessage"] = "Non-standard test procedure";
                        row["NonStandardTestExceptionIndicator"] = true;
                        billingClaim = "37";
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "P" && temp37 == "X" && tempAHG == "N" && tempCC == "P")	// Warning Condition
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "W"; 
                        row["IndicatorMessage"] = "Non-standard test procedure";
                        row["NonStandardTestExceptionIndicator"] = true;
                        billingClaim = "37";
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else if (tempIS == "P" && temp37 == "X" && tempAHG == "P" && tempCC == "X") // warning Condition
                    {
                        row["SystemInterp"] = "P";
                        row["Indicator"] = "W"; 
                        row["IndicatorMessage"] = "Non-standard test procedure";
                        row["NonStandardTestExceptionIndicator"] = true;
                        billingClaim = "37/CC";
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                    }
                    else
                    {
                        // Any other combination has no system interpretation. It is shown as E
                        // only while no interpretation has been entered; after that, the overall
                        // check below marks errors for the whole grid.
                        row["SystemInterp"] = String.Empty;
                        if (techInterp == String.Empty)
                        {
                            row["Indicator"] = "E";
                            row["IndicatorMessage"] = "You are attempting to file an invalid reaction combination.";
                            row["PartiallyCompleted"] = true;
                            row["NonStandardTestExceptionIndicator"] = false;
                        }
                    }
                }
                else //Transfusion Service
                {
                    // Transfusion Service rows take the entered interpretation as the system one.
                    // Rows other than 0 hold DBNull there, so they stay blank and incomplete.
                    if (row["ABSInterp"].ToString().Trim() != string.Empty)
                    {
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = string.Empty;
                        row["PartiallyCompleted"] = false;
                        row["SystemInterp"] = row["ABSInterp"];
                    }
                    else
                    {
                        row["Indicator"] = String.Empty;
                        row["IndicatorMessage"] = String.Empty;
                        row["PartiallyCompleted"] = true;        
                    }
                }

            }

            //determine if the interpretation is appropriate for each row
            if (_division.ServiceTypeIndicator || _testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Inactivated)) //BB
            {
                // Second pass, run only after an interpretation has been entered: if any row has
                // an error, every row becomes E. Otherwise the combined system interpretation must
                // equal the entered one.
                if (techInterp != string.Empty)
                {
                    int validCount = 0;
                    int nonStandardCount = 0;
                    int errorCount = 0;
                    
                    //gather preliminary information
                    for (int i = 0; i < _dtABS.Rows.Count; i++)
                    {
                        // validCount is collected but not needed for the decision. Only errorCount
                        // and nonStandardCount steer the result.
                        if (_dtABS.Rows[i]["Indicator"].ToString() == "E")
                            errorCount++;
                        else
                            validCount++;

                        if (_dtABS.Rows[i]["NonStandardTestExceptionIndicator"] != System.DBNull.Value)
                            if ((bool)_dtABS.Rows[i]["NonStandardTestExceptionIndicator"])
                                nonStandardCount++;                        
                    }

                    // The default is "N". Scanning rows in order, the first "P" makes it "P" and
                    // the first blank makes it blank. Example: row SystemInterps N, P, N give "P",
                    // while N, blank, P give blank, which can never equal "P" or "N".
                    systemInterp = "N";
                    
                    //determine the resulting systeminterp

                    if (errorCount > 0)
                    {
                        // A single invalid row marks every row E and incomplete, so IsReadyToSave
                        // refuses the whole grid.
                        for (int i = 0; i < _dtABS.Rows.Count; i++)
                        {                        
                            _dtABS.Rows[i]["Indicator"] = "E";
                            _dtABS.Rows[i]["IndicatorMessage"] = "You are attempting to file an invalid reaction combination.";
                            _dtABS.Rows[i]["PartiallyCompleted"] = true;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < _dtABS.Rows.Count; i++)
                        {
                            if (_dtABS.Rows[i]["SystemInterp"].ToString().Trim() == "P") 
                            {
                                systemInterp = "P";
                                break;
                            }
                            else if (_dtABS.Rows[i]["SystemInterp"].ToString().Trim() == string.Empty) 
                            {
                                systemInterp = string.Empty;
                                break;
                            } 
                        }

                        // A mismatch marks every row E with a correction message. Example: rows
                        // computing N and P with an entered "N" give systemInterp "P" and fail.
                        if (systemInterp != techInterp)
                        {
                            for (int i = 0; i < _dtABS.Rows.Count; i++)
                            {                        
                                _dtABS.Rows[i]["Indicator"] = "E";
                                _dtABS.Rows[i]["IndicatorMessage"] = "Interpretation does not match entries. Please correct";
                                _dtABS.Rows[i]["PartiallyCompleted"] = true;
                            }
                        }
                        else
                        {
                            //If there is a nonstandard warning, allow the user to override it
                            if (nonStandardCount > 0 && _dtABS.Rows[0]["NonStandardTestException"] == System.DBNull.Value && checkFormula)
                            {
                                // Asks for a comment the first time a non-standard pattern matches
                                // the interpretation. The result is stored in row 0, so later
                                // recomputations skip the dialog.
                                DlgOverrideComment dlgNonStandard = new DlgOverrideComment("Non-standard test procedure", "Non-standard test procedure", "PT");
                                dlgNonStandard.RefreshParentLockTimeEvent += new System.EventHandler(this.UserActivity);                                
                                VbecsBaseForm parent = (VbecsBaseForm)this.FindForm();
                                dlgNonStandard.ShowDialogFromLockedParent(parent, false);

                                // On OK an override exception report is built for this test,
                                // carrying the billing claim, the computed interpretation, the
                                // test date and the technologist.
                                if (dlgNonStandard.DialogResult == DialogResult.OK)
                                {
                                    ExceptionReport exRep = new ExceptionReport(ExceptionType.NonStandardPatientTestOverridden, dlgNonStandard.Comment, LogonUser.LogonUserName);
                                    exRep.GenerateExceptionPatientTest(_orderedTest, billingClaim, systemInterp, _testDate, _testingTech);
                                    _dtABS.Rows[0]["NonStandardTestException"] = exRep;
                                }
                                else
                                {
                                    // Cancel clears the entered interpretation so the user must
                                    // re-enter it. No report is stored.
                                    _dtABS.Rows[0]["ABSInterp"] = string.Empty;
                                    _dtABS.Rows[0]["NonStandardTestException"] = DBNull.Value;
                                }
                            }
                            else if (nonStandardCount == 0)
                            {
                                // No non-standard rows remain, so any earlier override report is
                                // dropped.
                                _dtABS.Rows[0]["NonStandardTestException"] = DBNull.Value;
                            }
                            
                            // With a stored override, every row is W and complete. Without one,
                            // every row is V and complete.
                            if (_dtABS.Rows[0]["NonStandardTestException"] != System.DBNull.Value)  //Exception overridden
                            {
                                for (int i = 0; i < _dtABS.Rows.Count; i++)
                                {                        
                                    _dtABS.Rows[i]["Indicator"] = "W";
                                    _dtABS.Rows[i]["IndicatorMessage"] = "Non-standard test procedure";
                                    _dtABS.Rows[i]["PartiallyCompleted"] = false;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < _dtABS.Rows.Count; i++)
                                {                        
                                    _dtABS.Rows[i]["Indicator"] = "V";
                                    _dtABS.Rows[i]["IndicatorMessage"] = string.Empty;
                                    _dtABS.Rows[i]["PartiallyCompleted"] = false;
                                }
                            }
                        }
                    }                    
                }
            }
            
            //if interpretation was done
            if (techInterp != string.Empty)
            {
                //  interpretation is Positive
                if (techInterp == "P")
                {
                    // Only for a positive interpretation, only when no emergency reports are
                    // pending, and only when the interpretation is not already filed.
                    if (_dtABS.Rows[0]["EmergencyIssueExceptions"] == System.DBNull.Value && checkFormula) // no existing message
                    {
                        // handles emergency produced exception
                        // checks ordered test for emergency issued units
                        DataTable table = OrderedTest.GetEmergencyIssuedUnitsForOrderedTest(_orderedTest.OrderedTestGuid);
                        // Units issued on emergency for this ordered test require a comment before
                        // a positive screen can stand.
                        if (table.Rows.Count > 0)
                        {
                            // emergency units were issued so open comment modal for the sender
                            // to input a comment.
                            DlgOverrideComment dlg = new DlgOverrideComment("Positive ABS Result", StrRes.SysErrMsg.UC056.EmergencyUnitsIssued().ResString, "PT");
                            dlg.RefreshParentLockTimeEvent += new System.EventHandler(this.UserActivity);                            
                            VbecsBaseForm parent = (VbecsBaseForm)this.FindForm();
                            dlg.ShowDialogFromLockedParent(parent, false);
                            // Handle response/dialoge result
                            if (dlg.DialogResult == DialogResult.Cancel)
                            {
                                // Cancelling withdraws the positive interpretation. The caret
                                // returns to row 0's interpretation cell and the rest of this
                                // method is skipped.
                                _dtABS.Rows[0]["ABSInterp"] = System.String.Empty;
                                techInterp = System.String.Empty;
                               dgABS.SetCurrentCell(0, 6);
                                return;
                            }
                            // create EX report for each unit only if the vbecs 
                            // user responded with OK 
                            ArrayList list = new ArrayList();
                            // One EmergencyIssueUnitTestInterpDiff report is built per issued
                            // unit, all sharing the dialog comment, the patient from row 0 and the
                            // technologist.
                            foreach (DataRow dr in table.Rows)
                            {
                                ExceptionReport ex = new ExceptionReport(ExceptionType.EmergencyIssueUnitTestInterpDiff, dlg.Comment, LogonUser.LogonUserName);
                                ex.GenerateExceptionEmergencyIssueUnitTest((Guid)dr["BloodUnitGuid"], (Guid)_dtABS.Rows[0]["PatientGuid"], "ABS", "Pos", TestingTech);
                                list.Add(ex);
                            }
                            _dtABS.Rows[0]["EmergencyIssueExceptions"] = list;    // holds reports until this test is saved; reports are then generated.
                        }  //** end - unit(s) issued check
                    }
                }
                else // interp is negative
                    // reset user response from prior positive interp (enables system to adapt).
                    _dtABS.Rows[0]["EmergencyIssueExceptions"] = System.DBNull.Value;
            }
        }

        /// <summary>
        /// Updates the solid gel type ABS indicator
        /// </summary>
        private void UpdateSolidGelIndicator()
        {                        
            //retrieve the techInterp value, which is the value that the user selected for the overall interpretation
            string techInterp = _dtABS.Rows[0]["ABSInterp"].ToString();

            //check if the formula should be checked
            bool checkFormula = true;
            
            //if this is a partial interp update, don't check the formula
            if (_dtABS.Rows[0]["ABSInterp"].ToString().Trim() != string.Empty)
                if (_dtABS.Rows[0]["ABSInterpSave"] != System.DBNull.Value)
                    if(!(bool)_dtABS.Rows[0]["ABSInterpSave"])
                    {
                        // Same guard as the tube routine: a filed interpretation disables clearing
                        // and suppresses the emergency dialog.
                        btnClear.Enabled = false;
                        enableInvalidation = false;
                        checkFormula = false;
                    }

            // Solid gel rows are judged on the AHG phase alone, classified through resultLookup.
            for (int i = 0; i < _dtABS.Rows.Count; i++)
            {
                DataRow row = _dtABS.Rows[i];

                //Change to make it in the format of either Agglutination, or No Agglutination ( Only for Solid Gel) 
                string reaction = resultLookup[row["AHG"].ToString()].ToString();

                // A switch over the four lookup classes. Blank and X give no system
                // interpretation; P and N copy straight through with a V indicator.
                switch (reaction)
                {
                    // A blank AHG cell clears the row's indicator and leaves it incomplete until
                    // an interpretation exists.
                    case "":
                        row["SystemInterp"] = string.Empty;
                        row["Indicator"] = string.Empty;
                        row["IndicatorMessage"] = string.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;

                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;
                        break;

                    // Not tested is an error only before an interpretation is entered. After that,
                    // the overall check below decides.
                    case "X":
                        row["SystemInterp"] = string.Empty;
                        if (techInterp == string.Empty)
                        {
                            row["Indicator"] = "E";
                            row["IndicatorMessage"] = "You are attempting to file an invalid reaction combination.";
                            row["PartiallyCompleted"] = true;
                            row["NonStandardTestExceptionIndicator"] = false;
                        }
                        break;

                    // Example: AHG "W" classifies as "P", so the row shows V with SystemInterp
                    // "P". AHG "R" classifies as "N".
                    case "P":
                    case "N":
                        
                        row["Indicator"] = "V";
                        row["IndicatorMessage"] = string.Empty;
                        row["NonStandardTestExceptionIndicator"] = false;
                        
                        if (techInterp == String.Empty)
                            row["PartiallyCompleted"] = true;

                        if (reaction == "P") //Positive
                            row["SystemInterp"] = "P";
                        else //Negative
                            row["SystemInterp"] = "N";

                        break;
                }

            }
            //updating overall indicator
            if (techInterp != string.Empty)
            {
                // Same overall rule as the tube routine, without the non-standard override step:
                // any E marks every row E, and otherwise the combined interpretation must match
                // the entered one.
                int validCount = 0;
                int errorCount = 0;

                //gather preliminary information
                for (int i = 0; i < _dtABS.Rows.Count; i++)
                {
                    if (_dtABS.Rows[i]["Indicator"].ToString() == "E")
                        errorCount++;
                    else
                        validCount++;
                }

				// Same scan as the tube routine: the first "P" or the first blank row decides, and
				// otherwise the result is "N".
				string systemInterp = "N";
                
                //determine the resulting systeminterp

                if (errorCount > 0)
                {
                    for (int i = 0; i < _dtABS.Rows.Count; i++)
                    {                        
                        _dtABS.Rows[i]["Indicator"] = "E";
                        _dtABS.Rows[i]["IndicatorMessage"] = "You are attempting to file an invalid reaction combination.";
                        _dtABS.Rows[i]["PartiallyCompleted"] = true;
                    }
                }
                else
                {
                    // Example with two gel rows: SystemInterps N and N give "N". Entering "P" then
                    // marks both rows E with the correction message.
                    for (int i = 0; i < _dtABS.Rows.Count; i++)
                    {
                        if (_dtABS.Rows[i]["SystemInterp"].ToString().Trim() == "P") 
                        {
                            systemInterp = "P";
                            break;
                        }
                        else if (_dtABS.Rows[i]["SystemInterp"].ToString().Trim() == string.Empty) 
                        {
                            systemInterp = string.Empty;
                            break;
                        } 
                    }

                    // When the computed and entered interpretations agree, every row becomes V and
                    // complete, which IsReadyToSave accepts.
                    if (systemInterp != techInterp)
                    {
                        for (int i = 0; i < _dtABS.Rows.Count; i++)
                        {                        
                            _dtABS.Rows[i]["Indicator"] = "E";
                            _dtABS.Rows[i]["IndicatorMessage"] = "Interpretation does not match entries. Please correct";
                            _dtABS.Rows[i]["PartiallyCompleted"] = true;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < _dtABS.Rows.Count; i++)
                        {                        
                            _dtABS.Rows[i]["Indicator"] = "V";
                            _dtABS.Rows[i]["IndicatorMessage"] = string.Empty;
                            _dtABS.Rows[i]["PartiallyCompleted"] = false;
                        }
                    }
                }                    
            }

            // check for emergency isses only if interp is positive              
            if (techInterp == "P")   // only check this for final interp of positive.
            {
                // determine if exception was already created for ABS for this ordered test.
                if (_dtABS.Rows[0]["EmergencyIssueExceptions"] == System.DBNull.Value && checkFormula) // no existing message
                {
                    // handles emergency produced exception
                    // checks ordered test for emergency issued units
                    DataTable table = OrderedTest.GetEmergencyIssuedUnitsForOrderedTest(_orderedTest.OrderedTestGuid);
                    // Same emergency-issue check as the tube routine. On cancel, however, this
                    // version clears the interpretation without moving the current cell.
                    if (table.Rows.Count > 0)
                    {
                        // emergency units were issued so open comment modal for the sender
                        // to input a comment.
                        DlgOverrideComment dlg = new DlgOverrideComment("Positive ABS Result", StrRes.SysErrMsg.UC056.EmergencyUnitsIssued().ResString, "PT");
                        dlg.RefreshParentLockTimeEvent += new System.EventHandler(this.UserActivity);                      
                        VbecsBaseForm parent = (VbecsBaseForm)this.FindForm();
                        dlg.ShowDialogFromLockedParent(parent, false);
                        // Handle response/dialoge result
                        if (dlg.DialogResult == DialogResult.Cancel)
                        {
                            // clear entered interp.
                            _dtABS.Rows[0]["ABSInterp"] = System.String.Empty;
                            // Setting the local copy has no effect past the return below. The
                            // cleared ABSInterp cell is what later recomputations read.
                            techInterp = System.String.Empty;
                            return;
                        }
                        // create EX report for each unit only if the vbecs 
                        // user responded with OK 
                        ArrayList list = new ArrayList();
                        foreach (DataRow dr in table.Rows)
                        {
                            ExceptionReport ex = new ExceptionReport(ExceptionType.EmergencyIssueUnitTestInterpDiff, dlg.Comment, LogonUser.LogonUserName);
                            ex.GenerateExceptionEmergencyIssueUnitTest((Guid)dr["BloodUnitGuid"], (Guid)_dtABS.Rows[0]["PatientGuid"], "ABS", "Pos", TestingTech);
                            list.Add(ex);
                        }
                        // This else also runs when no interpretation has been entered, so any
                        // pending emergency reports are dropped whenever the interpretation is not
                        // "P".
                        _dtABS.Rows[0]["EmergencyIssueExceptions"] = list;    // holds reports until this test is saved; reports are then generated.
                    }  //** end - unit(s) issued check
                }
            }
            else // interp is negative
                // reset user response from prior positive interp (enables system to adapt).
                _dtABS.Rows[0]["EmergencyIssueExceptions"] = System.DBNull.Value;
        }

        #endregion

        #region Configure Grid for Valid Entries
        /// <summary>
        /// Sets the description of the valid entries for the given column.
        /// </summary>
        public void SetValidEntries(int column)
		{
			// Maps a grid column index to help text: 2 to 5 are the phase columns, 6 is the
			// interpretation, 7 is the comment. Any other index, including the hidden columns,
			// reads as read-only.
			switch( column )
			{

				// The four phase columns share the same code list, which matches the characters
				// the key-press pattern admits.
				case 2:
				case 3:
				case 4:
				case 5:
					_validEntries = "0 = No Agglutination, 1 = 1+, 2 = 2+, 3 = 3+, 4 = 4+, H = Hemolysis, W = Weak, F = Mixed Field, R = Rouleaux, M = Microscopic, X = Not Tested";
					break;
				// Only P and N are accepted for the interpretation, in line with the column 6
				// pattern.
				case 6:
					_validEntries = "P = Positive, N = Negative";
					break;
				case 7:
					_validEntries = "Any Text";
					break;
				default:
					_validEntries = "Read-Only";
					break;
			}
		}
        #endregion
        /// <summary>
        /// Sets the system interpretation of the given row.
        /// </summary>
        /// <param name="systemInterp"></param>
        /// <param name="techInterp"></param>
        /// <param name="warning"></param>
        /// <param name="drUpdate"></param>
		private void CheckInvalidAntibodyScreen(string systemInterp, string techInterp, bool warning,
			DataRow drUpdate)
		{

			// Writes only the given system interpretation into the supplied row.
			drUpdate["SystemInterp"] = systemInterp;

		}// End CheckInvalidAntibodyScreen

        #region Event Delegates
        /// <summary>
        /// Disposes the designer container, which owns the tooltip, before the base panel disposes
        /// its child controls.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	

		/// <summary>
		/// Validates each typed character for the phase and interpretation cells. An accepted
		/// character is written straight into the table and focus moves on. Indicators are
		/// recomputed when the current cell changes, not here.
		/// </summary>
		private void _dcTextKeyTrapCol_TextBoxKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		    // An ObjectDisposedException during handling, for example if the form closes
		    // mid-event, ends the handler quietly. The other handlers follow the same pattern.
		    try
		    {

            OnUserActivity();
			
			// The grid's current cell, not the sender, gives the row and column. Both index into
			// the table, because style and table column order match.
			int rowIndex = dgABS.CurrentCell.RowNumber;
			int columnIndex = dgABS.CurrentCell.ColumnNumber;            
            
            string textBoxText = string.Empty;
			string keyPressed = string.Empty;
			string regExPattern = string.Empty;
			string modifiedText = string.Empty;

            TextBox textBox = (TextBox)sender; 
            textBoxText = textBox.Text;
            // Keys that are neither letters nor digits are never written here.
            if (!Char.IsLetterOrDigit(e.KeyChar)) 
            {
                // Enter in the interpretation column advances focus through SetNextCell even
                // though nothing is written.
                if (columnIndex == 6 && e.KeyChar == Convert.ToChar(Keys.Return)) 
                    SetNextCell();
                // Control characters such as Backspace reach the text box; punctuation and spaces
                // are discarded. A Backspace that empties the cell is then handled by the
                // TextChanged handler's empty branch.
                e.Handled = !Char.IsControl(e.KeyChar);
                return;
			}

			//Convert to an upper case
			keyPressed = e.KeyChar.ToString().ToUpper()[0].ToString();

			// Splices the key into the current selection to preview the resulting text. Example:
			// "2" fully selected plus key "4" gives "4". "2" with the caret at its end and no
			// selection gives "24", which the single-character pattern rejects.
			if (textBoxText.Length > 0)
				modifiedText = textBoxText.Substring(0, textBox.SelectionStart) + keyPressed +
					textBoxText.Substring(textBox.SelectionStart + textBox.SelectionLength, textBoxText.Length - (textBox.SelectionLength + textBox.SelectionStart));
			else
				modifiedText = keyPressed;

			//Checks valid entry
			if (columnIndex == 2 || columnIndex == 3 || columnIndex == 4)
				regExPattern = @"(\A[HWFM1234R0X]\z)";
			else if (columnIndex == 5)
				regExPattern = @"(\A[HWFM1234R0X]\z)";
			else if (columnIndex == 6)
				regExPattern = @"(\A[PN]\z)";

			// The phase pattern admits H, W, F, M, 1 to 4, R, 0 and X; the interpretation pattern
			// admits P or N. Both require the whole text to be one character.
			if ((Regex.IsMatch( modifiedText, regExPattern )))
			{
                // Raising the flag makes the TextChanged event caused by the assignment below
                // return early, so the value is not validated and written twice.
                _keyPressEventHandled = true;

				//Accept Character and continue
				textBox.Text = modifiedText;
				textBox.SelectionStart = textBox.SelectionLength + 1;

				DataTable myTable = ((DataView)dgABS.DataSource).Table;

				// Writes to the table behind the view, at the same row and column indexes as the
				// grid cell.
				myTable.Rows[rowIndex][columnIndex] = textBox.Text;

				// Moving on right after a valid keystroke means each cell takes one character; to
				// change it, the user returns to the cell.
				SetNextCell();
                _keyPressEventHandled = false;
			}
			else
			{
				// A rejected key leaves the cell unchanged and shows the shared invalid-key
				// message.
				GuiMessenger.ShowMessageBox(StrRes.ValidMsg.Common.InvalidKeyPressed());
			}

            // Marking every letter or digit handled stops the text box from inserting the key
            // itself, since accepted text was already set above.
            e.Handled = true;
		    }
		    catch (ObjectDisposedException)
		    {
		        return;
		    }
		}

		/// <summary>
		/// Handles text changes that did not come from an accepted key press, such as pastes,
		/// deletions and clears. It writes valid or empty text to the table and recomputes
		/// indicators, and restores the old value when the text is invalid.
		/// </summary>
		private void _dcTextKeyTrapCol_TextChanged(object sender, EventArgs e)
		{
			//If the user left the grid, no need to run this method
			//Use flag to check if user entered grid
			if (dgABS.GridEntered)
			{
				// The first text change after the grid reports being entered is ignored, and the
				// flag is consumed so later changes are processed.
				dgABS.GridEntered = false;
				return;
			}
			
			// Changes raised while the key-press handler, or this handler itself, is writing, or
			// while the grid reports the Enter key, are ignored so they are not processed twice.
			if(_keyPressEventHandled || dgABS.EnterKeyPressed)
				return;
		   
            int rowIndex = dgABS.CurrentCell.RowNumber;
			int columnIndex = dgABS.CurrentCell.ColumnNumber;
            DataTable myTable = ((DataView)dgABS.DataSource).Table;

            //if the pasted string is not valid, stop the paste
            if (sender is DataGridTextBox)
                if (((DataGridTextBox)sender).Text != "" && ((DataGridTextBox)sender).Text != "(null)")    // null being when we call clear
                {
                    // Uses the same per-column patterns as the key-press handler. Other columns
                    // get an empty pattern, which matches any text. Pasted text is not
                    // upper-cased, so a lower-case code is rejected.
                    string pattern = "";
                    if (columnIndex == 2 || columnIndex == 3 || columnIndex == 4)
                    {
                        pattern = @"(\A[HWFM1234R0X]\z)";
                    }
                    else if (columnIndex == 5)
                    {
                        pattern = @"(\A[HWFM1234R0X]\z)";
                    }
                    else if (columnIndex == 6)
                    {
                        pattern = @"(\A[PN]\z)";
                    }
					
                    // now we know the value is correct, pass the data into the row/column!!
                    if (Regex.IsMatch(((DataGridTextBox)sender).Text, pattern))
                    {
                        _keyPressEventHandled = true;
                     
                        // Unlike the key-press path, this path recomputes indicators and raises
                        // CellChanged immediately, and it does not move focus.
                        myTable.Rows[rowIndex][columnIndex] = ((DataGridTextBox)sender).Text;
    				    
                        //Different decision tree depending on the testing configuration
                        if (ReactivityPhase == ReactivityPhase.SolidGel)
                        {
                            for (int i = 0; i < _dtABS.Rows.Count; i++)
                                UpdateSolidGelIndicator();
                        }
                        else
                        {
                            for (int i = 0; i < _dtABS.Rows.Count; i++)
                                UpdateTubeIndicator();
                        }
                        // Refreshing redraws the indicator and message changes made by the
                        // recomputation.
                        dgABS.Refresh();

                        OnCellChanged(EventArgs.Empty);

                        _keyPressEventHandled = false;
                        return;
                    }
                    else
                    {
                        // Puts the table's stored value back into the edit box under the flag, so
                        // this restoring change is ignored. Then the user is told the entry was
                        // invalid.
                        _keyPressEventHandled = true;
                        ((DataGridTextBox)sender).Text = myTable.Rows[rowIndex][columnIndex].ToString();

                        _keyPressEventHandled = false;
                        GuiMessenger.ShowMessageBox(StrRes.ValidMsg.Common.InvalidKeyPressed());
                        return;
                    }
                }
                else // text is empty
                {
                    // An empty edit box, or the "(null)" text shown for a cleared cell, stores an
                    // empty string. That marks the phase blank, which the decision trees treat as
                    // not yet entered.
                    _keyPressEventHandled = true;
                    myTable.Rows[rowIndex][columnIndex] = "";

                    //Different decision tree depending on the testing configuration
                    if (ReactivityPhase == ReactivityPhase.SolidGel)
                    {
                        for (int i = 0; i < _dtABS.Rows.Count; i++)
                            UpdateSolidGelIndicator();
                    }
                    else
                    {
                        for (int i = 0; i < _dtABS.Rows.Count; i++)
                            UpdateTubeIndicator();
                    }
                    dgABS.Refresh();

                    OnCellChanged(EventArgs.Empty);

                    _keyPressEventHandled = false;

                    return;
                }
		}

        /// <summary>
        /// The grid, not this panel, is passed as sender. Every cell change also counts as user
        /// activity for the parent's lock timer.
        /// </summary>
        protected virtual void OnCellChanged(System.EventArgs e)
        {
            if (this.CellChanged != null)
                this.CellChanged(this.dgABS, e);

            this.OnUserActivity();
        }

        /// <summary>
        /// Raised only by ClearGrid, after results are cleared or inactivated.
        /// </summary>
        protected virtual void OnRowVersionChanged(byte[] rowVersion)
        {
            if (this.RowVersionChanged != null)
                this.RowVersionChanged(this, System.EventArgs.Empty, rowVersion);
        }

		/// <summary>
		/// Runs on every current-cell move. It disables the grid when nothing is editable,
		/// redirects focus away from cells that cannot be entered, opens the comment combo on row
		/// 0, and then recomputes indicators and the help text.
		/// </summary>
		private void dgABS_CurrentCellChanged(object sender, System.EventArgs e)
		{
		    try
		    {
            // Stays true only if no row has an editable phase and row 0's interpretation is not
            // editable. In that case everything is already filed or unused.
            bool tempBool = true;	
            int rowIndex, columnIndex;

            rowIndex = dgABS.CurrentCell.RowNumber;
            columnIndex = dgABS.CurrentCell.ColumnNumber;

            //If all rows are saved, then don't go into edit mode and don't worry about invalided results
            foreach (DataRow dr in _dtABS.Rows)
            {
                // A null Save flag would make these casts throw, which is why AddRow fills every
                // Save column.
                if  ((bool)dr["ISSave"] ||
                     (bool)dr["37Save"] ||
                     (bool)dr["AHGSave"] ||
                     (bool)dr["CCSave"] ||
                     (bool)_dtABS.Rows[0]["ABSInterpSave"])

                    tempBool = false;
            }

            if (tempBool)
            {
                // With nothing left to edit, the whole grid is disabled and the rest of this
                // handler is skipped.
                dgABS.Enabled = false;
                return;
            }
			//Only allow users to select editable cells.
			//If users goes to specific cell that should not be enabled for selection, let it go to the next enabled one.
            if (_division.ServiceTypeIndicator || _testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Inactivated)) //BB
            {
                // In the Blood Bank and read-only layouts, solid gel rows only take AHG, so any
                // click left of it lands on AHG and CC jumps to the interpretation. Tube rows only
                // skip the two read-only leading columns.
                if (ReactivityPhase == ReactivityPhase.SolidGel)
                {
                    if (columnIndex < 4)
                        dgABS.SetCurrentCell(rowIndex, 4);
                    else if (columnIndex == 5)
                        dgABS.SetCurrentCell(rowIndex, 6);
                }
                else
                {
                    if (columnIndex < 2)
                        dgABS.SetCurrentCell(rowIndex, columnIndex + 1);
                }
					
                // The switch uses the column captured on entry, not any column set just above. A
                // phase whose Save flag is false, meaning filed or unused, is skipped to the
                // right.
                switch (columnIndex)
                {
                    case 2: // IS
                        if ((bool)_dtABS.Rows[rowIndex]["ISSave"] == false) // if value has been saved to the db go to next column
                            dgABS.SetCurrentCell(rowIndex, columnIndex + 1);
                        break;

                    case 3: // 37S
                        if ((bool)_dtABS.Rows[rowIndex]["37Save"] == false)
                            dgABS.SetCurrentCell(rowIndex, columnIndex + 1);
                        break;

                    case 4: // AHG
                        if ((bool)_dtABS.Rows[rowIndex]["AHGSave"] == false)
                            dgABS.SetCurrentCell(rowIndex, columnIndex + 1);
                        break;

                    case 5: // CC
                        if ((bool)_dtABS.Rows[rowIndex]["CCSave"] == false)
                            dgABS.SetCurrentCell(rowIndex, columnIndex + 1);
                        break;

                    case 6: // ABS
                        // Only row 0 holds the interpretation, so the interpretation cell on any
                        // other row sends focus to row 0's comment cell.
                        if (rowIndex == 0) 
                        {
                            if ((bool)_dtABS.Rows[rowIndex]["ABSInterpSave"] == false)                            
                                dgABS.SetCurrentCell(rowIndex, columnIndex + 1);							
                        }
                        else
                        {
                            dgABS.SetCurrentCell(0, columnIndex + 1);
                        }
                        break;

                    case 7: // Comment      if comment field is readonly disable comment dropdown
                        // Comments also live only on row 0. When the interpretation is already
                        // filed, the comment is skipped to column 8, the first zero-width hidden
                        // column.
                        if (rowIndex > 0) 
                        {
                            dgABS.SetCurrentCell(0, columnIndex);
                        }
                        else
                        {
                            if ((bool)_dtABS.Rows[rowIndex]["ABSInterpSave"] == false )                            
                                dgABS.SetCurrentCell(rowIndex, columnIndex + 1);	
                            else
                            {
                                // Canned comments are loaded from the division only the first time
                                // the combo is empty. The combo is then filled with row 0's
                                // current comment and focused.
                                if (cmbBoxComment.Items.Count == 0)
                                {	// get canned comments 
                                    DataTable dt = CannedComment.GetCannedComments(DivisionCode, "PT");
                                    foreach (DataRow dr in dt.Rows)
                                        cmbBoxComment.Items.Add(dr["CannedCommentText"]);
                                }
                                //Pass the value to the cbo
                                cmbBoxComment.LookupEnabled = false;
                                cmbBoxComment.Text = _dtABS.Rows[rowIndex]["ABSComment"].ToString();
                                cmbBoxComment.Show();
                                cmbBoxComment.Focus();
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
            else //Transfusion Service
            {
                // The Transfusion Service layout has no editable phases, so every column left of
                // the interpretation redirects to it, and the comment column follows the same row
                // 0 rules as above.
                if (columnIndex < 6)
                    dgABS.SetCurrentCell(rowIndex, 6);

                if (columnIndex ==7)
                {
                    if (rowIndex > 0) 
                    {
                        dgABS.SetCurrentCell(0, columnIndex);
                    }
                    else
                    {
                        if ((bool)_dtABS.Rows[rowIndex]["ABSInterpSave"] == false )                            
                            dgABS.SetCurrentCell(rowIndex, columnIndex + 1);	
                        else
                        {
                            if (cmbBoxComment.Items.Count == 0)
                            {	// get canned comments 
                                DataTable dt = CannedComment.GetCannedComments(DivisionCode, "PT");
                                foreach (DataRow dr in dt.Rows)
                                    cmbBoxComment.Items.Add(dr["CannedCommentText"]);
                            }
                            //Pass the value to the cbo
                            cmbBoxComment.LookupEnabled = false;
                            cmbBoxComment.Text = _dtABS.Rows[rowIndex]["ABSComment"].ToString();
                            cmbBoxComment.Show();
                            cmbBoxComment.Focus();
                        }
                    }
                }
            
            }

			//Update overall indicator			
			for (int i = 0; i < _dtABS.Rows.Count; i++)
			{			
                // Recomputes after every move, which is how the indicators catch up with values
                // written by the key-press handler.
                if (ReactivityPhase == ReactivityPhase.SolidGel)
                    UpdateSolidGelIndicator();
                else
				    UpdateTubeIndicator();
			}
			// Help text follows the column captured on entry, even when focus was redirected
			// above.
			SetValidEntries(columnIndex);
            OnCellChanged(EventArgs.Empty);
        }
        catch (ObjectDisposedException)
        {
            return;
        }
		}

		/// <summary>
		/// Entering the grid always starts at row 0's IS cell. The cell-changed handler then
		/// redirects it if IS is not editable for that row.
		/// </summary>
		private void dgABS_Enter(object sender, System.EventArgs e)
		{
		    try
		    {
		    dgABS.SetCurrentCell(0, 2);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
		}
		
		/// <summary>
		/// Leaving the grid reruns the full recomputation, so a pending interpretation mismatch or
		/// warning is shown before focus goes elsewhere.
		/// </summary>
		private void dgABS_Leave(object sender, System.EventArgs e)
		{
		    try
		    {
			for (int i = 0; i < _dtABS.Rows.Count; i++)
			{			
                //Update only ABS indicator - we don't want this box to remove the warning
                if (ReactivityPhase == ReactivityPhase.SolidGel)
                    UpdateSolidGelIndicator();
                else
                    UpdateTubeIndicator();
			}
            }
            catch (ObjectDisposedException)
            {
                return;
            }
		}

		/// <summary>
		/// The grid supplies VbecsGridEventArgs when focus is lost through Tab. This handler
		/// compares type names and, on Tab, moves focus forward to the next control after the grid.
		/// </summary>
		private void dgABS_LostFocus(object sender, System.EventArgs e)
		{
		    try
		    {
			//if we are putting focus by pressing tab on this control,
			//we need to put the focus to the control after this control.
			//We are using whatever the data grid has in the e.
			if (e.GetType().FullName == typeof(VbecsGridEventArgs).FullName)
			{
				if (((VbecsGridEventArgs)e).TabKeyPressed)
					this.SelectNextControl(dgABS, true, true, false, false);
			}
            }
            catch (ObjectDisposedException)
            {
                return;
            }
		}

		/// <summary>
		/// Keeps the comment column filling the width left over by the seven visible columns to its
		/// left. The combo is resized to match.
		/// </summary>
		private void dgABS_SizeChanged(object sender, System.EventArgs e)
		{
		    try
		    {
			if (dgABS.TableStyles.Count > 0)
			{
				DataGridTableStyle style = dgABS.TableStyles["ABS"];
				if (style != null)
				{
					// With the default widths 20, 35, 30, 30, 35, 30 and 65 plus 7, the fixed part
					// is 252. A 492-pixel grid therefore gives the comment column 240.
					style.GridColumnStyles["ABSComment"].Width = dgABS.Width -
                        (style.GridColumnStyles["Indicator"].Width +
                        style.GridColumnStyles["ScreeningCells"].Width +
						style.GridColumnStyles["IS"].Width + 
						style.GridColumnStyles["37"].Width + 
						style.GridColumnStyles["AHG"].Width + 
                        style.GridColumnStyles["CC"].Width + 
                        style.GridColumnStyles["ABSInterp"].Width + 7); // determined numerically
					cmbBoxComment.Width = style.GridColumnStyles["ABSComment"].Width;
				}
			}
            }
            catch(ObjectDisposedException)
            {
                return;
            }
		}
        #endregion

        /// <summary>
        /// Counts the click as activity before ClearGrid, which may open a modal dialog.
        /// </summary>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            OnUserActivity();
            this.ClearGrid();
        }

        #region Button and Grid Methods

        /// <summary>
        /// Clears the ABS tab.  Note that currently the ABS table isn't wiped out, since an exception report needs to be 
        /// created when the test is filed the next time.  Instead, the ABSInterp value of
        /// the first row is equal to empty, meaning it is considered a new entry on the next save.
        /// </summary>
        public void ClearGrid()
        {
            // Nothing has been entered, so the button does nothing and no dialog appears.
            if (this.IsGridEmpty())
                return;

            // Filed results exist, so clearing means inactivating them. The user must confirm
            // through the comment dialog, which produces an inactivation exception report.
            if (this.IsGridPartiallyCompleted())
            {
                // Inactivate Test Results modal window
                DlgOverrideComment dlgInactivateTestResults = new DlgOverrideComment("Inactivate test results", "Do you want to inactivate test results for this task?", "PT");
                dlgInactivateTestResults.RefreshParentLockTimeEvent += new System.EventHandler(this.UserActivity);
                VbecsBaseForm parent = (VbecsBaseForm)this.FindForm();
                dlgInactivateTestResults.ShowDialogFromLockedParent(parent, false);

                // Cancel leaves both the filed results and the grid as they were.
                if (dlgInactivateTestResults.DialogResult == DialogResult.OK)
                {
                    // The report records the dialog comment and the technologist. It is passed
                    // into whichever inactivation call applies below.
                    ExceptionReport exRep = new ExceptionReport(ExceptionType.PatientTestInactivated, dlgInactivateTestResults.Comment, LogonUser.LogonUserName);
                    exRep.GenerateExceptionPatientTestInactivated((PatientOrder)_orderedTest, _testingTech);

                    //Inactivate Test Results and Add ExceptionReport
                    if (_orderedTest.OrderableTestId != 7)
                        if (_division.PatientTestingConfiguration == PatientTestingConfiguration.TransfusionService)
                            _orderedTest.InactivateTestResultsForOrderableTest(exRep /*uses UserName of LogonUser as default*/, 3 /*ABS ID*/, UpdateFunction.ClearResults);
                        else
                            _orderedTest.InactivateTestResults(exRep, UpdateFunction.ClearResults);
                    else
                        _orderedTest.InactivateTestResultsForOrderableTest(exRep /*uses UserName of LogonUser as default*/, 3 /*ABS ID*/, UpdateFunction.ClearResults);

                    // Passing true also resets identifiers, row versions and Save flags, so every
                    // cell becomes editable again as a new entry.
                    ClearTestResults(true);
                }
                else
                {
                    return;
                }
            }
            else
            {
                // When only unfiled entries exist, a plain confirmation suffices. Declining
                // returns with the grid untouched.
                if (GuiMessenger.ShowMessageBox(StrRes.ConfMsg.UC056.ClearTestResults()) == DialogResult.Yes)
                    ClearTestResults(false);
                else
                    return;
            }

            // Copies the ordered test's current row version into row 0 after either kind of clear.
            _dtABS.Rows[0]["OrderedTestRowVersion"] = _orderedTest.RowVersion;

            // Listeners are told about the row version only for orderable test id 7 or when
            // DATExists is set.
            if (_orderedTest.OrderableTestId == 7 || _datExists)
                this.OnRowVersionChanged(_orderedTest.RowVersion);

        }

        /// <summary>
        /// Clears the test results in the grid
        /// </summary>
        /// <param name="clearAll">If true, also resets the saved result identifiers and row versions</param>
        private void ClearTestResults(bool clearAll)
        {
            // An empty table means there is nothing to clear, and the focus and help-text changes
            // below are skipped too.
            if (_dtABS.Rows.Count > 0)
            {
                // A phase value is blanked when it is editable (Save true) or when clearAll is
                // set. DBNull cells are never touched, so phases that are unused for the layout
                // stay unused.
                if (_division.ServiceTypeIndicator || _testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Inactivated))//BB
                {
                    foreach (DataRow dr in _dtABS.Rows)
                    {
                        // Example: a filed IS value with ISSave false survives a plain clear but
                        // is blanked by clearAll. clearAll also drops its Guid and row version and
                        // makes it editable again.
                        if (((bool)dr["ISSave"] || clearAll) && dr["IS"] != DBNull.Value)
                        {
                            dr["IS"] = string.Empty;
                            if (clearAll)
                            {
                                dr["ISGuid"] = DBNull.Value;
                                dr["ISRowVersion"] = DBNull.Value;
                                dr["ISSave"] = true;
                            }
                        }
                        if (((bool)dr["37Save"] || clearAll) && dr["37"] != DBNull.Value)
                        {
                            dr["37"] = string.Empty;
                            if (clearAll)
                            {
                                dr["37Guid"] = DBNull.Value;
                                dr["37RowVersion"] = DBNull.Value;
                                dr["37Save"] = true;
                            }
                        }
                        if (((bool)dr["AHGSave"] || clearAll) && dr["AHG"] != DBNull.Value)
                        {
                            dr["AHG"] = string.Empty;
                            if (clearAll)
                            {
                                dr["AHGGuid"] = DBNull.Value;
                                dr["AHGRowVersion"] = DBNull.Value;
                                dr["AHGSave"] = true;
                            }
                        }
                        if (((bool)dr["CCSave"] || clearAll) && dr["CC"] != DBNull.Value)
                        {
                            dr["CC"] = string.Empty;
                            if (clearAll)
                            {
                                dr["CCGuid"] = DBNull.Value;
                                dr["CCRowVersion"] = DBNull.Value;
                                dr["CCSave"] = true;
                            }
                        }
                        // Refers to row 0 on every pass of the loop, so the interpretation and
                        // comment are cleared once no matter how many rows exist.
                        if ((bool)_dtABS.Rows[0]["ABSInterpSave"] || clearAll)
                        {
                            _dtABS.Rows[0]["ABSInterp"] = string.Empty;
                            if (clearAll)
                            {
                                _dtABS.Rows[0]["ABSInterpGuid"] = DBNull.Value;
                                _dtABS.Rows[0]["ABSInterpRowVersion"] = DBNull.Value;
                                _dtABS.Rows[0]["ABSInterpSave"] = true;
                            }
                        }
                        // The comment is blanked even when its value was already filed, because it
                        // is not governed by a Save flag.
                        if (_dtABS.Rows[0]["ABSComment"] != DBNull.Value)
                            _dtABS.Rows[0]["ABSComment"] = string.Empty;                        
                    }
                }
                else //Transfusion Service
                {
                    // Transfusion Service rows only carry the interpretation and comment, and the
                    // same Save-flag rule applies to them row by row.
                    foreach (DataRow dr in _dtABS.Rows)
                    {
                        if ((bool)dr["ABSInterpSave"] || clearAll)
                        {
                            dr["ABSInterp"] = string.Empty;
                            if (clearAll)
                            {
                                dr["ABSInterpGuid"] = DBNull.Value;
                                dr["ABSInterpRowVersion"] = DBNull.Value;
                                dr["ABSInterpSave"] = true;
                            }
                        }
                        if (dr["ABSComment"] != DBNull.Value)
                            dr["ABSComment"] = string.Empty;
                    }
                }

                // Clears the combo too, so its next Validating event cannot copy the old comment
                // back into row 0.
                cmbBoxComment.Text = string.Empty;
                
                for (int i = 0; i < _dtABS.Rows.Count; i++)
                {			
                    if (ReactivityPhase == ReactivityPhase.SolidGel)
                        UpdateSolidGelIndicator();
                    else
                        UpdateTubeIndicator();
                }
				
				SetValidEntries(dgABS.CurrentCell.ColumnNumber);
				// Focus goes to row 0's ScreeningCells cell; the cell-changed handler then moves
				// it on to the first editable cell.
				dgABS.SetCurrentCell(0,1);
            }
        }

        /// <summary>
        /// Determines if the grid is empty
        /// </summary>
        public bool IsGridEmpty()
        {
            // Counts rows in the table bound to the grid but then scans _dtABS. These are the same
            // table whenever both were last set by CreateAbsTable or GridDataSource.
            DataTable dtUpdate = ((DataView)dgABS.DataSource).Table;
            if (dtUpdate.Rows.Count == 0)
                return true;

            // Any phase, interpretation or comment with non-blank text makes the grid non-empty.
            // DBNull values convert to empty text and count as blank.
            if (_division.ServiceTypeIndicator || _testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Inactivated))//BB
            {
                foreach (DataRow dr in _dtABS.Rows)
                {
                    if (dr["IS"].ToString().Trim() != string.Empty)
                        return false;
                    if (dr["37"].ToString().Trim() != string.Empty)
                        return false;
                    if (dr["AHG"].ToString().Trim() != string.Empty)
                        return false;
                    if (dr["CC"].ToString().Trim() != string.Empty)
                        return false;
                    if (dr["ABSInterp"] != DBNull.Value)
                        if (dr["ABSInterp"].ToString().Trim() != string.Empty)
                            return false;
                    if (dr["ABSComment"] != DBNull.Value)
                        if (dr["ABSComment"].ToString().Trim() != string.Empty)
                            return false;
                }
            }
            else
            {
                // In the Transfusion Service layout only row 0's interpretation is checked; a
                // comment alone leaves the grid empty.
                if (_dtABS.Rows[0]["ABSInterp"].ToString().Trim() != string.Empty)
                    return false;
                else
                    return true;
            }

            return true;
        }

        /// <summary>
        /// Sets the Grid True or False ( only used when setting to false to set non-editable)
        /// </summary>
        public void SetGridStatus(bool status)
        {
            // The grid is disabled as a whole. The clear button is not affected.
            dgABS.Enabled = status;
        }

        /// <summary>
        /// Determines if the grid has been partially completed
        /// </summary>
        private bool IsGridPartiallyCompleted()
        {
            // True when any row holds a phase value that is already filed (Save false and not
            // DBNull), or any interpretation is filed. In other words, clearing would have to
            // inactivate stored results.
            foreach (DataRow dr in _dtABS.Rows)
            {
                if ((bool)dr["ISSave"] == false && dr["IS"] != DBNull.Value)
                    return true;
                if ((bool)dr["37Save"] == false && dr["37"] != DBNull.Value)
                    return true;
                if ((bool)dr["AHGSave"] == false && dr["AHG"] != DBNull.Value)
                    return true;
                if ((bool)dr["CCSave"] == false && dr["CC"] != DBNull.Value)
                    return true;
                // ABSInterpSave is checked on every row without a DBNull test, because AddRow sets
                // it to true on each row.
                if ((bool)dr["ABSInterpSave"] == false)
                    return true;
            }
            return false;
        }
        #endregion

        #region Access Methods for Properties
        /// <summary>
        /// Set by CreateAbsTable. The RowVersionOrderedTest setter, the dialogs and ClearGrid read
        /// it.
        /// </summary>
        public OrderedTest OrderedTest
        {
            get { return _orderedTest; }
            set { _orderedTest = value; }
        }
		
		/// <summary>
		/// A null value is ignored. Any other value builds a new Division, which then controls the
		/// Blood Bank versus Transfusion Service layout.
		/// </summary>
		public string DivisionCode
		{
			get{return _division.DivisionCode;}
			set{	if (value != null)
						_division = new Division(value);}
		}

		/// <summary>
		/// Read-only; SetValidEntries updates it each time the current cell changes and after a
		/// clear.
		/// </summary>
		public string ValidEntries
		{
			get{return _validEntries;}
		}

        /// <summary>
        /// Setting this after a table is built does not recompute indicators. The new phase is used
        /// from the next recomputation onward.
        /// </summary>
        public ReactivityPhase ReactivityPhase
        {
            get { return _reactivityPhase; }
            set { _reactivityPhase = value; }
        }

        /// <summary>
        /// True when there is something valid to save or no rows at all. False when any row shows
        /// E, or when nothing has been entered.
        /// </summary>
        public bool IsReadyToSave()
        {
            DataTable dtUpdate = ((DataView)dgABS.DataSource).Table;
            if (dtUpdate.Rows.Count == 0)
                return true;

            // Any E row blocks saving. Otherwise a single non-empty phase or interpretation is
            // enough, even though incomplete rows are marked only by PartiallyCompleted.
            if (_division.ServiceTypeIndicator || _testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Inactivated)) //BB
            {
                for (int i = 0; i < dtUpdate.Rows.Count; i++)
                    if (dtUpdate.Rows[i]["Indicator"].ToString() == "E")
                        return false;

                // DBNull cells convert to empty text, so unused phases never count as entries.
                for (int i = 0; i < dtUpdate.Rows.Count; i++)
                    if (dtUpdate.Rows[i]["IS"].ToString() != String.Empty || dtUpdate.Rows[i]["37"].ToString() != String.Empty || dtUpdate.Rows[i]["AHG"].ToString() != String.Empty || dtUpdate.Rows[i]["CC"].ToString() != String.Empty || dtUpdate.Rows[i]["ABSInterp"].ToString() != String.Empty)
                        return true;
            }
            else
            {
                // In the Transfusion Service layout, row 0 must carry V or W. That indicator is
                // set only after an interpretation is entered.
                if (dtUpdate.Rows[0]["Indicator"].ToString() != string.Empty && dtUpdate.Rows[0]["Indicator"].ToString() != "E")
                    return true;
            }
            
            return false;
        }

        /// <summary>
        /// Lets the owner bind a prepared table, such as results loaded from the database, instead
        /// of building one with CreateAbsTable.
        /// </summary>
        public DataTable GridDataSource
        {
            get { return _dtABS; }
            set
            {
                // The new table must use the same column names and order as CreateAbsTable,
                // because the handlers index columns both by number and by name.
                _dtABS = value;

                // An empty table hides the headers, disables the clear button and turns
                // invalidation off. The indicator loops below then never run, so row 0 is never
                // read.
                if (_dtABS.Rows.Count == 0)
                {
                    dgABS.DataSource = _dtABS.DefaultView;
                    dgABS.ColumnHeadersVisible = false;
                    btnClear.Enabled = false;
                    enableInvalidation = false;
                }
                else
                {
                    dgABS.DataSource = _dtABS.DefaultView;

                    ((DataView)dgABS.DataSource).AllowNew = false;
                    ((DataView)dgABS.DataSource).AllowDelete = false;
                    dgABS.ColumnHeadersVisible = true;
                    enableInvalidation = true;
                    btnClear.Enabled = true;
                    cmbBoxComment.SelectedIndex = -1;
                }

                // Each pass re-evaluates the whole table, which can open the non-standard or
                // emergency-issue dialogs when loaded data calls for them.
                if (ReactivityPhase == ReactivityPhase.SolidGel)
                {
                    for (int i = 0; i < _dtABS.Rows.Count; i++)
                        UpdateSolidGelIndicator();
                }
                else
                {
                    for (int i = 0; i < _dtABS.Rows.Count; i++)
                        UpdateTubeIndicator();
                }
            }
        }
        #endregion

        #region cmbBox_comment_Validating
        /// <summary>
        /// Keeps the comment in row 0 in step with the combo each time the combo validates, for
        /// example when focus leaves it.
        /// </summary>
        private void cmbBoxComment_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The comment always goes to row 0, whichever row the combo was shown on.
                _dtABS.Rows[0]["ABSComment"] = cmbBoxComment.Text;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
        }
        #endregion

        #region Right Click Event DataGrid Text Box
        /// <summary>
        /// Shared by the phase, interpretation and comment editors. Only a right button press on a
        /// grid that has rows does anything.
        /// </summary>
        private void _dcTextKeyTrapCol_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Determine if this is a Right-Click event
                // If so, show the menu in the cordinates of the Mouse
                if (e.Button == MouseButtons.Right && _dtABS.Rows.Count > 0) 
                {				
                    // Shows the panel's assigned context menu, passing the event's X and Y to Show
                    // relative to this panel.
                    this.ContextMenu.Show(this, new Point(e.X, e.Y));
                }
            }
            catch (ObjectDisposedException)
            {
                return;
            }
        }
        #endregion
    }
}
