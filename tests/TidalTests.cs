using System;
using System.Data;
using Xunit;

namespace TorreVio.Tests
{
	public class TidalTests
	{
		private readonly DatasetWeather weather = new DatasetWeather();
		private static readonly DateTime day = DateTime.UtcNow.Date;

		/// <summary>
		/// A row of the table with every number zero, so that only the values a test sets count.
		/// </summary>
		private static DataRow zeroRow(DataTable table)
		{
			DataRow row = table.NewRow();
			foreach (DataColumn c in table.Columns)
			{
				if (c.DataType == typeof(double))
				{
					row[c] = 0.0;
				}
			}
			return row;
		}

		/// <summary>
		/// A standard port with only S2 (H 1, g 0) above a mean level of 2, at timezone 0.
		/// </summary>
		private ClassTidalCalculations s2Port(DatasetWeather.tidalpointRow tp)
		{
			DatasetWeather.standardportRow sp = (DatasetWeather.standardportRow)zeroRow(weather.standardport);
			sp.ID = "SP";
			sp.ML = 2;
			sp.S2H = 1;
			weather.standardport.AddstandardportRow(sp);
			ClassTidalCalculations tide = new ClassTidalCalculations();
			tide.StandardPort = sp;
			tide.TidalPoint = tp;
			return tide;
		}

		private DatasetWeather.tidalpointRow tidalPoint()
		{
			DatasetWeather.tidalpointRow tp = (DatasetWeather.tidalpointRow)zeroRow(weather.tidalpoint);
			tp.standardportID = "SP";
			return tp;
		}

		[Fact]
		public void SolarTideIsHighAtMidnightAndLowAtSixOfAnyDay()
		{
			ClassTidalCalculations tide = s2Port(null);
			foreach (DateTime d in new DateTime[] {day, new DateTime(2031, 7, 19)})
			{
				Assert.Equal(3.0, tide.GetTidalHeight(d), 6);
				Assert.Equal(1.0, tide.GetTidalHeight(d.AddHours(6)), 6);
			}
		}

		[Fact]
		public void LunarHighWatersComeEveryTwelvePointFourTwoHoursAtHTimesTheNodalFactor()
		{
			DatasetWeather.standardportRow sp = (DatasetWeather.standardportRow)zeroRow(weather.standardport);
			sp.ID = "SP";
			sp.ML = 2;
			sp.M2H = 1.5;
			sp.M2g = 40;
			ClassTidalCalculations tide = new ClassTidalCalculations();
			tide.StandardPort = sp;

			// high waters are the local maxima of a one-minute scan over two days
			System.Collections.ArrayList highs = new System.Collections.ArrayList();
			double[] h = new double[3];
			for (int m = 0; m < 2 * 24 * 60; m++)
			{
				h[0] = h[1]; h[1] = h[2];
				h[2] = tide.GetTidalHeight(day.AddMinutes(m));
				Assert.False(double.IsNaN(h[2]));
				if (m >= 2 && h[1] > h[0] && h[1] >= h[2])
				{
					highs.Add(m - 1);
					Assert.InRange(h[1], 2 + 1.5 * 0.96, 2 + 1.5 * 1.04);
				}
			}
			Assert.True(highs.Count >= 3);
			for (int i = 1; i < highs.Count; i++)
			{
				Assert.InRange(((int)highs[i] - (int)highs[i - 1]) / 60.0, 12.40, 12.44);
			}
		}

		[Fact]
		public void QuarterDiurnalTermScalesWithTheSquareOfTheCombinedSemidiurnalAmplitude()
		{
			ClassTidalCalculations tide = s2Port(null);
			weather.standardport[0].S2H = 2;
			weather.standardport[0].f4 = 0.05;
			// Less ML and S2, heights a quarter of the 58 degree period apart give the term's cosine and
			// sine: S2 alone combines to 2, so the term is 2 * 2 * 0.05 high.
			double quarter = 90 / 58.0;
			double c = tide.GetTidalHeight(day) - 2 - 2;
			double s = tide.GetTidalHeight(day.AddHours(quarter)) - 2 - 2 * Math.Cos(30 * quarter * Math.PI / 180);
			Assert.Equal(0.2, Math.Sqrt(c * c + s * s), 6);
		}

		[Fact]
		public void TidalPointShiftsTimeByMeanDifferenceAndScalesHeightOffsets()
		{
			DatasetWeather.tidalpointRow tp = tidalPoint();
			tp.HWdiffhrs = 1.0;
			tp.LWdiffhrs = 0.5;
			ClassTidalCalculations tide = s2Port(tp);
			Assert.Equal(3.0, tide.GetTidalHeight(day.AddHours(0.75)), 6);
			Assert.Equal(1.0, tide.GetTidalHeight(day.AddHours(6.75)), 6);

			tp.HWdiffhrs = 0;
			tp.LWdiffhrs = 0;
			tp.HWdiffmtr = 1.0;
			tp.LWdiffmtr = -0.4;
			// 3 is half of ML above it, 1 half below: half of each difference is added
			Assert.Equal(3.5, tide.GetTidalHeight(day), 6);
			Assert.Equal(0.8, tide.GetTidalHeight(day.AddHours(6)), 6);
		}

		[Fact]
		public void CurrentLagsTheTideAndReversesBelowMeanLevel()
		{
			DatasetWeather.tidalpointRow tp = tidalPoint();
			tp.maxcurtime = 2;
			tp.maxcurspd = 3;
			tp.maxcurdir = 270;
			// offsets of the tidal point do not reach the current, which reads the standard port
			tp.HWdiffhrs = 4;
			tp.HWdiffmtr = 5;
			ClassTidalCalculations tide = s2Port(tp);
			Assert.Equal(1.5, tide.GetCurrentSpeed(day.AddHours(2)), 6);
			Assert.Equal(270.0, tide.GetCurrentDir(day.AddHours(2)), 6);
			Assert.Equal(1.5, tide.GetCurrentSpeed(day.AddHours(8)), 6);
			Assert.Equal(90.0, tide.GetCurrentDir(day.AddHours(8)), 6);
			// the tidal point is back in place after each current call
			Assert.Equal(3.0 + 0.5 * 5, tide.GetTidalHeight(day.AddHours(2)), 6);
		}
	}
}
