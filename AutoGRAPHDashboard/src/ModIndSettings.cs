namespace AutoGRAPHDashboard
{
	/// <summary>
	/// Defines all variables that are stored in a workspace
	/// </summary>
	[System.Reflection.Obfuscation(Exclude = true)]
	public sealed class ModIndSettings : AGInterfaces.IAutoGRAPHSettings
	{
		#region IAutoGRAPHSettings implementation
		/// <summary>
		/// Explicit implementation keeps Descriptions and Image off the public surface; they are
		/// reachable only through the interface and always return null.
		/// </summary>
		string[] AGInterfaces.IAutoGRAPHSettings.Descriptions { get { return null; } }

		System.Drawing.Image AGInterfaces.IAutoGRAPHSettings.Image { get { return null; } }

		#endregion

		public int BackColor { get; set; }
		public int PatternIndex { get; set; }
		public string DashboardLayoutString { get; set; }
		/// <summary>
		/// Elements are structs, so assign through the array index; changing a copied element
		/// leaves the stored one unchanged.
		/// </summary>
		public GaugeSettings[] GaugeSettingsList { get; set; }
	}

	/// <summary>
	/// This struct stores for each gauge a name, layoutstring, stylestring and a tag.
	/// </summary>
	public struct GaugeSettings
	{
		public string Name { get; set; }
		public string LayoutString { get; set; }
		public string StyleString { get; set; }
		/// <summary>
		/// Copying a GaugeSettings copies only this reference, so every copy shares one GaugeTag
		/// and a change made through one shows in all.
		/// </summary>
		public GaugeTag Tag { get; set; }
	}

	/// <summary>
	/// This class stores the gauge tag parameters.
	/// </summary>
	public class GaugeTag
	{
		public string Parameter { get; set; }
		public bool SetMinMaxFromParameter { get; set; }
		public float MinValue { get; set; }
		public float MaxValue { get; set; }
		public int Devider { get; set; }
		public string Text { get; set; }
	}
}
