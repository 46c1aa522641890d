/*
 * Connects the fields processing features to the host shell through several module interfaces.
 * Initialize stores the shell, and GetResourceObjects later uses it to build settings sheets, so
 * Initialize must run first. There are three kinds of settings: view, per-device and per-group.
 * Each is created as a one-element array, and SettingsObjectValidate recognises each one again.
 * ImportSettings fills the group kind from imported key/value text. The viewer, bar, control and
 * fields processing members return fixed empty values or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AGInterfaces;

namespace AutoGRAPHFieldsProcessing
{
    [ModuleInfo("Fields processing module", "Basic", "Fields processing", false)]
    public class FieldsProcessingModule : IViewer, IAutoGRAPHModule, IFieldsProcessing, IWebProvider, IBarItems
    {
        private IAutoGRAPHShell _shellProvider;
        private ModIndSettings  _moduleSettings;
        private AGBarButton     squareComputingButton;

        void IAutoGRAPHModule.Initialize(IAutoGRAPHShell shellProvider)
        {
            _shellProvider = shellProvider;
        }

        Tuple<string, string> IAutoGRAPHModule.RecommendedClassName(Type iType)
        {
            return null;
        }

        /// <summary>
        /// Picks the settings kind from the type and element. View is returned for any element,
        /// ModInd only for a Device, and GrpCom only for a Group. Every other pair, such as ModInd
        /// with a Group, falls through to null.
        /// </summary>
        IAutoGRAPHSettings[] IAutoGRAPHModule.GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element)
        {
            switch (type)
            {
                case SettingsType.View:
                    return new IAutoGRAPHSettings[] { new ViewSettings() };
                case SettingsType.ModInd:
                    if (element == ElementType.Device)
                        return new IAutoGRAPHSettings[] { new ModIndSettings() };
                    break;
                case SettingsType.GrpCom:
                    if (element == ElementType.Group)
                        return new IAutoGRAPHSettings[] { new GrpComSettings() };
                    break;
            }

            return null;
        }

        bool IWebProvider.IsSupportSettings(SettingsType type, ElementType element)
        {
            // && binds tighter than ||, so this is true for View with any element, or for ModInd
            // with a Device. It returns false for GrpCom in every case.
            return type == SettingsType.View || type == SettingsType.ModInd && element == ElementType.Device;
        }

        /// <summary>
        /// Builds the sheet for a Group (GrpCom) or a Device (ModInd) and passes it through the
        /// shell's translation, so _shellProvider must already be set. All other pairs return null.
        /// Because of the as-cast, the array holds null if the translated control is not a
        /// ModuleControl.
        /// </summary>
        ModuleResourceObject IWebProvider.GetResourceObjects(SettingsType type, ElementType element)
        {
            switch (type)
            {
                case SettingsType.GrpCom:
                    if (element == ElementType.Group)
                        return new ModuleResourceObject(this, new[]
                        {
                            _shellProvider.TranslateContainerControl(new FieldsProcessingGrpComOptSheet()) as ModuleControl
                        });
                    break;
                case SettingsType.ModInd:
                    if (element == ElementType.Device)
                        return new ModuleResourceObject(this, new[]
                        {
                            _shellProvider.TranslateContainerControl(new FieldsProcessingModIndOptSheet()) as ModuleControl
                        });
                    break;
            }

            return null;
        }

        object IWebProvider.GetSettingsTemplate(SettingsType type, ElementType element)
        {
            return null;
        }

        /// <summary>
        /// Contributes no toolbar items. GetModuleControls below likewise contributes no module
        /// controls.
        /// </summary>
        AGBarItem[] IBarItems.GetModuleBarItems(IAutoGRAPHShell baseShellProvider, ModuleControlsFlags flags, int maxGroupIndex)
        {
            return null;
        }

        ModuleControl[] IAutoGRAPHModule.GetModuleControls(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element, ModuleControlsFlags flags, object modComSettingsObject, object modIndSettingsObject, object grpComSettingsObject, object elmComSettingsObject)
        {
            return null;
        }

        /// <summary>
        /// Wraps a recognised settings object in a one-element array, the same shape
        /// GetSettingsObject produces, and reports success. Anything else, including an array that
        /// is already wrapped, comes back unchanged with false.
        /// </summary>
        SettingsValidateResult IAutoGRAPHModule.SettingsObjectValidate(object settingsObject, List<string> validatingLog)
        {
            bool result = false;

            if (settingsObject is ViewSettings)
            {
                settingsObject = new IAutoGRAPHSettings[] {(ViewSettings) (settingsObject)};
                result = true;
            }
            // After a match the variable holds an array, so the later type checks fail and an
            // object is never wrapped twice.
            if (settingsObject is ModIndSettings)
            {
                settingsObject = new IAutoGRAPHSettings[] { (ModIndSettings)(settingsObject) };
                result = true;
            }
            if (settingsObject is GrpComSettings)
            {
                settingsObject = new IAutoGRAPHSettings[] { (GrpComSettings)(settingsObject) };
                result = true;
            }

            return new SettingsValidateResult(result, settingsObject);
        }

        void IAutoGRAPHModule.FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element, PrevSettingsDelegates previousSettings, Guid senderGuid)
        {
        }

        void IAutoGRAPHModule.ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid)
        {
        }

        void IAutoGRAPHModule.ImportSettings(ElementType element, string fileType, Dictionary<string, string> dict, object modComSettingsObject, object modIndSettingsObject, ref object grpComSettingsObject, ref object grpIndSettingsObject, ref object elmComSettingsObject, ref object elmIndSettingsObject, int serialNo)
        {
            // Only group imports are handled; for a Device or any other element the settings are
            // left untouched.
            if(element != ElementType.Group)
                return;
            var units = new List<Unit>();
            // Every entry whose key starts with "unit" becomes one Unit, in the dictionary's
            // enumeration order. All other keys are ignored.
            foreach (var item in dict)
                if (item.Key.StartsWith("unit"))
                {
                    // The value needs at least four semicolon-separated fields, or the indexing
                    // throws. For example, "Seeder;6.5;0.2;S1" gives Name Seeder, Width 6.5,
                    // Offset 0.2 and Sensor S1. The invariant culture makes the dot the decimal
                    // separator whatever the machine's locale is.
                    var fields = item.Value.Split(';');
                    units.Add(new Unit
                    {
                        Name = fields[0],
                        Width = Double.Parse(fields[1], CultureInfo.InvariantCulture),
                        Offset = Double.Parse(fields[2], CultureInfo.InvariantCulture),
                        Sensor = fields[3]
                    });
                }
            // With no existing group settings, a new one-element array is created. Otherwise the
            // object must be an IAutoGRAPHSettings array whose first item is a GrpComSettings, or
            // the casts throw.
            if (grpComSettingsObject == null)
                grpComSettingsObject = new IAutoGRAPHSettings[] { new GrpComSettings() };
            var settings = (GrpComSettings)((IAutoGRAPHSettings[])grpComSettingsObject)[0];
            // Replaces any stored units instead of merging with them. An import with no "unit"
            // keys leaves an empty array.
            settings.Units = units.ToArray();
        }

        void IAutoGRAPHModule.Close(IAutoGRAPHShell shellProvider)
        {
        }

        /// <summary>
        /// The viewer members report no current group, device or geofence and ignore source,
        /// position and entry updates.
        /// </summary>
        Guid IViewer.GetCurrentGroupOrDevice(IAutoGRAPHShell shellProvider)
        {
            return Guid.Empty;
        }

        Guid IViewer.GetCurrentGroupOrGeoFence(IAutoGRAPHShell shellProvider)
        {
            return Guid.Empty;
        }

        void IViewer.InvalidSources(IAutoGRAPHShell shellProvider, SourceChangeType changeType, Guid senderGuid)
        {
        }

        void IViewer.SetCurrentEntry(IAutoGRAPHShell shellProvider, int fileID, DateTime udt, PositionType type, bool playerSync, bool canPassUpdates, ReportTimeSpanAndType skipTSandType)
        {
        }

        /// <summary>
        /// The fields processing members return fixed values: the preview is null, the area is
        /// SquareInfo.Empty and GetUnits returns an empty array. SetUnits discards its input.
        /// </summary>
        public Bitmap DrawTrackPreview(Point[] points, List<Unit> unitList, int width, int height, int unitIndex,
            uint penMask)
        {
            return null;
        }

        public SquareInfo CalculateSquare(TrackPoint[] trackPoints, Guid gfGuid, CancellationPending cancellationPending)
        {
            return SquareInfo.Empty;
        }

        public Unit[] GetUnits(Guid uid)
        {
            return new Unit[0];
        }

        public void SetUnits(Guid guid, Unit[] units)
        {

        }
    }
}
