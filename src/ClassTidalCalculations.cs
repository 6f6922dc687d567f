/*
 * Predicts tide height at a standard port by summing four harmonic constituents and two
 * shallow-water terms, then derives tidal current speed and direction from that height. The
 * constructor fixes the time origin and the nodal corrections once. StandardPort must be set
 * before any prediction. TidalPoint is optional; when it is set, the prediction is shifted in time
 * and scaled in height. The current methods clear the tidal point for one call so they reuse the
 * uncorrected port height, then restore it.
 */
using System;
using TorreVio;
using System.Windows.Forms;
using System.Data.OleDb;


namespace TorreVio
{
    public class ClassTidalCalculations
    {
        /// <summary>
        /// Harmonic data for the port; it must be assigned before any Get method runs. The tidal
        /// point tp may stay null.
        /// </summary>
        DatasetWeather.standardportRow sp;
        DatasetWeather.tidalpointRow tp;
        //1st order potential - moon
         private double m2a;
        private double m2f;
        //2nd order potential - sun
         private double s2a;
        private double s2f;
        //1st order potential - moon/sun
         private double k1a;
        private double k1f;
        private double o1a;
        private double o1f;
        DateTime tstart;

        double pi; 

        /// <summary>
        /// Nodal factors are worked out only for January of the construction year, so an instance
        /// kept into a later year still uses the old epoch.
        /// </summary>
        public ClassTidalCalculations()
        {
            pi = Math.PI;
            // t counts hours from 00:00 UTC on 1 January of the current year.
            tstart = new DateTime(DateTime.UtcNow.Year, 1, 1, 0, 0, 0);
            // Mean longitudes of the moon (s), the sun (h) and the moon's node (N) at tstart, in
            // degrees, with T in Julian centuries from J2000.0.
            double T = (tstart - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays / 36525.0;
            double s = 218.3165 + 481267.8813 * T;
            double h = 280.4661 + 36000.7698 * T;
            double N = (125.0445 - 1934.1363 * T) / (180.0 / pi);
            // Nodal factor f and argument a = -(V0 + u) of each constituent, since the phase is
            // (a + g) - speed * t.
            m2f = 1.0004 - 0.0373 * Math.Cos(N) + 0.0002 * Math.Cos(2 * N);
            m2a = -((2 * h - 2 * s) - 2.14 * Math.Sin(N));
            s2f = 1.0;
            s2a = 0.0;
            k1f = 1.0060 + 0.1150 * Math.Cos(N) - 0.0088 * Math.Cos(2 * N);
            k1a = -((h + 90) - 8.86 * Math.Sin(N) + 0.68 * Math.Sin(2 * N));
            o1f = 1.0089 + 0.1871 * Math.Cos(N) - 0.0147 * Math.Cos(2 * N);
            o1a = -((h - 2 * s + 270) + 10.80 * Math.Sin(N) - 1.34 * Math.Sin(2 * N));
        }

        public Object StandardPort
        {
            set
            {
                // A value of any other row type throws InvalidCastException. Assigning null to
                // TidalPoint turns the point corrections off.
                sp = (DatasetWeather.standardportRow)value;
            }
        }
        public Object TidalPoint
        {
            set
            {
                tp = (DatasetWeather.tidalpointRow)value;
            }
        }
        public double GetTidalHeight(DateTime utc)
        {
            TimeSpan dtmp = utc - tstart;
            double t = dtmp.TotalHours;
            // Each phase below is a constant minus speed times t, in degrees; for example, M2
            // advances 28.9841 degrees for each hour of t.
            t = t + sp.timezone;
            double tshift;
            if (tp != null)
            {
                // The mean of the high and low water time differences is used; for example, HW
                // +1.0 h and LW +0.5 h give a 0.75 h shift.
                tshift = (tp.HWdiffhrs + tp.LWdiffhrs) / 2;
                t = t - tshift;
            }
            double angle = (m2a + sp.M2g) - 28.9841 * t;
            angle = angle / (180.0 / pi);
            double amp = m2f * sp.M2H;
            double a = amp;

            double b = (m2a + sp.M2g) / (180.0 / pi);
            // moon component   
          
            double h = amp * Math.Cos(angle);

            angle = (s2a + sp.S2g) - 30.000 * t;
            angle = angle / (180.0 / pi);
            amp = s2f * sp.S2H;
            double cf = amp;
            double d = (s2a + sp.S2g) / (180.0 / pi);
            // sun component               
            h = h + amp * Math.Cos(angle);

            angle = (k1a + sp.K1g) - 15.0411 * t;
            angle = angle / (180.0 / pi);
            amp = k1f * sp.K1H;
            
            //moon/sun component
            h = h + amp * Math.Cos(angle);

            angle = (o1a + sp.O1g)- 13.9430 * t;
            angle = angle / (180.0 / pi);
            amp = o1f * sp.O1H;
            h = h + amp * Math.Cos(angle);

          
            // The combined semidiurnal wave is the phasor sum of M2 (a, b) and S2 (cf, d). se is
            // its magnitude from the law of cosines, and df is its phase relative to M2.
            double arg = 12 / (180.0 / pi);
            double se = Math.Sqrt(a * a + cf * cf + 2 * a * cf * Math.Cos(d-b-arg));
            double df = Math.Asin(cf / se * Math.Sin(d-b-arg));
            if (cf > (a+se))
            {
                if (df > 0)
                    df = pi - df;
                else
                    df = -1 * pi - df;
            }
            df = df * (180.0 / pi);

            // The quarter-diurnal term uses twice the combined phase and se squared. The
            // sixth-diurnal term below uses three times the phase and se cubed.
            angle = (2 * df + sp.F4) - 58.000 * t;
            angle = angle / (180.0 / pi);
            amp = se * se * sp.f4;
            h = h + amp * Math.Cos(angle);

            angle = (3 * df + sp.F6) - 87.000 * t;
            angle = angle / (180.0 / pi);
            amp = se * se * se * sp.f6;
            h = h + amp * Math.Cos(angle);

            h = h + sp.ML;

            if (tp != null)
            {
                // v is the deviation from mean level as a fraction of ML. For example, ML 3 and h
                // 4.5 give v 0.5, which adds half of HWdiffmtr.
                double v = (h - sp.ML) / sp.ML;
                if (v > 0)
                {
                    h = h + v * tp.HWdiffmtr;
                }
                else {
                    h = h + Math.Abs(v) * tp.LWdiffmtr;
                }
            }
            return h;
        }

        public double GetCurrentSpeed(DateTime utc)
        {
            double spd = 0.0;
            
            if (tp != null)
            {
                TimeSpan ts = TimeSpan.FromHours(tp.maxcurtime);
                utc = utc - ts;
                DatasetWeather.tidalpointRow tm = tp;
                // With tp null, GetTidalHeight returns the port height without the point's time
                // and height offsets; tp is restored straight after.
                tp = null;
                double h = GetTidalHeight(utc);
                tp = tm;
                double g = h - sp.ML;
                double v = g / sp.ML;
                // Speed scales linearly with the height deviation, so it is zero at mean level and
                // reaches maxcurspd when h is twice ML.
                spd = v * tp.maxcurspd;
                spd = Math.Abs(spd);
            }
            return spd;
        }

        public double GetCurrentDir(DateTime utc)
        {
            double dir = 0.0;

            if (tp != null)
            {
                TimeSpan ts = TimeSpan.FromHours(tp.maxcurtime);
                utc = utc - ts;
                DatasetWeather.tidalpointRow tm = tp;
                tp = null;
                double h = GetTidalHeight(utc);
                tp = tm;
                double g = h - sp.ML;
                double v = g / sp.ML;
                if (v > 0)
                {
                    dir = tp.maxcurdir;
                }
                else {
                    // Below mean level the flow is taken as reversed.
                    dir = tp.maxcurdir + 180.0;
                }
                
                // Only one wrap is applied; for example, 270 + 180 = 450 becomes 90.
                if (dir > 360)
                {
                    dir = dir - 360;
                }
            }
            return dir;
        }


    }
}
