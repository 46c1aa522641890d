/*
 * Settings for the monitoring module: a description path, no image, and one message template per
 * rule type, with GetTemplate returning the template that matches a RuleType.
 */
using System;
using System.Drawing;

namespace AutoGRAPHMonitor
{
    using AGInterfaces;

    public class ModIndSettings : IAutoGRAPHSettings
    {
		#region string[] IAutoGRAPHSettings.Descriptions
		string[] IAutoGRAPHSettings.Descriptions
		{
			get { return new String[] { "Vehicle control|Monitoring" }; }
		}
		#endregion

		#region  Image IAutoGRAPHSettings.Image
		Image IAutoGRAPHSettings.Image
		{
			get { return null; }
		}
		#endregion

		#region public String TemplateLessThan { get; set; }
		public String TemplateLessThan { get; set; }
		#endregion
		#region public String TemplateMoreThan { get; set; }
		public String TemplateMoreThan { get; set; }
		#endregion
		#region public String TemplateEqual { get; set; }
		public String TemplateEqual { get; set; }
		#endregion
		#region public String TemplateNonEqual { get; set; }
		public String TemplateNonEqual { get; set; }
		#endregion
		#region public String TemplateRange { get; set; }
		public String TemplateRange { get; set; }
		#endregion		
		#region public String TemplateList { get; set; }
		public String TemplateList { get; set; }
		#endregion


		#region internal String GetTemplate(RuleType rtype)
		/// <summary>
		/// Maps each rule type to its template property; TemplateList has no case here, and any
		/// value outside the five cases gives an empty string. A template that was never set comes
		/// back null, not empty.
		/// </summary>
		internal String GetTemplate(RuleType rtype)
		{
			switch (rtype)
			{
				case RuleType.Equal: return TemplateEqual;
				case RuleType.NotEqual: return TemplateNonEqual;
				case RuleType.LessThan: return TemplateLessThan;
				case RuleType.MoreThan: return TemplateMoreThan;
				case RuleType.Range: return TemplateRange;
			}
			return "";
		}
		#endregion

	}
}
