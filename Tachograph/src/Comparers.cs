using System;
using System.Collections.Generic;

namespace Tachograph
{
	/// <summary>
	/// Two vehicle uses are equal when their first and last uses and their vehicle numbers match.
	/// </summary>
	public class EC_VehicleUsed : IEqualityComparer<TA_VehicleUsed>
	{
		bool IEqualityComparer<TA_VehicleUsed>.Equals(TA_VehicleUsed x, TA_VehicleUsed y) {
			return x.StartTime == y.StartTime && x.EndTime == y.EndTime && x.Vehicle.Number == y.Vehicle.Number;
		}
		int IEqualityComparer<TA_VehicleUsed>.GetHashCode(TA_VehicleUsed obj) {
			return obj.StartTime.GetHashCode() ^ obj.EndTime.GetHashCode();
		}
	}

	/// <summary>
	/// Two places are equal when their times (a null time matches only another null time) and
	/// kinds of entry match.
	/// </summary>
	public class EC_Place : IEqualityComparer<TA_Place>
	{
		bool IEqualityComparer<TA_Place>.Equals(TA_Place x, TA_Place y) {
			return x.DT == y.DT && x.DailyWorkPeriod == y.DailyWorkPeriod;
		}
		int IEqualityComparer<TA_Place>.GetHashCode(TA_Place obj) {
			return obj.DT.GetHashCode() ^ (int)obj.DailyWorkPeriod;
		}
	}

	/// <summary>
	/// Two activity changes are equal when their times, slots and activities match.
	/// </summary>
	public class EC_CardActivityChangeInfo : IEqualityComparer<TA_CardActivityChangeInfo>
	{
		bool IEqualityComparer<TA_CardActivityChangeInfo>.Equals(TA_CardActivityChangeInfo x, TA_CardActivityChangeInfo y) {
			return x.DT == y.DT && x.Slot == y.Slot && x.Type == y.Type;
		}
		int IEqualityComparer<TA_CardActivityChangeInfo>.GetHashCode(TA_CardActivityChangeInfo obj) {
			return obj.DT.GetHashCode() ^ (int)obj.Type;
		}
	}
}
