/*
 * Shows antigen typing results for one or more ordered tests in a single grid, with one tab and
 * one DataTable per test. CreateAgtTable builds each table, AddToDataSource stores it in
 * DataSourceTables and adds a matching tab, and ActivateAntisera binds the selected table and
 * makes it _dtAGT, the table that editing, indicator, navigation and clearing code all work on.
 * Keystrokes and text edits in result cells are checked against per-column patterns and written
 * straight into _dtAGT. UpdateIndicator then recomputes each row's indicator from the
 * business-layer interpretation rules and historical results. CurrentCellChanged keeps the cursor
 * on cells the row's Save flags and reactivity phase allow, and shows the lot number and comment
 * combo boxes. When a patient row gets a lot with no rack QC results, POS and NEG control rows are
 * added ahead of it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using renrelio.vbecs.Common;
using renrelio.vbecs.BOL;
using renrelio.vbecs.GUI;

namespace renrelio.vbecs.GUI.controls
{
    /// <summary>
    /// A host must add at least one table with AddToDataSource and have it activated before most
    /// properties are read, because they index _dtAGT and the grid's current cell.
    /// </summary>
    public class AntigenTypingWeakD : Panel
    {
        #region Fields

        /// <summary>
        /// Each tab page carries its OrderedTest in Tag. The grid is a sibling of this control, not
        /// a child of any page, so switching tabs only rebinds the one grid.
        /// </summary>
        private TabControl tabControl1;
        /// <summary>
        /// One shared table style. ActivateAntisera points its MappingName at the bound table's
        /// name so this column layout applies to whichever table is shown.
        /// </summary>
        private DataGridTableStyle _dgAntigenTypingTableStyle;
        private DataGridTextBoxColumn _dcTextBox;
        /// <summary>
        /// Used as a scratch reference while columns are built. Afterwards it points at the last
        /// key-trap column created, the Interp column.
        /// </summary>
        private DataGridKeyTrapTextBoxColumn _dcTextKeyTrapCol;
        private VbecsDataGrid dgAntigenTyping;
        /// <summary>
        /// Set only by ActivateAntisera, and only when the chosen table has rows. It is the same
        /// object stored in DataSourceTables, so every write here changes that stored table.
        /// </summary>
        private DataTable _dtAGT; // Table that contains all AGT data
        /// <summary>
        /// Hosted inside the LotNumber column's text box when the division has the service type
        /// indicator set. Its items are lot numbers from _dtReagents.
        /// </summary>
        private ComboBoxLookup cmbBox = null;
        /// <summary>
        /// Hosted inside the Comment column's text box. Its item list is filled with canned
        /// comments only the first time it is found empty.
        /// </summary>
        private ComboBoxLookup cmbBoxComment = null;
        /// <summary>
        /// Stays null if the constructor's lookup throws. In that case AddAGTCustomDataTableStyle
        /// adds no Lot Number column at all.
        /// </summary>
        private renrelio.vbecs.BOL.Division _division; // Institution Division
        /// <summary>
        /// Rewritten by SetValidEntries each time the current cell changes.
        /// </summary>
        private string _validEntries = string.Empty; // Valid Entries tool tip text
        private TestingMethod _testMethod; // Testing Method (manual or automated)
        /// <summary>
        /// Filled by CurrentCellChanged when the lot column is entered. cmbBox_SelectedIndexChanged
        /// reads it to map the chosen lot text back to its reagent row.
        /// </summary>
        private DataTable _dtReagents; // Table of reagents for active test
        /// <summary>
        /// Index into both DataSourceTables and tabControl1.TabPages. The two lists are kept in the
        /// same order, so one index serves both.
        /// </summary>
        private int _activeAntisera; // Points to DataTable for current Antisera
        /// <summary>
        /// Passed to the rack QC lookup and to the phase-changed exception report as the testing
        /// time.
        /// </summary>
        private DateTime _testingDateTime; // Date/Time of Spin Time in Processed Specimen
        /// <summary>
        /// CreateAgtTable writes this field directly for QC tests, which skips the ReactivityPhase
        /// setter's per-row updates.
        /// </summary>
        private int _reactivityPhase; // Reactivity Phase of Patient Test
        /// <summary>
        /// Holds the last QC message UpdateIndicator wrote. A repeat of the same non-empty message
        /// is not written to the row again.
        /// </summary>
        private string _lastErrorMessage; // Test Results Indicator Error Message
        private string _testingTech; // Testing Technologist Name
        /// <summary>
        /// Set true around writes made by this class to a cell text box or row, so
        /// _dcTextKeyTrapCol_TextChanged ignores the change event those writes raise.
        /// </summary>
        private bool _keyPressEventHandled; // Key event is handled so don't re-process
        /// <summary>
        /// Calls ClearGrid. AddToDataSource enables it and ClearDataSourceAndTabs disables it.
        /// </summary>
        private Button btnClear;
        #endregion

        // Public properties

        public bool enableInvalidation; // Enables invalidation of control
        /// <summary>
        /// One DataTable per tab, in the same order as tabControl1.TabPages. RemoveCurrentTab
        /// removes from both at the same index.
        /// </summary>
        public ArrayList DataSourceTables;
        /// <summary>
        /// Only the constructor sets this false. RemoveCurrentTab sets it true and nothing here
        /// clears it again.
        /// </summary>
        public bool TabRemoved;

        #region Constructors

        /// <summary>
        /// Constructor of AntigenTypingWeakD
        /// </summary>
        public AntigenTypingWeakD()
        {
            // Must run first, since InitializeGrid wires handlers on the grid and combo boxes that
            // this call creates.
            InitializeComponent();
            DataSourceTables = new ArrayList();
            _activeAntisera = 0;
            _lastErrorMessage = string.Empty;
            this.TabRemoved = false;
            try
            {
                // Any exception from the lookup is swallowed, which leaves _division null.
                _division = new renrelio.vbecs.BOL.Division(LogonUser.LogonUserDivisionCode);
            }
            catch
            {
                //Do nothing
            }
            // Runs after the division lookup because AddAGTCustomDataTableStyle picks the Lot
            // Number column type from _division.ServiceTypeIndicator.
            InitializeGrid();
        }

        #endregion

        #region Event Delegates and Handlers

        // Delegates for charm buttons
        public event CellChangedEventHandler CellChanged;
        /// <summary>
        /// Raised by ActivateAntisera for a single-row table with no reagent chosen, and at the end
        /// of ClearGrid, in both cases with row 0's reagent type id and name.
        /// </summary>
        public event TabActivatedEventHandler TabActivated;

        // OnTabActivated() method calls all charm buttons subscribed (registered) for this event.
        // If there is no charm button subscribed to this event, then nothing happens
        protected virtual void OnTabActivated(int reagentTypeID, string reagentTypeName)
        {
            // With no subscriber the delegate is null and nothing is raised.
            if (TabActivated != null)
                TabActivated(this, EventArgs.Empty, reagentTypeID, reagentTypeName);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Container for designer components; Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the component container only on an explicit dispose, then lets the base Panel
        /// dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates the tab control, grid, clear button and both combo boxes, and wires the tab
        /// change, clear click, combo selection and validation, and grid current-cell handlers. The
        /// combo boxes are not added to the panel here; AddAGTCustomDataTableStyle places them
        /// inside grid column text boxes.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AntigenTypingWeakD));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.cmbBox = new ComboBoxLookup();
            this.cmbBoxComment = new ComboBoxLookup();
            this.btnClear = new System.Windows.Forms.Button();
            this.dgAntigenTyping = new VbecsDataGrid();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgAntigenTyping)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(568, 128);
            this.tabControl1.TabIndex = 93;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.pageAntisera_SelectedIndexChanged);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.Location = new System.Drawing.Point(544, 24);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(20, 20);
            this.btnClear.TabIndex = 95;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // cmbBox
            // 
            this.cmbBox.MaxLength = 15;
            this.cmbBox.Name = "cmbBox";
            this.cmbBox.TabIndex = 0;
            this.cmbBox.Width = 98;
            this.cmbBox.SelectedIndexChanged += new System.EventHandler(this.cmbBox_SelectedIndexChanged);
            this.cmbBox.Validating += new System.ComponentModel.CancelEventHandler(this.cmbBox_Validating);
            // 
            // cmbBoxComment
            // 
            this.cmbBoxComment.MaxLength = 255;
            this.cmbBoxComment.Name = "cmbBoxComment";
            this.cmbBoxComment.TabIndex = 0;
            this.cmbBoxComment.Width = 288;
            this.cmbBoxComment.Validating += new System.ComponentModel.CancelEventHandler(this.cmbBoxComment_Validating);
            // 
            // dgAntigenTyping
            // 
            this.dgAntigenTyping.AllowSorting = false;
            this.dgAntigenTyping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.dgAntigenTyping.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgAntigenTyping.CaptionText = "Patient Antigen Typing";
            this.dgAntigenTyping.CaptionVisible = false;
            this.dgAntigenTyping.DataMember = "";
            this.dgAntigenTyping.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgAntigenTyping.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgAntigenTyping.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgAntigenTyping.Location = new System.Drawing.Point(4, 24);
            this.dgAntigenTyping.Name = "dgAntigenTyping";
            this.dgAntigenTyping.RowHeadersVisible = false;
            this.dgAntigenTyping.Size = new System.Drawing.Size(560, 100);
            this.dgAntigenTyping.TabIndex = 94;
            this.dgAntigenTyping.ToolTipColumn = -1;
            this.dgAntigenTyping.CurrentCellChanged += new System.EventHandler(this.dgAntigenTyping_CurrentCellChanged);
            // 
            // AntigenTypingWeakD
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.btnClear,
                this.dgAntigenTyping,
                this.tabControl1});
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AntigenTypingWeakD";
            this.Size = new System.Drawing.Size(568, 128);
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgAntigenTyping)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        void InitializeGrid()
        {
            // Turns the caption on, overriding the false value set during component setup.
            dgAntigenTyping.CaptionVisible = true;
            // Entering the grid jumps to row 0's lot column, and leaving it refreshes every row's
            // indicator.
            dgAntigenTyping.Enter +=new EventHandler(dgAntigenTyping_Enter);
            dgAntigenTyping.Leave += new EventHandler(dgAntigenTyping_Leave);
            // LostFocus moves focus on to the next control when the grid reports that Tab was
            // pressed.
            dgAntigenTyping.LostFocus += new EventHandler(dgAntigenTyping_LostFocus);
            // Resizing recomputes the Comment column width so the visible columns fill the grid.
            dgAntigenTyping.SizeChanged += new EventHandler(dgAntigenTyping_SizeChanged);

            // The grid asks this control for the next cell through SetNextCell, so Return and Tab
            // follow the same column-first order as typed entries.
            dgAntigenTyping.NextCell += new NextCellEventHandler(SetNextCell);
            // Builds the column layout once; later tables reuse it by name through MappingName.
            AddAGTCustomDataTableStyle();
            // Starts with the guard cleared so the first text change is validated.
            _keyPressEventHandled = false;
        }
        #region AddAntigenTab

        /// <summary>
        /// Add an antigen tab based on the name of the test
        /// </summary>
        /// <param name="AntiseraName">Name of the antigen/antisera</param>
        /// <param name="Test"> Patient Test that was recently completed</param>
        void AddAntigenTab(string AntiseraName, renrelio.vbecs.BOL.OrderedTest Test)
        {
            // The test is kept in Tag so ActiveOrder, UpdateIndicator and ClearGrid can get it
            // back from the tab.
            TabPage newTab = new TabPage();
            newTab.Tag = Test;
            // Pages are appended, so a tab's index equals the index of its table, which
            // AddToDataSource has just appended to DataSourceTables.
            this.tabControl1.TabPages.Add(newTab);
            // Removes every "AG" in the name. For example "AGwD" becomes "wD", which the next step
            // shows as "Weak D".
            AntiseraName = AntiseraName.Replace("AG",string.Empty);

            if (AntiseraName == "wD")
                AntiseraName = "Weak D";

            newTab.Location = new System.Drawing.Point(4, 23);
            // Name and Text both get the shortened name; the tab has no other link to its table
            // than its position.
            newTab.Name = AntiseraName;
            newTab.Size = new System.Drawing.Size(560, 101);
            newTab.TabIndex = 0;
            newTab.Text = AntiseraName;
        } //AddAntigenTab

        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Institution Division
        /// </summary>
        public string DivisionCode
        {
            // The getter reads from _division. The setter ignores null and builds a new Division,
            // but the grid layout chosen at construction is not rebuilt.
            get { return _division.DivisionCode; }
            set { if (value != null) _division = new renrelio.vbecs.BOL.Division(value); }
        }

        /// <summary>
        /// Valid Entries
        /// </summary>
        public string ValidEntries
        {
            // Holds the hint text for the current column; read-only from outside, set by
            // SetValidEntries.
            get { return _validEntries; }
        }

        public TestingMethod TestMethod
        {
          get { return _testMethod; }
          set {_testMethod = value; }
        }

        public string TestingTech
        {
            get { return _testingTech; }
            set { _testingTech = value; }
        }

        /// <summary>
        /// Antisera Lot Number
        /// </summary>
        public string LotNumber
        {
            get
            {
                // The getters of LotNumber, ExpirationDate, Manufacturer and ReagentGuid read the
                // row under the grid's current cell and return an empty value when the cell is
                // DBNull.
                int row = dgAntigenTyping.CurrentCell.RowNumber;
                if (!_dtAGT.Rows[row].IsNull("LotNumber"))
                    return _dtAGT.Rows[row]["LotNumber"].ToString();
                else
                    return string.Empty;
            }
            set
            {
                // The setters of these lot properties always write row 0, whatever cell is
                // current.
                _dtAGT.Rows[0]["LotNumber"] = value;
            }

        }

        /// <summary>
        /// Antisera Expiration Date
        /// </summary>
        public DateTime ExpirationDate
        {
            get
            {
                // Returns DateTime.MinValue when the row has no expiration date.
                int row = dgAntigenTyping.CurrentCell.RowNumber;
                if (!_dtAGT.Rows[row].IsNull("ExpirationDate"))
                    return (DateTime)_dtAGT.Rows[row]["ExpirationDate"];
                else
                    return DateTime.MinValue;
            }
            set
            {
                _dtAGT.Rows[0]["ExpirationDate"] = value;
            }
        }

        /// <summary>
        /// Antisera Manufacturer
        /// </summary>
        public string Manufacturer
        {
            get
            {
                // Returns an empty string when the row has no manufacturer.
                int row = dgAntigenTyping.CurrentCell.RowNumber;
                if (!_dtAGT.Rows[row].IsNull("Manufacturer"))
                    return _dtAGT.Rows[row]["Manufacturer"].ToString();
                else
                    return string.Empty;
            }
            set
            {
                _dtAGT.Rows[0]["Manufacturer"] = value;
            }
        }

        public ExceptionReport ExpiredAntiseraException
        {
            set
            {
                // Stores the expired-reagent exception object on row 0 for the save step to pick
                // up.
                _dtAGT.Rows[0]["ReagentExpiredException"] = value;
            }
        }

        public Guid ReagentGuid
        {
            get
            {
                // Returns Guid.Empty when no reagent has been chosen for the current row.
                int row = dgAntigenTyping.CurrentCell.RowNumber;
                if (!_dtAGT.Rows[row].IsNull("ReagentGuid"))
                    return (Guid)_dtAGT.Rows[row]["ReagentGuid"];
                else
                    return Guid.Empty;
            }
            set
            {
                // Writes the reagent to row 0. For any test whose OrderableTestId is neither 11
                // nor 61, it then looks up rack test results for that reagent at TestingDateTime
                // and ReactivityPhase.
                _dtAGT.Rows[0]["ReagentGuid"] = value;
                if (Convert.ToInt32(_dtAGT.Rows[0]["OrderableTestId"]) != 11 &&
                        Convert.ToInt32(_dtAGT.Rows[0]["OrderableTestId"]) != 61) 
                {
                    // Convert.ToChar on a string needs exactly one character, so this call relies
                    // on the phase code being a single digit.
                    DataTable dt =  RackTest.GetReagentTestResult(DivisionCode, (Guid)_dtAGT.Rows[0]["ReagentGuid"], TestingDateTime, Convert.ToChar(ReactivityPhase.ToString()));
                    // With no rack results and only the patient row present, POS and NEG control
                    // rows are added. For example, a 1-row table becomes POS, NEG and the patient
                    // row.
                    if (dt.Rows.Count == 0 && _dtAGT.Rows.Count == 1)
                        AddRemoveQCRowsToDataGrid(true);
                }
            }
        }

        /// <summary>
        /// Phase Changed Comment
        /// </summary>
        public string PhaseChangedComment
        {
            set
            {
                // An empty value means no phase change, so no exception is made. Otherwise an
                // ET036 exception is built for the active order with the current phase text and
                // stored on row 0.
                if (value != string.Empty)
                {
                    ExceptionReport er = new renrelio.vbecs.BOL.ExceptionReport(ExceptionType.ET036_ReactivityPhaseChanged, value, LogonUser.LogonUserName);
                    er.GenerateExceptionPatientTest(this.ActiveOrder, Utility.GetReactivityPhaseTextFromCode(ReactivityPhase.ToString()), string.Empty, _testingDateTime, _testingTech);
                    _dtAGT.Rows[0]["PhaseChangedException"] = er;
                }
            }
        }

        public Reagent Reagent
        {
            get
            {
                // After AddRemoveQCRowsToDataGrid adds controls the table holds POS, NEG and the
                // patient row, so the patient row is index 2. For any other row count, row 0 is
                // used.
                int row = 0;
                if (_dtAGT.Rows.Count == 3)
                    row = 2;

                Reagent reagent = new Reagent();
                reagent.ReagentType.ReagentTypeId = (int)_dtAGT.Rows[row]["ReagentTypeId"];
                reagent.ReagentType.ReagentTypeName = _dtAGT.Rows[row]["ReagentTypeName"].ToString();

                // A row with no reagent chosen gives a Reagent whose guid is Guid.Empty.
                if (_dtAGT.Rows[row].IsNull("ReagentGuid"))
                    reagent.ReagentGuid = System.Guid.Empty;
                else
                    reagent.ReagentGuid = (Guid)_dtAGT.Rows[row]["ReagentGuid"];
                return reagent;
            }
        }
        /// <summary>
        /// Reactivity Phase of Testing
        /// </summary>
        public int ReactivityPhase
        {
            get
            {
                return _reactivityPhase;
            }
            set
            {
                // Also copies the phase into every row of the active table. This does nothing when
                // no table has been activated yet.
                _reactivityPhase = value;
                if (_dtAGT != null)
                {
                    foreach (DataRow dr in _dtAGT.Rows)
                    {
                        dr["ReactivityPhaseCode"] = _reactivityPhase;

                        // Sets which result columns each row saves. IS saves IS only. 37 saves IS
                        // and 37. RT saves IS and RT. AHG saves AHG and CC. Any other phase value,
                        // such as QC, leaves the Save flags unchanged.
                        switch (_reactivityPhase)
                        {
                            case (int)renrelio.vbecs.Common.ReactivityPhase.IS:
                                dr["ISSave"] = true;
                                dr["RTSave"] = false;
                                dr["37Save"] = false;
                                dr["AHGSave"] = false;
                                dr["CCSave"] = false;
                                break;
                            case (int)renrelio.vbecs.Common.ReactivityPhase.ThirtyseventhC:
                                dr["ISSave"] = true;
                                dr["RTSave"] = false;
                                dr["37Save"] = true;
                                dr["AHGSave"] = false;
                                dr["CCSave"] = false;
                                break;
                            case (int)renrelio.vbecs.Common.ReactivityPhase.RoomTemperature:
                                dr["ISSave"] = true;
                                dr["RTSave"] = true;
                                dr["37Save"] = false;
                                dr["AHGSave"] = false;
                                dr["CCSave"] = false;
                                break;
                            case (int)renrelio.vbecs.Common.ReactivityPhase.AHG:
                                dr["ISSave"] = false;
                                dr["RTSave"] = false;
                                dr["37Save"] = false;
                                dr["AHGSave"] = true;
                                dr["CCSave"] = true;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Specimen being tested
        /// </summary>
        public OrderedTest ActiveOrder
        {
            get
            {
                // Returns the test stored on the selected tab, or null when there are no tabs.
                if (tabControl1.TabPages.Count > 0)
                    return (OrderedTest)tabControl1.TabPages[_activeAntisera].Tag;

                return null;
            }
        }

        /// <summary>
        /// Date/Time of Testing
        /// </summary>
        public DateTime TestingDateTime
        {
            set { _testingDateTime = value; }
            // Read by the rack QC lookups when a lot is chosen.
            get { return _testingDateTime; }
        }

        /// <summary>
        /// Rack Name
        /// </summary>
        public string RackName
        {
            get
            {
                // Builds a Rack from row 0's rack guid on every read, and returns empty when the
                // table has no rack.
                if (!_dtAGT.Rows[0].IsNull("RackGuid"))
                {
                    Rack rack = new Rack((Guid)_dtAGT.Rows[0]["RackGuid"]);
                    return rack.RackName;
                }
                else
                    return string.Empty;
            }
        }

        #endregion

        #region Event Delegates

        // OnCellChanged() method calls all charm buttons subscribed (registered) for this event.
        // If there is no charm button subscribed to this event, then nothing happens
        protected virtual void OnCellChanged(EventArgs e)
        {

            // The grid, not this panel, is passed as the sender, so subscribers can read its
            // current cell.
            if (CellChanged != null)
                CellChanged(dgAntigenTyping, e);
        } //OnCellChanged

        #endregion

        /// <summary>
        /// Create the table using OrderableTest
        /// </summary>
        /// <param name="test"></param>
        /// <param name="rackGuid"></param>
        /// <returns></returns>
        public DataTable CreateAgtTable(OrderedTest test, Guid rackGuid)
        {
            // Builds one test's table with all visible, hidden and bookkeeping columns. It has one
            // patient row, or two QC rows when the test is QC. The caller passes the result to
            // AddToDataSource.
            DataTable table;
            int rows = 1;
            bool isQCTest = false;
            // OrderableTestId 11 or 61 takes the QC layout throughout this class, with Anti-D rows
            // instead of a Patient row.
            if (test.OrderableTestId == 11 || test.OrderableTestId == 61) 
                isQCTest = true;

            // Name the table after the antigen for which antisera will be used
            table = new DataTable(test.OrderableTest.Replace("Repeat", string.Empty).Trim());

            // The grid's column indexes follow the style built in AddAGTCustomDataTableStyle, not
            // this order. The code's column numbers 0 to 10 refer to Indicator through Comment in
            // that style.
            table.Columns.Add("Indicator", typeof(string));
            table.Columns.Add("TestType", typeof(string)); 
            table.Columns.Add("LotNumber", typeof(string));
            table.Columns.Add("VialId");
            table.Columns.Add("IS", typeof(string));
            table.Columns.Add("RT", typeof(string));
            table.Columns.Add("37", typeof(string));
            table.Columns.Add("AHG", typeof(string));
            table.Columns.Add("CC", typeof(string));
            table.Columns.Add("Interp", typeof(string));
            table.Columns.Add("Comment", typeof(string));
            table.Columns.Add("PatientGuid", typeof(Guid));
            table.Columns.Add("PatientSpecimenGuid", typeof(Guid));
            table.Columns.Add("OrderedTestGuid", typeof(Guid));
            table.Columns.Add("ReagentGuid", typeof(Guid));
            table.Columns.Add("ReagentTypeId", typeof(Int32));
            table.Columns.Add("ReagentTypeName");
            table.Columns.Add("Manufacturer", typeof(string));
            table.Columns.Add("ExpirationDate", typeof(DateTime));
            table.Columns.Add("OrderableTestId");
            // SystemInterp is declared but nothing in this class writes to it.
            table.Columns.Add("SystemInterp", typeof(string)); // Result from rules 
            // Each result column has a Save flag, a result Guid and a RowVersion. The Save flags
            // decide which cells CurrentCellChanged lets the user enter and which cells
            // ClearTestResults clears.
            table.Columns.Add("PartiallyCompleted", typeof(bool));
            table.Columns.Add("LotNumberSave", typeof(bool));
            table.Columns.Add("VialIdSave", typeof(bool));
            table.Columns.Add("ISSave", typeof(bool));
            table.Columns.Add("RTSave", typeof(bool));
            table.Columns.Add("37Save", typeof(bool));
            table.Columns.Add("AHGSave", typeof(bool));
            table.Columns.Add("CCSave", typeof(bool));
            table.Columns.Add("InterpSave", typeof(bool));
            table.Columns.Add("ISGuid", typeof(Guid));
            table.Columns.Add("RTGuid", typeof(Guid));
            table.Columns.Add("37Guid", typeof(Guid));
            table.Columns.Add("AHGGuid", typeof(Guid));
            table.Columns.Add("CCGuid", typeof(Guid));
            table.Columns.Add("InterpGuid", typeof(Guid));
            table.Columns.Add("ISRowVersion", typeof(byte[]));
            table.Columns.Add("RTRowVersion", typeof(byte[]));
            table.Columns.Add("37RowVersion", typeof(byte[]));
            table.Columns.Add("AHGRowVersion", typeof(byte[]));
            table.Columns.Add("CCRowVersion", typeof(byte[]));
            table.Columns.Add("InterpRowVersion", typeof(byte[]));
            table.Columns.Add("ReactivityPhaseCode", typeof(Int32));
            table.Columns.Add("CprsOrderNumber");
            table.Columns.Add("OrderedTestRowVersion", typeof(byte[]));
            // Exception objects are kept in the row itself until the results are saved.
            table.Columns.Add("ReagentExpiredException", typeof(ExceptionReport));
            table.Columns.Add("DiscrepantTypingException", typeof(ExceptionReport));
            table.Columns.Add("PhaseChangedException", typeof(ExceptionReport));
            table.Columns.Add("CorrectedResultIndicator", typeof(bool));
            table.Columns.Add("RackGuid", typeof(Guid));
            table.Columns.Add("IndicatorMessage"); // Message for attributing to Results Indicator

            // Daily QC reagent types for the division. A QC test gets its control row only if type
            // 53 is among them.
            DataTable reagents = renrelio.vbecs.BOL.ReagentType.GetDailyQCReagentTypes(_division.DivisionCode);

            // QC with reagent type 53 present gives 2 rows; every other case gives 1.
            if (isQCTest && reagents.Select("ReagentTypeId = " + 53).Length != 0)
                rows = 2;

            for (int i = 0; i < rows; i++)
            {
                DataRow row = table.NewRow();
                row["PatientGuid"] = test.Patient.PatientGuid;
                row["PatientSpecimenGuid"] = test.Specimen.SpecimenGuid;
                row["OrderedTestGuid"] = test.OrderedTestGuid;
                row["OrderableTestId"] = test.OrderableTestId;
                row["OrderedTestRowVersion"] = test.RowVersion;

                row["Indicator"] = string.Empty;
                // A task ready for interpretation starts with null results and every Save flag
                // false, so only Interp, and Comment once Interp is filled, stay enterable.
                if (test.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.ReadyForInterpretation))
                {
                    row["LotNumber"] = DBNull.Value;
                    row["VialId"] = DBNull.Value;
                    row["IS"] = DBNull.Value;
                    row["RT"] = DBNull.Value;
                    row["37"] = DBNull.Value;
                    row["AHG"] = DBNull.Value;
                    row["CC"] = DBNull.Value;
                    row["LotNumberSave"] = false;
                    row["VialIdSave"] = false;
                    row["ISSave"] = false;
                    row["RTSave"] = false;
                    row["37Save"] = false;
                    row["AHGSave"] = false;
                    row["CCSave"] = false;
                }
                else if (_division.ServiceTypeIndicator == true)
                {
                    row["LotNumber"] = string.Empty;
                    row["VialId"] = DBNull.Value;
                    row["IS"] = string.Empty;
                    row["RT"] = string.Empty;
                    row["37"] = string.Empty;
                    row["AHG"] = string.Empty;
                    row["CC"] = string.Empty;
                    row["LotNumberSave"] = true;
                    row["VialIdSave"] = false;
                    row["ISSave"] = true;
                    row["RTSave"] = true;
                    row["37Save"] = true;
                    row["AHGSave"] = true;
                    row["CCSave"] = true;
                }
                else
                {
                    // Any other division starts like the ready-for-interpretation case: null
                    // results and no Save flags set.
                    row["LotNumber"] = DBNull.Value;
                    row["VialId"] = DBNull.Value;
                    row["IS"] = DBNull.Value;
                    row["RT"] = DBNull.Value;
                    row["37"] = DBNull.Value;
                    row["AHG"] = DBNull.Value;
                    row["CC"] = DBNull.Value;
                    row["LotNumberSave"] = false;
                    row["VialIdSave"] = false;
                    row["ISSave"] = false;
                    row["RTSave"] = false;
                    row["37Save"] = false;
                    row["AHGSave"] = false;
                    row["CCSave"] = false;
                }
                row["Interp"] = string.Empty;
                row["Comment"] = string.Empty;
                // Interp is enterable by default; the QC control row clears this below.
                row["InterpSave"] = true;
                row["PartiallyCompleted"] = false;
                row["CprsOrderNumber"] = test.CPRSOrderNumber;

                // A test already completed is marked so its new results count as corrections.
                if (test.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Completed))
                    row["CorrectedResultIndicator"] = true;
                else
                    row["CorrectedResultIndicator"] = false;

                row["IndicatorMessage"] = string.Empty;

                // RackGuid stays DBNull when no rack was given, and RackName then returns empty.
                if (rackGuid != Guid.Empty)
                    row["RackGuid"] = rackGuid;

                if (isQCTest)
                {
                    // Row 0 is the Anti-D row, using the test's own reagent type.
                    if (i == 0)
                    {
                        row["TestType"] = "Anti-D";
                        row["ReagentTypeName"] = test.GetReagentTypeForOrderableTest().ReagentTypeName;
                        row["ReagentTypeId"] = test.GetReagentTypeForOrderableTest().ReagentTypeId;
                    }
                    else if (i == 1)
                    {
                        // Row 1 is the control row with reagent type 53. Its name is looked up
                        // from all reagent types, and its Interp starts null and not enterable.
                        DataTable drt = renrelio.vbecs.BOL.ReagentType.GetReagentTypes();
                        row["TestType"] = "Anti-D Control";
                        row["ReagentTypeName"] = drt.Select("ReagentTypeId = " + 53)[0]["ReagentTypeName"];
                        row["ReagentTypeId"] = 53;
                        row["InterpSave"] = false;
                        row["Interp"] = DBNull.Value;
                        row["Comment"] = string.Empty;
                    }

                    // Both QC rows take the QC phase. The phase field is also set directly here,
                    // so a later ReactivityPhase read returns QC.
                    row["ISSave"] = false;
                    row["RTSave"] = false;
                    row["ReactivityPhaseCode"] = (int)renrelio.vbecs.Common.ReactivityPhase.QC;
                    _reactivityPhase = (int)renrelio.vbecs.Common.ReactivityPhase.QC;
                }
                else
                {
                    // Non-QC tests get one Patient row, with the phase taken from the current
                    // ReactivityPhase value.
                    row["TestType"] = "Patient";
                    row["ReagentTypeId"] = test.GetReagentTypeForOrderableTest().ReagentTypeId;
                    row["ReagentTypeName"] = test.GetReagentTypeForOrderableTest().ReagentTypeName;
                    row["ReactivityPhaseCode"] = ReactivityPhase;
                }
                table.Rows.Add(row);
            }

            // Points the grid's tool tip at IndicatorMessage, the last column added.
            dgAntigenTyping.ToolTipColumn = table.Columns.Count - 1;

            return table;
        }

        /// <summary>
        /// True inserts a POS row and a NEG row ahead of the patient row. False removes the first
        /// two rows when more than one row exists.
        /// </summary>
        private void AddRemoveQCRowsToDataGrid(bool addRows)
        {
            if (addRows)
            {
                DataRow posRow = _dtAGT.NewRow();
                // Both new rows copy identity, row version, rack and Save flags from row 0, so
                // they follow the patient row's phase.
                posRow["PatientGuid"] = _dtAGT.Rows[0]["PatientGuid"];
                posRow["PatientSpecimenGuid"] = _dtAGT.Rows[0]["PatientSpecimenGuid"];
                posRow["OrderedTestGuid"] = _dtAGT.Rows[0]["OrderedTestGuid"];
                posRow["OrderableTestId"] = _dtAGT.Rows[0]["OrderableTestId"];

                posRow["Indicator"] = string.Empty;
                // This row, held in posRow, is labelled NEG and gets reagent type 63.
                posRow["TestType"] = "NEG";
                posRow["LotNumber"] = string.Empty;
                posRow["VialId"] = string.Empty;
                posRow["IS"] = string.Empty;
                posRow["RT"] = string.Empty;
                posRow["37"] = string.Empty;
                posRow["AHG"] = string.Empty;
                posRow["CC"] = string.Empty;
                posRow["Interp"] = string.Empty;
                posRow["Comment"] = string.Empty;
                // Control rows save their lot and vial entries, unlike the patient row, so
                // CurrentCellChanged stops in their lot and vial columns.
                posRow["LotNumberSave"] = true;
                posRow["VialIdSave"] = true;
                posRow["ISSave"] = _dtAGT.Rows[0]["ISSave"];
                posRow["RTSave"] = _dtAGT.Rows[0]["RTSave"];
                posRow["37Save"] = _dtAGT.Rows[0]["37Save"];
                posRow["AHGSave"] = _dtAGT.Rows[0]["AHGSave"];
                posRow["CCSave"] = _dtAGT.Rows[0]["CCSave"];
                posRow["InterpSave"] = true;
                posRow["PartiallyCompleted"] = false;
                posRow["ReactivityPhaseCode"] = ReactivityPhase;
                posRow["OrderedTestRowVersion"] = _dtAGT.Rows[0]["OrderedTestRowVersion"];

                posRow["RackGuid"] = _dtAGT.Rows[0]["RackGuid"];
                posRow["IndicatorMessage"] = string.Empty;

                posRow["ReagentTypeId"] = 63;

                DataRow negRow = _dtAGT.NewRow();
                negRow["PatientGuid"] = _dtAGT.Rows[0]["PatientGuid"];
                negRow["PatientSpecimenGuid"] = _dtAGT.Rows[0]["PatientSpecimenGuid"];
                negRow["OrderedTestGuid"] = _dtAGT.Rows[0]["OrderedTestGuid"];
                negRow["OrderableTestId"] = _dtAGT.Rows[0]["OrderableTestId"];

                negRow["Indicator"] = string.Empty;
                // This row, held in negRow, is labelled POS and gets reagent type 56.
                negRow["TestType"] = "POS";
                negRow["LotNumber"] = string.Empty;
                negRow["VialId"] = string.Empty;
                negRow["IS"] = string.Empty;
                negRow["RT"] = string.Empty;
                negRow["37"] = string.Empty;
                negRow["AHG"] = string.Empty;
                negRow["CC"] = string.Empty;
                negRow["Interp"] = string.Empty;
                negRow["Comment"] = string.Empty;
                negRow["LotNumberSave"] = true;
                negRow["VialIdSave"] = true;
                negRow["ISSave"] = _dtAGT.Rows[0]["ISSave"];
                negRow["RTSave"] = _dtAGT.Rows[0]["RTSave"];
                negRow["37Save"] = _dtAGT.Rows[0]["37Save"];
                negRow["AHGSave"] = _dtAGT.Rows[0]["AHGSave"];
                negRow["CCSave"] = _dtAGT.Rows[0]["CCSave"];
                negRow["InterpSave"] = true;
                negRow["PartiallyCompleted"] = false;
                negRow["ReactivityPhaseCode"] = ReactivityPhase;
                negRow["OrderedTestRowVersion"] = _dtAGT.Rows[0]["OrderedTestRowVersion"];

                negRow["RackGuid"] = _dtAGT.Rows[0]["RackGuid"];
                negRow["IndicatorMessage"] = string.Empty;

                negRow["ReagentTypeId"] = 56;

                // The patient row is copied to a new row, and all three rows are appended before
                // the original row 0 is removed. The result is POS, NEG, then the patient row,
                // which the Reagent property relies on when it reads index 2.
                object[] temp = _dtAGT.Rows[0].ItemArray;
                DataRow weakDRow = _dtAGT.NewRow();
                weakDRow.ItemArray = temp;

                _dtAGT.Rows.Add(negRow);
                _dtAGT.Rows.Add(posRow);
                _dtAGT.Rows.Add(weakDRow);
                // Removing the original row 0 leaves exactly three rows, since the table had one
                // row before this branch.
                _dtAGT.Rows.RemoveAt(0);
            }
            else
                if (_dtAGT.Rows.Count > 1)
                {
                    // Two RemoveAt(0) calls drop POS and NEG. For example, rows POS, NEG and
                    // Patient become just Patient.
                    _dtAGT.Rows.RemoveAt(0);
                    _dtAGT.Rows.RemoveAt(0);
                }
        }

        /// <summary>
        /// Set data source for the active antisera
        /// </summary>
        public void ActivateAntisera()
        {
            // Does nothing when no tables exist. Otherwise it shows the table at _activeAntisera.
            if (DataSourceTables.Count > 0)
            {
                dgAntigenTyping.ColumnHeadersVisible = true;

                DataTable dt = (DataTable)DataSourceTables[_activeAntisera];
                // Clears the comment combo's selection so the previous table's choice is not
                // carried over.
                cmbBoxComment.SelectedIndex = -1;

                // An empty table is bound with headers hidden, and _dtAGT keeps pointing at the
                // previously active table.
                if (dt.Rows.Count == 0)
                {
                    dgAntigenTyping.DataSource = dt.DefaultView;
                    dgAntigenTyping.ColumnHeadersVisible = false;
                }
                else
                {
                    dgAntigenTyping.ColumnHeadersVisible = true;
                    // Adding and deleting rows in the grid is blocked; rows change only through
                    // this class.
                    dgAntigenTyping.DataSource = dt.DefaultView;
                    ((DataView)dgAntigenTyping.DataSource).AllowNew = false;
                    ((DataView)dgAntigenTyping.DataSource).AllowDelete = false;
                    _dtAGT = dt;
                    // Every row's indicator is recomputed, since the table may have been edited
                    // while another tab was shown.
                    for (int row = 0; row < dt.Rows.Count; row++)
                        UpdateIndicator(row);
                }
                // Retargets the shared style to this table's name so the custom columns apply to
                // it.
                _dgAntigenTypingTableStyle.MappingName = dt.TableName;
                // A single row without a reagent makes subscribers offer a reagent of that row's
                // type.
                if (dt.Rows.Count == 1 && dt.Rows[0].IsNull("ReagentGuid"))
                    this.OnTabActivated((int)dt.Rows[0]["ReagentTypeId"], dt.Rows[0]["ReagentTypeName"].ToString());

                if (dt.Rows.Count > 0)
                {
                    //Set the width of the column, either to hold QC or PT text.
                    if ((int)_dtAGT.Rows[0]["ReactivityPhaseCode"] == 8)
                    {
                        DataGridColumnStyle colInx = _dgAntigenTypingTableStyle.GridColumnStyles["VialId"];
                        if (colInx != null)
                            colInx.Width = 0;
                        DataGridColumnStyle colEMS = _dgAntigenTypingTableStyle.GridColumnStyles["TestType"];
                        if (colEMS != null)
                            colEMS.Width = 95;
                    }
                    else
                    {
                        DataGridColumnStyle colInx = _dgAntigenTypingTableStyle.GridColumnStyles["VialId"];
                        if (colInx != null)
                            colInx.Width = 50;
                        DataGridColumnStyle colEMS = _dgAntigenTypingTableStyle.GridColumnStyles["TestType"];
                        if (colEMS != null)
                            colEMS.Width = 45;
                    }
                }
            }
        } //ActivateAntisera

        /// <summary>
        /// Add a table to the Tab Collection and add a tab based on the name of the table
        /// </summary>
        /// <param name="dt">Table that contains the antisera information</param>
        /// <param name="test">Test that generated this table</param>
        public void AddToDataSource(DataTable dt, renrelio.vbecs.BOL.OrderedTest test)
        {
            // The table and its tab are appended together, keeping DataSourceTables and the tab
            // pages at the same index.
            DataSourceTables.Add(dt);
            //ID of the Orderable test using antisera 
            AddAntigenTab(dt.TableName,test);
            // Turns the clear button on and sets enableInvalidation.
            btnClear.Enabled = true;
            this.enableInvalidation =true;
            
        } //AddToDataSource

        /// <summary>
        /// Remove Tab and corresponding DataTable on the Collection based on tab selected
        /// </summary>
        /// <returns></returns> The name of the antigen that was removed
        public string RemoveCurrentTab()
        {
            // Returns empty when there are no tabs; otherwise it returns the removed table's name.
            if (tabControl1.TabPages.Count == 0)
                return string.Empty;

            string antigenName = ((DataTable)DataSourceTables[_activeAntisera]).TableName;

            // Removes the table and its tab at the same index so the two lists stay aligned.
            DataSourceTables.RemoveAt(_activeAntisera);
            this.TabRemoved = true;
            tabControl1.TabPages.RemoveAt(_activeAntisera);

            // After a removal the first remaining tab becomes active and is rebound.
            if (DataSourceTables.Count > 0)
            {
                _activeAntisera = 0;
                tabControl1.SelectedIndex = 0;
                ActivateAntisera();
            }
            else
            {
                // With nothing left the grid is bound to a blank table and no tab is selected.
                dgAntigenTyping.DataSource = new DataTable();
                dgAntigenTyping.ColumnHeadersVisible = false;
                tabControl1.SelectedIndex = -1;
            }
            return antigenName;
        } //RemoveCurrentTab

        /// <summary>
        /// Empty the DataTable Collection and Tab Collection
        /// </summary>
        public void ClearDataSourceAndTabs()
        {
            // Empties the tables and tab pages. _activeAntisera, _dtAGT and the grid binding are
            // left as they are.
            DataSourceTables.Clear();
            _dgAntigenTypingTableStyle.MappingName = string.Empty;
            btnClear.Enabled = false;
            enableInvalidation = false;
            // Clearing the tab control's child controls removes its tab pages.
            tabControl1.Controls.Clear();
        } //ClearDataSourceAndTabs

        /// <summary>
        /// Enable or disable the grid
        /// </summary>
        public void SetGridStatus(bool status)
        {
            // Enables or disables editing of the whole grid.
            dgAntigenTyping.Enabled = status;
        }

        /// <summary>
        /// Validate that all test rows have been completed
        /// </summary>
        /// <returns></returns>
        public bool IsReadyToSave()
        {
            // No tables means nothing to save, which counts as ready.
            if (DataSourceTables.Count == 0)
                return true;  

            foreach (DataTable dt in DataSourceTables)
            {
                // The rule for every table is chosen from the active order's task status.
                if (_division.ServiceTypeIndicator == true || this.ActiveOrder.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.ReadyForInterpretation))
                {
                    // Service type or ready for interpretation: a row blocks saving if it has no
                    // reagent or its indicator is "E". A "W" warning still allows saving.
                    for (int row = 0; row < dt.Rows.Count; row++)
                        if (dt.Rows[row].IsNull("ReagentGuid") || dt.Rows[row]["Indicator"].ToString() == "E")
                            return false;
                }
                else
                {
                    // Otherwise a row blocks saving only while its indicator is empty.
                    for (int row = 0; row < dt.Rows.Count; row++)
                        if (dt.Rows[row]["Indicator"].ToString() == string.Empty)
                            return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Define Data Grid columns
        /// </summary>
        void AddAGTCustomDataTableStyle()
        {
            // Builds the column layout once. The order of GridColumnStyles.Add sets the column
            // numbers 0 to 10 used by the key, navigation and hint code: Indicator, TestType,
            // LotNumber, VialId, IS, RT, 37, AHG, CC, Interp, Comment.
            _dgAntigenTypingTableStyle = new DataGridTableStyle();
            _dgAntigenTypingTableStyle.PreferredRowHeight = 22;
            dgAntigenTyping.TableStyles.Add(_dgAntigenTypingTableStyle);
            _dgAntigenTypingTableStyle.AllowSorting = false;
            _dgAntigenTypingTableStyle.DataGrid = this.dgAntigenTyping;
            _dgAntigenTypingTableStyle.HeaderFont = new Font("Arial", 8.25F,
                FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)), true);
            _dgAntigenTypingTableStyle.HeaderForeColor = SystemColors.ControlText;
            _dgAntigenTypingTableStyle.MappingName = string.Empty;
            _dgAntigenTypingTableStyle.RowHeadersVisible = false;
            
            // Column 0 holds the read-only Indicator, showing "V", "W", "E" or empty as set by
            // UpdateIndicator.
            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.MappingName = "Indicator";
            _dcTextKeyTrapCol.ReadOnly = true;
            _dcTextKeyTrapCol.Width = 20;
            
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);

            // Add Test Type column
            _dcTextBox = new DataGridTextBoxColumn();
            // Column 1 is the read-only Test Type, such as Patient, POS, NEG, Anti-D or Anti-D
            // Control.
            _dcTextBox.HeaderText = string.Empty;
            _dcTextBox.MappingName = "TestType";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 45;

            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            // Add columns

            if (_division != null)
            {
                // Column 2 is Lot Number. For service-type divisions it is a text column hosting
                // cmbBox, so a lot is picked from a list.
                if (_division.ServiceTypeIndicator == true)
                {
                    _dcTextBox = new DataGridTextBoxColumn();
                    _dcTextBox.HeaderText = "Lot Number";
                    _dcTextBox.MappingName = "LotNumber";
                    _dcTextBox.Width = 100;
                    _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);
                    _dcTextBox.TextBox.Controls.Add(cmbBox);
                    this.cmbBox.BringToFront();
                    cmbBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
                }
                else
                {
                    // For other divisions, Lot Number is a plain key-trap column with no pick
                    // list.
                    _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
                    _dcTextKeyTrapCol.HeaderText = "Lot Number";
                    _dcTextKeyTrapCol.MappingName = "LotNumber";
                    _dcTextKeyTrapCol.Width = 100;
                    _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
                }
            }

            // Add inventory control number column

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.HeaderText = "Vial ID";
            _dcTextKeyTrapCol.MappingName = "VialId";
            _dcTextKeyTrapCol.Width = 50;
            _dcTextKeyTrapCol.ProcessAcross = false;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            // The result columns share the same key, mouse and text handlers; each handler tells
            // them apart by the current column number.
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);


            // Add IS column

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            // Columns 4 to 7 hold the IS, RT, 37 and AHG reactions.
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "IS";
            _dcTextKeyTrapCol.MappingName = "IS";
            _dcTextKeyTrapCol.Width = 30;
            _dcTextKeyTrapCol.ProcessAcross = false;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            // Add RT column

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "RT";
            _dcTextKeyTrapCol.MappingName = "RT";
            _dcTextKeyTrapCol.Width = 30;
            _dcTextKeyTrapCol.ProcessAcross = false;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            // Add 37 column

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "37";
            _dcTextKeyTrapCol.MappingName = "37";
            _dcTextKeyTrapCol.Width = 30;
            _dcTextKeyTrapCol.ProcessAcross = false;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            // Add AHG column

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "AHG";
            _dcTextKeyTrapCol.MappingName = "AHG";
            _dcTextKeyTrapCol.Width = 30;
            _dcTextKeyTrapCol.ProcessAcross = false;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            // Add CC column

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "CC";
            _dcTextKeyTrapCol.MappingName = "CC";
            _dcTextKeyTrapCol.Width = 30;
            _dcTextKeyTrapCol.ProcessAcross = false;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            // Add Interp column

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "Interp.";
            _dcTextKeyTrapCol.MappingName = "Interp";
            _dcTextKeyTrapCol.Width = 50;
            _dcTextKeyTrapCol.ProcessAcross = false;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);
                      
            // Add Comment column

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.HeaderText = "Comment";
            _dcTextBox.MappingName = "Comment";
            _dcTextBox.Width = 290;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);
            _dcTextBox.TextBox.Controls.Add(cmbBoxComment);
            this.cmbBoxComment.BringToFront();
            cmbBoxComment.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);

            // Hidden columns
            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "PatientGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "PatientSpecimenGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "OrderedTestGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ReagentGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ReagentTypeId";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ReagentTypeName";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "Manufacturer";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ExpirationDate";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);
            
            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "OrderableTestId";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);


            // hidden columns
            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "SystemInterp";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "PartiallyCompleted";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "LotNumberSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "VialIdSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ISSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "RTSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "37Save";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AHGSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CCSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "InterpSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ISGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "RTGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "37Guid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AHGGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CCGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "InterpGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ISRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "RTRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "37RowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AHGRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CCRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "InterpRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ReactivityPhaseCode";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CprsOrderNumber";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "OrderedTestRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ReagentExpiredException";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "DiscrepantTypingException";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "PhaseChangedException";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);
            
            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CorrectedResultIndicator";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "RackGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);

            // IndicatorMessage is the tool tip column set in CreateAgtTable; it is kept hidden
            // here.
            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "IndicatorMessage";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgAntigenTypingTableStyle.GridColumnStyles.Add(_dcTextBox);
        } //AddAGTCustomDataTableStyle


        /// <summary>
        /// Validates one keystroke in a key-trap cell. It builds the text the cell would hold,
        /// checks it against the column's pattern, writes it straight into the bound table, and
        /// usually moves to the next cell and refreshes the indicator.
        /// </summary>
        void _dcTextKeyTrapCol_TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            int row = dgAntigenTyping.CurrentCell.RowNumber;
            int col = dgAntigenTyping.CurrentCell.ColumnNumber;
            string currentField = string.Empty;
            string testResult = string.Empty;
            string newEntry = string.Empty;
            string pattern = string.Empty; 
            bool setNextCell = true;

            TextBox tbox = (TextBox)sender;
            currentField = tbox.Text;

            // if is normal key press
            if (char.IsLetterOrDigit(e.KeyChar) == false) 
            {
                // For a non-letter, non-digit key, Return moves on from the Interp or Vial ID
                // cell.
                if (col == 9 || col == 3) // Interp or Well Position Field
                {
                    if (e.KeyChar == Convert.ToChar(Keys.Return))
                        SetNextCell();
                }
                // Control keys such as Backspace still reach the text box. Other punctuation and
                // spaces are swallowed.
                e.Handled = !char.IsControl(e.KeyChar);
                return;
            }

            // Comment text is free, so letters and digits there are left to the text box.
            if (col == 10) // Comment column
                return;

            char kyChar = e.KeyChar;
            // Entries are matched in upper case, so "w" is checked as "W".
            kyChar = kyChar.ToString().ToUpper()[0];
            newEntry = kyChar.ToString();

            // if the current field is not empty
            if (currentField.Length > 0)
                // then concatenate segments of the current field and the new character
                testResult = currentField.Substring(0, tbox.SelectionStart) +
                    newEntry + currentField.Substring(tbox.SelectionStart + tbox.SelectionLength,
                    currentField.Length - (tbox.SelectionLength + tbox.SelectionStart));
            else
                testResult = newEntry;

            if (col == 9) // Interp Field
            {
                if (Convert.ToInt32(_dtAGT.Rows[0]["OrderableTestId"]) != 11 &&
                    Convert.ToInt32(_dtAGT.Rows[0]["OrderableTestId"]) != 61)
                {
                    pattern = @"(\A[PN]\z)"; // Positive, Negative
                    setNextCell = true;
                }
                else
                {
                    pattern = @"(\A[PNI]\z)"; // Positive, Negative, Inconclusive
                    setNextCell = true;
                }
            }

            else if (col == 4 || col == 5 || col == 6 || col == 7) // IS, RT, 37, or AHG Fields
            {
                // The reaction columns allow a single character from H, W, F, M, 0 to 4, R or X.
                pattern = @"(\A[HWFM01234RX]\z)"; ;  //0,1,2,3,4,W,F,R,X
                setNextCell = true;
            }

            else if (col == 8) // CC Field
            {
                // When the row's AHG is "0", the CC cell may not be X and may not be 0.
                if (_dtAGT.Rows[row]["AHG"].ToString() == "0")
                    pattern = @"(\A[HWFM1234R]\z)"; //1,2,3,4,W,F,R
                else
                    pattern = @"(\A[HWFM1234RX]\z)"; //1,2,3,4,W,F,R,X
                setNextCell = true;
            }

            else if (col == 3) // Well Position Field
            {
                // Vial ID allows one or two digits. setNextCell is false, so the cursor stays in
                // the cell for a second digit.
                pattern = @"(\A[0-9]{1,2}\Z)"; // 1 or 2 digits
                setNextCell = false;
            }

            // A column with no pattern keeps an empty pattern, which matches any text, so the key
            // is accepted.
            if (System.Text.RegularExpressions.Regex.IsMatch(testResult, pattern))
            {
                // Raises the guard so the TextChanged event caused by the next line does not
                // validate the same value again.
                _keyPressEventHandled = true;
                tbox.Text = testResult;
                tbox.SelectionStart = tbox.SelectionLength + 1;
                DataTable dt = ((DataView)dgAntigenTyping.DataSource).Table;
                // Writes to the bound table directly instead of waiting for the grid to commit the
                // edit.
                dt.Rows[row][col] = tbox.Text;
                if (setNextCell == true)
                {
                    SetNextCell();
                    // The indicator is updated for the row that was edited, after the cursor has
                    // already moved.
                    UpdateIndicator(row);
                }
                _keyPressEventHandled = false;
            }
            else
            {
                GuiMessenger.ShowMessageBox(StrRes.ValidMsg.Common.InvalidKeyPressed()); 
            }

            // Marks the key as handled so the text box does not insert the character a second
            // time.
            e.Handled = true;
        } //_dcTextKeyTrapCol_TextBoxKeyPress


        /// <summary>
        /// Validates text that reached a cell without going through the key handler, such as pasted
        /// or deleted text, then stores it and refreshes every row's indicator.
        /// </summary>
        void _dcTextKeyTrapCol_TextChanged(object sender, EventArgs e)
        {
            // A change caused by Tab or Return navigation only clears the grid's flag and is not
            // checked.
            if (dgAntigenTyping.GridEntered) // the user has pressed the cell navigation keys (tab/return)
            {
                dgAntigenTyping.GridEntered = false;
                return;
            }

            // Skips changes this class made itself, and changes made while the grid reports Return
            // was pressed.
            if (_keyPressEventHandled || dgAntigenTyping.EnterKeyPressed)
                return;

             int row = dgAntigenTyping.CurrentCell.RowNumber;
             int col = dgAntigenTyping.CurrentCell.ColumnNumber;
             DataTable dt = ((DataView)dgAntigenTyping.DataSource).Table;

            if (sender is DataGridTextBox)
            {
                // Text of "(null)" is what a DBNull cell shows, so it is treated like an empty
                // cell.
                if (((DataGridTextBox)sender).Text != "" && ((DataGridTextBox)sender).Text != "(null)")
                {
                    string pattern = "";
                    // The same per-column patterns as the key handler apply, but here to the whole
                    // text instead of one key.
                    if (col == 9) // Interp Field
                    {
                        if (Convert.ToInt32(_dtAGT.Rows[0]["OrderableTestId"]) != 11 &&
                            Convert.ToInt32(_dtAGT.Rows[0]["OrderableTestId"]) != 61)
                            pattern = @"(\A[PN]\z)"; // Positive, Negative
                        else
                            pattern = @"(\A[PNI]\z)"; // Positive, Negative, Inconclusive
                    }

                    else if (col == 4 || col == 5 || col == 6 || col == 7) // IS, RT, 37, or AHG Fields
                        pattern = @"(\A[HWFM01234RX]\z)";  //0,1,2,3,4,W,F,R,X

                    else if (col == 8) // CC Field
                    {
                        if (_dtAGT.Rows[row]["AHG"].ToString() == "0")
                            pattern = @"(\A[HWFM1234R]\z)"; //1,2,3,4,W,F,R
                        else
                            pattern = @"(\A[HWFM1234RX]\z)"; //1,2,3,4,W,F,R,X
                    }

                    else if (col == 3) // Well Position Field
                        pattern = @"(\A[0-9]{1,2}\Z)"; // 1 or 2 digits

                    if (System.Text.RegularExpressions.Regex.IsMatch(((DataGridTextBox)sender).Text, pattern))
                    {
                        _keyPressEventHandled = true;
                        // Valid text is stored and every row's indicator is recomputed, since QC
                        // interpretation reads the whole table.
                        dt.Rows[row][col] = ((DataGridTextBox)sender).Text;
                        for (int i = 0; i < _dtAGT.Rows.Count; i++)
                            UpdateIndicator(i);
                        dgAntigenTyping.Refresh();
                        OnCellChanged(EventArgs.Empty);
                        _keyPressEventHandled = false;
                    }
                    else
                    {
                        // Invalid text is replaced by the stored value. The guard stops that
                        // restore from being validated again.
                        _keyPressEventHandled = true;
                        ((DataGridTextBox)sender).Text = dt.Rows[row][col].ToString();
                        _keyPressEventHandled = false;
                        GuiMessenger.ShowMessageBox(StrRes.ValidMsg.Common.InvalidKeyPressed()); 
                    }
                }
                else
                {
                    // Cleared text is stored as an empty string, and the indicators and
                    // subscribers are updated.
                    _keyPressEventHandled = true;
                    dt.Rows[row][col] = "";
                    for (int i = 0; i < _dtAGT.Rows.Count; i++)
                            UpdateIndicator(i);
                    dgAntigenTyping.Refresh();
                    OnCellChanged(EventArgs.Empty);
                    _keyPressEventHandled = false;
                }
            }
        } //_dcTextKeyTrapCol_TextChanged

        /// <summary>
        /// Moves down the current column, and from the last row to the top of the next column. For
        /// example, with three rows, cell (2,4) goes to (0,5) and cell (2,10) goes to (0,0). On the
        /// last row, columns 0 and 1 do not move.
        /// </summary>
        private void SetNextCell()
        {
            int row = dgAntigenTyping.CurrentCell.RowNumber;
            int col = dgAntigenTyping.CurrentCell.ColumnNumber;

            if (row == _dtAGT.Rows.Count - 1) // if this is the last row of the data table
            {
                if (col < 10 && col > 1)  // if we have not reached last column of the last row
                    dgAntigenTyping.SetCurrentCell(0, col + 1);
                else if (col == 10)
                {
                    dgAntigenTyping.SetCurrentCell(0, 0);
                }
            }
            else
                dgAntigenTyping.SetCurrentCell(row + 1, col);
        } //SetNextCell

        /// <summary>
        /// Recomputes one row's Indicator, IndicatorMessage and PartiallyCompleted. For a verified
        /// patient entry it may also compare against earlier interpretations and ask for an
        /// override comment. For the other task states, the whole table follows row 0's Interp.
        /// </summary>
        private void UpdateIndicator(int row)
        {
            // Nothing to do when no tab exists, since ActiveOrder would be null.
            if (tabControl1.TabPages.Count == 0)
                return;

            if (_division.ServiceTypeIndicator == true || this.ActiveOrder.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.ReadyForInterpretation))
            {
                DataRow dr = _dtAGT.Rows[row];
                string userResult = dr["Interp"].ToString();
                string userComment = dr["Comment"].ToString();

                ReactivityPhase phase;

                // The phase comes from row 0 for every row; a null code counts as 0.
                if (_dtAGT.Rows[0].IsNull("ReactivityPhaseCode"))
                    phase = 0;
                else
                    phase = (ReactivityPhase)Convert.ToInt32(_dtAGT.Rows[0]["ReactivityPhaseCode"]);

                if (Convert.ToInt32(_dtAGT.Rows[row]["OrderableTestId"]) == 11 ||
                    Convert.ToInt32(_dtAGT.Rows[row]["OrderableTestId"]) == 61)
                {
                    // QC tables are interpreted as a whole, and only when row 0 is updated; calls
                    // for the other rows change nothing.
                    if (row == 0)
                    {
                        string errorMessage = renrelio.vbecs.BOL.AntigenTyping.InterpretWeakDResults(_dtAGT);
                        // PartiallyCompleted follows whether row 0 already has an indicator; the
                        // interpretation call itself sets none here.
                        if (dr["Indicator"].ToString() == string.Empty)
                            dr["PartiallyCompleted"] = true;
                        else
                            dr["PartiallyCompleted"] = false;

                        // A new non-empty message, or an empty one, is written. Repeating the same
                        // non-empty message leaves the row untouched.
                        if ((errorMessage != string.Empty && _lastErrorMessage != errorMessage)
                            || errorMessage == string.Empty)
                        {
                            dr["IndicatorMessage"] = errorMessage;
                            _lastErrorMessage = errorMessage;
                        }
                    }
                }
                else //Patient Antigen
                {
                    // The system interpretation for the row's reactions. When it returns empty,
                    // the row's Interp is cleared, but the user's entry kept in userResult is
                    // still used below.
                    string interp = renrelio.vbecs.BOL.AntigenTyping.InterpretPhenotypeResults(dr);
                    if (interp == string.Empty) // no interpretation was returned
                        dr["Interp"] = string.Empty;

                    // No user entry yet means the row is incomplete and shows no indicator.
                    if (userResult == string.Empty) // has not been typed yet
                    {
                        dr["PartiallyCompleted"] = true;
                        dr["Indicator"] = string.Empty;
                        dr["IndicatorMessage"] = string.Empty;
                    }
                    else if (interp == userResult)
                    {
                        // A match with the system still fails when a POS row is read N, or a NEG
                        // row is read P.
                        if ((dr["TestType"].ToString() == "POS" && userResult == "N") ||
                            (dr["TestType"].ToString() == "NEG" && userResult == "P"))
                        {
                            dr["IndicatorMessage"] = StrRes.Tooltips.Common.InterpretationNotMatch().ResString;
                            dr["PartiallyCompleted"] = true;
                            dr["Indicator"] = "E";
                        }
                        else
                        {
                            dr["PartiallyCompleted"] = false;
                            dr["Indicator"] = "V";
                            dr["IndicatorMessage"] = string.Empty;
                        }
                    }
                    else if (interp == "P" || interp == "N" || interp == "I")
                    {
                        if (interp != userResult)
                        {
                            if (userComment == string.Empty)
                            {
                                dr["IndicatorMessage"] = StrRes.Tooltips.Common.InterpretationNotMatch().ResString;
                                dr["Indicator"] = "E";
                            }
                            else
                            {
                                dr["PartiallyCompleted"] = false;
                                dr["IndicatorMessage"] = StrRes.Tooltips.Common.InterpretationNotMatch().ResString;
                                dr["Indicator"] = "W";
                            }
                        }
                    }
                    else if (interp == "X") // zero agglutirine
                    {
                        // When the system returns X, a room temperature or 37 phase whose own
                        // reading is empty or X means only IS was read. If IS holds a value and
                        // the row is not already "E", it is flagged "E" with the IS-only message.
                        if ((phase == renrelio.vbecs.Common.ReactivityPhase.RoomTemperature && (dr["RT"].ToString() == string.Empty || dr["RT"].ToString() == "X")) ||
                            (phase == renrelio.vbecs.Common.ReactivityPhase.ThirtyseventhC && (dr["37"].ToString() == string.Empty || dr["37"].ToString() == "X")))
                        {
                            if (dr["Indicator"].ToString() != "E" && dr["IS"].ToString().Trim() != string.Empty)
                            {
                                dr["IndicatorMessage"] = StrRes.Tooltips.UC098.ISOnlyResults().ResString;
                                dr["PartiallyCompleted"] = true;
                                dr["Indicator"] = "E";
                            }
                        }
                        else if (dr["Indicator"].ToString() != "E")
                        {
                            dr["IndicatorMessage"] = StrRes.Tooltips.Common.InterpretationNotMatch().ResString;
                            dr["PartiallyCompleted"] = true;
                            dr["Indicator"] = "E";
                        }
                    }
                    else
                    {
                        // Reached when the system gives no usable interpretation, for example
                        // empty with a user entry of P. The row is left incomplete.
                        dr["PartiallyCompleted"] = true;
                        dr["Indicator"] = string.Empty;
                        dr["IndicatorMessage"] = string.Empty;
                    }
                }

                // Only a verified Patient row with an entry is checked against history. Every
                // other row has its discrepancy exception cleared.
                if (userResult != string.Empty && dr["TestType"].ToString() == "Patient" && dr["Indicator"].ToString() == "V")
                {
                    if (dr.IsNull("DiscrepantTypingException"))
                    {
                        OrderedTest ot = (OrderedTest)tabControl1.TabPages[_activeAntisera].Tag;

                        // Historical results for the tab's ordered test. Only rows whose
                        // BloodTestName contains "Interp" are compared.
                        DataTable dtHistoric = ot.GetHistoricalTestResultsForOrderedTest();

                        if (dtHistoric.Rows.Count > 0)
                        {
                            DataRow[] historicInterp = dtHistoric.Select("BloodTestName LIKE '*Interp*'");

                            if (historicInterp.Length != 0)
                            {
                                foreach (DataRow drRows in historicInterp)
                                {
                                    // The first earlier interpretation that is non-empty and
                                    // differs from the entry starts an override dialog.
                                    if (userResult != drRows["TestResultId"].ToString().Trim() &&
                                        drRows["TestResultId"].ToString().Trim() != string.Empty)
                                    {
                                        dr["IndicatorMessage"] = StrRes.Tooltips.UC098.HistoricalMismatch().ResString;

                                        DlgOverrideComment dlgOverrideComment = new DlgOverrideComment("Discrepant Antigen Typing", StrRes.ConfMsg.UC098.HistoricalMismatch().ResString, "PT");
                                        // Cancel clears the user's Interp and stops. The indicator
                                        // set above stays as it was.
                                        if (dlgOverrideComment.ShowDialog(this.FindForm()) == DialogResult.Cancel)
                                        {
                                            dr["Interp"] = string.Empty;
                                            return;
                                        }

                                        dr["Indicator"] = "W";

                                        Reagent reagent = new Reagent((Guid)dr["ReagentGuid"]);
                                        // An ET032 exception built from the comment, reagent, lot
                                        // and both results is kept on the row until save.
                                        ExceptionReport er = new renrelio.vbecs.BOL.ExceptionReport(ExceptionType.ET032_AntigenDiscrepancy, dlgOverrideComment.Comment, LogonUser.LogonUserName);
                                        er.GenerateExceptionPatientAntigenDiscrepancy(ot, dr["ReagentTypeName"].ToString(), reagent.ReagentName, dr["LotNumber"].ToString(), dr["Manufacturer"].ToString(), (DateTime)dr["ExpirationDate"], drRows["TestResultId"].ToString().Trim(), userResult, TestingTech);
                                        dr["DiscrepantTypingException"] = er;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A row that already holds a discrepancy exception stays a warning without
                        // asking again.
                        dr["IndicatorMessage"] = StrRes.Tooltips.UC098.HistoricalMismatch().ResString;
                        dr["Indicator"] = "W";
                        return;
                    }
                }
                else
                    dr["DiscrepantTypingException"] = DBNull.Value;
            }
            // Service Type Indicator is false
            else
                if (_dtAGT.Rows[0]["Interp"].ToString().Trim() == string.Empty)
                    foreach (DataRow dr in _dtAGT.Rows)
                    {
                        dr["Indicator"] = string.Empty;
                        dr["IndicatorMessage"] = string.Empty;
                        dr["PartiallyCompleted"] = true;
                    }
                else
                    foreach (DataRow dr in _dtAGT.Rows)
                    {
                        dr["Indicator"] = "V";
                        dr["IndicatorMessage"] = string.Empty;
                        dr["PartiallyCompleted"] = false;
                    }
        } //UpdateIndicator

        /// <summary>
        /// Sets the hint text for the given column, using the same column numbers as the key
        /// handler. Columns not listed, such as 0 and 1, are Read-Only.
        /// </summary>
        public void SetValidEntries(int column)
        {

            int row = dgAntigenTyping.CurrentCell.RowNumber;
            if (column == 2) // Lot Number cell is now current
            {
                _validEntries = "Lot Number";
            }

            else if (column == 3) // Well Position DataGridColumn
            {
                _validEntries = "1 - 99";
            }

            else if (column == 4 || column == 5 || column == 6 || column == 7) // Flow DataGridColumn
            {
                _validEntries = "0 = No Agglutination   1 = 1+   2 = 2+   3 = 3+   4 = 4+   W = Weak" + "\n" +
                                "F = Mixed Field   R = Rouleaux   M = Microscopic   X = Not Tested";
            }

            else if (column == 8) // Antiglobulin
            {
                // The CC hint leaves out X when the row's AHG is "0", matching the CC pattern.
                if (_dtAGT.Rows[row]["AHG"].ToString() == "0")
                    _validEntries = "1 = 1+   2 = 2+   3 = 3+   4 = 4+   W = Weak" + "\n" + "F = Mixed Field   R = Rouleaux   M = Microscopic";
                else
                    _validEntries = "1 = 1+   2 = 2+   3 = 3+   4 = 4+   W = Weak" + "\n" +
                                "F = Mixed Field   R = Rouleaux   M = Microscopic   X = Not Tested";
            }

            else if (column == 9) // Interp.
            {
                if (Convert.ToInt32(_dtAGT.Rows[0]["OrderableTestId"]) != 11 &&
                    Convert.ToInt32(_dtAGT.Rows[0]["OrderableTestId"]) != 61)
                    _validEntries = "P = Positive   N = Negative";
                else
                    _validEntries = "P = Positive   N = Negative   I = Inconclusive";
            }

            else if (column == 10) // Comment
            {
                _validEntries = "Any Text";
            }

            else
                _validEntries = "Read-Only";
        }//SetValidEntries

        /// <summary>
        /// Clear all fields used for Test Results
        /// </summary>
        /// <param name="clearAll"></param>
        private void ClearTestResults(bool clearAll)
        {
            // Clears entered results in the active table, then recomputes every indicator. With
            // clearAll, every result column is cleared, its Guid and RowVersion reset and its Save
            // flag set true.
            if (_dtAGT.Rows.Count > 0)
            {
                // For services, allow only user entered fields to be cleared
                if (_division.ServiceTypeIndicator == true || this.ActiveOrder.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.ReadyForInterpretation))
                {
                    foreach (DataRow dr in _dtAGT.Rows)
                    {
                        // Without clearAll only columns whose Save flag is true are cleared.
                        // Clearing the lot also drops the reagent, expiration and manufacturer.
                        if ((bool)dr["LotNumberSave"] || clearAll)
                        {
                            dr["LotNumber"] = string.Empty;
                            dr["ExpirationDate"] = DBNull.Value;
                            dr["Manufacturer"] = string.Empty;
                            dr["ReagentGuid"] = DBNull.Value;
                            if (clearAll)
                            {
                                dr["LotNumberSave"] = true;
                            }
                        }
                        // Vial ID is cleared only when it already holds a value, so a DBNull vial
                        // stays DBNull.
                        if (((bool)dr["VialIdSave"] || clearAll) && dr["VialId"] != DBNull.Value)
                        {
                            dr["VialId"] = string.Empty;
                            if (clearAll)
                            {
                                dr["VialIdSave"] = true;
                            }
                        }

                        if ((bool)dr["ISSave"] || clearAll)
                        {
                            dr["IS"] = string.Empty;
                            if (clearAll)
                            {
                                dr["ISGuid"] = DBNull.Value;
                                dr["ISRowVersion"] = DBNull.Value;
                                dr["ISSave"] = true;
                            }
                        }
                        if ((bool)dr["RTSave"] || clearAll)
                        {
                            dr["RT"] = string.Empty;
                            if (clearAll)
                            {
                                dr["RTGuid"] = DBNull.Value;
                                dr["RTRowVersion"] = DBNull.Value;
                                dr["RTSave"] = true;
                            }
                        }
                        if ((bool)dr["37Save"] || clearAll)
                        {
                            dr["37"] = string.Empty;
                            if (clearAll)
                            {
                                dr["37Guid"] = DBNull.Value;
                                dr["37RowVersion"] = DBNull.Value;
                                dr["37Save"] = true;
                            }
                        }

                        if ((bool)dr["AHGSave"] || clearAll)
                        {
                            dr["AHG"] = string.Empty;
                            if (clearAll)
                            {
                                dr["AHGGuid"] = DBNull.Value;
                                dr["AHGRowVersion"] = DBNull.Value;
                                dr["AHGSave"] = true;
                            }
                        }
                        if ((bool)dr["CCSave"] || clearAll)
                        {
                            dr["CC"] = string.Empty;
                            if (clearAll)
                            {
                                dr["CCGuid"] = DBNull.Value;
                                dr["CCRowVersion"] = DBNull.Value;
                                dr["CCSave"] = true;
                            }
                        }

                        if ((bool)dr["InterpSave"] || clearAll)
                        {
                            dr["Interp"] = string.Empty;
                            if (clearAll)
                            {
                                dr["InterpGuid"] = DBNull.Value;
                                dr["InterpRowVersion"] = DBNull.Value;
                                dr["InterpSave"] = true;
                            }
                        }
                        // Comments and stored reagent and discrepancy exceptions are always
                        // dropped.
                        dr["Comment"] = string.Empty;
                        dr["ReagentExpiredException"] = DBNull.Value;
                        dr["DiscrepantTypingException"] = DBNull.Value;
                    }
                }
                else // Digestion will only have the Interpretation and Comment fields to be cleared
                {
                        // In other states only Interp, when its Save flag allows, and Comment are
                        // cleared.
                        foreach (DataRow dr in _dtAGT.Rows)
                        {
                            if ((bool)dr["InterpSave"] || clearAll)
                            {
                                dr["Interp"] = string.Empty;
                                if (clearAll)
                                {
                                    dr["InterpGuid"] = DBNull.Value;
                                    dr["InterpRowVersion"] = DBNull.Value;
                                    dr["InterpSave"] = true;
                                }
                            }

                            dr["Comment"] = string.Empty;
                        }
                    }

                // Update Results Indicator
                for (int i = 0; i < _dtAGT.Rows.Count; i++)
                    UpdateIndicator(i);                    
            }
        }

        /// <summary>
        /// Default method for Data Grid processing (using defaut editors)
        /// Go into edit mode for the cell users clicked on
        /// </summary>
        private void dgAntigenTyping_CurrentCellChanged(object sender, EventArgs e)
        {
            // Runs each time the current cell changes, including changes it makes itself. It
            // redirects the cursor away from cells the row may not edit, opens the lot or comment
            // combo, refreshes indicators and hints, and raises CellChanged.
            if (tabControl1.TabPages.Count == 0)
                return;

            int col = dgAntigenTyping.CurrentCell.ColumnNumber;
            int row = dgAntigenTyping.CurrentCell.RowNumber;

            bool isQCTest = false;
            // The QC check uses the current row's test id.
            if (Convert.ToInt32(_dtAGT.Rows[row]["OrderableTestId"]) == 11 ||
                Convert.ToInt32(_dtAGT.Rows[row]["OrderableTestId"]) == 61)
                isQCTest = true;

            if (_division.ServiceTypeIndicator == true || this.ActiveOrder.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.ReadyForInterpretation))
            {
                // The phase comes from row 0 and gates every result column below.
                ReactivityPhase reactivityPhase = (ReactivityPhase)Convert.ToInt32(_dtAGT.Rows[0]["ReactivityPhaseCode"]);

                // A row without a reagent is sent back to its lot column. SetCurrentCell raises
                // this handler again for the new cell, so this pass returns.
                if (_dtAGT.Rows[row].IsNull("ReagentGuid") && col != 2)
                {
                    dgAntigenTyping.SetCurrentCell(row, 2);
                    return;
                }

                // A control row without a vial id cannot go past the vial column, except in QC
                // tests.
                if (_dtAGT.Rows[row]["TestType"].ToString().Trim() != "Patient" &&
                    _dtAGT.Rows[row]["VialId"].ToString().Trim() == string.Empty &&
                    col > 3 && !isQCTest)
                {
                    dgAntigenTyping.SetCurrentCell(row, 3);
                    return;
                }

                if (col == 0 || col == 1) // Indicator column || test type column
                {
                    dgAntigenTyping.SetCurrentCell(row, 2);
                    return;
                }

                switch (dgAntigenTyping.CurrentCell.ColumnNumber)
                {
                    // Patient rows move past the lot column here, and so do rows whose lot is not
                    // saved.
                    case 2: // Lot Number column
                        if (_dtAGT.Rows[row]["TestType"].ToString() == "Patient")
                        {
                            SetNextCell();
                            return;
                        }
                        else
                        {
                            if (!(bool)_dtAGT.Rows[row]["LotNumberSave"])
                            {
                                SetNextCell();
                                return;
                            }
                        }
                        break;
                    // For QC tests the vial column is stepped over, and handling goes on for the
                    // new cell. Otherwise it is enterable only on rows that save a vial and are
                    // not Patient rows.
                    case 3: // Well Position column
                        if (!isQCTest)
                        {
                            if (!(bool)_dtAGT.Rows[row]["VialIdSave"])
                            {
                                SetNextCell();
                                return;
                            }
                            else
                                if (_dtAGT.Rows[row]["TestType"].ToString() == "Patient")
                                {
                                    SetNextCell();
                                    return;
                                }
                        }
                        else
                        {
                            dgAntigenTyping.SetCurrentCell(row, col + 1);
                            break;
                        }
                        break;
                    // IS is enterable when saved and the phase is not AHG or QC.
                    case 4: // IS column
                        if ((bool)_dtAGT.Rows[row]["ISSave"] &&
                            (reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.AHG && reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.QC))
                            break;
                        else
                        {
                            SetNextCell();
                            return;
                        }
                    // RT is enterable when saved and the phase is none of AHG, IS, 37 or QC.
                    case 5: // RT column
                        if ((bool)_dtAGT.Rows[row]["RTSave"] &&
                            (reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.AHG && reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.IS && reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.ThirtyseventhC && reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.QC))
                        {
                            break;
                        }

                        else
                        {
                            SetNextCell();
                            return;
                        }
                    // 37 is enterable when saved and the phase is none of AHG, IS or RT.
                    case 6: // 37 column
                        if ((bool)_dtAGT.Rows[row]["37Save"] &&
                            (reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.AHG && reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.IS && reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.RoomTemperature))
                            break;
                        else
                        {
                            SetNextCell();
                            return;
                        }

                    // AHG and CC are enterable when saved and the phase is none of IS, 37 or RT.
                    case 7: // AHG column
                        if ((bool)_dtAGT.Rows[row]["AHGSave"] &&
                            (reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.IS && reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.ThirtyseventhC && reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.RoomTemperature))
                            break;
                        else
                        {
                            SetNextCell();
                            return;
                        }
                    case 8: // CC column
                        if ((bool)_dtAGT.Rows[row]["CCSave"] &&
                            (reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.IS && reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.ThirtyseventhC && reactivityPhase != renrelio.vbecs.Common.ReactivityPhase.RoomTemperature))
                            break;
                        else
                        {
                            SetNextCell();
                            return;
                        }
                    // Interp is refused while a reading needed by the row's phase is empty. For
                    // example, an AHG phase with CC empty sends the cursor to column 0, from where
                    // it goes on to the lot column.
                    case 9: // Interp column
                        if (!(bool)_dtAGT.Rows[row]["InterpSave"])
                        {
                            SetNextCell();
                            return;
                        }
                        else if ((Utility.GetReactivityPhaseTextFromCode(_dtAGT.Rows[row]["ReactivityPhaseCode"].ToString()).IndexOf("IS") > -1 &&
                            _dtAGT.Rows[row]["IS"].ToString().Length == 0) ||
                            (Utility.GetReactivityPhaseTextFromCode(_dtAGT.Rows[row]["ReactivityPhaseCode"].ToString()).IndexOf("RT") > -1 &&
                            _dtAGT.Rows[row]["RT"].ToString().Length == 0) ||
                            (Utility.GetReactivityPhaseTextFromCode(_dtAGT.Rows[row]["ReactivityPhaseCode"].ToString()).IndexOf("37") > -1 &&
                            _dtAGT.Rows[row]["37"].ToString().Length == 0) ||
                            (Utility.GetReactivityPhaseTextFromCode(_dtAGT.Rows[row]["ReactivityPhaseCode"].ToString()).IndexOf("AHG") > -1 &&
                            _dtAGT.Rows[row]["AHG"].ToString().Length == 0) ||
                            (Utility.GetReactivityPhaseTextFromCode(_dtAGT.Rows[row]["ReactivityPhaseCode"].ToString()).IndexOf("AHG") > -1 &&
                            _dtAGT.Rows[row]["CC"].ToString().Length == 0))
                        {
                            dgAntigenTyping.SetCurrentCell(row, 0);
                            return;
                        }
                        else
                        {
                            break;
                        }
                }
            }
            // Service Type Indicator is False
            else
            {
                // For other task states only row 0's Interp and Comment can be reached; every
                // other cell goes to (0, 9).
                if (col < 9 || row > 0)
                {
                    dgAntigenTyping.SetCurrentCell(0, 9);
                }
            }

            // Hidden columns lie past the Comment column, so moving into them returns to Comment.
            if (col > 10)
            {
                dgAntigenTyping.SetCurrentCell(row, 10);
            }
            else if (col == 2) // Lot Number cell is now current
            {
                // Control rows may use lots of reagent types 62, 2, 63, 56, 67 or 71. The first
                // list is copied to set the schema, and the others are appended to it.
                if (_dtAGT.Rows[row]["TestType"].ToString() == "POS" || _dtAGT.Rows[row]["TestType"].ToString() == "NEG")
                {
                    DataTable dtPos = Reagent.GetReagentsByType(this.DivisionCode, 62);
                    _dtReagents = dtPos.Copy();
                    _dtReagents.CaseSensitive = true;
                    dtPos = Reagent.GetReagentsByType(this.DivisionCode, 2);
                    foreach (DataRow drTemp in dtPos.Rows)
                        _dtReagents.Rows.Add(drTemp.ItemArray);
                    dtPos = Reagent.GetReagentsByType(this.DivisionCode, 63);
                    foreach (DataRow drTemp in dtPos.Rows)
                        _dtReagents.Rows.Add(drTemp.ItemArray);
                    dtPos = Reagent.GetReagentsByType(this.DivisionCode, 56);
                    foreach (DataRow drTemp in dtPos.Rows)
                        _dtReagents.Rows.Add(drTemp.ItemArray);
                    dtPos = Reagent.GetReagentsByType(this.DivisionCode, 67);
                    foreach (DataRow drTemp in dtPos.Rows)
                        _dtReagents.Rows.Add(drTemp.ItemArray);
                    dtPos = Reagent.GetReagentsByType(this.DivisionCode, 71);
                    foreach (DataRow drTemp in dtPos.Rows)
                        _dtReagents.Rows.Add(drTemp.ItemArray);
                }
                else
                {
                    // Other rows list only lots of their own reagent type.
                    _dtReagents = Reagent.GetReagentsByType(DivisionCode, (int)_dtAGT.Rows[row]["ReagentTypeId"]);
                    _dtReagents.CaseSensitive = true;
                }

                DataView dv = new DataView(_dtReagents);
                // Lots are listed newest expiration first.
                dv.Sort = "LotExpirationDate DESC";
                cmbBox.Items.Clear();
                foreach (DataRowView dtRow in dv)
                    cmbBox.Items.Add(dtRow.Row["LotNumber"].ToString());

                // The combo shows the row's current lot and takes focus so the choice can be made
                // at once.
                cmbBox.Text = _dtAGT.Rows[row]["LotNumber"].ToString();
                cmbBox.Show();

                cmbBox.Focus();
            }
            else if (col == 10) // comments
            {
                // A comment needs an enterable, filled Interp; otherwise the cursor goes back to
                // Interp.
                if (!(bool)_dtAGT.Rows[row]["InterpSave"] || _dtAGT.Rows[row]["Interp"].ToString() == string.Empty)
                {
                    dgAntigenTyping.SetCurrentCell(row, col - 1);
                }
                else
                {
                    // Canned comments are loaded once; later visits reuse the same items.
                    if (cmbBoxComment.Items.Count == 0)
                    {
                        DataTable dt = CannedComment.GetCannedComments(this.DivisionCode, "PT");

                        foreach (DataRow dr in dt.Rows)
                            cmbBoxComment.Items.Add(dr["CannedCommentText"]);
                    }

                    cmbBoxComment.LookupEnabled = false;
                    cmbBoxComment.Text = _dtAGT.Rows[row]["Comment"].ToString();
                    cmbBoxComment.Show();
                    cmbBoxComment.Focus();
                }
            }

            // Every row is recomputed after any move, then the hint and subscribers are refreshed
            // for the final cell.
            for (int i = 0; i < _dtAGT.Rows.Count; i++)
                UpdateIndicator(i);
            SetValidEntries(dgAntigenTyping.CurrentCell.ColumnNumber);
            OnCellChanged(EventArgs.Empty);
        } //dgAntigenTyping_CurrentCellChanged

        /// <summary>
        /// On Return, compares the current row with the last row index of the grid's data source.
        /// It moves down with the combo still shown, or goes to the next column at row 0 and hides
        /// the combo.
        /// </summary>
        void cmbBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (dgAntigenTyping.CurrentCell.RowNumber < ((DataTable)dgAntigenTyping.DataSource).Rows.Count - 1)
                {
                    dgAntigenTyping.SetCurrentCell(dgAntigenTyping.CurrentCell.RowNumber + 1, dgAntigenTyping.CurrentCell.ColumnNumber);
                    cmbBox.Show();
                    cmbBox.Focus();
                }
                else
                {
                    dgAntigenTyping.SetCurrentCell(0, dgAntigenTyping.CurrentCell.ColumnNumber + 1);
                    cmbBox.Hide();
                }
            }
        } //cmbBox_KeyDown


        void cmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs only for a real selection; clearing the selection does nothing.
            if (cmbBox.SelectedIndex != -1)
            {
                int row = dgAntigenTyping.CurrentCell.RowNumber;
                int col = dgAntigenTyping.CurrentCell.ColumnNumber;

                // Single quotes in the lot are doubled for the filter expression. The first
                // matching reagent row is used.
                DataRow drLotNumber = _dtReagents.Select("LotNumber='" + cmbBox.SelectedItem.ToString().Replace("'", "''") + "'")[0];

                // Choosing the lot the row already has changes nothing.
                if (_dtAGT.Rows[row]["LotNumber"].ToString().Trim() != drLotNumber["LotNumber"].ToString().Trim())
                {
                    // Both checks run only for tables that do not have exactly one row. A refused
                    // lot blanks the combo text.
                    if (CheckForExpiredAntisera(drLotNumber) && CheckForSatisfactoryReagent(drLotNumber) == true)
                    {
                        _dtAGT.Rows[row]["LotNumber"] = drLotNumber["LotNumber"];
                        _dtAGT.Rows[row]["ExpirationDate"] = drLotNumber["LotExpirationDate"];
                        _dtAGT.Rows[row]["Manufacturer"] = drLotNumber["ReagentManufacturerName"];
                        _dtAGT.Rows[row]["ReagentGuid"] = drLotNumber["ReagentGuid"];

                        if (_dtAGT.Rows[row]["TestType"].ToString() == "Patient")
                        {
                            // For a Patient row, rack results for the new reagent decide the
                            // control rows. No results with one row adds POS and NEG. Results with
                            // three rows removes them.
                            DataTable dt = RackTest.GetReagentTestResult(this.DivisionCode, (Guid)_dtAGT.Rows[row]["ReagentGuid"], this.TestingDateTime, Convert.ToChar(this.ReactivityPhase.ToString()));
                            if (dt.Rows.Count == 0 && _dtAGT.Rows.Count == 1)
                                AddRemoveQCRowsToDataGrid(true);
                            else if (dt.Rows.Count > 0 && _dtAGT.Rows.Count == 3)
                                AddRemoveQCRowsToDataGrid(false);
                        }
                        
                        // Moves the cursor off the lot cell; CurrentCellChanged then decides where
                        // it lands.
                        dgAntigenTyping.SetCurrentCell(row, 1);
                    }
                    else
                    {
                        cmbBox.Text = string.Empty;
                        dgAntigenTyping.SetCurrentCell(row, 1);
                    }
                }

            }

        } //cmbBox_SelectedIndexChanged


        void cmbBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Typed text that matches no listed lot keeps focus in the combo; empty text may
            // leave.
            if (cmbBox.SelectedIndex == -1 && cmbBox.Text.Trim() != string.Empty)
            {
                e.Cancel = true;
            }
        } //cmbBox_Validating

        void cmbBoxComment_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stores the comment text only while the Comment cell is current. Typed text and
            // canned text are both accepted.
            int row = dgAntigenTyping.CurrentCell.RowNumber;
            int col = dgAntigenTyping.CurrentCell.ColumnNumber;

            if (col == 10)
            {
                _dtAGT.Rows[row]["Comment"] = cmbBoxComment.Text;
            }
        } //cmbBoxComment_Validating


        /// <summary>
        /// Invoked when the user clicks the eraser button
        /// </summary>
        void btnClear_Click(object sender, EventArgs e)
        {
            // The clear button's click event calls this method.
            ClearGrid();
        } //btnClear_Click

        /// <summary>
        /// Clear all the grid fields.
        /// </summary>
        public void ClearGrid()
        {
            //check for empty grid first
            if (IsGridEmpty())
                return;

            // The active tab's test decides which clearing path runs. An empty grid returns at
            // once, before any dialog is shown.
            renrelio.vbecs.BOL.OrderedTest ot = (renrelio.vbecs.BOL.OrderedTest)tabControl1.TabPages[_activeAntisera].Tag;
            if (ot.OrderableTestId != 11 && ot.OrderableTestId != 61)
            {
                // A task ready for interpretation needs an override comment. OK writes an ET029
                // exception, inactivates the stored results with ClearRack, clears every column
                // and removes control rows. Cancel changes nothing.
                if (ot.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.ReadyForInterpretation))
                {
                    DlgOverrideComment dlgOverrideComment = new DlgOverrideComment("Inactivate test results", "Do you want to inactivate test results for this task?", "PT");
                    if (dlgOverrideComment.ShowDialog(this.FindForm()) == DialogResult.OK)
                    {
                        ExceptionReport er = new renrelio.vbecs.BOL.ExceptionReport(ExceptionType.ET029_TestResultsInactivatedbyUser, dlgOverrideComment.Comment, LogonUser.LogonUserName);
                        er.GenerateExceptionPatientTestInactivated(ot, this._testingTech);
                        ot.InactivateTestResults(er, UpdateFunction.ClearRack);
                        this.ClearTestResults(true);
                        AddRemoveQCRowsToDataGrid(false);
                    }
                    else
                        return;
                }
                else
                {
                    // Otherwise a confirmation clears only the saved columns and removes control
                    // rows.
                    if (GuiMessenger.ShowMessageBox(StrRes.ConfMsg.UC056.ClearTestResults()) == DialogResult.Yes)
                    {
                        this.ClearTestResults(false);
                        AddRemoveQCRowsToDataGrid(false);
                    }
                    else
                        return;
                }
            }
            else
                if (ot.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.ReadyForInterpretation))
                {
                    DlgOverrideComment dlgOverrideComment = new DlgOverrideComment("Inactivate test results", "Do you want to inactivate test results for this task?", "PT");
                    if (dlgOverrideComment.ShowDialog(this.FindForm()) == DialogResult.OK)
                    {
                        ExceptionReport er = new renrelio.vbecs.BOL.ExceptionReport(ExceptionType.ET029_TestResultsInactivatedbyUser, dlgOverrideComment.Comment, LogonUser.LogonUserName);
                        er.GenerateExceptionPatientTestInactivated(ot, this._testingTech);
                        ot.InactivateTestResults(er, UpdateFunction.ClearRack);
                        this.ClearTestResults(true);
                    }
                    else
                        return;
                }
                else
                {
                    if (GuiMessenger.ShowMessageBox(StrRes.ConfMsg.UC056.ClearTestResults()) == DialogResult.Yes)
                        this.ClearTestResults(false);
                    else
                        return;
                }

            // After clearing, row 0 takes the order's current row version and subscribers are told
            // which reagent type to offer again.
            _dtAGT.Rows[0]["OrderedTestRowVersion"] = this.ActiveOrder.RowVersion;
            this.OnTabActivated((int)_dtAGT.Rows[0]["ReagentTypeId"], _dtAGT.Rows[0]["ReagentTypeName"].ToString());
        }

        /// <summary>
        /// Check to see if the grid is missing data.
        /// </summary>
        /// <returns></returns>
        public bool IsGridEmpty()
        {
            // An unbound grid counts as empty. Otherwise any non-blank lot, vial, reaction, Interp
            // or Comment in any row makes it non-empty.
            if (dgAntigenTyping.DataSource == null)
                return true;

            foreach (DataRow dr in _dtAGT.Rows)
            {
                // LotNumber needs no DBNull check because DBNull converts to an empty string.
                if (dr["LotNumber"].ToString().Trim() != string.Empty)
                    return false;
                if (!dr.IsNull("VialId") && dr["VialId"].ToString().Trim() != string.Empty)
                    return false;
                if (!dr.IsNull("IS") && dr["IS"].ToString().Trim() != string.Empty)
                    return false;
                if (!dr.IsNull("RT") && dr["RT"].ToString().Trim() != string.Empty)
                    return false;
                if (!dr.IsNull("37") && dr["37"].ToString().Trim() != string.Empty)
                    return false;
                if (!dr.IsNull("AHG") && dr["AHG"].ToString().Trim() != string.Empty)
                    return false;
                if (!dr.IsNull("CC") && dr["CC"].ToString().Trim() != string.Empty)
                    return false;
                if (!dr.IsNull("Interp") && dr["Interp"].ToString().Trim() != string.Empty)
                    return false;
                if (!dr.IsNull("Comment") && dr["Comment"].ToString().Trim() != string.Empty)
                    return false;
            }
            return true;
        }//IsGridEmpty()

        /// <summary>
        /// Invoked when the user clicks another tab 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pageAntisera_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored when no tables exist. Otherwise the selected tab's index becomes
            // _activeAntisera and its table is bound.
            if (DataSourceTables.Count == 0)
                return;

            if (((System.Windows.Forms.TabControl)sender).SelectedTab == null)
                _activeAntisera = 0;
            else
            {
                _activeAntisera = tabControl1.TabPages.IndexOf(((System.Windows.Forms.TabControl)sender).SelectedTab);
                tabControl1.SelectedIndex = _activeAntisera;
            }

            ActivateAntisera();
        }

        /// <summary>
        /// Handle the right click event of the datagrid textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dcTextKeyTrapCol_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click shows the panel's ContextMenu only when the active table has rows.
            if (e.Button == MouseButtons.Right && _dtAGT.Rows.Count > 0)
                this.ContextMenu.Show(this, new Point(e.X, e.Y));
        }

        private void dgAntigenTyping_Enter(object sender, EventArgs e)
        {
            // Entering the grid always starts at row 0's lot column; CurrentCellChanged then moves
            // on to the first editable cell.
            dgAntigenTyping.SetCurrentCell(0, 2);
        }

        private void dgAntigenTyping_Leave(object sender, EventArgs e)
        {
            // Indicators are recomputed when focus leaves, so edits not yet committed through the
            // key handler are reflected.
            for (int i = 0; i < _dtAGT.Rows.Count; i++)
                UpdateIndicator(i);
        }

        /// <summary>
        /// Handle the LostFocus event for the datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgAntigenTyping_LostFocus(object sender, EventArgs e)
        {
            //Handle the event when the selection field in the Antigen Typing grid loses focus
            if (e.GetType().FullName == typeof(VbecsGridEventArgs).FullName && ((VbecsGridEventArgs)(object)e).TabKeyPressed)
                this.SelectNextControl(dgAntigenTyping, true, true, false, false);
        }

        /// <summary>
        /// Checks to see if the reagent has expired
        /// </summary>
        /// <returns></returns>
        private bool CheckForExpiredAntisera(DataRow drLotNumber)
        {
            // Returns false when the user refuses the lot. It runs only when the table does not
            // have exactly one row. A lot with no expiration date counts as never expiring.
            DateTime lotExpDate;
            DialogResult result = DialogResult.Yes;
            int row = dgAntigenTyping.CurrentCell.RowNumber;

            DateTime databaseDateTime = renrelio.vbecs.BOL.VBECSDateTime.GetDivisionCurrentDateTime();

            if (_dtAGT.Rows.Count != 1) // not QC section
            {
                if (!drLotNumber.IsNull("LotExpirationDate"))
                    lotExpDate = Convert.ToDateTime(drLotNumber["LotExpirationDate"]);
                else
                    lotExpDate = DateTime.MaxValue;

                if (lotExpDate >= databaseDateTime)
                {
                    // Less than one whole day left gives a warning. For example, 20 hours left
                    // gives Days = 0, and the user must confirm.
                    if ((lotExpDate - databaseDateTime).Days < 1)
                    {
                        string warning = "Antisera will expire at ";
                        warning += renrelio.vbecs.Common.VBECSDateTime.FormatDateTimeString(lotExpDate);
                        warning += ". ";
                        warning += "Continue to use?";
                        result = MessageBox.Show(warning, StrRes.ValidMsg.UC041.AntiseraExpire().ResString, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result != DialogResult.Yes)
                            return false;
                    }
                    // A lot that has not expired clears any earlier expired-reagent exception on
                    // the row.
                    _dtAGT.Rows[row]["ReagentExpiredException"] = DBNull.Value;
                }
                else
                {
                    // An expired lot needs an override comment. OK stores an ET022 exception on
                    // the row; Cancel refuses the lot.
                    DlgOverrideComment dlgOverrideComment = new DlgOverrideComment("Expired Antiserum", StrRes.Tooltips.UC041.ExpiredAntiserum(drLotNumber["ReagentTypeName"].ToString()).ResString, "PT");
                    result = dlgOverrideComment.ShowDialog(this.FindForm());
                    if (result != DialogResult.OK)
                        return false;

                    renrelio.vbecs.BOL.ExceptionReport er = new renrelio.vbecs.BOL.ExceptionReport(ExceptionType.ET022_ExpiredAntiserumEntered, dlgOverrideComment.Comment, LogonUser.LogonUserName);
                    er.GenerateExceptionQC((Guid)drLotNumber["ReagentGuid"], Guid.Empty, Guid.Empty, (Guid)_dtAGT.Rows[row]["PatientGuid"], string.Empty, string.Empty, string.Empty, this.TestingTech);
                    _dtAGT.Rows[row]["ReagentExpiredException"] = er;
                }
            }
            return true;
        }

        /// <summary>
        /// Refuses a lot whose InspectionIndicator is false. This check is also skipped for
        /// single-row tables.
        /// </summary>
        private bool CheckForSatisfactoryReagent(DataRow drLotNumber)
        {
            if (_dtAGT.Rows.Count != 1)
            {
                if ((bool)drLotNumber["InspectionIndicator"] == false) // if item is not satisfactory then don't let it be used
                {
                    string satError = "Reagent (";
                    satError += drLotNumber["ReagentManufacturerName"].ToString();
                    satError += " ";
                    satError += drLotNumber["LotNumber"].ToString();
                    satError += " ";
                    satError += drLotNumber["LotExpirationDate"].ToString();
                    satError += ") was recorded as Unsatisfactory during shipment receipt. You are not allowed to use this reagent.";
                    MessageBox.Show(satError, StrRes.ValidMsg.UC041.AntigenTypingWeakD().ResString, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }
        #region dgAntigenTyping_SizeChanged 

        /// <summary>
        /// Updates the width of the Comment column
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgAntigenTyping_SizeChanged(object sender, EventArgs e)
        {
            // Sets the Comment column to the grid width minus the ten other visible columns and 7.
            // For example, a 560-wide grid with widths 20, 45, 100, 50, 30 five times and 50
            // leaves 560 − 422 = 138.
            if (dgAntigenTyping.TableStyles.Count > 0)
            {
                DataGridTableStyle gridStyle = dgAntigenTyping.TableStyles[0];
                DataGridColumnStyle cmbBoxCommentStyle = gridStyle.GridColumnStyles["Comment"];
                if (cmbBoxCommentStyle != null)
                    cmbBoxCommentStyle.Width = dgAntigenTyping.Width - (gridStyle.GridColumnStyles["Indicator"].Width +
                                                                        gridStyle.GridColumnStyles["TestType"].Width +
                                                                        gridStyle.GridColumnStyles["LotNumber"].Width + 
                                                                        gridStyle.GridColumnStyles["VialId"].Width +
                                                                        gridStyle.GridColumnStyles["IS"].Width +
                                                                        gridStyle.GridColumnStyles["RT"].Width + 
                                                                        gridStyle.GridColumnStyles["37"].Width +
                                                                        gridStyle.GridColumnStyles["AHG"].Width + 
                                                                        gridStyle.GridColumnStyles["CC"].Width +
                                                                        gridStyle.GridColumnStyles["Interp"].Width + 7);

                // The comment combo is resized to match the column it sits in.
                cmbBoxComment.Width = gridStyle.GridColumnStyles["Comment"].Width;
            }
        }
        #endregion
    }
}
