/*
 * Holds display settings for a schedule view: a rule-source enumeration plus a class with show
 * toggles, a parameter name, a date-time format and an integer source, and the fixed descriptions
 * and image the IAutoGRAPHSettings interface requires.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using AGInterfaces;

namespace AutoGRAPHScheduleControl
{
    /// <summary>
    /// Files is pinned to 0, so AGServer gets 1.
    /// </summary>
    public enum RuleSource
    {
        Files = 0,
        AGServer
    }

    public class ModIndSettings : IAutoGRAPHSettings
    {
        // Interface implementation
        string[] IAutoGRAPHSettings.Descriptions { get { return new string[] { "Vehicle control|Schedule" }; } }
        Image IAutoGRAPHSettings.Image { get { return null; } }

        // Instance properties
        public string parameterName { get; set; }

        public bool showBatchName { get; set; }

        public bool showGeofenceName { get; set; }

        public bool showRuleState { get; set; }
        
        public bool showRuleType { get; set; }

        public bool showPlannedDateTime { get; set; }

        public bool showActualDateTime { get; set; }

        public string dateTimeFormat{ get; set; }

        /// <summary>
        /// Kept as a plain int rather than RuleSource, so any integer is accepted.
        /// </summary>
        public int ruleSource { get; set; }
    }
}
