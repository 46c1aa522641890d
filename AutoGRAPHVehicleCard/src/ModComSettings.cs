/*
 * Implements the AutoGRAPH settings interface with one boolean flag, one description entry and no
 * image.
 */
namespace AutoGRAPHVehicleCard
{
    public sealed class ModComSettings : AGInterfaces.IAutoGRAPHSettings
    {
        string[] AGInterfaces.IAutoGRAPHSettings.Descriptions
        {
            get
            {
                return new string[] { "Properties|Autoset settings of vehicle card" };
            }
        }

        System.Drawing.Image AGInterfaces.IAutoGRAPHSettings.Image
        {
            get { return null; }
        }

        public bool autosetSettings { get; set; }

        public ModComSettings()
        {
            // The flag defaults to true, so a new instance has it enabled until a caller sets it
            // to false.
            autosetSettings = true;
        }
    }
}
