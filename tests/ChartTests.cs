using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TorreVio.Tests
{
	public class ChartTests
	{
		private const int centerX = 300, centerY = 200;

		/// <summary>
		/// The sheet as the panel's Paint handler draws it on a 600 x 400 panel, whole or only the part
		/// that is repainted.
		/// </summary>
		private static Bitmap paint(FormShowChart chart, Rectangle? part = null)
		{
			Bitmap sheet = new Bitmap(2 * centerX, 2 * centerY);
			Control panel = (Control)StartTests.Field(chart, "panel1");
			panel.Dock = DockStyle.None;
			panel.Size = sheet.Size;
			Rectangle clip = part ?? new Rectangle(0, 0, sheet.Width, sheet.Height);
			using (Graphics g = Graphics.FromImage(sheet))
			{
				g.SetClip(clip);
				DialogTests.call(chart, "panel1_Paint", null, new PaintEventArgs(g, clip));
			}
			return sheet;
		}

		private static void click(FormShowChart chart, string button)
		{
			DialogTests.call(chart, "toolBar1_ButtonClick", null, new ToolBarButtonClickEventArgs((ToolBarButton)StartTests.Field(chart, button)));
		}

		/// <summary>
		/// Whether the route's blue is at the point or a pixel next to it.
		/// </summary>
		private static bool routeAt(Bitmap sheet, double x, double y)
		{
			for (int i = -1; i <= 1; i++)
			{
				for (int j = -1; j <= 1; j++)
				{
					Color c = sheet.GetPixel((int)Math.Round(x) + i, (int)Math.Round(y) + j);
					if (c.B - c.R > 60 && c.B - c.G > 60)
					{
						return true;
					}
				}
			}
			return false;
		}

		[Fact]
		public void SecondWaypointLiesAtTheStandInDistanceAndBearingAndFollowsZoomAndNextWaypoint()
		{
			DatasetPresentRoute route = new DatasetPresentRoute();
			route.waypt.AddwayptRow("Table Bay", -33.875, 18.25, DateTime.UtcNow, 12, 45);
			route.waypt.AddwayptRow("Robben Island", -33.4, 18.4, DateTime.UtcNow.AddHours(3), 12, 45);
			FormShowChart chart = new FormShowChart();
			chart.WeatherData = new DatasetWeather();
			chart.PresentRoute = route;
			chart.ShowRoute = true;

			double dist = FormShowChart.GetDistance(-33.875, 18.25, -33.4, 18.4, false);
			double brg = FormShowChart.GetBearing(-33.875, 18.25, -33.4, 18.4, false);
			double dx = dist * Math.Sin(brg / 57.3);
			double dy = -dist * Math.Cos(brg / 57.3);
			// one pixel a nautical mile: 0.15 degrees of longitude east at the mean latitude, 0.475 of latitude north
			Assert.InRange(dx - 0.15 * 60 * Math.Cos(33.6375 * Math.PI / 180), -0.5, 0.5);
			Assert.InRange(dy + 0.475 * 60, -0.5, 0.5);

			Bitmap sheet = paint(chart);
			Assert.True(routeAt(sheet, centerX + dx, centerY + dy));
			Assert.False(routeAt(sheet, centerX + 1.3 * dx, centerY + 1.3 * dy));
			// a repaint of a part of the panel draws that part as the whole one does
			sheet = paint(chart, new Rectangle(250, 100, 200, 200));
			Assert.True(routeAt(sheet, centerX + dx, centerY + dy));

			click(chart, "toolBarButton7");	// Zoom IN
			sheet = paint(chart);
			Assert.True(routeAt(sheet, centerX + 2 * dx, centerY + 2 * dy));
			Assert.False(routeAt(sheet, centerX + 2.6 * dx, centerY + 2.6 * dy));

			click(chart, "toolBarButton13");	// Next WP
			sheet = paint(chart);
			Assert.True(routeAt(sheet, centerX - 2 * dx, centerY - 2 * dy));
			Assert.False(routeAt(sheet, centerX + 2 * dx, centerY + 2 * dy));
			chart.Dispose();
		}
	}
}
