/*
 * A dialog that converts routes between the routes dataset and ECDIS text files, importing a file
 * into the dataset or exporting a selected route to a file. The radio button handlers store the
 * user's choices in actiontype and filetype, and buttonOK_Click dispatches on them. Only filetype
 * 2 (ECDIS) reaches any conversion code. The caller must set RouteData before OK is pressed,
 * because both paths read and add rows through routedata. Export writes positions with
 * getEcdisDegString, and import parses them back with decodePosition.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorreVio
{
	/// <summary>
	/// This is the form used to convert files from and to route, or exporting routes for use in ECDIS systems
	/// </summary>
	public class FormConvert : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonImport;
		private System.Windows.Forms.RadioButton radioButtonExport;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.RadioButton radioButtonRoute4;
		private System.Windows.Forms.RadioButton radioButtonRoute5;
		private System.Windows.Forms.RadioButton radioButtonEcdis;

		/// <summary>
		/// 0 means import and 1 means export, as set by the import and export radio buttons.
		/// </summary>
		private int actiontype;
		/// <summary>
		/// 0 means version 4, 1 means version 5 and 2 means ECDIS; only 2 leads to any conversion.
		/// </summary>
		private int filetype;
		private DatasetRoutes routedata;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.ComponentModel.Container components = null;

		public FormConvert()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// InitializeComponent sets Checked on the import and ECDIS buttons before their
			// CheckedChanged handlers are attached, so those handlers never run for the defaults;
			// these values must match the designer's checked buttons.
			actiontype = 0;
			filetype = 2;
			routedata = null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormConvert));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonExport = new System.Windows.Forms.RadioButton();
            this.radioButtonImport = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonRoute5 = new System.Windows.Forms.RadioButton();
            this.radioButtonRoute4 = new System.Windows.Forms.RadioButton();
            this.radioButtonEcdis = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.radioButtonExport);
            this.groupBox1.Controls.Add(this.radioButtonImport);
            this.groupBox1.Location = new System.Drawing.Point(16, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(480, 96);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Required action";
            // 
            // radioButtonExport
            // 
            this.radioButtonExport.Location = new System.Drawing.Point(16, 56);
            this.radioButtonExport.Name = "radioButtonExport";
            this.radioButtonExport.Size = new System.Drawing.Size(440, 24);
            this.radioButtonExport.TabIndex = 1;
            this.radioButtonExport.Text = "Export route from GalleRen Route XP database";
            this.radioButtonExport.CheckedChanged += new System.EventHandler(this.radioButtonExport_CheckedChanged);
            // 
            // radioButtonImport
            // 
            this.radioButtonImport.Checked = true;
            this.radioButtonImport.Location = new System.Drawing.Point(16, 24);
            this.radioButtonImport.Name = "radioButtonImport";
            this.radioButtonImport.Size = new System.Drawing.Size(440, 24);
            this.radioButtonImport.TabIndex = 0;
            this.radioButtonImport.TabStop = true;
            this.radioButtonImport.Text = "Import route into GalleRen Route XP database";
            this.radioButtonImport.CheckedChanged += new System.EventHandler(this.radioButtonImport_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.radioButtonRoute5);
            this.groupBox2.Controls.Add(this.radioButtonRoute4);
            this.groupBox2.Controls.Add(this.radioButtonEcdis);
            this.groupBox2.Location = new System.Drawing.Point(16, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(480, 208);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "File type";
            // 
            // radioButtonRoute5
            // 
            this.radioButtonRoute5.Enabled = false;
            this.radioButtonRoute5.Location = new System.Drawing.Point(16, 48);
            this.radioButtonRoute5.Name = "radioButtonRoute5";
            this.radioButtonRoute5.Size = new System.Drawing.Size(440, 32);
            this.radioButtonRoute5.TabIndex = 1;
            this.radioButtonRoute5.Text = "GalleRen Route version 5 export";
            this.radioButtonRoute5.CheckedChanged += new System.EventHandler(this.radioButtonRoute5_CheckedChanged);
            // 
            // radioButtonRoute4
            // 
            this.radioButtonRoute4.Enabled = false;
            this.radioButtonRoute4.Location = new System.Drawing.Point(16, 16);
            this.radioButtonRoute4.Name = "radioButtonRoute4";
            this.radioButtonRoute4.Size = new System.Drawing.Size(440, 32);
            this.radioButtonRoute4.TabIndex = 0;
            this.radioButtonRoute4.Text = "GalleRen Route version 4 route file";
            this.radioButtonRoute4.CheckedChanged += new System.EventHandler(this.radioButtonRoute4_CheckedChanged);
            // 
            // radioButtonEcdis
            // 
            this.radioButtonEcdis.Checked = true;
            this.radioButtonEcdis.Location = new System.Drawing.Point(16, 80);
            this.radioButtonEcdis.Name = "radioButtonEcdis";
            this.radioButtonEcdis.Size = new System.Drawing.Size(440, 32);
            this.radioButtonEcdis.TabIndex = 2;
            this.radioButtonEcdis.TabStop = true;
            this.radioButtonEcdis.Text = "ECDIS text file (for instance Orion Pro)";
            this.radioButtonEcdis.CheckedChanged += new System.EventHandler(this.radioButtonEcdis_CheckedChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
            this.buttonOK.Location = new System.Drawing.Point(312, 360);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 24);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(416, 360);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormConvert
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(520, 392);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormConvert";
            this.Text = "Convert routes";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// CheckedChanged fires both on the button that gains the check and on the one that loses
        /// it, so each handler acts only when its own button is the checked one.
        /// </summary>
        private void radioButtonImport_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonImport.Checked)
            {
                actiontype = 0;
            }
        }

        private void radioButtonExport_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonExport.Checked)
            {
                actiontype = 1;
            }
        }

        private void radioButtonRoute4_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonRoute4.Checked)
			{
				filetype = 0;
			}
        }

        private void radioButtonRoute5_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonRoute5.Checked)
			{
				filetype = 1;
			}
        }

        private void radioButtonEcdis_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonEcdis.Checked)
			{
				filetype = 2;
			}
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
			// buttonOK sets no DialogResult, so the dialog stays open after a conversion and only
			// Cancel closes it.
			switch (actiontype)
			{
				case 0: //import
					importRoute();
					break;
				case 1:	//export
					exportRoute();
					break;
			}
		}
		/// <summary>
		/// Set the data
		/// </summary>
		public Object RouteData
		{
			// Write-only; the cast throws InvalidCastException for any non-null value that is not
			// a DatasetRoutes.
			set
			{
				routedata = (DatasetRoutes)value;
			}
		}
		/// <summary>
		/// Import a route file from disk
		/// </summary>
		private void importRoute()
		{
			// Filetypes 0 and 1 match no case, so choosing them does nothing.
			switch (filetype)
			{
				case 2:	//ecdis
					importEcdis();
					break;
			}
		}
		/// <summary>
		/// Export a route to disk
		/// </summary>
		private void exportRoute()
		{
			switch (filetype)
			{
				case 2: //ecdis
					exportEcdis();
					break;
			}
		}

		/// <summary>
		/// Export the route to disk in ECDIS format
		/// </summary>
		private void exportEcdis()
		{
			//first make sure the route they need is selected
			FormSelectRoute frm = new FormSelectRoute();
			// The selected route comes back through SelectedRoute as a routeRow.
			frm.RouteData = this.routedata;
			frm.SelectedRoute = null;
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				DatasetRoutes.routeRow r;
				r = (DatasetRoutes.routeRow)frm.SelectedRoute;
				//now get the filename we need to use
				saveFileDialog1.AddExtension = true;
				saveFileDialog1.DefaultExt = "cvt";
				// The route description is proposed as the file name, and AddExtension appends
				// .cvt.
				saveFileDialog1.FileName = r.description;
				saveFileDialog1.OverwritePrompt = true;
				saveFileDialog1.Filter = "ECDIS files (*.cvt)|*.cvt";
				saveFileDialog1.FilterIndex = 0;
				saveFileDialog1.Title = "Export to file";
				if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
				{
					//it was ok
					try
					{
						System.IO.StreamWriter sw;
						sw = new System.IO.StreamWriter(saveFileDialog1.FileName);
						string line;
						// Output is a "; Route" header, then for each route point a ";" line, "Wp
						// n name", a position line and a GC or RL line, with n counting from 0.
						line = "; Route " + r.description;
						sw.WriteLine(line);
						int counter;
						counter = 0;

						foreach (DatasetRoutes.routepointRow v in r.GetroutepointRows())
						{
							line = ";";
							sw.WriteLine(line);
							line = "Wp " + counter.ToString() + " " + v.waypointRow.name;
							sw.WriteLine(line);
							// For example, latitude -33.5 and longitude 4.25 give "Lat
							// 33ø30.000000S Lon 004ø15.000000E", which decodePosition reads back.
							line = "Lat  " + getEcdisDegString(v.waypointRow.latitude, 2);
							if (v.waypointRow.latitude < 0)
							{
								line += "S ";
							}
							else
							{
								line += "N ";
							}
							line += "Lon " + getEcdisDegString(v.waypointRow.longitude, 3);
							if (v.waypointRow.longitude < 0)
							{
								line += "W";
							}
							else
							{
								line += "E";
							}
							sw.WriteLine(line);
							if (v.usegrc)
							{
								line = "GC (Greatcircle)";
							}
							else
							{
								line = "RL (Rumb Line)";
							}
							sw.WriteLine(line);
							counter++;
						}
						sw.Close();
						MessageBox.Show("Conversion completed", "Done", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch (Exception e)
					{
						MessageBox.Show(e.Message, "Error converting or writing to file", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			// Runs whether or not a route was chosen, so the selection dialog is always released.
			frm.Dispose();
		}
		/// <summary>
		/// Get a string with degrees
		/// </summary>
		/// <param name="deg"></param>
		/// <param name="digits">the degree digits that decodePosition reads: 2 for latitude, 3 for longitude</param>
		/// <returns></returns>
		private string getEcdisDegString(double deg, int digits)
		{
			// The sign is dropped here, and the caller writes the hemisphere letter instead.
			if (deg < 0)
			{
				deg *= -1;
			}
			int hdeg;
			double ldeg;
			string returnvalue;
			hdeg = (int)deg;
			// The fractional degrees become minutes, so 0.25 degrees gives 15 minutes.
			ldeg = (deg - hdeg) * 60;
			// The sign is already stripped, so the caller adds the hemisphere letter. Example:
			// -4.25 with 3 digits gives "004ø15.000000".
			returnvalue = hdeg.ToString("D" + digits) + "ø" + ldeg.ToString("f6");
			return returnvalue;
		}

		/// <summary>
		/// Import the route from an ECDIS encoded text file
		/// </summary>
		private void importEcdis()
		{
			openFileDialog1.DefaultExt = "cvt";
			openFileDialog1.Filter="ECDIS files (*.cvt)|*.cvt|All files (*.*)|*.*";
			openFileDialog1.FilterIndex = 0;
			openFileDialog1.Title = "Import ECDIS textfile";
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				//it went ok, first we need to create a route
				//we have to copy these from the route properties dialog box
				DatasetRoutes.routeRow r;
				// The new row is still detached; FormRouteProps edits it, and it is only added to
				// the table if that dialog returns OK.
				r = routedata.route.NewrouteRow();
				r.datecreated = DateTime.UtcNow;
				r.description = "";
				// The ID is built from the current UTC time down to the second.
				r.ID = "ECDISImport" + DateTime.UtcNow.ToString("ddMMyyyHHmmss");
				r.lastcorrection = DateTime.UtcNow;
				r.leastdepth = 10;
				r.remarks = "";
				r.arrivalport = "";

				FormRouteProps frm;
				frm = new FormRouteProps();
				frm.RouteData = this.routedata;
				frm.SelectedRoute = r;
				if (frm.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						// The route is added first so that the route points created below can
						// refer to r.ID.
						routedata.route.AddrouteRow(r);
						int counter;
						counter = 0;
						System.IO.StreamReader sr;
						string line;
						sr = new System.IO.StreamReader(openFileDialog1.FileName);
						DatasetRoutes.waypointRow w;
						DatasetRoutes.routepointRow rp;
						w = null;
						rp = null;
						while ((line = sr.ReadLine()) != null)
						{
							// Empty lines and lines starting with ';' are skipped, and the rest
							// are lowercased so keywords match in any case.
							if (line.Length > 0 && line[0] != Convert.ToChar(";"))
							{
								line = line.ToLower();
								if (line.StartsWith("wp"))
								{
									//new waypoint detected first
									w = routedata.waypoint.NewwaypointRow();
									// The counter keeps the IDs of waypoints from one import
									// distinct even within the same second.
									w.ID = "ECDIS-IMPORT" + counter.ToString() + DateTime.UtcNow.ToString("ddMMyyyHHmmss");
									w.chartdepth = 0;
									w.hasmaxspd = false;
									w.latitude = 0;
									w.longitude = 0;
									w.maxspd = 0;
									w.name = "new waypoint";
									w.remarks = "";
									routedata.waypoint.AddwaypointRow(w);
									rp = routedata.routepoint.NewroutepointRow();
									rp.index = 0;
									rp.route = r.ID;
									rp.usegrc = false;
									rp.waypoint = w.ID;
									routedata.routepoint.AddroutepointRow(rp);
									// The name is everything after "wp", so "wp 0 harbour" stores
									// " 0 harbour" in lowercase.
									w.name = line.Substring(2);
									counter++;
								}
								// Position and leg-type lines apply to the most recent "wp" entry,
								// and any that come before the first entry are ignored.
								if (line.StartsWith("lat") && w != null)
								{
									decodePosition(w, line);
								}
								if (line.StartsWith("rl") && rp != null)
								{
									rp.usegrc = false;
								}
								if (line.StartsWith("gc") && rp != null)
								{
									rp.usegrc = true;
								}
							}
						}
						sr.Close();

						MessageBox.Show("Route has been imported, you need to create a voyage to this destination port in order to be able to use this route", "Done", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch (Exception e)
					{
						MessageBox.Show(e.Message, "Error importing route", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					// Cancelling the properties dialog discards the detached route row.
					r.Delete();
				}
				
				frm.Dispose();
			}
		}

		private void decodePosition(Object waypoint, string regel)
		{
			DatasetRoutes.waypointRow w;
			w = (DatasetRoutes.waypointRow)waypoint;
			string lat;
			string lon;
			string parseword;
			lat = "";
			lon = "";
			parseword = "";
			// Each run of non-space characters is first gathered into parseword; once it reads
			// "lat" or "lon", the following characters go into lat or lon instead.
			for (int i=0;i < regel.Length;i++)
			{
				if (regel.Substring(i,1) != " ")
				{
					if (parseword == "lat")
					{
						lat += regel.Substring(i, 1);
					}
					if (parseword == "lon")
					{
						lon += regel.Substring(i, 1);
					}
					if (parseword != "lat" & parseword != "lon")
					{
						parseword += regel.Substring(i, 1);
					}
				}
				else
				{
					// A space ends the latitude token and resets parseword, so "lon" can then be
					// collected; the longitude is never reset and runs to the end of the line.
					if ((lat.Length > 0 | parseword == "wp") & parseword != "lon")
					{
						parseword = "";
					}
				}
			}
			//all parsed now convert the given values
			int h;
			double l;
			string tmpvalue;
			h= 0;
			l = 0;
			tmpvalue = "";
			if (lat.Length > 0)
			{
				// Trace for "lat  33ø30.000000s lon 004ø15.000000e": the 2-digit degree is 33, and
				// from index 3 the rest "30.000000s" loses its last two characters to give 30, so
				// the latitude is 33.5, then -33.5 for "s".
				h = System.Convert.ToInt32(lat.Substring(0, 2));
				tmpvalue = lat.Substring(3);
				l = System.Convert.ToDouble(tmpvalue.Substring(0, tmpvalue.Length-2));
				w.latitude = h + l / 60;
				if (lat.Substring(lat.Length-1) == "s")
				{
					w.latitude *= -1;
				}
			}
			if (lon.Length > 0)
			{
				// The longitude has 3 degree digits, so the minutes start at index 4;
				// "004ø15.000000e" gives 4.25.
				h = System.Convert.ToInt32(lon.Substring(0,3));
				tmpvalue = lon.Substring(4);
				l = System.Convert.ToDouble(tmpvalue.Substring(0,tmpvalue.Length-2));
				w.longitude = h + l / 60;
				if (lon.Substring(lon.Length-1) == "w")
				{
					w.longitude *= -1;
				}
			}
		}
	}
}
