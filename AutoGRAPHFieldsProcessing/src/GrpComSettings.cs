/*
 * Group-level settings object for the fields processing module. It carries the units array that
 * ImportSettings fills, plus one description entry and no image.
 */
using System.Drawing;
using System.Reflection;
using AGInterfaces;

namespace AutoGRAPHFieldsProcessing
{
    [Obfuscation(Exclude=true)]
    public sealed class GrpComSettings : IAutoGRAPHSettings
    {
        #region Implementation of IAutoGRAPHSettings

        string[] IAutoGRAPHSettings.Descriptions
        {
            get { return new[] { "Properties|Units" }; }
        }

        Image IAutoGRAPHSettings.Image
        {
            get { return null; }
        }

        /// <summary>
        /// Stays null until assigned. ImportSettings always sets it, possibly to an empty array.
        /// </summary>
        public Unit[] Units
        {
            get; set;
        }

        #endregion
    }
}
