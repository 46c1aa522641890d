/*
 * Settings object holding a list of camera entries, each pairing a camera number with a rectangle,
 * plus two display flags that start enabled.
 */
using System.Collections.Generic;
using System.Drawing;

using AGInterfaces;

namespace AutoGRAPHPhotoViewer
{
    public sealed class ElmIndSettings : IAutoGRAPHSettings
    {
        public ElmIndSettings()
        {
            // Starts as an empty list rather than null, so entries can be added right away.
            CamerasInfos = new List<CameraInfo>();
            ShowCameraNum = true;
            ShowTimeAndOffset = true;
        }

        public string[] Descriptions
        {
            get { return null; }
        }

        public Image Image
        {
            get { return null; }
        }

        public List<CameraInfo> CamerasInfos { get; set; }

        public bool ShowCameraNum { get; set; }

        public bool ShowTimeAndOffset { get; set; }
    }

    public sealed class CameraInfo
    {
        /// <summary>
        /// Leaves CameraNum at 0 and Bounds as an empty Rectangle until they are set.
        /// </summary>
        public CameraInfo()
        {
        }

        public CameraInfo(int cameraNum, Rectangle bounds)
        {
            CameraNum = cameraNum;
            Bounds = bounds;
        }

        public int CameraNum { get; set; }

        public Rectangle Bounds { get; set; }
    }
}
