/*
 * Holds the chart viewer's saved view options: the splitter position, whether it is collapsed, an
 * optional background colour, and whether icons and states are shown. Descriptions and Image
 * always return null.
 */
using AGInterfaces;
using System.Drawing;

namespace AutoGRAPHCharts
{
    public sealed class ChartViewerSettings : IAutoGRAPHSettings
    {
        public VisibilityInfo[] arrayVisibilityInfo { get; set; }
        public int SplitterPosition { get; set; }
        public bool Collapsed { get; set; }
        public bool UseBackColor { get; set; }
        public int BackColor { get; set; }
        public bool ShowIcons { get; set; }
        public bool ShowStates { get; set; }

        public string[] Descriptions { get { return null; } }

        public Image Image { get { return null; } }

        public ChartViewerSettings()
        {
            Collapsed = false;
            // The splitter position starts at -1 rather than 0.
            SplitterPosition = -1;
            arrayVisibilityInfo = null;

            UseBackColor = false;
            // The colour is stored as a packed ARGB int, not a Color, so Color.Black is converted
            // with ToArgb; Color.FromArgb turns it back into a colour.
            BackColor = Color.Black.ToArgb();
            ShowIcons = true;
            ShowStates = false;
        }
    }
}
