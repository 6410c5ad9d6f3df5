/*
 * Holds the admin single-user-mode locks for as long as a small window stays open, and reports the
 * outcome through two log files beside the executable. Main takes the lock, refuses when a VBECS
 * mutex already exists, writes its success message and exit code 0, then runs the form. Closing
 * the form ends the using block and frees the locks. Any failure instead writes its message and
 * -1, prints the message and ends the process with -1.
 */
#region

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

#endregion

namespace VBECSLockWin
{
    public class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Log files are written beside the executable, at the directory found once when the class
        /// is first used.
        /// </summary>
        private static String assembly_path_ = GetExecutingAssemblyPath();
        private System.Windows.Forms.GroupBox grpTitle;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnClose;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public MainForm()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            this.btnClose = new System.Windows.Forms.Button();
            this.grpTitle = new System.Windows.Forms.GroupBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.grpTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.Location = new System.Drawing.Point(338, 169);
            this.btnClose.Name = "btnClose";
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grpTitle
            // 
            this.grpTitle.Controls.Add(this.lblMessage);
            this.grpTitle.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpTitle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grpTitle.Location = new System.Drawing.Point(8, 8);
            this.grpTitle.Name = "grpTitle";
            this.grpTitle.Size = new System.Drawing.Size(408, 144);
            this.grpTitle.TabIndex = 2;
            this.grpTitle.TabStop = false;
            this.grpTitle.Text = "VBECS Lock Utility:";
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(8, 16);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(392, 120);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.Text = "If this application is visible, it signifies a VBECS patch is in progress or has" +
                " encountered a serious error.\n\nVBECS cannot start while the VBECS Lock Utility i" +
                "s running.\n\nClose this window ONLY if you have been instructed to do so by the p" +
                "atch process or support personnel.";
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(426, 200);
            this.Controls.Add(this.grpTitle);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "VBECS Lock";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.grpTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main( )
        {
            try
            {
                // Constructing the lock keeps the admin single-user-mode mutexes open until this
                // block ends, after the form closes. A timeout on the global sync mutex throws
                // here and is logged as -1.
                using (renrelio.vbecs.admin.GUI.VbecsAdminSingleUserModeLock singleUserModeLock_ = new renrelio.vbecs.admin.GUI.VbecsAdminSingleUserModeLock())
                {
                    // Either VBECS mutex already existing makes this true; the throw disposes the
                    // lock before the catch writes the failure logs.
                    if ( singleUserModeLock_.IsVbecsRunningOnServer )
                        throw new System.ApplicationException( "VBECS Is Running On The Server" );

                    // Exit code 0 is written before the form is shown, so it records that the lock
                    // was taken, not how the window later closed.
                    WriteDataToFile( "Output.Log", "No VBECS applications will be allowed to start." );
                    WriteDataToFile( "ExitCode.Log", "0" );

                    // Run returns only when the form closes, so the locks last exactly as long as
                    // the window.
                    Application.Run( new MainForm() );
                }
            }
            catch( Exception e )
            {
                WriteDataToFile( "Output.Log", e.Message );
                WriteDataToFile( "ExitCode.Log", "-1" );

                Console.WriteLine( e.Message );
                // Main returns void, so Exit is what gives the process the same -1 that
                // ExitCode.Log holds.
                System.Environment.Exit( -1 );
            }
        }

        private static String GetExecutingAssemblyPath()
        {
            String sAssemblyPath = Assembly.GetExecutingAssembly().CodeBase;
            sAssemblyPath = new Uri( sAssemblyPath ).LocalPath;

            return Path.GetDirectoryName( sAssemblyPath );
        }

        private static void WriteDataToFile( string file_name, string data )
        {
            // FileMode.Create truncates the file, so each log keeps only the last message written.
            using ( FileStream file_stream = File.Open( Path.Combine( assembly_path_, file_name ), FileMode.Create ) )
            {
                using ( StreamWriter writer = new StreamWriter( file_stream ) )
                {
                    writer.Write( data );
                }
            }
        }

        /// <summary>
        /// Closing the form lets Main's using block end, which releases the locks.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
