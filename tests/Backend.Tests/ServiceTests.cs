/*
 * Checks the service calls that do not depend on a schema: listing schemas and report files, login
 * with authorization off, and tachograph card lookups. Each check runs over SOAP and again over
 * the JSON host through the shared fixture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoGRAPHService;
using Xunit;

namespace Backend.Tests
{
    [Collection("service")]
    public class ServiceTests
    {
        private readonly ServiceFixture svc;
        public ServiceTests(ServiceFixture svc) { this.svc = svc; }

        [Fact]
        public void EnumSchemasListsTheSchemaFolder()
        {
            Assert.Equal(new[] { "Demo" }, svc.Call(c => c.EnumSchemas()).Select(s => s.Name));
            Assert.Equal(new[] { "Demo" }, svc.Get<RSchema[]>("EnumSchemas").Select(s => s.Name));
        }

        [Fact]
        public void LoginWithAuthOffGivesAnEmptyToken()
        {
            Assert.Equal("", svc.Call(c => c.Login("any", "thing")));
            var answer = svc.Http("POST", "Login", System.Text.Encoding.UTF8.GetBytes("{\"UserName\":\"any\",\"Password\":\"thing\"}"));
            Assert.Equal("\"\"", answer.Item2);
        }

        [Fact]
        public void EnumReportsListsTheCfgFiles()
        {
            var reports = svc.Call(c => c.EnumReports());
            // Each entry starts with the report file name in lower case, without its extension and
            // before a '#'. Only that part is compared.
            Assert.Equal(new[] { "ask", "trips" }, reports.Select(r => r.Split('#')[0]).OrderBy(r => r));
            Assert.Equal(reports.Length, svc.Get<string[]>("EnumReports").Length);
        }

        [Fact]
        public void CardCallsReadTheCardFiles()
        {
            var all = svc.Call(c => c.GetCardStatisticAll());
            // The driver name and creation time come from the card file's name that the fixture
            // wrote.
            Assert.Contains(all, c => c.ID == ServiceFixture.Card && c.DriverName == "Test Driver" && c.Created == new DateTime(2026, 12, 1, 12, 0, 0));
            Assert.Equal(new[] { ServiceFixture.Card }, svc.Get<TachoCardItem[]>("GetCardStatistic/" + ServiceFixture.Card).Select(c => c.ID));

            // The same card ID is passed twice, but the result is keyed by card ID, so it is read
            // once.
            var records = svc.Call(c => c.GetCardRecords(ServiceFixture.Day, ServiceFixture.Day.AddDays(1), new[] { ServiceFixture.Card, ServiceFixture.Card }))[ServiceFixture.Card];
            Assert.Equal(5, records.Activities.Length);
            var driving = records.Activities[1];
            Assert.Equal(TR_ActivityType.Driving, driving.State);
            Assert.Equal(TimeSpan.FromHours(2), driving.Duration);
            // The second activity is driving in a crew, in the vehicle with registration A123BC.
            Assert.True(driving.IsCrew);
            Assert.Equal("A123BC", driving.Vehicle);
            // the places, then the events by their own numbers
            Assert.Equal(new[] { TR_EventType.CardInserted, TR_EventType.OverSpeeding, TR_EventType.TimeOverlap, TR_EventType.CardRemoved }, records.Events.Select(e => e.Event).ToArray());
            Assert.Equal("B456CD", records.Events[2].Vehicle);

            // The JSON route takes both dates as year-month-day and the card IDs as the last
            // segment.
            var json = svc.Get<Dictionary<string, TachoCardItems>>("GetCardRecords/20261201/20261202/" + ServiceFixture.Card)[ServiceFixture.Card];
            Assert.Equal(5, json.Activities.Length);
        }
    }
}
