/*
 * Runs the service with authentication switched on and checks who may call it. The constructor
 * sets the static AutoGRAPHSvcBase.authEnabled flag and Dispose clears it, so the flag is on only
 * while each test runs. The tests get tokens both from the typed Login call and from the JSON
 * Login endpoint. They check that a token restricts the data calls to the user's allowed devices,
 * that wrong credentials fail with a fault or a 403, and that the user and pass headers work only
 * for a user with upload rights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using AutoGRAPHService;
using Xunit;
using F = Backend.Tests.ServiceFixture;

namespace Backend.Tests
{
    [Collection("service")]
    public class AuthTests : IDisposable
    {
        private readonly ServiceFixture svc;
        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor and Dispose bracket every
        /// test. The flag is static and shared across the process, so it is the "service"
        /// collection, which keeps its classes from running in parallel, that stops other tests
        /// from seeing it switched on.
        /// </summary>
        public AuthTests(ServiceFixture svc) { this.svc = svc; AutoGRAPHSvcBase.authEnabled = true; }
        public void Dispose() { AutoGRAPHSvcBase.authEnabled = false; }

        private Tuple<HttpStatusCode, string> JsonLogin(string user, string pass)
        {
            // The credentials are pasted into the JSON text unescaped, so they must not contain a
            // quote or a backslash. The result pairs the HTTP status with the body text.
            return svc.Http("POST", "Login", Encoding.UTF8.GetBytes("{\"UserName\":\"" + user + "\",\"Password\":\"" + pass + "\"}"));
        }

        [Fact]
        public void ATokenRunsCallsAsItsUser()
        {
            var token = svc.Call(c => c.Login("demo", "demo"));
            var devices = svc.Get<REnumDevices>("EnumDevices/Demo", "AG-TOKEN", token).Items;
            // Only the devices marked Allowed for the demo user are compared, sorted by name so
            // the service's order does not matter.
            Assert.Equal(new[] { "Car 1", "Truck 1" }, devices.Where(d => d.Allowed).Select(d => d.Name).OrderBy(n => n));
            // The JSON endpoint returns the token as a JSON string. Both this token and the typed
            // one are then accepted in the AG-TOKEN header.
            var jsonToken = F.Parse<string>(JsonLogin("demo", "demo").Item2);
            // a device outside the user's list is left out of the data calls
            var online = svc.Call(c => c.GetOnlineInfo(F.Schema, new[] { F.Truck1, F.Truck2 }), "AG-TOKEN", jsonToken);
            // Truck2 is not in the demo user's list, so only Truck1 comes back, even though both
            // were asked for.
            Assert.Equal(new[] { F.Truck1 }, online.Keys);
            // A request for a forbidden device alone yields an empty result rather than a fault.
            Assert.Empty(svc.Call(c => c.GetTrips(F.Schema, new[] { F.Truck2 }, F.Day, F.Day.AddDays(1)), "AG-TOKEN", token));
            Assert.Equal(new[] { F.Truck1 }, svc.Call(c => c.GetProperties(F.Schema, new[] { F.Truck1, F.Truck2 }), "AG-TOKEN", token).Keys);
            Assert.Equal(new[] { F.Truck1 }, svc.Get<Dictionary<Guid, object>>("GetProperty/Demo/" + F.Truck1 + "," + F.Truck2 + "/RegNumber", "AG-TOKEN", token).Keys);
        }

        [Fact]
        public void ABadPasswordIsRefused()
        {
            Assert.Equal("Неправильный логин/пароль", Assert.ThrowsAny<FaultException>(() => svc.Call(c => c.Login("demo", "bad"))).Reason.ToString());
            // The JSON endpoint signals refusal with a 403 status instead of a fault, whether the
            // password or the user name is wrong.
            Assert.Equal(HttpStatusCode.Forbidden, JsonLogin("demo", "bad").Item1);
            Assert.Equal(HttpStatusCode.Forbidden, JsonLogin("nobody", "demo").Item1);
        }

        [Fact]
        public void UserAndPassHeadersNeedUploadRights()
        {
            Assert.Contains("Demo", svc.Get<RSchema[]>("EnumSchemas", "user", "demo", "pass", "demo").Select(s => s.Name));
            // The viewer's credentials are valid, but that user lacks upload rights, so the header
            // route faults with this exact reason text.
            var fault = Assert.ThrowsAny<FaultException>(() => svc.Call(c => c.EnumSchemas(), "user", "viewer", "pass", "view"));
            Assert.Equal("User dont't have upload rights", fault.Reason.ToString());
            // A user header with no pass header is reported as a password mismatch.
            Assert.Equal("User not found or password mismatch", Assert.ThrowsAny<FaultException>(() => svc.Call(c => c.EnumSchemas(), "user", "demo")).Reason.ToString());
            Assert.Contains("Service authentication disabled", svc.Http("GET", "EnumSchemas").Item2);
        }
    }
}
