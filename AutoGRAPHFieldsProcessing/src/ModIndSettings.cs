/*
 * Per-device settings object for the fields processing module. It holds the folder for field
 * images, whether images and maps are saved, and a filter index, with defaults set in the
 * constructor.
 */
using System;
using System.Drawing;
using System.Reflection;
using AGInterfaces;

namespace AutoGRAPHFieldsProcessing
{
    [Obfuscation(Exclude=true)]
    public sealed class ModIndSettings : IAutoGRAPHSettings
    {
        #region Implementation of IAutoGRAPHSettings

        string[] IAutoGRAPHSettings.Descriptions
        {
            get { return new[] { "Folder settings|Fields export folder|folder directory" }; }
        }

        Image IAutoGRAPHSettings.Image
        {
            get { return null; }
        }

        #endregion

        /// <summary>
        /// Obsolete with error set to true, so any compiled use of this property is rejected.
        /// </summary>
        [Obsolete("Not using", true)]
        public string TrailersFolderPath { get; set; }
        public string ImagesFolderPath { get; set; }

        public bool SaveImages { get; set; }

        public bool SaveMaps { get; set; }

        public int SqFilterIndex { get; set; }

        public ModIndSettings()
        {
            // This is a relative path, so as a file path it resolves against the process's current
            // directory.
            ImagesFolderPath = ".\\Fields";
            SaveImages = false;
            SaveMaps = true;
            // Defaults: images are not saved, maps are saved, and the filter index starts at 1.
            SqFilterIndex = 1;
        }
    }
}
