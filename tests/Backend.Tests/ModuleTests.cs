/*
 * Tests module code in-process, without the service: monitor rules detecting switches in a value
 * series, captions built for parameter values, and module settings. The settings tests cover
 * import, defaults, validation and the map palette's byte round trip. Tests that parse or format
 * numbers set Thread.CurrentCulture first, because the result depends on the thread's culture. The
 * IAutoGRAPHShell fake supplies stored settings only and throws from the calls these tests do not
 * expect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using AGInterfaces;
using AutoGRAPHMonitor;
using Xunit;

namespace Backend.Tests
{
    public class MonitorRuleTests
    {
        /// <summary>
        /// Builds a rule from the condition and values, then asks for switch points over values
        /// with timestamps one minute apart, a default Coordinates array and null for the other
        /// inputs.
        /// </summary>
        static SwitchPointInfo[] Switches(RuleType condition, object value1, Array values, object value2 = null,
            Dictionary<Guid, ElementItem> linked = null)
        {
            var rule = new RuleSetting { Condition = (int)condition, Value1 = value1, Value2 = value2 };
            var n = values.Length;
            return rule.GetSwitchIndexes(values, Enumerable.Range(0, n).Select(i => new DateTime(2026, 1, 1).AddMinutes(i)).ToArray(),
                new Coordinates[n], null, linked, null);
        }

        [Fact]
        public void ComparersFireOnTheEdgeOnly()
        {
            // 85→95 and 90→91 cross above 90; 95→100 stays above
            var more = Switches(RuleType.MoreThan, "90", new[] { 85, 95, 100, 90, 91 });
            Assert.Equal(new[] { 1, 4 }, more.Select(s => s.Index));
            Assert.Equal(90, more[1].ValuePrev);
            Assert.Equal(91, more[1].Value);
            Assert.Same(LocationAddr.Empty, more[0].Address);
            // 10 is not below 10, so the first crossing is 8 at index 2, and 5 stays below.
            Assert.Equal(new[] { 2 }, Switches(RuleType.LessThan, 10.0, new[] { 12.0, 10.0, 8.0, 5.0 }).Select(s => s.Index));
            // The string match ignores case: "a" to "B" switches at 1, "B" to "b" stays equal, and
            // "c" to "b" switches again at 4.
            Assert.Equal(new[] { 1, 4 }, Switches(RuleType.Equal, "b", new[] { "a", "B", "b", "c", "b" }).Select(s => s.Index));
            // The values first differ from 3 at index 2. The step from 4 to 5 stays unequal, so it
            // does not fire.
            Assert.Equal(new[] { 2 }, Switches(RuleType.NotEqual, 3L, new[] { 3L, 3L, 4L, 5L }).Select(s => s.Index));
            // Booleans compare with false below true, so each step from false to true fires.
            Assert.Equal(new[] { 1, 3 }, Switches(RuleType.MoreThan, false, new[] { false, true, false, true }).Select(s => s.Index));
            Assert.Equal(new[] { 1, 3 }, Switches(RuleType.LessThan, true, new[] { true, false, true, false }).Select(s => s.Index));
            // no comparer for strings under MoreThan
            Assert.Empty(Switches(RuleType.MoreThan, "b", new[] { "a", "c" }));
            // An empty series gives no switches.
            Assert.Empty(Switches(RuleType.MoreThan, 1, new int[0]));
        }

        [Fact]
        public void RangeConvertsTheUpperBoundAndUnknownConditionThrows()
        {
            // Range converts Value2 to the values' type, so "high" with ints throws. MoreThan
            // never reads Value2, so the same input works below.
            Assert.Throws<FormatException>(() => Switches(RuleType.Range, 10, new[] { 5, 15 }, "high"));
            Assert.Equal(new[] { 1 }, Switches(RuleType.MoreThan, 10, new[] { 5, 15 }, "high").Select(s => s.Index));
            // A condition number with no entry in the rule's lookup throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => Switches((RuleType)9, 10, new[] { 5, 15 }));
        }

        [Fact]
        public void GuidRulesFireOnEnteringTheLinkedGroup()
        {
            var group = new GroupOrElementInfo { GUID = Guid.NewGuid(), Name = "Drivers" };
            var a = new GroupOrElementInfo { GUID = Guid.NewGuid(), Name = "A", Parent = group };
            var b = new GroupOrElementInfo { GUID = Guid.NewGuid(), Name = "B", Parent = group };
            group.Children = new[] { a, b };
            var outside = Guid.NewGuid();
            var rule = new RuleSetting { Condition = (int)RuleType.Equal, Value1 = group.GUID };
            // The group expands to itself followed by its children, in that order.
            var linked = rule.GetLinkedElements(new Dictionary<Guid, ElementItem> { { group.GUID, new ElementItem(group) } });
            Assert.Equal(new[] { group.GUID, a.GUID, b.GUID }, linked.Keys);

            // The values come wrapped in Quadro, with the element id in q1.
            var values = new[] { outside, a.GUID, b.GUID, outside, b.GUID }.Select(g => new Quadro<Guid> { q1 = g }).ToArray();
            // Equal fires on entering the group: outside to a at 1, and outside to b at 4. The
            // step from a to b stays inside. NotEqual fires on leaving at 3.
            Assert.Equal(new[] { 1, 4 }, Switches(RuleType.Equal, group.GUID, values, null, linked).Select(s => s.Index));
            Assert.Equal(new[] { 3 }, Switches(RuleType.NotEqual, group.GUID, values, null, linked).Select(s => s.Index));
            // A Value1 that is not among the given elements links nothing.
            Assert.Empty(new RuleSetting { Value1 = Guid.NewGuid() }.GetLinkedElements(linked));
        }
    }

    public class MonitorValueCaptionTests
    {
        [Fact]
        public void CaptionsComeFromStatusesFormatsAndElements()
        {
            // Invariant culture makes "12.3" below use a period.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var container = new ElementItemContainer();
            var driver = new GroupOrElementInfo { GUID = Guid.NewGuid(), Name = "Ivanov" };
            container.Drivers.Add(driver.GUID, new ElementItem(driver));
            var ignition = new DevPrmInfo
            {
                returnType = ReturnType.Boolean,
                offStatusInfo = new[] { new StatusInfo { description = "Off" } },
                onStatusesInfo = new[] { new StatusInfo { description = "On", imageName = "key" } },
            };
            Assert.Equal("On", ignition.getValue(true, container).Caption);
            // For a Boolean parameter, the int 1 counts as on.
            Assert.Equal("key", ignition.getValue(1, container).ImageName);
            Assert.Equal("Off", ignition.getValue(false, container).Caption);
            // A null value gets the caption "NULL".
            Assert.Equal("NULL", ignition.getValue(null, container).Caption);
            var gear = new DevPrmInfo { returnType = ReturnType.Int, onStatusesInfo = ignition.onStatusesInfo };
            Assert.Equal("On", gear.getValue(1, container).Caption);
            // For an Int parameter, 1 takes the single on-status caption, while 5 falls back to
            // its number.
            Assert.Equal("5", gear.getValue(5, container).Caption);

            var speed = new DevPrmInfo { returnType = ReturnType.Double, format = "0.0", unit = "km/h" };
            // The "0.0" format rounds 12.34 to 12.3, and the unit follows after a space.
            Assert.Equal("12.3 km/h", speed.getValue(12.34, container).Caption);

            var drv = new DevPrmInfo { returnType = ReturnType.Driver, onStatusesDefined = StatusesDefinedType.SelectedDriverTags };
            // The driver id comes wrapped in Quadro and is found in container.Drivers by its GUID.
            var found = drv.getValue(new Quadro<Guid> { q1 = driver.GUID }, container);
            Assert.Equal("Ivanov", found.Caption);
            Assert.Equal(driver.GUID, found.ID);
            Assert.Equal("?", drv.getValue(Guid.NewGuid(), container).Caption);
            // An unknown driver gives "?", while Guid.Empty gives "-".
            Assert.Equal("-", drv.getValue(Guid.Empty, container).Caption);
        }
    }

    public class ModuleSettingsTests
    {
        /// <summary>
        /// A fake shell whose GetMySettings returns Stored. The other lookups return the control or
        /// null, or throw, so a test that reaches them fails.
        /// </summary>
        class Shell : IAutoGRAPHShell
        {
            public IAutoGRAPHSettings[] Stored;
            public object TranslateContainerControl(System.Windows.Forms.Control control) { return control; }
            public IAutoGRAPHSettings[] GetMySettings(SettingsType type, ElementType element, Guid guid, InheritType inherit) { return Stored; }
            public MainImageProps GetImageProps(ElementType element, Guid guid) { return null; }
            public GroupOrElementInfo[] GetElementNodes(ElementType element, Guid parent) { throw new NotSupportedException(); }
            public Dictionary<string, PropType> GetPropTypes(ElementType element, Guid guid, bool all) { throw new NotSupportedException(); }
            public SortedDictionary<string, object> GetPropValues(ElementType element, Guid guid, bool all) { throw new NotSupportedException(); }
            public void GetProps(ElementType element, Guid guid, bool all, RegistryProperty[] props, DateTime dt) { throw new NotSupportedException(); }
            public SharedTripInfo[] TripsSelector_GetReportInfo(Guid selector, Guid device, object filter, bool byTrips, DataArrays dataArrays, SourceInfo source,
                ReportTimeSpan span, bool addMoving, bool[] all, Func<Guid, ReportTimeSpan> getSpan, ImagesSize a, ImagesSize b) { throw new NotSupportedException(); }
            public OnlineInfo Viewer_GetReportInfo(Guid viewer, Guid device, SourceType source, object filter, DataArrays dataArrays, bool byTrips,
                ReportTimeSpan span, ImagesSize a, ImagesSize b, GeoFenceArrays geoFences) { throw new NotSupportedException(); }
        }

        static IAutoGRAPHModule Module(string typeName, Type sample)
        {
            // The module type is looked up by name in the assembly of a sample type. Passing true
            // lets Activator use a non-public constructor.
            return (IAutoGRAPHModule)Activator.CreateInstance(sample.Assembly.GetType(typeName), true);
        }

        [Fact]
        public void FieldsProcessingImportsGroupUnits()
        {
            // a culture whose decimal separator is a comma
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            // Under de-DE, culture-bound parsing would read "6.5" as 65, so the assertions below
            // check that the import does not parse with the current culture.
            IAutoGRAPHModule module = new AutoGRAPHFieldsProcessing.FieldsProcessingModule();
            object grpCom = null, grpInd = null, elmCom = null, elmInd = null;
            var dict = new Dictionary<string, string> { { "unit1", "Disc;6.5;0.2;S1" }, { "name", "x" } };
            module.ImportSettings(ElementType.Device, "ini", dict, null, null, ref grpCom, ref grpInd, ref elmCom, ref elmInd, 1);
            // Importing for a device leaves the group settings untouched.
            Assert.Null(grpCom);
            module.ImportSettings(ElementType.Group, "ini", dict, null, null, ref grpCom, ref grpInd, ref elmCom, ref elmInd, 1);
            // The "unit1" key gives a single unit, and the "name" key adds none.
            var unit = ((AutoGRAPHFieldsProcessing.GrpComSettings)((IAutoGRAPHSettings[])grpCom)[0]).Units.Single();
            Assert.Equal("Disc", unit.Name);
            Assert.Equal(6.5, unit.Width);
            Assert.Equal(0.2, unit.Offset);
            Assert.Equal("S1", unit.Sensor);
            // A unit line with too few semicolon-separated fields throws instead of being skipped.
            Assert.Throws<IndexOutOfRangeException>(() => module.ImportSettings(ElementType.Group, "ini",
                new Dictionary<string, string> { { "unit2", "Disc;6.5" } }, null, null, ref grpCom, ref grpInd, ref elmCom, ref elmInd, 1));
            // Puts the culture back, so later tests on this thread see invariant formatting.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void PropertyCardSettingsFollowTheStoredCard()
        {
            var card = Module("AutoGRAPHPropertyCard.PropertyCard", typeof(AutoGRAPHPropertyCard.PropertyControls));
            Func<IAutoGRAPHSettings[], ElementType> applyTo = r => ((AutoGRAPHPropertyCard.PropertyControls)r.Single()).ApplyTo;
            // With no shell, Graphic settings for a Driver give a card that applies to Device,
            // while a Geofence gets its own kind. View settings give null.
            Assert.Equal(ElementType.Device, applyTo(card.GetSettingsObject(null, SettingsType.Graphic, ElementType.Driver)));
            Assert.Equal(ElementType.Geofence, applyTo(card.GetSettingsObject(null, SettingsType.Graphic, ElementType.Geofence)));
            Assert.Null(card.GetSettingsObject(null, SettingsType.View, ElementType.Device));

            var shell = new Shell { Stored = new IAutoGRAPHSettings[] { new AutoGRAPHPropertyCard.PropertyControls { ApplyTo = ElementType.Geofence } } };
            // Stored settings that apply to the requested kind come back as the very same array,
            // and a different kind gives null.
            Assert.Same(shell.Stored, card.GetSettingsObject(shell, SettingsType.Graphic, ElementType.Geofence));
            Assert.Null(card.GetSettingsObject(shell, SettingsType.Graphic, ElementType.Device));
            // nothing stored: a default card, which applies to the first element kind
            shell.Stored = null;
            Assert.Equal(ElementType.Device, applyTo(card.GetSettingsObject(shell, SettingsType.Graphic, ElementType.Device)));
            // Even with no stored settings, Task gets no card.
            Assert.Null(card.GetSettingsObject(shell, SettingsType.Graphic, ElementType.Task));
        }

        [Fact]
        public void ValidationWrapsTheModulesOwnSettings()
        {
            IAutoGRAPHModule monitor = new MonitorModule();
            var settings = new ElmIndSettings();
            var result = monitor.SettingsObjectValidate(settings, new List<string>());
            // The module's own settings type validates, and comes back wrapped in a one-element
            // array.
            Assert.True(result.IsValid);
            Assert.Same(settings, ((IAutoGRAPHSettings[])result.SettingsObject).Single());
            var other = monitor.SettingsObjectValidate("x", new List<string>());
            Assert.False(other.IsValid);
            // An object of another type fails, and it is returned unchanged.
            Assert.Equal("x", other.SettingsObject);
        }

        [Fact]
        public void MapsPaletteRoundTripsThroughBytes()
        {
            var palette = new AutoGRAPHMaps.AllPaletteVectorMaps
            {
                paletteVMPolyline = new[] { new AutoGRAPHMaps.classPaletteVectorMaps { oColor = 0x112233, oWidth = 3, oTypeLine = System.Drawing.Drawing2D.DashStyle.Dash, sType = "road" } },
            };
            var bytes = AutoGRAPHMaps.AllPaletteVectorMaps.SerializeObject(palette);
            var back = AutoGRAPHMaps.AllPaletteVectorMaps.DeserializeObject(bytes);
            var line = back.paletteVMPolyline.Single();
            Assert.Equal(0x112233, line.oColor);
            Assert.Equal(System.Drawing.Drawing2D.DashStyle.Dash, line.oTypeLine);
            // oType was never set, so it stays null after the round trip.
            Assert.Null(line.oType);
            // An unset polygon list comes back empty, not null.
            Assert.Empty(back.paletteVMPolygone);
            // Unreadable bytes and null both give empty lists rather than throwing.
            Assert.Empty(AutoGRAPHMaps.AllPaletteVectorMaps.DeserializeObject(new byte[] { 1, 2, 3 }).paletteVMPolyline);
            Assert.Empty(AutoGRAPHMaps.AllPaletteVectorMaps.DeserializeObject(null).paletteVMPointers);
        }
    }
}
