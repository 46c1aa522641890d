// Stand-in for the routing services (BrariNo.GeoRouting: Google and Progorod routers). No
// network: the route runs straight through the given waypoints, one segment and step a leg.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrariNo.GeoRouting
{
    public class PNT
    {
        public double Lat { get; set; }
        public double Lng { get; set; }

        /// <summary>
        /// The great-circle distance in metres.
        /// </summary>
        public double DistanceTo(PNT other)
        {
            const double R = 6371000, rad = Math.PI / 180;
            var dLat = (other.Lat - Lat) * rad;
            var dLng = (other.Lng - Lng) * rad;
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                Math.Cos(Lat * rad) * Math.Cos(other.Lat * rad) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return 2 * R * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }
    }

    public class GRStep
    {
        public List<PNT> Points { get; set; }
    }

    public class GRSegment
    {
        public List<GRStep> Steps { get; set; }
    }

    public class GRRoute
    {
        public List<GRSegment> Segments { get; set; }
    }

    public static class GRFactory
    {
        /// <summary>
        /// The route through the waypoints in their order; the router is not asked.
        /// </summary>
        public static GRRoute Route(Enum router, PNT[] waypoints)
        {
            return new GRRoute
            {
                Segments = Enumerable.Range(1, Math.Max(0, waypoints.Length - 1)).Select(i => new GRSegment
                {
                    Steps = new List<GRStep> { new GRStep { Points = new List<PNT> { waypoints[i - 1], waypoints[i] } } }
                }).ToList()
            };
        }
    }
}
