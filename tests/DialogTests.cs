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
			form.Show();
			((Button)form.Controls.Find(button, true)[0]).PerformClick();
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
	}
}
