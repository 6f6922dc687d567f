/*
 * Stand-in for the native navigation library N2R600 that the plotting sheet (FormShowChart)
 * calls through DllImport("N2R600.dll"); the real library is not part of the project. Built by
 * src/PassagePlanner.csproj into libN2R600.so, which Mono finds for "N2R600.dll".
 *
 * Positions are signed decimal degrees (north and east positive), distances nautical miles,
 * bearings degrees true from 0 to 360. grc arrives as a 4-byte BOOL: non-zero sails the great
 * circle, zero the rhumb line (Mercator sailing).
 */
#include <math.h>

#define RAD (M_PI / 180.0)
#define NM_PER_RAD (60.0 / RAD)

/* Meridional part difference: the stretched latitude difference of the Mercator chart. */
static double mercator_dlat(double lat1, double lat2)
{
	return log(tan(M_PI / 4 + lat2 / 2) / tan(M_PI / 4 + lat1 / 2));
}

/* The factor that turns a longitude difference into departure along the rhumb line. */
static double rhumb_q(double lat1, double lat2)
{
	double dpsi = mercator_dlat(lat1, lat2);
	return fabs(dpsi) > 1e-12 ? (lat2 - lat1) / dpsi : cos(lat1);
}

/* Longitude difference b - a in radians, the short way round. */
static double delta_lon(double lona, double lonb)
{
	double d = (lonb - lona) * RAD;
	return atan2(sin(d), cos(d));
}

static double bearing360(double rad)
{
	double brg = rad / RAD;
	return brg < 0 ? brg + 360.0 : brg;
}

double GetDistance(double lata, double lona, double latb, double lonb, int grc)
{
	double p1 = lata * RAD, p2 = latb * RAD, dl = delta_lon(lona, lonb);
	if (grc)
	{
		double h = pow(sin((p2 - p1) / 2), 2) + cos(p1) * cos(p2) * pow(sin(dl / 2), 2);
		return 2 * asin(sqrt(h)) * NM_PER_RAD;
	}
	return hypot(p2 - p1, rhumb_q(p1, p2) * dl) * NM_PER_RAD;
}

double GetBearing(double lata, double lona, double latb, double lonb, int grc)
{
	double p1 = lata * RAD, p2 = latb * RAD, dl = delta_lon(lona, lonb);
	if (grc)
	{
		return bearing360(atan2(sin(dl) * cos(p2), cos(p1) * sin(p2) - sin(p1) * cos(p2) * cos(dl)));
	}
	return bearing360(atan2(dl, mercator_dlat(p1, p2)));
}

/* Dead reckoning along the rhumb line: dist nautical miles from a on course dir. */
double GetDRLatitude(double lata, double lona, double dist, double dir)
{
	return lata + dist / 60.0 * cos(dir * RAD);
}

double GetDRLongitude(double lata, double lona, double dist, double dir)
{
	double p1 = lata * RAD, p2 = GetDRLatitude(lata, lona, dist, dir) * RAD;
	double dl = dist / NM_PER_RAD * sin(dir * RAD) / rhumb_q(p1, p2);
	double lon = lona + dl / RAD;
	return lon - 360.0 * floor((lon + 180.0) / 360.0);
}
