/*
 * Extension methods over decoded tachograph data: picking the vehicle used at a moment, and
 * turning a DDD file's daily activity records into days of timed activity items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tachograph
{
	public static class ExtendersPublic
	{
		#region Overloaded: Vehicles
		/// <summary>
		/// Null input or no match gives null. A record spanning atDate wins first; failing that,
		/// the first record passing the same-calendar-day tests, such as starting or ending on that
		/// day.
		/// </summary>
		public static TA_VehicleUsed VehicleAt(this TA_VehicleUsed[] vehicles, DateTime atDate)
		{
			if (vehicles == null) return null;
			DateTime Day = atDate.Date;
			var fVehicleUsed =
				vehicles.FirstOrDefault(v => v.StartTime <= atDate && v.EndTime >= atDate)
				?? vehicles.FirstOrDefault(v => (v.StartTime.Date > Day && v.StartTime.Date < Day.AddDays(1))
					|| (v.StartTime.Date > Day && v.EndTime.Date < Day.AddDays(1))
					|| (v.StartTime.Date == Day || v.EndTime.Date == Day));
			return fVehicleUsed;
		}
		#endregion

		/// <summary>
		/// Missing place or activity lists count as empty, and undated records are dropped.
		/// </summary>
		public static TA_CalculatedDriverActivityDay[] CalculateActivities(this DDDFile from)
		{

			var arrPlace = (from.Places == null ? new TA_Place[0] : (from.Places.Items ?? new TA_Place[0]))
				.Where(v => v.DT != null).OrderBy(v => v.DT.Value).ToArray();
			var arrDaily = (from.CardDriverActivities == null ? new TA_CardActivityDailyRecord[0] : (from.CardDriverActivities.Items ?? new TA_CardActivityDailyRecord[0]))
				.Where(v => v.Date != null).ToArray();

			List<TA_CalculatedDriverActivityDay> result = new List<TA_CalculatedDriverActivityDay>();
			foreach (var ddaily in arrDaily)
			{
				var arrItems = new List<TA_CalculatedDriverActivityItem>();
				var changesByDay = ddaily.Items.Where(v => v.DT != null).OrderBy(v => v.DT.Value).ToArray();
				foreach (var changeinfo in changesByDay)
				{
					var itemReal = new TA_CalculatedDriverActivityItem()
					{
						DT = changeinfo.DT.Value,
						Activity = changeinfo.Type,
						IsCardInserted = changeinfo.IsCardInserted,
						Driver = (int)changeinfo.Driver,
						Slot = (int)changeinfo.Slot,
					};
					// The next change is chosen by time of day within the day's record, the next place
					// by its full time.
					var changeinfoNext = changesByDay.FirstOrDefault(v => v.DT.Value.TimeOfDay > itemReal.DT.TimeOfDay);
					var placeNext = arrPlace.FirstOrDefault(v => v.DT.Value > itemReal.DT);
					if (changeinfoNext != null)
					{
						// Duration is the shorter gap: a change at 08:00 with the next at 10:00
						// and a place at 09:00 gets 1 hour.
						var timeByNext = changeinfoNext.DT.Value.Subtract(itemReal.DT);
						var timeByPlace = placeNext == null ? timeByNext : placeNext.DT.Value.Subtract(itemReal.DT);
						itemReal.Duration = timeByNext < timeByPlace ? timeByNext : timeByPlace;
					} else {
						// The last change runs to 23:59:59: from 22:00 that is 1:59:59, unless a
						// place at 23:00 cuts it to 1 hour.
						var timeByNext = itemReal.DT.Date.AddDays(1).AddSeconds(-1) - itemReal.DT;
						var timeByPlace = placeNext == null ? timeByNext : placeNext.DT.Value.Subtract(itemReal.DT);
						itemReal.Duration = timeByNext < timeByPlace ? timeByNext : timeByPlace;
					}
					arrItems.Add(itemReal);
				}
				// Days whose changes all lack a time are left out.
				if (arrItems.Any())
					result.Add(new TA_CalculatedDriverActivityDay()
					{
						DT = ddaily.Date.Value,
						DayDistance = ddaily.DayDistance,
						Items = arrItems.ToArray(),
					});
			}
			return result.ToArray();
		}
	}
}
