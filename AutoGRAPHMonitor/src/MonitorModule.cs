/*
 * Acts as a module entry point for the host shell, exposing the viewer, module and web-provider
 * interfaces. Nearly every member is empty or returns null or Guid.Empty. The working parts are
 * GetSettingsObject, which builds default settings objects, including message templates whose
 * placeholders are filled in later, and SettingsObjectValidate, which wraps accepted settings in
 * an array. The class keeps no state beyond the template strings, so calls can come in any order.
 */
using System;
using System.Collections.Generic;
namespace AutoGRAPHMonitor
{
    using AGInterfaces;
    using System.Xml.Serialization;

    [ModuleInfo("Monitor", "Basic", "none", false)]
    public sealed class MonitorModule : IViewer, IAutoGRAPHModule, IWebProvider
    {
		/// <summary>
		/// Nothing is stored from the shell, so later calls get the shell again as a parameter
		/// instead of relying on this one.
		/// </summary>
		void IAutoGRAPHModule.Initialize(IAutoGRAPHShell shellProvider)
		{}

		Tuple<String, String> IAutoGRAPHModule.RecommendedClassName(Type iType)
		{
			// No type gets a recommended class name.
			return null;
		}

		/// <summary>
		/// Supplies empty per-device rule settings, and for the group interface the default
		/// templates. Every other combination gives null.
		/// </summary>
		IAutoGRAPHSettings[] IAutoGRAPHModule.GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element)
		{
			switch (type)
			{
				case SettingsType.GroupObject:
					// Rules starts as an empty list rather than null, so new device settings can
					// have rules appended straight away.
					if (element == ElementType.Device) return new IAutoGRAPHSettings[] { new ElmIndSettings { Rules = new List<RuleSetting>() } };
					else return null;
				case SettingsType.ModInd:
					// TemplateList is not filled, so it stays null in the defaults.
					if(element == ElementType.Group) return new IAutoGRAPHSettings[] { new ModIndSettings 
					{
						// The defaults copy the current values of the instance template fields at
						// call time, so any change made to those fields beforehand is carried into
						// the returned settings.
						TemplateEqual = str_DefEqual,
						TemplateLessThan = str_DefaultLessThan,
						TemplateMoreThan = str_DefaultMoreThan,
						TemplateNonEqual = str_DefNonEqual,
						TemplateRange = str_DefRange,
					} };
					else return null;
				// For example, SettingsType.Module gets null here, even though IsSupportSettings
				// reports it as supported.
				default: return null;
			}
        }

        #region [Translatable]
        /// <summary>
        /// Default templates that the shell can translate. Placeholders must match the keys filled
        /// by prepareMessage, or they stay in the message as literal text.
        /// </summary>
        [Translatable]
        public String str_DefaultLessThan = "{config.parameter-name} value is less ({value}) than the threshold ({config.value}), device {device.name}, group {device.group}";
        [Translatable]
        public String str_DefaultMoreThan = "{config.parameter-name} value is greater ({value}) than the threshold ({config.value}), device {device.name}, group {device.group}";
        [Translatable]
        public String str_DefEqual = "{config.parameter-name} value is equal threshold ({value}={config.value}), device {device.name}, group {device.group}";
        [Translatable]
        public String str_DefNonEqual = "{config.parameter-name} value is non-equal threshold ({value}={config.value}), device {device.name}, group {device.group}";
        /// <summary>
        /// The range is closed at the lower end and open at the upper end, for example 15&gt;=10
        /// and 15&lt;20 for a range from 10 to 20.
        /// </summary>
        [Translatable]
        public String str_DefRange = "{config.parameter-name} value falls in the range ({value}>={config.value} and {value}<{config.value-to}), device {device.name}, group {device.group}";
        [Translatable]
        public String str_DefList = "{config.parameter-name} value in list, device {device.name}, group {device.group}";
        #endregion

		ModuleControl[] IAutoGRAPHModule.GetModuleControls(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element, ModuleControlsFlags flags, object modComSettingsObject, object modIndSettingsObject, object grpComSettingsObject, object elmComSettingsObject)
		{
			// The module offers no desktop controls for any settings type.
			return null;
		}


