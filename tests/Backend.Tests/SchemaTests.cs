/*
 * Checks the schema lookups (device, driver and geofence trees, inherited properties, geofence
 * shapes, parameters and stages) over SOAP and JSON against the sample schema "Demo". Results are
 * sorted before comparison wherever the service's order is not part of the contract, and kept in
 * order where it is. Unknown IDs are expected to be dropped from keyed answers, while a known
 * device that lacks a property gets a null value. The last two tests cover the error for an
 * unknown schema and a schema whose devices file changes on disk after it was first loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using AutoGRAPHService;
using Xunit;
using F = Backend.Tests.ServiceFixture;

namespace Backend.Tests
{
    [Collection("service")]
    public class SchemaTests
    {
        private readonly ServiceFixture svc;
        public SchemaTests(ServiceFixture svc) { this.svc = svc; }

        [Fact]
        public void EnumDevicesGivesGroupsAndDevicesWithSerials()
        {
            var devices = svc.Call(c => c.EnumDevices(F.Schema));
            // Group names are sorted first, so the order in which the service lists them does not
            // matter.
            Assert.Equal(new[] { "Cars", "Trucks" }, devices.Groups.Select(g => g.Name).OrderBy(n => n));
            var truck = devices.Items.Single(d => d.ID == F.Truck1);
            Assert.Equal(1, truck.Serial);
            Assert.Equal(F.Trucks, truck.ParentID);
            // Every device is allowed because the fixture starts the service with authorization
            // off.
            Assert.True(devices.Items.All(d => d.Allowed));
            // The JSON route takes the schema name as a path segment; the sample schema has three
            // devices.
            Assert.Equal(3, svc.Get<REnumDevices>("EnumDevices/Demo").Items.Length);
        }

        [Fact]
        public void EnumDriversAndGeoFencesGiveTheirTrees()
        {
            var drivers = svc.Get<REnumDrivers>("EnumDrivers/Demo");
            Assert.Equal(new[] { "Ivanov", "Petrov" }, drivers.Items.Select(d => d.Name).OrderBy(n => n));
            // Every driver has to sit under the one and only driver group.
            Assert.True(drivers.Items.All(d => d.ParentID == drivers.Groups.Single().ID));
            var geofences = svc.Call(c => c.EnumGeoFences(F.Schema));
            Assert.Equal(F.Zones, geofences.Groups.Single().ID);
            Assert.Equal(new[] { "Client", "Depot" }, geofences.Items.Select(g => g.Name).OrderBy(n => n));
        }

        [Fact]
        public void PropertiesComeWithThoseOfTheGroupsAbove()
        {
            // The random GUID is left out of the answer entirely rather than mapped to null.
            var props = svc.Call(c => c.GetProperties(F.Schema, new[] { F.Truck1, Guid.NewGuid() }));
            Assert.Equal(new[] { F.Truck1 }, props.Keys);
            Assert.Equal("Truck 1", props[F.Truck1].Name);
            // The test expects values set on the groups above the device to show up among its own
            // properties.
            Assert.Equal("Demo Ltd", props[F.Truck1].Properties["Company"]);
            // The expected value is a double, so a boxed int or a string with the same digits
            // would fail this check.
            Assert.Equal(20.0, props[F.Truck1].Properties["Capacity"]);
            var reg = svc.Get<Dictionary<Guid, object>>("GetProperty/Demo/" + F.Truck1 + "," + F.Truck2 + "/RegNumber");
            Assert.Equal("A123BC", reg[F.Truck1]);
            Assert.Equal("B456CD", reg[F.Truck2]);
            // Unlike GetProperties, GetProperty keeps a known device that lacks the property,
            // giving it a null value.
            Assert.Null(svc.Call(c => c.GetProperty(F.Schema, new[] { F.Car1 }, "RegNumber"))[F.Car1]);
        }

        [Fact]
        public void GetGeofencesGivesShapesOfTheKmlFile()
        {
            var gfs = svc.Call(c => c.GetGeofences(F.Schema, new[] { F.Zones }));
            var depot = gfs[F.Depot];
            Assert.True(depot.IsPolygon);
            Assert.Equal(5, depot.Lat.Length);
            Assert.Equal(37.602, depot.Lng[1]);
            Assert.Equal("depot", depot.ImageName);
            var client = svc.Get<Dictionary<Guid, RGeoFence>>("GetGeofences/Demo/" + F.Client)[F.Client];
            // A non-polygon geofence is a circle: one centre point plus a radius R of 200.
            Assert.False(client.IsPolygon);
            Assert.Equal(200, client.R);
            Assert.Equal(new[] { 55.8 }, client.Lat);
            Assert.Equal("zone", client.ImageName);
        }

        [Fact]
        public void EnumParametersListsTheSchemasParametersAndTotals()
        {
            var prms = svc.Call(c => c.EnumParameters(F.Schema, new[] { F.Truck1 }))[F.Truck1];
            // This order is compared unsorted, so the parameters must come back in the schema's
            // own order.
            Assert.Equal(new[] { "DI", "Charging", "Driver", "Temperature", "Fuel" }, prms.OnlineParams.Select(p => p.Name));
            Assert.Equal(new[] { "Off", "On" }, prms.OnlineParams[0].Statuses.Select(s => s.Caption));
            // Status values line up with the captions by index: value 0 is "Off" and value 1 is
            // "On".
            Assert.Equal(new[] { 0, 1 }, prms.OnlineParams[0].Statuses.Select(s => s.Value));
            Assert.Equal(new[] { "Distance", "Duration", "MaxSpeed" }, prms.FinalParams.Select(p => p.Name));
            Assert.Equal("km", prms.TripsParams[0].Unit);
            // Of the two IDs, the unknown one is dropped, leaving a single entry.
            Assert.Single(svc.Get<Dictionary<Guid, RParameters>>("EnumParameters/Demo/" + F.Truck2 + "," + Guid.NewGuid()));
        }

        [Fact]
        public void GetDevicesInfoListsTheStagesOfTheStagesModule()
        {
            var stages = svc.Get<RDeviceInfo>("GetDevicesInfo/Demo").Stages;
            Assert.Equal(new[] { "Moving", "Parking" }, stages.Select(s => s.Name));
            // Only the first stage is flagged as a group.
            Assert.True(stages[0].IsGroup);
            Assert.False(stages[1].IsGroup);
            Assert.Equal("move", svc.Call(c => c.GetDevicesInfo(F.Schema)).Stages[0].Image);
        }

        [Fact]
        public void AnUnknownSchemaGivesTheServicesError()
        {
            // The request is repeated to show that a second attempt fails with the same fault
            // message.
            for (var i = 0; i < 2; i++)
            {
                var fault = Assert.Throws<FaultException<ExceptionDetail>>(() => svc.Call(c => c.EnumDevices("Nope")));
                Assert.Equal("Schema not found: Nope", fault.Detail.Message);
            }
            // On the JSON routes only the body text is checked for the message; the status code is
            // not.
            Assert.Contains("Schema not found: Nope", svc.Http("GET", "EnumDrivers/Nope").Item2);
            Assert.Contains("Schema not found: Nope", svc.Http("GET", "EnumGeoFences/Nope").Item2);
            Assert.Contains("Schema not found: Nope", svc.Http("GET", "GetProperties/Nope/" + F.Truck1).Item2);
        }

        [Fact]
        public void AChangedDevicesFileIsLoadedAgain()
        {
            // The Demo files are copied under the new schema name "Reload" by swapping the name
            // suffix, inside the fixture's private folder.
            var schemas = Path.Combine(svc.Root, "schemas");
            foreach (var f in Directory.GetFiles(schemas, "*_Demo.*"))
                File.Copy(f, f.Replace("_Demo.", "_Reload."), true);
            // This first call loads "Reload" before its devices file is edited.
            Assert.Equal(3, svc.Call(c => c.EnumDevices("Reload")).Items.Length);
            var devices = Path.Combine(schemas, "DevicesElements_Reload.agd");
            File.WriteAllText(devices, File.ReadAllText(devices).Replace("<Name>Car 1</Name>", "<Name>Car 9</Name>"));
            // The write time is moved one minute ahead so it differs from the time seen at the
            // first load, even if both writes fall within the file system's timestamp resolution.
            File.SetLastWriteTime(devices, DateTime.Now.AddMinutes(1));
            Assert.Contains(svc.Call(c => c.EnumDevices("Reload")).Items, d => d.Name == "Car 9");
        }
    }
}
