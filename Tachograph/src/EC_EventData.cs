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
        /// The hash combines the start and end times, a null time counting as 0, so that events
        /// equal by both times hash alike.
        /// </summary>
        int IEqualityComparer<TA_EventData>.GetHashCode(TA_EventData obj)
        {
            return ((obj.SD != null) ? obj.SD.Value.GetHashCode() : 0) ^
                    ((obj.ED != null) ? obj.ED.Value.GetHashCode() : 0);
        }

        #endregion
    }
}
