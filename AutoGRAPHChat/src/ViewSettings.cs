using System;
using System.Collections.Generic;
using System.Drawing;
using AGInterfaces;
using System.Reflection;

namespace AutoGRAPHChat {
    /// <summary>
    /// Class for saving and loading settings
    /// </summary>
    [Obfuscation(Exclude = true)]
    sealed class ViewSettings : IAutoGRAPHSettings {
        #region IAutoGRAPHSettings Members

        /// <summary>
        /// Returns a list of descriptions of the settings
        /// </summary>
        public string[] Descriptions {
            // Null means this view has no setting descriptions to show, so nothing from it is
            // listed among the settings pages.
            get { return null; }
        }

        /// <summary>
        /// Returns the icon for the module.
        /// </summary>
        public Image Image {
            // No icon is supplied; callers receive null and must not rely on an image being
            // present.
            get { return null; }
        }

        /// <summary>
        /// Default mode setting
        /// </summary>
        public bool EnterSend { get; set; }

        /// <summary>
        /// Default interface height factor
        /// </summary>
        public double HeightFactor { get; set; }

        /// <summary>
        /// Default interface width factor
        /// </summary>
        public double WidthFactor { get; set; }

        /// <summary>
        /// For each vehicle, the time of the latest known message
        /// </summary>
        public Dictionary<int, DateTime> LastCheck { get; set; }

        /// <summary>
        /// For each vehicle, the guid number of the latest known message
        /// </summary>
        public Dictionary<int, Guid> LastMessageGuid { get; set; }

        /// <summary>
        /// The current message serial number
        /// </summary>
        public int CurrentSerial { get; set; }

        #endregion
    }
}
