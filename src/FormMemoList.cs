/*
 * Shows the memos attached to one arrival port of a routes dataset in a dialog, and lets the user
 * add ports and add, edit or delete memos. The caller must set DatasetRoutes first, because it
 * binds the port combo box and the handlers that add or remove rows read that dataset.
 * SelectedPort can then pick the starting port. Choosing a port in the combo box looks up its row,
 * stores it in selectedport and rebuilds the list through ShowMemos, which each memo change also
 * calls. Each list item carries its memo row in Tag, so edits and deletes act on the dataset rows
 * directly.
 */
namespace TorreVio
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class FormMemoList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxPort;
		private System.Windows.Forms.Button buttonNewPort;
		private System.Windows.Forms.ListView listViewMemos;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button buttonNewMemo;
		private System.Windows.Forms.Button buttonEditMemo;
		private System.Windows.Forms.Button buttonDeleteMemo;
		private System.Windows.Forms.Button buttonClose;

		DatasetRoutes dataset		  = null;
		/// <summary>
		/// Port whose memos are listed and which receives new memos; while it is null, ShowMemos
		/// leaves the list as it is.
		/// </summary>
		DatasetRoutes.arrivalportRow selectedport = null;
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormMemoList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMemoList));
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonNewPort = new System.Windows.Forms.Button();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listViewMemos = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonDeleteMemo = new System.Windows.Forms.Button();
            this.buttonEditMemo = new System.Windows.Forms.Button();
            this.buttonNewMemo = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.buttonNewPort);
            this.panel1.Controls.Add(this.comboBoxPort);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(560, 72);
            this.panel1.TabIndex = 0;
            // 
            // buttonNewPort
            // 
            this.buttonNewPort.Location = new System.Drawing.Point(456, 24);
            this.buttonNewPort.Name = "buttonNewPort";
            this.buttonNewPort.Size = new System.Drawing.Size(88, 24);
            this.buttonNewPort.TabIndex = 1;
            this.buttonNewPort.Text = "New Port";
            this.buttonNewPort.Click += new System.EventHandler(this.buttonNewPort_Click);
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPort.Location = new System.Drawing.Point(128, 27);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(320, 21);
            this.comboBoxPort.TabIndex = 0;
            this.comboBoxPort.SelectedIndexChanged += new System.EventHandler(this.comboBoxPort_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Selected Port:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // listViewMemos
            // 
            this.listViewMemos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                             this.columnHeader1,
                                                                                             this.columnHeader2});
            this.listViewMemos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewMemos.FullRowSelect = true;
            this.listViewMemos.GridLines = true;
            this.listViewMemos.Location = new System.Drawing.Point(0, 72);
            this.listViewMemos.Name = "listViewMemos";
            this.listViewMemos.Size = new System.Drawing.Size(560, 310);
            this.listViewMemos.TabIndex = 1;
            this.listViewMemos.View = System.Windows.Forms.View.Details;
            this.listViewMemos.DoubleClick += new System.EventHandler(this.listViewMemos_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "From";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Subject";
            this.columnHeader2.Width = 400;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.buttonClose);
            this.panel2.Controls.Add(this.buttonDeleteMemo);
            this.panel2.Controls.Add(this.buttonEditMemo);
            this.panel2.Controls.Add(this.buttonNewMemo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 326);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(560, 56);
            this.panel2.TabIndex = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(456, 16);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(88, 24);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            // 
            // buttonDeleteMemo
            // 
            this.buttonDeleteMemo.Location = new System.Drawing.Point(216, 16);
            this.buttonDeleteMemo.Name = "buttonDeleteMemo";
            this.buttonDeleteMemo.Size = new System.Drawing.Size(88, 24);
            this.buttonDeleteMemo.TabIndex = 2;
            this.buttonDeleteMemo.Text = "Delete Memo";
            this.buttonDeleteMemo.Click += new System.EventHandler(this.buttonDeleteMemo_Click);
            // 
            // buttonEditMemo
            // 
            this.buttonEditMemo.Location = new System.Drawing.Point(112, 16);
            this.buttonEditMemo.Name = "buttonEditMemo";
            this.buttonEditMemo.Size = new System.Drawing.Size(88, 24);
            this.buttonEditMemo.TabIndex = 1;
            this.buttonEditMemo.Text = "Edit Memo";
            this.buttonEditMemo.Click += new System.EventHandler(this.buttonEditMemo_Click);
            // 
            // buttonNewMemo
            // 
            this.buttonNewMemo.Location = new System.Drawing.Point(8, 16);
            this.buttonNewMemo.Name = "buttonNewMemo";
            this.buttonNewMemo.Size = new System.Drawing.Size(88, 24);
            this.buttonNewMemo.TabIndex = 0;
            this.buttonNewMemo.Text = "New Memo";
            this.buttonNewMemo.Click += new System.EventHandler(this.buttonNewMemo_Click);
            // 
            // FormMemoList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(560, 382);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.listViewMemos);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMemoList";
            this.Text = "All memos";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Write-only; a value that is not a DatasetRoutes throws on the cast. DisplayMember and
		/// ValueMember are set before DataSource so the binding shows port names and reports port
		/// IDs from the start.
		/// </summary>
		public object DatasetRoutes
		{
			set
			{
				dataset = (DatasetRoutes)value;
				comboBoxPort.DisplayMember = "Name";
				comboBoxPort.ValueMember   = "ID";
				comboBoxPort.DataSource    = dataset.arrivalport;
			}
		}

		/// <summary>
		/// Rebuilds the list from the child memo rows of selectedport, with the sender in the From
		/// column and the subject in the Subject column; each item's Tag keeps its row for the edit
		/// and delete handlers.
		/// </summary>
		private void ShowMemos()
		{
			if( selectedport == null )
				return;

			listViewMemos.Items.Clear();

			ListViewItem lvi = null;
			foreach( DatasetRoutes.portmemoRow row in selectedport.GetportmemoRows() )
			{
				lvi = new ListViewItem();
				lvi.Tag  = row;
				lvi.Text = row.sender;
				lvi.SubItems.Add( row.subject );
				listViewMemos.Items.Add( lvi );
			}
		}

		private void comboBoxPort_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Finds the port row by ID with a DataTable filter; single quotes are doubled so
				// an ID such as a'b becomes ID='a''b' and stays a valid literal. With no match,
				// selectedport and the list stay unchanged.
				DatasetRoutes.arrivalportRow[] rows = (DatasetRoutes.arrivalportRow[])dataset.arrivalport.Select("ID='" + Convert.ToString( comboBoxPort.SelectedValue ).Replace( "'", "''" ) + "'");
				if( rows.Length > 0 )
				{
					selectedport = rows[0];
					ShowMemos();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show( ex.Message, "Error selecting port", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private void buttonNewPort_Click(object sender, System.EventArgs e)
		{
			FormPort frmPort = new FormPort();
			if( frmPort.ShowDialog( this ) == DialogResult.OK )
			{
				try
				{
					DatasetRoutes.arrivalportRow newRow = dataset.arrivalport.NewarrivalportRow();
					newRow.Country       = frmPort.Country;
					newRow.iatacode      = frmPort.IATACode;
					// Appending the current time to the name gives two ports with the same name
					// different IDs, unless both are created within the same second.
					newRow.ID            = frmPort.PortName + "-" + DateTime.Now.ToString("ddMMyyyHHmmss");
					// The dimension limits and pilot duration are not asked for here, so they get
					// fixed values.
					newRow.maxairdraft   = 99;
					newRow.maxbreadth    = 99;
					newRow.maxdraft      = 99;
					newRow.maxlength     = 999;
					newRow.Name          = frmPort.PortName;
					newRow.pilotduration = 0;
					newRow.summertime    = frmPort.HasSummertime;
					newRow.sumtimeend    = frmPort.EndSummerTime;
					newRow.sumtimestart  = frmPort.StartSummertime;
					newRow.wintertime    = frmPort.TimeZone;
					dataset.arrivalport.AddarrivalportRow( newRow );
					selectedport = newRow;
					// Selecting the new ID in the bound combo box shows the new port, and its
					// change handler then reloads that port's memos.
					comboBoxPort.SelectedValue = newRow.ID;
				}
				catch(Exception ex)
				{
					MessageBox.Show( ex.Message, "Error inserting new port", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
			// A dialog shown with ShowDialog is not disposed when it closes, so it is disposed
			// here whichever button ended it.
			frmPort.Dispose();
		}

		private void buttonNewMemo_Click(object sender, System.EventArgs e)
		{
			FormMemo frmMemo = new FormMemo();
			if( frmMemo.ShowDialog( this ) == DialogResult.OK )
			{
				try
				{
					DatasetRoutes.portmemoRow newRow = dataset.portmemo.NewportmemoRow();
					newRow.document        = frmMemo.DocumentPath;
					newRow.hoursadvance    = frmMemo.HoursPriorArrival;
					newRow.hoursvalid      = frmMemo.HoursValid;
					newRow.memo            = frmMemo.Memo;
					newRow.onlythisship    = frmMemo.ThisShipOnly;
					// If no port has been chosen yet, selectedport is null and the resulting
					// exception is reported as an insert error.
					newRow.portID          = selectedport.ID;
					newRow.sender          = frmMemo.Sender;
					newRow.subject         = frmMemo.Subject;
					newRow.utc             = frmMemo.DateSend;
					dataset.portmemo.AddportmemoRow( newRow );
					ShowMemos();
				}
				catch(Exception ex)
				{
					MessageBox.Show( ex.Message, "Error inserting memo", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
			frmMemo.Dispose();
		}

		private void buttonEditMemo_Click(object sender, System.EventArgs e)
		{
			if( listViewMemos.SelectedItems.Count < 1 )
			{
				MessageBox.Show( "Select memo first", "No memo selected", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			DatasetRoutes.portmemoRow currentRow = (DatasetRoutes.portmemoRow)listViewMemos.SelectedItems[0].Tag;
			FormMemo frmMemo = new FormMemo();
			frmMemo.DocumentPath      = currentRow.document;
			frmMemo.HoursPriorArrival = currentRow.hoursadvance;
			frmMemo.HoursValid        = currentRow.hoursvalid;
			frmMemo.Memo              = currentRow.memo;
			frmMemo.ThisShipOnly      = currentRow.onlythisship;
			frmMemo.Sender            = currentRow.sender;
			frmMemo.Subject           = currentRow.subject;
			frmMemo.DateSend          = currentRow.utc;
			// Values are copied back only on OK; any other result leaves the row untouched.
			if( frmMemo.ShowDialog( this ) == DialogResult.OK )
			{
				currentRow.document        = frmMemo.DocumentPath;
				currentRow.hoursadvance    = frmMemo.HoursPriorArrival;
				currentRow.hoursvalid      = frmMemo.HoursValid;
				currentRow.memo            = frmMemo.Memo;
				currentRow.onlythisship    = frmMemo.ThisShipOnly;
				currentRow.sender          = frmMemo.Sender;
				currentRow.subject         = frmMemo.Subject;
				currentRow.utc             = frmMemo.DateSend;
				ShowMemos();
			}
			frmMemo.Dispose();
		}

		private void listViewMemos_DoubleClick(object sender, System.EventArgs e)
		{
			// The edit handler ignores its sender and arguments, so passing null is enough.
			buttonEditMemo_Click( null, null );
		}

		private void buttonDeleteMemo_Click(object sender, System.EventArgs e)
		{
			if( listViewMemos.SelectedItems.Count < 1 )
			{
				MessageBox.Show( "Select memo first", "No memo selected", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			DatasetRoutes.portmemoRow currentRow = (DatasetRoutes.portmemoRow)listViewMemos.SelectedItems[0].Tag;
			// Only the first selected item is removed, even when several are selected.
			dataset.portmemo.RemoveportmemoRow( currentRow );
			ShowMemos();
		}

		/// <summary>
		/// DatasetRoutes must be set first, and a null value fails at selectedport.ID. ShowMemos is
		/// called directly because the combo box raises no change event when the port is already
		/// selected.
		/// </summary>
		public object SelectedPort
		{
			set
			{
				selectedport = (DatasetRoutes.arrivalportRow)value;
				comboBoxPort.SelectedValue = selectedport.ID;
				ShowMemos();
			}
		}
	}
}
