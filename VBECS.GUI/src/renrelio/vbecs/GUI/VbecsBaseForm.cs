#region Using Directives

using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Data.SqlClient;

using renrelio.vbecs.BOL;
using renrelio.vbecs.GUI.controls;
using renrelio.vbecs.Common;
using System.Linq;
using System.IO;


#endregion

namespace renrelio.vbecs.GUI
{
	/// <summary>
	/// Represents the base form from which all other forms in VBECS will inherit.
	/// </summary>
	public class VbecsBaseForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Registry path
		/// </summary>
		private const string REGISTRY_PATH = @"Software\DORMEZO\VA\MED\GUI\";

		#region vbecs User ********************************************************

		private bool _persistWindowState;
		/// <summary>
		/// indicates if controls on the form have been modified
		/// </summary>
		private bool _Dirty = false;
		private bool _recursionGuard = false;
		/// <summary>
		/// The authenticated logon VBECS user.
		/// </summary>
		private static VbecsUser _thisUser;
		/// <summary>
		/// Gets or sets a value indicating if the form has programatic forced closure without confirmation.
		/// </summary>
		/// <value>
		///   <c>true</c> if forced closure is found; Otherwise, <c>false</c>.
		/// </value>
		private bool _forcedClosureWithoutConfirmation;
		#endregion

		/// <summary>
		/// Windows Min Max Information structure
		/// </summary>
		public struct MinMaxInfo
		{
			/// <summary>
			/// The field order must match the Win32 MINMAXINFO layout, because the structure is
			/// read from and written to the message's LParam.
			/// </summary>
			public PointApi PTReserved;
			public PointApi PTMaxSize;
			public PointApi PTMaxPosition;
			public PointApi PTMinTrackSize;
			public PointApi PTMaxTrackSize;
		}

		/// <summary>
		/// Represents Windows Min Max Information message type
		/// </summary>
		private const long WM_GETMINMAXINFO = 0x0024;

        /// <summary>
        /// keeps track of which text box the menu is backing
        /// </summary>
        private TextBoxBase editMenuTextBox;

        /// <summary>
        /// stores the popup menu
        /// </summary>
        protected System.Windows.Forms.ContextMenu mnuCutCopyPaste;

        /// <summary>
        /// Manages buisness rules for vbecs windows state.
        /// </summary>
        protected PersistWindowState vbecsWindowState;

        /// <summary>
        /// stores the context menus menu item for the undo command
        /// </summary>
        private System.Windows.Forms.MenuItem cmnuUndo;

        /// <summary>
        /// stores the context menu's menu item for the cut command
        /// </summary>
        private System.Windows.Forms.MenuItem cmnuCut;

        /// <summary>
        /// stores the context menu's menu item for the copy command
        /// </summary>
        private System.Windows.Forms.MenuItem cmnuCopy;

        /// <summary>
        /// stores the context menu's menu item for the paste command
        /// </summary>
        private System.Windows.Forms.MenuItem cmnuPaste;

        /// <summary>
        /// stores the context menu's menu item for the delete command
        /// </summary>
        private System.Windows.Forms.MenuItem cmnuDelete;

        /// <summary>
        /// stores the context menu's menu item for the select command
        /// </summary>
        private System.Windows.Forms.MenuItem cmnuSelectAll;

        /// <summary>
        /// Stores the line seperator between the undo and cut items
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem12;

        /// <summary>
        /// stores a generic separator
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem17;

        /// <summary>
        /// stores an item that works the get logo "small icon" into the actual control
        /// </summary>
        protected VbecsLogo vbecsLogo1;
        /// <summary>
        /// Label that displays a message to the user if this form has required fields
        /// </summary>
        protected System.Windows.Forms.Label lblRequiredField;

        /// <summary>
        /// Stores a value indicating whether the locks of the form have expired.
        /// </summary>
        private bool _didLocksExpire;

        /// <summary>
        /// Help providers of the form
        /// </summary>
        protected System.Windows.Forms.HelpProvider hlpHelp, hlphelpChm;
        /// <summary>
        /// <see cref="System.Windows.Forms.ToolTip"/>
        /// </summary>
        protected System.Windows.Forms.ToolTip ttToolTip;

        /// <summary>
        /// ErrorProvider that accommodates the visually impaired.
        /// </summary>
        protected renrelio.vbecs.GUI.controls.VbecsErrorProvider errError;
        /// <summary>
        /// Required to designer support - do not modify the following comment.
        /// </summary>
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Event raised with every instance of the VistaLINK status change event.
		/// </summary>
		public event VbecsStatusEventHandler OnVbecsStatusChange;
		public delegate void VbecsStatusEventHandler(object sender, System.EventArgs e);

		/// <summary>
		/// Event raised with for precheck processing prior to close
		/// </summary>
		public event PreviewClosingEventHandler OnPreviewClosing;
		public delegate void PreviewClosingEventHandler(object sender, CancelEventArgs e);

		/// <summary>
		/// Event raised when controls are modified.
		/// </summary>
		protected void SetDirtyFlag(object sender, System.EventArgs e)
		{
			// An edit also counts as user activity for the lock timer.
			this.IsDirty = true;

			this.ResetLockTimer(sender, e);
		}

		/// <summary>
		/// <see cref="System.Windows.Forms.Form.OnClosing"/>
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{			
			try
			{
                if (this.OnPreviewClosing != null)
                {
                    this.OnPreviewClosing(this, e);
                }

				if (e.Cancel && !_forcedClosureWithoutConfirmation)
				{
					return;
				}

				// The locks may already have been expired by this form or by another form sharing
				// the base id. In that case nothing can be saved, so no unsaved-data prompt is
				// shown.
				bool IsAlreadyTimedOut = (_lockTimeOutFired || LockManager.HasBaseLockTimedout(BaseLockedFormId));

				if (this.IsDirty && !IsAlreadyTimedOut && !_forcedClosureWithoutConfirmation)
				{
					// The form is dirty and not already timed out, so show the unsaved data warning.
					if (GuiMessenger.ShowMessageBox(StrRes.ConfMsg.Common.UnsavedData()) != DialogResult.Yes)
					{
						// Cancelling leaves locks, the idle handler and tooltips untouched, so the
						// form keeps working as before.
						e.Cancel = true;
                        return;
					}
				}

				// This runs only once closing is confirmed. It releases every use-case lock this
				// form holds.
				this.DetachLocking();
			}
			catch (System.Data.SqlClient.SqlException sqlEx) 
			{			
				// A database failure while releasing locks is reported as fatal, and closing
				// continues.
				FrmAppMainFormBase.ReportFatalApplicationException(sqlEx, false);
			}

			this.ClearTooltipsProtectingFromMemoryLeakBug();

			if (!_forcedClosureWithoutConfirmation)
			{
				base.OnClosing (e);
			}
			else
			{
				e.Cancel = false;
			}
		}		

		#region User Activity Tracking

		/// <summary>
		/// Last time any activity was detected on the form.
		/// </summary>
		protected DateTime _idleTime = DateTime.MinValue;

