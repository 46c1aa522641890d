/*
 * Declares the stages viewer module and the settings it hands out. The module's lifecycle and
 * change methods have empty bodies, and it offers no controls, so all it does is settings. For
 * SettingsType.ModInd it hands out one ModIndSettings with an empty tab list. In validation it
 * accepts an object only when it is a ModIndSettings, which it returns wrapped in a one-element
 * array.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using AGInterfaces;

namespace AutoGRAPHShell.Modules.StagesViewer
{
    /// <summary>
    /// Which elements a stage is listed for: none, groups only, or all.
    /// </summary>
    public enum ParametersFilter { NONE, OnlyGroups, All }

    /// <summary>
    /// A stage tab: the parameter it filters by, its caption and image.
    /// </summary>
    public class ParamTabStages
    {
        public string filterName { get; set; }
        public string caption { get; set; }
        public string imageName { get; set; }
        public ParametersFilter filter { get; set; }
    }

    /// <summary>
    /// The object handed out for SettingsType.ModInd. Descriptions and Image are implemented
    /// explicitly, so they are seen only through IAutoGRAPHSettings.
    /// </summary>
    public class ModIndSettings : IAutoGRAPHSettings
    {
        /// <summary>
        /// GetSettingsObject sets this to an empty list rather than null.
        /// </summary>
        public List<ParamTabStages> listParamTabStages { get; set; }
        string[] IAutoGRAPHSettings.Descriptions { get { return new[] { "Properties|Stages" }; } }
        Image IAutoGRAPHSettings.Image { get { return null; } }
    }

    /// <summary>
    /// The module that lists the stages of the devices.
    /// </summary>
    [ModuleInfo("Stages viewer", "Basic", "Stages of the devices", false, TypeName = "com.garsatia.UniversalModuleHandler", Type = ModuleType.HANDLER)]
    public class StagesViewerModule : IAutoGRAPHModule
    {
        void IAutoGRAPHModule.Initialize(IAutoGRAPHShell shellProvider) { }
        Tuple<string, string> IAutoGRAPHModule.RecommendedClassName(Type iType) { return null; }

        IAutoGRAPHSettings[] IAutoGRAPHModule.GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element)
        {
            // Any other type gives null rather than an empty array. The element is not consulted,
            // so every element type gets the same default.
            return type == SettingsType.ModInd ? new IAutoGRAPHSettings[] { new ModIndSettings { listParamTabStages = new List<ParamTabStages>() } } : null;
        }

        SettingsValidateResult IAutoGRAPHModule.SettingsObjectValidate(object settingsObject, List<string> validatingLog)
        {
            // A null or non-ModIndSettings object fails and is returned as given. Nothing is ever
            // written to validatingLog.
            var s = settingsObject as ModIndSettings;
            return s == null ? new SettingsValidateResult(false, settingsObject) : new SettingsValidateResult(true, new IAutoGRAPHSettings[] { s });
        }

        void IAutoGRAPHModule.Close(IAutoGRAPHShell shellProvider) { }
        /// <summary>
        /// No controls of any kind: null for every type, element and flag.
        /// </summary>
        ModuleControl[] IAutoGRAPHModule.GetModuleControls(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element, ModuleControlsFlags flags,
            object modComSettingsObject, object modIndSettingsObject, object grpComSettingsObject, object devComSettingsObject) { return null; }
        void IAutoGRAPHModule.FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element, PrevSettingsDelegates previousSettings, Guid senderGuid) { }
        void IAutoGRAPHModule.ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid) { }
        void IAutoGRAPHModule.ImportSettings(ElementType element, string fileType, Dictionary<string, string> dict, object modComSettingsObject, object modIndSettingsObject,
            ref object grpComSettingsObject, ref object grpIndSettingsObject, ref object devComSettingsObject, ref object devIndSettingsObject, int serialNo) { }
    }
}
