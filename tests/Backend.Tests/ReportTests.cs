/*
 * Exercises report rendering over both front ends of one running service: a synchronous SOAP call,
 * the same call through the JSON routes, and the token-based run that is started, polled,
 * collected and cancelled. Every test sends a mix of titles (a renderable report, a dialog report,
 * a path leaving the report folder and a missing file) and expects only the renderable one back,
 * keyed by its name with the format's extension. The run with 65 titles checks that the service
 * copes with more titles than a single wait on all handles can take. Asynchronous tests poll every
 * 100 ms, at most 100 times, so a run gets roughly ten seconds to finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using AutoGRAPHService;
using Xunit;
using F = Backend.Tests.ServiceFixture;

namespace Backend.Tests
{
    [Collection("service")]
    public class ReportTests
    {
        private readonly ServiceFixture svc;
        public ReportTests(ServiceFixture svc) { this.svc = svc; }

        private static readonly string[] Titles = { "Trips.cfg", "Ask.cfg", "../users.txt", "None.cfg" };
        /// <summary>
        /// The fresh GUID matches no device in the sample schema, so the rendered text names only
        /// the two trucks.
        /// </summary>
        private static readonly Guid[] Devices = { F.Truck1, F.Truck2, Guid.NewGuid() };

        [Fact]
        public void GetReportsRendersEachAcceptedTitle()
        {
            var files = svc.Call(c => c.GetReports(F.Schema, Titles, Devices, F.Day, F.Day.AddDays(1), false, ReportFormat.Excel2007, false, false));
            // a dialog report, a file outside the folder and a missing one give nothing
            Assert.Equal(new[] { "Trips.xlsx" }, files.Keys);
            // The rendered bytes are read as UTF-8 and searched as text, so these checks depend on
            // the sample renderer writing readable text, even for the Excel format.
            var text = Encoding.UTF8.GetString(files["Trips.xlsx"]);
            Assert.Contains("Truck 1 (A123BC): trips 2, distance 23.942 km, moving 102 min, maximum speed 70 km/h", text);
            Assert.Contains("Truck 2 (B456CD): trips 1", text);
            // The header opens with the report name and the requested period, written as day,
            // month, year and time.
            Assert.StartsWith("Trips: 01.12.2026 00:00:00 - 02.12.2026 00:00:00", text);
            // more titles than one wait on all handles takes
            Assert.Equal(new[] { "Trips.pdf" }, svc.Call(c => c.GetReports(F.Schema, Enumerable.Repeat("Trips.cfg", 65).ToArray(), Devices, F.Day, F.Day.AddDays(1), false, ReportFormat.PDF, false, false)).Keys);
        }

        [Fact]
        public void ExecutedReportsAreCollectedOnce()
        {
            var token = svc.Call(c => c.ExecuteReports(F.Schema, Titles, Devices, F.Day, F.Day.AddDays(1), false, ReportFormat.PDF, false, false));
            // A non-empty token means at least one title was accepted and a run is pending.
            Assert.NotEqual(Guid.Empty, token);
            var status = svc.Call(c => c.GetReportsStatus(token));
            for (var i = 0; i < 100 && status == ReportStatus.InProgress; i++)
            {
                Thread.Sleep(100);
                status = svc.Call(c => c.GetReportsStatus(token));
            }
            Assert.Equal(ReportStatus.Ready, status);
            Assert.Equal(new[] { "Trips.pdf" }, svc.Call(c => c.GetReportsResult(token)).Keys);
            // A result is handed out once: the second collection gives null and the status then
            // reports the token as unknown.
            Assert.Null(svc.Call(c => c.GetReportsResult(token)));
            Assert.Equal(ReportStatus.NotFound, svc.Call(c => c.GetReportsStatus(token)));
            // When no title is accepted, no run is created and the empty GUID comes back instead
            // of a token.
            Assert.Equal(Guid.Empty, svc.Call(c => c.ExecuteReports(F.Schema, new[] { "None.cfg" }, Devices, F.Day, F.Day, false, ReportFormat.PDF, false, false)));
        }

        /// <summary>
        /// Path segments are the schema, comma-separated titles, comma-separated device IDs, both
        /// dates as year-month-day, and a boolean. The format and two more booleans are appended by
        /// each test.
        /// </summary>
        private static readonly string JsonArgs = "Demo/Trips.cfg,Ask.cfg/" + F.Truck1 + "," + F.Truck2 + "/20261201/20261202/false/";

        [Fact]
        public void JsonGetReportsRendersThroughTheSoapCode()
        {
            var files = svc.Get<Dictionary<string, byte[]>>("GetReports/" + JsonArgs + "Excel2007/false/false");
            Assert.Equal(new[] { "Trips.xlsx" }, files.Keys);
            Assert.Contains("Truck 2 (B456CD): trips 1", Encoding.UTF8.GetString(files["Trips.xlsx"]));
            // a number that names no format is refused, and the service goes on
            Assert.NotEqual(HttpStatusCode.OK, svc.Http("GET", "GetReports/" + JsonArgs + "9/false/false").Item1);
            // A request after the refused one still succeeds, showing that the bad format did not
            // stop the JSON host.
            Assert.Equal(new[] { "Trips.pdf" }, svc.Get<Dictionary<string, byte[]>>("GetReports/" + JsonArgs + "1/false/false").Keys);
        }

        [Fact]
        public void JsonExecutedReportsArePolledAndCollected()
        {
            // GetReportsAsync is the JSON route for ExecuteReports and returns the same kind of
            // token.
            var token = svc.Get<Guid>("GetReportsAsync/" + JsonArgs + "PDF/false/false");
            var status = svc.Get<ReportStatus>("GetReportsStatus/" + token);
            for (var i = 0; i < 100 && status == ReportStatus.InProgress; i++)
            {
                Thread.Sleep(100);
                status = svc.Get<ReportStatus>("GetReportsStatus/" + token);
            }
            Assert.Equal(ReportStatus.Ready, status);
            Assert.Equal(new[] { "Trips.pdf" }, svc.Get<Dictionary<string, byte[]>>("GetReportsResult/" + token).Keys);
            Assert.Null(svc.Get<Dictionary<string, byte[]>>("GetReportsResult/" + token));
        }

        [Fact]
        public void CancelledReportsAreDropped()
        {
            var token = svc.Call(c => c.ExecuteReports(F.Schema, Titles, Devices, F.Day, F.Day.AddDays(1), false, ReportFormat.PDF, false, false));
            // Cancelling through JSON removes the run for the SOAP side as well, so both hosts
            // share one store of runs.
            Assert.Equal(HttpStatusCode.OK, svc.Http("GET", "CancelReports/" + token).Item1);
            Assert.Equal(ReportStatus.NotFound, svc.Call(c => c.GetReportsStatus(token)));
            Assert.Null(svc.Call(c => c.GetReportsResult(token)));
            // Cancelling a token that is already gone must not throw; the lambda returns 0 only
            // because Call needs a result type.
            svc.Call(c => { c.CancelReports(token); return 0; });
        }
    }
}
