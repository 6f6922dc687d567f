/*
 * Provides a port-memo editor. Each property reads or writes its control directly, so values set
 * before ShowDialog are shown and values read afterwards reflect the user's edits. The OK and
 * Cancel handlers set DialogResult, which closes the modal dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorreVio
{
	/// <summary>
	/// Modal dialog that edits one port memo; the caller fills its properties and reads them back
	/// when the result is OK.
	/// </summary>
	public class FormMemo : DefaultDialog
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBoxSender;
		private System.Windows.Forms.TextBox textBoxSubject;
		private System.Windows.Forms.DateTimePicker dateTimePickerSend;
		private System.Windows.Forms.TextBox textBoxDocument;
		private System.Windows.Forms.NumericUpDown numericUpDownHoursPrior;
		private System.Windows.Forms.NumericUpDown numericUpDownHoursValid;
		private System.Windows.Forms.CheckBox checkBoxThisShipOnly;
		private System.Windows.Forms.TextBox textBoxMemo;

		public FormMemo()
		{
			InitializeComponent();
			// Without these handlers the inherited buttons would never close the dialog.
			this.CancelClicked += new DefaultDialog.ButtonClickDelegate(FormMemo_CancelClicked);
			this.OKClicked += new DefaultDialog.ButtonClickDelegate(FormMemo_OKClicked);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.textBoxSender = new System.Windows.Forms.TextBox();
			this.textBoxSubject = new System.Windows.Forms.TextBox();
			this.dateTimePickerSend = new System.Windows.Forms.DateTimePicker();
			this.textBoxDocument = new System.Windows.Forms.TextBox();
			this.numericUpDownHoursPrior = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownHoursValid = new System.Windows.Forms.NumericUpDown();
			this.checkBoxThisShipOnly = new System.Windows.Forms.CheckBox();
			this.textBoxMemo = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHoursPrior)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHoursValid)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 20);
			this.label1.TabIndex = 2;
			this.label1.Text = "From:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Subject:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 20);
			this.label3.TabIndex = 4;
			this.label3.Text = "Date sent:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 100);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 20);
			this.label4.TabIndex = 5;
			this.label4.Text = "Document:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 128);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(136, 20);
			this.label5.TabIndex = 6;
			this.label5.Text = "Hours prior arrival:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 156);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(136, 20);
			this.label6.TabIndex = 7;
			this.label6.Text = "Hours valid:";
			// 
			// textBoxSender
			// 
			this.textBoxSender.Location = new System.Drawing.Point(160, 16);
			this.textBoxSender.Name = "textBoxSender";
			this.textBoxSender.Size = new System.Drawing.Size(328, 20);
			this.textBoxSender.TabIndex = 8;
			// 
			// textBoxSubject
			// 
			this.textBoxSubject.Location = new System.Drawing.Point(160, 44);
			this.textBoxSubject.Name = "textBoxSubject";
			this.textBoxSubject.Size = new System.Drawing.Size(328, 20);
			this.textBoxSubject.TabIndex = 9;
			// 
			// dateTimePickerSend
			// 
			this.dateTimePickerSend.CustomFormat = "dd MMM yyy HH:mm";
			this.dateTimePickerSend.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerSend.Location = new System.Drawing.Point(160, 72);
			this.dateTimePickerSend.Name = "dateTimePickerSend";
			this.dateTimePickerSend.Size = new System.Drawing.Size(328, 20);
			this.dateTimePickerSend.TabIndex = 10;
			// 
			// textBoxDocument
			// 
			this.textBoxDocument.Location = new System.Drawing.Point(160, 100);
			this.textBoxDocument.Name = "textBoxDocument";
			this.textBoxDocument.Size = new System.Drawing.Size(328, 20);
			this.textBoxDocument.TabIndex = 11;
			// 
			// numericUpDownHoursPrior
			// 
			this.numericUpDownHoursPrior.DecimalPlaces = 1;
			this.numericUpDownHoursPrior.Location = new System.Drawing.Point(160, 128);
			this.numericUpDownHoursPrior.Maximum = new System.Decimal(new int[] {100000, 0, 0, 0});
			this.numericUpDownHoursPrior.Name = "numericUpDownHoursPrior";
			this.numericUpDownHoursPrior.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownHoursPrior.TabIndex = 12;
			// 
			// numericUpDownHoursValid
			// 
			this.numericUpDownHoursValid.DecimalPlaces = 1;
			this.numericUpDownHoursValid.Location = new System.Drawing.Point(160, 156);
			this.numericUpDownHoursValid.Maximum = new System.Decimal(new int[] {100000, 0, 0, 0});
			this.numericUpDownHoursValid.Name = "numericUpDownHoursValid";
			this.numericUpDownHoursValid.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownHoursValid.TabIndex = 13;
			// 
			// checkBoxThisShipOnly
			// 
			this.checkBoxThisShipOnly.Location = new System.Drawing.Point(256, 156);
			this.checkBoxThisShipOnly.Name = "checkBoxThisShipOnly";
			this.checkBoxThisShipOnly.Size = new System.Drawing.Size(232, 20);
			this.checkBoxThisShipOnly.TabIndex = 14;
			this.checkBoxThisShipOnly.Text = "Only for this ship";
			// 
			// textBoxMemo
			// 
			this.textBoxMemo.Location = new System.Drawing.Point(16, 188);
			this.textBoxMemo.Multiline = true;
			this.textBoxMemo.Name = "textBoxMemo";
			this.textBoxMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxMemo.Size = new System.Drawing.Size(472, 144);
			this.textBoxMemo.TabIndex = 15;
			// 
			// FormMemo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 392);
			this.Controls.Add(this.textBoxMemo);
			this.Controls.Add(this.checkBoxThisShipOnly);
			this.Controls.Add(this.numericUpDownHoursValid);
			this.Controls.Add(this.numericUpDownHoursPrior);
			this.Controls.Add(this.textBoxDocument);
			this.Controls.Add(this.dateTimePickerSend);
			this.Controls.Add(this.textBoxSubject);
			this.Controls.Add(this.textBoxSender);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "FormMemo";
			this.Text = "Port memo";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHoursPrior)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHoursValid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void FormMemo_CancelClicked(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void FormMemo_OKClicked(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		#region Helper functions
		public string Sender
		{
			get { return textBoxSender.Text; }
			set { textBoxSender.Text = value; }
		}

		public string Subject
		{
			get { return textBoxSubject.Text; }
			set { textBoxSubject.Text = value; }
		}

		public string Memo
		{
			get { return textBoxMemo.Text; }
			set { textBoxMemo.Text = value; }
		}

		public string DocumentPath
		{
			get { return textBoxDocument.Text; }
			set { textBoxDocument.Text = value; }
		}

		public double HoursPriorArrival
		{
			get { return (double)numericUpDownHoursPrior.Value; }
			// The NumericUpDown accepts 0 to 100000; the setter throws ArgumentOutOfRangeException
			// outside that range, for example for a negative value.
			set { numericUpDownHoursPrior.Value = (decimal)value; }
		}

		public double HoursValid
		{
			get { return (double)numericUpDownHoursValid.Value; }
			set { numericUpDownHoursValid.Value = (decimal)value; }
		}

		public bool ThisShipOnly
		{
			get { return checkBoxThisShipOnly.Checked; }
			set { checkBoxThisShipOnly.Checked = value; }
		}

		public DateTime DateSend
		{
			get { return dateTimePickerSend.Value; }
			// The DateTimePicker throws ArgumentOutOfRangeException for a value outside its
			// MinDate and MaxDate.
			set { dateTimePickerSend.Value = value; }
		}
		#endregion
	}
}
