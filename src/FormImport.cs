/*
 * Shows a dialog that reads one XML file into three typed datasets (voyages, routes and weather),
 * lists what was found as a tree and, on OK, merges the imported rows into three target datasets
 * handed in by the caller. The caller sets FileName and the VoyageData, RouteData and WeatherData
 * properties before showing the dialog; Load then reads the file and builds the tree. The merge
 * reads the whole import datasets rather than the tree. Route, voyage and vessel rows are matched
 * by key and updated field by field, and their child rows are replaced. Weather rows that match
 * are deleted and imported again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorreVio
{
	public class FormImport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Path passed to ReadXml on Load; it is set only through FileName.
		/// </summary>
		private string filename;
	private System.Windows.Forms.Label label2;
	/// <summary>
	/// Hold the file's contents, one dataset per kind of data; they are filled on Load and only
	/// read after that.
	/// </summary>
	private DatasetVoyages voyageimport=new DatasetVoyages();
	private DatasetRoutes routeimport=new DatasetRoutes();
	private DatasetWeather weatherimport=new DatasetWeather();
	/// <summary>
	/// Targets of the merge, set through the write-only object properties; they stay null until the
	/// caller sets them, and the import methods throw on the first row they have to merge into a
	/// null target.
	/// </summary>
	private DatasetVoyages voyagedata=null;
	private DatasetRoutes routedata=null;
	private DatasetWeather weatherdata=null;

		public FormImport()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out a bottom panel with the overwrite warning and the buttons, a heading panel at
		/// the top and the tree filling the rest; both buttons carry a DialogResult, so either one
		/// closes the modal dialog, and this method also wires the Load and BeforeCheck handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormImport));
			this.panel1 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.buttonOK);
			this.panel1.Controls.Add(this.buttonCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 310);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(560, 64);
			this.panel1.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.Red;
			this.label2.Location = new System.Drawing.Point(8, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(344, 24);
			this.label2.TabIndex = 2;
			this.label2.Text = "Warning: existing data will be overwritten!";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// buttonOK
			// 
			this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(368, 16);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(88, 32);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(464, 16);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(88, 32);
			this.buttonCancel.TabIndex = 0;
			this.buttonCancel.Text = "Cancel";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(560, 32);
			this.panel2.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Contents of import file";
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point(0, 32);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(560, 278);
			this.treeView1.TabIndex = 2;
			this.treeView1.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeCheck);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// FormImport
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(560, 374);
			this.Controls.Add(this.treeView1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormImport";
			this.Text = "Import data";
			this.Load += new System.EventHandler(this.FormImport_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Rebuilds the tree from the import datasets; a group node is added only when its table
		/// has rows, group nodes carry a null Tag and item nodes carry their data row.
		/// </summary>
		private void createTree()
		{
			treeView1.Nodes.Clear();

			TreeNode vesselnode,vnode,voyagenode,obc;

			if(voyageimport.vessel.Count>0)
			{
				vesselnode=new TreeNode();
				vesselnode.Tag=null;
				vesselnode.Text="Vessels";
				vesselnode.Checked=false;
				vesselnode.ImageIndex=8;
				vesselnode.SelectedImageIndex=8;

				foreach(DatasetVoyages.vesselRow dr in voyageimport.vessel)
				{
					vnode=new TreeNode();
					vnode.Tag=dr;
					vnode.Text=dr.Name;
					vnode.Checked=false;
					vnode.ImageIndex=6;
					vnode.SelectedImageIndex=7;

					// Voyages are reached through the vessel's relation, so only voyages linked to
					// a listed vessel appear here.
					foreach(DatasetVoyages.voyageRow drv in dr.GetvoyageRows())
					{
						voyagenode=new TreeNode();
						voyagenode.Tag=drv;
						voyagenode.Text=drv.voynumber;
						voyagenode.Checked=false;
						voyagenode.ImageIndex=4;
						voyagenode.SelectedImageIndex=5;

						vnode.Nodes.Add(voyagenode);
					}

					// One placeholder node per vessel that has onboard charts, with no child per
					// chart.
					if(dr.GetobchartsRows().Length>0)
					{
						obc=new TreeNode();
						obc.Tag=null;
						obc.Text="Onboard charts";
						obc.Checked=false;
						obc.ImageIndex=2;
						obc.SelectedImageIndex=3;
						vnode.Nodes.Add(obc);
					}
			
					vesselnode.Nodes.Add(vnode);
				}
		
				treeView1.Nodes.Add(vesselnode);
			}

			TreeNode routeportnode,portnode,routenode,systemnode,vtisnode;

			if(routeimport.arrivalport.Count>0)
			{
				routeportnode=new TreeNode();
				routeportnode.Tag=null;
				routeportnode.Text="Ports and routes";
				routeportnode.ImageIndex=0;
				routeportnode.SelectedImageIndex=1;
				routeportnode.Checked=false;

				foreach(DatasetRoutes.arrivalportRow drow in routeimport.arrivalport)
				{
					portnode=new TreeNode();
					portnode.Tag=drow;
					portnode.Text=drow.Name;
					portnode.ImageIndex=2;
					portnode.SelectedImageIndex=3;
					portnode.Checked=false;

					// Routes are listed under the arrival port they are related to.
					foreach(DatasetRoutes.routeRow rrow in drow.GetrouteRows())
					{
						routenode=new TreeNode();
						routenode.Tag=rrow;
						routenode.Text=rrow.description;
						routenode.ImageIndex=4;
						routenode.SelectedImageIndex=5;
						routenode.Checked=false;

						portnode.Nodes.Add(routenode);
					}

					routeportnode.Nodes.Add(portnode);
				}
				treeView1.Nodes.Add(routeportnode);
			}

			if(routeimport.VTIS.Count>0)
			{
				vtisnode=new TreeNode();
				vtisnode.Tag=null;
				vtisnode.Text="VTIS systems";
				vtisnode.ImageIndex=13;
				vtisnode.SelectedImageIndex=13;

				foreach(DatasetRoutes.VTISRow vrow in routeimport.VTIS)
				{
					systemnode=new TreeNode();
					systemnode.Tag=vrow;
					systemnode.Text=vrow.name;
					systemnode.ImageIndex=13;
					systemnode.SelectedImageIndex=13;

					vtisnode.Nodes.Add(systemnode);
				}
				treeView1.Nodes.Add(vtisnode);
			}

			// Observations get a single node with no children, however many rows there are.
			if(weatherimport.obs.Count>0)
			{
				TreeNode weathernode=new TreeNode();
				weathernode.Tag=null;
				weathernode.Text="Weather observations";
				weathernode.Checked=false;
				weathernode.ImageIndex=10;
				weathernode.SelectedImageIndex=10;
				treeView1.Nodes.Add(weathernode);
			}

			if(weatherimport.meteoarea.Count>0)
			{
				TreeNode weathernode=new TreeNode();
				weathernode.Tag=null;
				weathernode.Text="Weather reports";
				weathernode.Checked=false;
				weathernode.ImageIndex=12;
				weathernode.SelectedImageIndex=12;
				
				foreach(DatasetWeather.meteoareaRow mrow in weatherimport.meteoarea)
				{
					TreeNode metforecast=new TreeNode();
					metforecast.Tag=mrow;
					metforecast.Text=mrow.name;
					metforecast.Checked=false;
					metforecast.ImageIndex=6;
					metforecast.SelectedImageIndex=7;

					weathernode.Nodes.Add(metforecast);
				}
				treeView1.Nodes.Add(weathernode);
			}
				
			// Each storm appears by name; its reports and forecasts are not shown.
			if(weatherimport.storm.Count>0)
			{
				TreeNode weathernode=new TreeNode();
				weathernode.Tag=null;
				weathernode.Text="Tropical Storms";
				weathernode.Checked=false;
				weathernode.ImageIndex=11;
				weathernode.SelectedImageIndex=11;
				foreach(DatasetWeather.stormRow srow in weatherimport.storm)
				{
					TreeNode report=new TreeNode();
					report.Tag=srow;
					report.Text=srow.name;
					report.Checked=false;
					report.ImageIndex=6;
					report.SelectedImageIndex=7;
					weathernode.Nodes.Add(report);
				}

				treeView1.Nodes.Add(weathernode);
			}
		}

		/// <summary>
		/// Must be set before the form loads, because Load reads the file at once.
		/// </summary>
		public string FileName
		{
			set{filename=value;}
		}

		/// <summary>
		/// Reads the same file three times, once into each dataset; if one read throws, the reads
		/// after it are skipped, the error is shown and the tree is still built from whatever was
		/// loaded.
		/// </summary>
		private void readData()
		{
			try
			{
				voyageimport.ReadXml(filename);
				routeimport.ReadXml(filename);
				weatherimport.ReadXml(filename);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"Error reading data",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Reading must come first, since createTree only looks at the import datasets.
		/// </summary>
		private void FormImport_Load(object sender, System.EventArgs e)
		{
			readData();
			createTree();
		}

		/// <summary>
		/// Runs before a node's check state changes; when an unchecked node is about to be checked,
		/// its children are checked, and since setting a child's Checked raises this event for that
		/// child, the check spreads down every level, while unchecking leaves the children as they
		/// are.
		/// </summary>
		private void treeView1_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if(!e.Node.Checked)
				foreach(TreeNode tn in e.Node.Nodes)
				{
					tn.Checked=true;
				}
		}

		/// <summary>
		/// Takes the target dataset as object and casts it, so a value of another type throws here
		/// when it is assigned.
		/// </summary>
		public object VoyageData
		{
			set{voyagedata=(DatasetVoyages)value;}
		}

		public object RouteData
		{
			set{routedata=(DatasetRoutes)value;}
		}

		public object WeatherData
		{
			set{weatherdata=(DatasetWeather)value;}
		}

		/// <summary>
		/// Merges VTIS systems, ports, waypoints and routes in that order; VTIS rows are always
		/// added, never matched against rows already there.
		/// </summary>
		private void importRouteData()
		{
			foreach(DatasetRoutes.VTISRow drow in routeimport.VTIS)
			{
				routedata.VTIS.ImportRow(drow);
			}
			DatasetRoutes.arrivalportRow[] ports;
			DatasetRoutes.arrivalportRow port;
			foreach(DatasetRoutes.arrivalportRow prow in routeimport.arrivalport)
			{
				// Looks up the existing port by ID with a filter string, for example ID 42 gives
				// "ID = '42'"; only the first match is updated.
				ports=(DatasetRoutes.arrivalportRow[])routedata.arrivalport.Select("ID = '"+prow.ID+"'");
				if(ports.Length>0)
				{
					port=ports[0];
					// Only non-null import values are copied, so a field that is empty in the file
					// keeps the stored value.
					if(!prow.IsCountryNull())
						port.Country=prow.Country;
					if(!prow.IsiatacodeNull())
						port.iatacode=prow.iatacode;
					if(!prow.IsmaxairdraftNull())
						port.maxairdraft=prow.maxairdraft;
					if(!prow.IsmaxbreadthNull())
						port.maxbreadth=prow.maxbreadth;
					if(!prow.IsmaxdraftNull())
						port.maxdraft=prow.maxdraft;
					if(!prow.IsmaxlengthNull())
						port.maxlength=prow.maxlength;
					if(!prow.IsNameNull())
						port.Name=prow.Name;
					if(!prow.IspilotdurationNull())
						port.pilotduration=prow.pilotduration;
					if(!prow.IssummertimeNull())
						port.summertime=prow.summertime;
					if(!prow.IssumtimeendNull())
						port.sumtimeend=prow.sumtimeend;
					if(!prow.IssumtimestartNull())
						port.sumtimestart=prow.sumtimestart;
					if(!prow.IswintertimeNull())
						port.wintertime=prow.wintertime;

					// The stored port's memos and waypoint links are deleted so that the file's
					// own set below replaces them rather than adding to them.
					foreach(DatasetRoutes.portmemoRow pr in port.GetportmemoRows())
					{
						routedata.portmemo.RemoveportmemoRow(pr);
					}
					foreach(DatasetRoutes.portwaypointRow pwr in port.GetportwaypointRows())
					{
						routedata.portwaypoint.RemoveportwaypointRow(pwr);
					}
				}
				else
				{
					routedata.arrivalport.ImportRow(prow);
				}
				// Runs for both matched and new ports, copying the file's child rows into the
				// target.
				foreach(DatasetRoutes.portmemoRow pmr in prow.GetportmemoRows())
				{
					routedata.portmemo.ImportRow(pmr);
				}
				foreach(DatasetRoutes.portwaypointRow pwr in prow.GetportwaypointRows())
				{
					routedata.portwaypoint.ImportRow(pwr);
				}
			}

			DatasetRoutes.waypointRow[] wps;
			DatasetRoutes.waypointRow wp;
			// Waypoints get only the field-by-field update and have no child rows to replace.
			foreach(DatasetRoutes.waypointRow wpr in routeimport.waypoint)
			{
				wps=(DatasetRoutes.waypointRow[])routedata.waypoint.Select("ID = '"+wpr.ID+"'");
				if(wps.Length>0)
				{
					wp=wps[0];
					if(!wpr.IschartdepthNull())
						wp.chartdepth=wpr.chartdepth;
					if(!wpr.IshasmaxspdNull())
						wp.hasmaxspd=wpr.hasmaxspd;
					if(!wpr.IslatitudeNull())
						wp.latitude=wpr.latitude;
					if(!wpr.IslongitudeNull())
						wp.longitude=wpr.longitude;
					if(!wpr.IsmaxspdNull())
						wp.maxspd=wpr.maxspd;
					if(!wpr.IsnameNull())
						wp.name=wpr.name;
					if(!wpr.IsremarksNull())
						wp.remarks=wpr.remarks;
				}
				else
				{
					routedata.waypoint.ImportRow(wpr);
				}
			}
			DatasetRoutes.routeRow[] rtes;
			DatasetRoutes.routeRow rte;
			// Routes follow the port pattern: the stored route's points and charts are deleted,
			// then those from the file are imported.
			foreach(DatasetRoutes.routeRow rr in routeimport.route)
			{
				rtes=(DatasetRoutes.routeRow[])routedata.route.Select("ID = '"+rr.ID+"'");
				if(rtes.Length>0)
				{
					rte=rtes[0];
					if(!rr.IsarrivalportNull())
						rte.arrivalport=rr.arrivalport;
					if(!rr.IsdatecreatedNull())
						rte.datecreated=rr.datecreated;
					if(!rr.IsdescriptionNull())
						rte.description=rr.description;
					if(!rr.IslastcorrectionNull())
						rte.lastcorrection=rr.lastcorrection;
					if(!rr.IsleastdepthNull())
						rte.leastdepth=rr.leastdepth;
					if(!rr.IsremarksNull())
						rte.remarks=rr.remarks;
					foreach(DatasetRoutes.routepointRow drow in rte.GetroutepointRows())
					{
						routedata.routepoint.RemoveroutepointRow(drow);
					}
					foreach(DatasetRoutes.routechartRow drow in rte.GetroutechartRows())
					{
						routedata.routechart.RemoveroutechartRow(drow);
					}
				}
				else
				{
					routedata.route.ImportRow(rr);
				}
				foreach(DatasetRoutes.routepointRow rpr in rr.GetroutepointRows())
				{
					routedata.routepoint.ImportRow(rpr);
				}
				foreach(DatasetRoutes.routechartRow rpr in rr.GetroutechartRows())
				{
					routedata.routechart.ImportRow(rpr);
				}
			}
		}

		/// <summary>
		/// The steps run in order with no rollback. If one step throws, the steps before it stay
		/// merged, the later ones are skipped and the dialog closes with Abort.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				importRouteData();
				importVoyageData();
				importWeather();
				MessageBox.Show("Import completed","OK",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
				// buttonOK has DialogResult.OK, which a failed import does not return.
				MessageBox.Show(ex.Message,"Import failed",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.DialogResult=DialogResult.Abort;
			}
		}

		/// <summary>
		/// Merges vessels, voyages and history entries; vessels are matched on IMOnr instead of ID.
		/// </summary>
		private void importVoyageData()
		{
			DatasetVoyages.vesselRow[] vsls;
			DatasetVoyages.vesselRow vsl;
			foreach(DatasetVoyages.vesselRow vrow in voyageimport.vessel)
			{
				// A vessel with IMOnr 9123456 is found through the filter "IMOnr = '9123456'";
				// when it exists, its non-null fields are overwritten from the file.
				vsls=(DatasetVoyages.vesselRow[])voyagedata.vessel.Select("IMOnr = '"+vrow.IMOnr+"'");
				if(vsls.Length>0)
				{
					vsl=vsls[0];
					if(!vrow.IsCallsignNull())
						vsl.Callsign=vrow.Callsign;
					if(!vrow.IsEmailNull())
						vsl.Email=vrow.Email;
					if(!vrow.IsEye2KeelNull())
						vsl.Eye2Keel=vrow.Eye2Keel;
					if(!vrow.IsFlagNull())
						vsl.Flag=vrow.Flag;
					if(!vrow.IsFWconsdayNull())
						vsl.FWconsday=vrow.FWconsday;
					if(!vrow.IsHullresisNull())
						vsl.Hullresis=vrow.Hullresis;
					if(!vrow.IsLOANull())
						vsl.LOA=vrow.LOA;
					if(!vrow.IsMast2KeelNull())
						vsl.Mast2Keel=vrow.Mast2Keel;
					if(!vrow.IsMaxBreadthNull())
						vsl.MaxBreadth=vrow.MaxBreadth;
					if(!vrow.IsMaxDisplacementNull())
						vsl.MaxDisplacement=vrow.MaxDisplacement;
					if(!vrow.IsMaxDraftNull())
						vsl.MaxDraft=vrow.MaxDraft;
					if(!vrow.IsMCRconsNull())
						vsl.MCRcons=vrow.MCRcons;
					if(!vrow.IsMCRdraftNull())
						vsl.MCRdraft=vrow.MCRdraft;
					if(!vrow.IsMCRspeedNull())
						vsl.MCRspeed=vrow.MCRspeed;
					if(!vrow.IsMDOconsdayNull())
						vsl.MDOconsday=vrow.MDOconsday;
					if(!vrow.IsMEFANull())
						vsl.MEFA=vrow.MEFA;
					if(!vrow.IsMEMCRNull())
						vsl.MEMCR=vrow.MEMCR;
					if(!vrow.IsMEReduceNull())
						vsl.MEReduce=vrow.MEReduce;
					if(!vrow.IsMouldedDepthNull())
						vsl.MouldedDepth=vrow.MouldedDepth;
					if(!vrow.IsNameNull())
						vsl.Name=vrow.Name;
					if(!vrow.IsOwnerNull())
						vsl.Owner=vrow.Owner;
					if(!vrow.IsPortRegistryNull())
						vsl.PortRegistry=vrow.PortRegistry;
					if(!vrow.IsSatFaxNull())
						vsl.SatFax=vrow.SatFax;
					if(!vrow.IsSatPhoneNull())
						vsl.SatPhone=vrow.SatPhone;
					if(!vrow.IsSwellresisNull())
						vsl.Swellresis=vrow.Swellresis;
					if(!vrow.IsTelexNull())
						vsl.Telex=vrow.Telex;
					if(!vrow.IsUKCresisNull())
						vsl.UKCresis=vrow.UKCresis;
					if(!vrow.IsVesselClassNull())
						vsl.VesselClass=vrow.VesselClass;
					if(!vrow.IsWindresisNull())
						vsl.Windresis=vrow.Windresis;
					// The stored onboard charts are replaced as a whole set by those from the
					// file.
					foreach(DatasetVoyages.obchartsRow obr in vsl.GetobchartsRows())
					{
						voyagedata.obcharts.RemoveobchartsRow(obr);
					}
					foreach(DatasetVoyages.obchartsRow obr in vrow.GetobchartsRows())
					{
						voyagedata.obcharts.ImportRow(obr);
					}
				}
				else
				{
					// A new vessel is added with its charts; its voyages come from the voyage loop
					// below, not from this relation.
					voyagedata.vessel.ImportRow(vrow);
					foreach(DatasetVoyages.obchartsRow obr in vrow.GetobchartsRows())
					{
						voyagedata.obcharts.ImportRow(obr);
					}
				}
			}

			DatasetVoyages.voyageRow[] ys;
			DatasetVoyages.voyageRow y;
			// Voyages are matched on ID and only updated field by field; no child rows are
			// replaced.
			foreach(DatasetVoyages.voyageRow vrow in voyageimport.voyage)
			{
				ys=(DatasetVoyages.voyageRow[])voyagedata.voyage.Select("ID = '"+vrow.ID+"'");
				if(ys.Length>0)
				{
					y=ys[0];
					if(!vrow.IschiefengNull())
						y.chiefeng=vrow.chiefeng;
					if(!vrow.IsDescriptionNull())
						y.Description=vrow.Description;
					if(!vrow.IsdestinationIDNull())
						y.destinationID=vrow.destinationID;
					if(!vrow.IsdurationhrsNull())
						y.durationhrs=vrow.durationhrs;
					if(!vrow.IsendvoyageNull())
						y.endvoyage=vrow.endvoyage;
					if(!vrow.IsfwconsNull())
						y.fwcons=vrow.fwcons;
					if(!vrow.IshfoconsNull())
						y.hfocons=vrow.hfocons;
					if(!vrow.IsmasterNull())
						y.master=vrow.master;
					if(!vrow.IsmaxdraftNull())
						y.maxdraft=vrow.maxdraft;
					if(!vrow.IsmdoconsNull())
						y.mdocons=vrow.mdocons;
					if(!vrow.IsnavigatorNull())
						y.navigator=vrow.navigator;
					if(!vrow.IsremarksNull())
						y.remarks=vrow.remarks;
					if(!vrow.IsrouteusedNull())
						y.routeused=vrow.routeused;
					if(!vrow.IsscheduleNull())
						y.schedule=vrow.schedule;
					if(!vrow.IsscheduledarrNull())
						y.scheduledarr=vrow.scheduledarr;
					if(!vrow.IsserviceNull())
						y.service=vrow.service;
					if(!vrow.IsstartvoyageNull())
						y.startvoyage=vrow.startvoyage;
					if(!vrow.IstotaldrafthrsNull())
						y.totaldrafthrs=vrow.totaldrafthrs;
					if(!vrow.IstotallatwindNull())
						y.totallatwind=vrow.totallatwind;
					if(!vrow.IstotallonwindNull())
						y.totallonwind=vrow.totallonwind;
					if(!vrow.IstotalmghrsNull())
						y.totalmghrs=vrow.totalmghrs;
					if(!vrow.IstotalmilesNull())
						y.totalmiles=vrow.totalmiles;
					if(!vrow.IstotalrpmNull())
						y.totalrpm=vrow.totalrpm;
					if(!vrow.IstotalswellhtNull())
						y.totalswellht=vrow.totalswellht;
					if(!vrow.IstotaltrimhrsNull())
						y.totaltrimhrs=vrow.totaltrimhrs;
					if(!vrow.IsusecurrentNull())
						y.usecurrent=vrow.usecurrent;
					if(!vrow.IsusedraftcorNull())
						y.usedraftcor=vrow.usedraftcor;
					if(!vrow.IsusefixedrpmNull())
						y.usefixedrpm=vrow.usefixedrpm;
					if(!vrow.IsusereduceNull())
						y.usereduce=vrow.usereduce;
					if(!vrow.IsuseswellcorNull())
						y.useswellcor=vrow.useswellcor;
					if(!vrow.IsuseukccorNull())
						y.useukccor=vrow.useukccor;
					if(!vrow.IsusewindcorNull())
						y.usewindcor=vrow.usewindcor;
					if(!vrow.IsVesselNull())
						y.Vessel=vrow.Vessel;
					if(!vrow.IsvoynumberNull())
						y.voynumber=vrow.voynumber;
				}
				else
				{
					voyagedata.voyage.ImportRow(vrow);
				}
			}

			DatasetVoyages.historyRow[] hists;
			DatasetVoyages.historyRow hist;
			// History entries follow the same update-or-add rule as voyages.
			foreach(DatasetVoyages.historyRow hrow in voyageimport.history)
			{
				hists=(DatasetVoyages.historyRow[])voyagedata.history.Select("ID = '"+hrow.ID+"'");
				if(hists.Length>0)
				{
					hist=hists[0];
					if(!hrow.IsgrndcourseNull())
						hist.grndcourse=hrow.grndcourse;
					if(!hrow.IsgrndspeedNull())
						hist.grndspeed=hrow.grndspeed;
					if(!hrow.IslatitudeNull())
						hist.latitude=hrow.latitude;
					if(!hrow.IslongitudeNull())
						hist.longitude=hrow.longitude;
					if(!hrow.IsMErpmNull())
						hist.MErpm=hrow.MErpm;
					if(!hrow.IssteeredcrsNull())
						hist.steeredcrs=hrow.steeredcrs;
					if(!hrow.IstimezoneNull())
						hist.timezone=hrow.timezone;
					if(!hrow.IsukcNull())
						hist.ukc=hrow.ukc;
					if(!hrow.IsutcNull())
						hist.utc=hrow.utc;
					if(!hrow.IsvoyageIDNull())
						hist.voyageID=hrow.voyageID;
				}
				else
				{
					voyagedata.history.ImportRow(hrow);
				}
			}
		}

		/// <summary>
		/// Merges observations, storms, forecast areas and standard ports; any stored row with the
		/// same ID is deleted, every match and not just the first, and then the file's row is
		/// imported in its place.
		/// </summary>
		private void importWeather()
		{
			foreach(DatasetWeather.obsRow row in weatherimport.obs)
			{
				DatasetWeather.obsRow[] orow=(DatasetWeather.obsRow[])weatherdata.obs.Select("ID = '"+row.ID+"'");
				if(orow.Length>0)
				{
					// For example, an existing observation with ID 7 is deleted here, and the
					// observation with ID 7 from the file is then imported by the next statement.
					foreach(DatasetWeather.obsRow ob in orow)
					{
						weatherdata.obs.RemoveobsRow(ob);
					}
				}
				weatherdata.obs.ImportRow(row);
			}

			foreach(DatasetWeather.stormRow row in weatherimport.storm)
			{
				DatasetWeather.stormRow[] orow=(DatasetWeather.stormRow[])weatherdata.storm.Select("ID = '"+row.ID+"'");
				if(orow.Length>0)
				{
					foreach(DatasetWeather.stormRow srow in orow)
					{
						weatherdata.storm.RemovestormRow(srow);
					}
				}
				weatherdata.storm.ImportRow(row);
				// Each imported storm brings its reports, and each report brings its forecasts, so
				// the target keeps the parent-child order.
				foreach(DatasetWeather.reportRow rr in row.GetreportRows())
				{
					weatherdata.report.ImportRow(rr);
					foreach(DatasetWeather.forecastRow fr in rr.GetforecastRows())
					{
						weatherdata.forecast.ImportRow(fr);
					}
				}
			}
			foreach(DatasetWeather.meteoareaRow row in weatherimport.meteoarea)
			{
				DatasetWeather.meteoareaRow[] orow=(DatasetWeather.meteoareaRow[])weatherdata.meteoarea.Select("ID = '"+row.ID+"'");
				if(orow.Length>0)
				{
					foreach(DatasetWeather.meteoareaRow mrow in orow)
					{
						weatherdata.meteoarea.RemovemeteoareaRow(mrow);
					}
				}
				weatherdata.meteoarea.ImportRow(row);
				// An area's forecasts are imported after the area row itself.
				foreach(DatasetWeather.meteoforecastRow mfr in row.GetmeteoforecastRows())
				{
					weatherdata.meteoforecast.ImportRow(mfr);
				}
			}

			// Standard ports are imported with their tidal points; stored ports with the same ID
			// are deleted first.
			foreach(DatasetWeather.standardportRow row in weatherimport.standardport)
			{
				DatasetWeather.standardportRow[] stds=(DatasetWeather.standardportRow[])weatherdata.standardport.Select("ID = '"+row.ID+"'");
				if(stds.Length>0)
				{
					foreach(DatasetWeather.standardportRow srow in stds)
					{
						weatherdata.standardport.RemovestandardportRow(srow);
					}
				}
				weatherdata.standardport.ImportRow(row);
				foreach(DatasetWeather.tidalpointRow srow in row.GettidalpointRows())
				{
					weatherdata.tidalpoint.ImportRow(srow);
				}
			}
		}
	}
}
