/*
 * Implements a panel that hosts a one-row data grid where ABO/Rh reaction grades and the entered
 * ABO and Rh interpretations are recorded for one ordered test. CreateAboRHTable builds the
 * backing table and uses per-column Save flags to decide which cells are open for entry.
 * SetDataSource binds that table and keeps its first row in _drABORh; from then on, key presses,
 * text edits and cell moves write into that row and call UpdateIndicator. UpdateIndicator derives
 * a system ABO and Rh from the reactions through InterpretABO and InterpretRh, compares them with
 * the entered and earlier interpretations, and sets the Indicator column to empty, E, W or V.
 * Where needed it opens override-comment dialogs and attaches exception reports to the row.
 * Callers then use IsGridEmpty and IsReadyToSave, and ClearGrid or ClearTestResults to blank or
 * inactivate results. DivisionCode must be assigned before the table is created, because most
 * methods branch on the division's service type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;

using renrelio.vbecs.BOL;
using renrelio.vbecs.Common;




namespace renrelio.vbecs.GUI.controls
{
    /// <summary>
    /// Grid control used to enter and interpret patient ABO/Rh test results.
    /// </summary>
    public class DataGridAboRH : Panel
    {

        #region Events

        /// <summary>
        /// Raised by OnCellChanged after each accepted edit and after every current-cell change.
        /// The sender is the inner grid, not this panel.
        /// </summary>
        public event CellChangedEventHandler CellChanged = null;
        /// <summary>
        /// Raised on key presses, cell changes and clear-button clicks. It is also attached to each
        /// override dialog's RefreshParentLockTimeEvent, so dialog activity reaches the same
        /// subscribers.
        /// </summary>
        public event System.EventHandler UserActivity;
        /// <summary>
        /// Carries the ordered test's row version after ClearGrid has run. It is raised only for
        /// orderable test id 7.
        /// </summary>
        public event RowVersionChangedEventHandler RowVersionChanged = null;

        /// <summary>
        /// Raises UserActivity with empty arguments. The null check stops an event with no
        /// subscribers from throwing.
        /// </summary>
        protected void OnUserActivity()
        {
            if (UserActivity != null)
                UserActivity(this, EventArgs.Empty);
        }

         /// <summary>
         /// Stays Guid.Empty until a caller assigns ParentFormGuid. The getter treats Guid.Empty as
         /// "not set".
         /// </summary>
         private Guid _parentFormGuid = Guid.Empty;

        /// <summary>
        /// Gets the parent form GUID.
        /// </summary>
        /// <value>The parent form GUID.</value>
        public Guid ParentFormGuid
        {
            get
            {
                // Reading the property before a non-empty value has been assigned throws
                // BusinessObjectException instead of returning an empty Guid, so any caller must
                // set it first.
                if (_parentFormGuid == Guid.Empty)
                {
                    throw new BusinessObjectException("Locking Requirement missing -- ParentFormGuid not set.");
                }
                return _parentFormGuid;
            }
            set
            {
                _parentFormGuid = value;
            }
        } 

        #endregion Events

        #region Fields

        /// <summary>
        /// hash table for 'Result Code Lookup' to 'Result Code'
        /// </summary>
        private Hashtable resultLookup;

        /// <summary>
        /// Holds the table style built in AddCustomDataTableStyle. Its MappingName must equal the
        /// DataTable name "ABORh", or the grid will not apply the column layout.
        /// </summary>
        private DataGridTableStyle _dgTableStyle;
        /// <summary>
        /// Used as a scratch reference while the comment columns and hidden columns are built.
        /// After setup it only points at the last column that was added.
        /// </summary>
        private DataGridTextBoxColumn _dcTextBox;
        /// <summary>
        /// Used as a scratch reference in the same way for the key-trapping columns: the Indicator
        /// column and entry columns 1 through 9.
        /// </summary>
        private DataGridKeyTrapTextBoxColumn _dcTextKeyTrapCol;
        private VbecsDataGrid dgABORh;
        private Button btnClear;
        private ToolTip toolTip1;
        private IContainer components;
        /// <summary>
        /// The division.
        /// </summary>
        private Division _division;
        /// <summary>
        /// The single data row that almost every member reads or writes. It stays null until
        /// SetDataSource receives a table with rows. Only ClearTestResults and the mouse handler
        /// check it for null; every other member assumes SetDataSource has already bound a row.
        /// </summary>
        private DataRow _drABORh = null;
        /// <summary>
        /// The valid entries.
        /// </summary>
        private string _validEntries = null;
        /// <summary>
        /// Set by CreateAboRHTable or by the OrderedTest property. It supplies the test to the
        /// override dialogs, the exception reports, the emergency-issue lookups, inactivation and
        /// the row-version copy in ClearGrid.
        /// </summary>
        private OrderedTest _orderedTest = null;
        /// <summary>
        /// Canned-comment box placed inside the ABO comment column's editing text box. Its text is
        /// copied into the row only when the box raises Validating.
        /// </summary>
        private ComboBoxLookup cmbBoxAboComment;
        private ComboBoxLookup cmbBoxRhComment;
        /// <summary>
        /// The testing tech.
        /// </summary>
        private string _testingTech;
        /// <summary>
        /// The testing date.
        /// </summary>
        private DateTime _testingDate;
        /// <summary>
        /// True when the daily QC reagent list contains the first ReagentTypeId that DivisionCode
        /// checks. ClearTestResults reads it to decide whether ControlD becomes empty and editable
        /// again or is set to null.
        /// </summary>
        private bool _performDControl;
        /// <summary>
        /// Works the same way for the AntiAB column, using the second ReagentTypeId that
        /// DivisionCode checks.
        /// </summary>
        private bool _performAntiAB;
        /// <summary>
        /// Set to the Correct status code by CreateAboRHTable under the conditions described there.
        /// IsGridEmpty, IsReadyToSave, ClearTestResults and the current-cell handler then apply the
        /// full reaction-grid rules, as they do for service-type divisions. Nothing in this class
        /// resets the field afterwards.
        /// </summary>
        private char _testStatusCode;
        /// <summary>
        /// The user role.
        /// </summary>
        private UserRoleType _userRole;

        /// <summary>
        /// Public flag that is switched on when a populated table is bound. It is switched off for
        /// an empty table, or when both saved interpretations are present. Nothing in this class
        /// reads it.
        /// </summary>
        public bool enableInvalidation = false;
        /// <summary>
        /// Re-entrancy guard. It is set while a handler writes to the text box or the table, so
        /// that the TextChanged handler returns at once instead of validating the same text a
        /// second time.
        /// </summary>
        private bool _keyPressEventHandled = false;

        #endregion Fields

        #region Construction and Disposal

        /// <summary>
        /// InitializeComponent must run first, because InitializeGrid attaches handlers to the grid
        /// that InitializeComponent creates.
        /// </summary>
        public DataGridAboRH()
        {
            InitializeComponent();
            InitializeGrid();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: components owns the tooltip, and it is released only on
            // an explicit dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Construction and Disposal

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DataGridAboRH));
            this.dgABORh = new renrelio.vbecs.GUI.controls.VbecsDataGrid();
            this.btnClear = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmbBoxAboComment = new ComboBoxLookup();
            this.cmbBoxRhComment = new ComboBoxLookup();
            ((System.ComponentModel.ISupportInitialize)(this.dgABORh)).BeginInit();
            this.SuspendLayout();
            // 
            // dgABORh
            // 
            this.dgABORh.AllowSorting = false;
            this.dgABORh.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.dgABORh.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgABORh.CaptionText = "Patient ABO/Rh (ABORH)";
            this.dgABORh.CaptionVisible = false;
            this.dgABORh.DataMember = "";
            this.dgABORh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgABORh.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgABORh.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgABORh.Name = "dgABORh";
            this.dgABORh.RowHeadersVisible = false;
            this.dgABORh.Size = new System.Drawing.Size(492, 96);
            this.dgABORh.TabIndex = 42;
            this.dgABORh.ToolTipColumn = -1;
            this.dgABORh.CurrentCellChanged += new System.EventHandler(this.dgABORh_CurrentCellChanged);

            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Image = (System.Drawing.Image)(resources.GetObject("btnClear.Image"));
            this.btnClear.Location = new System.Drawing.Point(470, 1);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(20, 20);
            this.btnClear.TabIndex = 43;
            this.toolTip1.SetToolTip(this.btnClear, renrelio.vbecs.Common.StrRes.Tooltips.Common.ClearResults().ResString);
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // cmbBoxAboComment
            // 
            this.cmbBoxAboComment.MaxLength = 255;
            this.cmbBoxAboComment.Name = "cmbBoxAboComment";
            this.cmbBoxAboComment.TabIndex = 0;
            this.cmbBoxAboComment.Width = 108;
            this.cmbBoxAboComment.Validating += new System.ComponentModel.CancelEventHandler(this.cmbBoxAboComment_Validating);
            // 
            // cmbBoxRhComment
            // 
            this.cmbBoxRhComment.MaxLength = 255;
            this.cmbBoxRhComment.Name = "cmbBoxRhComment";
            this.cmbBoxRhComment.TabIndex = 0;
            this.cmbBoxRhComment.Width = 103;
            this.cmbBoxRhComment.Validating += new System.ComponentModel.CancelEventHandler(this.cmbBoxRhComment_Validating);

            // 
            // DataGridAboRH
            // 
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.dgABORh);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DataGridAboRH";
            this.Size = new System.Drawing.Size(492, 96);
            ((System.ComponentModel.ISupportInitialize)(this.dgABORh)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Wires the runtime grid events and builds the lookup table and the table style. It runs
        /// once, from the constructor.
        /// </summary>
        private void InitializeGrid()
        {
            // The caption is shown at run time even though the designer turns it off.
            dgABORh.CaptionVisible = true;
            // Entering the grid jumps to the first reaction column. Leaving it re-evaluates the
            // indicator. Losing focus can pass focus on after a Tab key press.
            dgABORh.Enter += new System.EventHandler(this.dgABORh_Enter);
            dgABORh.Leave += new System.EventHandler(this.dgABORh_Leave);
            dgABORh.LostFocus += new System.EventHandler(this.dgABORh_LostFocus);
            dgABORh.SizeChanged += new System.EventHandler(this.dgABORh_SizeChanged);
            // The grid's own NextCell event goes to FindNextCell, the same stepping logic the key
            // handler uses after a valid entry.
            dgABORh.NextCell += new NextCellEventHandler(FindNextCell);
            // The lookup table must exist before any entry reaches InterpretABO or InterpretRh,
            // because both index it directly. The table style is built afterwards and attached to
            // the grid.
            InitializeLookup();
            AddCustomDataTableStyle();
            // Starts with no write in progress, so the first TextChanged is validated normally.
            _keyPressEventHandled = false;

        }

        /// <summary>
        /// Gets the division code.
        /// </summary>
        /// <value>The division code.</value>
        public string DivisionCode
        {
            get
            {
                // Reads _division. That field is null until the setter has run with a non-null
                // value, so reading this property before then fails.
                return _division.DivisionCode;
            }
            set
            {
                // A null value is ignored, which leaves any earlier division and both reagent
                // flags unchanged.
                if (value != null)
                {
                    _division = new Division(value);
                    // Only service-type divisions look up the daily QC reagents. Every other
                    // division has both optional reagents switched off.
                    if (_division.ServiceTypeIndicator)
                    {
                        // The reagent query uses the logged-on user's division code, not the code
                        // that was just assigned.
                        DataTable dtDailyQCReagentTypes = BOL.ReagentType.GetDailyQCReagentTypes(LogonUser.LogonUserDivisionCode);
                        // Select returns the matching rows. Any match means that reagent type id
                        // is on the daily QC list, and the corresponding flag is set.
                        if (dtDailyQCReagentTypes.Select("ReagentTypeId = " + 53).Length > 0) { _performDControl = true; }
                        else { _performDControl = false; }
                        if (dtDailyQCReagentTypes.Select("ReagentTypeId = " + 49).Length > 0) { _performAntiAB = true; }
                        else { _performAntiAB = false; }
                    }
                    else
                    {
                        _performDControl = false;
                        _performAntiAB = false;
                    }
                } // end if
            } // end set
        } // end prop

        /// <summary>
        /// Gets the valid entries.
        /// </summary>
        /// <value>The valid entries.</value>
        public string ValidEntries
        {
            get
            {
                // Text built by SetValidEntries for the current column. It is null until the first
                // current-cell change calls SetValidEntries.
                return _validEntries;
            }
        } // end prop

        /// <summary>
        /// Gets or sets the ordered test.
        /// </summary>
        /// <value>The ordered test.</value>
        public OrderedTest OrderedTest
        {
            set
            {
                _orderedTest = value;
            }
            get
            {
                return _orderedTest;
            }
        }

        /// <summary>
        /// Gets or sets the testing tech.
        /// </summary>
        /// <value>The testing tech.</value>
        public string TestingTech
        {
            set
            {
                _testingTech = value;
            }
            get
            {
                return _testingTech;
            }
        } // end prop

        /// <summary>
        /// Gets or sets the testing date.
        /// </summary>
        /// <value>The testing date.</value>
        public DateTime TestingDate
        {
            set
            {
                _testingDate = value;
            }
            get
            {
                return _testingDate;
            }
        } // end prop

        public string RackName
        {
            get
            {
                // Requires a bound row. A null RackGuid, which CreateAboRHTable leaves when it is
                // given Guid.Empty, returns an empty string without loading any rack.
                if (!_drABORh.IsNull("RackGuid"))
                {
                    // A Rack is constructed from the stored guid on every read; the result is not
                    // cached.
                    Rack rk = new Rack((Guid)_drABORh["RackGuid"]);
                    return rk.RackName;
                }
                else
                {
                    return string.Empty;
                }
            } // end get
        } // end prop

        /// <summary>
        /// Gets or sets the user role.
        /// </summary>
        /// <value>The user role.</value>
        public UserRoleType UserRole
        {
            set
            {
                _userRole = value;
            }
            get
            {
                return _userRole;
            }
        } // end prop

        public byte[] RowVersionOrderedTest
        {

            set
            {
                // The new row version is written both into the row and onto the OrderedTest
                // object, so later saves and the row agree.
                _drABORh["OrderedTestRowVersion"] = value;
                OrderedTest.RowVersion = value;
                // Only when no locked column holds a value does the setter drop every per-result
                // guid and row version. While saved results are present, those identifiers are
                // kept.
                if (!IsGridPartiallyCompleted())
                {
                    _drABORh["AntiAGuid"] = DBNull.Value;
                    _drABORh["AntiBGuid"] = DBNull.Value;
                    _drABORh["AntiABGuid"] = DBNull.Value;
                    _drABORh["A1CellsGuid"] = DBNull.Value;
                    _drABORh["BCellsGuid"] = DBNull.Value;
                    _drABORh["AntiDGuid"] = DBNull.Value;
                    _drABORh["ControlDGuid"] = DBNull.Value;
                    _drABORh["AboInterpGuid"] = DBNull.Value;
                    _drABORh["RhInterpGuid"] = DBNull.Value;
                    _drABORh["AntiARowVersion"] = DBNull.Value;
                    _drABORh["AntiBRowVersion"] = DBNull.Value;
                    _drABORh["AntiABRowVersion"] = DBNull.Value;
                    _drABORh["A1CellsRowVersion"] = DBNull.Value;
                    _drABORh["BCellsRowVersion"] = DBNull.Value;
                    _drABORh["AntiDRowVersion"] = DBNull.Value;
                    _drABORh["ControlDRowVersion"] = DBNull.Value;
                    _drABORh["AboInterpRowVersion"] = DBNull.Value;
                    _drABORh["RhInterpRowVersion"] = DBNull.Value;
                }
            } // end set
        } // end prop


        /// <summary>
        /// Handles Cell Changed events.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCellChanged(EventArgs e)
        {
            // Handlers receive the inner VbecsDataGrid as the sender, so any handler that casts
            // the sender must expect that type rather than this panel.
            if (CellChanged != null)
            {
                CellChanged(this.dgABORh, e);

            }
            // Every cell change also counts as user activity, so CellChanged subscribers and
            // UserActivity subscribers fire together.
            OnUserActivity();
        }

        /// <summary>Initialize the hash table for 'Result Code Lookup' to 'Result Code'.</summary>
        /// <remarks>
        /// Maps each entered reaction to P (positive), N (negative) or X (not tested),
        /// which is used to interpret ABO and Rh.
        /// </remarks>
        private void InitializeLookup()
        {
            //INITIALIZE HASHTABLE
            resultLookup = new Hashtable();
            // Blank text maps to X, the not-tested code. Because DBNull.ToString is also empty, a
            // null cell is looked up safely and is never a missing key.
            resultLookup.Add("", "X");
            resultLookup.Add("X", "X");
            // H, W, F and M, and the grades 1 to 4, all count as positive. SetValidEntries lists
            // these as hemolysis, weak, mixed field, microscopic and 1+ to 4+.
            resultLookup.Add("H", "P");
            resultLookup.Add("W", "P");
            resultLookup.Add("F", "P");
            resultLookup.Add("M", "P");
            resultLookup.Add("1", "P");
            resultLookup.Add("2", "P");
            resultLookup.Add("3", "P");
            resultLookup.Add("4", "P");
            resultLookup.Add("P", "P");
            // R and 0 count as negative, and P and N map to themselves. All keys are upper case,
            // which matches the upper-casing done in the key-press handler.
            resultLookup.Add("R", "N");
            resultLookup.Add("0", "N");
            resultLookup.Add("N", "N");
        }

        /// <summary>Create a <c>DataTable</c> to store the ABO/Rh testing results.</summary>
        ///<param name="test">The result of this test is the entered interpretation.</param>
        ///<param name="rackGuid">Requires <c>Rack</c> to be on this <c>DataTable</c>.</param>
        ///<param name="previousABO">A previously interpreted ABO.</param>
        ///<param name="previousRh">A previously interpreted Rh.</param>
        ///<returns>A <c>DataTable</c> to store this GUIs agglutination statistics.</returns>
        /// <remarks>
        /// A copy of the ABO/Rh Testing <c>OrderedTest</c> and <c>PatientSpecimen</c>
        /// <c>Guids</c> are stored in this <c>DataTable</c>. Results are stored in the
        /// <c>DataTable</c> and saved and updated individually.
        /// </remarks>
        public DataTable CreateAboRHTable(OrderedTest test, Guid rackGuid, string previousABO, string previousRh)
        {
            // Both flags default to true and are changed only for service-type divisions. They
            // decide whether AntiAB and ControlD start as editable empty text or as locked nulls.
            bool dControlorABConColumn = true;
            bool repeatABorAntiR0Column = true;
            // Despite its name, this flag records whether the task already has a result named "ABO
            // Interp".
            bool rHResultExists = false;

            // The field is replaced before anything reads OrderedTest, so the OrderedTest
            // references below all refer to this test.
            _orderedTest = test;

            // The table name must stay "ABORh" to match the table style. Column order also
            // matters: the edit handlers index the row by grid column number 0 through 11, so the
            // first twelve columns must stay in grid order.
            DataTable dtABORh = new DataTable("ABORh");
            dtABORh.Columns.Add(new DataColumn("Indicator", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("AntiA", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("AntiB", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("AntiAB", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("A1Cells", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("BCells", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("AntiD", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("ControlD", typeof(string)));
            // This column is named AboInterp, while other code uses "ABOInterp". DataRow column
            // lookup falls back to a case-insensitive match, so both spellings reach this column.
            dtABORh.Columns.Add(new DataColumn("AboInterp", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("RhInterp", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("AboComment", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("RhComment", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("PatientGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("PatientSpecimenGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("OrderedTestGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("OrderableTestId"));
            dtABORh.Columns.Add(new DataColumn("InitialABO", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("InitialRh", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("SystemABO", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("SystemRh", typeof(string)));
            dtABORh.Columns.Add(new DataColumn("PartiallyCompleted", typeof(Boolean)));
            // Save columns: true marks a cell that is open for entry and will be saved. False
            // marks a locked cell, which either holds an already saved result or belongs to a
            // reagent that is not used (a null cell).
            dtABORh.Columns.Add(new DataColumn("AntiASave", typeof(Boolean)));
            dtABORh.Columns.Add(new DataColumn("AntiBSave", typeof(Boolean)));
            dtABORh.Columns.Add(new DataColumn("AntiABSave", typeof(Boolean)));
            dtABORh.Columns.Add(new DataColumn("A1CellsSave", typeof(Boolean)));
            dtABORh.Columns.Add(new DataColumn("BCellsSave", typeof(Boolean)));
            dtABORh.Columns.Add(new DataColumn("AntiDSave", typeof(Boolean)));
            dtABORh.Columns.Add(new DataColumn("ControlDSave", typeof(Boolean)));
            dtABORh.Columns.Add(new DataColumn("AboInterpSave", typeof(Boolean)));
            dtABORh.Columns.Add(new DataColumn("RhInterpSave", typeof(Boolean)));
            // Per-result guid and row version columns are not filled here. RowVersionOrderedTest
            // and ClearTestResults are the members in this class that clear them.
            dtABORh.Columns.Add(new DataColumn("AntiAGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("AntiBGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("AntiABGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("A1CellsGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("BCellsGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("AntiDGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("ControlDGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("AboInterpGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("RhInterpGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("AntiARowVersion", typeof(byte[])));
            dtABORh.Columns.Add(new DataColumn("AntiBRowVersion", typeof(byte[])));
            dtABORh.Columns.Add(new DataColumn("AntiABRowVersion", typeof(byte[])));
            dtABORh.Columns.Add(new DataColumn("A1CellsRowVersion", typeof(byte[])));
            dtABORh.Columns.Add(new DataColumn("BCellsRowVersion", typeof(byte[])));
            dtABORh.Columns.Add(new DataColumn("AntiDRowVersion", typeof(byte[])));
            dtABORh.Columns.Add(new DataColumn("ControlDRowVersion", typeof(byte[])));
            dtABORh.Columns.Add(new DataColumn("AboInterpRowVersion", typeof(byte[])));
            dtABORh.Columns.Add(new DataColumn("RhInterpRowVersion", typeof(byte[])));
            dtABORh.Columns.Add(new DataColumn("CannedCommentGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("CprsOrderNumber"));
            dtABORh.Columns.Add(new DataColumn("OrderedTestRowVersion", typeof(byte[])));
            // The exception-report columns stay null until UpdateIndicator attaches a report after
            // an override dialog. EmergencyIssueExceptions holds an ArrayList of reports, one per
            // unit.
            dtABORh.Columns.Add(new DataColumn("AboRhInconclusiveException", typeof(ExceptionReport)));
            dtABORh.Columns.Add(new DataColumn("AboRhDiscrepancyException", typeof(ExceptionReport)));
            dtABORh.Columns.Add(new DataColumn("RepeatAboRhDiscrepancyException", typeof(ExceptionReport)));
            dtABORh.Columns.Add(new DataColumn("EmergencyIssueExceptions", typeof(ArrayList)));
            dtABORh.Columns.Add(new DataColumn("CorrectedResultIndicator", typeof(Boolean)));
            dtABORh.Columns.Add(new DataColumn("RackGuid", typeof(Guid)));
            dtABORh.Columns.Add(new DataColumn("AboRhChangeIndicator", typeof(Boolean)));
            dtABORh.Columns.Add(new DataColumn("IndicatorMessage", typeof(string)));

            // In a service-type division, each optional column is kept when its reagent is on the
            // daily QC list or when the orderable test name contains "Repeat". Otherwise the
            // column starts as null.
            if (_division.ServiceTypeIndicator)
            {
                DataTable dtDailyQCReagentTypes = BOL.ReagentType.GetDailyQCReagentTypes(LogonUser.LogonUserDivisionCode);
                // Example: if the daily QC list lacks that reagent id and the test name has no
                // "Repeat", ControlD starts as null with ControlDSave false. InterpretRh then
                // ignores the control.
                if (dtDailyQCReagentTypes.Select("ReagentTypeId = " + 53).Length > 0 || OrderedTest.OrderableTest.IndexOf("Repeat") != -1) { dControlorABConColumn = true; }
                else { dControlorABConColumn = false; }
                if (dtDailyQCReagentTypes.Select("ReagentTypeId = " + 49).Length > 0 || OrderedTest.OrderableTest.IndexOf("Repeat") != -1) { repeatABorAntiR0Column = true; }
                else { repeatABorAntiR0Column = false; }
            }
            // Only one row is ever built. SetDataSource later keeps a reference to it as _drABORh.
            DataRow row = dtABORh.NewRow();
            // The cast assumes the ordered test is a PatientOrder.
            row["PatientGuid"] = ((PatientOrder)test).Patient.PatientGuid;
            row["PatientSpecimenGuid"] = test.Specimen.SpecimenGuid;
            row["OrderedTestGuid"] = test.OrderedTestGuid;
            row["OrderableTestId"] = test.OrderableTestId;
            row["OrderedTestRowVersion"] = test.RowVersion;
            row["Indicator"] = string.Empty;
            row["InitialABO"] = previousABO;
            row["InitialRh"] = previousRh;
            // Earlier results stored for this task decide whether the flag above is set.
            DataTable dtPreviousTest = OrderedTest.GetTestResultsForTask(test.OrderedTestGuid);
            // A LIKE pattern without wildcards matches only this exact test name. Any matching row
            // sets the flag.
            if (dtPreviousTest.Select("BloodTestName LIKE 'ABO Interp'").Length > 0) { rHResultExists = true; }

            // A Correct task, or a Corrected task that already has that result, puts the control
            // into Correct mode. Any other status leaves _testStatusCode as it was.
            if ((rHResultExists && test.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Corrected)) || test.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Correct))
            {
                // Set the status to correct here because we are altering results for accurate abo/rh.
                _testStatusCode = Utility.GetTaskStatusCodeFromEnum(TaskStatus.Correct);
            }

            // In Correct mode, with an earlier result present, all seven reaction cells start as
            // locked nulls. Only the two interpretations can then be entered again.
            if (_testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Correct) && rHResultExists == true)
            {
                row["AntiA"] = DBNull.Value;
                row["AntiB"] = DBNull.Value;
                row["AntiAB"] = DBNull.Value;
                row["A1Cells"] = DBNull.Value;
                row["BCells"] = DBNull.Value;
                row["AntiD"] = DBNull.Value;
                row["ControlD"] = DBNull.Value;
                row["AntiASave"] = false;
                row["AntiBSave"] = false;
                row["AntiABSave"] = false;
                row["A1CellsSave"] = false;
                row["BCellsSave"] = false;
                row["AntiDSave"] = false;
                row["ControlDSave"] = false;
            }
            else
            {
                // Service-type divisions get empty, editable reaction cells. Other divisions never
                // enter reactions and work with the interpretation columns alone.
                if (_division.ServiceTypeIndicator)
                {
                    row["AntiA"] = string.Empty;
                    row["AntiB"] = string.Empty;
                    // Example: with repeatABorAntiR0Column false, AntiAB starts as null with
                    // AntiABSave false. InterpretABO then leaves AntiAB out of its required set.
                    if (repeatABorAntiR0Column)
                    {
                        row["AntiAB"] = string.Empty;
                        row["AntiABSave"] = true;
                    }
                    else
                    {
                        row["AntiAB"] = DBNull.Value;


                        row["AntiABSave"] = false;
                    }
                    row["A1Cells"] = string.Empty;
                    row["BCells"] = string.Empty;
                    row["AntiD"] = string.Empty;
                    if (dControlorABConColumn)
                    {
                        row["ControlD"] = string.Empty;
                        row["ControlDSave"] = true;
                    }
                    else
                    {
                        row["ControlD"] = DBNull.Value;
                        row["ControlDSave"] = false;
                    }

                    row["AntiASave"] = true;
                    row["AntiBSave"] = true;
                    row["A1CellsSave"] = true;
                    row["BCellsSave"] = true;
                    row["AntiDSave"] = true;
                }
                else
                {
                    row["AntiA"] = DBNull.Value;
                    row["AntiB"] = DBNull.Value;
                    row["AntiAB"] = DBNull.Value;
                    row["A1Cells"] = DBNull.Value;
                    row["BCells"] = DBNull.Value;
                    row["AntiD"] = DBNull.Value;
                    row["ControlD"] = DBNull.Value;
                    row["AntiASave"] = false;
                    row["AntiBSave"] = false;
                    row["AntiABSave"] = false;
                    row["A1CellsSave"] = false;
                    row["BCellsSave"] = false;
                    row["AntiDSave"] = false;
                    row["ControlDSave"] = false;
                }
            }
            // Both interpretations always start empty and editable, whichever branch set up the
            // reactions.
            row["ABOInterp"] = string.Empty;
            row["RhInterp"] = string.Empty;
            row["AboInterpSave"] = true;
            row["RhInterpSave"] = true;
            row["AboComment"] = string.Empty;
            row["RhComment"] = string.Empty;
            // A new row counts as partially completed until UpdateIndicator sees both
            // interpretations resolved.
            row["PartiallyCompleted"] = true;
            row["CprsOrderNumber"] = test.CPRSOrderNumber;

            // Guid.Empty means no rack. The column is then left null, and RackName returns an
            // empty string.
            if (rackGuid != Guid.Empty)
            {
                row["RackGuid"] = rackGuid;
            }
            // CorrectedResultIndicator reflects the task's own status. It is independent of the
            // Correct-mode decision made above.
            if (test.TaskStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Corrected))
            {
                row["CorrectedResultIndicator"] = true;
            }
            else
            {
                row["CorrectedResultIndicator"] = false;
            }
            row["IndicatorMessage"] = string.Empty;
            dtABORh.Rows.Add(row);
            // The tooltip column is the last one, IndicatorMessage. With the 59 columns above,
            // that is index 58. IndicatorMessage must stay the last column added, or tooltips will
            // come from another column.
            dgABORh.ToolTipColumn = dtABORh.Columns.Count - 1;
            return dtABORh;
        }
        /// <summary>Set the ABO/Rh results <c>DataGrid</c> we just created.</summary>
        /// <remarks>
        /// Set the ABO/Rh results <c>DataGrid</c> we just created. Set the data source and take
        /// references to some columns we'll be working with.
        /// </remarks>
        public void SetDataSource(DataTable dt)
        {
            // An empty table is bound with its headers hidden and the clear button off. _drABORh
            // is left as it was.
            if (dt.Rows.Count == 0)
            {
                dgABORh.ColumnHeadersVisible = false;
                dgABORh.DataSource = dt.DefaultView;
                btnClear.Enabled = false;
                enableInvalidation = false;
            }
            else
            {
                btnClear.Enabled = true;
                enableInvalidation = true;
                dgABORh.ColumnHeadersVisible = true;
                // The table's default view becomes the data source. The casts below and in
                // IsGridEmpty and IsReadyToSave rely on the source being a DataView.
                dgABORh.DataSource = dt.DefaultView;
                // we will not be allowing the adding of rows using the UI
                ((DataView)dgABORh.DataSource).AllowNew = false;
                ((DataView)dgABORh.DataSource).AllowDelete = false;
                // Clears any comment selection left over from an earlier binding.
                cmbBoxAboComment.SelectedIndex = -1;
                cmbBoxRhComment.SelectedIndex = -1;
                // Take a reference to the data store.
                _drABORh = dt.Rows[0];
                // Computes the indicator once for the newly bound row. This needs DivisionCode to
                // have been set and the row's Save flags to be filled.
                UpdateIndicator();
            } // end else
        } // end method

        /// <summary>Enables or disables the entire grid for editing.</summary>
        public void SetGridStatus(bool status)
        {
            // Enables or disables the whole grid, not individual columns.
            dgABORh.Enabled = status;
        }

        /// <summary>Determines whether any already saved result is present in the grid.</summary>
        /// <returns>True if a result that is not editable has a value.</returns>
        private bool IsGridPartiallyCompleted()
        {
            // A column with Save false and a non-null value is a saved result. Locked null
            // columns, such as unused reagents, do not count. An empty string is not null, so it
            // would count.
            if (((!(bool)_drABORh["AntiASave"]) && !_drABORh.IsNull("AntiA"))
                || ((!(bool)_drABORh["AntiBSave"]) && !_drABORh.IsNull("AntiB"))
                || ((!(bool)_drABORh["AntiABSave"]) && !_drABORh.IsNull("AntiAB"))
                || ((!(bool)_drABORh["A1CellsSave"]) && !_drABORh.IsNull("A1Cells"))
                || ((!(bool)_drABORh["BCellsSave"]) && !_drABORh.IsNull("BCells"))
                || ((!(bool)_drABORh["AntiDSave"]) && !_drABORh.IsNull("AntiD"))
                || ((!(bool)_drABORh["ControlDSave"]) && !_drABORh.IsNull("ControlD"))
                || ((!(bool)_drABORh["AboInterpSave"]) && !_drABORh.IsNull("ABOInterp"))
                || ((!(bool)_drABORh["RhInterpSave"]) && !_drABORh.IsNull("RhInterp")))
            {
                return true;
            } // end if
            return false;
        } // end method


        /// <summary>Checks to see if there is any data in the grid.</summary>
        /// <returns>True if there is no data. False otherwise.</returns>
        /// <remarks> <para>Returns true when there is no data in the grid. No test
        /// results are found.</para></remarks>
        public bool IsGridEmpty()
        {
            // A table with no rows counts as empty, and _drABORh is not touched.
            if (((DataView)dgABORh.DataSource).Table.Rows.Count == 0)
            {
                return true;
            }
            // Full-grid mode (a service-type division, or Correct mode) checks reactions and
            // interpretations. Any other mode checks only the two interpretations.
            if (_division.ServiceTypeIndicator || _testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Correct))
            {
                // DBNull.ToString returns an empty string, so null cells count as blank in this
                // check.
                if (_drABORh["AntiA"].ToString() != string.Empty ||
                    _drABORh["AntiB"].ToString() != string.Empty ||
                    _drABORh["AntiAB"].ToString() != string.Empty ||
                    _drABORh["A1Cells"].ToString() != string.Empty ||
                    _drABORh["BCells"].ToString() != string.Empty ||
                    _drABORh["AntiD"].ToString() != string.Empty ||
                    _drABORh["ControlD"].ToString() != string.Empty ||
                    _drABORh["ABOInterp"].ToString() != string.Empty ||
                    _drABORh["RhInterp"].ToString() != string.Empty)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (_drABORh["ABOInterp"].ToString() != string.Empty ||
                    _drABORh["RhInterp"].ToString() != string.Empty)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            } // end else
        } // end method

        /// <summary>Determines whether the grid can be saved.</summary>
        /// <returns>
        /// <c>True</c> if the grid has no rows or its results are ready to be saved. <c>False</c>
        /// otherwise.
        /// </returns>
        public bool IsReadyToSave()
        {
            // A table with no rows counts as ready, so an empty grid never blocks a save.
            if (((DataView)dgABORh.DataSource).Table.Rows.Count == 0)
            {
                return true;
            }
            if (_division.ServiceTypeIndicator || _testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Correct))
            {
                // In full-grid mode, only an E indicator or a grid with no values blocks saving.
                // Any other indicator, including an empty one, passes once some value is present.
                if (_drABORh["Indicator"].ToString() == "E")
                {
                    return false;
                }
                else if (IsGridEmpty())
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Interpretation-only mode needs a conclusive V or a warning W. An empty indicator
                // or E fails.
                if (_drABORh["Indicator"].ToString() == "V" ||
                    _drABORh["Indicator"].ToString() == "W")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            } // end else
        } // end method




        /// <summary>Reset the <c>DataGrid</c> results back to unentered results.</summary>
        /// <remarks>
        /// <para>Called when the user wishes to clear or inactivate the test results</para></remarks>
        public void ClearTestResults(bool clearAll)
        {
            // Does nothing before SetDataSource has bound a row.
            if (_drABORh != null)
            {
                // Moves to the ABO comment column before rewriting the row. Every SetCurrentCell
                // raises CurrentCellChanged, which may show a comment box and recompute the
                // indicator.
                dgABORh.SetCurrentCell(0, 10);
                // Full-grid mode clears reactions and interpretations. Any other mode clears only
                // the interpretations.
                if (_division.ServiceTypeIndicator || _testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Correct))
                {
                    // Without clearAll, only editable cells (Save true) are cleared. With
                    // clearAll, locked cells are cleared as well, their guid and row version are
                    // dropped, and they are reopened for entry. A null cell stays null either way,
                    // so an unused column stays unused.
                    if ((bool)(_drABORh["AntiASave"]) || clearAll)
                    {
                        if (!_drABORh.IsNull("AntiA"))
                        {
                            _drABORh["AntiA"] = string.Empty;
                            if (clearAll)
                            {
                                _drABORh["AntiAGuid"] = DBNull.Value;
                                _drABORh["AntiARowVersion"] = DBNull.Value;
                                _drABORh["AntiASave"] = true;
                            }
                        }
                    }
                    if ((bool)(_drABORh["AntiBSave"]) || clearAll)
                    {
                        if (!_drABORh.IsNull("AntiB"))
                        {
                            _drABORh["AntiB"] = string.Empty;
                            if (clearAll)
                            {
                                _drABORh["AntiBGuid"] = DBNull.Value;
                                _drABORh["AntiBRowVersion"] = DBNull.Value;
                                _drABORh["AntiBSave"] = true;
                            }
                        }
                    }
                    // AntiAB follows _performAntiAB rather than its current value. With the
                    // reagent off, the cell becomes null and, on clearAll, locked. With it on, a
                    // non-null cell becomes empty and, on clearAll, editable.
                    if ((bool)(_drABORh["AntiABSave"]) || clearAll)
                    {
                        if (!_performAntiAB)
                        {
                            _drABORh["AntiAB"] = DBNull.Value;
                            if (clearAll)
                            {
                                _drABORh["AntiABGuid"] = DBNull.Value;
                                _drABORh["AntiABRowVersion"] = DBNull.Value;
                                _drABORh["AntiABSave"] = false;
                            }
                        }
                        else if (!_drABORh.IsNull("AntiAB"))
                        {
                            _drABORh["AntiAB"] = string.Empty;
                            if (clearAll)
                            {
                                _drABORh["AntiABGuid"] = DBNull.Value;
                                _drABORh["AntiABRowVersion"] = DBNull.Value;
                                _drABORh["AntiABSave"] = true;
                            }
                        }
                    }
                    if ((bool)(_drABORh["A1CellsSave"]) || clearAll)
                    {
                        if (!_drABORh.IsNull("A1Cells"))
                        {
                            _drABORh["A1Cells"] = string.Empty;
                            if (clearAll)
                            {
                                _drABORh["A1CellsGuid"] = DBNull.Value;
                                _drABORh["A1CellsRowVersion"] = DBNull.Value;
                                _drABORh["A1CellsSave"] = true;
                            }
                        }
                    }
                    if ((bool)(_drABORh["BCellsSave"]) || clearAll)
                    {
                        if (!_drABORh.IsNull("BCells"))
                        {
                            _drABORh["BCells"] = string.Empty;
                            if (clearAll)
                            {
                                _drABORh["BCellsGuid"] = DBNull.Value;
                                _drABORh["BCellsRowVersion"] = DBNull.Value;
                                _drABORh["BCellsSave"] = true;
                            }
                        }
                    }
                    if ((bool)(_drABORh["AntiDSave"]) || clearAll)
                    {
                        if (!_drABORh.IsNull("AntiD"))
                        {
                            _drABORh["AntiD"] = string.Empty;
                            if (clearAll)
                            {
                                _drABORh["AntiDGuid"] = DBNull.Value;
                                _drABORh["AntiDRowVersion"] = DBNull.Value;
                                _drABORh["AntiDSave"] = true;
                            }
                        }
                    }
                    // ControlD follows _performDControl in the same way AntiAB follows its reagent
                    // flag.
                    if ((bool)(_drABORh["ControlDSave"]) || clearAll)
                    {
                        if (!_performDControl)
                        {
                            _drABORh["ControlD"] = DBNull.Value;
                            if (clearAll)
                            {
                                _drABORh["ControlDGuid"] = DBNull.Value;
                                _drABORh["ControlDRowVersion"] = DBNull.Value;
                                _drABORh["ControlDSave"] = false;
                            }
                        }
                        else if (!_drABORh.IsNull("ControlD"))
                        {
                            _drABORh["ControlD"] = string.Empty;
                            if (clearAll)
                            {
                                _drABORh["ControlDGuid"] = DBNull.Value;
                                _drABORh["ControlDRowVersion"] = DBNull.Value;
                                _drABORh["ControlDSave"] = true;
                            }
                        }
                    }
                    if ((bool)(_drABORh["AboInterpSave"]) || clearAll)
                    {
                        if (!_drABORh.IsNull("ABOInterp"))
                        {
                            _drABORh["ABOInterp"] = string.Empty;
                            if (clearAll)
                            {
                                _drABORh["AboInterpGuid"] = DBNull.Value;
                                _drABORh["AboInterpRowVersion"] = DBNull.Value;
                                _drABORh["AboInterpSave"] = true;
                            }
                        }
                    }
                    if ((bool)(_drABORh["RhInterpSave"]) || clearAll)
                    {
                        if (!_drABORh.IsNull("RhInterp"))
                        {
                            _drABORh["RhInterp"] = string.Empty;
                            if (clearAll)
                            {
                                _drABORh["RhInterpGuid"] = DBNull.Value;
                                _drABORh["RhInterpRowVersion"] = DBNull.Value;
                                _drABORh["RhInterpSave"] = true;
                            }
                        }
                    }
                } // end if
                else
                {
                    // In interpretation-only mode, each interpretation is written as empty text
                    // even if it was null. On clearAll it is also reopened.
                    if ((bool)(_drABORh["AboInterpSave"]) || clearAll)
                    {
                        _drABORh["ABOInterp"] = string.Empty;
                        if (clearAll)
                        {
                            _drABORh["AboInterpGuid"] = DBNull.Value;
                            _drABORh["AboInterpRowVersion"] = DBNull.Value;
                            _drABORh["AboInterpSave"] = true;
                        }
                    }
                    if ((bool)(_drABORh["RhInterpSave"]) || clearAll)
                    {
                        _drABORh["RhInterp"] = string.Empty;
                        if (clearAll)
                        {
                            _drABORh["RhInterpGuid"] = DBNull.Value;
                            _drABORh["RhInterpRowVersion"] = DBNull.Value;
                            _drABORh["RhInterpSave"] = true;
                        }
                    }
                } // end else
                // Comments and every attached exception report are dropped. UpdateIndicator will
                // therefore prompt again for any discrepancy that new entries produce.
                _drABORh["AboComment"] = string.Empty;
                _drABORh["RhComment"] = string.Empty;
                // indicate that the test results are no longer exceptions. 
                _drABORh["AboRhInconclusiveException"] = DBNull.Value;
                _drABORh["AboRhDiscrepancyException"] = DBNull.Value;
                _drABORh["RepeatAboRhDiscrepancyException"] = DBNull.Value;
                _drABORh["EmergencyIssueExceptions"] = DBNull.Value;
                cmbBoxAboComment.Text = string.Empty;
                cmbBoxRhComment.Text = string.Empty;
                // Recomputes the indicator from the cleared row before focus moves.
                this.UpdateIndicator();
                // Column 0 is moved to column 1 by the current-cell handler. That handler then
                // steps past any locked columns.
                dgABORh.SetCurrentCell(0, 0);
            } //end if
        }

        #region Custom DataGridTableStyle
        /// <summary>
        /// Builds one style with twelve visible columns, followed by zero-width, read-only columns
        /// for the remaining fields. The grid column numbers used throughout the class are
        /// positions in this list.
        /// </summary>
        private void AddCustomDataTableStyle()
        {
            _dgTableStyle = new DataGridTableStyle();
            _dgTableStyle.PreferredRowHeight = 22;
            _dgTableStyle.AllowSorting = false;
            _dgTableStyle.DataGrid = dgABORh;
            _dgTableStyle.HeaderFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)), true);
            _dgTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            _dgTableStyle.MappingName = "ABORh";
            _dgTableStyle.RowHeadersVisible = false;

            // Column 0 shows the Indicator code. It is read-only, and no key handlers are attached
            // to it.
            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.MappingName = "Indicator";
            _dcTextKeyTrapCol.ReadOnly = true;
            _dcTextKeyTrapCol.Width = 20;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "Anti-A";
            _dcTextKeyTrapCol.MappingName = "AntiA";
            _dcTextKeyTrapCol.Width = 50;
            _dcTextKeyTrapCol.ProcessAcross = true;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            // Columns 1 through 9 all get the same three handlers. The handlers look up the
            // current column number to pick the validation pattern.
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "Anti-B";
            _dcTextKeyTrapCol.MappingName = "AntiB";
            _dcTextKeyTrapCol.Width = 50;
            _dcTextKeyTrapCol.ProcessAcross = true;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "Anti-A,B";
            _dcTextKeyTrapCol.MappingName = "AntiAB";
            _dcTextKeyTrapCol.Width = 50;
            _dcTextKeyTrapCol.ProcessAcross = true;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "A1 Cells";
            _dcTextKeyTrapCol.MappingName = "A1Cells";
            _dcTextKeyTrapCol.Width = 50;
            _dcTextKeyTrapCol.ProcessAcross = true;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "B Cells";
            _dcTextKeyTrapCol.MappingName = "BCells";
            _dcTextKeyTrapCol.Width = 50;
            _dcTextKeyTrapCol.ProcessAcross = true;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "Anti-D";
            _dcTextKeyTrapCol.MappingName = "AntiD";
            _dcTextKeyTrapCol.Width = 50;
            _dcTextKeyTrapCol.ProcessAcross = true;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "D Control";
            _dcTextKeyTrapCol.MappingName = "ControlD";
            _dcTextKeyTrapCol.Width = 60;
            _dcTextKeyTrapCol.ProcessAcross = true;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "ABO Interp.";
            _dcTextKeyTrapCol.MappingName = "ABOInterp";
            _dcTextKeyTrapCol.Width = 65;
            _dcTextKeyTrapCol.ProcessAcross = true;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            _dcTextKeyTrapCol = new DataGridKeyTrapTextBoxColumn();
            _dcTextKeyTrapCol.Alignment = HorizontalAlignment.Center;
            _dcTextKeyTrapCol.HeaderText = "Rh Interp.";
            _dcTextKeyTrapCol.MappingName = "RhInterp";
            _dcTextKeyTrapCol.Width = 65;
            _dcTextKeyTrapCol.ProcessAcross = true;
            _dgTableStyle.GridColumnStyles.Add(_dcTextKeyTrapCol);
            _dcTextKeyTrapCol.TextBox.KeyPress += new KeyPressEventHandler(_dcTextKeyTrapCol_TextBoxKeyPress);
            _dcTextKeyTrapCol.TextBox.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);
            _dcTextKeyTrapCol.TextBox.TextChanged += new EventHandler(_dcTextKeyTrapCol_TextChanged);

            // The comment columns are plain text columns. The canned-comment box is added inside
            // the column's editing text box and brought to the front, so it covers that editor.
            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.HeaderText = "ABO Comments";
            _dcTextBox.MappingName = "AboComment";
            _dcTextBox.Width = 110;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);
            _dcTextBox.TextBox.Controls.Add(this.cmbBoxAboComment);
            this.cmbBoxAboComment.BringToFront();
            // A right-click on the comment box goes through the same context-menu handler as the
            // entry cells.
            cmbBoxAboComment.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.HeaderText = "Rh Comments";
            _dcTextBox.MappingName = "RhComment";
            _dcTextBox.Width = 100;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);
            _dcTextBox.TextBox.Controls.Add(this.cmbBoxRhComment);
            this.cmbBoxRhComment.BringToFront();
            cmbBoxRhComment.MouseDown += new MouseEventHandler(_dcTextKeyTrapCol_MouseClick);

            // Hidden columns are zero width and read-only. They keep the remaining table fields in
            // the same order as the table.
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
            _dcTextBox.MappingName = "InitialABO";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "InitialRh";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "SystemABO";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "SystemRh";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "PartiallyCompleted";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiASave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiBSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiABSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "A1CellsSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "BCellsSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiDSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "ControlDSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AboInterpSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "RhInterpSave";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiAGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiBGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiABGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "A1CellsGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "BCellsGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiDGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "DControlGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AboInterpGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "RhInterpGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiARowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiBRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiABRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "A1CellsRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "BCellsRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AntiDRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "DControlRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AboInterpRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "RhInterpRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CannedCommentGuid";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "CprsOrderNumber";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "OrderedTestRowVersion";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AboRhInconclusiveException";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "AboRhDiscrepancyException";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "RepeatAboRhDiscrepancyException";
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
            _dcTextBox.MappingName = "AboRhChangeIndicator";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            _dcTextBox = new DataGridTextBoxColumn();
            _dcTextBox.MappingName = "IndicatorMessage";
            _dcTextBox.ReadOnly = true;
            _dcTextBox.Width = 0;
            _dgTableStyle.GridColumnStyles.Add(_dcTextBox);

            // Registering the style after every column has been added gives the grid the complete
            // layout in one step.
            dgABORh.TableStyles.Add(_dgTableStyle);
        } // end method
        #endregion

        /// <summary>Validates user input disallowing invalid entries.</summary>
        /// <param> <c>TextBox</c> that sends the event.</param>
        /// <param> <c>KeyPressEventArgs</c> to access the key pressed and event handled.</param>
        /// <remarks> <para>Checks the user key press against regular expressions to
        /// ensure that no invalid entries are used.</para></remarks>
        private void _dcTextKeyTrapCol_TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Any ObjectDisposedException raised while the control is torn down is caught and
            // ignored at the end of the handler.
            try {
            OnUserActivity();
            // Row and column come from the grid's current cell. The handler assumes the text box
            // belongs to that cell.
            int RowPos = dgABORh.CurrentCell.RowNumber;
            int ColPos = dgABORh.CurrentCell.ColumnNumber;
            string strResult = string.Empty;
            string strNewValue = string.Empty;
            string strPressedKey = string.Empty;
            string strPattern = string.Empty;
            bool moveNextCell = false;
            bool renderInterp = false;
            TextBox tb = (TextBox)sender;
            strResult = tb.Text;
            // Only letters and digits go through validation. Each one is marked handled below, so
            // the text box never inserts the key itself; the handler writes the text instead.
            if (char.IsLetterOrDigit(e.KeyChar))
            {
                char c = e.KeyChar;
                // Upper-cases the key, so "a" and "A" are the same entry and match the upper-case
                // lookup keys.
                strPressedKey = c.ToString().ToUpper()[0].ToString();
                if (strResult.Length > 0)
                {
                    // The candidate text replaces the current selection with the key. Example: "A"
                    // with the caret after it (start 1, length 0) plus key "b" gives "AB". "3"
                    // fully selected (start 0, length 1) plus key "4" gives "4".
                    strNewValue = strResult.Substring(0, tb.SelectionStart) + strPressedKey + strResult.Substring(tb.SelectionStart + tb.SelectionLength, strResult.Length - (tb.SelectionLength + tb.SelectionStart));
                }
                else
                {
                    strNewValue = strPressedKey;
                }
                if (ColPos == 8) //ABO Interp
                {
                    strPattern = @"(\A[ABOI]\z)|(\AAB\z)";
                    renderInterp = true;
                }
                else if (ColPos == 9) //Rh Interp
                {
                    // The Rh interpretation accepts a single P, N or I, then moves on to the ABO
                    // comment column.
                    strPattern = @"(\A[PNI]\z)";
                    moveNextCell = true;
                }
                else if (ColPos == 1 || ColPos == 2 || ColPos == 4 || ColPos == 5 || ColPos == 6) //columns 1 - 6 except antiAB
                {
                    // Reaction cells accept exactly one code. After a valid key the focus moves
                    // on, so a second key typed in the same cell would form two characters and
                    // fail.
                    strPattern = @"(\A[HWFM01234R]\z)";
                    moveNextCell = true;
                }
                else if (ColPos == 3) //antiAB
                {
                    // AntiAB and the D control also accept X (not tested). The other reaction
                    // cells do not.
                    strPattern = @"(\A[HWFM01234RX]\z)";
                    moveNextCell = true;
                }
                else if (ColPos == 7) //self control
                {
                    strPattern = @"(\A[HWFM01234RX]\z)";
                    moveNextCell = true;
                }
                // \A and \z anchor the whole text, so a value that merely contains a valid code is
                // still rejected.
                if (Regex.IsMatch(strNewValue, strPattern))
                {
                    // The guard is set before tb.Text is written, because that write raises
                    // TextChanged, which must not validate the same text again.
                    _keyPressEventHandled = true;
                    tb.Text = strNewValue;
                    tb.SelectionStart = tb.SelectionLength + 1;
                    DataTable dt = ((DataView)dgABORh.DataSource).Table;
                    // Writes by column index. This is correct only because the first twelve table
                    // columns are in grid order.
                    dt.Rows[RowPos][ColPos] = tb.Text;
                    // Only the ABO interpretation recomputes the indicator here. The other columns
                    // reach UpdateIndicator through the current-cell handler that FindNextCell
                    // triggers.
                    if (renderInterp)
                    {
                        this.UpdateIndicator();
                        dgABORh.Refresh();
                        this.OnCellChanged(EventArgs.Empty);
                    }
                    if (moveNextCell)
                    {
                        FindNextCell();
                    }
                    _keyPressEventHandled = false;

                }
                else
                {
                    // An invalid key leaves both the text and the table unchanged and shows a
                    // message.
                    GuiMessenger.ShowMessageBox(StrRes.ValidMsg.Common.InvalidKeyPressed());
                }
                // Marking the key handled stops the text box from inserting it, whether it was
                // valid or not.
                e.Handled = true;
            }
            else
            {
                // Control characters such as Backspace pass through to the text box; other
                // non-alphanumeric keys are discarded. Edits made that way reach the table through
                // the TextChanged handler.
                e.Handled = !char.IsControl(e.KeyChar);
            }
            }catch(ObjectDisposedException) { /* don't need to worry because the object knows how *not* to work */}
        }//end method

        /// <summary>Validates the results when the text of a cell changes.</summary>
        /// <param> <c>DataGridTextBox</c> that can have the results altered.</param>
        /// <param> <c>EventArgs</c> not used.</param>
        /// <remarks> <para>Stores a valid value in the table, otherwise restores the
        /// previous value and informs the user.</para></remarks>
        private void _dcTextKeyTrapCol_TextChanged(object sender, EventArgs e)
        {
            // The first TextChanged after entering the grid is skipped once, and the grid's flag
            // is cleared.
            if (dgABORh.GridEntered) { dgABORh.GridEntered = false; return; }
            // Also skipped while another handler is writing (the guard is set), or when the grid
            // reports that Enter was pressed.
            if (_keyPressEventHandled || dgABORh.EnterKeyPressed) { return; }
            int RowPos = dgABORh.CurrentCell.RowNumber;
            int ColPos = dgABORh.CurrentCell.ColumnNumber;
            DataTable dt = ((DataView)dgABORh.DataSource).Table;
            // Only DataGridTextBox senders are handled.
            if (sender is DataGridTextBox)
            {
                // The grid displays null cells as "(null)", the default null text of a
                // DataGridTextBoxColumn, so that text is treated as empty.
                if (((DataGridTextBox)sender).Text != "" && ((DataGridTextBox)sender).Text != "(null)")
                {
                    string strPattern = "";
                    if (ColPos == 8)  //ABO Interp
                    {
                        strPattern = @"(\A[ABOI]\z)|(\AAB\z)";
                    }
                    else if (ColPos == 9) //Rh Interp
                    {
                        strPattern = @"(\A[PNI]\z)";
                    }
                    else if (ColPos == 1 || ColPos == 2 || ColPos == 4 || ColPos == 5 || ColPos == 6) //columns 1 - 6 except antiAB
                    {
                        strPattern = @"(\A[HWFM01234R]\z)";
                    }
                    else if (ColPos == 3) //antiAB
                    {
                        strPattern = @"(\A[HWFM01234RX]\z)";
                    }
                    else if (ColPos == 7) //self control
                    {
                        strPattern = @"(\A[HWFM01234RX]\z)";
                    }

                    // Unlike the key handler, this checks the whole text as it stands. That covers
                    // edits the key handler never sees, such as pasting or deleting.
                    if (Regex.IsMatch(((DataGridTextBox)sender).Text, strPattern))
                    {
                        // The guard stops the table write and the refresh from re-entering this
                        // handler.
                        _keyPressEventHandled = true;
                        dt.Rows[RowPos][ColPos] = ((DataGridTextBox)sender).Text;
                        this.UpdateIndicator();
                        dgABORh.Refresh();
                        this.OnCellChanged(EventArgs.Empty);
                        _keyPressEventHandled = false;
                    }
                    else
                    {
                        // Restores the stored value with the guard set, so the restore itself is
                        // not validated. For example, pasting "12" into AntiA reverts to the
                        // earlier value.
                        _keyPressEventHandled = true;
                        ((DataGridTextBox)sender).Text = dt.Rows[RowPos][ColPos].ToString();
                        _keyPressEventHandled = false;
                        GuiMessenger.ShowMessageBox(StrRes.ValidMsg.Common.InvalidKeyPressed());
                    }
                }
                else
                {
                    // An emptied cell is stored as empty text. InterpretABO and InterpretRh treat
                    // empty text as not yet entered and return X.
                    _keyPressEventHandled = true;
                    dt.Rows[RowPos][ColPos] = "";
                    this.UpdateIndicator();
                    dgABORh.Refresh();
                    this.OnCellChanged(EventArgs.Empty);
                    _keyPressEventHandled = false;
                }
            }
        } // end method

        /// <summary>Moves to the next cell, wrapping back to the first result column.</summary>
        private void FindNextCell()
        {
            // Columns 1 to 10 step to the next column; column 11 wraps to column 1. Example: 9
            // goes to 10, and 11 goes to 1. Each SetCurrentCell raises CurrentCellChanged, which
            // calls this again for a locked column, so a run of locked columns is skipped in one
            // chain.
            if (dgABORh.CurrentCell.ColumnNumber < 11)
            {
                dgABORh.SetCurrentCell(dgABORh.CurrentCell.RowNumber, (dgABORh.CurrentCell.ColumnNumber + 1));
            }
            else
            {
                dgABORh.SetCurrentCell(dgABORh.CurrentCell.RowNumber, 1);
            }
        }

        /// <summary>
        /// Update the ABORh <c>Indicator</c> cell value by evaluating the validity of the
        /// entire test interpretation.
        /// </summary>
        /// <remarks>Called on every change to row and column location and any time the
        /// <c>ExceptionReport</c> messages need to be refreshed. <para>ABORH has three (3) overall
        /// update indicator levels:
        /// <code>E</code>.. Incomplete <code>W</code>.. Conclusive but with comments required
        /// <code>V</code>.. Conclusive no comments required</para></remarks>
        private void UpdateIndicator()
        {
            // When both interpretations are saved (both Save flags false), no override dialog is
            // shown and no new report is created, but the indicator is still recomputed.
            bool modifyExceptionPage = true;
            string abo, rh, patientABO, patientRh, PreviousABO, newPatientRh;
            string previousRepeatAbo = string.Empty;
            string previousRepeatRh = string.Empty;
            DataTable dtPrevRepeatDiscRes = new DataTable();

            if (!(bool)(_drABORh["AboInterpSave"]) && !(bool)(_drABORh["RhInterpSave"]))
            {
                modifyExceptionPage = false;
            }


            // With both saved interpretations present, the clear button is disabled.
            if (!modifyExceptionPage && _drABORh["ABOInterp"].ToString().Trim() != string.Empty && _drABORh["RhInterp"].ToString().Trim() != string.Empty)
            {
                btnClear.Enabled = false;
                enableInvalidation = false;
            }

            // Service-type divisions check the reactions. Other divisions compare only the entered
            // interpretations with the earlier ones.
            if (_division.ServiceTypeIndicator)
            {
                // Any blank required reaction clears both interpretations and reopens them, so an
                // interpretation never stays beside an incomplete set of reactions. AntiAB and
                // ControlD count only when they are not null.
                if (_drABORh["AntiA"].ToString().Trim() == string.Empty
                    || _drABORh["AntiB"].ToString().Trim() == string.Empty ||
                    ((_drABORh["AntiAB"].ToString().Trim() == string.Empty) && !_drABORh.IsNull("AntiAB")) ||
                    _drABORh["A1Cells"].ToString().Trim() == string.Empty ||
                    _drABORh["BCells"].ToString().Trim() == string.Empty ||
                    _drABORh["AntiD"].ToString().Trim() == string.Empty ||
                    ((_drABORh["ControlD"].ToString().Trim() == string.Empty) && !_drABORh.IsNull("ControlD")))
                {
                    _drABORh["ABOInterp"] = string.Empty;
                    _drABORh["AboInterpSave"] = true;
                    _drABORh["RhInterp"] = string.Empty;
                    _drABORh["RhInterpSave"] = true;
                }
                // Computes the system interpretations from the reactions. X means a needed
                // reaction is missing.
                abo = InterpretABO(_drABORh["AntiA"].ToString(), _drABORh["AntiB"].ToString(),
                    _drABORh["AntiAB"].ToString(), _drABORh["A1Cells"].ToString(),
                    _drABORh["BCells"].ToString());
                rh = InterpretRh(_drABORh["AntiD"].ToString(), _drABORh["ControlD"].ToString());
                // While the reactions are incomplete, the indicator is blank. If the current cell
                // is an interpretation column, a message is shown and focus moves to column 2.
                if (abo == "X" || rh == "X")
                {
                    if (dgABORh.CurrentCell.ColumnNumber == 8 || dgABORh.CurrentCell.ColumnNumber == 9)
                    {
                        MessageBox.Show(StrRes.ValidMsg.Common.DataGridAboRh().ResString);
                        dgABORh.SetCurrentCell(0, 2);
                    }
                    _drABORh["PartiallyCompleted"] = true;
                    _drABORh["Indicator"] = string.Empty;
                    _drABORh["IndicatorMessage"] = string.Empty;
                }
                else if (_drABORh["ABOInterp"].ToString() == string.Empty ||
                         _drABORh["RhInterp"].ToString() == string.Empty)
                {
                    // Exactly one interpretation filled gives E with the must-enter-both message.
                    // Neither filled gives a blank indicator.
                    if (_drABORh["ABOInterp"].ToString() != string.Empty ||
                        _drABORh["RhInterp"].ToString() != string.Empty)
                    {
                        _drABORh["PartiallyCompleted"] = true;
                        _drABORh["Indicator"] = "E";
                        _drABORh["IndicatorMessage"] = StrRes.SysErrMsg.UC056.ABOAndRhMustBeEntered().ResString;
                    }
                    else
                    {
                        _drABORh["PartiallyCompleted"] = true;
                        _drABORh["Indicator"] = string.Empty;
                        _drABORh["IndicatorMessage"] = string.Empty;
                    }
                }
                else
                {
                    // A row whose AboRhChangeIndicator is true is accepted as V without any
                    // comparison.
                    if (!_drABORh.IsNull("AboRhChangeIndicator") && (bool)_drABORh["AboRhChangeIndicator"])
                    {
                        _drABORh["Indicator"] = "V";
                        _drABORh["IndicatorMessage"] = string.Empty;
                        _drABORh["PartiallyCompleted"] = false;
                    }
                    else
                    {
                        _drABORh["PartiallyCompleted"] = false;
                        // The system interpretations are stored in the row next to the entered
                        // ones.
                        _drABORh["SystemABO"] = abo;
                        _drABORh["SystemRh"] = rh;
                        patientABO = _drABORh["ABOInterp"].ToString().Trim();
                        patientRh = _drABORh["RhInterp"].ToString().Trim();
                        PreviousABO = _drABORh["InitialABO"].ToString().Trim();
                        newPatientRh = _drABORh["InitialRh"].ToString().Trim();
                        // Accepted outright only when both entered interpretations equal the
                        // system ones and each also equals the earlier value, or no earlier value
                        // exists. Example: system O/P, entered O/P, earlier O/P or empty gives V.
                        if (!((abo == patientABO)
                            && (rh == patientRh)
                            && ((abo == PreviousABO) || (PreviousABO == string.Empty))
                            && ((rh == newPatientRh) || (newPatientRh == string.Empty))))
                        {
                            // First failure case: an earlier typing exists on both halves, the
                            // entry repeats it, and the reactions are inconclusive on ABO or Rh.
                            // Example: earlier A/N, entered A/N, system I/N.
                            if (PreviousABO != string.Empty && newPatientRh != string.Empty
                                && PreviousABO == patientABO && newPatientRh == patientRh
                                && (abo == "I" || rh == "I"))
                            {
                                // Only roles whose enum value is at least Supervisor may accept an
                                // inconclusive typing. Every other role gets E.
                                if ((int)_userRole >= (int)UserRoleType.Supervisor)
                                {
                                    // The dialog appears only when no report is attached yet and
                                    // the interpretations are editable. Later calls just set W
                                    // again.
                                    if (_drABORh.IsNull("AboRhInconclusiveException") && modifyExceptionPage)
                                    {
                                        DlgOverrideComment dlg = new DlgOverrideComment("Inconclusive ABO/Rh typing", StrRes.SysErrMsg.UC052.InconclusiveABORhTyping().ResString, "PT");
                                        dlg.RefreshParentLockTimeEvent += new System.EventHandler(this.UserActivity);
                                        VbecsBaseForm RootParent = (VbecsBaseForm)this.FindForm();
                                        // The dialog is modal over the parent form. Its result
                                        // decides between attaching a report and clearing the
                                        // interpretations.
                                        dlg.ShowDialogFromLockedParent(RootParent, false);
                                        if (dlg.DialogResult == DialogResult.OK)
                                        {
                                            ExceptionReport er = new ExceptionReport(ExceptionType.AboRhInconclusiveTyping, dlg.Comment, LogonUser.LogonUserName);
                                            er.GenerateExceptionPatientABORh(OrderedTest.Patient, _orderedTest.Specimen.SpecimenUid, abo, rh, _drABORh["ABOInterp"].ToString(), _drABORh["RhInterp"].ToString(), _testingTech, _testingDate);
                                            // The report is stored before the cell moves. Each
                                            // SetCurrentCell raises CurrentCellChanged, which
                                            // calls UpdateIndicator again, and the stored report
                                            // sends that call down the branch without a dialog.
                                            _drABORh["AboRhInconclusiveException"] = er;
                                            _drABORh["Indicator"] = "W";
                                            _drABORh["IndicatorMessage"] = "Inconclusive ABO/Rh typing";
                                            // These two moves leave the current cell on the ABO
                                            // comment column, where the current-cell handler shows
                                            // the comment box.
                                            dgABORh.SetCurrentCell(0, 9);
                                            dgABORh.SetCurrentCell(0, 10);
                                        }
                                        else
                                        {
                                            // Cancelling clears both interpretations and returns
                                            // focus to the ABO interpretation column.
                                            _drABORh["ABOInterp"] = string.Empty;
                                            _drABORh["RhInterp"] = string.Empty;
                                            _drABORh["Indicator"] = string.Empty;
                                            _drABORh["IndicatorMessage"] = string.Empty;
                                            dgABORh.SetCurrentCell(0, 8);
                                        }
                                    }
                                    else
                                    {
                                        _drABORh["Indicator"] = "W";
                                        _drABORh["IndicatorMessage"] = "Inconclusive ABO/Rh typing";
                                    }
                                }
                                else
                                {
                                    // For these roles the inconclusive typing is an error, and
                                    // every attached report is dropped.
                                    _drABORh["Indicator"] = "E";
                                    _drABORh["AboRhInconclusiveException"] = DBNull.Value;
                                    _drABORh["IndicatorMessage"] = "Interpretation does not match entries. Please correct";
                                    _drABORh["AboRhInconclusiveException"] = DBNull.Value;
                                    _drABORh["AboRhDiscrepancyException"] = DBNull.Value;
                                    _drABORh["RepeatAboRhDiscrepancyException"] = DBNull.Value;
                                }  // end else
                            } // end if
                            // discrepant ABO/Rh test .. check for Repeat ABO/Rh interps for discrepancy check
                            else if (abo == patientABO
                                && rh == patientRh
                               && OrderedTest.OrderableTest.IndexOf("Repeat") != -1
                               && OrderedTest.CheckForRepeatAboRhDiscrepancy(patientABO,
                                    patientRh, ref previousRepeatAbo, ref previousRepeatRh, ref dtPrevRepeatDiscRes))
                            {
                                // repeat result doesn't match the original result
                                if (_drABORh.IsNull("RepeatAboRhDiscrepancyException") && modifyExceptionPage)
                                {
                                    // Second case: the entry equals the system result, the test
                                    // name contains "Repeat", and CheckForRepeatAboRhDiscrepancy
                                    // reports a mismatch. That call fills previousRepeatAbo,
                                    // previousRepeatRh and dtPrevRepeatDiscRes. The dialog is
                                    // shown once per report.
                                    DlgOverrideComment dlg = new DlgOverrideComment(string.Empty, string.Empty, "PT");
                                    dlg.Title = "Discrepant Repeat ABO/Rh typing";
                                    dlg.Message = "Original and repeat ABO/Rh interpretation do not match. " +
                                                    "You must resolve the discrepancy before this specimen may be used. Continue to save?";

                                    VbecsBaseForm RootParent = (VbecsBaseForm)this.FindForm();
                                    dlg.ShowDialogFromLockedParent(RootParent, false);
                                    // Cancel or Abort clears the interpretations and returns,
                                    // which also skips the emergency-issue check below.
                                    if ((dlg.DialogResult == DialogResult.Cancel) || (dlg.DialogResult == DialogResult.Abort))
                                    {
                                        _drABORh["ABOInterp"] = string.Empty;
                                        _drABORh["RhInterp"] = string.Empty;
                                        _drABORh["Indicator"] = string.Empty;
                                        _drABORh["IndicatorMessage"] = string.Empty;
                                        dgABORh.SetCurrentCell(0, 8);
                                        return;
                                    }
                                    Patient pat = new Patient((Guid)(_drABORh["PatientGuid"]));
                                    DataTable dt = pat.GetPatientAboRHHistory();
                                    Guid guidPatientSpecimen = (Guid)_drABORh["PatientSpecimenGuid"];
                                    Specimen patientSpecimen = new Specimen(guidPatientSpecimen);
                                    ExceptionReport er = new ExceptionReport(ExceptionType.PatientAboRhDiscrepancy, dlg.Comment, LogonUser.LogonUserName);
                                    // The report takes specimen, technicians, division and date
                                    // from the first earlier repeat row. Without such a row it
                                    // uses "N/A" and DateTime.MinValue.
                                    if (dtPrevRepeatDiscRes.Rows.Count > 0)
                                    {
                                        er.GenerateExceptionPatientAboRhDiscrepancy(pat, dtPrevRepeatDiscRes.Rows[0]["SpecimenUid"].ToString(),
                                            previousRepeatAbo, previousRepeatRh, dtPrevRepeatDiscRes.Rows[0]["TestTechId"].ToString(),
                                            dtPrevRepeatDiscRes.Rows[0]["EntryTechId"].ToString(), dtPrevRepeatDiscRes.Rows[0]["DivisionCode"].ToString(),
                                            (DateTime)dtPrevRepeatDiscRes.Rows[0]["TestDate"], patientSpecimen.SpecimenUid, patientABO, patientRh,
                                            TestingTech, LogonUser.LogonUserName, LogonUser.LogonUserDivisionCode, TestingDate);
                                    }
                                    else
                                    {
                                        er.GenerateExceptionPatientAboRhDiscrepancy(pat, "N/A", previousRepeatAbo, previousRepeatRh, "N/A"
                                            , "N/A", "N/A", DateTime.MinValue, patientSpecimen.SpecimenUid,
                                            patientABO, patientRh,
                                            TestingTech, LogonUser.LogonUserName, LogonUser.LogonUserDivisionCode, TestingDate);
                                    }
                                    _drABORh["RepeatAboRhDiscrepancyException"] = er;
                                    _drABORh["Indicator"] = "W";
                                    _drABORh["IndicatorMessage"] = "Discrepant Repeat ABO/Rh typing";
                                    dgABORh.SetCurrentCell(0, 9);
                                    dgABORh.SetCurrentCell(0, 10);
                                } // end if
                                else
                                {
                                    // A report is already attached, or the interpretations are
                                    // saved, so only the warning is set again.
                                    _drABORh["Indicator"] = "W";
                                    _drABORh["IndicatorMessage"] = "Discrepant Repeat ABO/Rh typing";
                                }
                            } // end if
                            else if ((abo == patientABO && rh == patientRh && (abo != PreviousABO || rh != newPatientRh))
                                     || ((abo != "I") && (patientABO == "I") && (rh == patientRh))
                                     || ((rh != "I") && (patientRh == "I") && (abo == patientABO))
                                    )
                            {
                                // discrepant testing
                                if (_drABORh.IsNull("AboRhDiscrepancyException") && modifyExceptionPage)
                                {
                                    DlgOverrideComment dlg = new DlgOverrideComment(string.Empty, string.Empty, "PT");
                                    dlg.Title = "Discrepant ABO/Rh typing";
                                    dlg.Message =
                                        "Current ABO/Rh does not match previous results. Enter a comment " +
                                                            "to continue. Click Cancel to clear the ABO/Rh testing results and "+
                                                            "interpretation from the screen.";
                                    dlg.RefreshParentLockTimeEvent += new System.EventHandler(this.UserActivity);
                                    VbecsBaseForm RootParent = (VbecsBaseForm)this.FindForm();
                                    dlg.ShowDialogFromLockedParent(RootParent, false);
                                    // Only OK keeps the entry and attaches a discrepancy report.
                                    // Any other result clears the entry and returns.
                                    if (dlg.DialogResult == DialogResult.OK)
                                    {
                                        Patient pat = new Patient((Guid)(_drABORh["PatientGuid"]));
                                        DataTable dt = pat.GetPatientAboRHHistory();
                                        Guid guidPatientSpecimen = (Guid)_drABORh["PatientSpecimenGuid"];
                                        Specimen patientSpecimen = new Specimen(guidPatientSpecimen);
                                        ExceptionReport er = new ExceptionReport(ExceptionType.PatientAboRhDiscrepancy, dlg.Comment, LogonUser.LogonUserName);
                                        // The first row of the patient's ABO/Rh history supplies
                                        // the earlier test details. Without any history, "N/A" and
                                        // DateTime.MinValue are used.
                                        if (dt.Rows.Count > 0)
                                        {
                                            er.GenerateExceptionPatientAboRhDiscrepancy(pat, dt.Rows[0]["SpecimenUid"].ToString(), PreviousABO,
                                                newPatientRh, dt.Rows[0]["TestTechId"].ToString(), dt.Rows[0]["EntryTechId"].ToString(),
                                                dt.Rows[0]["DivisionCode"].ToString(), (DateTime)dt.Rows[0]["TestDate"], patientSpecimen.SpecimenUid,
                                                patientABO, patientRh, TestingTech, LogonUser.LogonUserName, LogonUser.LogonUserDivisionCode, TestingDate);
                                        }
                                        else
                                        {
                                            er.GenerateExceptionPatientAboRhDiscrepancy(pat, "N/A", PreviousABO,
                                                newPatientRh, "N/A", "N/A", "N/A", DateTime.MinValue, patientSpecimen.SpecimenUid,
                                                patientABO, patientRh, TestingTech, LogonUser.LogonUserName, LogonUser.LogonUserDivisionCode, TestingDate);
                                        }
                                        _drABORh["AboRhDiscrepancyException"] = er;
                                        _drABORh["Indicator"] = "W";
                                        _drABORh["IndicatorMessage"] = "Discrepant ABO/Rh typing";
                                        dgABORh.SetCurrentCell(0, 9);
                                        dgABORh.SetCurrentCell(0, 10);
                                    }
                                    else
                                    {
                                        _drABORh["ABOInterp"] = string.Empty;
                                        _drABORh["RhInterp"] = string.Empty;
                                        _drABORh["Indicator"] = string.Empty;
                                        _drABORh["IndicatorMessage"] = string.Empty;
                                        if (dgABORh != null)
                                        {
                                            dgABORh.SetCurrentCell(0, 8);
                                        }
                                        return;
                                    }
                                }
                                else
                                {
                                    // Existing report, or saved interpretations: the warning is
                                    // set again without a dialog.
                                    _drABORh["Indicator"] = "W";
                                    _drABORh["IndicatorMessage"] = "Discrepant ABO/Rh typing";
                                }
                            }
                            else
                            {
                                // Any other mismatch, such as entry O where the reactions give A,
                                // is E, and every report is dropped.
                                _drABORh["Indicator"] = "E";
                                _drABORh["AboRhInconclusiveException"] = DBNull.Value;
                                _drABORh["IndicatorMessage"] = "Interpretation does not match entries. Please correct";
                                _drABORh["AboRhInconclusiveException"] = DBNull.Value;
                                _drABORh["AboRhDiscrepancyException"] = DBNull.Value;
                                _drABORh["RepeatAboRhDiscrepancyException"] = DBNull.Value;
                            } // end else
                        } // end if
                        else
                        {
                            // A full match clears every report and marks the row conclusive.
                            _drABORh["Indicator"] = "V";
                            _drABORh["AboRhInconclusiveException"] = DBNull.Value;
                            _drABORh["AboRhDiscrepancyException"] = DBNull.Value;
                            _drABORh["RepeatAboRhDiscrepancyException"] = DBNull.Value;
                            _drABORh["IndicatorMessage"] = string.Empty;
                        }

                        // Emergency-issue check. It is reached only without an early return, when
                        // both interpretations are entered and an earlier typing exists on both
                        // halves.
                        if (_drABORh["ABOInterp"].ToString().Trim() != string.Empty
                            && _drABORh["RhInterp"].ToString().Trim() != string.Empty
                            && _drABORh["InitialABO"].ToString() != string.Empty
                            && _drABORh["InitialRh"].ToString() != string.Empty)
                        {
                            // determine if the current ABO-Rh interp is different from the previous Abo-Rh interp.
                            if (_drABORh["InitialABO"].ToString() != _drABORh["ABOInterp"].ToString()
                                || _drABORh["InitialRh"].ToString() != _drABORh["RhInterp"].ToString())
                            {
                                // If there are emergency issued units, ask for an override comment
                                if (_drABORh.IsNull("EmergencyIssueExceptions") && modifyExceptionPage)
                                {
                                    // Looks up units issued in emergency for this ordered test.
                                    // With none found, there is no dialog and no report.
                                    DataTable dttem = OrderedTest.GetEmergencyIssuedUnitsForOrderedTest(_orderedTest.OrderedTestGuid);
                                    if (dttem.Rows.Count > 0)
                                    {
                                        DlgOverrideComment dlg = new DlgOverrideComment("ABO/Rh Mismatch", StrRes.SysErrMsg.UC056.EmergencyUnitsIssued().ResString, "PT");
                                        dlg.RefreshParentLockTimeEvent += new System.EventHandler(this.UserActivity);
                                        VbecsBaseForm RootParent = (VbecsBaseForm)this.FindForm();
                                        dlg.ShowDialogFromLockedParent(RootParent, false);
                                        // Cancel or Abort clears the interpretations, marks the
                                        // row partial and returns.
                                        if ((dlg.DialogResult == DialogResult.Cancel) || (dlg.DialogResult == DialogResult.Abort))
                                        {
                                            _drABORh["ABOInterp"] = string.Empty;
                                            _drABORh["RhInterp"] = string.Empty;
                                            _drABORh["Indicator"] = string.Empty;
                                            _drABORh["IndicatorMessage"] = string.Empty;
                                            _drABORh["PartiallyCompleted"] = true;
                                            dgABORh.SetCurrentCell(0, 8);
                                            return;
                                        }
                                        else
                                        {
                                            // The entered ABO and Rh are converted to an AboRh,
                                            // whose text goes into each report.
                                            AboRh ar = new AboRh(Utility.GetAboFromString(_drABORh["ABOInterp"].ToString().Trim()),
                                                Utility.GetRhFromString(_drABORh["RhInterp"].ToString().Trim()));
                                            // generate emergency issue exceptions

                                            ArrayList el = new ArrayList();

                                            // One report per emergency-issued unit, all sharing
                                            // the dialog comment. The whole list is stored in
                                            // EmergencyIssueExceptions.
                                            foreach (DataRow drUnit in dttem.Rows)
                                            {
                                                ExceptionReport er = new ExceptionReport(ExceptionType.EmergencyIssueABORH, dlg.Comment, LogonUser.LogonUserName);
                                                er.GenerateExceptionEmergencyIssueUnitTest((Guid)drUnit["BloodUnitGuid"], (Guid)_drABORh["PatientGuid"],
                                                    "ABO/Rh", ar.AboRHText, TestingTech);
                                                el.Add(er);
                                            }
                                            _drABORh["EmergencyIssueExceptions"] = el;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // When the entry matches the earlier typing again, any
                                // emergency-issue reports are dropped.
                                _drABORh["EmergencyIssueExceptions"] = DBNull.Value;
                            }
                        }
                    }// end else
                } // end else
            } // end outer if
            else
            {
                // Interpretation-only mode: the entered values are compared with the earlier ones.
                // No system interpretation exists here, so SystemABO and SystemRh are not set.
                patientABO = _drABORh["ABOInterp"].ToString().Trim();
                patientRh = _drABORh["RhInterp"].ToString().Trim();
                PreviousABO = _drABORh["InitialABO"].ToString().Trim();
                newPatientRh = _drABORh["InitialRh"].ToString().Trim();
                if (patientABO != string.Empty && patientRh != string.Empty)
                {

                    // discrepant ABO/Rh test .. check for Repeat ABO/Rh interps for discrepancy check
                    if (OrderedTest.OrderableTest.IndexOf("Repeat") != -1
                        && OrderedTest.CheckForRepeatAboRhDiscrepancy(patientABO,
                             patientRh, ref previousRepeatAbo, ref previousRepeatRh, ref dtPrevRepeatDiscRes))
                    {
                        // Repeat-test discrepancy, handled as in the service-type branch; the
                        // dialog appears once per report and only while the interpretations are
                        // editable.
                        if (_drABORh.IsNull("RepeatAboRhDiscrepancyException") && modifyExceptionPage)
                        {
                            DlgOverrideComment dlg = new DlgOverrideComment(string.Empty, string.Empty, "PT");
                            dlg.Title = "Discrepant Repeat ABO/Rh typing";
                            dlg.Message = "Original and repeat ABO/Rh interpretation do not match. " +
                                            "You must resolve the discrepancy before this specimen may be used. Continue to save?";
                            dlg.RefreshParentLockTimeEvent += new System.EventHandler(this.UserActivity);
                            VbecsBaseForm RootParent = (VbecsBaseForm)this.FindForm();
                            dlg.ShowDialogFromLockedParent(RootParent, false);
                            if ((dlg.DialogResult == DialogResult.Cancel) || (dlg.DialogResult == DialogResult.Abort))
                            {
                                _drABORh["ABOInterp"] = string.Empty;
                                _drABORh["RhInterp"] = string.Empty;
                                _drABORh["Indicator"] = string.Empty;
                                _drABORh["IndicatorMessage"] = string.Empty;
                                dgABORh.SetCurrentCell(0, 8);
                                return;
                            }
                            Patient pat = new Patient((Guid)(_drABORh["PatientGuid"]));
                            DataTable dt = pat.GetPatientAboRHHistory();
                            Guid guidPatientSpecimen = (Guid)_drABORh["PatientSpecimenGuid"];
                            Specimen patientSpecimen = new Specimen(guidPatientSpecimen);
                            ExceptionReport er = new ExceptionReport(ExceptionType.PatientAboRhDiscrepancy, dlg.Comment, LogonUser.LogonUserName);
                            // Details come from the first earlier repeat row, or "N/A" and
                            // DateTime.MinValue when there is none.
                            if (dtPrevRepeatDiscRes.Rows.Count > 0)
                            {
                                er.GenerateExceptionPatientAboRhDiscrepancy(pat, dtPrevRepeatDiscRes.Rows[0]["SpecimenUid"].ToString(),
                                    previousRepeatAbo, previousRepeatRh, dtPrevRepeatDiscRes.Rows[0]["TestTechId"].ToString(),
                                    dtPrevRepeatDiscRes.Rows[0]["EntryTechId"].ToString(), dtPrevRepeatDiscRes.Rows[0]["DivisionCode"].ToString(),
                                    (DateTime)dtPrevRepeatDiscRes.Rows[0]["TestDate"], patientSpecimen.SpecimenUid, patientABO, patientRh,
                                    TestingTech, LogonUser.LogonUserName, LogonUser.LogonUserDivisionCode, TestingDate);
                            }
                            else
                            {
                                er.GenerateExceptionPatientAboRhDiscrepancy(pat, "N/A", previousRepeatAbo, previousRepeatRh, "N/A"
                                    , "N/A", "N/A", DateTime.MinValue, patientSpecimen.SpecimenUid,
                                    patientABO, patientRh, TestingTech, LogonUser.LogonUserName, LogonUser.LogonUserDivisionCode, TestingDate);
                            }
                            _drABORh["RepeatAboRhDiscrepancyException"] = er;
                            _drABORh["Indicator"] = "W";
                            _drABORh["IndicatorMessage"] = "Discrepant Repeat ABO/Rh typing";
                            dgABORh.SetCurrentCell(0, 9);
                            dgABORh.SetCurrentCell(0, 10);
                            // The row counts as complete only after a report is attached or a
                            // warning is set.
                            _drABORh["PartiallyCompleted"] = false;
                        } // end if
                        else
                        {
                            _drABORh["Indicator"] = "W";
                            _drABORh["IndicatorMessage"] = "Discrepant Repeat ABO/Rh typing";
                            _drABORh["PartiallyCompleted"] = false;
                        }
                    }
                    else if (patientABO != PreviousABO || patientRh != newPatientRh)
                    {
                        // current patient ABO-Rh is discrepant so generate discrepancy exception
                        if ((PreviousABO != string.Empty) && (newPatientRh != string.Empty))
                        {
                            // A discrepancy against an earlier typing prompts once per report. Any
                            // result other than OK clears the entry and returns.
                            if (_drABORh.IsNull("AboRhDiscrepancyException") && modifyExceptionPage)
                            {
                                DlgOverrideComment dlg = new DlgOverrideComment(string.Empty, string.Empty, "PT");
                                dlg.Title = "Discrepant ABO/Rh typing";
                                dlg.Message =
                                    "Current ABO/Rh does not match previous results. Enter a comment " +
                                                        "to continue. Click Cancel to clear the ABO/Rh testing results and " +
                                                        "interpretation from the screen.";
                                dlg.RefreshParentLockTimeEvent += new System.EventHandler(this.UserActivity);
                                VbecsBaseForm RootParent = (VbecsBaseForm)this.FindForm();
                                dlg.ShowDialogFromLockedParent(RootParent, false);
                                if (dlg.DialogResult == DialogResult.OK)
                                {
                                    Patient pat = new Patient((Guid)(_drABORh["PatientGuid"]));
                                    DataTable dt = pat.GetPatientAboRHHistory();
                                    Guid guidPatientSpecimen = (Guid)_drABORh["PatientSpecimenGuid"];
                                    Specimen patientSpecimen = new Specimen(guidPatientSpecimen);
                                    ExceptionReport er = new ExceptionReport(ExceptionType.PatientAboRhDiscrepancy, dlg.Comment, LogonUser.LogonUserName);
                                    // The first history row supplies the earlier test details.
                                    // Without history, "N/A" and DateTime.MinValue are used.
                                    if (dt.Rows.Count > 0)
                                    {
                                        er.GenerateExceptionPatientAboRhDiscrepancy(pat, dt.Rows[0]["SpecimenUid"].ToString(), PreviousABO,
                                            newPatientRh, dt.Rows[0]["TestTechId"].ToString(), dt.Rows[0]["EntryTechId"].ToString(),
                                            dt.Rows[0]["DivisionCode"].ToString(), (DateTime)dt.Rows[0]["TestDate"], patientSpecimen.SpecimenUid,
                                            patientABO, patientRh, TestingTech, LogonUser.LogonUserName, LogonUser.LogonUserDivisionCode, TestingDate);
                                    }
                                    else
                                    {
                                        er.GenerateExceptionPatientAboRhDiscrepancy(pat, "N/A", PreviousABO,
                                            newPatientRh, "N/A", "N/A", "N/A", DateTime.MinValue, patientSpecimen.SpecimenUid,
                                            patientABO, patientRh, TestingTech, LogonUser.LogonUserName, LogonUser.LogonUserDivisionCode, TestingDate);
                                    }
                                    _drABORh["AboRhDiscrepancyException"] = er;
                                    _drABORh["Indicator"] = "W";
                                    _drABORh["IndicatorMessage"] = "Discrepant ABO/Rh typing";
                                    dgABORh.SetCurrentCell(0, 9);
                                    dgABORh.SetCurrentCell(0, 10);
                                    _drABORh["PartiallyCompleted"] = false;
                                }
                                else
                                {
                                    _drABORh["ABOInterp"] = string.Empty;
                                    _drABORh["RhInterp"] = string.Empty;
                                    _drABORh["Indicator"] = string.Empty;
                                    _drABORh["IndicatorMessage"] = string.Empty;
                                    dgABORh.SetCurrentCell(0, 8);
                                    return;
                                }
                            }
                            else
                            {
                                _drABORh["Indicator"] = "W";
                                _drABORh["IndicatorMessage"] = "Discrepant ABO/Rh typing";
                                _drABORh["PartiallyCompleted"] = false;
                            }
                        }
                        else
                        {
                            // When either half of the earlier typing is empty, a new entry is
                            // accepted as V with no discrepancy report.
                            _drABORh["Indicator"] = "V";
                            _drABORh["AboRhInconclusiveException"] = DBNull.Value;
                            _drABORh["AboRhDiscrepancyException"] = DBNull.Value;
                            _drABORh["RepeatAboRhDiscrepancyException"] = DBNull.Value;
                            _drABORh["IndicatorMessage"] = string.Empty;
                            _drABORh["PartiallyCompleted"] = false;
                        }
                    }
                    else
                    {
                        // An entry equal to the earlier typing is accepted as V, and every report
                        // is cleared.
                        _drABORh["Indicator"] = "V";
                        _drABORh["AboRhInconclusiveException"] = DBNull.Value;
                        _drABORh["AboRhDiscrepancyException"] = DBNull.Value;
                        _drABORh["RepeatAboRhDiscrepancyException"] = DBNull.Value;
                        _drABORh["IndicatorMessage"] = string.Empty;
                        _drABORh["PartiallyCompleted"] = false;
                    }
                }
                else if (patientABO == string.Empty && patientRh == string.Empty)
                {
                    // Both interpretations empty: blank indicator, and the row stays partial.
                    _drABORh["Indicator"] = string.Empty;
                    _drABORh["IndicatorMessage"] = string.Empty;
                    _drABORh["PartiallyCompleted"] = true;
                }
                else
                {
                    // Only one interpretation entered gives E with the must-enter-both message.
                    _drABORh["PartiallyCompleted"] = true;
                    _drABORh["Indicator"] = "E";
                    _drABORh["IndicatorMessage"] = StrRes.SysErrMsg.UC056.ABOAndRhMustBeEntered().ResString;
                }
                /* Check to see if there is an emergency issue exception when there is ABO/Rh mismatch */
                if (_drABORh["ABOInterp"].ToString().Trim() != string.Empty
                    && _drABORh["RhInterp"].ToString().Trim() != string.Empty
                    && _drABORh["InitialABO"].ToString() != string.Empty
                    && _drABORh["InitialRh"].ToString() != string.Empty)
                {
                    // Emergency-issue check for interpretation-only mode. It follows the same
                    // rules as the service-type branch: prompt once, and drop the reports when the
                    // entry matches the earlier typing again.
                    if (_drABORh["InitialABO"].ToString() != _drABORh["ABOInterp"].ToString()
                        || _drABORh["InitialRh"].ToString() != _drABORh["RhInterp"].ToString())
                    {
                        // If there are emergency issued units, ask for an override comment
                        if (_drABORh.IsNull("EmergencyIssueExceptions") && modifyExceptionPage)
                        {
                            // With no emergency-issued units found, there is no dialog and the
                            // column stays null.
                            DataTable dttem = OrderedTest.GetEmergencyIssuedUnitsForOrderedTest(_orderedTest.OrderedTestGuid);
                            if (dttem.Rows.Count > 0)
                            {
                                DlgOverrideComment dlg = new DlgOverrideComment("ABO/Rh Mismatch", StrRes.SysErrMsg.UC056.EmergencyUnitsIssued().ResString, "PT");
                                dlg.RefreshParentLockTimeEvent += new System.EventHandler(this.UserActivity);
                                VbecsBaseForm RootParent = (VbecsBaseForm)this.FindForm();
                                dlg.ShowDialogFromLockedParent(RootParent, false);
                                if ((dlg.DialogResult == DialogResult.Cancel) || (dlg.DialogResult == DialogResult.Abort))
                                {
                                    _drABORh["ABOInterp"] = string.Empty;
                                    _drABORh["RhInterp"] = string.Empty;
                                    _drABORh["Indicator"] = string.Empty;
                                    _drABORh["IndicatorMessage"] = string.Empty;
                                    _drABORh["PartiallyCompleted"] = true;
                                    dgABORh.SetCurrentCell(0, 8);
                                    return;
                                }
                                else
                                {
                                    AboRh ar = new AboRh(Utility.GetAboFromString(_drABORh["ABOInterp"].ToString().Trim()),
                                        Utility.GetRhFromString(_drABORh["RhInterp"].ToString().Trim()));
                                    // generate emergency issue exceptions

                                    ArrayList el = new ArrayList();

                                    // One report per unit, all sharing the single dialog comment.
                                    foreach (DataRow drUnit in dttem.Rows)
                                    {
                                        ExceptionReport er = new ExceptionReport(ExceptionType.EmergencyIssueABORH, dlg.Comment, LogonUser.LogonUserName);
                                        er.GenerateExceptionEmergencyIssueUnitTest((Guid)drUnit["BloodUnitGuid"], (Guid)_drABORh["PatientGuid"],
                                            "ABO/Rh", ar.AboRHText, TestingTech);
                                        el.Add(er);
                                    }

                                    _drABORh["EmergencyIssueExceptions"] = el;
                                }
                            }
                        }
                    }
                    else
                    {
                        // An entry that matches the earlier typing drops any emergency-issue
                        // reports.
                        _drABORh["EmergencyIssueExceptions"] = DBNull.Value;
                    }
                }
            } // end else
        } // end UpdateIndicator()

        /// <summary>
        /// Interprets ABO.
        /// <code>
        /// Antigen "A" on unknown red cells. 
        /// Antigen "B" on unknown red cells. 
        /// Antigen "A,B" on unknown red cells. 
        /// "A" red cells and "B" red cells.
        /// </code>
        /// </summary>
        /// <param name="AntiA">Anti A.</param>
        /// <param name="AntiB">Anti B.</param>
        /// <param name="AntiAB">Anti AB.</param>
        /// <param name="A1Cell">A1 cell.</param>
        /// <param name="BCell">B cell.</param>
        /// <returns><c>ABO_Type</c> A, B, AB, O, I (inconclusive), X (not tested)</returns>
        private string InterpretABO(string AntiA, string AntiB, string AntiAB, string A1Cell, string BCell)
        {
            // Whether AntiAB is required is decided by the AntiAB column being null (an unused
            // reagent), not by the argument. A null AntiAB arrives here as "" and looks up as X.
            if (!_drABORh.IsNull("AntiAB"))
            {
                if (AntiA == string.Empty || AntiB == string.Empty || AntiAB == string.Empty || A1Cell == string.Empty || BCell == string.Empty)
                {
                    return "X";
                }
            }
            else
            {
                if (AntiA == string.Empty || AntiB == string.Empty || A1Cell == string.Empty || BCell == string.Empty)
                {
                    return "X";
                }
            }
            // Each pattern needs AntiA, AntiB, A1 cells and B cells to fit. AntiAB must be X or
            // agree with the forward reactions. O needs both forward reactions negative and both
            // reverse reactions positive.
            if (resultLookup[AntiA].ToString() == "N" && resultLookup[AntiB].ToString() == "N")
            {
                if (resultLookup[AntiAB].ToString() == "X" || resultLookup[AntiAB].ToString() == "N")
                {
                    if (resultLookup[A1Cell].ToString() == "P" && resultLookup[BCell].ToString() == "P")
                    {
                        return "O";
                    }
                }
            }
            // Example: AntiA "4", AntiB "0", AntiAB "3", A1 "0", B "2" map to P, N, P, N, P and
            // give "A".
            if (resultLookup[AntiA].ToString() == "P" && resultLookup[AntiB].ToString() == "N")
            {
                if (resultLookup[AntiAB].ToString() == "X" || resultLookup[AntiAB].ToString() == "P")
                {
                    if (resultLookup[A1Cell].ToString() == "N" && resultLookup[BCell].ToString() == "P")
                    {
                        return "A";
                    }
                }
            }
            if (resultLookup[AntiA].ToString() == "N" && resultLookup[AntiB].ToString() == "P")
            {
                if (resultLookup[AntiAB].ToString() == "X" || resultLookup[AntiAB].ToString() == "P")
                {
                    if (resultLookup[A1Cell].ToString() == "P" && resultLookup[BCell].ToString() == "N")
                    {
                        return "B";
                    }
                }
            }
            // AB needs both forward reactions positive and both reverse reactions negative.
            if (resultLookup[AntiA].ToString() == "P" && resultLookup[AntiB].ToString() == "P")
            {
                if (resultLookup[AntiAB].ToString() == "X" || resultLookup[AntiAB].ToString() == "P")
                {
                    if (resultLookup[A1Cell].ToString() == "N" && resultLookup[BCell].ToString() == "N")
                    {
                        return "AB";
                    }
                }
            }
            // Any other combination is inconclusive. Example: AntiA positive with A1 cells also
            // positive gives I.
            return "I";
        }  // end method


        /// <summary>
        /// Interprets Rh.
        /// <code>
        /// Antigen "D" on unknown red cells and Control on unknown red cells
        /// </code>
        /// </summary>
        /// <param name="AntiD">Anti D.</param>
        /// <param name="DControl">D control.</param>
        /// <returns><c>RH_Type</c> P (Positive), N (Negative), I (inconclusive), X (not tested).</returns>
        private string InterpretRh(string AntiD, string DControl)
        {
            // The control is required only when the ControlD column is not null. A null control
            // arrives as "" and looks up as X.
            if (!_drABORh.IsNull("ControlD"))
            {
                if (AntiD == string.Empty || DControl == string.Empty)
                {
                    return "X";
                }
            }
            else
            {
                if (AntiD == string.Empty)
                {
                    return "X";
                }
            }
            // A positive AntiD gives P when the control is negative, X or unused. Example: AntiD
            // "3" with ControlD "0" gives P.
            if (resultLookup[AntiD].ToString() == "P")
            {
                if (resultLookup[DControl].ToString() == "N" || resultLookup[DControl].ToString() == "X" || _drABORh.IsNull("ControlD"))
                {
                    return "P";
                }
            }
            // A negative AntiD gives N under the same control conditions. Example: AntiD "0" with
            // ControlD "0" gives N.
            if (resultLookup[AntiD].ToString() == "N")
            {
                if (resultLookup[DControl].ToString() == "N" || resultLookup[DControl].ToString() == "X" || _drABORh.IsNull("ControlD"))
                {
                    return "N";
                }
            }
            // A positive control makes the result inconclusive. Example: AntiD "0" with ControlD
            // "2" gives I.
            return "I";
        }  // end method

        /// <summary>
        /// Sets the description of the valid result inputs for the given column.
        /// </summary>
        /// <param name="column">Column where data is to be stored.</param>
        /// <remarks>
        /// The signifigance of column numbers is as follows:
        /// 
        ///   Column                              Signifigance
        /// --------------------------------------------------------------------------
        ///     1            Agglutination by the AntiA that was entered.
        ///     2            Agglutination by the AntiB that was entered.
        ///     3            Agglutination by the AntiAB that was entered.
        ///     4            Agglutination on the A1 cells that was entered.
        ///     5            Agglutination by the B cells that was entered.
        ///     6            Agglutination by the AntiD that was entered.
        ///     7            Agglutination by the Control that was entered. Optional.
        ///     8            The interpretation of the ABO based on the above terms.
        ///     9            The interpretation of the Rh based on the above terms.
        ///    10            The ABO comment.
        ///    11            The Rh comment.
        /// All other columns are read-only.
        /// </remarks>
        public void SetValidEntries(int column)
        {
            // Called from the current-cell handler with the grid column number. The text becomes
            // readable through ValidEntries.
            if (column == 8)
            {
                _validEntries = "A = Type A, B = Type B, AB = Type AB, O = Type O, I = Inconclusive";
            }
            else if (column == 9)
            {
                _validEntries = "P = Positive, N = Negative, I = Inconclusive";
            }
            else if (column == 1
                    || column == 2
                    || column == 4
                    || column == 5
                    || column == 6)
            {
                _validEntries = "0 = No Agglutination, 1 = 1+, 2 = 2+, 3 = 3+, 4 = 4+, H = Hemolysis, W = Weak, F = Mixed Field, R = Rouleaux, M = Microscopic";
            }
            else if (column == 3)
            {
                _validEntries = "0 = No Agglutination, 1 = 1+, 2 = 2+, 3 = 3+, 4 = 4+, H = Hemolysis, W = Weak, F = Mixed Field, R = Rouleaux, M = Microscopic\nX = Not Tested";
            }
            else if (column == 7)
            {

                _validEntries = "0 = No Agglutination, 1 = 1+, 2 = 2+, 3 = 3+, 4 = 4+, \nH = Hemolysis, W = Weak, F = Mixed Field, R = Rouleaux, M = Microscopic, X = Not Tested";
            }
            else if (column == 10 || column == 11)    //comments
            {
                _validEntries = "Any Text";
            }
            else
            {
                // Column 0, and any column outside 1 to 11, is reported as read-only.
                _validEntries = "Read-Only";
            }
        }  // end method

        /// <summary>Handles the current cell change event of the <c>DataGrid</c>.</summary>
        private void dgABORh_CurrentCellChanged(object sender, System.EventArgs e)
        {
            // Any ObjectDisposedException raised during teardown is caught and ignored.
            try
            {
                // When every Save flag is false, nothing can be entered and the grid is disabled.
                // This check runs before any skipping, so a fully locked row is never stepped
                // through.
                if (!((bool)_drABORh["AntiASave"]) && !((bool)_drABORh["AntiBSave"]) && !((bool)_drABORh["AntiABSave"])
                && !((bool)_drABORh["A1CellsSave"]) && !((bool)_drABORh["BCellsSave"]) && !((bool)_drABORh["AntiDSave"])
                && !((bool)_drABORh["ControlDSave"]) && !((bool)_drABORh["AboInterpSave"]) && !((bool)_drABORh["RhInterpSave"]))
                {
                    dgABORh.Enabled = false;
                }
                else
                {
                    // Column 0 and columns beyond 11 are clamped into the range 1 to 11. Each
                    // clamp raises this handler again.
                    if (dgABORh.CurrentCell.ColumnNumber < 1)
                    {
                        dgABORh.SetCurrentCell(dgABORh.CurrentCell.RowNumber, 1);
                    }
                    if (dgABORh.CurrentCell.ColumnNumber > 11)
                    {
                        dgABORh.SetCurrentCell(dgABORh.CurrentCell.RowNumber, 11);
                    }
                    if (_division.ServiceTypeIndicator || _testStatusCode == Utility.GetTaskStatusCodeFromEnum(TaskStatus.Correct))
                    {
                        // Each locked column passes to the next one through FindNextCell, which
                        // raises this handler again. Example: in Correct mode with the reactions
                        // locked, entering column 1 steps through columns 2 to 7 and stops at 8.
                        switch (dgABORh.CurrentCell.ColumnNumber)
                        {
                            case 1:
                                if (!((bool)_drABORh["AntiASave"]))
                                {
                                    FindNextCell();
                                }
                                break;
                            case 2:
                                if (!((bool)_drABORh["AntiBSave"]))
                                {
                                    FindNextCell();
                                }
                                break;
                            case 3:
                                if (!((bool)_drABORh["AntiABSave"]))
                                {
                                    FindNextCell();
                                }
                                break;
                            case 4:
                                if (!((bool)_drABORh["A1CellsSave"]))
                                {
                                    FindNextCell();
                                }
                                break;
                            case 5:
                                if (!((bool)_drABORh["BCellsSave"]))
                                {
                                    FindNextCell();
                                }
                                break;
                            case 6:
                                if (!((bool)_drABORh["AntiDSave"]))
                                {
                                    FindNextCell();
                                }
                                break;
                            case 7:
                                if (!((bool)_drABORh["ControlDSave"]))
                                {
                                    FindNextCell();
                                }
                                break;
                            case 8:
                                if (!((bool)_drABORh["AboInterpSave"]))
                                {
                                    FindNextCell();
                                }
                                break;
                            case 9:
                                if (!((bool)_drABORh["RhInterpSave"]))
                                {
                                    FindNextCell();
                                }
                                break;
                            case 10:
                                // The comment box opens only beside an ABO interpretation that is
                                // editable and non-empty. Otherwise focus moves on.
                                if (!((bool)_drABORh["AboInterpSave"]) || _drABORh["ABOInterp"].ToString() == string.Empty)
                                {
                                    FindNextCell();
                                }
                                else
                                {
                                    // Canned comments are loaded once per box, the first time it
                                    // is needed, using the division code and "PT".
                                    if (cmbBoxAboComment.Items.Count == 0)
                                    {
                                        DataTable dt = CannedComment.GetCannedComments(DivisionCode, "PT");
                                        foreach (DataRow r in dt.Rows)
                                        {
                                            cmbBoxAboComment.Items.Add(r["CannedCommentText"]);
                                        }
                                    }
                                    // The box is filled with the row's stored comment before it is
                                    // shown.
                                    cmbBoxAboComment.LookupEnabled = false;
                                    cmbBoxAboComment.Text = _drABORh["AboComment"].ToString();
                                    cmbBoxAboComment.Show();
                                    cmbBoxAboComment.Focus();
                                }
                                break;
                            case 11:
                                if (!((bool)_drABORh["RhInterpSave"]) || _drABORh["RhInterp"].ToString() == string.Empty)
                                {
                                    FindNextCell();
                                }
                                else
                                {
                                    if (cmbBoxRhComment.Items.Count == 0)
                                    {
                                        DataTable dt = CannedComment.GetCannedComments(DivisionCode, "PT");
                                        foreach (DataRow r in dt.Rows)
                                        {
                                            cmbBoxRhComment.Items.Add(r["CannedCommentText"]);
                                        }
                                    }
                                    cmbBoxRhComment.LookupEnabled = false;
                                    cmbBoxRhComment.Text = _drABORh["RhComment"].ToString();
                                    cmbBoxRhComment.Show();
                                    cmbBoxRhComment.Focus();
                                }
                                break;
                            default:
                                break;
                        } // end switch
                    } // end if
                    else
                    {
                        // Interpretation-only mode sends any reaction column straight to column 8.
                        if (dgABORh.CurrentCell.ColumnNumber < 8)
                        {
                            dgABORh.SetCurrentCell(dgABORh.CurrentCell.RowNumber, 8);
                        }
                        switch (dgABORh.CurrentCell.ColumnNumber)
                        {
                            case 10:
                                if (!((bool)_drABORh["AboInterpSave"]) || _drABORh["ABOInterp"].ToString() == string.Empty)
                                {
                                    FindNextCell();
                                }
                                else
                                {
                                    if (cmbBoxAboComment.Items.Count == 0)
                                    {
                                        DataTable dt = CannedComment.GetCannedComments(DivisionCode, "PT");
                                        foreach (DataRow r in dt.Rows)
                                        {
                                            cmbBoxAboComment.Items.Add(r["CannedCommentText"]);
                                        }
                                    }
                                    // In this mode the box keeps its current text, rather than
                                    // being filled from the row.
                                    cmbBoxAboComment.Show();
                                    cmbBoxAboComment.Focus();
                                }
                                break;
                            case 11:
                                if (!((bool)_drABORh["RhInterpSave"]) || _drABORh["RhInterp"].ToString() == string.Empty)
                                {
                                    FindNextCell();
                                }
                                else
                                {
                                    if (cmbBoxRhComment.Items.Count == 0)
                                    {
                                        DataTable dt = CannedComment.GetCannedComments(DivisionCode, "PT");
                                        foreach (DataRow r in dt.Rows)
                                        {
                                            cmbBoxRhComment.Items.Add(r["CannedCommentText"]);
                                        }
                                    }
                                    cmbBoxRhComment.Show();
                                    cmbBoxRhComment.Focus();
                                }
                                break;
                        }
                    }
                    // Runs after every move, including nested ones, so the indicator and the
                    // valid-entry text reflect the final cell.
                    UpdateIndicator();
                    SetValidEntries((int)dgABORh.CurrentCell.ColumnNumber);
                    this.OnCellChanged(EventArgs.Empty);
                }
            } catch (ObjectDisposedException) { /* don't need to worry because the object knows how *not* to work */}

        }

        /// <summary>Handles the clear button click event.</summary>
        /// <remarks>
        /// <para>Lets the user clear or inactivate the values that have been entered into the
        /// ABO/Rh testing grid.</para></remarks>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            // The user-activity notification comes after the clear, including when the user
            // cancelled.
            this.ClearGrid();
            this.OnUserActivity();
        }

        /// <summary>
        /// Clears the <c>ABORh DataGrid</c> of results which consists of ABO, Rh work values and
        /// interpretations.
        /// </summary>
        /// <remarks>
        /// Saved results are inactivated after the user enters a comment; unsaved results are
        /// cleared after confirmation.
        /// </remarks>
        public void ClearGrid()
        {
            // if data is not already cleared
            if (((_drABORh["AntiA"].ToString().Trim() != string.Empty)
                || (_drABORh["AntiB"].ToString().Trim() != string.Empty)
                || ((_drABORh["AntiAB"].ToString().Trim() != string.Empty) && (!_drABORh.IsNull("AntiAB")))
                || (_drABORh["A1Cells"].ToString().Trim() != string.Empty)
                || (_drABORh["BCells"].ToString().Trim() != string.Empty)
                || (_drABORh["AntiD"].ToString().Trim() != string.Empty)
                || ((_drABORh["ControlD"].ToString().Trim() != string.Empty) && (!_drABORh.IsNull("ControlD")))
                || (_drABORh["ABOInterp"].ToString().Trim() != string.Empty)
                || (_drABORh["RhInterp"].ToString().Trim() != string.Empty)))
            {
                // If any reaction or interpretation column has a saved value (its Save flag
                // false), the task has persisted results. These are inactivated with a comment
                // and an exception report instead of simply being cleared.
                if ((!((bool)_drABORh["AntiASave"]) && (!_drABORh.IsNull("AntiA")))
                || (!((bool)_drABORh["AntiBSave"]) && (!_drABORh.IsNull("AntiB")))
                || (!((bool)_drABORh["AntiABSave"]) && (!_drABORh.IsNull("AntiAB")))
                || (!((bool)_drABORh["A1CellsSave"]) && (!_drABORh.IsNull("A1Cells")))
                || (!((bool)_drABORh["BCellsSave"]) && (!_drABORh.IsNull("BCells")))
                || (!((bool)_drABORh["AntiDSave"]) && (!_drABORh.IsNull("AntiD")))
                || (!((bool)_drABORh["ControlDSave"]) && (!_drABORh.IsNull("ControlD")))
                || (!((bool)_drABORh["AboInterpSave"]) && (!_drABORh.IsNull("ABOInterp")))
                || (!((bool)_drABORh["RhInterpSave"]) && (!_drABORh.IsNull("RhInterp"))))
                {
                    // Saved results are inactivated only after a comment is entered in this
                    // dialog. Cancel leaves everything unchanged.
                    DlgOverrideComment dlg = new DlgOverrideComment("Inactivate test results", "Do you want to inactivate test results for this task?", "PT");
                    dlg.RefreshParentLockTimeEvent += new System.EventHandler(this.UserActivity);
                    VbecsBaseForm RootParent = (VbecsBaseForm)this.FindForm();
                    dlg.ShowDialogFromLockedParent(RootParent, false);
                    if (dlg.DialogResult == DialogResult.OK)
                    {
                        // Editable cells are cleared first. The results are then inactivated
                        // through the ordered test, and finally clearAll resets and reopens the
                        // locked cells.
                        ClearTestResults(false);
                        ExceptionReport er = new ExceptionReport(ExceptionType.PatientTestInactivated, dlg.Comment, LogonUser.LogonUserName);
                        er.GenerateExceptionPatientTestInactivated(_orderedTest, _testingTech);
                        // Orderable test id 7 goes through InactivateTestResultsForOrderableTest
                        // with 1. Every other test goes through InactivateTestResults.
                        if (_orderedTest.OrderableTestId != 7)
                        {
                            _orderedTest.InactivateTestResults(er, UpdateFunction.InactivateTestResults);
                        }
                        else
                        {
                            _orderedTest.InactivateTestResultsForOrderableTest(er, 1, UpdateFunction.InactivateTestResults);
                        }
                        ClearTestResults(true);
                    }
                    else { return; }
                }
                else
                {
                    // When nothing has been saved yet, a yes/no confirmation is enough to clear
                    // the entries.
                    if (GuiMessenger.ShowMessageBox(renrelio.vbecs.Common.StrRes.ConfMsg.UC056.ClearTestResults()) == System.Windows.Forms.DialogResult.Yes)
                    {
                        ClearTestResults(false);
                    }
                    else { return; }
                }
                // Copies the ordered test's current row version back into the row after either
                // path, so the row matches the test object.
                _drABORh["OrderedTestRowVersion"] = _orderedTest.RowVersion;
                if (_orderedTest.OrderableTestId == 7)
                {
                    OnRowVersionChanged(_orderedTest.RowVersion);
                }
            }
        }

        /// <summary>Stores the ABO comment in the data row.</summary>
        private void cmbBoxAboComment_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The comment reaches the row only when the box validates, which happens when
                // focus leaves it.
                _drABORh["AboComment"] = cmbBoxAboComment.Text;
            }
            catch (ObjectDisposedException) {/* don't need to worry because the object knows how *not* to work */}
        }

        /// <summary>Stores the Rh comment in the data row.</summary>
        private void cmbBoxRhComment_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The Rh comment is stored the same way, when its box validates.
                _drABORh["RhComment"] = cmbBoxRhComment.Text;
            }
            catch (ObjectDisposedException) { /* don't need to worry because the object knows how *not* to work */}
        }

        /// <summary>Shows the context menu when a cell is right-clicked.</summary>
        private void _dcTextKeyTrapCol_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only right-clicks on a grid with a bound row open the context menu, at the click
                // position.
                if (e.Button == MouseButtons.Right && _drABORh != null)
                {
                    this.ContextMenu.Show(this, new Point(e.X, e.Y));
                }
            } catch (ObjectDisposedException) { /* don't need to worry because the object knows how *not* to work */}
        }

        /// <summary>Handles the Enter event of the dgABORh control.</summary>
        /// <remarks>
        /// <para>The first result cell in the grid is set as the current cell when the
        /// control gets focus.</para></remarks>
        private void dgABORh_Enter(object sender, System.EventArgs e)
        {
            try
            {
                // Entering the grid starts at column 1. The current-cell handler then skips any
                // locked columns.
                dgABORh.SetCurrentCell(0, 1);
            } catch (ObjectDisposedException) { /* don't need to worry because the object knows how *not* to work */}
        }

        /// <summary>Handles the Leave event of the dgABORh control.</summary>
        /// <remarks>Updates the indicator whenever the grid loses focus.</remarks>
        private void dgABORh_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // Leaving the grid re-evaluates the indicator, which can open the override
                // dialogs.
                this.UpdateIndicator();
            } catch (ObjectDisposedException) { /* don't need to worry because the object knows how *not* to work */}
        }

        /// <summary>Handles the Lost focus event of the <c>dgABORH</c> control.</summary>
        /// <remarks>Moves to the next control when the grid was left with the Tab key.</remarks>
        private void dgABORh_LostFocus(object sender, System.EventArgs e)
        {
            try
            {
                // Compares the argument type by its full name. Only VbecsGridEventArgs with
                // TabKeyPressed moves focus forward.
                if ( e.GetType().FullName == typeof(VbecsGridEventArgs).FullName && ((VbecsGridEventArgs)e).TabKeyPressed )
                    this.SelectNextControl(dgABORh, true, true, false, false);
            } catch (ObjectDisposedException) { /* don't need to worry because the object knows how *not* to work */}
        }

        /// <summary>Handles the Size Changed event of the <c>DataGrid</c> control.</summary>
        /// <remarks>Splits the remaining width between the two comment columns.</remarks>
        private void dgABORh_SizeChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (dgABORh.TableStyles.Count > 0)
                {
                    System.Windows.Forms.DataGridTableStyle dgTS = dgABORh.TableStyles["ABORh"];
                    if (dgTS != null)
                    {
                        // The two comment columns share the width left over after the other ten
                        // columns plus 7. The fixed widths sum to 20 + 6 × 50 + 60 + 65 + 65 =
                        // 510, so a grid 737 wide leaves 220, giving 110 to each comment column.
                        dgTS.GridColumnStyles["AboComment"].Width = (dgABORh.Width -
                            (dgTS.GridColumnStyles["Indicator"].Width +
                            dgTS.GridColumnStyles["AntiA"].Width +
                            dgTS.GridColumnStyles["AntiB"].Width +
                            dgTS.GridColumnStyles["AntiAB"].Width +
                            dgTS.GridColumnStyles["A1Cells"].Width +
                            dgTS.GridColumnStyles["BCells"].Width +
                            dgTS.GridColumnStyles["AntiD"].Width +
                            dgTS.GridColumnStyles["ControlD"].Width +
                            dgTS.GridColumnStyles["ABOInterp"].Width +
                            dgTS.GridColumnStyles["RhInterp"].Width + 7)) / 2;
                        // The Rh comment column and both comment boxes take the same width, so
                        // each box covers its cell.
                        dgTS.GridColumnStyles["RhComment"].Width = dgTS.GridColumnStyles["AboComment"].Width;
                        this.cmbBoxAboComment.Width = dgTS.GridColumnStyles["AboComment"].Width;
                        this.cmbBoxRhComment.Width = dgTS.GridColumnStyles["RhComment"].Width;
                    }
                }
            }
            catch (ObjectDisposedException) { /* don't need to worry because the object knows how *not* to work */}
        }

        /// <summary>
        /// Raises the <c>RowVersionChanged</c> event.
        /// </summary>
        /// <param name="rowVersion">Row version of some Database record.</param>
        protected virtual void OnRowVersionChanged(byte[] rowVersion)
        {
            // The event is raised only when at least one handler is subscribed.
            if (RowVersionChanged != null)
            {
                RowVersionChanged(this, EventArgs.Empty, rowVersion);
            }
        }

    } // end class
} // end namespace
