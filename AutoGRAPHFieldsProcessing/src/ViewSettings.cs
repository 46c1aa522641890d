/*
 * View-level settings object holding an optional time range, a divider element type, width and
 * height factors, a source type and the last opened field name. It is internal, so only this
 * assembly can create it.
 */
using System;
using System.Drawing;
using System.Reflection;
using AGInterfaces;

namespace AutoGRAPHFieldsProcessing
{
    [Obfuscation(Exclude = true)]
    internal sealed class ViewSettings : IAutoGRAPHSettings
    {
        #region Implementation of IAutoGRAPHSettings

        public string[] Descriptions
        {
            get { return null; }
        }

        public Image Image
        {
            get { return null; }
        }

        /// <summary>
        /// Nullable, so either end of the time range can be left unset.
        /// </summary>
        public DateTime? DateTimeFrom
        {
            get; set;
        }

        public DateTime? DateTimeTo
        {
            get; set;
        }

        public ElementType Divider { get; set; }

        /// <summary>
        /// The constructor does not set this, so both width and height factors start at 0.
        /// </summary>
        public double WidthFactor
        {
            get; set;
        }

        public double HeightFactor
        {
            get; set;
        }

        public SourceType SourceType { get; set; }

        /// <summary>
        /// Defaults to dividing by Group and to the MergePref2 source type. The dates, factors and
        /// field name keep their type defaults.
        /// </summary>
        public ViewSettings()
        {
            Divider = ElementType.Group;
            SourceType = SourceType.MergePref2;
        }
        public string LastOpenedFieldName { get; set; }
        #endregion
    }
}
