/*
 * Supplies a property card editor's settings to the host shell and stores the card as a tree of
 * control items. The card also holds a byte layout, a save flag and the element kind it targets.
 * PropertyCard answers only Graphic settings requests. For the Driver level it returns a new card
 * aimed at devices. For the other element kinds it reads the Driver-level card from the shell and
 * hands it back only when its ApplyTo matches the requested element. Validation turns a lone card
 * or an empty array into a one-card array, and most other interface members are empty or return
 * null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using AGInterfaces;

namespace AutoGRAPHPropertyCard
{
    public class PropertyControls : IAutoGRAPHSettings
    {
        /// <summary>
        /// Returns one pipe-separated entry, built anew on every read.
        /// </summary>
        string[] IAutoGRAPHSettings.Descriptions
        {
            get { return new string[] { "Properties|Property card editor" }; }
        }

        Image IAutoGRAPHSettings.Image
        {
            get { return null; }
        }

        /// <summary>
        /// Top-level items; each item can carry childItems, so the controls form a tree of any
        /// depth.
        /// </summary>
        public PropertyControlItem[] Controls { get; set; }

        /// <summary>
        /// Kept as raw bytes; nothing in this file reads or builds it.
        /// </summary>
        public byte[] Layout { get; set; }

        public bool SaveToScheme { get; set; }

        /// <summary>
        /// GetSettingsObject compares this with the requested element and returns null on a
        /// mismatch.
        /// </summary>
        public ElementType ApplyTo { get; set; }
    }

    /// <summary>
    /// One control on the card; nothing in this file checks min, max or isfloat, so bounds are not
    /// enforced here.
    /// </summary>
    public class PropertyControlItem
    {
        public string name { get; set; }
        public string caption { get; set; }
        public PropType propertyType { get; set; }
        public string propertyName { get; set; }
        public string toolTip { get; set; }
        public bool hl { get; set; }
        public bool isfloat { get; set; }
        public decimal min { get; set; }
        public decimal max { get; set; }

        public PropertyControlSubItem[] subItems { get; set; }

        public PropertyControlItem[] childItems { get; set; }
    }

    /// <summary>
    /// An integer value paired with its display caption, listed under an item's subItems.
    /// </summary>
    public class PropertyControlSubItem
    {
        public int Value { get; set; }
        public string Caption { get; set; }
    }

    [ModuleInfo("Property card", "Basic", "Property card", false)]
    internal sealed class PropertyCard : IViewer, IWebProvider
    {
        /// <summary>
        /// Default captions per element kind, marked Translatable; nothing in this file reads them.
        /// </summary>
        [Translatable]
        public string DefaultCaptionGF = "Geofence card";

        [Translatable]
        public string DefaultCaptionDevices = "Device card";

        [Translatable]
        public string DefaultCaptionDriver = "Driver card";

        [Translatable]
        public string DefaultCaptionImplement = "Implement card";

        [Translatable]
        public string DefaultCaptionTask = "Task card";

        void IAutoGRAPHModule.Initialize(IAutoGRAPHShell shellProvider)
        {
        }

        /// <summary>
        /// Gives an empty first part and a display name for the two selector interfaces, and null
        /// for any other type.
        /// </summary>
        Tuple<string, string> IAutoGRAPHModule.RecommendedClassName(Type iType)
        {
            string cName = null;

            if (iType == typeof(IDeviceSelector))
                cName = "Device selector";
            else if (iType == typeof(IGeoFenceSelector))
                cName = "Geo fence selector";

            if (cName == null)
                return null;

            return new Tuple<string, string>(string.Empty, cName);
        }

        IAutoGRAPHSettings[] IAutoGRAPHModule.GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element)
        {
            // Only Graphic requests are served; every other settings type yields null.
            if (type == SettingsType.Graphic)
            {
                IAutoGRAPHSettings[] result = null;

                switch (element)
                {
                    // The default card created at Driver level targets devices, not drivers.
                    case ElementType.Driver:
                        result = new IAutoGRAPHSettings[]
                            {
                                new PropertyControls()
                                {
                                    ApplyTo = ElementType.Device
                                },
                            };
                        break;

                    case ElementType.Device:
                    case ElementType.Geofence:
                    case ElementType.Implement:
                    case ElementType.Task:
                    case ElementType.Worksession:
                        if (baseShellProvider != null)
                        {
                            // Element kinds read the Driver-level card, so they all share the one
                            // card definition stored there.
                            result = baseShellProvider.GetMySettings(SettingsType.Graphic, ElementType.Driver, Guid.Empty, InheritType.Auto);

                            // Falls back to a blank card when nothing usable is stored; its
                            // ApplyTo is the enum's default value.
                            if (result == null || result.Length < 1 || !(result[0] is PropertyControls))
                                result = new IAutoGRAPHSettings[]
                            {
                                new PropertyControls()
                            };

                            // For example, a stored ApplyTo of Device with a Geofence request
                            // gives null, so only the targeted kind receives the card.
                            if (((PropertyControls)result[0]).ApplyTo != element)
                                result = null;
                        }
                        else
                            result = new IAutoGRAPHSettings[]
                            {
                                new PropertyControls()
                                {
                                    ApplyTo = element
                                },
                            };
                        break;
                }

                return result;
            }

            return null;
        }

        ModuleControl[] IAutoGRAPHModule.GetModuleControls(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element, ModuleControlsFlags flags,
            object modComSettingsObject, object modIndSettingsObject, object grpComSettingsObject, object elmComSettingsObject)
        {
            return null;
        }

        bool IWebProvider.IsSupportSettings(SettingsType type, ElementType element)
        {
            // View requests are accepted for any element, but Graphic only for Driver, Device and
            // Geofence, fewer kinds than GetSettingsObject handles.
            return type == SettingsType.View ||
                (type == SettingsType.Graphic &&
                 (element == ElementType.Driver ||
                  element == ElementType.Device ||
                  element == ElementType.Geofence)
                );
        }

        ModuleResourceObject IWebProvider.GetResourceObjects(SettingsType type, ElementType element)
        {
            // Wraps this module with an empty control array.
            return new ModuleResourceObject(this, new ModuleControl[] { });
        }

        object IWebProvider.GetSettingsTemplate(SettingsType type, ElementType element)
        {
            return null;
        }

        void IAutoGRAPHModule.FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element, PrevSettingsDelegates previousSettings, Guid senderGuid)
        {
        }

        void IAutoGRAPHModule.ImportSettings(ElementType element, string fileType, Dictionary<string, string> dict, object modComSettingsObject,
            object modIndSettingsObject, ref object grpComSettingsObject, ref object grpIndSettingsObject, ref object elmComSettingsObject, ref object elmIndSettingsObject, int serialNo)
        {
        }

        void IViewer.InvalidSources(IAutoGRAPHShell shellProvider, SourceChangeType changeType, Guid senderGuid)
        {
        }

        SettingsValidateResult IAutoGRAPHModule.SettingsObjectValidate(object settingsObject, List<string> validatingLog)
        {
            // A single card is wrapped into a one-element array.
            if (settingsObject is PropertyControls)
            {
                settingsObject = new IAutoGRAPHSettings[] { (PropertyControls)settingsObject };
            }
            else if (settingsObject is IAutoGRAPHSettings[])
            {
                var items = (IAutoGRAPHSettings[])settingsObject;

                // An empty array or a null first entry is replaced by one blank card; other inputs
                // pass through unchanged.
                if (!items.Any() || items[0] == null)
                {
                    settingsObject = new IAutoGRAPHSettings[] { new PropertyControls() };
                }
            }
            // Always passes false together with the possibly rewritten object.
            return new SettingsValidateResult(false, settingsObject);
        }

        void IAutoGRAPHModule.ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid)
        {
        }

        void IAutoGRAPHModule.Close(IAutoGRAPHShell shellProvider)
        {
        }

        /// <summary>
        /// No current group or device is tracked, so the empty Guid is returned.
        /// </summary>
        Guid IViewer.GetCurrentGroupOrDevice(IAutoGRAPHShell shellProvider)
        {
            return Guid.Empty;
        }

        void IViewer.SetCurrentEntry(IAutoGRAPHShell shellProvider, int fileID, DateTime udt, PositionType type, bool playerSync, bool canPassFrame, ReportTimeSpanAndType skipTSandType)
        {
        }

        /// <summary>
        /// Likewise no current geofence is tracked.
        /// </summary>
        Guid IViewer.GetCurrentGroupOrGeoFence(IAutoGRAPHShell shellProvider)
        {
            return Guid.Empty;
        }
    }
}
