/*
 * Edits one route row. The caller sets RouteData to bind the port list, then sets SelectedRoute to
 * fill the controls, then calls ShowDialog. OK writes the controls back into that row; a
 * conversion error shows a message and keeps the dialog open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorreVio
{
	/// <summary>
	/// Modal dialog that edits a route's description, arrival port, least depth and remarks. The
	/// caller sets RouteData and SelectedRoute; OK writes the values into that route row.
	/// </summary>
	public class FormRouteProps : DefaultDialog
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.ComboBox comboBoxPort;
		private System.Windows.Forms.TextBox textBoxLeastDepth;
		private System.Windows.Forms.TextBox textBoxRemarks;

		/// <summary>
		/// The route row being edited; it stays null until SelectedRoute is set.
		/// </summary>
		private DatasetRoutes.routeRow route = null;

		public FormRouteProps()
		{
			InitializeComponent();
			this.CancelClicked += new DefaultDialog.ButtonClickDelegate(FormRouteProps_CancelClicked);
			this.OKClicked += new DefaultDialog.ButtonClickDelegate(FormRouteProps_OKClicked);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.comboBoxPort = new System.Windows.Forms.ComboBox();
			this.textBoxLeastDepth = new System.Windows.Forms.TextBox();
			this.textBoxRemarks = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 20);
			this.label1.TabIndex = 2;
			this.label1.Text = "Description:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Arrival port:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 20);
			this.label3.TabIndex = 4;
			this.label3.Text = "Least depth (m):";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 144);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 20);
			this.label4.TabIndex = 5;
			this.label4.Text = "Remarks:";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(136, 24);
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(352, 20);
			this.textBoxDescription.TabIndex = 6;
			// 
			// comboBoxPort
			// 
			this.comboBoxPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPort.Location = new System.Drawing.Point(136, 64);
			this.comboBoxPort.Name = "comboBoxPort";
			this.comboBoxPort.Size = new System.Drawing.Size(352, 21);
			this.comboBoxPort.TabIndex = 7;
			// 
			// textBoxLeastDepth
			// 
			this.textBoxLeastDepth.Location = new System.Drawing.Point(136, 104);
			this.textBoxLeastDepth.Name = "textBoxLeastDepth";
			this.textBoxLeastDepth.Size = new System.Drawing.Size(80, 20);
			this.textBoxLeastDepth.TabIndex = 8;
			// 
			// textBoxRemarks
			// 
			this.textBoxRemarks.Location = new System.Drawing.Point(136, 144);
			this.textBoxRemarks.Multiline = true;
			this.textBoxRemarks.Name = "textBoxRemarks";
			this.textBoxRemarks.Size = new System.Drawing.Size(352, 184);
			this.textBoxRemarks.TabIndex = 9;
			// 
			// FormRouteProps
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 392);
			this.Controls.Add(this.textBoxRemarks);
			this.Controls.Add(this.textBoxLeastDepth);
			this.Controls.Add(this.comboBoxPort);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "FormRouteProps";
			this.Text = "Route properties";
			this.ResumeLayout(false);

		}
		#endregion

		private void FormRouteProps_CancelClicked(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void FormRouteProps_OKClicked(object sender, System.EventArgs e)
		{
			try
			{
				// Least depth is converted first, using the current culture, so text such as "abc"
				// throws before any field of the row changes and the user can correct it.
				route.leastdepth  = Convert.ToDouble(textBoxLeastDepth.Text);
				route.description = textBoxDescription.Text;
				// route.arrivalport refers to arrivalport.ID, so the ID of the chosen name is stored.
				route.arrivalport = Convert.ToString(comboBoxPort.SelectedValue);
				route.remarks     = textBoxRemarks.Text;
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception ex)
			{
				MessageBox.Show( ex.Message, "Error in route properties", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		public Object RouteData
		{
			set
			{
				// The value must be a DatasetRoutes; its arrivalport table feeds the list, which
				// shows Name and stores ID.
				comboBoxPort.DataSource    = ((DatasetRoutes)value).arrivalport;
				comboBoxPort.DisplayMember = "Name";
				comboBoxPort.ValueMember   = "ID";
			}
		}

		/// <summary>
		/// RouteData must be set first, so that the route's arrival port can be chosen.
		/// </summary>
		public Object SelectedRoute
		{
			set
			{
				// Casting throws InvalidCastException for anything but a routeRow.
				route = (DatasetRoutes.routeRow)value;
				textBoxDescription.Text  = route.description;
				// Selects the list entry whose ID equals the route's stored arrival port ID.
				comboBoxPort.SelectedValue = route.arrivalport;
				textBoxLeastDepth.Text   = route.leastdepth.ToString();
				textBoxRemarks.Text      = route.remarks;
			}
		}
	}
}
