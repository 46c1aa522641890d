/*
 * Implements the AutoGRAPH settings interface with one description entry, no image, and a settable
 * name string.
 */
namespace AutoGRAPHVehicleCard
{
    public sealed class ElmDevComSettings : AGInterfaces.IAutoGRAPHSettings
    {
        string[] AGInterfaces.IAutoGRAPHSettings.Descriptions
        {
            get
            {
                // Builds a new one-element array on every call.
                return new string[] { "Properties|Vehicle properties" };
            }
        }

        System.Drawing.Image AGInterfaces.IAutoGRAPHSettings.Image
        {
            get { return null; }
        }

        public string name { get; set; }

        public ElmDevComSettings()
        {
        }
    }
}