        #region web-интерфейс
        #region bool IWebProvider.IsSupportSettings(SettingsType type, ElementType element)
        /// <summary>
        /// Settings are offered for the module as a whole and for individual devices only.
        /// </summary>
        bool IWebProvider.IsSupportSettings(SettingsType type, ElementType element)
        {
            // For example, Module with any element gives true, while GroupObject with
            // ElementType.Group gives false.
            return (type == SettingsType.Module) || (type == SettingsType.GroupObject && element == ElementType.Device);
        }
        #endregion
        #region ModuleResourceObject IWebProvider.GetResourceObjects(SettingsType type, ElementType element)
        ModuleResourceObject IWebProvider.GetResourceObjects(SettingsType type, ElementType element)
        {
			// The control list is empty rather than null.
			return new ModuleResourceObject(this, new ModuleControl[0]);
        }
        #endregion
        #region object IWebProvider.GetSettingsTemplate(SettingsType type, ElementType element)
        object IWebProvider.GetSettingsTemplate(SettingsType type, ElementType element)
        {
            return null;
        }
        #endregion
        #endregion

        #region IAutoGRAPHModule.SettingsObjectValidate(object settingsObject, List<string> validatingLog);
        /// <summary>
        /// Accepts only ElmIndSettings or ModIndSettings, wrapped in a one-item array; any other
        /// object is returned unchanged and marked invalid.
        /// </summary>
        SettingsValidateResult IAutoGRAPHModule.SettingsObjectValidate(object settingsObject, List<string> validatingLog)
		{
			bool valid = false;

			// The checks run in order on the same variable. Once an ElmIndSettings is wrapped, the
			// variable holds an array, so the next test fails and the object is never wrapped
			// twice.
			if (settingsObject is ElmIndSettings) 
			{
				settingsObject = new IAutoGRAPHSettings[] { (ElmIndSettings)settingsObject };
				valid = true;
			}
            if (settingsObject is ModIndSettings)
			{
				settingsObject = new IAutoGRAPHSettings[] { (ModIndSettings)settingsObject };
				valid = true;
			}

			// When valid is false, the original object comes back untouched and nothing is written
			// to validatingLog.
			return new SettingsValidateResult(valid, settingsObject);
		}
        #endregion


		/// <summary>
		/// Setting changes, server logs, imports and closing all need no handling, since the module
		/// holds no state to update.
		/// </summary>
		void IAutoGRAPHModule.FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element, PrevSettingsDelegates previousSettings, Guid senderGuid)
		{}

		void IAutoGRAPHModule.ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid)
		{}

		void IAutoGRAPHModule.ImportSettings(ElementType element,  string fileType, Dictionary<string, string> dict, object modComSettingsObject, object modIndSettingsObject, ref object grpComSettingsObject, ref object grpIndSettingsObject, ref object elmComSettingsObject, ref object elmIndSettingsObject, int serialNo)
		{}

		void IAutoGRAPHModule.Close(IAutoGRAPHShell shellProvider)
		{}

		#region IViewer implementation

		Guid IViewer.GetCurrentGroupOrDevice(IAutoGRAPHShell shellProvider)
		{
			// Guid.Empty means no group, device or geofence is ever reported as selected.
			return Guid.Empty;
		}

		Guid IViewer.GetCurrentGroupOrGeoFence(IAutoGRAPHShell shellProvider)
		{
			return Guid.Empty;
		}

		void IViewer.InvalidSources(IAutoGRAPHShell shellProvider, SourceChangeType changeType, Guid senderGuid)
		{}

		/// <summary>
		/// Playback position updates are ignored, since the module displays nothing that follows
		/// the current entry.
		/// </summary>
		void IViewer.SetCurrentEntry(IAutoGRAPHShell shellProvider, int fileID, DateTime udt, PositionType type, bool playerSync, bool canPassUpdates, ReportTimeSpanAndType skipTSandType)
		{}

		#endregion

    }
}
