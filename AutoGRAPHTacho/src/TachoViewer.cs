/*
 * Declares a module for the host shell, described by its ModuleInfo attribute, that implements the
 * module, viewer and web-provider contracts without keeping any state. Each member either does
 * nothing or returns a fixed value: null, Guid.Empty, false, a failed validation result, or a
 * resource object with no controls. Calls therefore need no particular order and give the same
 * result every time.
 */
using System;
using System.Collections.Generic;

using AGInterfaces;

namespace AutoGRAPHTacho {
    [ModuleInfo("Tachograph data viewer", "Integration", "Displays data from cards & tachographs", false)]
    public class TachoViewer : IViewer, IAutoGRAPHModule, IWebProvider {
    #region IAutoGRAPHModule implementation
        /// <summary>
        /// Keeps no reference to the shell, so later calls never depend on initialization having
        /// run.
        /// </summary>
        void IAutoGRAPHModule.Initialize(IAutoGRAPHShell shellProvider) {
        }

        Tuple<string, string> IAutoGRAPHModule.RecommendedClassName(Type iType) {
            return null;
        }

        IAutoGRAPHSettings[] IAutoGRAPHModule.GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element) {
            return null;
        }

        SettingsValidateResult IAutoGRAPHModule.SettingsObjectValidate(object settingsObject, List<string> validatingLog) {
            // Validation reports false and hands back the same settings object it received.
            return new SettingsValidateResult(false, settingsObject);
        }

        void IAutoGRAPHModule.Close(IAutoGRAPHShell shellProvider) {
        }

        /// <summary>
        /// Returns null rather than an empty array, unlike GetResourceObjects below, so callers
        /// reading controls from here must handle null.
        /// </summary>
        ModuleControl[] IAutoGRAPHModule.GetModuleControls(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element, ModuleControlsFlags flags, object modComSettingsObject, object modIndSettingsObject, object grpComSettingsObject, object devComSettingsObject) {
            return null;
        }

        void IViewer.InvalidSources(IAutoGRAPHShell shellProvider, SourceChangeType changeType, Guid senderGuid) {
        }

        void IAutoGRAPHModule.FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element, PrevSettingsDelegates previousSettings, Guid senderGuid) {
        }

        void IAutoGRAPHModule.ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid) {
        }

        /// <summary>
        /// The ref settings objects are never assigned, so callers get back exactly the values they
        /// passed in.
        /// </summary>
        void IAutoGRAPHModule.ImportSettings(ElementType element, string fileType, Dictionary<string, string> dict, object modComSettingsObject, object modIndSettingsObject, ref object grpComSettingsObject, ref object grpIndSettingsObject, ref object devComSettingsObject, ref object devIndSettingsObject, int serialNo) {
        }
    #endregion

    #region IViewer
        void IViewer.SetCurrentEntry(IAutoGRAPHShell shellProvider, int fileID, DateTime udt, PositionType type, bool playerSync, bool canPassFrame, ReportTimeSpanAndType skipTSandType) {
        }

        /// <summary>
        /// Guid.Empty stands for no current group or device; the geofence query below answers the
        /// same way.
        /// </summary>
        Guid IViewer.GetCurrentGroupOrDevice(IAutoGRAPHShell shellProvider) {
            return Guid.Empty;
        }

        Guid IViewer.GetCurrentGroupOrGeoFence(IAutoGRAPHShell shellProvider) {
            return Guid.Empty;
        }
        #endregion

        #region IWebProvider
        /// <summary>
        /// Reports no settings support for any type and element pair.
        /// </summary>
        bool IWebProvider.IsSupportSettings(SettingsType type, ElementType element) {
            return false;
        }

        ModuleResourceObject IWebProvider.GetResourceObjects(SettingsType type, ElementType element) {
            // Wraps this instance with a zero-length control array, so a caller enumerating the
            // controls gets nothing rather than a null.
            return new ModuleResourceObject(this, new ModuleControl[0]);
        }

        /// <summary>
        /// No template is supplied, matching the false answer from IsSupportSettings.
        /// </summary>
        object IWebProvider.GetSettingsTemplate(SettingsType type, ElementType element) {
            return null;
        }
        #endregion
    }
}
