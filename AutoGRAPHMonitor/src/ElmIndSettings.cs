/*
 * Serializable settings object for the host's IAutoGRAPHSettings contract, carrying a fixed
 * description, no image and the list of monitoring rules.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Drawing;
using AGInterfaces;

#endregion

namespace AutoGRAPHMonitor
{
    [Serializable]
    public class ElmIndSettings : IAutoGRAPHSettings
    {
        #region Implementation of IAutoGRAPHSettings

        /// <summary>
        /// 0 - название
        /// 1 - описание
        /// </summary>
        string[] IAutoGRAPHSettings.Descriptions
        {
            // A new array is built on every read; it holds one element, with both texts joined by
            // a pipe.
            get { return new[] { "Vehicle control|Monitoring rules" }; }
        }

        Image IAutoGRAPHSettings.Image
        {
            get { return null; }
        }

        #endregion

        public List<RuleSetting> Rules { get; set; }
    }
}
