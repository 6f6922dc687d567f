/*
 * Lets the user pick one route from a routes DataSet bound to a list box. OK sets DialogResult.OK
 * only once a line is selected, and SelectedRoute converts between the selected list line and its
 * route row in both directions.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorreVio
{
	/// <summary>
	/// Modal dialog that lists the routes by description; the caller sets RouteData, shows it and
	/// reads SelectedRoute when the result is OK.
	/// </summary>
	public class FormSelectRoute : DefaultDialog
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox listBoxRoutes;

		public FormSelectRoute()
		{
			InitializeComponent();
			this.CancelClicked += new DefaultDialog.ButtonClickDelegate(FormSelectRoute_CancelClicked);
			this.OKClicked += new DefaultDialog.ButtonClickDelegate(FormSelectRoute_OKClicked);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.listBoxRoutes = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(360, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Select the route to export:";
			// 
			// listBoxRoutes
			// 
			this.listBoxRoutes.Location = new System.Drawing.Point(16, 40);
			this.listBoxRoutes.Name = "listBoxRoutes";
			this.listBoxRoutes.Size = new System.Drawing.Size(472, 290);
			this.listBoxRoutes.TabIndex = 3;
			// 
			// FormSelectRoute
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 392);
			this.Controls.Add(this.listBoxRoutes);
			this.Controls.Add(this.label1);
			this.Name = "FormSelectRoute";
			this.Text = "Select route";
			this.ResumeLayout(false);

		}
		#endregion

		private void FormSelectRoute_CancelClicked(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void FormSelectRoute_OKClicked(object sender, System.EventArgs e)
		{
			// With no line selected, the warning is shown and DialogResult is not set here.
			if (SelectedRoute == null)
			{
				MessageBox.Show( "Select route first", "No route selected", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		public Object RouteData
		{
			set
			{
				// The cast throws InvalidCastException unless value is a DatasetRoutes. Lines show
				// each row's description, and ValueMember maps them to ID, which the SelectedRoute
				// setter relies on.
				listBoxRoutes.DataSource    = ((DatasetRoutes)value).route;
				listBoxRoutes.DisplayMember = "description";
				listBoxRoutes.ValueMember   = "ID";
			}
		}

		/// <summary>
		/// The route row of the selected line, or null when no line is selected.
		/// </summary>
		public Object SelectedRoute
		{
			get
			{
				if (listBoxRoutes.SelectedIndex < 0)
				{
					return null;
				}
				// With a DataTable as DataSource each item is a DataRowView, so Row is the route
				// row itself.
				return ((DataRowView)listBoxRoutes.SelectedItem).Row;
			}
			set
			{
				if (value == null)
				{
					// An index of -1 clears the selection, so the getter then returns null.
					listBoxRoutes.SelectedIndex = -1;
				}
				else
				{
					// Selects the line by ID through ValueMember; value must be a
					// DatasetRoutes.routeRow.
					listBoxRoutes.SelectedValue = ((DatasetRoutes.routeRow)value).ID;
				}
			}
		}
	}
}
