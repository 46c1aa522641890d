/*
 * Tachograph card data for each card number, split into activities and events; each carries a
 * time, vehicle and odometer, and activities add duration, state, crew flag and end odometer.
 */
using AutoGRAPHShell;
using System;

namespace AutoGRAPHService
{
    public class TachoCardItems
    {
        public TachoActivityItem[] Activities { get; set; }

        public TachoEventItem[] Events { get; set; }
    }

    public class TachoBaseItem
    {
        public DateTime DT { get; set; }

        public string Vehicle { get; set; }

        public int Odometer { get; set; }
    }

    public class TachoActivityItem : TachoBaseItem
    {
        public TimeSpan Duration { get; set; }

        public TR_ActivityType State { get; set; }

        public bool IsCrew { get; set; }

        /// <summary>
        /// Converted value, in meters.
        /// </summary>
        public int OdometerEnd { get; set; }

    }
}
