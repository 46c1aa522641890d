/*
 * Holds a finder module's settings: a start and end time, a mode naming how the time span is
 * chosen, and a splitter position; the interface's description and image properties both return
 * null.
 */
using System;
using AGInterfaces;
using System.Drawing;


namespace AutoGRAPHFinder
{
    public class setModulFinder : IAutoGRAPHSettings
    {

        public DateTime startDateTime { get; set; }
        public DateTime endDateTime { get; set; }
        public TimeSpanModeFinder timeSpanModeFinder { get; set; }
        public int SplitterPosition { get; set; }

        /// <summary>
        /// New settings start in SinceWeekStarting mode with the splitter at -1, while the start
        /// and end times keep DateTime's default value.
        /// </summary>
        public setModulFinder()
        {
            this.timeSpanModeFinder = TimeSpanModeFinder.SinceWeekStarting;
            SplitterPosition = -1;
        }

        public string[] Descriptions 
        {
            get { return null; }
        }

        public Image Image
        {
            get { return null; }
        }
    }

    public enum TimeSpanModeFinder
    {
        Fixed,
        SinceHourStarting,
        SinceDayStarting,
        SinceWeekStarting,
        SinceMonthStarting,
        LastHour,
        LastDay,
        LastWeek,
        LastMonth
    }
}
