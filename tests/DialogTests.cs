/*
 * Tests the dialogs by showing each form without a modal loop. They click its buttons with
 * PerformClick, call private handlers by name through reflection, and read private controls
 * through StartTests.Field. Every assertion then checks DialogResult, control texts or the rows
 * the form was given.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms share one display connection under Mono, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorreVio.Tests
{
	public class DialogTests
	{
		/// <summary>
		/// Clicks a named button of a shown form and returns the DialogResult it leaves.
		/// </summary>
		internal static DialogResult Click(Form form, string button)
		{
			// The form is shown first because PerformClick raises Click only for a button that can
			// be selected.
			form.Show();
			((Button)form.Controls.Find(button, true)[0]).PerformClick();
			// The result is read before Dispose, and the form is always disposed, so each form
			// instance can be clicked only once.
			DialogResult result = form.DialogResult;
			form.Dispose();
			return result;
		}

		[Fact]
		public void VoyageCalcButtonsGiveOkAndCancelThroughItsHandlers()
		{
			Assert.Equal(DialogResult.OK, Click(new FormVoyageCalc(), "buttonOK"));
			Assert.Equal(DialogResult.Cancel, Click(new FormVoyageCalc(), "buttonCancel"));
		}

		internal static object call(object form, string method, params object[] args)
		{
			// Finds only private instance methods. A missing name makes GetMethod return null,
			// which fails as NullReferenceException, and an exception inside the method arrives
			// wrapped in TargetInvocationException.
			return form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		[Fact]
		public void EcdisPositionLinesDecodeToSignedDegreesAndExportWritesDegreesAndMinutes()
		{
			FormConvert convert = new FormConvert();
			DatasetRoutes.waypointRow w = new DatasetRoutes().waypoint.NewwaypointRow();
			// The hemisphere letter after the minutes sets the sign, with n and e positive, so 52
			// and 30 minutes give 52 + 30/60 = 52.5.
			call(convert, "decodePosition", w, "lat  52\u00f830.000000n lon 004\u00f815.000000e");
			Assert.Equal(52.5, w.latitude, 9);
			Assert.Equal(4.25, w.longitude, 9);
			// s and w negate: 33 + 52.5/60 = 33.875 becomes -33.875, and 18 + 15/60 = 18.25
			// becomes -18.25.
			call(convert, "decodePosition", w, "lat  33\u00f852.500000s lon 018\u00f815.000000w");
			Assert.Equal(-33.875, w.latitude, 9);
			Assert.Equal(-18.25, w.longitude, 9);
			// The second argument is the count of degree digits, so 4 is padded to 04 with 15
			// minutes at six decimals. The sign is dropped, so the hemisphere letter has to be
			// written separately.
			string lat = (string)call(convert, "getEcdisDegString", -4.25, 2);
			Assert.Equal("04\u00f815.000000", lat);
			// what the export writes for a latitude under 10 and a longitude under 100 decodes again
			call(convert, "decodePosition", w, "lat  " + lat + "s lon " + call(convert, "getEcdisDegString", 4.25, 3) + "e");
			Assert.Equal(-4.25, w.latitude, 9);
			Assert.Equal(4.25, w.longitude, 9);
			convert.Dispose();
		}

		private static string lines(ListView list)
		{
			string s = "";
			foreach (ListViewItem item in list.Items)
			{
				// Each line becomes text|first subitem; so a whole list reads as one comparable
				// string.
				s += item.Text + "|" + item.SubItems[1].Text + ";";
			}
			return s;
		}

		[Fact]
		public void MemoListShowsTheChosenPortsMemosAndDeletesTheSelectedOne()
		{
			DatasetRoutes routes = new DatasetRoutes();
			routes.ReadXml(ImportTests.Exchange);
			FormMemoList memos = new FormMemoList();
			memos.DatasetRoutes = routes;
			// With no voyage selected FormMain sets only DatasetRoutes: the shown first port's memos are listed.
			ListView list = (ListView)StartTests.Field(memos, "listViewMemos");
			// The port combo already sits on ZACPT from the data before SelectedPort is set.
			Assert.Equal("ZACPT", ((ComboBox)StartTests.Field(memos, "comboBoxPort")).SelectedValue);
			Assert.Equal("Port Control|Pilot boarding;Agent|Berth 5;", lines(list));
			// Setting the same port and showing the form leaves the same two memos listed.
			memos.SelectedPort = routes.arrivalport.FindByID("ZACPT");
			memos.Show();
			Assert.Equal("Port Control|Pilot boarding;Agent|Berth 5;", lines(list));

			((ComboBox)StartTests.Field(memos, "comboBoxPort")).SelectedValue = "NLRTM";
			// Changing the combo's SelectedValue alone refreshes the list to that port's memos.
			Assert.Equal("Harbour Master|Fog procedures;", lines(list));

			((ComboBox)StartTests.Field(memos, "comboBoxPort")).SelectedValue = "ZACPT";
			// Selects the second line, Berth 5, for the delete button.
			list.Items[1].Selected = true;
			((Button)StartTests.Field(memos, "buttonDeleteMemo")).PerformClick();
			Assert.Equal("Port Control|Pilot boarding;", lines(list));
			Assert.Single(routes.arrivalport.FindByID("ZACPT").GetportmemoRows());
			// The file holds three memos in total, so two remain in the whole table after deleting
			// one.
			Assert.Equal(2, routes.portmemo.Count);
			memos.Dispose();
		}

		private static FormNavWarning navWarning(DatasetWeather.navwarningRow row)
		{
			// Places the warning at -33.875, 4.25 with an empty message and a validity of one day
			// from now, then shows it bound to FormNavWarning.
			row.sender = "Cape Town Radio";
			row.message = "";
			row.range = 5;
			row.latitude = -33.875;
			row.longitude = 4.25;
			row.utcreceived = DateTime.UtcNow;
			row.utcvalidtill = DateTime.UtcNow.AddDays(1);
			FormNavWarning form = new FormNavWarning();
			form.NavWarning = row;
			form.Show();
			return form;
		}

		private static string text(Form form, string control)
		{
			return ((Control)StartTests.Field(form, control)).Text;
		}

		private static void leave(Form form, string control, string value)
		{
			((Control)StartTests.Field(form, control)).Text = value;
			// Fires the handler directly instead of moving focus, with a null sender.
			call(form, control + "_Leave", null, EventArgs.Empty);
		}

		[Fact]
		public void NavWarningShowsTheRowInDegreesAndMinutesAndStoresWhatIsEntered()
		{
			DatasetWeather.navwarningRow row = new DatasetWeather().navwarning.NewnavwarningRow();
			FormNavWarning form = navWarning(row);
			// 0.875 × 60 = 52.5, so -33.875 shows as 33, 52.50, South, and 4.25 shows as 4, 15.00,
			// East.
			Assert.Equal("33|52.50|South|4|15.00|East", string.Join("|", text(form, "textBoxLatDeg"), text(form, "textBoxLatMin"),
				text(form, "comboBoxLatSign"), text(form, "textBoxLonDeg"), text(form, "textBoxLonMin"), text(form, "comboBoxLonSign")));

			((ComboBox)StartTests.Field(form, "comboBoxLatSign")).SelectedIndex = 0;
			leave(form, "textBoxLatMin", "30.5");
			leave(form, "textBoxLatDeg", "51");
			// Index 0 of the sign combo gives a positive latitude here: 51 + 30.5/60 = 51.5083 to
			// four places.
			Assert.Equal(51.5083, row.latitude, 4);
			Assert.Equal(DialogResult.OK, Click(form, "buttonOK"));
		}

		[Fact]
		public void NavWarningMarksTheBoxOutOfRangeOrTheBoxLeftWhenTextIsNoNumber()
		{
			FormNavWarning form = navWarning(new DatasetWeather().navwarning.NewnavwarningRow());
			ErrorProvider errors = (ErrorProvider)StartTests.Field(form, "errorProvider1");
			Func<string, string> error = control => errors.GetError((Control)StartTests.Field(form, control));

			leave(form, "textBoxLatDeg", "95");
			// 95 degrees of latitude, 61 minutes and 181 degrees of longitude each put the error
			// on the box that was left.
			Assert.Equal("value out of range", error("textBoxLatDeg"));
			leave(form, "textBoxLatDeg", "51");
			// A valid value clears that box's error back to the empty string.
			Assert.Equal("", error("textBoxLatDeg"));
			leave(form, "textBoxLatMin", "61");
			Assert.Equal("value out of range", error("textBoxLatMin"));
			leave(form, "textBoxLonDeg", "181");
			Assert.Equal("value out of range", error("textBoxLonDeg"));

			string notANumber = null;
			try { Convert.ToDouble("x"); } catch (FormatException e) { notANumber = e.Message; }
			leave(form, "textBoxLonMin", "x");
			Assert.Equal(notANumber, error("textBoxLonMin"));

			// OK keeps the dialog open while a value is wrong, and closes it once all are put right
			((Button)StartTests.Field(form, "buttonOK")).PerformClick();
			// None shows that OK left the dialog open while errors remained.
			Assert.Equal(DialogResult.None, form.DialogResult);
			leave(form, "textBoxLatMin", "30");
			leave(form, "textBoxLonDeg", "4");
			leave(form, "textBoxLonMin", "15");
			Assert.Equal(DialogResult.OK, Click(form, "buttonOK"));
		}
	}
}
