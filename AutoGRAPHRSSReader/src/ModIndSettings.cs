/*
 * Holds the module's settings (resource URL, check interval and an exact-time flag) and exposes
 * them through IAutoGRAPHSettings with one description entry and no image, while the constructor
 * supplies defaults.
 */
using AGInterfaces;
using System.Drawing;
using System.Reflection;

namespace AutoGRAPHRSSReader
{
	/// <summary>
	/// Енкапсулює перелік настройок модуля
	/// </summary>
	[Obfuscation(Exclude = true)]
	public sealed class ModIndSettings : IAutoGRAPHSettings
	{
		string[] IAutoGRAPHSettings.Descriptions
		{
			get
			{
				// A new array is built on every read, so a caller that changes it does not affect
				// later reads.
				return new string[] { "RSS-reader|Url of resource, checking interval" };
			}
		}
		Image IAutoGRAPHSettings.Image
		{
			get
			{
				return null;
			}
		}

		public int CheckInterval
		{
			get;
			set;
		}
		public string Url
		{
			get;
			set;
		}
		public bool ExactTime
		{
			get;
			set;
		}

		/// <summary>
		/// Ініціалізує екземпляр класу, записуючи настройки за замовчуванням.
		/// </summary>
		public ModIndSettings()
		{
			CheckInterval = 3600;
			Url = "http://4pda.ru/feed/";
			ExactTime = true;
		}
	}
}
