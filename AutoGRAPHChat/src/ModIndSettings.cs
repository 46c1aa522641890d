using System.Drawing;
using AGInterfaces;
using System.Reflection;

namespace AutoGRAPHChat {
    /// <summary>
    /// Class for saving and loading settings
    /// </summary>
    [Obfuscation(Exclude = true)]
    public sealed class ModIndSettings : IAutoGRAPHSettings {
        #region IAutoGRAPHSettings Members

        /// <summary>
        /// Returns a list of descriptions of the settings
        /// </summary>
        string[] IAutoGRAPHSettings.Descriptions {
            // Each entry is a pipe-separated path, and a new array is built on every read, so
            // changing the returned copy leaves the next read unaffected.
            get {
                return new string[] {
                    "Folder settings|Chat history|folder directory",
                    "Vehicle control|Checking for messages, sound settings" };
            }
        }

        /// <summary>
        /// Returns the icon for the module.
        /// </summary>
        Image IAutoGRAPHSettings.Image {
            // Only reachable through the interface, since it is implemented explicitly; it always
            // yields null.
            get { return null; }
        }
        #endregion
        /// <summary>
        /// How often to check for new messages used in checking
        /// </summary>
        public int CheckInterval { get; set; }
        /// <summary>
        /// How far back to check for messages used in checking
        /// </summary>
        public int CheckPeriod { get; set; }
        /// <summary>
        /// Where the message history is saved.
        /// </summary>
        public string HistoryFolder { get; set; }
        /// <summary>
        /// Where the files are saved to/loaded from.
        /// </summary>
        public string FilesFolder { get; set; }

        /// <summary>
        /// Whether to make a sound for each new message received
        /// </summary>
        public bool EnableSound { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ModIndSettings() {
            //default values
            HistoryFolder = ".\\History";
            // Both folders are relative, so they resolve against the process working directory
            // rather than the assembly location.
            FilesFolder = ".\\Files";
            // No unit is fixed here; the checking code decides how these two numbers are read.
            CheckInterval = 20;
            CheckPeriod = 2;
            // Sound is on unless a loaded setting turns it off, because these values apply before
            // any stored settings are assigned.
            EnableSound = true;
        }
    }
}