		/// <summary>
		/// <see cref="VbecsBaseForm.VbecsBaseForm_MouseDown"/>
		/// </summary>
		/// <param name="sender"><see cref="System.EventHandler"/></param>
		/// <param name="e"><see cref="MouseEventArgs"/></param>
		private void VbecsBaseForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.ResetLockTimer(sender, e);
		}

		/// <summary>
		/// <see cref="VbecsBaseForm.VbecsBaseForm_KeyPress"/>
		/// </summary>
		/// <param name="sender"><see cref="System.EventHandler"/></param>
		/// <param name="e"><see cref="KeyPressEventArgs"/></param>
		private void VbecsBaseForm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			this.ResetLockTimer(sender, e);
		}

		/// <summary>
		/// Event handler for the keydown event of the VbecsBaseForm
		/// </summary>
		public delegate void KeyDownSpeakMessageEventHandler(object sender, System.EventArgs e);

		/// <summary>
		/// This keydown function is fired whenever the F9 key is pressed by a user with a visual impairment
		/// </summary>
		public event KeyDownSpeakMessageEventHandler KeyDownSpeakMessage;
		
		/// <summary>
		/// <see cref="VbecsBaseForm.VbecsBaseForm_KeyDown"/>
		/// </summary>
		/// <param name="sender"><see cref="System.EventHandler"/></param>
		/// <param name="e"><see cref="KeyEventArgs"/></param>
		private void VbecsBaseForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (LogonUser.IsVisuallyImpairedUser)
			{
				// F9 speech is raised only for visually impaired users and only when a handler is
				// attached.
				if (e != null && e.KeyCode == Keys.F9 && KeyDownSpeakMessage != null && sender != null && e != null)
                {
					KeyDownSpeakMessage(sender, e);
                }
			}
			
			// KeyPreview is set, so F1 reaches this handler even when a child control has focus.
			if (e.KeyCode == Keys.F1)
			{				
				try
				{
					Help.ShowHelp(this, VbecsConfig.Current.VBECSUserGuideURL);
				}
				catch (ArgumentException)
				{				
					// Resetting both providers keeps them from also trying to show help for the
					// form after the failure.
					hlphelpChm.ResetShowHelp(this);
					hlpHelp.ResetShowHelp(this);
					GuiMessenger.ShowMessageBox(StrRes.SysErrMsg.Common.NoRecordsFoundException(VbecsConfig.Current.VBECSUserGuideURL));
					e.Handled = true;
				}
			} 

			this.ResetLockTimer(sender, e);
		}

		#endregion
		
		#region Menu code
		/// <summary>
		/// <see cref="VbecsBaseForm.mnuCutCopyPaste_Popup"/>
		/// </summary>
		/// <param name="sender"><see cref="System.EventHandler"/></param>
		/// <param name="e"><see cref="EventArgs"/></param>
		private void mnuCutCopyPaste_Popup(object sender, System.EventArgs e)
		{
			try
			{
				// The menu item handlers act on whichever text box was active when the menu
				// opened. Any other active control disables every item.
				this.editMenuTextBox = this.ActiveControl as TextBoxBase;
				if (this.editMenuTextBox != null)
				{
					IDataObject iData = Clipboard.GetDataObject();
					if (iData != null)
					{
						// If the clipboard returns no data object, Paste keeps whatever enabled
						// state it had from the last popup.
						cmnuPaste.Enabled =(iData.GetDataPresent(DataFormats.Text));
					}
					cmnuCut.Enabled = 	    (this.editMenuTextBox.SelectionLength > 0);
					cmnuCopy.Enabled = 		(this.editMenuTextBox.SelectionLength > 0);
					cmnuDelete.Enabled = 	(this.editMenuTextBox.SelectionLength > 0);
					cmnuUndo.Enabled = 		(this.editMenuTextBox.CanUndo);
					cmnuSelectAll.Enabled = (this.editMenuTextBox.Text.Length > 0);
				} 
				else 
				{
					this.cmnuCut.Enabled = false;
					this.cmnuCopy.Enabled = false;
					this.cmnuPaste.Enabled = false;
					this.cmnuDelete.Enabled = false;
					this.cmnuUndo.Enabled = false;
					this.cmnuSelectAll.Enabled = false;
				}
			} 
			catch 
			{ 
				// Any failure while reading state leaves the menu fully disabled with no target.
				this.editMenuTextBox = null;
				this.cmnuCut.Enabled = false;
				this.cmnuCopy.Enabled = false;
				this.cmnuPaste.Enabled = false;
				this.cmnuDelete.Enabled = false;
				this.cmnuUndo.Enabled = false;
				this.cmnuSelectAll.Enabled = false;
			}
		}

		/// <summary>
		/// <see cref="VbecsBaseForm.cmnuUndo_Click"/>
		/// </summary>
		/// <param name="sender"><see cref="object"/></param>
		/// <param name="e"><see cref="EventArgs"/></param>
		private void cmnuUndo_Click(object sender, System.EventArgs e)
		{
			if (this.editMenuTextBox != null && this.editMenuTextBox.CanUndo)
			{
				this.editMenuTextBox.Undo();
				// In TextBoxBase a second Undo reverses the first. Clearing the buffer makes Undo
				// one step only.
				this.editMenuTextBox.ClearUndo();
			}
		}

		/// <summary>
		/// <see cref="VbecsBaseForm.cmnuCut_Click"/>
		/// </summary>
		/// <param name="sender"><see cref="object"/></param>
		/// <param name="e"><see cref="EventArgs"/></param>
		private void cmnuCut_Click(object sender, System.EventArgs e)
		{
			if (this.editMenuTextBox != null)
			{
				this.editMenuTextBox.Cut();
			}
		}

		/// <summary>
		/// <see cref="VbecsBaseForm.cmnuCopy_Click"/>
		/// </summary>
		/// <param name="sender"><see cref="object"/></param>
		/// <param name="e"><see cref="EventArgs"/></param>
		private void cmnuCopy_Click(object sender, System.EventArgs e)
		{
			if (this.editMenuTextBox != null)
			{
				this.editMenuTextBox.Copy();
			}
		}

		/// <summary>
		/// <see cref="VbecsBaseForm.cmnuPaste_Click"/>
		/// </summary>
		/// <param name="sender"><see cref="object"/></param>
		/// <param name="e"><see cref="EventArgs"/></param>
		private void cmnuPaste_Click(object sender, System.EventArgs e)
		{
			if (this.editMenuTextBox != null)
			{
				this.editMenuTextBox.Paste();
			}
		}

		/// <summary>
		/// <see cref="VbecsBaseForm.cmnuDelete_Click"/>
		/// </summary>
		/// <param name="sender"><see cref="object"/></param>
		/// <param name="e"><see cref="EventArgs"/></param>
		private void cmnuDelete_Click(object sender, System.EventArgs e)
		{
			if (this.editMenuTextBox != null && !this.editMenuTextBox.ReadOnly)
			{
				// Setting Text replaces the whole contents, which also clears the undo buffer and
				// moves the caret.
				this.editMenuTextBox.Text = this.editMenuTextBox.Text.Remove(
					this.editMenuTextBox.SelectionStart, 
					this.editMenuTextBox.SelectionLength);
			}
		}

		/// <summary>
		/// <see cref="VbecsBaseForm.cmnuSelectAll_Click"/>
		/// </summary>
		/// <param name="sender"><see cref="object"/></param>
		/// <param name="e"><see cref="EventArgs"/></param>
		private void cmnuSelectAll_Click(object sender, System.EventArgs e)
		{
			if (this.editMenuTextBox != null)
			{
				this.editMenuTextBox.SelectAll();
			}
		}

		#endregion
	

		/// <summary>
		/// HelpProvider switches to false if help file not found.  Now we set back to true on Load.
		/// </summary>
		/// <param name="sender"><see cref="System.EventHandler"/></param>
		/// <param name="e"><see cref="EventArgs"/></param>
		private void VbecsBaseForm_Load(object sender, System.EventArgs e)
		{
			hlpHelp.HelpNamespace = VbecsConfig.Current.VBECSUserGuideURL;
		}


		/// <summary>
		/// Resets the lock timer.
		/// </summary>
		/// <param name="sender"><see cref="System.EventHandler"/></param>
		/// <param name="e"><see cref="MouseEventArgs"/></param>
		private void VbecsBaseForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Every mouse movement counts as activity, even without a click.
			this.ResetLockTimer(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Resets the lock timer.
		/// </summary>
		private void VbecsBaseForm_MouseLeave(object sender, System.EventArgs e)
		{
			this.ResetLockTimer(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Removes tracking delegate, releases base lock.
		/// </summary>
		protected void VbecsBaseForm_Closed(object sender, System.EventArgs e)
		{
			if (this._formIsNonModal)
			{
				// A non-modal child stays subscribed to its parent until it closes. Removing a new
				// delegate works because delegates compare by target and method.
				this.RefreshParentLockTimeEvent -= new EventHandler(this._parentForm.ResetLockTimer);
				// If this form is closing and the locks have not timed out, restart the parent's locking timer
				if(!_lockTimeOutFired && !LockManager.HasBaseLockTimedout(BaseLockedFormId))
				{
					// This mirrors the modal path in ShowDialogFromLockedParent. The parent's
					// timer resumes only if the shared base lock is still live.
					this._parentForm.UnPauseLockingTimer();
				}
			}

			//Ensure that any DateControls in hierarchy are disposed of
			for(int i=0; i < this.Controls.Count; i++)
			{
				CheckForAndDisposeDateControls(this.Controls[i]);
			}
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		public VbecsBaseForm() : this(true) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="persistWindowState">Initialize persistence of window state</param>
		public VbecsBaseForm(bool persistWindowState)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();


			// Add Idle time handler to track user activity
			Application.Idle += new EventHandler(OnIdle);

			//make sure that the help provider doesnt go back to false on us
			hlpHelp.HelpNamespace = VbecsConfig.Current.VBECSUserGuideURL;

			hlphelpChm.HelpNamespace = VbecsConfig.Current.VBECSUserGuideURL;

			this._persistWindowState = persistWindowState;

			// These window types never persist their window state, so vbecsWindowState stays null
			// for them.
			if(!persistWindowState || (this.GetType().Name == "FrmCollectionFacilityMaintain")
                || this is WPF.FrmWPFContainer)
				return;

			if(!persistWindowState)
				return;
			// For example, a form type named FrmX stores its state under REGISTRY_PATH followed by
			// FrmX.
			string registryPath = System.IO.Path.Combine(REGISTRY_PATH, this.GetType().Name);

			vbecsWindowState = new PersistWindowState(this, registryPath);
		}
		/// <summary>
		/// Releases the resources used by the form.
		/// </summary>
		/// <param name="disposing"><see cref="System.Windows.Forms.Form.Dispose"/></param>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VbecsBaseForm));

			this.vbecsLogo1 = new VbecsLogo();
			this.hlpHelp = new System.Windows.Forms.HelpProvider();
			this.ttToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.errError = new VbecsErrorProvider();
			this.mnuCutCopyPaste = new System.Windows.Forms.ContextMenu();
			this.cmnuUndo = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.cmnuCut = new System.Windows.Forms.MenuItem();
			this.cmnuCopy = new System.Windows.Forms.MenuItem();
			this.cmnuPaste = new System.Windows.Forms.MenuItem();
			this.cmnuDelete = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.cmnuSelectAll = new System.Windows.Forms.MenuItem();
			this.hlphelpChm = new System.Windows.Forms.HelpProvider();
			this.lblRequiredField = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errError)).BeginInit();
			this.SuspendLayout();
			// 
			// vbecsLogo1
			// 
			this.vbecsLogo1.Dock = System.Windows.Forms.DockStyle.Top;
			this.vbecsLogo1.ForeColor = System.Drawing.Color.AntiqueWhite;
			this.vbecsLogo1.Location = new System.Drawing.Point(0, 0);
			this.vbecsLogo1.Name = "vbecsLogo1";
			this.vbecsLogo1.Size = new System.Drawing.Size(642, 30);
			this.vbecsLogo1.TabIndex = 0;
            this.vbecsLogo1.Title = null;
			this.vbecsLogo1.Font = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			// 
			// ttToolTip
			// 
			ttToolTip.AutoPopDelay = 10000;
			ttToolTip.InitialDelay = 500;
			ttToolTip.ReshowDelay = 100;
			ttToolTip.ShowAlways = true;
			// 
			// errError
			// 
			this.errError.ContainerControl = this;
			this.errError.Icon = ((System.Drawing.Icon)(resources.GetObject("errError.Icon")));
			// 
			// mnuCutCopyPaste
			// 
			this.mnuCutCopyPaste.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] {
													this.cmnuUndo,
													this.menuItem12,
													this.cmnuCut,
													this.cmnuCopy,
													this.cmnuPaste,
													this.cmnuDelete,
													this.menuItem17,
													this.cmnuSelectAll});
			this.mnuCutCopyPaste.Popup += new System.EventHandler(this.mnuCutCopyPaste_Popup);
			// 
			// cmnuUndo
			// 
			this.cmnuUndo.Index = 0;
			this.cmnuUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			this.cmnuUndo.Text = "&Undo";
			this.cmnuUndo.Click += new System.EventHandler(this.cmnuUndo_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 1;
			this.menuItem12.Text = "-";
			// 
			// cmnuCut
			// 
			this.cmnuCut.Index = 2;
			this.cmnuCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.cmnuCut.Text = "Cu&t";
			this.cmnuCut.Click += new System.EventHandler(this.cmnuCut_Click);
			// 
			// cmnuCopy
			// 
			this.cmnuCopy.Index = 3;
			this.cmnuCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.cmnuCopy.Text = "&Copy";
			this.cmnuCopy.Click += new System.EventHandler(this.cmnuCopy_Click);
			// 
			// cmnuPaste
			// 
			this.cmnuPaste.Index = 4;
			this.cmnuPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.cmnuPaste.Text = "&Paste";
			this.cmnuPaste.Click += new System.EventHandler(this.cmnuPaste_Click);
			// 
			// cmnuDelete
			// 
			this.cmnuDelete.Index = 5;
			this.cmnuDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.cmnuDelete.Text = "&Delete";
			this.cmnuDelete.Click += new System.EventHandler(this.cmnuDelete_Click);
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 6;
			this.menuItem17.Text = "-";
			// 
			// cmnuSelectAll
			// 
			this.cmnuSelectAll.Index = 7;
			this.cmnuSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.cmnuSelectAll.Text = "Select A&ll";
			this.cmnuSelectAll.Click += new System.EventHandler(this.cmnuSelectAll_Click);
			//
			// lblRequiredField
			//
			this.lblRequiredField.AutoSize = true;
			this.lblRequiredField.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblRequiredField.Location = new System.Drawing.Point(0, 459);
			this.lblRequiredField.Name = "lblRequiredField";
			this.lblRequiredField.Size = new System.Drawing.Size(82, 14);
			this.lblRequiredField.TabIndex = 2;
			this.lblRequiredField.Text = "* Required Field";
			// 
			// VbecsBaseForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(642, 473);
			this.Controls.Add(lblRequiredField);
			this.Controls.Add(this.vbecsLogo1);
			this.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "VbecsBaseForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "VBECS";
			this.Activated += new System.EventHandler(this.VbecsBaseForm_Activated);
			this.Closed += new System.EventHandler(this.VbecsBaseForm_Closed);
			this.Load += new System.EventHandler(this.VbecsBaseForm_Load);
			this.Click += new System.EventHandler(this.ResetLockTimer);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.VbecsBaseForm_Paint);
			this.DoubleClick += new System.EventHandler(this.ResetLockTimer);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VbecsBaseForm_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VbecsBaseForm_KeyPress);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VbecsBaseForm_MouseDown);
			this.MouseLeave += new System.EventHandler(this.VbecsBaseForm_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.VbecsBaseForm_MouseMove);
            hlphelpChm.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            hlphelpChm.SetShowHelp(this, true);
			((System.ComponentModel.ISupportInitialize)(this.errError)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Sets the regkey path used to retain the window's state between instances
		/// </summary>
		/// <param name="formName">Full path name in which to serialize the window state.</param>
		public void SetVbecsWindowStateRegistryPathFormName(string formName)
		{
			if(this._persistWindowState)
			{
				// Unlike the constructor, this replaces the state holder for any form type, as
				// long as persistence was requested.
				string file = Path.Combine(REGISTRY_PATH, formName);
				vbecsWindowState = new PersistWindowState(this, file);
			}

		}

		/// <summary>
		/// <see cref="VbecsLogo.Title"/>
		/// </summary>
		/// <param name="title"><see cref="VbecsLogo.Title"/></param>
		public void SetVbecsLogoTitle(string title)
		{
			this.vbecsLogo1.Title = title;
		}

		/// <summary>
		/// Handles the reading out of an item selected in a listview with checkboxes - Launches the Speak method
		/// </summary>
		/// <param name="listView">The listview containing the selected item to read out to the screen reader</param>
		public void SpeakListViewWithCheckBox(ListView listView)
		{
			if ((listView.SelectedIndices.Count>0)&&(LogonUser.IsVisuallyImpairedUser))
			{
				using (new WaitCursor())
				{
					StringBuilder fullString = new StringBuilder();
					// Only the first selected item is read.
					ListViewItem spokenItem = listView.SelectedItems[0]; 
					string[] strValues= new String[spokenItem.SubItems.Count];
					int itemSubItemCount= spokenItem.SubItems.Count;
					int listColumnCount= listView.Columns.Count;
					int maxCount= 0;


					// Get the count of titles and values
					if (itemSubItemCount<listColumnCount)
					{
						maxCount=itemSubItemCount;
					}
					else
					{
						maxCount=listColumnCount;
					}
					string stringToRead;

					//Loop through to pull the title from the column header and the values from the subitems  
					for (int i=0; i<maxCount; i++)
					{
                        // Note: coe_lin_title added to the end of the string to remove trim of trailing space on string.
						if (listView.Columns[i].Text.Trim() != string.Empty)
						{
							// Columns whose header is blank contribute only their value.
							fullString.Append(listView.Columns[i].Text + "coe lin " + "  ");
						}
						
						strValues[i] = 	spokenItem.SubItems[i].Text.Trim();

						if (spokenItem.SubItems[i].Text.Trim().Length ==0)
						{
							fullString.Append("");
						}
						else
						{
							fullString.Append(strValues[i]);
						}

						// An empty subitem still adds a separating space.
						fullString.Append(" ");



					}
					stringToRead=fullString.ToString();
					SpeakMessage(stringToRead);

				}
			
			}
		}

		/// <summary>
		/// Notifies the Main Form that all process is complete.
		/// </summary>
		public void Ready()
		{
			if(this.OnVbecsStatusChange != null)
			{
				this.OnVbecsStatusChange(this, new VbecsStatusEventArgs(VbecsStatus.Ready));
			}
		}

		/// <summary>
		/// Notifies the Main Form event that the process is broken.
		/// </summary>
		public void Stopped()
		{
			if(this.OnVbecsStatusChange != null)
			{
				// The beep sounds only when a status listener is attached.
				Utility.MessageBeep();
				OnVbecsStatusChange(this, new VbecsStatusEventArgs(VbecsStatus.Error));
			}
		}

		/// <summary>
		/// Notifies the Main Form event that a process is running.
		/// </summary>
		public void Working()
		{
			if(this.OnVbecsStatusChange != null)
			{
				OnVbecsStatusChange(this, new VbecsStatusEventArgs(VbecsStatus.Working));
			}
		}

		/// <summary>
		/// sets the tooltip text for the specific control. If passed a null will blow up 
		/// there should always be a help control.
		/// </summary>
		/// <param name="controlToSetTooltipFor">Control</param>
		/// <param name="resourceItem">tooltip text</param>
		protected void SetThisToolTip(Control controlToSetTooltipFor, StrRes.StringResourceItem resourceItem)
		{
			if (controlToSetTooltipFor == null)
			{
				throw new ArgumentNullException("controlToSetTooltipFor");
			}

            if (this.InvokeRequired)
            {
                // When called from another thread the work is queued to the UI thread. The tooltip
                // may not be set yet when this method returns.
                BeginInvoke(new Action(() => {
					ttToolTip.Active = false;
					ttToolTip.SetToolTip(controlToSetTooltipFor, resourceItem.ResString);
					ttToolTip.Active = true;
                }));
                return;
            }

			ttToolTip.Active = false;
            ttToolTip.SetToolTip(controlToSetTooltipFor, resourceItem.ResString);
            ttToolTip.Active = true;
        }

		/// <summary>
		/// Sets the help file for this control
		/// </summary>
		/// <param name="controlToSetHelpFor">control set</param>
		/// <param name="resourceItem">String Resource Item name</param>
		public void SetThisHelpFile(Control controlToSetHelpFor, StrRes.StringResourceItem resourceItem)
		{
			if(controlToSetHelpFor == null)
			{
				throw new ArgumentNullException("controlToSetHelpFor");
			}

			this.hlphelpChm.SetHelpKeyword(controlToSetHelpFor, resourceItem.ResString);
			this.hlphelpChm.SetHelpNavigator(controlToSetHelpFor, HelpNavigator.Topic);
			this.hlphelpChm.SetShowHelp(controlToSetHelpFor, true);
		}

		/// <summary>
		/// Sets this VBECS Window to close no matter what.  No confirmation.
		/// </summary>
		public void ForceToCloseWithoutConfirmation()
		{
			_forcedClosureWithoutConfirmation = true;
			this.Close();
		}

        /// <summary>
        /// Checks for specific tooltip memory leak bug and attempts to automatically handle it to prevent crash.
        /// </summary>
        private void ClearTooltipsProtectingFromMemoryLeakBug()
        {
            // This drops every control's tooltip when closing, so the tooltip keeps no references
            // to this form's controls.
            this.ttToolTip.RemoveAll();
        }

        #region Date Picker Functions/Event Handlers

        private void CheckForAndDisposeDateControls(Control control)
        {
            if (control == null)
            {
                return;
            }

            if(control is DateTimePicker)
            {
                // The picker is detached from its parent before being disposed.
                control.Parent = null;
                control.Dispose();
            }

            if(control.HasChildren)
            {
                foreach(Control childControl in control.Controls)
                {
                    CheckForAndDisposeDateControls(childControl);
                }
            }

        }
        
        #endregion

		/// <summary>
		/// Hook into the window message loop to set minimum form size on a maximized floating window.
		/// The maximum form size is being automatically set by the runtime.
		/// </summary>
		/// <param name="m"><see cref="System.Windows.Forms.Message"/></param>
		protected override void WndProc(ref Message m)
		{
			// Only MDI children adjust the tracking sizes here; other windows keep the values the
			// runtime supplies.
			if (IsMdiChild && m.Msg == WM_GETMINMAXINFO)
			{
				var mmi = (MinMaxInfo)m.GetLParam(typeof(MinMaxInfo));

				mmi.PTMinTrackSize.x = this.MinimumSize.Width;
				mmi.PTMinTrackSize.y = this.MinimumSize.Height;
				// A MaximumSize of 0 by 0 means no maximum, so the runtime's maximum tracking size
				// is kept.
				if (this.MaximumSize.Width != 0 || this.MaximumSize.Height != 0)
				{
					mmi.PTMaxTrackSize.x = this.MaximumSize.Width;
					mmi.PTMaxTrackSize.y = this.MaximumSize.Height;
				}
				// The edited structure is written back into the message's LParam before the
				// default handling runs.
				Marshal.StructureToPtr(mmi, m.LParam, true);
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// Invokes synthesizer to speak the requested message
		/// Validation errors will be read if errError contains any.
		/// </summary>
		public void SpeakMessage(string message)
		{
			if (errError != null)
			{
				var errorMsgs = errError.GetErrorMessages();
				if(errorMsgs != null && errorMsgs.Length > 0)
				{
					// Validation messages are appended directly after the message, with no
					// separator.
					message += errorMsgs;
				}
			}
			// A null or empty result, after any errors are added, is not spoken.
			if (message != null && message.Length > 0)
			{
				Utility.Speak(message);
			}
		}

		/// <summary>
		/// Windows point structure
		/// </summary>
		public struct PointApi
		{
			/// <summary>
			/// Two 32-bit integers, matching the Win32 POINT layout.
			/// </summary>
			public int x;
			public int y;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the required field label is visible.
		/// </summary>
		public bool RequiredFieldsLabel
		{
			get { return lblRequiredField.Visible; }
			set { lblRequiredField.Visible = value; }
		}

		/// <summary>
		/// Sets the logon VBECS user.
		/// </summary>
		/// <value>The logon VBECS user.</value>
		protected static VbecsUser SetThisUser
		{
			set { _thisUser = value; }
		}

		/// <summary>
		/// Retrieves the authenticated logon VBECS user.
		/// </summary>
		/// <value>The authenticated logon VBECS user.</value>
		public static VbecsUser ThisUser
		{
			get { return _thisUser; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the contents of the form have changed.
		/// </summary>
		/// <value><c>true</c> if this form is dirty; otherwise, <c>false</c>.</value>
		public virtual bool IsDirty
		{
			get { return this._Dirty; }
			set { this._Dirty = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether a recursion guard should be observed.
		/// </summary>
		/// <value><c>true</c> if a recursion guard should be observed; otherwise, <c>false</c>.</value>
		public virtual bool RecursionGuard
		{
			get { return this._recursionGuard; }
			set { this._recursionGuard = value; }
		}

		#region VBECS USER AUTHORIZATION ***********************************************
		/// <summary>
		/// Gets a value indicating whether current user is authorized for function.
		/// </summary>
		/// <param name="functionCode">The function code.</param>
		/// <returns>
		///   <c>true</c> if [is current user authorized for function] [the specified function code]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsCurrentUserAuthorizedForFunction(FunctionCode functionCode)
		{
			// With no logged-on user every function check fails.
			return _thisUser != null && _thisUser.IsAuthorizedForFunction(functionCode);
		}

		/// <summary>
		/// Gets a value indicating whether current user is authorized for any of the functions.
		/// </summary>
		/// <param name="functionCodes">The function codes.</param>
		/// <returns>
		///   <c>true</c> if [is current user authorized for any of functions] [the specified function codes]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsCurrentUserAuthorizedForAnyOfFunctions(params FunctionCode[] functionCodes)
		{
			// An empty list returns false.
			foreach (var functionCode in functionCodes)
			{
				if (IsCurrentUserAuthorizedForFunction(functionCode))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets a value indicating whether current user is authorized for the  functions.
		/// </summary>
		/// <param name="functionCodes">The function codes.</param>
		/// <returns>
		///   <c>true</c> if [is current user authorized for all functions] [the specified function codes]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsCurrentUserAuthorizedForAllFunctions(params FunctionCode[] functionCodes)
		{
			// An empty list returns true.
			foreach (var functionCode in functionCodes)
			{
				if (!IsCurrentUserAuthorizedForFunction(functionCode))
				{
					return false;
				}
			}

			return true;
		}
		#endregion VBECS USER AUTHORIZATION ********************************************

		#region Locking ***************************************************************

		// 9.8.06 Logic to automatically releast locked records when a timeout occurs on a child form.

		private bool _showLockTimeout = false;
		private static int _lockWarningFormId = -1;
		private bool _lockTimeOutFired = false;
		private static bool _displayedLockWarning = false;

		/// <summary>
		/// Used for tracking an item that need to be unlocked
		/// </summary>
		private LockManager _lockController;
		private int _lockedFormId = -1;
		private int _lockingBaseFormId =-1;
		private static int _lockedFormIdCounter;
		private static int _lockInactivityTimeout =0;
		
        /// <summary>
        /// This property is used to ignore the initial repaint event(associated with the show dialog) 
        /// This was put in due to the side effect of locking and the show dialog event.
        /// When the closing of a lock expired dialog box is occurred. the base form gets closed as well. The only reset of this value is done 
        /// when the dialog box gets closed. There for it is best at this time to reset the value when the base form gets closed.
        /// </summary>
        private static bool _ignoreLockingPaintRequests;
		private bool _pauseLockingTimer =false;
		private VbecsBaseForm _parentForm;
		
		private bool _formIsNonModal;


		/// <summary>
		/// Raised to refresh the lock timer of the parent form.
		/// </summary>
		public event EventHandler RefreshParentLockTimeEvent;

		/// <summary>
		/// Pauses the locking timer.
		/// </summary>
		protected void PauseLockingTimer()
		{
			this._pauseLockingTimer = true;
		}

		/// <summary>
		/// Marks the locks of this form as expired by a child form.
		/// </summary>
		protected void ChildLockExpired()
		{
			_didLocksExpire = true;
		}

		/// <summary>
		/// Resets and resumes the locking timer.
		/// </summary>
		protected void UnPauseLockingTimer()
		{
			// The idle time is reset before the pause is lifted. Otherwise the next idle pass
			// would measure from before the child opened and could expire the parent at once.
			this.ResetLockTimer(this, new EventArgs());
			this._pauseLockingTimer = false;
		}

		/// <summary>
		/// Shows the dialog from locked parent with the property of passing the
		/// ownership of indicating whether or not it is to expect to have locks or not.
		/// </summary>
		/// <param name="parentForm">Form - Represents the parent</param>
		/// <param name="willChildFormHaveLocks">Pauses the lock timeout on the form that calls this method only if there
		/// are plans to set locks in that form</param>
		/// <returns>DialogResult</returns>
		public DialogResult ShowDialogFromLockedParent(Form parentForm, bool willChildFormHaveLocks)
		{
			// The cast throws if the parent is not a VbecsBaseForm.
			this._parentForm = (VbecsBaseForm)parentForm;
			BaseLockedFormId = this._parentForm.BaseLockedFormId;
			// The controller may already exist with this form's own id as its base, so the
			// parent's base id is copied into it explicitly.
			LockController.BaseLockedFormId = BaseLockedFormId;
			// Registering under the parent's base id makes the base form wait for this child
			// before it closes on a timeout.
			LockManager.AddToLockAlertList(BaseLockedFormId, LockedFormId);
			// Activity here resets the parent's timer. The parent's ResetLockTimer raises its own
			// event in turn, so activity reaches every ancestor.
			RefreshParentLockTimeEvent += new EventHandler(_parentForm.ResetLockTimer);
            if (willChildFormHaveLocks)
            {
                // The parent's timer is paused only when the child will take its own locks.
                // Otherwise the parent keeps timing and is kept alive through the event above.
                _parentForm.PauseLockingTimer();
            }

			DialogResult dialogResult = this.ShowDialog(_parentForm as System.Windows.Forms.IWin32Window);
			
			RefreshParentLockTimeEvent -= new EventHandler(_parentForm.ResetLockTimer);

			// If the lock timed out OR there are certain circumstances that another lock timed out, we close this form and notify the parent of this

			if (_lockTimeOutFired  || LockManager.HasBaseLockTimedout(BaseLockedFormId))	
			{
				this._parentForm.ChildLockExpired();
				this._didLocksExpire = true;
				this.DialogResult = DialogResult.Abort;
			}
			else
			{
				_parentForm.UnPauseLockingTimer();
				this.DialogResult = dialogResult;
			}
			return this.DialogResult;
		}

		/// <summary>
		/// Shows the form from locked parent with the property of passing the
		/// ownership of indicating whether or not it is to expect to have locks or not.
		/// </summary>
		/// <param name="parentForm">Represents the parent</param>
		/// <param name="willChildFormHaveLocks">Pauses the lock timeout on the form that calls this method only if there
		/// are plans to set locks in that form</param>
		public void ShowFromLockedParent(Form parentForm, bool willChildFormHaveLocks)
		{
			this._formIsNonModal = true;
			this._parentForm = (VbecsBaseForm)parentForm;
			BaseLockedFormId = this._parentForm.BaseLockedFormId;
			LockController.BaseLockedFormId = BaseLockedFormId;
			LockManager.AddToLockAlertList(BaseLockedFormId, LockedFormId);
			RefreshParentLockTimeEvent += new EventHandler(_parentForm.ResetLockTimer);
			if(willChildFormHaveLocks)
			{
				this._parentForm.PauseLockingTimer();
			}
			this.Show();
		}

		/// <summary>
		/// Gets a value indicating whether [did locks expire].
		/// </summary>
		/// <value><c>true</c> if [did locks expire]; otherwise, <c>false</c>.</value>
		public bool DidLocksExpire
		{
			get { return this._didLocksExpire; }
		}

		/// <summary>
		/// Raises the RefreshParentLockTimeEvent.
		/// </summary>
		protected void OnRefreshParentLockTimeEvent()
		{
			if (this.RefreshParentLockTimeEvent != null)
			{
				this.RefreshParentLockTimeEvent.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Checks the user inactivity and warns about or expires the locks.
		/// </summary>
		public void OnIdle(Object sender, EventArgs e)
		{
			// Timing runs only after a successful LockUseCase or SetLocks, and stops when all
			// locks are released.
			if (_showLockTimeout == false)
			{
				return;
			}

			if (this._pauseLockingTimer)
			{
				return;
			}

			if (_idleTime != DateTime.MinValue)
			{
				TimeSpan lTimeSinceLastInput = DateTime.Now - _idleTime;				

				// Minutes and Seconds are the components of the elapsed span, not totals. With the
				// default 5-minute timeout, the warning starts once the component minutes reach 4.
				// At 4m20s idle the warning dialog gets 60 - 20 = 40 seconds. At 4m55s only 5
				// seconds would remain, which is under 10, so the locks expire at once with no
				// warning.
				if (_displayedLockWarning == false)
				{
					// Only pop the lock expiration warning if the user has not been active enough in the past 9 minutes (to avoid
					// running the idle handler)
					if(LockInactivityTimeout - lTimeSinceLastInput.Minutes <= 1 )  //We add one minute for grace
					{
					
						if(60 - lTimeSinceLastInput.Seconds < 10)								//Feb 28, 2007
						{																		//...gave time for while processing.
							// The idle time is reset first for the same reason, because
							// LockExpired shows a modal dialog while Idle keeps firing.
							this.ResetLockTimer(this, EventArgs.Empty);
							LockExpired();
							return;
						}

						// This flag is static, so only one lock warning dialog is open across all
						// forms at a time. It is cleared only after that dialog closes.
						_displayedLockWarning = true;

						renrelio.vbecs.GUI.controls.DlgLockWarning lockWarningDlg = 
							new renrelio.vbecs.GUI.controls.DlgLockWarning(60 - lTimeSinceLastInput.Seconds, this.LockController.LockFunction);

						//Always want to show the OK / Cancel capability
						lockWarningDlg.RequiredFieldsLabel = false;
							
						// Also static: it records which form owns the open warning, so that form's
						// own idle passes return early while its dialog is up.
						_lockWarningFormId = this.LockedFormId;
						// Application.Idle keeps firing for every form during this modal loop, so
						// other forms run the else branch below while the warning is shown.
						System.Windows.Forms.DialogResult dr = lockWarningDlg.ShowDialog(this);
						lockWarningDlg.Dispose();

						_displayedLockWarning = false;
						// The timer restarts whichever button was chosen. OK keeps the locks with
						// a fresh period; Cancel expires them now.
						this.ResetLockTimer(this, EventArgs.Empty);
						if (dr == DialogResult.Cancel)
						{
							LockExpired();
							return;
						}
					}
				}
				else
				{		
					// We have opened a lock warning box, so we do not want to pop additional boxes.  In addition, if we are the lock expiration 
					// warning box, we want to exit this handler without doing any processing
					if (LockedFormId == _lockWarningFormId)
					{
						// The form that opened the warning is handled by the dialog result above,
						// not by the elapsed time.
						return;
					}
					else
					{
						// If we were the one that did not open the lock warning box && our lock timer has expired, we respond to this
						// by closing this form
						if (lTimeSinceLastInput.Minutes >= LockInactivityTimeout)
						{
							// The idle time is reset before expiring so that idle passes during
							// the expiry dialog's modal loop do not reach this branch again with
							// the same elapsed time.
							this.ResetLockTimer(this, EventArgs.Empty);
							LockExpired();		// VBECS-817 -- removed Close
						}
					}
				}
			}
		}

		/// <summary>
		/// <see cref="VbecsBaseForm.ResetLockTimer"/>
		/// </summary>
		/// <param name="sender"><see cref="System.EventHandler"/></param>
		/// <param name="e"><see cref="EventArgs"/></param>
		public void ResetLockTimer(Object sender, EventArgs e)
		{
			// The parent is refreshed even when this form holds no locks, so activity in a child
			// without locks still keeps the parent's locks alive.
			this.OnRefreshParentLockTimeEvent();

			if (_showLockTimeout == false)
			{
				return;
			}

			// The idle time is recorded only while this form holds locks. DateTime.MinValue means
			// OnIdle does no timing at all.
			_idleTime = DateTime.Now;
		}

		/// <summary>
		/// This undoes the static Application.Idle subscription made in the constructor. Until it
		/// runs, Application.Idle keeps a reference to this form.
		/// </summary>
		private void DetachLocking()
		{
			// Remove the current lock alert FormId reference in the Lock Controller
			LockManager.RemoveFromLockAlertList(this.LockedFormId);
			
			// Remove Idle Handler
			Application.Idle -= new EventHandler(OnIdle);

			// Cycle through this form's recordguid values and remove any locks
			UnlockAllRecords();

			this._lockController = null;
		}

		/// <summary>
		/// Locks the use case.
		/// </summary>
		/// <returns><c>true</c> if successful, <c>false</c> otherwise</returns>
		protected bool LockUseCase()
		{
			// After a timeout, locking is not attempted again and success is reported, so callers
			// carry on without reacquiring the locks.
			if (this._lockTimeOutFired)
			{
				return true;
			}

			// BaseFormLock means the derived form never chose a lock function. That is treated as
			// a programming error, not a lock failure.
			if (this.LockController.LockFunction == LockFunctions.BaseFormLock)
			{
				throw new Exception(StrRes.SysErrMsg.Locking.LockFunctionNotSet().ResString);
			}
			
			try
			{
				Lock tmpLock = this.LockController.LockUseCase(Guid.Empty, false);

				// ShowLockConflictMessages throws for every conflict it cannot accept. Reaching
				// the next line therefore means the lock is usable.
				if(tmpLock.LockConflictIndicator(this.LockedFormId))
				{
					ShowLockConflictMessages(tmpLock);
				}
			}
			catch(LockRecordException ex)
			{
				GuiMessenger.ShowMessageBox(StrRes.InfoMsg.Common.Dynamic(ex.Message));
				// On failure every record held by the controller is released, not only the one
				// that failed.
				this.LockController.UnlockRecords();
				return false;
			}
			
			this._showLockTimeout = true;

			this.ResetLockTimer(this, EventArgs.Empty);
			
			return true;
		}


		/// <summary>
		/// Locks the use case.
		/// </summary>
		/// <param name="lockedRecordGuid">The locked record unique identifier.</param>
		/// <returns><c>true</c> if use case locking succeeded, <c>false</c> otherwise</returns>
		public bool LockUseCase(Guid lockedRecordGuid)
		{
			if (this._lockTimeOutFired)
			{
				return true;
			}

			if (this.LockController.LockFunction == LockFunctions.BaseFormLock)
			{
				throw new Exception(StrRes.SysErrMsg.Locking.LockFunctionNotSet().ResString);
			}
			
			try
			{
				Lock tmpLock = this.LockController.LockUseCase(lockedRecordGuid, false);

				if(tmpLock.LockConflictIndicator(this.LockedFormId))
				{
					ShowLockConflictMessages(tmpLock);
				}
			}
			catch(LockRecordException ex)
			{
				GuiMessenger.ShowMessageBox(StrRes.InfoMsg.Common.Dynamic(ex.Message));
				this.LockController.UnlockRecords();
				return false;
			}
			
			this._showLockTimeout = true;

			this.ResetLockTimer(this, EventArgs.Empty);
			
			return true;
		}

		/// <summary>
		/// Sets lock for the records held in the VbecsBaseForm.LockController.RecordGuids property.
		/// </summary>
		/// <returns>returns true if successful, false on lock exceptions</returns>
		protected bool SetLocks()
		{
			// An empty list succeeds without starting the inactivity timer.
			if (this.LockController.RecordGuids.Count == 0)
			{
				return true;
			}

			if (this._lockTimeOutFired)
			{
				return true;
			}

			if (this.LockController.LockFunction == LockFunctions.BaseFormLock)
			{
				throw new Exception(StrRes.SysErrMsg.Locking.LockFunctionNotSet().ResString);
			}
			
			try
			{
				foreach(Guid id in this.LockController.RecordGuids)
				{
					LockRecord(id, false);
				}
			}
			catch(LockRecordException ex)
			{
				GuiMessenger.ShowMessageBox(StrRes.InfoMsg.Common.Dynamic(ex.Message));
				this.LockController.UnlockRecords();
				return false;
			}

			this._showLockTimeout = true;

			this.ResetLockTimer(this, EventArgs.Empty);
			
			return true;
		}

		/// <summary>
		/// Sets locks.
		/// </summary>
		/// <returns><c>true</c> if locks are set, <c>false</c> otherwise</returns>
		public bool SetLocks(params Guid[] recordGuids)
		{
			if (recordGuids.Length == 0)
			{
				return true;
			}

			if (this._lockTimeOutFired)
			{
				return true;
			}

			if (this.LockController.LockFunction == LockFunctions.BaseFormLock)
			{
				throw new Exception(StrRes.SysErrMsg.Locking.LockFunctionNotSet().ResString);
			}
			
			try
			{
				foreach(Guid id in recordGuids)
				{
					LockRecord(id, false);
				}
			}
			catch(LockRecordException ex)
			{
				GuiMessenger.ShowMessageBox(StrRes.InfoMsg.Common.Dynamic(ex.Message));
				// Only the guids passed in are released, leaving other locks held by this form in
				// place.
				this.LockController.UnlockRecords(recordGuids, this.LockedFormId, this.LockController.LockFunction);
				return false;
			}

			this._showLockTimeout = true;

			this.ResetLockTimer(this, EventArgs.Empty);
			
			return true;
		}

		/// <summary>
		/// Sets multi division user center locks.
		/// </summary>
		/// <param name="recordGuids">The record guids.</param>
		/// <returns><c>true</c> if successful, <c>false</c> otherwise</returns>
		protected bool SetMUCLocks(params Guid[] recordGuids)
		{
			if (recordGuids.Length == 0)
			{
				return true;
			}

			// This method has no early return after a timeout and does not release records already
			// locked when a later one fails, unlike SetLocks.
			if (this.LockController.LockFunction == LockFunctions.BaseFormLock)
			{
				throw new Exception(StrRes.SysErrMsg.Locking.LockFunctionNotSet().ResString);
			}

			try
			{
				foreach (Guid id in recordGuids)
				{
					LockRecord(id, true);
				}
			}
			catch (LockRecordException ex)
			{
				GuiMessenger.ShowMessageBox(StrRes.InfoMsg.Common.Dynamic(ex.Message));
				return false;
			}

			this._showLockTimeout = true;

			this.ResetLockTimer(this, EventArgs.Empty);

			return true;
		}

		/// <summary>
		/// Releases all lock on records for this form's use clase.
		/// </summary>
		public void UnlockAllRecords()
		{
			// With no lock function set, this form took no use-case locks, so there is nothing to
			// release and the timer state is left unchanged.
			if(this.LockController.LockFunction == LockFunctions.BaseFormLock)
			{
				return;
			}
			
			this._showLockTimeout = false;

			this.LockController.UnlockAllRecordsForUseCaseUser(this.LockController.LockFunction, this.LockedFormId, BaseLockedFormId);
		}

		/// <summary>
		/// Releases locks on an array of records.
		/// </summary>
		/// <param name="recordGuids">The record guids.</param>
		public void ReleaseLocks(params Guid[] recordGuids)
		{
			this.LockController.UnlockRecords(recordGuids, this.LockedFormId, LockController.LockFunction);

			// Timing stops only when no locks remain after this release.
			if (this.LockController.LockCount == 0)
			{
				this._showLockTimeout = false;
			}
		}

		/// <summary>
		/// Releases lock on records held in the VbecsBaseForm.LockController.RecordGuids property.
		/// </summary>
		protected void ReleaseLocks()
		{
			this.LockController.UnlockRecords();

			if (this.LockController.LockCount == 0)
			{
				this._showLockTimeout = false;
			}
		}

		/// <summary>
		/// Releases the locks after a timeout and notifies the user.
		/// </summary>
		private void LockExpired()
		{
			// The base id is recorded as expired so that every form sharing this base id sees the
			// timeout through HasBaseLockTimedout.
			LockManager.ExpiredBaseLockedFormIds.Add(this.BaseLockedFormId);
			this._lockTimeOutFired = true;
			this.UnlockAllRecords();

			renrelio.vbecs.GUI.controls.DlgLockTimeout lockExpiredDialog = new renrelio.vbecs.GUI.controls.DlgLockTimeout(StrRes.InfoMsg.Common.LockTimeout(), this.LockController.LockFunction);
			//I added this feild because I was getting intial calls of the paint request the first time
			//through...this way i am assured it is only for the closing of the lock dialog
			_ignoreLockingPaintRequests = true;
			lockExpiredDialog.ShowDialog(this);

			if (lockExpiredDialog != null)
			{
				lockExpiredDialog.Close();
			}

			_ignoreLockingPaintRequests = false;
			// Once the dialog is gone, this forces a repaint; the Paint handler then closes the
			// form because its base lock has timed out.
			this.Invalidate();
		}

		/// <summary>
		/// Records to the lock DB tables that we lock a record for this use case.
		/// </summary>
		/// <param name="recordGuid">The record unique identifier.</param>
		/// <param name="multiDivisionLock">if set to <c>true</c> [multi division lock].</param>
		private void LockRecord(Guid recordGuid, bool multiDivisionLock)
		{
			// Empty guids are skipped silently. Duplicates and records already locked in this use
			// case are skipped by the next check.
			if (recordGuid.Equals(Guid.Empty))
			{
				return;
			}
			
			Lock tmpLock;
			if (this.LockController.IsRecordAlreadyLockedInUC(recordGuid, out tmpLock))
			{
				return;
			}

			tmpLock = this.LockController.LockRecord(recordGuid, multiDivisionLock);

			if(tmpLock.LockConflictIndicator(this.LockedFormId))
			{
				ShowLockConflictMessages(tmpLock);
			}
		}

        protected void DisplayNoWorkloadMessageIfNeeded(WorkloadProcessID workload)
        {
            DataTable dt = WorkloadEvent.GetWorkloadProcessGuidByProcessID((int)workload);

            // A null table counts as no rows, so the message is shown.
            if (dt?.Rows.Count > 0)
            {
                return;
            }

            GuiMessenger.ShowMessageBox(StrRes.InfoMsg.UC015.BR1502_NoWorkloadDefined());
        }

		/// <summary>
		/// <see cref="VbecsBaseForm.VbecsBaseForm_Paint"/>
		/// </summary>
		/// <param name="sender"><see cref="System.EventHandler"/></param>
		/// <param name="e"><see cref="PaintEventArgs"/></param>
		private void VbecsBaseForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (_ignoreLockingPaintRequests)
			{
				return;
			}

			// A timed-out chain closes children first. A child closes at once, while the base form
			// stays open until every form in its lock alert list has closed.
			if (this.LockController.IsLockCarrier(this.LockedFormId) && LockManager.HasBaseLockTimedout(this.BaseLockedFormId))
			{					
				if (this.LockedFormId == BaseLockedFormId)
				{
					if (LockManager.AllLockAlertFormsAreClosed(this.BaseLockedFormId))
					{
						this.Close();
					}
				}
				else
				{
					this.Close();
				}
				
			}
		}

		/// <summary>
		/// Throws a lock exception describing the lock conflict.
		/// </summary>
		/// <param name="tmpLock">The conflicting lock.</param>
		private void ShowLockConflictMessages(Lock tmpLock)
		{
			switch (tmpLock.LockConflictType)
			{
				// Despite the method name, nothing is shown here. Each conflict becomes a
				// LockRecordException, and callers display its message.
				case LockConflictType.NoRecordsFound:
					throw new LockRecordException(StrRes.SysErrMsg.Locking.ErrorCreatingLock().ResString);

				// These two cases fall through to the user and area checks below. So does any
				// conflict type not listed here.
				case LockConflictType.AnotherUserLockedRecord:
				case LockConflictType.SameUserLockedRecordInDifferentArea:
					break;

				case LockConflictType.PendingTestDrawnConflictByUnitId:
				case LockConflictType.PendingTestCrossmatchConflictByUnitId:
				case LockConflictType.PendingTestDrawnConflictBySpecimenResultGuid:
				case LockConflictType.PendingTestCrossmatchConflictBySpecimenResultGuid:
					throw new LockRecordException(StrRes.SysErrMsg.Locking.PendingTestConflictByUnitId(tmpLock.ConflictContext).ResString);

				case LockConflictType.PendingTestDrawnConflictBySpecimenId:
				case LockConflictType.PendingTestCrossmatchConflictBySpecimenId:
					throw new LockRecordException(StrRes.SysErrMsg.Locking.PendingTestConflictForSpecimen(tmpLock.ConflictContext).ResString);
			}

            // Login ids are compared without regard to case.
            if (tmpLock.UserNTLoginId.ToUpper() != LogonUser.LogonUserName.ToUpper())
            {
                throw new LockRecordException(StrRes.SysErrMsg.Locking.RecordAlreadyLocked(tmpLock.UserName, Common.VBECSDateTime.FormatDateTimeString(tmpLock.LockCreatedTime)).ResString);
            }

			if (tmpLock.LockFunctionId == this.LockController.LockFunction 
                && this.LockedFormId == tmpLock.LockedFormId)
			{
				// A DivisionUserCenter lock is rejected even when it belongs to this same form and
				// user.
				if (tmpLock.LockFunctionId == LockFunctions.DivisionUserCenter)
				{
					throw new LockRecordException(StrRes.SysErrMsg.Locking.RecordLockedInDifferentArea(Common.VBECSDateTime.FormatDateTimeString(tmpLock.LockCreatedTime)).ResString);
				}
				else
				{
					// For other functions, the same user, function and form are accepted only
					// within the same session.
					if (tmpLock.SessionGuid != LogonUser.VbecsSessionGuid)
					{
						throw new LockRecordException(StrRes.SysErrMsg.Locking.RecordLockedInDifferentArea(Common.VBECSDateTime.FormatDateTimeString(tmpLock.LockCreatedTime)).ResString);
					}
				}
			}
			else
			{
				throw new LockRecordException(StrRes.SysErrMsg.Locking.RecordLockedInDifferentArea(Common.VBECSDateTime.FormatDateTimeString(tmpLock.LockCreatedTime)).ResString);
			}
		}

		/// <summary>
		/// Gets the lock id of this form.
		/// </summary>
		private int LockedFormId
		{
			get
			{
				// A value of -1 means no id has been given yet. Ids come from a static counter on
				// first access, so the first form to ask gets 1 and the next gets 2. An id is
				// never reused within the process.
				if (this._lockedFormId == -1)
				{
					_lockedFormIdCounter++;
					this._lockedFormId = _lockedFormIdCounter;
				}

				return this._lockedFormId;
			}		
		}

		/// <summary>
		/// Gets the lock manager of this form.
		/// </summary>
		public LockManager LockController
		{
			get
			{
				if (this._lockController == null)
				{
					// The controller captures both ids when it is created. Code that changes
					// BaseLockedFormId afterwards must also update
					// LockController.BaseLockedFormId.
					this._lockController = new LockManager(this.LockedFormId, this.BaseLockedFormId, LockInactivityTimeout);
				}

				return this._lockController;
			}		
		}


		/// <summary>
		/// Gets or sets the lock id of the base form holding the locks.
		/// </summary>
		/// <value>The base locked form id.</value>
		public int BaseLockedFormId
		{
				get
				{
					// A value of -1 means this form is its own base. A child given a parent with
					// LockedFormId 3 reports 3 here, while its own LockedFormId is, say, 7.
					if (this._lockingBaseFormId == -1)
					{
						return this.LockedFormId;
					}

					return this._lockingBaseFormId;
				}		
				set
				{
					this._lockingBaseFormId = value;
				}		

		}

		/// <summary>
		/// Gets or sets the lock inactivity timeout.  This value should be static for all 
        /// open forms.
		/// </summary>
		/// <value>The lock inactivity timeout.</value>
		public static int LockInactivityTimeout
		{
			get
			{
				if (_lockInactivityTimeout == 0)
				{
					// Zero is treated as unset, so the timeout defaults to 5 minutes. Assigning 0
					// also returns it to 5. The value is static and shared by all forms.
					_lockInactivityTimeout = 5;
				}
				return _lockInactivityTimeout;
			}
			set
			{
				_lockInactivityTimeout = value;
			}		

		}
		
		private void VbecsBaseForm_Activated(object sender, System.EventArgs e)
		{
			// This applies the same closing rule as Paint, so a form brought back to the front
			// after a timeout also closes.
			if (LockController.IsLockCarrier(LockedFormId) && LockManager.HasBaseLockTimedout(BaseLockedFormId))
			{					
				if (LockedFormId == BaseLockedFormId)
				{
					if (LockManager.AllLockAlertFormsAreClosed(BaseLockedFormId))
					{
						Close();
					}
				}
				else
				{
					Close();
				}
			}
		}

		#endregion
	}
}
