/*
 * Records one monitoring-rule event for the journal: which device triggered which rule, the
 * previous and current parameter values as rendered text and images, where and when it happened,
 * and a snapshot of other values. The full constructor derives all of this from a rule, an element
 * and a switch point, rendering values through getValue. The parameterless constructor and public
 * setters serve XML serialization, which skips the images and the local-time view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace AutoGRAPHMonitor
{
    using AGInterfaces;
    using System.Xml.Serialization;

    public class JournalItem
    {
        /// <summary>
        /// Internal, so XmlSerializer leaves it out; Guid.Empty when the device has no parent.
        /// </summary>
        internal Guid DeviceGroupID;

        /// <summary>
        /// Images exist only at runtime; NonSerialized and XmlIgnore keep them out of both binary
        /// and XML output.
        /// </summary>
        [NonSerialized, XmlIgnore]
        public Image DeviceImage;

        [NonSerialized, XmlIgnore]
        public Image ValuePrevImage;
        [NonSerialized, XmlIgnore]
        public Image ValueImage;

        internal Dictionary<String, DevPrmInfo> allParms;

        public Guid ID { get; set; }                               //uid of the journal entry
        public DateTime DT { get; set; }                           //local dt
        public Guid DeviceID { get; set; }                         //device uid
        public String DeviceName { get; set; }                     //device name
        public String DeviceGroup { get; set; }                    //group path
        public int SerialNo { get; set; }                          //device serial number
        public String RegNumber { get; set; }

        public String ValuePrevText { get; set; }                  //previous value for the monitoring rule parameter
        public String ValueText { get; set; }                      //current value for the monitoring rule parameter

        /// <summary>
        /// Set only when the value resolved to an element Guid through getByUID; otherwise null.
        /// </summary>
        public Guid? ValueUID { get; set; }                       //parameter value if statuses defined with uid 

        public object Value { get; set; }

        public Coordinates Location { get; set; }                   //local point
        public int Counter { get; set; }                            //the journal entry counter

        public RuleType RuleType { get; set; }

        public DateTime EventDTUTC { get; set; }                            //dt of the event happened
        [XmlIgnore]
        public DateTime EventDT { get { return EventDTUTC.ToLocalTime(); } }

        public Dictionary<String, String> Snapshot { get; set; }
        public String Address { get; set; }                         //address if the event's location
        public String ParamCaption { get; set; }                    //parameter caption
        public String ParamName { get; set; }                       //parameter name
        public Guid RuleID { get; set; }                            //guid of monitoring rule

        public JournalItem()
        {
        }

        public JournalItem(DateTime dt, RuleContainer container, ElementItem item, SwitchPointInfo swInfo, Dictionary<String, String> valuesSnapshot, ElementItemContainer elementsContainer)
        {
            ID = Guid.NewGuid();
            DT = dt;

            RuleType = (RuleType)container.Rule.Condition;
            DeviceID = item.ID;
            DeviceName = item.Name;
            DeviceImage = item.Image;
            // Root elements get an empty group path and Guid.Empty as group id.
            DeviceGroup = (item.From.Parent != null) ? item.From.GroupPath : "";
            DeviceGroupID = (item.From.Parent!=null)? item.From.Parent.GUID: Guid.Empty;
            
            SerialNo = item.SerialNo;
            RegNumber = item.RegNumber;

            // The current value is rendered through the rule's parameter, so a status value shows
            // its description and image and an element id shows the element's name.
            var x = (container.prmInfo.getValue(swInfo.Value, elementsContainer));
			ValueText = x.Caption;
			ValueImage = x.Image;
			ValueUID = x.ID;

            Value = swInfo.Value;

			// The previous value keeps only text and image; ValueUID reflects the current value
			// alone.
			x = (container.prmInfo.getValue(swInfo.ValuePrev, elementsContainer));
			ValuePrevText = x.Caption;
			ValuePrevImage = x.Image;

            RuleID = container.Rule.ID;
            // A new entry starts its counter at 1.
            Counter = 1;
            Snapshot = valuesSnapshot;
            Location = swInfo.Point;
            Address = DataViewerFormatters.ToCustomString(swInfo.Address);
            EventDTUTC = swInfo.DTEvent;
            
			ParamName = container.prmInfo.name;
            ParamCaption = container.prmInfo.caption;
        }
    }
}
