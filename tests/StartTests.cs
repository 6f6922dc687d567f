/*
 * Starts the main window on a temporary data folder and checks that closing it writes the edited
 * DataSets back. Files are built from the shared exchange file, private fields are read through
 * Field, and the present-route file is compared as text.
 */
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TorreVio.Tests
{
	public class StartTests
	{
		internal static object Field(object owner, string name)
		{
			// Reads a private instance field by name. A wrong name makes GetField return null,
			// which fails as NullReferenceException.
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		[Fact]
		public void MainWindowLoadsTheDataFolderAndWritesItBackOnClosing()
		{
			// A random temporary folder keeps each run's files apart, and the test deletes it at
			// the end.
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			foreach (DataSet data in new DataSet[] {new DatasetRoutes(), new DatasetVoyages(), new DatasetWeather()})
			{
				data.ReadXml(ImportTests.Exchange);
				// Each DataSet keeps only its own tables from the shared file and is saved as
				// DataSetName.xml, the file names the test reads back after closing.
				data.WriteXml(Path.Combine(folder, data.DataSetName + ".xml"));
			}
			DatasetPresentRoute present = new DatasetPresentRoute();
			present.waypt.AddwayptRow("Table Bay", -33.875, 18.25, System.DateTime.UtcNow, 12, 0);
			string presentFile = Path.Combine(folder, "DatasetPresentRoute.xml");
			present.WriteXml(presentFile);
			// The text is kept so the test can check that closing leaves this file unchanged.
			string presentText = File.ReadAllText(presentFile);

			FormMain main = new FormMain(folder);
			main.Show();
			DatasetRoutes routes = (DatasetRoutes)Field(main, "routedata");
			DatasetVoyages voyages = (DatasetVoyages)Field(main, "voyagedata");
			Assert.Equal(3, routes.portmemo.Count);
			Assert.Equal(2, voyages.voyage.Count);
			Assert.Equal(2, ((DatasetWeather)Field(main, "weatherdata")).report.Count);
			Assert.Equal("Table Bay", ((DatasetPresentRoute)Field(main, "presentroute")).waypt[0].name);
			Assert.Equal(2, ((ComboBox)Field(main, "comboBoxVoyage")).Items.Count);

			routes.arrivalport.FindByID("NLRTM").Name = "Europoort";
			voyages.voyage.FindByID("V2").usecurrent = true;
			// Closing saves the data, so edits made after Show must appear in the files read
			// below.
			main.Close();

			DatasetRoutes routesAfter = new DatasetRoutes();
			routesAfter.ReadXml(Path.Combine(folder, "DatasetRoutes.xml"));
			Assert.Equal("Europoort", routesAfter.arrivalport.FindByID("NLRTM").Name);
			DatasetVoyages voyagesAfter = new DatasetVoyages();
			voyagesAfter.ReadXml(Path.Combine(folder, "DatasetVoyages.xml"));
			Assert.True(voyagesAfter.voyage.FindByID("V2").usecurrent);
			Assert.Equal(presentText, File.ReadAllText(presentFile));
			Directory.Delete(folder, true);
		}
	}
}
