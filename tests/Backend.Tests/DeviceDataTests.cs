/*
 * Checks the device data calls against the fixture's Demo schema. The calls cover online values,
 * waiting for data files to change, trips and their stages, tracks and custom geofence statuses.
 * Each call is made either through the typed client (svc.Call) or through the JSON HTTP form
 * (svc.Get with a path), and several tests check both. The WaitData tests write .ain files into
 * the fixture's data folders from a background task and delete them in finally, so that later
 * tests see the original data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoGRAPHService;
using Xunit;
using F = Backend.Tests.ServiceFixture;

namespace Backend.Tests
{
    /// <summary>
    /// Sharing the "service" collection gives these classes the same ServiceFixture and keeps them
    /// from running at the same time as the other classes in it.
    /// </summary>
    [Collection("service")]
    public class DeviceDataTests
    {
        private readonly ServiceFixture svc;
        public DeviceDataTests(ServiceFixture svc) { this.svc = svc; }

        [Fact]
        public void OnlineInfoGivesTheLatestValuesOfEachDevice()
        {
            var online = svc.Call(c => c.GetOnlineInfo(F.Schema, new[] { F.Truck1, F.Truck2 }));
            var t1 = online[F.Truck1];
            Assert.Equal(0.0, t1.DI);
            Assert.Equal(new Guid("8a84b030-d0d7-4051-87d2-177a9907e7f6"), t1.Driver);
            Assert.Equal(5.5, t1.Temperature);
            Assert.Equal("Depot", t1.Geofences);
            Assert.Equal(55.75, t1.Latitude);
            Assert.Null(t1.Flag);
            // The HTTP all-devices form takes only the schema name and returns every device's
            // entry.
            var t2 = svc.Get<Dictionary<Guid, ROnlineInfo>>("GetOnlineInfoAll/Demo")[F.Truck2];
            // JSON gives these object-typed values back as whatever numeric type the deserializer
            // picks, so they are converted before comparing.
            Assert.Equal(45.0, Convert.ToDouble(t2.Speed));
            Assert.Equal(1.0, Convert.ToDouble(t2.Charging));
            // A device that is in no geofence gets an empty string, not null.
            Assert.Equal("", t2.Geofences);
        }

        [Fact]
        public void ADeviceWithNoDataGetsTheNullEntries()
        {
            // The made-up id is left out of the result. Car1 exists but has no data, so it gets
            // "?" for each value.
            var car = svc.Call(c => c.GetOnlineInfo(F.Schema, new[] { F.Car1, Guid.NewGuid() }));
            Assert.Equal(new[] { F.Car1 }, car.Keys);
            Assert.Equal("?", car[F.Car1].Driver);
            Assert.Equal("?", car[F.Car1].Speed);
        }

        [Fact]
        public void WaitDataGivesTheDeviceWhoseFileChanged()
        {
            // Files under the 0002 folder count as Truck2's data, as the assertion below expects.
            var file = Path.Combine(svc.Root, "data", "0002", "wait.ain");
            // The 700 ms delay puts the write after WaitData has started, so the change is seen
            // while the call is waiting.
            var writer = Task.Run(() => { Thread.Sleep(700); File.WriteAllText(file, "2020-01-01T00:00:00Z;55.7;37.5;0;0\n"); });
            try
            {
                var changed = svc.Get<Guid[]>("WaitData/Demo/" + F.Truck1 + "," + F.Truck2 + "/10000/200");
                Assert.Equal(new[] { F.Truck2 }, changed);
            }
            finally
            {
                // The writer is awaited before the file is deleted, so the file can't be written
                // again after the delete.
                writer.Wait();
                File.Delete(file);
            }
        }

        [Fact]
        public void WaitDataEndsWhenEveryDeviceChanged()
        {
            var files = new[] { "0001", "0002" }.Select(d => Path.Combine(svc.Root, "data", d, "wait2.ain")).ToArray();
            // The two files are written 700 ms apart, so the first change comes while the call is
            // still waiting for the second device.
            var writer = Task.Run(() => { foreach (var f in files) { Thread.Sleep(700); File.WriteAllText(f, "2020-01-01T00:00:00Z;55.7;37.5;0;0\n"); } });
            try
            {
                var watch = System.Diagnostics.Stopwatch.StartNew();
                var changed = svc.Call(c => c.WaitData(F.Schema, new[] { F.Truck1, F.Truck2 }, TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(30)));
                // Sorting by g != Truck1 puts Truck1 first (false sorts before true), so the check
                // does not depend on the order the service returns.
                Assert.Equal(new[] { F.Truck1, F.Truck2 }, changed.OrderBy(g => g != F.Truck1));
                // Finishing under 15 s, well below the 30 s value passed, shows that the call
                // returned once both devices had changed.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(15), watch.Elapsed.ToString());
            }
            finally
            {
                writer.Wait();
                foreach (var f in files) File.Delete(f);
            }
        }

        [Fact]
        public void WaitDataTimesOutEmpty()
        {
            // No file changes within the short spans, so the call returns an empty list.
            Assert.Empty(svc.Call(c => c.WaitData(F.Schema, new[] { F.Truck1 }, TimeSpan.FromMilliseconds(300), TimeSpan.FromMilliseconds(100))));
        }
    }

    [Collection("service")]
    public class TripTests
    {
        private readonly ServiceFixture svc;
        public TripTests(ServiceFixture svc) { this.svc = svc; }

        private static DateTime At(double hours) { return F.Day.AddHours(hours); }
        /// <summary>
        /// The HTTP form of the period from F.Day to the next day, written as yyyyMMdd.
        /// </summary>
        private const string Period = "/20261201/20261202";

        [Fact]
        public void TripsSplitAtTheLongStop()
        {
            // The random id is dropped, so the keys hold only Truck1.
            var trips = svc.Call(c => c.GetTrips(F.Schema, new[] { F.Truck1, Guid.NewGuid() }, F.Day, F.Day.AddDays(1)));
            Assert.Equal(new[] { F.Truck1 }, trips.Keys);
            var t = trips[F.Truck1].Trips;
            // Times are given in hours, so 8 + 5/60.0 is 08:05. The stop from 09:25 to 12:00
            // splits the day into two trips.
            Assert.Equal(new[] { At(8 + 5 / 60.0), At(12) }, t.Select(x => x.SD));
            Assert.Equal(new[] { At(9 + 25 / 60.0), At(12 + 40 / 60.0) }, t.Select(x => x.ED));
            Assert.Equal(55.76, t[0].PointStart.Lat);
            Assert.Equal(70.0, trips[F.Truck1].Total["MaxSpeed"]);
            // The HTTP form over the same period finds the same two trips.
            Assert.Equal(2, svc.Get<Dictionary<Guid, RTrips>>("GetTrips/Demo/" + F.Truck1 + Period)[F.Truck1].Trips.Length);
        }

        [Fact]
        public void TripItemsFollowTheStageBoundaries()
        {
            var items = svc.Get<Dictionary<Guid, RTripItemContainer>>("GetTripItems/Demo/" + F.Truck1 + Period)[F.Truck1];
            // Params names the columns of each item's Values, so Values[0] below is Distance.
            Assert.Equal(new[] { "Distance", "Duration", "MaxSpeed" }, items.Params);
            var first = items.Items.Where(i => i.TripIndex == 0).ToArray();
            Assert.Equal(new[] { "Moving", "Stopped", "Moving", "Parking", "Moving" }, first.Select(i => i.Stage));
            // The first trip's stage durations add up to 80 minutes, exactly the span from 08:05
            // to 09:25.
            Assert.Equal(new[] { 25.0, 3, 7, 15, 30 }, first.Select(i => i.Duration.TotalMinutes));
            Assert.Equal("Client", first[3].Caption);
            // The parking item's distance is zero.
            Assert.Equal(0.0, Convert.ToDouble(first[3].Values[0]));
            Assert.Equal("Moving", items.Items.Single(i => i.TripIndex == 1).Stage);
        }

        [Fact]
        public void GetStageTakesAnExactNameOrAMask()
        {
            var moving = svc.Call(c => c.GetStage(F.Schema, new[] { F.Truck1 }, F.Day, F.Day.AddDays(1), "Moving"))[F.Truck1];
            // Four moving items: three in the first trip and one in the second, numbered from 1.
            Assert.Equal(new[] { 1, 2, 3, 4 }, moving.Items.Select(i => i.Index));
            Assert.Equal(new[] { "Client", "Depot" }, moving.Statuses.Select(s => s.Caption).OrderBy(c => c));
            // A mask picks the stage by pattern: "P*" matches Parking and, below, "St?pped"
            // matches Stopped through a one-character wildcard.
            var parking = svc.Get<Dictionary<Guid, RTripStage>>("GetStage/Demo/" + F.Truck1 + Period + "/P*")[F.Truck1];
            Assert.Equal("Parking", parking.Name);
            // Parking begins at 08:40, which is 08:05 plus the 25 + 3 + 7 minutes of the stages
            // before it.
            Assert.Equal(At(8 + 40 / 60.0), parking.Items.Single().DT);
            Assert.Equal("Stopped", svc.Call(c => c.GetStage(F.Schema, new[] { F.Truck1 }, F.Day, F.Day.AddDays(1), "St?pped"))[F.Truck1].Name);
        }

        [Fact]
        public void GetTrackGivesEachTripsPoints()
        {
            var tracks = svc.Get<Dictionary<Guid, RTrackInfo[]>>("GetTrack/Demo/" + F.Truck1 + Period)[F.Truck1];
            // Nine points for the first trip and three for the second. Each track's arrays run
            // parallel, indexed by point.
            Assert.Equal(new[] { 9, 3 }, tracks.Select(t => t.DT.Length));
            Assert.Equal(new[] { 25.0, 50, 0 }, tracks[1].Speed);
            Assert.Equal(37.64, tracks[1].Lng[1]);
        }

        [Fact]
        public void CustomGeofencesGiveTheStatuses()
        {
            // A 300 m circle carrying the Client id, passed in with the call.
            var depotAsCircle = new RGeoFence { ID = F.Client, IsPolygon = false, R = 300, Lat = new[] { 55.75 }, Lng = new[] { 37.60 } };
            var all = svc.Call(c => c.GetTripsCustom(F.Schema, new[] { F.Truck1, Guid.NewGuid() }, F.Day, F.Day.AddDays(1), new[] { depotAsCircle }));
            // The random device is dropped, so exactly one entry remains.
            var trips = all.Single().Value;
            var moving = trips.Trips[1].Stages.Single(s => s.Name == "Moving").Items.Single();
            Assert.Equal("Client", moving.Caption);
            Assert.Equal(F.Client, moving.StatusID);
            // The first trip's first moving item has no geofence status, so it keeps the plain
            // moving caption.
            Assert.Equal("Движение", trips.Trips[0].Stages.Single(s => s.Name == "Moving").Items[0].Caption);
        }

        [Fact]
        public void APeriodWithNoRecordsHasNoTrips()
        {
            // A period with no records still gives Truck1 an entry, with no trips and a zero
            // distance.
            var trips = svc.Get<Dictionary<Guid, RTrips>>("GetTrips/Demo/" + F.Truck1 + "/20261101/20261102")[F.Truck1];
            Assert.Empty(trips.Trips);
            Assert.Equal(0.0, Convert.ToDouble(trips.Total["Distance"]));
            // Car1 has no points, so its track array is empty rather than missing.
            Assert.Empty(svc.Call(c => c.GetTrack(F.Schema, new[] { F.Car1 }, F.Day, F.Day.AddDays(1)))[F.Car1]);
        }
    }
}
