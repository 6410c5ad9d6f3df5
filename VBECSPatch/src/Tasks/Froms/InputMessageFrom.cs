/*
 * Small fixed-size dialog that collects one masked text entry and hands it back through
 * ResponseMessage.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VBECSPatch.Tasks.Froms
{
	/// <summary>
	/// Summary description for InputMessageFrom.
	/// </summary>
	public class InputMessageFrom : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.TextBox PassTextBox;
		private System.ComponentModel.Container components = null;

		public InputMessageFrom()
		{
			InitializeComponent();
		}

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

		public string ResponseMessage { get { return PassTextBox.Text; } }

		/// <summary>
		/// The OK button sets DialogResult.OK and is also the AcceptButton, so Enter confirms as
		/// well. The text box masks input with '*', and ControlBox is false, so there is no
		/// title-bar close button.
		/// </summary>
		private void InitializeComponent()
		{
			this.OKBtn = new System.Windows.Forms.Button();
			this.PassTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.Location = new System.Drawing.Point(216, 16);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 0;
			this.OKBtn.Text = "OK";
			// 
			// PassTextBox
			// 
			this.PassTextBox.Location = new System.Drawing.Point(16, 16);
			this.PassTextBox.Name = "PassTextBox";
			this.PassTextBox.PasswordChar = '*';
			this.PassTextBox.Size = new System.Drawing.Size(176, 20);
			this.PassTextBox.TabIndex = 1;
			this.PassTextBox.Text = "";
			// 
			// InputMessageFrom
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(306, 63);
			this.ControlBox = false;
			this.Controls.Add(this.PassTextBox);
			this.Controls.Add(this.OKBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "InputMessageFrom";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Please Enter the Password";
			this.ResumeLayout(false);

		}
	}
}
