/*
 * A Windows Forms dialog that edits one navigational warning row. Setting NavWarning binds the
 * sender, range, message and both date pickers to the row's columns. It also splits the row's
 * signed latitude and longitude into degree and minute boxes plus a hemisphere list. When any
 * position control loses focus, its handler reparses degrees and minutes, range-checks them,
 * writes the signed decimal value back into the row and marks bad fields on the ErrorProvider. OK
 * closes the dialog only while haserrors is clear.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorreVio
{
	/// <summary>
	/// Dialog for entering and editing a navigational warning.
	/// </summary>
	public class FormNavWarning : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textBoxSender;
		private System.Windows.Forms.DateTimePicker dateTimePickerValidFrom;
		private System.Windows.Forms.DateTimePicker dateTimePickerValidTill;
		private System.Windows.Forms.TextBox textBoxLatDeg;
		private System.Windows.Forms.TextBox textBoxLatMin;
		private System.Windows.Forms.ComboBox comboBoxLatSign;
		private System.Windows.Forms.ComboBox comboBoxLonSign;
		private System.Windows.Forms.TextBox textBoxLonMin;
		private System.Windows.Forms.TextBox textBoxLonDeg;
		private System.Windows.Forms.TextBox textBoxRange;
		private System.Windows.Forms.TextBox textBoxMessage;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// The row being edited; it is null until NavWarning is set, and the Leave handlers write
		/// position values straight into it.
		/// </summary>
		private DatasetWeather.navwarningRow navwarning;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set by any Leave handler that meets a bad or unparsable value, and cleared only in
		/// buttonOK_Click before rechecking.
		/// </summary>
		private bool haserrors;

		public FormNavWarning()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			navwarning = null;
			haserrors = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNavWarning));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.textBoxSender = new System.Windows.Forms.TextBox();
			this.dateTimePickerValidFrom = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerValidTill = new System.Windows.Forms.DateTimePicker();
			this.textBoxLatDeg = new System.Windows.Forms.TextBox();
			this.textBoxLatMin = new System.Windows.Forms.TextBox();
			this.comboBoxLatSign = new System.Windows.Forms.ComboBox();
			this.comboBoxLonSign = new System.Windows.Forms.ComboBox();
			this.textBoxLonMin = new System.Windows.Forms.TextBox();
			this.textBoxLonDeg = new System.Windows.Forms.TextBox();
			this.textBoxRange = new System.Windows.Forms.TextBox();
			this.textBoxMessage = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(32, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Received from:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(32, 57);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "Valid From:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(32, 98);
			this.label3.Name = "label3";
			this.label3.TabIndex = 2;
			this.label3.Text = "Valid Till:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Location = new System.Drawing.Point(32, 139);
			this.label4.Name = "label4";
			this.label4.TabIndex = 3;
			this.label4.Text = "Latitude:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Location = new System.Drawing.Point(32, 180);
			this.label5.Name = "label5";
			this.label5.TabIndex = 4;
			this.label5.Text = "Longitude:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Location = new System.Drawing.Point(32, 221);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(152, 23);
			this.label6.TabIndex = 5;
			this.label6.Text = "Range to keep clear (nM)";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Location = new System.Drawing.Point(32, 262);
			this.label7.Name = "label7";
			this.label7.TabIndex = 6;
			this.label7.Text = "Message:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxSender
			// 
			this.textBoxSender.Location = new System.Drawing.Point(144, 19);
			this.textBoxSender.Name = "textBoxSender";
			this.textBoxSender.Size = new System.Drawing.Size(376, 20);
			this.textBoxSender.TabIndex = 2;
			this.textBoxSender.Text = "";
			this.toolTip1.SetToolTip(this.textBoxSender, "Radio station or source of message");
			// 
			// dateTimePickerValidFrom
			// 
			this.dateTimePickerValidFrom.CustomFormat = "dddd dd MMM yyy     HH:mm \'UTC\'";
			this.dateTimePickerValidFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerValidFrom.Location = new System.Drawing.Point(144, 60);
			this.dateTimePickerValidFrom.Name = "dateTimePickerValidFrom";
			this.dateTimePickerValidFrom.Size = new System.Drawing.Size(376, 20);
			this.dateTimePickerValidFrom.TabIndex = 3;
			this.toolTip1.SetToolTip(this.dateTimePickerValidFrom, "Date and time valid from");
			// 
			// dateTimePickerValidTill
			// 
			this.dateTimePickerValidTill.CustomFormat = "dddd dd MMM yyy     HH:mm \'UTC\'";
			this.dateTimePickerValidTill.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerValidTill.Location = new System.Drawing.Point(144, 101);
			this.dateTimePickerValidTill.Name = "dateTimePickerValidTill";
			this.dateTimePickerValidTill.Size = new System.Drawing.Size(376, 20);
			this.dateTimePickerValidTill.TabIndex = 4;
			this.toolTip1.SetToolTip(this.dateTimePickerValidTill, "Date and time message expires");
			// 
			// textBoxLatDeg
			// 
			this.textBoxLatDeg.Location = new System.Drawing.Point(144, 142);
			this.textBoxLatDeg.Name = "textBoxLatDeg";
			this.textBoxLatDeg.Size = new System.Drawing.Size(48, 20);
			this.textBoxLatDeg.TabIndex = 5;
			this.textBoxLatDeg.Text = "";
			this.toolTip1.SetToolTip(this.textBoxLatDeg, "Degrees");
			this.textBoxLatDeg.Leave += new System.EventHandler(this.textBoxLatDeg_Leave);
			// 
			// textBoxLatMin
			// 
			this.textBoxLatMin.Location = new System.Drawing.Point(216, 142);
			this.textBoxLatMin.Name = "textBoxLatMin";
			this.textBoxLatMin.Size = new System.Drawing.Size(80, 20);
			this.textBoxLatMin.TabIndex = 6;
			this.textBoxLatMin.Text = "";
			this.toolTip1.SetToolTip(this.textBoxLatMin, "Minutes");
			this.textBoxLatMin.Leave += new System.EventHandler(this.textBoxLatMin_Leave);
			// 
			// comboBoxLatSign
			// 
			this.comboBoxLatSign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLatSign.Items.AddRange(new object[] {
																 "North",
																 "South"});
			this.comboBoxLatSign.Location = new System.Drawing.Point(304, 141);
			this.comboBoxLatSign.Name = "comboBoxLatSign";
			this.comboBoxLatSign.Size = new System.Drawing.Size(88, 21);
			this.comboBoxLatSign.TabIndex = 7;
			this.toolTip1.SetToolTip(this.comboBoxLatSign, "Sign");
			this.comboBoxLatSign.Leave += new System.EventHandler(this.comboBoxLatSign_Leave);
			// 
			// comboBoxLonSign
			// 
			this.comboBoxLonSign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLonSign.Items.AddRange(new object[] {
																 "East",
																 "West"});
			this.comboBoxLonSign.Location = new System.Drawing.Point(304, 182);
			this.comboBoxLonSign.Name = "comboBoxLonSign";
			this.comboBoxLonSign.Size = new System.Drawing.Size(88, 21);
			this.comboBoxLonSign.TabIndex = 10;
			this.toolTip1.SetToolTip(this.comboBoxLonSign, "Sign");
			this.comboBoxLonSign.Leave += new System.EventHandler(this.comboBoxLonSign_Leave);
			// 
			// textBoxLonMin
			// 
			this.textBoxLonMin.Location = new System.Drawing.Point(216, 183);
			this.textBoxLonMin.Name = "textBoxLonMin";
			this.textBoxLonMin.Size = new System.Drawing.Size(80, 20);
			this.textBoxLonMin.TabIndex = 9;
			this.textBoxLonMin.Text = "";
			this.toolTip1.SetToolTip(this.textBoxLonMin, "Minutes");
			this.textBoxLonMin.Leave += new System.EventHandler(this.textBoxLonMin_Leave);
			// 
			// textBoxLonDeg
			// 
			this.textBoxLonDeg.Location = new System.Drawing.Point(144, 183);
			this.textBoxLonDeg.Name = "textBoxLonDeg";
			this.textBoxLonDeg.Size = new System.Drawing.Size(48, 20);
			this.textBoxLonDeg.TabIndex = 8;
			this.textBoxLonDeg.Text = "";
			this.toolTip1.SetToolTip(this.textBoxLonDeg, "Degrees");
			this.textBoxLonDeg.Leave += new System.EventHandler(this.textBoxLonDeg_Leave);
			// 
			// textBoxRange
			// 
			this.textBoxRange.Location = new System.Drawing.Point(216, 224);
			this.textBoxRange.Name = "textBoxRange";
			this.textBoxRange.Size = new System.Drawing.Size(80, 20);
			this.textBoxRange.TabIndex = 11;
			this.textBoxRange.Text = "";
			this.toolTip1.SetToolTip(this.textBoxRange, "Range in nautical miles of area covered by this warning");
			// 
			// textBoxMessage
			// 
			this.textBoxMessage.Location = new System.Drawing.Point(32, 288);
			this.textBoxMessage.Multiline = true;
			this.textBoxMessage.Name = "textBoxMessage";
			this.textBoxMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxMessage.Size = new System.Drawing.Size(648, 88);
			this.textBoxMessage.TabIndex = 12;
			this.textBoxMessage.Text = "";
			this.toolTip1.SetToolTip(this.textBoxMessage, "Text of message (use copy and paste to import from other text files)");
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(584, 392);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(96, 24);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
			this.buttonOK.Location = new System.Drawing.Point(472, 392);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(96, 24);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// FormNavWarning
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(696, 430);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonOK,
																		  this.buttonCancel,
																		  this.textBoxMessage,
																		  this.textBoxRange,
																		  this.textBoxLonMin,
																		  this.textBoxLonDeg,
																		  this.textBoxLatMin,
																		  this.textBoxLatDeg,
																		  this.textBoxSender,
																		  this.comboBoxLonSign,
																		  this.comboBoxLatSign,
																		  this.dateTimePickerValidTill,
																		  this.dateTimePickerValidFrom,
																		  this.label7,
																		  this.label6,
																		  this.label5,
																		  this.label4,
																		  this.label3,
																		  this.label2,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormNavWarning";
			this.Text = "Navigational Warning";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only the two degree handlers are re-run, but each parses both its degree and minute
		/// boxes, so together they recheck all four position text fields.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// After an error the position is checked again, so the flag stays set only while a
			// value is still wrong, and the dialog stays open until it is put right.
			if (haserrors)
			{
				haserrors=false;
				// The handlers never read sender or e, so passing null is harmless here.
				textBoxLatDeg_Leave(null, null);
				textBoxLonDeg_Leave(null, null);
			}
			// buttonOK has no DialogResult of its own, so the modal dialog stays open unless this
			// line sets it.
			if (!haserrors) this.DialogResult=DialogResult.OK;
		}

		/// <summary>
		/// Example: 51, 30.00 and South give 51 + 30/60 = 51.5, then -51.5 in the row.
		/// </summary>
		private void textBoxLatDeg_Leave(object sender, System.EventArgs e)
		{
			// Clears only this control's error; an error another handler set on the minutes box
			// stays until a later check clears it.
			errorProvider1.SetError(textBoxLatDeg,"");
			try
			{
				int lattemp=Convert.ToInt32(textBoxLatDeg.Text);
				// Both bounds are inclusive, so 0 and 90 pass.
				if (lattemp < 0 | lattemp > 90) 
				{
					errorProvider1.SetError(textBoxLatDeg,"value out of range");
					haserrors=true;
				}
				double latmins=Convert.ToDouble(textBoxLatMin.Text);
				if (latmins < 0 | latmins > 60) 
				{
					errorProvider1.SetError(textBoxLatMin,"value out of range");
					haserrors=true;
				}
				// The value is written even when a range check failed; haserrors is what keeps OK
				// from closing the dialog.
				navwarning.latitude= lattemp + latmins/60.0;
				// Index 1 is "South"; with no selection (-1) the value stays positive.
				if (comboBoxLatSign.SelectedIndex==1) navwarning.latitude*=-1.0;
			}
			catch (Exception e1)
			{
				// Empty or non-numeric text in either box throws from Convert and lands here, with
				// the message shown on this handler's own control.
				errorProvider1.SetError(textBoxLatDeg,e1.Message);
				haserrors=true;
			}
		}

		/// <summary>
		/// Same parse and write as the degree handler; only the control cleared first and the one
		/// given an exception message differ.
		/// </summary>
		private void textBoxLatMin_Leave(object sender, System.EventArgs e)
		{
			errorProvider1.SetError(textBoxLatMin,"");
			try
			{
				int lattemp=Convert.ToInt32(textBoxLatDeg.Text);
				if (lattemp < 0 | lattemp > 90) 
				{
					errorProvider1.SetError(textBoxLatDeg,"value out of range");
					haserrors=true;
				}
				double latmins=Convert.ToDouble(textBoxLatMin.Text);
				if (latmins < 0 | latmins > 60) 
				{
					errorProvider1.SetError(textBoxLatMin,"value out of range");
					haserrors=true;
				}
				navwarning.latitude= lattemp + latmins/60.0;
				if (comboBoxLatSign.SelectedIndex==1) navwarning.latitude*=-1.0;
			}
			catch (Exception e1)
			{
				errorProvider1.SetError(textBoxLatMin,e1.Message);
				haserrors=true;
			}
		}

		/// <summary>
		/// Same check again, so a hemisphere change also rewrites the signed latitude.
		/// </summary>
		private void comboBoxLatSign_Leave(object sender, System.EventArgs e)
		{
			errorProvider1.SetError(comboBoxLatSign,"");
			try
			{
				int lattemp=Convert.ToInt32(textBoxLatDeg.Text);
				if (lattemp < 0 | lattemp > 90) 
				{
					errorProvider1.SetError(textBoxLatDeg,"value out of range");
					haserrors=true;
				}
				double latmins=Convert.ToDouble(textBoxLatMin.Text);
				if (latmins < 0 | latmins > 60) 
				{
					errorProvider1.SetError(textBoxLatMin,"value out of range");
					haserrors=true;
				}
				navwarning.latitude= lattemp + latmins/60.0;
				if (comboBoxLatSign.SelectedIndex==1) navwarning.latitude*=-1.0;
			}
			catch (Exception e1)
			{
				errorProvider1.SetError(comboBoxLatSign,e1.Message);
				haserrors=true;
			}
		}

		/// <summary>
		/// Longitude degrees may run from 0 to 180. Example: 3, 45.00 and West give 3.75, then
		/// -3.75.
		/// </summary>
		private void textBoxLonDeg_Leave(object sender, System.EventArgs e)
		{
			errorProvider1.SetError(textBoxLonDeg,"");
			try
			{
				int lontemp=Convert.ToInt32(textBoxLonDeg.Text);
				if (lontemp < 0 | lontemp > 180) 
				{
					errorProvider1.SetError(textBoxLonDeg,"value out of range");
					haserrors=true;
				}
				double lonmins=Convert.ToDouble(textBoxLonMin.Text);
				if (lonmins < 0 | lonmins > 60) 
				{
					errorProvider1.SetError(textBoxLonMin,"value out of range");
					haserrors=true;
				}
				navwarning.longitude= lontemp + lonmins/60.0;
				if (comboBoxLonSign.SelectedIndex==1) navwarning.longitude*=-1.0;
			}
			catch (Exception e1)
			{
				errorProvider1.SetError(textBoxLonDeg,e1.Message);
				haserrors=true;
			}
		}

		private void textBoxLonMin_Leave(object sender, System.EventArgs e)
		{
			errorProvider1.SetError(textBoxLonMin,"");
			try
			{
				int lontemp=Convert.ToInt32(textBoxLonDeg.Text);
				if (lontemp < 0 | lontemp > 180) 
				{
					errorProvider1.SetError(textBoxLonDeg,"value out of range");
					haserrors=true;
				}
				double lonmins=Convert.ToDouble(textBoxLonMin.Text);
				if (lonmins < 0 | lonmins > 60) 
				{
					errorProvider1.SetError(textBoxLonMin,"value out of range");
					haserrors=true;
				}
				navwarning.longitude= lontemp + lonmins/60.0;
				if (comboBoxLonSign.SelectedIndex==1) navwarning.longitude*=-1.0;
			}
			catch (Exception e1)
			{
				errorProvider1.SetError(textBoxLonMin,e1.Message);
				haserrors=true;
			}
		}

		private void comboBoxLonSign_Leave(object sender, System.EventArgs e)
		{
			errorProvider1.SetError(comboBoxLonSign,"");
			try
			{
				int lontemp=Convert.ToInt32(textBoxLonDeg.Text);
				if (lontemp < 0 | lontemp > 180) 
				{
					errorProvider1.SetError(textBoxLonDeg,"value out of range");
					haserrors=true;
				}
				double lonmins=Convert.ToDouble(textBoxLonMin.Text);
				if (lonmins < 0 | lonmins > 60) 
				{
					errorProvider1.SetError(textBoxLonMin,"value out of range");
					haserrors=true;
				}
				navwarning.longitude= lontemp + lonmins/60.0;
				// Index 1 is "West".
				if (comboBoxLonSign.SelectedIndex==1) navwarning.longitude*=-1.0;
			}
			catch (Exception e1)
			{
				errorProvider1.SetError(comboBoxLonSign,e1.Message);
				haserrors=true;
			}
		}

		/// <summary>
		/// Write-only; the value is cast to navwarningRow, so any other type throws
		/// InvalidCastException.
		/// </summary>
		public object NavWarning
		{
			set
			{
				navwarning = (DatasetWeather.navwarningRow) value;
				// Binds each control's text property by name to the row's message, range and
				// sender columns.
				textBoxMessage.DataBindings.Add("text",navwarning,"message");
				textBoxRange.DataBindings.Add("text",navwarning,"range");
				textBoxSender.DataBindings.Add("text",navwarning,"sender");
				
				// The "Valid From" picker is bound to the utcreceived column.
				dateTimePickerValidFrom.DataBindings.Add("value",navwarning,"utcreceived");
				dateTimePickerValidTill.DataBindings.Add("value",navwarning,"utcvalidtill");

				// Example: -51.5 selects South, sets 51 degrees and (51.5 - 51) * 60 = 30.00
				// minutes.
				double lat = navwarning.latitude;
				if (lat < 0.0) 
				{
					comboBoxLatSign.SelectedIndex = 1;
					lat*=-1.0;
				}
				else
				{
					comboBoxLatSign.SelectedIndex=0;
				}
				// The sign is removed first, so the truncating cast drops only the fraction.
				int ilat = (int) lat;
				textBoxLatDeg.Text=ilat.ToString();
				double minslat = (lat-ilat)*60.0;
				// Minutes are rounded to two places, so a fraction just under one degree can show
				// as 60.00, which the range check still accepts.
				textBoxLatMin.Text=minslat.ToString("f2");

				double lon = navwarning.longitude;
				if (lon < 0.0) 
				{
					comboBoxLonSign.SelectedIndex = 1;
					lon*=-1.0;
				}
				else
				{
					comboBoxLonSign.SelectedIndex=0;
				}
				int ilon = (int) lon;
				textBoxLonDeg.Text=ilon.ToString();
				double minslon = (lon-ilon)*60.0;
				textBoxLonMin.Text=minslon.ToString("f2");
			}
		}
	}
}
