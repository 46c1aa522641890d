/*
 * Supplies a host shell with a KPI chart viewer module by implementing two shell interfaces, most
 * of whose members do nothing or return null or Guid.Empty. The only settings it creates or
 * accepts are view settings. GetSettingsObject returns a one-element array holding a ViewSettings
 * whose ActiveParams starts empty. SettingsObjectValidate wraps a single ViewSettings into that
 * same array shape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using AGInterfaces;


namespace AutoGRAPHKPI
{
    //------------------------------------------------------------------------------
    [ModuleInfo("KPI charts", "Basic", "Displays KPI charts", false)]
    public class ChartsViewer : IViewer, IAutoGRAPHModule
    {

        //--------------------------------------------------------------------------
        void IAutoGRAPHModule.Initialize(IAutoGRAPHShell shellProvider) {
        }
        //--------------------------------------------------------------------------
        Tuple<string, string> IAutoGRAPHModule.RecommendedClassName(Type iType) {
            // Each of the three recognised interface types maps to a tuple with an empty first
            // item and a display label as the second item.
            if (iType == typeof(IDeviceSelector))
                return new Tuple<string, string>(string.Empty, "Device selector");
            if (iType == typeof(ITripsSelector))
                return new Tuple<string, string>(string.Empty, "Trips selector");
            if (iType == typeof(IViewersPlayer))
                return new Tuple<string, string>(string.Empty, "Viewers player");
            // Any other type, including null, falls through to null, so callers must handle a
            // missing recommendation.
            return null;
        }
        //--------------------------------------------------------------------------
        IAutoGRAPHSettings[] IAutoGRAPHModule.GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element) {
            switch (type) {
                case SettingsType.View:
                    // ActiveParams starts as an empty map rather than null, so a new view setting
                    // can take entries without allocating the dictionary first.
                    return new IAutoGRAPHSettings[] { new ViewSettings() { ActiveParams = new Dictionary<Guid, Dictionary<string, string[]>>() } };
                case SettingsType.Module:
                    // Only view settings exist, so module-level and any other settings type yield
                    // null instead of an array.
                    return null;
                default:
                    return null;
            }
        }
        //--------------------------------------------------------------------------
        SettingsValidateResult IAutoGRAPHModule.SettingsObjectValidate(object settingsObject, List<string> validatingLog) {
            // isType stays false unless the input is a ViewSettings, and it becomes the validity
            // flag of the result.
            bool isType = false;
            if (settingsObject is ViewSettings) {
                // The single settings object is replaced by a one-element array, matching the
                // shape GetSettingsObject returns. For example, a ViewSettings instance yields
                // (true, [that instance]), while a string yields (false, the same string).
                settingsObject = new IAutoGRAPHSettings[] { (ViewSettings)settingsObject };
                isType = true;
            }
            // A rejected object is passed back unchanged alongside false.
            return new SettingsValidateResult(isType, settingsObject);
        }
        //--------------------------------------------------------------------------
        void IAutoGRAPHModule.Close(IAutoGRAPHShell shellProvider) {
        }
        //--------------------------------------------------------------------------
        ModuleControl[] IAutoGRAPHModule.GetModuleControls(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element,
            ModuleControlsFlags flags, object modComSettingsObject, object modIndSettingsObject,
            object grpComSettingsObject, object devComSettingsObject) {
            // No module controls are offered for any settings type, element or flag combination.
            return null;
        }
        //--------------------------------------------------------------------------
        void IAutoGRAPHModule.FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element,
            PrevSettingsDelegates previousSettings, Guid senderGuid) {
        }
        //--------------------------------------------------------------------------
        void IAutoGRAPHModule.ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid) {
        }
        //--------------------------------------------------------------------------
        void IAutoGRAPHModule.ImportSettings(ElementType element, string fileType, Dictionary<string, string> dict,
            object modComSettingsObject, object modIndSettingsObject, ref object grpComSettingsObject, ref object grpIndSettingsObject,
            ref object devComSettingsObject, ref object devIndSettingsObject, int serialNo) { 
        }
        //--------------------------------------------------------------------------
        void IViewer.InvalidSources(IAutoGRAPHShell shellProvider, SourceChangeType changeType, Guid senderGuid) {
        }
        //--------------------------------------------------------------------------
        void IViewer.SetCurrentEntry(IAutoGRAPHShell shellProvider, int fileID, DateTime udt, PositionType type, 
            bool playerSync, bool canPassFrame, ReportTimeSpanAndType skipTSandType) {
        }
        //--------------------------------------------------------------------------
        Guid IViewer.GetCurrentGroupOrDevice(IAutoGRAPHShell shellProvider) {
            // Guid.Empty is returned whatever the shell state, so no current group or device is
            // ever reported.
            return Guid.Empty;
        }
        //--------------------------------------------------------------------------
        Guid IViewer.GetCurrentGroupOrGeoFence(IAutoGRAPHShell shellProvider) {
            // Likewise, no current group or geofence is ever reported.
            return Guid.Empty;
        }
    }

    //------------------------------------------------------------------------------
    public class ViewSettings : IAutoGRAPHSettings {
        /// <summary>
        /// A public field rather than a property, keyed by Guid, with an inner map from string keys
        /// to string arrays; it is null unless set, as GetSettingsObject does.
        /// </summary>
        public Dictionary<Guid, Dictionary<string, string[]>> ActiveParams;

        public string[] Descriptions {
            get {
                // No descriptions are provided, so readers of this property must accept null.
                return null;
            }
        }

        public Image Image {
            get {
                // No image is provided either, so this property also returns null.
                return null;
            }
        }
    }

}
