/*
 * Parses a tachograph card file that DddBuilder generates and checks each decoded block:
 * identification, events, vehicles used, places and daily activities. Related tests check that
 * truncated or malformed input is marked invalid, that file names are split into driver name, card
 * ID and time, and that CalculateActivities turns the change records into durations bounded by
 * places and day ends. VehicleAt is also checked for finding the vehicle in use at a given moment.
 */
using System;
using System.Linq;
using Tachograph;
using Xunit;

namespace Backend.Tests
{
    public class TachographTests
    {
        static readonly DateTime Day = DddBuilder.Day;

        [Fact]
        public void ReadsTheCardFile()
        {
            // The arguments are the raw bytes, the time zone used to read times, and a file name.
            var ddd = new DDDFile(DddBuilder.Card(), TimeZoneInfo.Utc, "card.ddd");
            Assert.Equal(DDDValidation.OK, ddd.IsValid);
            Assert.Equal(0x01020304, ddd.SerialNumber.SerialNumber);
            Assert.Equal(new[] { 12, 26 }, new[] { ddd.SerialNumber.Month, ddd.SerialNumber.Year });
            Assert.Equal(84, ddd.AppIdentification.VehicleRecordsCount);
            Assert.Equal(112, ddd.AppIdentification.PlaceRecordsCount);
            Assert.Equal(Day.AddHours(18), ddd.CardDownloads.LastCardDownload);

            var evt = ddd.EventsData.Items;
            Assert.Equal(3, evt.Length);
            Assert.Equal(TA_EventFaultType.OverSpeeding, evt[0].EventType);
            Assert.Equal(Day.AddHours(10), evt[0].SD);
            Assert.Equal("A123BC", evt[0].Vehicle.Number);
            Assert.Equal(TA_Nation.Russia, evt[1].Vehicle.Nation);
            // The third event has no start time, so SD is null rather than a default date.
            Assert.Null(evt[2].SD);
            // the same events read twice make one set, the one without times too
            Assert.Equal(3, evt.Concat(new DDDFile(DddBuilder.Card(), TimeZoneInfo.Utc, "copy.ddd").EventsData.Items).Distinct(new EC_EventData()).Count());

            var used = ddd.CardVehicleUsed.Items;
            Assert.Equal(new[] { 1000, 5000 }, used.Select(v => v.OdometerBegin));
            Assert.Equal(5050, used[1].OdometerEnd);
            Assert.Equal(Day.AddHours(17), used[1].EndTime);
            Assert.Equal("B456CD", used[1].Vehicle.Number);

            var places = ddd.Places.Items;
            Assert.Equal(TA_DailyWorkPeriod.CardRemoved, places[1].DailyWorkPeriod);
            Assert.Equal(5050, places[1].Odometer);
            Assert.Equal(TA_Nation.Russia, places[0].Country);

            var days = ddd.CardDriverActivities.Items;
            // Activity days are ordered by date: the day before Day, then Day itself.
            Assert.Equal(new DateTime?[] { Day.AddDays(-1), Day }, days.Select(d => d.Date));
            Assert.Equal(250, days[1].DayDistance);
            var change = days[1].Items[2];
            Assert.Equal(Day.AddHours(10), change.DT);
            Assert.Equal(TA_ActivityType.Work, change.Type);
            Assert.Equal(TA_CardActivitySlot.Codriver, change.Slot);
            Assert.Equal(TA_CardActivityDriver.Crew, change.Driver);
            // This change is the co-driver slot's work in crew driving with the card inserted.
            Assert.True(change.IsCardInserted);
        }

        [Fact]
        public void BrokenFileIsInvalid()
        {
            var card = DddBuilder.Card();
            // Cutting the last three bytes off a valid card leaves an incomplete block.
            Assert.Equal(DDDValidation.InvalidStructure, new DDDFile(card.Take(card.Length - 3).ToArray(), TimeZoneInfo.Utc, "a").IsValid);
            var shortBlock = DddBuilder.Block(0x0501, 0, new byte[3]);
            Assert.Equal(DDDValidation.InvalidStructure, new DDDFile(shortBlock, TimeZoneInfo.Utc, "b").IsValid);
            Assert.Equal(DDDValidation.InvalidStructure, new DDDFile(DddBuilder.Block(0x0501, 7, new byte[10]), TimeZoneInfo.Utc, "c").IsValid);
        }

        [Fact]
        public void ParsesTheFileName()
        {
            // The part after the last underscore is read as year, month, day, hour and minute, the
            // middle part is the card ID, and the rest is the driver name.
            var k = DDDFile.ParseFileName("Ivanov Ivan_RUD0000012345_202612011030");
            Assert.Equal("RUD0000012345", k.CardID);
            Assert.Equal(new DateTime(2026, 12, 1, 10, 30, 0), k.DT);
            Assert.Equal("Ivanov Ivan", k.DriverName);
            // A name with no timestamp part gives an empty key whose CardID is null.
            Assert.Null(DDDFile.ParseFileName("card_without_date").CardID);
        }

        [Fact]
        public void CalculatesActivitiesAndFindsVehicles()
        {
            var ddd = new DDDFile(DddBuilder.Card(), TimeZoneInfo.Utc, "card.ddd");
            var days = ddd.CalculateActivities();
            Assert.Equal(2, days.Length);
            var items = days[1].Items;
            // rest until the place at 07:55, driving until the change at 10:00, the day's last
            // change until the place at 17:10
            Assert.Equal(new[] { TimeSpan.FromMinutes(475), TimeSpan.FromHours(2), TimeSpan.FromHours(3), TimeSpan.FromHours(4), TimeSpan.FromMinutes(10) },
                items.Select(i => i.Duration));
            Assert.Equal(TA_ActivityType.Driving, items[1].Activity);
            // The third item is recorded in the co-driver slot, stored as the enum's integer
            // value.
            Assert.Equal((int)TA_CardActivitySlot.Codriver, items[2].Slot);
            // the first day's last change runs to the day's end, as the next place is a day later
            Assert.Equal(new TimeSpan(11, 59, 59), days[0].Items[2].Duration);
            // a place of the evening before ends that day's last change only
            var early = new DDDFile(DddBuilder.Card(Day.AddHours(-4)), TimeZoneInfo.Utc, "early.ddd").CalculateActivities();
            Assert.Equal(TimeSpan.FromHours(8), early[0].Items[2].Duration);
            Assert.Equal(TimeSpan.FromMinutes(10), early[1].Items[4].Duration);

            var vehicles = ddd.CardVehicleUsed.Items;
            // VehicleAt returns the vehicle-used record whose period holds the moment: 14:00 falls
            // in the B456CD period and 12:30 in the A123BC one.
            Assert.Equal("B456CD", vehicles.VehicleAt(Day.AddHours(14)).Vehicle.Number);
            Assert.Equal("A123BC", vehicles.VehicleAt(Day.AddHours(12.5)).Vehicle.Number);
            // A moment outside every period gives null, and so does calling the extension on a
            // null array.
            Assert.Null(vehicles.VehicleAt(Day.AddDays(5)));
            Assert.Null(((TA_VehicleUsed[])null).VehicleAt(Day));
        }
    }
}
