/*
 * Registers the maps viewer as a module and answers the host's queries with fixed values. It maps
 * settings requests to new instances of the four settings classes, reports which settings it
 * supports and names three selector and player interfaces; every other member returns an empty
 * array, Guid.Empty or null, or does nothing. No state is kept between calls, so the methods can
 * be called in any order, and each settings request builds a fresh object.
 */
using System;
using System.Collections.Generic;
using AGInterfaces;
using System.Drawing.Drawing2D;

namespace AutoGRAPHMaps
{
    [ModuleInfo("Maps viewer", "Basic", "", false)]
    public class MapsViewer : IViewer, IAutoGRAPHModule, IWebProvider
    {
        void IAutoGRAPHModule.Initialize(IAutoGRAPHShell shellProvider)
        {

        }

        #region IAutoGRAPHModule

        /// <summary>
        /// Returns an empty first string and a display name only for the device selector, trips
        /// selector and viewers player interfaces; any other type, including null, falls through to
        /// null.
        /// </summary>
        Tuple<String, String> IAutoGRAPHModule.RecommendedClassName(Type iType)
        {

            if (iType == typeof(IDeviceSelector))
            {
                return new Tuple<string, string>(String.Empty, "Device selector");
            }

            if (iType == typeof(ITripsSelector))
            {
                return new Tuple<string, string>(String.Empty, "Trips selector");
            }


            if (iType == typeof(IViewersPlayer))
            {
                return new Tuple<string, string>(String.Empty, "Viewers player");
            }
            return null;
        }

        /// <summary>
        /// Picks the settings class by type and element: View gives setModulMap for any element,
        /// Module and ModInd give their class only for Group, and GroupObject only for Device;
        /// every other pairing gives null. For example, Module with Device returns null, while
        /// GroupObject with Device returns a one-element array holding a new setModuleMapsDevice.
        /// </summary>
        IAutoGRAPHSettings[] IAutoGRAPHModule.GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element)
        {
            switch (type)
            {
                case SettingsType.View:
                    return new IAutoGRAPHSettings[] { new setModulMap() };
                case SettingsType.Module:
                    switch (element)
                    {
                        case ElementType.Group:
                            return new IAutoGRAPHSettings[] { new setModuleCommon() };
                        default:
                            return null;
                    }
                case SettingsType.ModInd:
                    switch (element)
                    {
                        case ElementType.Group:
                            return new IAutoGRAPHSettings[] { new setModuleIndividual() };
                        default:
                            return null;
                    }

                case SettingsType.GroupObject:
                    switch (element)
                    {
                        case ElementType.Device:

                            return new IAutoGRAPHSettings[] { new setModuleMapsDevice() };
                        default:
                            return null;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Always returns a new empty array, so callers get no controls but never null.
        /// </summary>
        ModuleControl[] IAutoGRAPHModule.GetModuleControls(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element, ModuleControlsFlags flags, object modComSettingsObject, object modIndSettingsObject, object grpComSettingsObject, object elmComSettingsObject)
        {
            return new ModuleControl[0];
        }

        #endregion IAutoGRAPHModule

        #region IWebProvider

        /// <summary>
        /// Reports GroupObject (filter settings) as unsupported, even though GetSettingsObject still returns an
        /// object for it.
        /// </summary>
        bool IWebProvider.IsSupportSettings(SettingsType type, ElementType element)
        {
            switch (type)
            {
                case SettingsType.View:
                    return true;
                case SettingsType.Module:
                case SettingsType.ModInd:
                    return (element == ElementType.Group);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns a resource object that refers to this instance with an empty control array.
        /// </summary>
        ModuleResourceObject IWebProvider.GetResourceObjects(SettingsType type, ElementType element)
        {
            return new ModuleResourceObject(this, new ModuleControl[0]);
        }

        /// <summary>
        /// Every branch returns null, so no settings template is offered for any type.
        /// </summary>
        object IWebProvider.GetSettingsTemplate(SettingsType type, ElementType element)
        {
            switch (type)
            {
                case SettingsType.Module:
                    return null;
                case SettingsType.ModInd:
                    return null;
                case SettingsType.GroupObject:
                    return null;
                default:
                    return null;
            }
        }

        #endregion IWebProvider

        #region Handlers (see details in IAutoGRAPHModule section)

        /// <summary>
        /// Reports the object as not valid (false) and hands back the same object unchanged,
        /// without reading it or writing to validatingLog.
        /// </summary>
        SettingsValidateResult IAutoGRAPHModule.SettingsObjectValidate(Object settingsObject, List<string> validatingLog)
        {
            return new SettingsValidateResult(false, settingsObject);
        }

        void IAutoGRAPHModule.FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element, PrevSettingsDelegates getPrevSettings, Guid senderGuid)
        {
        }

        void IAutoGRAPHModule.ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid)
        {
        }

        void IAutoGRAPHModule.ImportSettings(ElementType element, String fileType,
            Dictionary<string, string> dict, object modComSettingsObject, object modIndSettingsObject, ref object grpComSettingsObject, ref object grpIndSettingsObject, ref object elmComSettingsObject, ref object elmIndSettingsObject, int serialNo)
        {
        }

        #endregion Handlers
        #region IViewer

        /// <summary>
        /// No current selection is stored in this class, so both Guid queries return Guid.Empty.
        /// </summary>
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

        Guid IViewer.GetCurrentGroupOrDevice(IAutoGRAPHShell shellProvider)
        {
            return Guid.Empty;
        }
        #endregion IViewer

        void IAutoGRAPHModule.Close(IAutoGRAPHShell shellProvider)
        {
        }
    }

}
