using System;
using System.Collections.Generic;

namespace Tachograph
{
    /// <summary>
    /// Two events are equal when their start times match and their end times match, where a null
    /// time matches only another null time.
    /// </summary>
    public class EC_EventData : IEqualityComparer<TA_EventData>
    {
        #region IEqualityComparer<TA_EventData> Members

        bool IEqualityComparer<TA_EventData>.Equals(TA_EventData x, TA_EventData y)
        {
            if (x.SD == null && y.SD == null || x.SD != null && y.SD != null && x.SD == y.SD)
            {
                if (x.ED == null && y.ED == null || x.ED != null && y.ED != null && x.ED == y.ED)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The hash combines the start and end times, and falls back to other fields when either
        /// time is null.
        /// </summary>
        int IEqualityComparer<TA_EventData>.GetHashCode(TA_EventData obj)
        {
            return ((obj.SD != null) ? obj.SD.Value.GetHashCode() : (int)obj.EventType) ^
                    ((obj.ED != null) ? obj.ED.Value.GetHashCode() : (obj.Vehicle ?? new TA_Vehicle()).GetHashCode());
        }

        #endregion
    }
}
