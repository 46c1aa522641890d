using System.Reflection;

namespace AutoGRAPHMsgManager
{
    // Defines a class for custom settings.
    [Obfuscation(Exclude=true)] 
    internal sealed class ViewSettings : AGInterfaces.IAutoGRAPHSettings
    {

        /// <summary>
        /// Returns null rather than an empty array, so this settings object supplies no
        /// descriptions to the host's settings interface.
        /// </summary>
        public string[] Descriptions
        {
            get { return null; }
        }

        /// <summary>
        /// Always null; no image is supplied for these settings.
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return null; }
        }

        //stores whether user wants to only see unread messages
        public bool HideRead { get; set; }

        //stores whether user wants to see messages after their deadline has passed
        public bool HideOverdue { get; set; }
    }
}
