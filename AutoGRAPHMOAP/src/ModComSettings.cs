/*
 * Holds database connection details and a sync period as settable properties, exposing description
 * text and a null image only through explicit implementation of the settings interface.
 */
using AGInterfaces;
using System.Drawing;

namespace AutoGRAPHMOAP
{
    public class ModComSettings : IAutoGRAPHSettings
    {
        public string ConnectionString { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public int SyncPeriod { get; set; }

        public ModComSettings()
        {
        }

        string[] IAutoGRAPHSettings.Descriptions
        {
            get
            {
                // Each read builds a new one-element array, so a caller changing it does not
                // affect later reads.
                return new string[] { "Database settings|Database connection" };
            }
        }

        Image IAutoGRAPHSettings.Image
        {
            get
            {
                return null;
            }
        }
    }
}
