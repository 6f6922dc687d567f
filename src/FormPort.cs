/*
 * Collects a new arrival port. Its properties are read-only views of the controls, so the caller
 * reads them after ShowDialog returns OK. OK accepts whatever is entered, including empty text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorreVio
{
	/// <summary>
	/// Modal dialog for a new arrival port; the caller reads its properties when the result is OK.
	/// </summary>
	public class FormPort : DefaultDialog
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxCountry;
		private System.Windows.Forms.TextBox textBoxIATACode;
		private System.Windows.Forms.NumericUpDown numericUpDownTimeZone;
		private System.Windows.Forms.CheckBox checkBoxSummertime;
		private System.Windows.Forms.DateTimePicker dateTimePickerStart;
		private System.Windows.Forms.DateTimePicker dateTimePickerEnd;

		public FormPort()
		{
			InitializeComponent();
			this.CancelClicked += new DefaultDialog.ButtonClickDelegate(FormPort_CancelClicked);
			this.OKClicked += new DefaultDialog.ButtonClickDelegate(FormPort_OKClicked);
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
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxCountry = new System.Windows.Forms.TextBox();
			this.textBoxIATACode = new System.Windows.Forms.TextBox();
			this.numericUpDownTimeZone = new System.Windows.Forms.NumericUpDown();
			this.checkBoxSummertime = new System.Windows.Forms.CheckBox();
			this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeZone)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 20);
			this.label1.TabIndex = 2;
			this.label1.Text = "Port name:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Country:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 20);
			this.label3.TabIndex = 4;
			this.label3.Text = "IATA code:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 144);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 20);
			this.label4.TabIndex = 5;
			this.label4.Text = "Time zone (hours):";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 224);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(136, 20);
			this.label5.TabIndex = 6;
			this.label5.Text = "Summertime starts:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 264);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(136, 20);
			this.label6.TabIndex = 7;
			this.label6.Text = "Summertime ends:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(160, 24);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(328, 20);
			this.textBoxName.TabIndex = 8;
			// 
			// textBoxCountry
			// 
			this.textBoxCountry.Location = new System.Drawing.Point(160, 64);
			this.textBoxCountry.Name = "textBoxCountry";
			this.textBoxCountry.Size = new System.Drawing.Size(328, 20);
			this.textBoxCountry.TabIndex = 9;
			// 
			// textBoxIATACode
			// 
			this.textBoxIATACode.Location = new System.Drawing.Point(160, 104);
			this.textBoxIATACode.Name = "textBoxIATACode";
			this.textBoxIATACode.Size = new System.Drawing.Size(80, 20);
			this.textBoxIATACode.TabIndex = 10;
			// 
			// numericUpDownTimeZone
			// 
			this.numericUpDownTimeZone.DecimalPlaces = 1;
			this.numericUpDownTimeZone.Increment = new System.Decimal(new int[] {5, 0, 0, 65536});
			this.numericUpDownTimeZone.Location = new System.Drawing.Point(160, 144);
			this.numericUpDownTimeZone.Maximum = new System.Decimal(new int[] {14, 0, 0, 0});
			this.numericUpDownTimeZone.Minimum = new System.Decimal(new int[] {12, 0, 0, -2147483648});
			this.numericUpDownTimeZone.Name = "numericUpDownTimeZone";
			this.numericUpDownTimeZone.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownTimeZone.TabIndex = 11;
			// 
			// checkBoxSummertime
			// 
			this.checkBoxSummertime.Location = new System.Drawing.Point(160, 184);
			this.checkBoxSummertime.Name = "checkBoxSummertime";
			this.checkBoxSummertime.Size = new System.Drawing.Size(328, 24);
			this.checkBoxSummertime.TabIndex = 12;
			this.checkBoxSummertime.Text = "Port keeps summertime";
			// 
			// dateTimePickerStart
			// 
			this.dateTimePickerStart.Location = new System.Drawing.Point(160, 224);
			this.dateTimePickerStart.Name = "dateTimePickerStart";
			this.dateTimePickerStart.Size = new System.Drawing.Size(328, 20);
			this.dateTimePickerStart.TabIndex = 13;
			// 
			// dateTimePickerEnd
			// 
			this.dateTimePickerEnd.Location = new System.Drawing.Point(160, 264);
			this.dateTimePickerEnd.Name = "dateTimePickerEnd";
			this.dateTimePickerEnd.Size = new System.Drawing.Size(328, 20);
			this.dateTimePickerEnd.TabIndex = 14;
			// 
			// FormPort
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 392);
			this.Controls.Add(this.dateTimePickerEnd);
			this.Controls.Add(this.dateTimePickerStart);
			this.Controls.Add(this.checkBoxSummertime);
			this.Controls.Add(this.numericUpDownTimeZone);
			this.Controls.Add(this.textBoxIATACode);
			this.Controls.Add(this.textBoxCountry);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "FormPort";
			this.Text = "New port";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeZone)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Both handlers only set DialogResult, which closes the modal dialog.
		/// </summary>
		private void FormPort_CancelClicked(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void FormPort_OKClicked(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		#region Helper functions
		public string PortName
		{
			get { return textBoxName.Text; }
		}

		public string Country
		{
			get { return textBoxCountry.Text; }
		}

		public string IATACode
		{
			get { return textBoxIATACode.Text; }
		}

		public bool HasSummertime
		{
			get { return checkBoxSummertime.Checked; }
		}

		public DateTime StartSummertime
		{
			// Both summertime dates are returned whether or not HasSummertime is checked, so
			// callers must test that flag themselves.
			get { return dateTimePickerStart.Value; }
		}

		public DateTime EndSummerTime
		{
			get { return dateTimePickerEnd.Value; }
		}

		public double TimeZone
		{
			// The control allows -12 to +14 hours in steps of 0.5, so a half-hour zone such as 5.5
			// can be entered.
			get { return (double)numericUpDownTimeZone.Value; }
		}
		#endregion
	}
}
