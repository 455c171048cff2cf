using System;

namespace Evrafen.Mapping
{
    /// <summary>
    /// Great-circle distance between two positions in degrees, on a sphere of the Earth's mean
    /// radius.
    /// </summary>
    public class Distance
    {
        const double EarthRadius = 6371000.0;

        public double Meters;

        public Distance(double lat1, double lon1, double lat2, double lon2)
        {
            double rad = Math.PI / 180.0;
            double dlat = (lat2 - lat1) * rad;
            double dlon = (lon2 - lon1) * rad;
            // Haversine form, which stays accurate over the few metres of a route segment.
            double a = Math.Sin(dlat / 2) * Math.Sin(dlat / 2)
                + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Sin(dlon / 2) * Math.Sin(dlon / 2);
            Meters = 2.0 * EarthRadius * Math.Asin(Math.Sqrt(a));
        }
    }
}
