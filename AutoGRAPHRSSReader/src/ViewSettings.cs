using System;
using System.Drawing;
using AGInterfaces;
using System.Reflection;

namespace AutoGRAPHRSSReader
{
	/// <summary>
	/// Representation of the form settings for on-screen presentation values.
	/// </summary>
	[Obfuscation(Exclude = true)]
	internal sealed class ViewSettings : IAutoGRAPHSettings
	{
		public string[] Descriptions
		{
			get
			{
				// Null rather than an empty array, so this group has no descriptive entries.
				return null;
			}
		}
		public Image Image
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Latest Resource Access Time
		/// </summary>
		public DateTime LastCheckTime
		{
			// Holds DateTime.MinValue until the first check is stored.
			get;
			set;
		}
		/// <summary>
		/// List height
		/// </summary>
		public int Height
		{
			// Zero until a height has been saved.
			get;
			set;
		}
	}
}
