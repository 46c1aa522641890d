/*
 * Plugs the charts viewer into the AutoGRAPH shell as a module, viewer and web provider. On the
 * settings side it creates a default ChartViewerSettings for module-level requests and says which
 * kinds of web settings it supports. Validation puts a single ChartViewerSettings into an array of
 * the same shape that GetSettingsObject returns. Most shell callbacks here are empty bodies. The
 * viewer queries return Guid.Empty.
 */
using System;
using System.Collections.Generic;
using AGInterfaces;

namespace AutoGRAPHCharts
{
    [ModuleInfo("Charts viewer", "Basic", "Displays charts for the selected trip", false)]
    public class ChartsViewer : IViewer, IAutoGRAPHModule, IWebProvider
    {
        private bool lastUpdateByComputeInfo = false;

        void IAutoGRAPHModule.Initialize(IAutoGRAPHShell shellProvider)
        {

        }

        /// <summary>
        /// Maps each of three shell interface types to a display name, with an empty string as the
        /// first item. Any other type gets null.
        /// </summary>
        Tuple<string, string> IAutoGRAPHModule.RecommendedClassName(Type iType)
        {
            if (iType == typeof(IDeviceSelector))
                return new Tuple<string, string>(string.Empty, "Device selector");
            if (iType == typeof(ITripsSelector))
                return new Tuple<string, string>(string.Empty, "Trips selector");
            if (iType == typeof(IViewersPlayer))
                return new Tuple<string, string>(string.Empty, "Viewers player");
            return null;
        }

        IAutoGRAPHSettings[] IAutoGRAPHModule.GetSettingsObject(IAutoGRAPHShell baseShellProvider,
            SettingsType type, ElementType element)
        {
            // Only SettingsType.Module gets a settings object. It is a new instance on each call,
            // so it holds the constructor defaults. Every other settings type gets null.
            switch (type)
            {
                case SettingsType.Module:
                    return new IAutoGRAPHSettings[] { new ChartViewerSettings() };
                default:
                    return null;
            }
        }

        bool IWebProvider.IsSupportSettings(SettingsType type, ElementType element)
        {
            // True for every Module request, whatever the element. For GrpCom it is true only when
            // the element is Group, so GrpCom with a Device element gives false.
            return (type == SettingsType.Module ||
                (type == SettingsType.GrpCom && element == ElementType.Group));
        }

        ModuleResourceObject IWebProvider.GetResourceObjects(SettingsType type, ElementType element)
        {
            // Returns an empty control array, not null, together with this module as the owner.
            return new ModuleResourceObject(this, new ModuleControl[0]);
        }

        object IWebProvider.GetSettingsTemplate(SettingsType type, ElementType element)
        {
            return null;
        }

        SettingsValidateResult IAutoGRAPHModule.SettingsObjectValidate(object settingsObject, List<string> validatingLog)
        {
            bool isChanged = false;

            // Example: a bare ChartViewerSettings becomes a one-element IAutoGRAPHSettings array,
            // and isChanged tells the caller to store the replaced object. Anything else,
            // including null or an array that is already wrapped, is passed back unchanged with
            // isChanged false.
            if (settingsObject is ChartViewerSettings)
            {
                settingsObject = new IAutoGRAPHSettings[] { (ChartViewerSettings)settingsObject };
                isChanged = true;
            }

            return new SettingsValidateResult(isChanged, settingsObject);
        }

        void IAutoGRAPHModule.Close(IAutoGRAPHShell shellProvider)
        {

        }

        ModuleControl[] IAutoGRAPHModule.GetModuleControls(IAutoGRAPHShell baseShellProvider,
            SettingsType type, ElementType element, ModuleControlsFlags flags,
            object modComSettingsObject, object modIndSettingsObject, object grpComSettingsObject, object devComSettingsObject)
        {
            return null;
        }

        void IAutoGRAPHModule.FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element,
            PrevSettingsDelegates prevSettings, Guid senderGuid)
        {

        }

        void IAutoGRAPHModule.ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid)
        {

        }

        void IAutoGRAPHModule.ImportSettings(ElementType element, string fileType, Dictionary<string, string> dict,
            object modComSettingsObject, object modIndSettingsObject, ref object grpComSettingsObject, ref object grpIndSettingsObject,
            ref object devComSettingsObject, ref object devIndSettingsObject, int serialNo)
        {

        }

        void IViewer.InvalidSources(IAutoGRAPHShell shellProvider, SourceChangeType changeType, Guid senderGuid)
        {

        }

        void IViewer.SetCurrentEntry(IAutoGRAPHShell shellProvider, int fileID, DateTime udt, PositionType type, bool playerSync, bool canPassFrame, ReportTimeSpanAndType skipTSandType)
        {

        }

        /// <summary>
        /// The viewer reports no current group or device, and returns Guid.Empty.
        /// </summary>
        Guid IViewer.GetCurrentGroupOrDevice(IAutoGRAPHShell shellProvider)
        {
            return Guid.Empty;
        }

        /// <summary>
        /// The same holds for groups and geofences: Guid.Empty is returned.
        /// </summary>
        Guid IViewer.GetCurrentGroupOrGeoFence(IAutoGRAPHShell shellProvider)
        {
            return Guid.Empty;
        }
    }
}
