/*
 * Builds a warning dialog with a read-only bold message, a warning image from the form's
 * resources, a comment lookup with a free-text details box, and OK and Cancel buttons that close
 * it with their set DialogResult.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Drawing;
using renrelio.vbecs.GUI.controls;

namespace renrelio.vbecs.GUI
{
    /// <summary>
    /// Closing with OK means the user proceeds despite the listed label mismatches; Cancel means
    /// re-enter them.
    /// </summary>
    public partial class DlgLabelVerificationOverride : VbecsBaseForm
    {
        #region Controls

        private Button btnCancel;
        /// <summary>
        /// Starts disabled and closes the dialog with OK.
        /// </summary>
        private VbecsButton btnOK;
        private GroupBox grpComment;
        private GroupBox grpIcon;
        private ComboBoxLookup cmbComment;
        private Label lblComment;
        /// <summary>
        /// Multiline and capped at 255 characters; it is anchored on all sides, so it grows with
        /// the form.
        /// </summary>
        private TextBox txtComment;
        private Label lblDetails;
        private PictureBox picWarning;
        /// <summary>
        /// Borderless and read-only, so the designer-set text reads as a label.
        /// </summary>
        private TextBox txtMessage;

        #endregion

        /// <summary>
        /// Passed to cmbComment's constructor and disposed along with the form.
        /// </summary>
        private IContainer components = null;

        public DlgLabelVerificationOverride()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Runs whether or not disposing is true, so the base form always does its own cleanup.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Layout stays suspended until the end, so the controls are arranged once, after all their
        /// properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ResourceManager(typeof (DlgLabelVerificationOverride));
            this.btnCancel = new Button();
            this.btnOK = new VbecsButton();
            this.grpComment = new GroupBox();
            this.txtMessage = new TextBox();
            this.cmbComment = new ComboBoxLookup(this.components);
            this.lblComment = new Label();
            this.txtComment = new TextBox();
            this.lblDetails = new Label();
            this.grpIcon = new GroupBox();
            this.picWarning = new PictureBox();
            this.grpComment.SuspendLayout();
            this.grpIcon.SuspendLayout();
            this.SuspendLayout();
            //
            // vbecsLogo1
            //
            this.vbecsLogo1.Name = "vbecsLogo1";
            this.vbecsLogo1.Size = new Size(442, 30);
            this.vbecsLogo1.TabIndex = 3;
            this.vbecsLogo1.Title = "Verification Failed";
            //
            // lblRequiredField
            //
            this.lblRequiredField.Location = new Point(0, 267);
            this.lblRequiredField.Name = "lblRequiredField";
            this.lblRequiredField.TabIndex = 5;
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(366, 258);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            //
            // btnOK
            //
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.EnabledButton = false;
            this.btnOK.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point,
                                       ((byte) (0)));
            this.btnOK.Image = null;
            this.btnOK.Location = new Point(286, 258);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            //
            // grpComment
            //
            this.grpComment.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) |
                                     AnchorStyles.Left | AnchorStyles.Right;
            this.grpComment.Controls.Add(this.txtMessage);
            this.grpComment.Controls.Add(this.cmbComment);
            this.grpComment.Controls.Add(this.lblComment);
            this.grpComment.Controls.Add(this.txtComment);
            this.grpComment.Controls.Add(this.lblDetails);
            this.grpComment.Location = new Point(60, 32);
            this.grpComment.Name = "grpComment";
            this.grpComment.Size = new Size(376, 222);
            this.grpComment.TabIndex = 0;
            this.grpComment.TabStop = false;
            //
            // txtMessage
            //
            this.txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMessage.BorderStyle = BorderStyle.None;
            this.txtMessage.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point,
                                            ((byte) (0)));
            this.txtMessage.Location = new Point(12, 12);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.Size = new Size(344, 104);
            this.txtMessage.TabIndex = 0;
            this.txtMessage.Text =
                "Unit ID entered does not match Unit ID on record. \r\nProduct code not entered.\r\nABO/Rh not entered." +
                "\r\nExpiration date does not match expiration date on record.\r\n\r\nPlease verify labeling and cl" +
                "ick Cancel to reenter, \r\nor enter a comment and click OK to proceed.";
            this.txtMessage.TextAlign = HorizontalAlignment.Center;
            //
            // cmbComment
            //
            this.cmbComment.Anchor = AnchorStyles.Top | AnchorStyles.Left |
                                     AnchorStyles.Right;
            this.cmbComment.Interval = 100;
            this.cmbComment.Location = new Point(68, 120);
            this.cmbComment.Name = "cmbComment";
            this.cmbComment.Size = new Size(292, 22);
            this.cmbComment.TabIndex = 2;
            //
            // lblComment
            //
            this.lblComment.Location = new Point(8, 120);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new Size(60, 20);
            this.lblComment.TabIndex = 1;
            this.lblComment.Text = "Comment*";
            this.lblComment.TextAlign = ContentAlignment.MiddleLeft;
            //
            // txtComment
            //
            this.txtComment.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) |
                                     AnchorStyles.Right;
            this.txtComment.Location = new Point(68, 148);
            this.txtComment.MaxLength = 255;
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new Size(292, 66);
            this.txtComment.TabIndex = 4;
            this.txtComment.Text = "";
            //
            // lblDetails
            //
            this.lblDetails.Location = new Point(8, 144);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new Size(60, 20);
            this.lblDetails.TabIndex = 3;
            this.lblDetails.Text = "Details";
            this.lblDetails.TextAlign = ContentAlignment.MiddleLeft;
            //
            // grpIcon
            //
            this.grpIcon.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) |
                                  AnchorStyles.Left;
            this.grpIcon.Controls.Add(this.picWarning);
            this.grpIcon.Location = new Point(4, 32);
            this.grpIcon.Name = "grpIcon";
            this.grpIcon.Size = new Size(52, 222);
            this.grpIcon.TabIndex = 4;
            this.grpIcon.TabStop = false;
            //
            // picWarning
            //
            this.picWarning.Image = ((Image) (resources.GetObject("picWarning.Image")));
            this.picWarning.Location = new Point(4, 12);
            this.picWarning.Name = "picWarning";
            this.picWarning.Size = new Size(45, 45);
            this.picWarning.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picWarning.TabIndex = 0;
            this.picWarning.TabStop = false;
            //
            // DlgLabelVerificationOverride
            //
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(442, 283);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpComment);
            this.Controls.Add(this.grpIcon);
            this.hlphelpChm.SetHelpKeyword(this, "Units_UC_42.htm");
            this.hlphelpChm.SetHelpNavigator(this, HelpNavigator.Topic);
            this.MinimumSize = new Size(450, 310);
            this.Name = "DlgLabelVerificationOverride";
            this.RequiredFieldsLabel = true;
            this.hlphelpChm.SetShowHelp(this, true);
            this.Text = "VBECS - Verification Failed";
            this.Controls.SetChildIndex(this.vbecsLogo1, 0);
            this.Controls.SetChildIndex(this.lblRequiredField, 0);
            this.Controls.SetChildIndex(this.grpIcon, 0);
            this.Controls.SetChildIndex(this.grpComment, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.grpComment.ResumeLayout(false);
            this.grpIcon.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
