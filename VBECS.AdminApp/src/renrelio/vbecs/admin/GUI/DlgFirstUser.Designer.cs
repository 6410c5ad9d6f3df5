using System.Drawing;
using System.Windows.Forms;
using renrelio.vbecs.BOL;
using renrelio.vbecs.Common;
using renrelio.vbecs.GUI;
namespace renrelio.vbecs.admin.GUI
{
    public class DlgFirstUser : VbecsBaseForm
    {
        private Button _btnCancel;
        private renrelio.vbecs.GUI.controls.VbecsButton _btnOk;
        private ErrorProvider errorProvider1;
        private HelpProvider _helpProvider1;
        private ToolTip _toolTip1;
        private ImageList _imageList1;
        private GroupBox _grpUserInformation;
        private Label _lblDuz;
        private TextBox _txtDuz;
        private Label _lblName;
        private TextBox _txtName;
        private TextBox _txtNtUserId;
        private Label _label1;
        private TextBox _txtNtUserName;
        private Label _label2;
        private TextBox _txtEmail;
        private Label _label4;
        private TextBox _txtInitials;
        private Label _label3;
        private System.ComponentModel.IContainer components;

        public DlgFirstUser()
        {
            InitializeComponent();
            vbecsLogo1.Title = Text;
            RequiredFieldsLabel = true;
            DialogResult = DialogResult.Cancel;
            _btnOk.Text = "&Create";
            _btnCancel.Text = "&Cancel";

            UpdateButtons();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgFirstUser));
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new renrelio.vbecs.GUI.controls.VbecsButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this._helpProvider1 = new System.Windows.Forms.HelpProvider();
            this._toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._grpUserInformation = new System.Windows.Forms.GroupBox();
            this._txtName = new System.Windows.Forms.TextBox();
            this._lblName = new System.Windows.Forms.Label();
            this._txtNtUserName = new System.Windows.Forms.TextBox();
            this._label2 = new System.Windows.Forms.Label();
            this._txtNtUserId = new System.Windows.Forms.TextBox();
            this._label1 = new System.Windows.Forms.Label();
            this._txtEmail = new System.Windows.Forms.TextBox();
            this._label4 = new System.Windows.Forms.Label();
            this._txtInitials = new System.Windows.Forms.TextBox();
            this._label3 = new System.Windows.Forms.Label();
            this._txtDuz = new System.Windows.Forms.TextBox();
            this._lblDuz = new System.Windows.Forms.Label();
            this._imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this._grpUserInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // vbecsLogo1
            // 
            this.vbecsLogo1.Size = new System.Drawing.Size(319, 30);
            this.vbecsLogo1.Title = "Define First User";
            // 
            // lblRequiredField
            // 
            this.lblRequiredField.Location = new System.Drawing.Point(0, 254);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.CausesValidation = false;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(243, 244);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // _btnOk
            // 
            this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOk.EnabledButton = false;
            this._btnOk.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnOk.Image = ((System.Drawing.Image)(null));
            this._btnOk.Location = new System.Drawing.Point(163, 244);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(75, 23);
            this._btnOk.TabIndex = 4;
            this._btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.DataMember = "";
            // 
            // _grpUserInformation
            // 
            this._grpUserInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._grpUserInformation.Controls.Add(this._txtName);
            this._grpUserInformation.Controls.Add(this._lblName);
            this._grpUserInformation.Controls.Add(this._txtNtUserName);
            this._grpUserInformation.Controls.Add(this._label2);
            this._grpUserInformation.Controls.Add(this._txtNtUserId);
            this._grpUserInformation.Controls.Add(this._label1);
            this._grpUserInformation.Controls.Add(this._txtEmail);
            this._grpUserInformation.Controls.Add(this._label4);
            this._grpUserInformation.Controls.Add(this._txtInitials);
            this._grpUserInformation.Controls.Add(this._label3);
            this._grpUserInformation.Controls.Add(this._txtDuz);
            this._grpUserInformation.Controls.Add(this._lblDuz);
            this._grpUserInformation.Location = new System.Drawing.Point(4, 32);
            this._grpUserInformation.Name = "_grpUserInformation";
            this._grpUserInformation.Size = new System.Drawing.Size(311, 200);
            this._grpUserInformation.TabIndex = 0;
            this._grpUserInformation.TabStop = false;
            this._grpUserInformation.Text = "User Information*";
            // 
            // _txtName
            // 
            this._txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtName.Location = new System.Drawing.Point(113, 40);
            this._txtName.Name = "_txtName";
            this._txtName.Size = new System.Drawing.Size(185, 20);
            this._txtName.TabIndex = 1;
            this._txtName.TextChanged += new System.EventHandler(this.SearchCriteria_TextChanged);
            this._txtName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTextboxes_KeyUp);
            // 
            // _lblName
            // 
            this._lblName.Location = new System.Drawing.Point(8, 40);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(100, 20);
            this._lblName.TabIndex = 5;
            this._lblName.Text = "VistA User Name*";
            this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtNtUserName
            // 
            this._txtNtUserName.Enabled = false;
            this._txtNtUserName.Location = new System.Drawing.Point(113, 92);
            this._txtNtUserName.MaxLength = 19;
            this._txtNtUserName.Name = "_txtNtUserName";
            this._txtNtUserName.ReadOnly = true;
            this._txtNtUserName.Size = new System.Drawing.Size(185, 20);
            this._txtNtUserName.TabIndex = 0;
            this._txtNtUserName.TextChanged += new System.EventHandler(this.SearchCriteria_TextChanged);
            this._txtNtUserName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTextboxes_KeyUp);
            // 
            // _label2
            // 
            this._label2.Location = new System.Drawing.Point(8, 92);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(80, 20);
            this._label2.TabIndex = 3;
            this._label2.Text = "NT User Name*";
            this._label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtNtUserId
            // 
            this._txtNtUserId.Enabled = false;
            this._txtNtUserId.Location = new System.Drawing.Point(113, 66);
            this._txtNtUserId.MaxLength = 19;
            this._txtNtUserId.Name = "_txtNtUserId";
            this._txtNtUserId.ReadOnly = true;
            this._txtNtUserId.Size = new System.Drawing.Size(185, 20);
            this._txtNtUserId.TabIndex = 0;
            this._txtNtUserId.TextChanged += new System.EventHandler(this.SearchCriteria_TextChanged);
            this._txtNtUserId.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTextboxes_KeyUp);
            // 
            // _label1
            // 
            this._label1.Location = new System.Drawing.Point(8, 66);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(80, 20);
            this._label1.TabIndex = 3;
            this._label1.Text = "NT User ID*";
            this._label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtEmail
            // 
            this._txtEmail.Location = new System.Drawing.Point(113, 144);
            this._txtEmail.MaxLength = 19;
            this._txtEmail.Name = "_txtEmail";
            this._txtEmail.Size = new System.Drawing.Size(185, 20);
            this._txtEmail.TabIndex = 0;
            this._txtEmail.TextChanged += new System.EventHandler(this.SearchCriteria_TextChanged);
            this._txtEmail.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTextboxes_KeyUp);
            // 
            // _label4
            // 
            this._label4.Location = new System.Drawing.Point(8, 144);
            this._label4.Name = "_label4";
            this._label4.Size = new System.Drawing.Size(70, 20);
            this._label4.TabIndex = 3;
            this._label4.Text = "E-mail";
            this._label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtInitials
            // 
            this._txtInitials.Location = new System.Drawing.Point(113, 118);
            this._txtInitials.MaxLength = 19;
            this._txtInitials.Name = "_txtInitials";
            this._txtInitials.Size = new System.Drawing.Size(185, 20);
            this._txtInitials.TabIndex = 0;
            this._txtInitials.TextChanged += new System.EventHandler(this.SearchCriteria_TextChanged);
            this._txtInitials.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTextboxes_KeyUp);
            // 
            // _label3
            // 
            this._label3.Location = new System.Drawing.Point(8, 118);
            this._label3.Name = "_label3";
            this._label3.Size = new System.Drawing.Size(70, 20);
            this._label3.TabIndex = 3;
            this._label3.Text = "Initials*";
            this._label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtDuz
            // 
            this._txtDuz.Location = new System.Drawing.Point(113, 16);
            this._txtDuz.MaxLength = 19;
            this._txtDuz.Name = "_txtDuz";
            this._txtDuz.Size = new System.Drawing.Size(185, 20);
            this._txtDuz.TabIndex = 0;
            this._txtDuz.TextChanged += new System.EventHandler(this.SearchCriteria_TextChanged);
            this._txtDuz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTextboxes_KeyUp);
            // 
            // _lblDuz
            // 
            this._lblDuz.Location = new System.Drawing.Point(8, 16);
            this._lblDuz.Name = "_lblDuz";
            this._lblDuz.Size = new System.Drawing.Size(57, 20);
            this._lblDuz.TabIndex = 3;
            this._lblDuz.Text = "DUZ*";
            this._lblDuz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _imageList1
            // 
            this._imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this._imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this._imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DlgFirstUser
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(319, 268);
            this.Controls.Add(this._grpUserInformation);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.hlphelpChm.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(300, 240);
            this.Name = "DlgFirstUser";
            this.RequiredFieldsLabel = true;
            this.hlphelpChm.SetShowHelp(this, true);
            this.Text = "VistA Users";
            this.Controls.SetChildIndex(this._btnOk, 0);
            this.Controls.SetChildIndex(this._btnCancel, 0);
            this.Controls.SetChildIndex(this._grpUserInformation, 0);
            this.Controls.SetChildIndex(this.vbecsLogo1, 0);
            this.Controls.SetChildIndex(this.lblRequiredField, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this._grpUserInformation.ResumeLayout(false);
            this._grpUserInformation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void SearchTextboxes_KeyUp(object sender, KeyEventArgs e)
        {
        }

        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);

            SetThisToolTip(this._btnCancel, StrRes.Tooltips.MUC03.ClickToCancelVistaUserSelection());

            _txtNtUserId.Text = System.Environment.UserName.ToUpper();

            System.Collections.IList vbecsAdminsADList = VbecsWindowsUser.VbecsAdminsADList;
            string accountName = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent()).Identity.Name;
            foreach (VbecsWindowsUser item in vbecsAdminsADList)
            {
                if (System.String.Equals(accountName.Substring(accountName.IndexOf("\\", System.StringComparison.Ordinal) + 1), item.LoginId, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    _txtNtUserName.Text = item.FullName;
                    break;
                }
            }

            _btnOk.EnabledButton = false;
        }

        void UpdateButtons()
        {
            if (_txtDuz.Text != string.Empty && _txtName.Text != string.Empty && _txtInitials.Text != string.Empty)
            {
                _btnOk.EnabledButton = true;
            }
            else
            {
                _btnOk.EnabledButton = false;
            }
        }

        private void SearchCriteria_TextChanged(object sender, System.EventArgs e)
        {

            UpdateButtons();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {

        }
    }
}
