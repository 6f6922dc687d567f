/*
 * Draws a plotting sheet for a route on a panel and on a printed page, centred on one chosen
 * waypoint. Each latitude and longitude becomes a distance and bearing from that waypoint, taken
 * from the external DLL functions, and then pixels around the centre point at the current scale.
 * Storms can instead be placed relative to where the vessel is expected at each report's time. The
 * toolbar's toggle buttons hold the layer switches, and its other buttons change the scale, move
 * the centre waypoint or print; each click repaints. The route, weather and voyage data must be
 * assigned through the write-only properties before the first paint, since the frame reads the
 * route and each switched-on layer reads its own data.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TorreVio
{
	/// <summary>
	/// Summary description for FormShowChart.
	/// </summary>
	public class FormShowChart : System.Windows.Forms.Form
	{
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ToolBarButton toolBarButton8;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton toolBarButton9;
		private System.Windows.Forms.ToolBarButton toolBarButton10;
		private System.Windows.Forms.ToolBarButton toolBarButton11;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBarButton toolBarButton12;
		private System.Windows.Forms.ToolBarButton toolBarButton13;
		private System.Windows.Forms.ToolBarButton toolBarButton14;
		private System.Windows.Forms.ToolBarButton toolBarButton15;
		private System.Windows.Forms.ToolBarButton toolBarButton16;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog1;

		/// <summary>
		/// Pairs a geographic position with its pixel position. Being a struct, it is passed to the
		/// scaling methods by value, so callers must assign the returned copy back.
		/// </summary>
		private struct chartPos
		{
			public double lat;
			public double lon;
			public float x;
			public float y;
		}

		/// <summary>
		/// The last argument is fed from ShowGnomonic. The bearing is used as degrees: it is
		/// divided by 57.3 before Math.Sin and Math.Cos.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("N2R600.dll")]
		public static extern double GetDistance( double lata, double lona,	double latb, double lonb,	bool grc); 
		[System.Runtime.InteropServices.DllImport("N2R600.dll")]
		public static extern double GetBearing( double lata, double lona,	double latb, double lonb,	bool grc); 
		/// <summary>
		/// Gives a dead-reckoning position from a start point, a distance and a direction; only
		/// relativeScalePosition uses these two.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("N2R600.dll")]
		public static extern double GetDRLatitude( double lata, double lona, double dist, double dir); 
		[System.Runtime.InteropServices.DllImport("N2R600.dll")]
		public static extern double GetDRLongitude(double lata, double lona, double dist, double dir); 

		/// <summary>
		/// Pixels per unit of distance from GetDistance. The zoom buttons halve or double it, and
		/// it also sizes storm circles and the scale bar.
		/// </summary>
		private float chartScale = 1.0f;
		/// <summary>
		/// Pixel centre of the drawing surface, reset by the panel paint and by each printed page,
		/// so it follows whichever surface is being drawn.
		/// </summary>
		private float centerX = 0f;
		private float centerY = 0f;
		/// <summary>
		/// Index into the route's waypoint table of the waypoint the chart is centred on; the
		/// toolbar handler clamps it to the table's range.
		/// </summary>
		private int selectedwp = 0;

		private DatasetWeather weatherdata = null;
		private DatasetPresentRoute presentroute = null;
		private DatasetVoyages.voyageRow presentvoyage = null;
		
		private bool showPrintPreview = false;

		/// <summary>
		/// Observations at or above these wind or current speeds are left off the chart, as are
		/// those more than framewindow days before the centred waypoint's ETA.
		/// </summary>
		private double maxwind = 60.0;
		private double maxcurrent =10.0;
		private double framewindow = 90.0;
		/// <summary>
		/// Shared scratch position, overwritten by both scaling methods on every call.
		/// </summary>
		private chartPos centerpos = new chartPos();

		#region constructors and destructors
		public FormShowChart()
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormShowChart));
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton9 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton11 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton10 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton12 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton13 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton14 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton15 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton16 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
			this.SuspendLayout();
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 496);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(728, 22);
			this.statusBar1.TabIndex = 0;
			this.statusBar1.Text = "statusBar1";
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton1,
																						this.toolBarButton2,
																						this.toolBarButton3,
																						this.toolBarButton4,
																						this.toolBarButton5,
																						this.toolBarButton6,
																						this.toolBarButton9,
																						this.toolBarButton11,
																						this.toolBarButton10,
																						this.toolBarButton7,
																						this.toolBarButton8,
																						this.toolBarButton12,
																						this.toolBarButton13,
																						this.toolBarButton14,
																						this.toolBarButton15,
																						this.toolBarButton16});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(728, 42);
			this.toolBar1.TabIndex = 1;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 4;
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton1.Text = "Route";
			this.toolBarButton1.ToolTipText = "Show waypoints and intended route";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 1;
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton2.Text = "History";
			this.toolBarButton2.ToolTipText = "Show history";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 2;
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton3.Text = "Storms";
			this.toolBarButton3.ToolTipText = "Show tropical storms";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 3;
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton4.Text = "Wind";
			this.toolBarButton4.ToolTipText = "Show earlier wind observations in area";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.ImageIndex = 0;
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton5.Text = "Current";
			this.toolBarButton5.ToolTipText = "Show earlier current observations";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton9
			// 
			this.toolBarButton9.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton9.Text = "Relative";
			this.toolBarButton9.ToolTipText = "Show movement relative to own vessel";
			// 
			// toolBarButton11
			// 
			this.toolBarButton11.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton11.Text = "Gnomonic";
			this.toolBarButton11.ToolTipText = "Show gnomonic projection";
			// 
			// toolBarButton10
			// 
			this.toolBarButton10.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.Text = "Zoom IN";
			this.toolBarButton7.ToolTipText = "Zoom in";
			// 
			// toolBarButton8
			// 
			this.toolBarButton8.Text = "Zoom OUT";
			this.toolBarButton8.ToolTipText = "Zoom out";
			// 
			// toolBarButton12
			// 
			this.toolBarButton12.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton13
			// 
			this.toolBarButton13.Text = "Next WP";
			this.toolBarButton13.ToolTipText = "Center chart on next waypoint";
			// 
			// toolBarButton14
			// 
			this.toolBarButton14.Text = "Previous WP";
			this.toolBarButton14.ToolTipText = "Center chart on previous waypoint";
			// 
			// toolBarButton15
			// 
			this.toolBarButton15.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton16
			// 
			this.toolBarButton16.Text = "Print";
			this.toolBarButton16.ToolTipText = "Print this plottingsheet";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 42);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(728, 454);
			this.panel1.TabIndex = 2;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Location = new System.Drawing.Point(122, 17);
			this.printPreviewDialog1.MinimumSize = new System.Drawing.Size(375, 250);
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.TransparencyKey = System.Drawing.Color.Empty;
			this.printPreviewDialog1.Visible = false;
			// 
			// FormShowChart
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(728, 518);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.statusBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormShowChart";
			this.Text = "Plotting Sheet";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Layers are drawn in a fixed order, so each later layer paints over the earlier ones.
		/// </summary>
		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.Clear(Color.White);

			// The centre is that of the whole panel, also when only a part of it is repainted.
			centerX = panel1.ClientSize.Width/2;
			centerY = panel1.ClientSize.Height/2;
			
			//first draw the chart frame
			drawChartFrame(sender,e.Graphics);

			//ok - then the storms
			if (ShowStorm)
			{
				drawStormTrack(sender, e.Graphics);
			}

			//then the route track
			if (ShowRoute)
			{
				drawWaypoints(sender, e.Graphics);
			}

			//then the weather
			if (ShowWind | ShowCurrent)
			{
				drawWeather(sender, e.Graphics);
			}

			//last history track
			if (ShowHistory)
			{
				drawHistory(sender, e.Graphics);
			}

		}

		/// <summary>
		/// Each layer switch is the pushed state of a toggle button, so setting it from outside
		/// also changes the button the user sees.
		/// </summary>
		public bool ShowStorm
		{
			get { return toolBarButton3.Pushed; }
			set { toolBarButton3.Pushed = value; }
		}

		public bool ShowRoute
		{
			get { return toolBarButton1.Pushed; }
			set { toolBarButton1.Pushed = value; }
		}

		public bool ShowHistory
		{
			get { return toolBarButton2.Pushed; }
			set { toolBarButton2.Pushed = value; }
		}

		public bool ShowWind
		{
			get { return toolBarButton4.Pushed; }
			set { toolBarButton4.Pushed = value; }
		}

		public bool ShowCurrent
		{
			get { return toolBarButton5.Pushed; }
			set { toolBarButton5.Pushed = value; }
		}

		/// <summary>
		/// When on, storm positions are placed relative to the vessel's expected position at each
		/// report time instead of relative to the centred waypoint.
		/// </summary>
		public bool ShowRelative
		{
			get { return toolBarButton9.Pushed; }
			set { toolBarButton9.Pushed = value; }
		}

		public bool ShowGnomonic
		{
			get { return toolBarButton11.Pushed; }
			set { toolBarButton11.Pushed = value; }
		}

		/// <summary>
		/// Draws each storm's reports in table order as a red track. Each report gets a circle of
		/// stormdiam and a filled eye of eyediam, both times chartScale. The track then continues
		/// in orange through the forecasts attached to the storm's last report.
		/// </summary>
		private void drawStormTrack(object sender, Graphics dc)
		{
			Font theFont = new Font("Arial", 10, FontStyle.Regular);
			Brush theBrush = Brushes.Red;
			Brush theBrush1 = Brushes.Orange;
			Pen theRedPen = new Pen(theBrush, 1);
			Pen theOrangePen = new Pen(Color.Orange);
			
			foreach (DatasetWeather.stormRow theRow in weatherdata.storm)
			{
				DatasetWeather.reportRow selectedReport = null;
				// Reset for every storm so that one storm's track is not joined to the previous
				// storm's.
				chartPos tempPosition = new chartPos();
				tempPosition.lat = 0;
				tempPosition.lon = 0;
				tempPosition.x = 0;
				tempPosition.y = 0;

				foreach (DatasetWeather.reportRow theReport in theRow.GetreportRows())
				{
					selectedReport = theReport;
					chartPos rptPosition = new chartPos();
					rptPosition.lat = theReport.latitude;
					rptPosition.lon = theReport.longitude;
					
					if (ShowRelative)
					{
						rptPosition = relativeScalePosition(rptPosition, theReport.utc);
					}
					else
					{
						rptPosition = scalePosition(rptPosition);
					}
					
					// A zero latitude marks that there is no previous point, so the first report
					// of a storm draws only its circles and label.
					if (tempPosition.lat != 0)
					{
						dc.DrawLine(theRedPen, tempPosition.x, tempPosition.y, rptPosition.x, rptPosition.y );
					}
					float stormDiam = (float)( theReport.stormdiam * chartScale );
					float eyeDiam = (float)( theReport.eyediam * chartScale );

					dc.DrawEllipse(theRedPen, rptPosition.x - stormDiam/2, rptPosition.y - stormDiam/2, stormDiam, stormDiam);
					dc.FillEllipse(theBrush, rptPosition.x - eyeDiam/2, rptPosition.y - eyeDiam/2, eyeDiam, eyeDiam);
					dc.DrawString(theReport.stormRow.name+"  " + theReport.utc.ToString("dd MMM HH:mm 'UTC'"),theFont,theBrush,rptPosition.x+stormDiam/2,rptPosition.y+stormDiam/2);
					tempPosition.lat = rptPosition.lat;
					tempPosition.lon = rptPosition.lon;
					tempPosition.x = rptPosition.x;
					tempPosition.y = rptPosition.y;
				}
				
				// selectedReport ends as the last report of the loop; a storm with no reports gets
				// no forecasts.
				if (selectedReport != null)
				{
					foreach (DatasetWeather.forecastRow theForecast in selectedReport.GetforecastRows())
					{
						chartPos fcstPosition = new chartPos();
						fcstPosition.lat = theForecast.latitude;
						fcstPosition.lon = theForecast.longitude;
						if (ShowRelative)
						{
							fcstPosition = relativeScalePosition(fcstPosition, theForecast.utc);
						}
						else
						{
							fcstPosition = scalePosition(fcstPosition);
						}
						// The first forecast line starts at the last report's position, and each
						// later one starts at the previous forecast.
						dc.DrawLine(theOrangePen, tempPosition.x, tempPosition.y, fcstPosition.x, fcstPosition.y );
						float stormDiam = (float)( theForecast.stormdiam * chartScale );
						float eyeDiam = (float)( theForecast.eyediam * chartScale );
						
						dc.DrawEllipse(theOrangePen, fcstPosition.x - stormDiam/2, fcstPosition.y - stormDiam/2, stormDiam, stormDiam);
						dc.FillEllipse(theBrush1, fcstPosition.x - eyeDiam/2, fcstPosition.y - eyeDiam/2, eyeDiam, eyeDiam);
						dc.DrawString("Forecast " +theForecast.utc.ToString("dd MMM HH:mm 'UTC'"),theFont,theBrush1,fcstPosition.x+stormDiam/2,fcstPosition.y+stormDiam/2);
						tempPosition.lat = fcstPosition.lat;
						tempPosition.lon = fcstPosition.lon;
						tempPosition.x = fcstPosition.x;
						tempPosition.y = fcstPosition.y;
					}
				}
			}
			theFont.Dispose();
			theRedPen.Dispose();
			theOrangePen.Dispose();
		}

		/// <summary>
		/// Writes the title and mode labels in 15-pixel rows from the top-left of the printer's
		/// default page bounds. It then draws axes reaching 500 pixels each way from the centre and
		/// a vertical scale bar near the left edge.
		/// </summary>
		private void drawChartFrame(object sender, Graphics dc)
		{
			Font theFont = new Font("Arial", 12);
			Brush theBrush = Brushes.Black;
			Pen thePen = new Pen(theBrush, 1);
			int yPos = printDocument1.DefaultPageSettings.Bounds.Top;
			int xPos = printDocument1.DefaultPageSettings.Bounds.Left;

			dc.DrawString("GalleRen Route XP plottingsheet",theFont,theBrush, xPos, yPos);

			if (ShowRelative)
			{
				dc.DrawString("Relative track",theFont,theBrush, xPos, yPos + 30);
			}
			else
			{
				dc.DrawString("True track",theFont,theBrush, xPos, yPos + 30);
			}
			
			if (ShowGnomonic)
			{
				dc.DrawString("Gnomonic projection",theFont,theBrush, xPos, yPos + 15);
			}
			else
			{
				dc.DrawString("Mercator projection",theFont,theBrush, xPos, yPos + 15);
			}

			// Needs the route assigned and selectedwp inside its waypoint table, or the indexer
			// throws.
			DatasetPresentRoute.wayptRow selectedRow = presentroute.waypt[selectedwp];
			dc.DrawString("Centered on "+selectedRow.name,theFont,theBrush, xPos, yPos + 45);
			
			//vertical axis
			dc.DrawLine(thePen,centerX,centerY-500,centerX,centerY+500);
			//horizontal axis
			dc.DrawLine(thePen,centerX-500,centerY,centerX+500,centerY);
			//mm scale vertical
			float scaleSize = 30 * chartScale;
			// The bar spans 30 units above and 30 below the centre, 60 * chartScale pixels in all;
			// at chartScale 2 that is 120 pixels.
			dc.DrawLine(thePen, xPos+10,centerY+scaleSize,xPos+10,centerY-scaleSize);
			
			//mm scale grads for every nm
			float f = 0F;

			// Short ticks for f = 0 to 60. f = 0 sits at the bottom end, and each step moves up
			// chartScale pixels.
			while (f < 61F)
			{
				float yPos1 = centerY+scaleSize-f*chartScale;
				dc.DrawLine(thePen,xPos+5,yPos1,xPos+15,yPos1);
				
				f++;
			}

			f = 0F;
			
			// Longer, labelled ticks every 10 units: f = 0, 10, ... 60, seven in all.
			while (f < 61F)
			{
				float yPos1 = centerY+scaleSize-f*chartScale;
				dc.DrawLine(thePen,xPos,yPos1,xPos+20,yPos1);
				dc.DrawString(f.ToString("f0") + " nM",theFont,theBrush,xPos+20,yPos1);
				
				f = f+10;
			}
			theFont.Dispose();
			thePen.Dispose();
		}

		/// <summary>
		/// Buttons are told apart by their Text, so any change to a button's text in
		/// InitializeComponent must be matched here.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Text == "Zoom OUT")
			{
				// Each zoom step halves or doubles the scale, so 1 becomes 0.5 and then 0.25;
				// there is no limit either way.
				chartScale = chartScale / 2;
			}
			
			if (e.Button.Text == "Zoom IN")
			{
				chartScale = chartScale * 2;
			}

			if (e.Button.Text == "Next WP")
			{
				selectedwp++;
			}

			if (e.Button.Text == "Previous WP")
			{
				selectedwp--;
			}

			if (e.Button.Text == "Print")
			{
				printChart();
			}

			// Applies only when Relative becomes pushed. The other layers are switched off because
			// only storms use relativeScalePosition.
			if (e.Button.Text == "Relative" & e.Button.Pushed)
			{
				MessageBox.Show("Relative track will only show tropical storms","Information",MessageBoxButtons.OK,MessageBoxIcon.Information);	
				ShowWind = false;
				ShowCurrent = false;
				ShowHistory = false;
				ShowRoute = false;
				ShowStorm = true; 
			}


			// Clamping after the buttons keeps Next WP at the last waypoint and Previous WP at the
			// first; with 5 waypoints, index 5 becomes 4.
			if (selectedwp < 0)
			{
				selectedwp = 0;
			}

			if (selectedwp > presentroute.waypt.Count - 1)
			{
				selectedwp = presentroute.waypt.Count - 1;
			}


			// true also invalidates the child controls, which is what repaints panel1.
			this.Invalidate(true);
		}

		/// <summary>
		/// Write-only. The value must be a DatasetWeather, or the cast throws InvalidCastException.
		/// </summary>
		public Object WeatherData
		{
			set 
			{
				weatherdata = (DatasetWeather)value;
			}
		}

		/// <summary>
		/// Write-only. The value must be a DatasetPresentRoute; every drawing method indexes its
		/// waypoint table.
		/// </summary>
		public Object PresentRoute
		{
			set
			{
				presentroute = (DatasetPresentRoute)value;
			}
		}

		/// <summary>
		/// Places a position relative to the centred waypoint: its distance and bearing from that
		/// waypoint become east and north offsets, then pixels. For example, 10 units at bearing 90
		/// gives tempX ≈ 10 and tempY ≈ 0, so x = centerX + 10 * chartScale. Screen y grows
		/// downward, hence the minus for north.
		/// </summary>
		private chartPos scalePosition(chartPos Position)
		{
			DatasetPresentRoute.wayptRow selectedRow = presentroute.waypt[selectedwp];
			centerpos.lat = selectedRow.latitude;
			centerpos.lon = selectedRow.longitude;
			centerpos.x = 0;
			centerpos.y = 0;

			double tempDist =0.0;
			double tempBrg = 0.0;
			float tempX = 0.0F;
			float tempY = 0.0F;
			// A position equal to the centre keeps zero offsets and skips the library calls.
			if (!(Position.lat ==centerpos.lat & Position.lon == centerpos.lon))
			{
				tempDist = GetDistance(centerpos.lat, centerpos.lon,Position.lat,Position.lon, ShowGnomonic);
				tempBrg = GetBearing(centerpos.lat, centerpos.lon,Position.lat,Position.lon, ShowGnomonic);
				tempX = (float)(tempDist * Math.Sin(tempBrg/57.3));
				tempY = (float)(tempDist * Math.Cos(tempBrg/57.3));
			}

			Position.x = centerX + tempX * chartScale;
			Position.y = centerY - tempY * chartScale;
			
			return Position;
		}

		/// <summary>
		/// Joins the waypoints in table order with blue lines and labels each with its name and
		/// ETA. The first pass draws from waypoint 0 to itself, and indexing row 0 requires the
		/// route to have at least one row.
		/// </summary>
		private void drawWaypoints(object sender, Graphics dc)
		{
			chartPos theFirst = new chartPos();
			chartPos theSecond = new chartPos();
			Font theFont = new Font("Arial", 10, FontStyle.Regular);
			Brush theBrush = Brushes.Blue;
			Pen thePen = new Pen(theBrush, 1);

			DatasetPresentRoute.wayptRow firstRow = presentroute.waypt[0];
			theFirst.lat = firstRow.latitude;
			theFirst.lon = firstRow.longitude;
			theFirst = scalePosition(theFirst);

			foreach (DatasetPresentRoute.wayptRow theRow in presentroute.waypt)
			{
				theSecond.lat = theRow.latitude;
				theSecond.lon = theRow.longitude;
				theSecond = scalePosition(theSecond);

				dc.DrawLine(thePen, theFirst.x ,theFirst.y,theSecond.x,theSecond.y);
				dc.DrawString(theRow.name+" "+ theRow.utceta.ToString("dd MMM HH:mm 'UTC'"),theFont,theBrush,theSecond.x,theSecond.y);
				theFirst.lat = theSecond.lat;
				theFirst.lon = theSecond.lon;
				theFirst.x = theSecond.x;
				theFirst.y = theSecond.y;
			}
			theFont.Dispose();
			thePen.Dispose();
		}

		private void drawWeather(object sender, Graphics dc)
		{
			Font theFont = new Font("Arial", 10, FontStyle.Regular);
			Brush theBrush = Brushes.Green;
			Brush theBrush1 = Brushes.LightBlue;
			Pen wndPen = new Pen(theBrush, 1);
			Pen crnPen = new Pen(theBrush1, 1);

			// if current or wind level is above maxwind or maxcurrent, don't draw
			foreach (DatasetWeather.obsRow theRow in weatherdata.obs)
			{	//draw only observations less than framewindow days before the selected waypoint's eta, default 90 days.
				// Positive when the observation is before the centred waypoint's ETA. Observations
				// after the ETA give a negative span and pass the window test for any positive
				// framewindow.
				TimeSpan timeBetweenObs = presentroute.waypt[selectedwp].utceta - theRow.utc;
				if (theRow.windspd < maxwind & theRow.currentspd < maxcurrent & timeBetweenObs.TotalDays < framewindow)
				{
					chartPos theObs = new chartPos();
					theObs.lat = theRow.latitude;
					theObs.lon = theRow.longitude;
					theObs = scalePosition(theObs);

					if (ShowWind)
					{
						float windX = (float)(theRow.windspd * Math.Cos(theRow.winddir/57.3));
						float windY = (float)(theRow.windspd * Math.Sin(theRow.winddir/57.3));
						dc.FillEllipse(theBrush,theObs.x - 5,theObs.y - 5,10,10);
						dc.DrawLine(wndPen,theObs.x ,theObs.y,theObs.x + windX,theObs.y - windY);
						dc.DrawString(theRow.windspd.ToString("f0") +" kts",theFont,theBrush,theObs.x + windX,theObs.y - windY);
					}

					if (ShowCurrent)
					{
						float crnX = (float)(theRow.currentspd * Math.Cos(theRow.currentdir/57.3) * 10);
						float crnY = (float)(theRow.currentspd * Math.Sin(theRow.currentdir/57.3) * 10);
						dc.DrawLine(crnPen,theObs.x ,theObs.y,theObs.x + crnX,theObs.y - crnY);
						dc.DrawString(theRow.currentspd.ToString("f0") +" kts",theFont,theBrush1,theObs.x + crnX,theObs.y - crnY);
					}
				}
			}
			theFont.Dispose();
			wndPen.Dispose();
			crnPen.Dispose();
		}

		/// <summary>
		/// Write-only. The value must be a voyage row, whose history rows drawHistory reads.
		/// </summary>
		public Object PresentVoyage
		{
			set
			{
				presentvoyage = (DatasetVoyages.voyageRow)value;
			}
		}

		/// <summary>
		/// Chains the voyage's history rows in the order GethistoryRows returns them, as
		/// drawWaypoints does for the route. Indexing [0] requires at least one row.
		/// </summary>
		private void drawHistory(object sender, Graphics dc)
		{
			Font theFont = new Font("Arial", 10, FontStyle.Italic);
			Brush theBrush = Brushes.Red;
			Pen thePen = new Pen(theBrush, 1);

			DatasetVoyages.historyRow firstRow = presentvoyage.GethistoryRows()[0];
			chartPos theFirst = new chartPos();
			theFirst.lat = firstRow.latitude;
			theFirst.lon = firstRow.longitude;
			theFirst = scalePosition(theFirst);

			foreach (DatasetVoyages.historyRow theRow in presentvoyage.GethistoryRows())
			{
				chartPos theSecond = new chartPos();
				theSecond.lat = theRow.latitude;
				theSecond.lon = theRow.longitude;
				theSecond = scalePosition(theSecond);

				dc.DrawLine(thePen, theFirst.x ,theFirst.y,theSecond.x,theSecond.y);
				dc.DrawString("Own position " + theRow.utc.ToString("dd MM HH:mm 'UTC'"), theFont, theBrush, theSecond.x,theSecond.y);
				theFirst.lat = theSecond.lat;
				theFirst.lon = theSecond.lon;
				theFirst.x = theSecond.x;
				theFirst.y = theSecond.y;
			}
			theFont.Dispose();
			thePen.Dispose();
		}

		public bool ShowPrintPreview
		{
			set
			{
				showPrintPreview = value;
			}
		}

		/// <summary>
		/// The page setup must be accepted first. ShowPrintPreview then chooses between the preview
		/// dialog and direct printing.
		/// </summary>
		private void printChart()
		{
			//set-up the page
			pageSetupDialog1.Document = printDocument1;
			// Cancel in the page setup prints nothing.
			if (pageSetupDialog1.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			
			//hook up the pageprint handler
			printDocument1.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// The removal above keeps repeated prints from attaching the handler more than once,
			// which would draw each page several times. Removing a handler that is not attached
			// does nothing.
			printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			
			if (showPrintPreview)
			{
				//Preview the print
				printPreviewDialog1.Document = printDocument1;
				printPreviewDialog1.ShowDialog(this);
			}
			else
			{
				//just print...
				printDocument1.Print();
			}
		}

		/// <summary>
		/// Repeats the panel's layer order on the page, centred on the page bounds; the next panel
		/// paint replaces the centre this leaves behind. Setting HasMorePages to false makes the
		/// output a single page.
		/// </summary>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{			
			centerX = e.PageBounds.Width/2;
			centerY = e.PageBounds.Height/2;

			//first draw the chart frame
			drawChartFrame(sender,e.Graphics);
			
			//ok - then the storms
			if (ShowStorm)
			{
				drawStormTrack(sender, e.Graphics);
			}
			
			//then the route track
			if (ShowRoute)
			{
				drawWaypoints(sender, e.Graphics);
			}
			
			//then the weather
			if (ShowWind | ShowCurrent)
			{
				drawWeather(sender, e.Graphics);
			}
			
			//last history track
			if (ShowHistory)
			{
				drawHistory(sender, e.Graphics);
			}

			e.HasMorePages = false;

		}

		public double MaxWind
		{
			set { maxwind = value; }
		}

		public double MaxCurrent
		{
			set { maxcurrent = value; }
		}

		public double FrameWindow
		{
			set { framewindow = value; }
		}

		/// <summary>
		/// Centres on where the vessel is expected at utc: the first waypoint whose ETA is after
		/// utc, or the last waypoint if there is none. counter counts the waypoints passed before
		/// the selected one, so it equals that row's index at the moment it is read.
		/// </summary>
		private chartPos relativeScalePosition(chartPos Position, DateTime utc)
		{
			DatasetPresentRoute.wayptRow selectedRow = null;	//store the row in selectedRow
			int counter = 0;
			foreach (DatasetPresentRoute.wayptRow theRow in presentroute.waypt)
			{
				if (selectedRow == null & theRow.utceta > utc)
				{
					selectedRow = presentroute.waypt[counter];
				}
				else
				{
					counter++;
				}
			}
			if (selectedRow == null)
			{
				selectedRow = presentroute.waypt[presentroute.waypt.Count-1];
			}
			// Reached only through the last-waypoint fallback. Past that waypoint's ETA the centre
			// is dead-reckoned along its bearing at fixedspd; 6 hours at 10 gives a distance of
			// 60.
			if (utc > selectedRow.utceta)
			{
				TimeSpan dt = utc - selectedRow.utceta;
				double dist = dt.TotalHours * selectedRow.fixedspd;
				double dir = selectedRow.bearing;

				centerpos.lat = GetDRLatitude(selectedRow.latitude, selectedRow.longitude, dist, dir);
				centerpos.lon = GetDRLongitude(selectedRow.latitude, selectedRow.longitude, dist, dir);
			}
			else
			{
				centerpos.lat = selectedRow.latitude;
				centerpos.lon = selectedRow.longitude;
			}
			centerpos.x = 0;
			centerpos.y = 0;
			
			double tempDist =0.0;
			double tempBrg = 0.0;
			float tempX = 0.0F;
			float tempY = 0.0F;
			// From here the projection matches scalePosition, only around this time-dependent
			// centre.
			if (!(Position.lat ==centerpos.lat & Position.lon == centerpos.lon))
			{
				tempDist = GetDistance(centerpos.lat, centerpos.lon,Position.lat,Position.lon, ShowGnomonic);
				tempBrg = GetBearing(centerpos.lat, centerpos.lon,Position.lat,Position.lon, ShowGnomonic);
				tempX = (float)(tempDist * Math.Sin(tempBrg/57.3));
				tempY = (float)(tempDist * Math.Cos(tempBrg/57.3));
			}

			Position.x = centerX + tempX * chartScale;
			Position.y = centerY - tempY * chartScale;
			
			return Position;
		}
	}
}
