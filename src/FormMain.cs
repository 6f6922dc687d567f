/*
 * Runs the main window. On load it reads each DataSet's XML from the data folder and binds the
 * voyage table to the selector. Menu handlers then pass these same DataSet instances to child
 * forms, which edit them in place. On closing, the route, voyage and weather sets are written back
 * to the folder. Modal child dialogs are disposed as soon as ShowDialog returns; the plotting
 * sheet is modeless.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorreVio
{
	/// <summary>
	/// Main window: loads the data folder's DataSets, opens each form with the data it needs and
	/// writes the editable DataSets back on closing.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemImport;
		private System.Windows.Forms.MenuItem menuItemConvert;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemVoyage;
		private System.Windows.Forms.MenuItem menuItemCalc;
		private System.Windows.Forms.MenuItem menuItemChart;
		private System.Windows.Forms.MenuItem menuItemPorts;
		private System.Windows.Forms.MenuItem menuItemMemos;
		private System.Windows.Forms.MenuItem menuItemWeather;
		private System.Windows.Forms.MenuItem menuItemNavWarning;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxVoyage;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set once in the constructor; dataFile joins it with every DataSet's file name.
		/// </summary>
		private string datafolder;
		/// <summary>
		/// The four DataSets are created once and shared by reference with every child form, so
		/// edits made there show here and are saved on closing.
		/// </summary>
		private DatasetRoutes routedata = new DatasetRoutes();
		private DatasetVoyages voyagedata = new DatasetVoyages();
		private DatasetWeather weatherdata = new DatasetWeather();
		private DatasetPresentRoute presentroute = new DatasetPresentRoute();

		public FormMain(string folder)
		{
			InitializeComponent();
			datafolder = folder;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemImport = new System.Windows.Forms.MenuItem();
			this.menuItemConvert = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemVoyage = new System.Windows.Forms.MenuItem();
			this.menuItemCalc = new System.Windows.Forms.MenuItem();
			this.menuItemChart = new System.Windows.Forms.MenuItem();
			this.menuItemPorts = new System.Windows.Forms.MenuItem();
			this.menuItemMemos = new System.Windows.Forms.MenuItem();
			this.menuItemWeather = new System.Windows.Forms.MenuItem();
			this.menuItemNavWarning = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxVoyage = new System.Windows.Forms.ComboBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItemFile,
																					 this.menuItemVoyage,
																					 this.menuItemPorts,
																					 this.menuItemWeather});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemImport,
																						this.menuItemConvert,
																						this.menuItemExit});
			this.menuItemFile.Text = "&File";
			// 
			// menuItemImport
			// 
			this.menuItemImport.Index = 0;
			this.menuItemImport.Text = "&Import data...";
			this.menuItemImport.Click += new System.EventHandler(this.menuItemImport_Click);
			// 
			// menuItemConvert
			// 
			this.menuItemConvert.Index = 1;
			this.menuItemConvert.Text = "&Convert routes...";
			this.menuItemConvert.Click += new System.EventHandler(this.menuItemConvert_Click);
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 2;
			this.menuItemExit.Text = "E&xit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItemVoyage
			// 
			this.menuItemVoyage.Index = 1;
			this.menuItemVoyage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemCalc,
																						  this.menuItemChart});
			this.menuItemVoyage.Text = "&Voyage";
			// 
			// menuItemCalc
			// 
			this.menuItemCalc.Index = 0;
			this.menuItemCalc.Text = "&Calculation settings...";
			this.menuItemCalc.Click += new System.EventHandler(this.menuItemCalc_Click);
			// 
			// menuItemChart
			// 
			this.menuItemChart.Index = 1;
			this.menuItemChart.Text = "&Plotting sheet...";
			this.menuItemChart.Click += new System.EventHandler(this.menuItemChart_Click);
			// 
			// menuItemPorts
			// 
			this.menuItemPorts.Index = 2;
			this.menuItemPorts.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemMemos});
			this.menuItemPorts.Text = "&Ports";
			// 
			// menuItemMemos
			// 
			this.menuItemMemos.Index = 0;
			this.menuItemMemos.Text = "&Memos...";
			this.menuItemMemos.Click += new System.EventHandler(this.menuItemMemos_Click);
			// 
			// menuItemWeather
			// 
			this.menuItemWeather.Index = 3;
			this.menuItemWeather.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuItemNavWarning});
			this.menuItemWeather.Text = "&Weather";
			// 
			// menuItemNavWarning
			// 
			this.menuItemNavWarning.Index = 0;
			this.menuItemNavWarning.Text = "&New navigational warning...";
			this.menuItemNavWarning.Click += new System.EventHandler(this.menuItemNavWarning_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Selected voyage:";
			// 
			// comboBoxVoyage
			// 
			this.comboBoxVoyage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVoyage.Location = new System.Drawing.Point(136, 21);
			this.comboBoxVoyage.Name = "comboBoxVoyage";
			this.comboBoxVoyage.Size = new System.Drawing.Size(320, 21);
			this.comboBoxVoyage.TabIndex = 1;
			// 
			// FormMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 72);
			this.Controls.Add(this.comboBoxVoyage);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "FormMain";
			this.Text = "Passage planning";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each DataSet lives in the data folder as its DataSetName plus ".xml".
		/// </summary>
		private string dataFile(DataSet data)
		{
			return System.IO.Path.Combine(datafolder, data.DataSetName + ".xml");
		}

		private void FormMain_Load(object sender, System.EventArgs e)
		{
			// A missing file leaves that DataSet empty, as on a first run with an empty folder.
			foreach (DataSet data in new DataSet[] {routedata, voyagedata, weatherdata, presentroute})
			{
				if (System.IO.File.Exists(dataFile(data)))
				{
					data.ReadXml(dataFile(data));
				}
			}
			comboBoxVoyage.DataSource    = voyagedata.voyage;
			comboBoxVoyage.DisplayMember = "voynumber";
			// ValueMember makes SelectedValue the voyage's ID, which selectedVoyage looks up.
			comboBoxVoyage.ValueMember   = "ID";
		}

		/// <summary>
		/// The present route is only read; nothing in the program changes it.
		/// </summary>
		private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			foreach (DataSet data in new DataSet[] {routedata, voyagedata, weatherdata})
			{
				// WriteXml replaces the whole file each time, and creates it when loading found
				// none.
				data.WriteXml(dataFile(data));
			}
		}

		/// <summary>
		/// The voyage chosen in the ComboBox, or null.
		/// </summary>
		private DatasetVoyages.voyageRow selectedVoyage()
		{
			// Voyage IDs are string keys, so SelectedValue is converted to a string before
			// FindByID.
			return voyagedata.voyage.FindByID(Convert.ToString(comboBoxVoyage.SelectedValue));
		}

		private void menuItemImport_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter = "Exchange files (*.xml)|*.xml";
			openFileDialog1.Title = "Import data";
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				// FormImport gets the chosen path and the three editable DataSets; imported rows
				// go straight into them.
				FormImport frm = new FormImport();
				frm.FileName = openFileDialog1.FileName;
				frm.VoyageData = voyagedata;
				frm.RouteData = routedata;
				frm.WeatherData = weatherdata;
				frm.ShowDialog(this);
				frm.Dispose();
			}
		}

		private void menuItemConvert_Click(object sender, System.EventArgs e)
		{
			FormConvert frm = new FormConvert();
			frm.RouteData = routedata;
			frm.ShowDialog(this);
			frm.Dispose();
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuItemCalc_Click(object sender, System.EventArgs e)
		{
			DatasetVoyages.voyageRow voyage = selectedVoyage();
			if (voyage == null)
			{
				MessageBox.Show( "Select voyage first", "No voyage selected", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			// A flag that is null counts as false.
			FormVoyageCalc frm = new FormVoyageCalc();
			frm.HasFixedRpm         = !voyage.IsusefixedrpmNull() && voyage.usefixedrpm;
			frm.HasCurrentCorrection = !voyage.IsusecurrentNull() && voyage.usecurrent;
			frm.HasDraftCorrection  = !voyage.IsusedraftcorNull() && voyage.usedraftcor;
			frm.HasReduceCorrection = !voyage.IsusereduceNull() && voyage.usereduce;
			frm.HasSwellCorrection  = !voyage.IsuseswellcorNull() && voyage.useswellcor;
			frm.HasUKCCorrection    = !voyage.IsuseukccorNull() && voyage.useukccor;
			frm.HasWindCorrection   = !voyage.IsusewindcorNull() && voyage.usewindcor;
			// Flags are written back only on OK, so Cancel leaves the row untouched. After OK a
			// flag that was null is stored as an explicit value; for example, a null usewindcor
			// shown unchecked becomes false.
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				voyage.usefixedrpm = frm.HasFixedRpm;
				voyage.usecurrent  = frm.HasCurrentCorrection;
				voyage.usedraftcor = frm.HasDraftCorrection;
				voyage.usereduce   = frm.HasReduceCorrection;
				voyage.useswellcor = frm.HasSwellCorrection;
				voyage.useukccor   = frm.HasUKCCorrection;
				voyage.usewindcor  = frm.HasWindCorrection;
			}
			frm.Dispose();
		}

		private void menuItemChart_Click(object sender, System.EventArgs e)
		{
			DatasetVoyages.voyageRow voyage = selectedVoyage();
			if (voyage == null)
			{
				MessageBox.Show( "Select voyage first", "No voyage selected", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			// Shown modeless and not disposed here; it reads presentroute, which closing never
			// saves.
			FormShowChart frm = new FormShowChart();
			frm.WeatherData = weatherdata;
			frm.PresentRoute = presentroute;
			frm.PresentVoyage = voyage;
			frm.Show();
		}

		private void menuItemMemos_Click(object sender, System.EventArgs e)
		{
			FormMemoList frm = new FormMemoList();
			frm.DatasetRoutes = routedata;
			DatasetVoyages.voyageRow voyage = selectedVoyage();
			// The port is preselected only when the voyage has a destinationID that matches an
			// arrival port; otherwise the list opens without one.
			if (voyage != null && !voyage.IsdestinationIDNull())
			{
				DatasetRoutes.arrivalportRow port = routedata.arrivalport.FindByID(voyage.destinationID);
				if (port != null)
				{
					frm.SelectedPort = port;
				}
			}
			frm.ShowDialog(this);
			frm.Dispose();
		}

		private void menuItemNavWarning_Click(object sender, System.EventArgs e)
		{
			// NewnavwarningRow makes a detached row; the defaults give the dialog values to show,
			// with both times set to the present UTC time.
			DatasetWeather.navwarningRow row = weatherdata.navwarning.NewnavwarningRow();
			row.sender       = "";
			row.message      = "";
			row.range        = 0;
			row.latitude     = 0;
			row.longitude    = 0;
			row.utcreceived  = DateTime.UtcNow;
			row.utcvalidtill = DateTime.UtcNow;
			FormNavWarning frm = new FormNavWarning();
			frm.NavWarning = row;
			// The new row joins the table only when the warning is confirmed.
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				weatherdata.navwarning.AddnavwarningRow(row);
			}
			frm.Dispose();
		}
	}
}
