/*
 * A Windows Forms front end that runs configured patch actions through NAnt. OnLoad reads the
 * "VBECSPatch" configuration section and builds one tab per enabled, non-admin action, each with a
 * property grid, a tree view, a progress bar and a ProgressController stored at the same index as
 * its tab. StartBtn_Click turns the selected tab's grid values and command-line properties into
 * NAnt arguments and hands them to WinFormsStub with a tracker. The tracker relays progress back
 * to the form, and OnBuildProcessFinished and WorkingProcessFinished report the result. isRunning_
 * locks tab switching and closing while a build runs.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Configuration;
using System.Diagnostics;
using System.Xml.XPath;
using Runtime = System.Runtime;
using NAnt.Core.Util;
using NAnt.Core.VBECS;
using NAnt.Core;

namespace NAnt.WinForm
{
    /// <summary>
    /// Main window of the patch application.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button StartBtn;
        private System.Windows.Forms.Button CloseBtn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox ProgressBarImageBox;
        private System.Drawing.Bitmap WaitImage;
        private System.Windows.Forms.TabControl ActionsTab;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Holds the raw command-line arguments until OnLoad parses them. It is then replaced with
		/// the base NAnt arguments, and StartBtn_Click replaces it again with the full argument
		/// list.
		/// </summary>
		private static string[] args_ = null;

		private static string MESSAGEBOX_FAILURE_TITLE = "VBECS Patch Failed";
    private static string MESSAGEBOX_INFORMATION_TITLE = "VBECS Patch";

		private CommandLineOptions cmdlineOptions_ = new CommandLineOptions();

		/// <summary>
		/// Set when a build starts and cleared in WorkingProcessFinished. While it is true the form
		/// refuses to close and refuses to change tabs.
		/// </summary>
		private bool isRunning_ = false;
		/// <summary>
		/// Set at the end of OnBuildProcessFinished, so WorkingProcessFinished shows its own error
		/// only when the build never reported completion.
		/// </summary>
		private bool isBuildFinished_ = false;

		/// <summary>
		/// Tab index of the running action; it stays -1 until Start is pressed.
		/// </summary>
		int currentTabIndex_ = -1;

		/// <summary>
		/// Receives progress callbacks from the NAnt run and forwards them to the form and to the
		/// ProgressController of the tab that was selected when the tracker was created.
		/// </summary>
		private class VBECSPatchTracker : NAnt.Core.VBECS.IWorkingProcessTracker
		{
			private MainForm parent_form_ = null;
			ProgressController progress_cnt_ = null;

			public VBECSPatchTracker(MainForm parent_form)
			{
				parent_form_ = parent_form;
				// Picked once at construction; this is valid because tab switching is blocked
				// while the build runs.
				progress_cnt_ = parent_form_.progress_managers_[parent_form_.ActionsTab.SelectedIndex] as ProgressController;
			}

			public void ActionStarted (string msg)
			{
				progress_cnt_.OnActionStarted(msg);
			}
			public void ActionFinished (string msg)
			{
				progress_cnt_.OnActionFinished(msg);
			}

			public void BuildFinished (string error)
			{
				parent_form_.OnBuildProcessFinished(error);
			}

			/// <summary>
			/// Log messages are ignored here.
			/// </summary>
			public void BuildLogMessage (string msg)
			{
			}

			public IntPtr GetParentFormHandler ()
			{
				return parent_form_.Handle;
			}

			public object GetParentControl() { return parent_form_; }
		}

		/// <summary>
		/// Wraps a raw window handle so it can be passed where an IWin32Window owner is expected.
		/// </summary>
		class WindowWrapper : System.Windows.Forms.IWin32Window
		{
			private IntPtr _hwnd;
			public WindowWrapper(IntPtr handle)
			{
				_hwnd = handle;
			}

			public IntPtr Handle
			{
				get { return _hwnd; }
			}
		}

		private System.Windows.Forms.MainMenu mainMenu1;

		/// <summary>
		/// One ProgressController per tab, added in the same order as the tab pages, so a tab index
		/// also indexes this list.
		/// </summary>
		ArrayList progress_managers_ = new ArrayList();

    /// <summary>
    /// Construct MainWindow
    /// </summary>
    public MainForm ()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code

		private string SearchBuildFileForProperty(string property_name, string build_file)
		{
			// Load the XML document in the object model.
			XPathDocument doc = new XPathDocument(build_file); 
			
			//Create a navigator to query with XPath.
			XPathNavigator nav = doc.CreateNavigator();
			
			XPathNodeIterator iter = nav.Select(string.Format("/project/property[@name='{0}']/@value", property_name));
			if (iter == null || iter.Count == 0) return null;
			// The iterator starts before its first node, so it must be advanced before Current is
			// read.
			iter.MoveNext();
			return iter.Current.Value;
		}

		void Animate(object sender, EventArgs args)
		{
			ProgressBarImageBox.Invalidate();
		}

        override protected void OnLoad(EventArgs e)
        {
			// Created here, before the tabs, because each tree view is given this container.
			components = new System.ComponentModel.Container();

			WaitImage = Utils.ResourceUtils.GetBitmap("ProgressBar");

			ProgressBarImageBox.BackColor = this.BackColor;
			ProgressBarImageBox.Visible = false;

			this.Icon = Utils.ResourceUtils.GetIcon("MainForm");

			CommandLineParser parser = new CommandLineParser(typeof(CommandLineOptions), true);

			// Fills cmdlineOptions_ from the arguments Main stored; its Properties and BuildFile
			// are used below.
			parser.Parse (args_, cmdlineOptions_);

		  VBECSActionsContainer container = ConfigurationSettings.GetConfig("VBECSPatch") as VBECSActionsContainer;
            
		  foreach (PatchAction patch_action in container.actions_)
		  {
				// Disabled actions and admin actions get no tab.
				if (!patch_action.Enabled || patch_action.Admin) continue;

				GridProperty[] list = patch_action.griditems;
				PropertyTable temp_prop_table = new PropertyTable();

				foreach (GridProperty grid_property in list)
				{
					if (grid_property is EditableGridProperty)
					{
						EditableGridProperty prop = grid_property as EditableGridProperty;
						PropertySpec prop_spec = new PropertySpec( prop.Name, prop.ValueType, "VBECS Patch", prop.Description);
						temp_prop_table.Properties.Add(prop_spec);
						// Value priority for an editable property is a command-line override by
						// ID, then a type default when no value is configured, then the configured
						// value converted to the declared type, and otherwise an empty string.
						if (cmdlineOptions_.Properties[grid_property.ID] != null)
							temp_prop_table[prop.Name] = cmdlineOptions_.Properties[grid_property.ID];
						else if (grid_property.Value == null)
							temp_prop_table[prop.Name] = Type.GetType(prop.ValueType) == typeof(string) ? string.Empty : Activator.CreateInstance(Type.GetType(prop.ValueType));
						else if (grid_property.Value != string.Empty)
						{
							temp_prop_table[prop.Name] = Convert.ChangeType(prop.Value, Type.GetType(prop.ValueType));
							if (prop.Choices != null)
							{
								prop_spec.ConverterTypeName = typeof(CustomChoicesTypeConverter).AssemblyQualifiedName;
								// A '|' separated choice list such as "A|B|C" becomes three
								// drop-down entries through the custom type converter. This
								// happens only when a non-empty configured value exists.
								prop_spec.Attributes = new Attribute[] { new CustomChoicesAttributeList(prop.Choices.Split('|'))};
							}
						}
						else
							temp_prop_table[prop.Name] = "";
					}
					else
					{
						// A read-only info property takes a command-line override first. Failing
						// that it falls back to the matching property in the build file, and is
						// shown under the "Info" category.
						if (cmdlineOptions_.Properties[grid_property.ID] != null) grid_property.Value = cmdlineOptions_.Properties[grid_property.ID];
						if (grid_property.Value == null) grid_property.Value = SearchBuildFileForProperty(grid_property.ID, cmdlineOptions_.BuildFile);

						PropertySpec prop_spec = new PropertySpec( grid_property.Name, typeof(string), "Info", grid_property.Description);
						prop_spec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
						temp_prop_table.Properties.Add(prop_spec);
						temp_prop_table[grid_property.Name] = grid_property.Value;
					}
				}

				AppSettingsReader app_settings = new AppSettingsReader();

				// Base NAnt options: the custom listener as logger, the log file path from the
				// "nant.winform.logfile" app setting, and the net-1.1 target framework. They are
				// rebuilt identically for every action.
				args_ = new string[] {"-logger:NAnt.Core.VBECS.Listener",
											 string.Format("-l:{0}", app_settings.GetValue("nant.winform.logfile", typeof(String)) as string),
											 "-t:net-1.1"};

				PropertyGrid property_grid = new PropertyGrid();
				property_grid.ToolbarVisible = false;

				property_grid.SelectedObject = temp_prop_table;
				property_grid.Dock = DockStyle.Top;
				property_grid.LargeButtons = false;
				property_grid.LineColor = System.Drawing.SystemColors.ScrollBar;
				property_grid.Location = new System.Drawing.Point(0, 0);
				property_grid.Name = "PropertiesGrid";
				property_grid.Size = new System.Drawing.Size(448, 288);
				property_grid.TabIndex = 0;
				property_grid.Text = "PropertyGrid";
				property_grid.ViewBackColor = System.Drawing.SystemColors.Window;
				property_grid.ViewForeColor = System.Drawing.SystemColors.WindowText;

				property_grid.PropertySort = PropertySort.Categorized;

				// Docking lays out the last-added control first. Adding the grid last puts it at
				// the top, the splitter under it, and the fill panel in the remaining space.
				Splitter splitter = new Splitter();
				splitter.Dock = DockStyle.Top;
				splitter.BorderStyle = BorderStyle.FixedSingle;
				splitter.Name = "MainSplitter";
				splitter.Size = new System.Drawing.Size(448, 5);
				splitter.TabIndex = 1;
				splitter.TabStop = false;

				VBECSPatchTreeView treeView1 = new VBECSPatchTreeView(components);
				treeView1.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
				treeView1.ImageIndex = -1;
				treeView1.Name = "PatchProcessTreeView";
				treeView1.SelectedImageIndex = -1;
				treeView1.Dock = DockStyle.Fill;
				treeView1.TabIndex = 2;

				ProgressBar progressBar = new ProgressBar();
				progressBar.Location = new System.Drawing.Point(0, 0);
				progressBar.Name = "ProgressBarCnt";
				progressBar.Size = new System.Drawing.Size(440, 24);
				progressBar.Dock = DockStyle.Top;
				progressBar.TabIndex = 3;

				Panel treeViewPanel = new Panel();
				treeViewPanel.Controls.Add(treeView1);
				// Added after the fill tree view, so the progress bar docks at the top of the
				// panel and the tree view fills the rest.
				treeViewPanel.Controls.Add(progressBar);
				treeViewPanel.Dock = DockStyle.Fill;
				treeViewPanel.Name = "BottomPanel";

				VBECSTabPage patch_tab = new VBECSTabPage(patch_action.Name, property_grid);
				patch_tab.Controls.Add(treeViewPanel);
				patch_tab.Controls.Add(splitter);
				patch_tab.Controls.Add(property_grid);

				ActionsTab.TabPages.Add(patch_tab);

				ProgressController progressController = new ProgressController(patch_action.ID, patch_action.checkpoints);
				progressController.AddItem(treeView1);
				progressController.AddItem(new VBECSProgressBar(progressBar));
				// Keeps the controller's index equal to the tab page's index.
				progress_managers_.Add(progressController);
			}
			ActionsTab.SelectedIndexChanged += new EventHandler(ActionsTab_SelectedIndexChanged);

			base.OnLoad(e);
		}

		/// <summary>
		/// A tab page that remembers its own property grid, so StartBtn_Click can find the grid of
		/// the selected tab.
		/// </summary>
		class VBECSTabPage : TabPage
		{
			PropertyGrid action_grid_ = null;

			public VBECSTabPage (string name, PropertyGrid action_grid) : base(name)
			{
				action_grid_ = action_grid;
			}

			public PropertyGrid ActionGrid { get { return action_grid_; } }
		}
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
   			this.StartBtn = new System.Windows.Forms.Button();
			this.CloseBtn = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ActionsTab = new System.Windows.Forms.TabControl();
			this.ProgressBarImageBox = new System.Windows.Forms.PictureBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// StartBtn
			// 
			this.StartBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.StartBtn.Location = new System.Drawing.Point(360, 547);
			this.StartBtn.Name = "StartBtn";
			this.StartBtn.TabIndex = 0;
			this.StartBtn.Text = "Start";
			this.StartBtn.Click += new System.EventHandler(this.StartBtn_Click);
			// 
			// CloseBtn
			// 
			this.CloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.CloseBtn.Location = new System.Drawing.Point(272, 547);
			this.CloseBtn.Name = "CloseBtn";
			this.CloseBtn.TabIndex = 0;
			this.CloseBtn.Text = "Close";
			this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.ActionsTab);
			this.panel1.Controls.Add(this.ProgressBarImageBox);
			this.panel1.Controls.Add(this.CloseBtn);
			this.panel1.Controls.Add(this.StartBtn);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(440, 581);
			this.panel1.TabIndex = 5;
			// 
			// ActionsTab
			// 
			this.ActionsTab.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.ActionsTab.Location = new System.Drawing.Point(0, 0);
			this.ActionsTab.Name = "ActionsTab";
			this.ActionsTab.SelectedIndex = 0;
			this.ActionsTab.Size = new System.Drawing.Size(440, 536);
			this.ActionsTab.TabIndex = 5;
			// 
			// ProgressBarImageBox
			// 
			this.ProgressBarImageBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ProgressBarImageBox.Location = new System.Drawing.Point(16, 550);
			this.ProgressBarImageBox.Name = "ProgressBarImageBox";
			this.ProgressBarImageBox.Size = new System.Drawing.Size(248, 24);
			this.ProgressBarImageBox.TabIndex = 4;
			this.ProgressBarImageBox.TabStop = false;
			this.ProgressBarImageBox.Paint += new System.Windows.Forms.PaintEventHandler(this.ProgressBarImageBox_Paint);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 581);
			this.Controls.Add(this.panel1);
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(448, 568);
			this.Name = "MainForm";
			this.Text = "VBECS Patch";
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.Closing += new CancelEventHandler(this.MainForm_Closing);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
		[STAThread]
        static void Main( string[] args )
        {
			try
			{
				// Stored statically before the form exists because OnLoad parses it.
				args_ = args;
				Application.Run(new MainForm() );
			}
			catch (Exception ex)
			{
				MessageBox.Show(null, ex.ToString(), MESSAGEBOX_FAILURE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Any exception that escapes the message loop ends the process with exit code -1
				// after the message is shown.
				Environment.Exit (-1);    // system exit with error code of -1
			}
		}

      private void StartBtn_Click(object sender, System.EventArgs e)
		{
			PropertyGrid property_grid = ((VBECSTabPage)ActionsTab.SelectedTab).ActionGrid;

			// Retrieve the currently displaying properties
			PropertyTable pTable = property_grid.SelectedObject as PropertyTable;

			// Retrieve the selected patch action
			VBECSActionsContainer container = ConfigurationSettings.GetConfig("VBECSPatch") as VBECSActionsContainer;
			// The action is looked up by tab index, relying on the enabled-action list being in
			// the same order as the tabs.
			PatchAction patch_action = container.GetAllEnabledActions()[ActionsTab.SelectedIndex];

			GridProperty[] list = patch_action.griditems;

			ArrayList cmdline_args = new ArrayList();
			ArrayList empty_args = new ArrayList();

			// Iterate through the properties passing them as properties to the process
			foreach (GridProperty property in list)
			{
				// Info-only properties are never passed on. Empty values are skipped unless the
				// property is marked FailOnEmpty.
				if (property.InfoOnly || (pTable[property.Name] != null && pTable[property.Name].ToString() == string.Empty && !property.FailOnEmpty))
					continue;

				// A value counts as not supplied if it is null, empty, or contains bracketed text.
				// For example "[enter server]" is reported as missing.
				if (pTable[property.Name] == null || pTable[property.Name].ToString() == string.Empty ||
						Regex.IsMatch(pTable[property.Name].ToString(), @"\[.+\]")) // if property is required but not given
					empty_args.Add(property.Name);
				else
				{
					// For ID "db.server" and value "srv1" this adds "-D:db.server=srv1". The same
					// ID is removed from the command-line overrides so the loop below does not
					// pass it twice.
					cmdline_args.Add(string.Format("-D:{0}={1}", property.ID, pTable[property.Name]));
					if (cmdlineOptions_.Properties[property.ID] != null)
						cmdlineOptions_.Properties.Remove(property.ID);
				}
			}
                       
			// Command-line properties with no matching grid item are passed through unchanged.
			foreach (string key in cmdlineOptions_.Properties.AllKeys)
				cmdline_args.Add(string.Format("-D:{0}={1}", key, cmdlineOptions_.Properties[key]));

			// Nothing is locked or started until every required field has a value.
			if (empty_args.Count > 0)
			{
				string m = "";
				foreach (string arg in empty_args)
					m += string.Format("- \"{0}\"\r\n", arg);
				MessageBox.Show(this, string.Format("The following required fields were not supplied:\r\n\r\n{0}", m), MESSAGEBOX_INFORMATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Makes every grid row read-only once the run is accepted. Reassigning SelectedObject
			// makes the grid pick up the new attributes.
			foreach (PropertySpec prop in pTable.Properties)
				prop.Attributes = new Attribute[]{ReadOnlyAttribute.Yes};
						
			property_grid.SelectedObject = pTable;

			// Cache the tab index of the patch action to be started
			currentTabIndex_ = ActionsTab.SelectedIndex;
                    

			// Final order: the -D properties, then the base logger, log and framework options,
			// then the action ID as target, then the build file.
			foreach (string arg in args_)
				cmdline_args.Add(arg);

			cmdline_args.Add(patch_action.ID);
			cmdline_args.Add(string.Format("-buildfile:{0}",patch_action.BuildFile));

			args_ = cmdline_args.ToArray(typeof(string)) as string[];

			// Removing before adding keeps exactly one subscription of this handler.
			WinFormsStub.WorkingProcessFinish -= new WinFormsStub.WorkingProcessFinishDelegate(WorkingProcessFinished);
			WinFormsStub.WorkingProcessFinish += new WinFormsStub.WorkingProcessFinishDelegate (WorkingProcessFinished);

			VBECSPatchTracker tracker = new VBECSPatchTracker (this);

			try
			{
				isRunning_ = true;
				WinFormsStub.WinFormStubMain (args_, tracker);
				ProgressBarImageBox.Visible = true;
				ImageAnimator.Animate(WaitImage, new System.EventHandler(this.Animate));
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.ToString(), MESSAGEBOX_FAILURE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				isRunning_ = false;
				// A failure to start the run ends the process.
				Environment.Exit (-1);    // system exit with error code of -1
			}
			finally
			{
				// Runs whether or not the start succeeded, so Start can be pressed only once per
				// session.
				StartBtn.Enabled = false;
			}
		}

		public void WorkingProcessFinished (Exception ex)
		{
			// Only reports an error if OnBuildProcessFinished never ran. A null exception still
			// produces a generic failure message.
			if (!isBuildFinished_)
				if (ex != null)
                    MessageBox.Show(this, ex.ToString(), MESSAGEBOX_FAILURE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
					MessageBox.Show(this, "The VBECS Patch process encountered a severe error."
                                          , MESSAGEBOX_FAILURE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);

			// Clearing this allows the form to close and tabs to change again.
			isRunning_ = false;
		}

		private void OnBuildProcessFinished(string err_msg)
		{
			ImageAnimator.StopAnimate(WaitImage, new System.EventHandler(this.Animate));
			ProgressBarImageBox.Visible = false;
			// The selected tab is still the started one because switching was blocked while
			// running. A null err_msg is treated as success.
			ProgressController progressController = progress_managers_[ActionsTab.SelectedIndex] as ProgressController;
			progressController.OnBuildFinished(err_msg == null);

			MessageBoxExLib.MessageBoxEx err_msgbox = MessageBoxExLib.MessageBoxExManager.CreateMessageBox("msgbox");

			MessageBoxExLib.MessageBoxExButton log_button = new MessageBoxExLib.MessageBoxExButton();
			log_button.Text = "Open Log File";
			log_button.Value = null;
			log_button.HelpText = "Opens VBECS Patch log output file in Notepad";
			log_button.OnClickDelegate = new System.EventHandler(ShowLog_Click);
			err_msgbox.AddButton(log_button);
			
			err_msgbox.AddButton("Close", "Close");

			if (err_msg == null)
			{
				err_msgbox.Caption = MESSAGEBOX_INFORMATION_TITLE;
				err_msgbox.Text = "The VBECS Patch process completed successfully.";
				err_msgbox.Icon = MessageBoxExLib.MessageBoxExIcon.Information;

				// Invoke runs ShowModalDialog on the thread that owns the form's handle, whichever
				// thread calls this method.
				this.Invoke(new ShowModalDialogDelegate (ShowModalDialog), new object[] { err_msgbox });
			}
			else
			{
				// Look for other errors
				try
				{
					err_msgbox.Caption = MESSAGEBOX_FAILURE_TITLE;
					AppSettingsReader app_settings = new AppSettingsReader();
					string log_file = app_settings.GetValue("nant.winform.logfile", typeof(String)) as string;

					if (File.Exists (log_file))
					{
						string log_contents;
						using (FileStream log_filestream = new FileStream (log_file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						using (StreamReader log_reader = new StreamReader (log_filestream))
							log_contents = log_reader.ReadToEnd ();

						// Each match spans from "BUILD FAILED" to the next "Total time: ...
						// seconds". (?s) lets the span cross line breaks.
						MatchCollection matches = Regex.Matches (log_contents, @"(?s)BUILD FAILED.*?Total time:[^s]+seconds");

						if (matches.Count > 1)
						{
							err_msg += "\r\n\r\nOther errors found in the log output:";
							int ctr = 0;
							foreach (Match match in matches)
							{
								// Every match except the last is appended. With three matches the
								// first two are added, and with one match nothing is added.
								if (ctr++ == matches.Count - 1) break;
								err_msg += "\r\n\r\n";
								err_msg += match.Value + "\r\n---------------------------------------------------------------------";
							}
						}
					}
				}
				catch (Exception e)
				{
					// A failure while reading the log is shown, but the main error dialog below
					// still appears.
					MessageBox.Show (this, "ERROR3! " + e.Message, MESSAGEBOX_FAILURE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				err_msgbox.Text = err_msg;
				err_msgbox.Icon = MessageBoxExLib.MessageBoxExIcon.Error;

				this.Invoke(new ShowModalDialogDelegate (ShowModalDialog), new object[] { err_msgbox });
		}

			// Set after the dialog is queued so that WorkingProcessFinished does not show a second
			// error.
			isBuildFinished_ = true;
		}

		/// <summary>
		/// Handler for the "Open Log File" button. It opens the configured log file in Notepad from
		/// the log's directory, or reports that the file is missing.
		/// </summary>
		void ShowLog_Click ( object sender, System.EventArgs e)
		{
			AppSettingsReader app_settings = new AppSettingsReader();
			string log_file = app_settings.GetValue("nant.winform.logfile", typeof(string)) as string;

			FileInfo log_file_obj = new FileInfo(log_file);

			if (!log_file_obj.Exists)
				MessageBox.Show(this, string.Format("Log file wasn't found [{0}]", log_file_obj.FullName), MESSAGEBOX_FAILURE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
			{
				Process process2 = null;
				try
				{
					process2 = new Process();
					process2.StartInfo.WorkingDirectory=log_file_obj.DirectoryName;
					process2.StartInfo.FileName="notepad";
					process2.StartInfo.Arguments= log_file_obj.Name;
					process2.StartInfo.CreateNoWindow = false;
                    process2.Start();
				}
				catch(Exception ex)
				{
					MessageBox.Show(this, ex.Message, MESSAGEBOX_FAILURE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private delegate void ShowModalDialogDelegate (MessageBoxExLib.MessageBoxEx dialog);

		private void ShowModalDialog (MessageBoxExLib.MessageBoxEx dialog)
		{
			dialog.Show(this);
		}

		private void MainForm_Closing(object sender, CancelEventArgs e)
		{
			// Cancels the close request while a build is running.
			if (isRunning_)
			{
				MessageBox.Show(this, "The VBECS Patch process is still running. Please wait for the patch to complete before closing this window.", MESSAGEBOX_INFORMATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
			}
		}

		private void CloseBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void MainForm_Resize(object sender, System.EventArgs e)
		{
		}

		private void ProgressBarImageBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Advances the animated bitmap to its current frame. Animate invalidates the box on
			// each frame change, which triggers this paint.
			ImageAnimator.UpdateFrames();

			Bitmap image = new Bitmap(WaitImage, WaitImage.Width, WaitImage.Height);

			e.Graphics.Clear(ProgressBarImageBox.BackColor);
			e.Graphics.DrawImage(image, new System.Drawing.Point (0, 0));
		}

		private void ActionsTab_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Puts the selection back on the running tab. Setting SelectedIndex raises this event
			// again, but the index then matches and nothing repeats.
			if (isRunning_ && (currentTabIndex_ != ActionsTab.SelectedIndex))
			{
				ActionsTab.SelectedIndex = currentTabIndex_;
				MessageBox.Show(this, "You cannot switch tabs after the patch process has been started.", MESSAGEBOX_INFORMATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
