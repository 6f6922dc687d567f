/*
 * Builds the fixed dialog frame that other forms derive from: clicking OK or Cancel raises
 * OKClicked or CancelClicked. Because Cancel's own DialogResult is cleared, Escape or Cancel
 * closes the dialog only if a handler sets a result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorreVio
{
	/// <summary>
	/// Base of the program's fixed dialogs: an OK and a Cancel button at the bottom right. The
	/// buttons only raise OKClicked and CancelClicked; the derived dialog sets DialogResult.
	/// </summary>
	public class DefaultDialog : System.Windows.Forms.Form
	{
		public delegate void ButtonClickDelegate(object sender, System.EventArgs e);
		public event ButtonClickDelegate OKClicked;
		public event ButtonClickDelegate CancelClicked;

		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DefaultDialog()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.Location = new System.Drawing.Point(312, 352);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Location = new System.Drawing.Point(408, 352);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// DefaultDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			// Setting CancelButton gives the button DialogResult.Cancel; the derived dialog's
			// CancelClicked handler sets the result instead.
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.ClientSize = new System.Drawing.Size(504, 392);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DefaultDialog";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// With no subscriber, the click does nothing and the dialog stays open.
			if (OKClicked != null)
			{
				OKClicked(sender, e);
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if (CancelClicked != null)
			{
				CancelClicked(sender, e);
			}
		}
	}
}
