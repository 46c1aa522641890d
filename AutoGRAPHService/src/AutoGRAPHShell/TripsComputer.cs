/*
 * Turns a device's records within a report span into parallel arrays, a geofence status per
 * record, totals for the whole span and a list of trips split into stages. SchemaGeoFence.Of
 * flattens the settings' KML shapes into coordinate arrays, which Contains tests points against,
 * either by distance to a circle centre or by ray crossing in a polygon. Fill must set d.udt,
 * d.crds and d.speed first, because Totals and the run split read them by index. Records are split
 * into moving and standing runs by MinMovingSpeed. Standing runs of at least TripStopMinutes
 * separate trips, and the other runs become Moving, Parking or Stopped stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AGInterfaces;
using KML;

namespace AutoGRAPHShell.Classes
{
    /// <summary>
    /// A geofence of the schema with its KML shape.
    /// </summary>
    internal class SchemaGeoFence : IGeoFence
    {
        public Guid ID { get; set; }
        public bool IsPolygon { get; set; }
        public double R { get; set; }
        public double[] Lat { get; set; }
        public double[] Lng { get; set; }

        /// <summary>
        /// Skips geofences without a KML shape. A polygon keeps its points as parallel Lat/Lng
        /// arrays; any other shape is taken as a KMLPoint, stored as one-element arrays with R set
        /// to its radius.
        /// </summary>
        internal static IGeoFence[] Of(GlobalSettings settings)
        {
            return settings.geoFenceGuids.Values.Where(g => g.kmlObject != null).Select(g =>
            {
                var polygon = g.kmlObject as KMLPolygon;
                var point = g.kmlObject as KMLPoint;
                return polygon != null
                    ? new SchemaGeoFence { ID = g.GUID, IsPolygon = true, Lat = polygon.Points.Select(p => p.Lat).ToArray(), Lng = polygon.Points.Select(p => p.Lng).ToArray() }
                    : new SchemaGeoFence { ID = g.GUID, R = point.Radius, Lat = new[] { point.Lat }, Lng = new[] { point.Lng } };
            }).ToArray();
        }
    }

    /// <summary>
    /// Computes from a device's records its trips, their stages and totals, and the geofences
    /// its points lie in.
    /// </summary>
    public static class TripsComputer
    {
        public const string MOVING = "Moving", STOPPED = "Stopped", PARKING = "Parking";
        public const string DISTANCE = "Distance", DURATION = "Duration", MAX_SPEED = "MaxSpeed";

        /// <summary>
        /// The totals of a trip or a period: distance (km), moving time (min), maximum speed (km/h).
        /// </summary>
        public static DevPrmInfo[] TotalParameters()
        {
            return new[]
            {
                new DevPrmInfo { name = DISTANCE, caption = "Distance", unit = "km", format = "0.00", returnType = ReturnType.Double },
                new DevPrmInfo { name = DURATION, caption = "Moving time", unit = "min", format = "0", returnType = ReturnType.Double },
                new DevPrmInfo { name = MAX_SPEED, caption = "Maximum speed", unit = "km/h", format = "0", returnType = ReturnType.Double },
            };
        }

        /// <summary>
        /// Great-circle (haversine) distance in km on a 6371 km sphere. For example, one degree of
        /// latitude apart gives dLat ≈ 0.01745 rad, h ≈ 7.6e-5 and a result of about 111.2 km.
        /// </summary>
        public static double Distance(Coordinates a, Coordinates b)
        {
            const double R = 6371.0, rad = Math.PI / 180;
            var dLat = (b.latitude - a.latitude) * rad;
            var dLng = (b.longitude - a.longitude) * rad;
            var h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(a.latitude * rad) * Math.Cos(b.latitude * rad) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            // Rounding can push sqrt(h) slightly above 1, outside the domain of Asin; the clamp
            // keeps the result finite.
            return 2 * R * Math.Asin(Math.Min(1, Math.Sqrt(h)));
        }

        /// <summary>
        /// Whether the point lies in the geofence: inside the polygon, or within R metres of the point.
        /// </summary>
        public static bool Contains(IGeoFence g, Coordinates c)
        {
            // Distance is in km while R is in metres, hence the factor 1000.
            if (!g.IsPolygon) return Distance(c, new Coordinates { latitude = g.Lat[0], longitude = g.Lng[0] }) * 1000 <= g.R;
            var inside = false;
            // Even-odd ray test with latitude and longitude treated as plane coordinates. j trails
            // i and starts at the last vertex, so the closing edge from last to first is included.
            // The straddle test guarantees Lat[j] != Lat[i], so the division below never divides
            // by zero.
            for (int i = 0, j = g.Lat.Length - 1; i < g.Lat.Length; j = i++)
                if ((g.Lat[i] > c.latitude) != (g.Lat[j] > c.latitude) &&
                    c.longitude < (g.Lng[j] - g.Lng[i]) * (c.latitude - g.Lat[i]) / (g.Lat[j] - g.Lat[i]) + g.Lng[i])
                    inside = !inside;
            return inside;
        }

        /// <summary>
        /// Covers records from..to inclusive. Max speed takes every record, starting from 0.
        /// Distance and minutes add up each consecutive pair. With from == to, distance and minutes
        /// are 0.
        /// </summary>
        private static Dictionary<string, object> Totals(DataArrays d, int from, int to, bool movingOnly, double minSpeed)
        {
            double distance = 0, minutes = 0, max = 0;
            for (var i = from; i <= to; i++)
            {
                max = Math.Max(max, d.speed[i]);
                if (i == from) continue;
                distance += Distance(d.crds[i - 1], d.crds[i]);
                // In moving-only mode, an interval counts when its earlier record was at or above
                // minSpeed.
                if (!movingOnly || d.speed[i - 1] >= minSpeed) minutes += (d.udt[i] - d.udt[i - 1]).TotalMinutes;
            }
            return new Dictionary<string, object> { { DISTANCE, Math.Round(distance, 3) }, { DURATION, Math.Round(minutes, 1) }, { MAX_SPEED, max } };
        }

        /// <summary>
        /// Fills the arrays with the records of the time span. A trip is the movement between two
        /// stops of at least TripStopMinutes; its stages are its Moving stretches and its stops,
        /// Parking from ParkingMinutes on, else Stopped. Returns the trips.
        /// </summary>
        public static SharedTripInfo[] Fill(GlobalSettings settings, DeviceRecord[] all, DataArrays d, ReportTimeSpan span, IGeoFence[] geoFences)
        {
            var scheme = settings.scheme;
            // Both span ends are inclusive.
            var rs = all.Where(r => r.udt >= span.SD && r.udt <= span.ED).ToArray();
            d.udt = rs.Select(r => r.udt).ToArray();
            d.crds = rs.Select(r => r.crd).ToArray();
            d.speed = rs.Select(r => r.speed).ToArray();

            var statuses = new Dictionary<Quadro<Guid>, int>();
            // Each distinct set of up to four containing fences gets the next integer in order of
            // first appearance, and -1 means none. For example, records in {A,B}, {C}, {A,B} get
            // 0, 1, 0.
            d.gfStatus = rs.Select(r =>
            {
                var ids = geoFences.Where(g => Contains(g, r.crd)).Select(g => g.ID).Take(4).ToArray();
                if (ids.Length == 0) return -1;
                // Only the first four fences in geoFences order count, and missing slots are
                // Guid.Empty.
                var key = new Quadro<Guid> { q1 = ids[0], q2 = ids.ElementAtOrDefault(1), q3 = ids.ElementAtOrDefault(2), q4 = ids.ElementAtOrDefault(3) };
                int status;
                if (!statuses.TryGetValue(key, out status)) statuses.Add(key, status = statuses.Count);
                return status;
            }).ToArray();
            d.computeInfo = new ComputeInfo { initInfo = new InitInfo { geoFenceArrays = new GeoFenceArrays(geoFences), gfStatuses = statuses } };

            var totals = TotalParameters();
            // With no records, all three totals are 0. Otherwise the whole span is measured with
            // moving time only.
            var final = rs.Length == 0 ? new Dictionary<string, object> { { DISTANCE, 0.0 }, { DURATION, 0.0 }, { MAX_SPEED, 0.0 } }
                : Totals(d, 0, rs.Length - 1, true, scheme.MinMovingSpeed);
            foreach (var p in totals) p.value = final[p.name];
            d.final = final;
            // Final and trip parameters share one group array, so setting parentGroup below covers
            // both.
            d.finalPrmsGroupInfoArray = d.tripPrmsGroupInfoArray = new[] { new DevPrmsGroupInfo { caption = "Totals", devPrmInfoArray = totals } };
            // Fresh parameter objects, whose value is not set here.
            d.tabularPrmsGroupInfoArray = new[] { new DevPrmsGroupInfo { caption = "Stage", devPrmInfoArray = TotalParameters() } };
            foreach (var g in d.finalPrmsGroupInfoArray.Concat(d.tabularPrmsGroupInfoArray)) foreach (var p in g.devPrmInfoArray) p.parentGroup = g;

            // runs of moving and of standing records: start index, moving, and the stop's length
            var runs = new List<Tuple<int, bool>>();
            // A run starts at record 0 and wherever the moving test flips. For example, speeds
            // 0,0,20,30,0,0 with MinMovingSpeed 5 give runs (0,false), (2,true), (4,false).
            for (var i = 0; i < rs.Length; i++)
                if (i == 0 || (d.speed[i] >= scheme.MinMovingSpeed) != (d.speed[i - 1] >= scheme.MinMovingSpeed))
                    runs.Add(Tuple.Create(i, d.speed[i] >= scheme.MinMovingSpeed));
            // A run ends at the next run's first record, so neighbouring runs share a boundary
            // record. The last run ends at the last record: in the example, the ends are 2, 4 and
            // 5.
            Func<int, int> runEnd = k => k + 1 < runs.Count ? runs[k + 1].Item1 : rs.Length - 1;
            Func<int, double> minutes = k => (d.udt[runEnd(k)] - d.udt[runs[k].Item1]).TotalMinutes;

            var trips = new List<SharedTripInfo>();
            var stages = new List<Tuple<string, StageRun>>();
            for (var k = 0; k < runs.Count; k++)
            {
                // A standing run counts as a long stop when it lasts at least TripStopMinutes, and
                // the final run does whenever it is standing.
                var longStop = !runs[k].Item2 && (minutes(k) >= scheme.TripStopMinutes || k + 1 == runs.Count);
                // Long stops become no stage. Short standing runs before the first moving run are
                // dropped, so a trip starts with movement.
                if (!longStop && (runs[k].Item2 || stages.Count > 0))
                {
                    var name = runs[k].Item2 ? MOVING : minutes(k) >= scheme.ParkingMinutes ? PARKING : STOPPED;
                    // With movingOnly false, a stage's Duration is the run's whole elapsed time.
                    stages.Add(Tuple.Create(name, new StageRun { startPos = runs[k].Item1, endPos = runEnd(k), values = Totals(d, runs[k].Item1, runEnd(k), false, 0) }));
                }
                // A long stop or the last run closes the trip, but only if stages were collected.
                if ((longStop || k + 1 == runs.Count) && stages.Count > 0)
                {
                    trips.Add(new SharedTripInfo
                    {
                        startPos = stages[0].Item2.startPos,
                        endPos = stages[stages.Count - 1].Item2.endPos,
                        rangeStages = stages.GroupBy(s => s.Item1).Select(g => new RangeStage { name = g.Key, alias = settings.Translate(g.Key), runs = g.Select(s => s.Item2).ToArray() }).ToArray(),
                    });
                    stages.Clear();
                }
            }
            d.tripsInfo = trips.ToArray();
            return d.tripsInfo;
        }
    }
}
