/*
 * Checks that FormImport lists an exchange file in its tree and merges it into DataSets owned by
 * the caller. Routes and voyages rows are matched by key: fields the file holds overwrite, fields
 * it leaves out are kept, and child rows come from the file. Weather rows are replaced whole. The
 * import helper runs the merge steps directly through reflection.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TorreVio.Tests
{
	public class ImportTests
	{
		/// <summary>
		/// One exchange file holding tables of the routes, voyages and weather DataSets.
		/// </summary>
		internal static readonly string Exchange = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "exchange.xml");

		/// <summary>
		/// xUnit builds a new instance for each test, so these DataSets start empty unless a test
		/// fills them first.
		/// </summary>
		private readonly DatasetRoutes routes = new DatasetRoutes();
		private readonly DatasetVoyages voyages = new DatasetVoyages();
		private readonly DatasetWeather weather = new DatasetWeather();

		/// <summary>
		/// Loads an exchange file into an import dialog for the test's DataSets and merges it as
		/// OK does, without OK's closing message box.
		/// </summary>
		private FormImport import(string file)
		{
			FormImport form = new FormImport();
			form.FileName = file;
			form.VoyageData = voyages;
			form.RouteData = routes;
			form.WeatherData = weather;
			form.Show();
			// The three private merge steps run by name in the same order for every test.
			foreach (string step in new string[] {"importRouteData", "importVoyageData", "importWeather"})
			{
				DialogTests.call(form, step);
			}
			return form;
		}

		private static string texts(TreeNodeCollection nodes)
		{
			string s = "";
			foreach (TreeNode n in nodes)
			{
				// Children nest as Text(child;child;); so an empty node text still shows as a bare
				// ';'.
				s += n.Text + (n.Nodes.Count > 0 ? "(" + texts(n.Nodes) + ")" : "") + ";";
			}
			return s;
		}

		[Fact]
		public void ImportListsTheFileAndMergesItIntoTheCallersData()
		{
			FormImport form = import(Exchange);
			TreeView tree = (TreeView)StartTests.Field(form, "treeView1");
			Assert.Equal("Vessels(Northern Tern(2026-041;2026-042;Onboard charts;););"
				+ "Ports and routes(Cape Town(Approach Cape Town;);Rotterdam(Approach Rotterdam;););"
				+ "VTIS systems(Maas VTS;);Weather observations;Weather reports(Agulhas;);Tropical Storms(Alpha;);",
				texts(tree.Nodes));
			form.Dispose();

			// After the form is disposed, the merged rows are read from the caller's DataSets.
			Assert.Equal(3, routes.portmemo.Count);
			Assert.Equal("W1", routes.route.FindByID("R1").GetroutepointRows()[0].waypoint);
			Assert.Equal(2, voyages.voyage.Count);
			Assert.Equal(2, voyages.history.Count);
			Assert.Single(voyages.obcharts);
			Assert.Equal(1, weather.obs.Count);
			Assert.Equal(2, weather.storm.FindByID("S1").GetreportRows().Length);
			Assert.Single(weather.forecast);
			Assert.Single(weather.tidalpoint);
		}

		[Fact]
		public void MatchedRowsKeepWhatTheFileLeavesOutTakeWhatItHoldsAndGetItsChildRows()
		{
			// The existing rows share the keys ZACPT, W1, R1, vessel 9300001 and V1 with the file,
			// so the import matches them instead of adding new rows.
			DatasetRoutes.arrivalportRow port = routes.arrivalport.AddarrivalportRow("ZACPT", "Kaapstad", "ZA", "CPT", 0, 0, 0, 0, 0, false, DateTime.Today, DateTime.Today, 2);
			routes.portmemo.AddportmemoRow(port, "Old sender", "Old memo", "", "", 0, 0, false, DateTime.Today);
			DatasetRoutes.waypointRow w0 = routes.waypoint.AddwaypointRow("W0", "Old point", "", 0, 0, 0, 0, false);
			routes.waypoint.AddwaypointRow("W1", "Old W1", "kept", 1, 1, 0, 0, false);
			DatasetRoutes.routeRow r1 = routes.route.AddrouteRow("R1", port, "Old", "keep me", DateTime.Today, DateTime.Today, 5);
			// R1 starts with a single point on W0, which the file replaces.
			routes.routepoint.AddroutepointRow(r1, w0, 0, false);
			DatasetVoyages.vesselRow vessel = voyages.vessel.NewvesselRow();
			vessel.IMOnr = "9300001";
			vessel.Name = "Old Tern";
			vessel.Owner = "Shipco";
			voyages.vessel.AddvesselRow(vessel);
			voyages.obcharts.AddobchartsRow(vessel);
			voyages.obcharts.AddobchartsRow(vessel);
			DatasetVoyages.voyageRow v1 = voyages.voyage.NewvoyageRow();
			v1.ID = "V1";
			v1.voynumber = "old";
			v1.navigator = "N. Kept";
			voyages.voyage.AddvoyageRow(v1);

			import(Exchange).Dispose();

			// Name and Country come from the file, while iatacode stays CPT.
			Assert.Equal("Cape Town", port.Name);
			Assert.Equal("South Africa", port.Country);
			Assert.Equal("CPT", port.iatacode);
			// The old memo is gone: the port now holds exactly the file's two memos.
			Assert.Equal(new string[] {"Pilot boarding", "Berth 5"}, Array.ConvertAll(port.GetportmemoRows(), m => m.subject));
			Assert.Equal("Approach Cape Town", r1.description);
			// remarks is absent from the file's route, so the existing text survives while the
			// description is overwritten.
			Assert.Equal("keep me", r1.remarks);
			Assert.Equal("W1", r1.GetroutepointRows()[0].waypoint);
			// The route points are replaced: W0 is dropped and only W1 remains.
			Assert.Single(r1.GetroutepointRows());
			DatasetRoutes.waypointRow w1 = routes.waypoint.FindByID("W1");
			Assert.Equal("Table Bay", w1.name);
			Assert.Equal("kept", w1.remarks);

			Assert.Single(voyages.vessel);
			Assert.Equal("Northern Tern", vessel.Name);
			Assert.Equal("Shipco", vessel.Owner);
			// Two existing obcharts rows shrink to the file's one.
			Assert.Single(vessel.GetobchartsRows());
			Assert.Equal("2026-041", v1.voynumber);
			Assert.Equal("N. Kept", v1.navigator);
			// The voyage's vessel link comes from the file; the navigator the file leaves out is
			// kept.
			Assert.Equal("9300001", v1.Vessel);
		}

		[Fact]
		public void ARecordThatLeavesOutItsTextsIsListedAndKeepsTheExistingTexts()
		{
			routes.arrivalport.AddarrivalportRow("ZACPT", "Cape Town", "ZA", "CPT", 0, 0, 14, 0, 0, false, DateTime.Today, DateTime.Today, 2);
			DatasetVoyages.vesselRow vessel = voyages.vessel.NewvesselRow();
			vessel.IMOnr = "9300001";
			vessel.Name = "Northern Tern";
			voyages.vessel.AddvesselRow(vessel);

			FormImport form = import(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "partial.xml"));
			// Records without texts show as empty nodes, hence the bare ';' inside each group.
			Assert.Equal("Vessels(;);Ports and routes(;);", texts(((TreeView)StartTests.Field(form, "treeView1")).Nodes));
			form.Dispose();

			Assert.Equal("Northern Tern", vessel.Name);
			Assert.Equal("PBTX", vessel.Callsign);
			Assert.Equal("Cape Town", routes.arrivalport.FindByID("ZACPT").Name);
			// maxdraft 14 becomes 15.5 from the file, while the Name it leaves out stays.
			Assert.Equal(15.5, routes.arrivalport.FindByID("ZACPT").maxdraft);
		}

		[Fact]
		public void WeatherRowsAreReplacedWholeSoThatTheFilesNullsClearValues()
		{
			DatasetWeather.standardportRow sp = weather.standardport.NewstandardportRow();
			sp.ID = "SP1";
			sp.ML = 5;
			sp.F4 = 0.3;
			weather.standardport.AddstandardportRow(sp);
			weather.storm.AddstormRow("S1", "Old name");

			import(Exchange).Dispose();

			Assert.Single(weather.standardport);
			// ML 5 becomes the file's 1.0, and F4 0.3 becomes null, because the whole row is
			// replaced.
			Assert.Equal(1.0, weather.standardport.FindByID("SP1").ML);
			Assert.True(weather.standardport.FindByID("SP1").IsF4Null());
			Assert.Single(weather.storm);
			Assert.Equal("Alpha", weather.storm.FindByID("S1").name);
		}
	}
}
