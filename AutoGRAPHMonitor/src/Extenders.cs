/*
 * Turns raw parameter values into display results and builds notification text for monitoring
 * rules. getValue picks a path by the parameter's return type: integers and booleans go through
 * getValueInt, which maps them to configured status entries, while department and driver values
 * are looked up as element Guids in an ElementItemContainer. prepareMessage uses getValue to
 * render the rule's thresholds and the switch-point value, then fills placeholders in the rule's
 * message template. DrawImageString paints a small icon and clipped text into a cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace AutoGRAPHMonitor
{
    using AGInterfaces;
    internal static class Extenders
    {
        private const String FORMAT_DATE = "dd.MM.yyyy";
        private const String FORMAT_TIME = "HH:mm";

		#region internal static ElementItem updateImageInfo(this ElementItem item, IAutoGRAPHShell shellProvider, ElementType eType)
		/// <summary>
		/// Copies the shell's image name and hue onto the element; when the shell returns no props
		/// the item keeps its earlier values. Returns the same item so calls can be chained.
		/// </summary>
		internal static ElementItem updateImageInfo(this ElementItem item, IAutoGRAPHShell shellProvider, ElementType eType)
		{
			MainImageProps props = shellProvider.GetImageProps(eType, item.ID);

			if (props != null)
			{
				item.ImageName = props.image;
				item.ImageHue = props.hue;
			}

			return item;
		}
		#endregion
		
		#region internal static GetValueResult getValue(this DevPrmInfo prmInfo, object val, ElementItemContainer elementsContainer)
		internal static GetValueResult getValue(this DevPrmInfo prmInfo, object val, ElementItemContainer elementsContainer)
		{
			// A null value renders as the literal text NULL for every return type.
			if (val == null) return new GetValueResult("NULL");

			switch (prmInfo.returnType)
			{
				// Boolean values may arrive as int or bool; a bool becomes 0 or 1 so the off and
				// on status tables apply.
				case ReturnType.Boolean: return (val is int ? getValueInt(prmInfo, (int)val) : getValueInt(prmInfo, ((bool)val) ? 1 : 0));
				// Convert.ToInt64 widens Int, Dword and Word values so one integer path handles
				// all of them.
				case ReturnType.Int: case ReturnType.Dword: case ReturnType.Word:  return getValueInt(prmInfo, Convert.ToInt64(val));
				// The as cast gives a null caption when the value is not a string.
				case ReturnType.String: return new GetValueResult(val as String);
				case ReturnType.Float: case ReturnType.Single: case ReturnType.Double:
					// Floating values skip the status lookup, are formatted with the parameter's
					// format, and get the unit appended after a space, e.g. unit km/h adds "
					// km/h".
					String result = DataViewerFormatters.ToCustomString(val, prmInfo.format);
					if (!String.IsNullOrEmpty(prmInfo.unit)) result += " " + prmInfo.unit;
					return new GetValueResult(result);
				case ReturnType.Department: return getByUID(prmInfo.onStatusesDefined, val, elementsContainer);
				// A driver value may come packed in a Quadro<Guid>; only its q1 member is used as
				// the key.
				case ReturnType.Driver: return getByUID(prmInfo.onStatusesDefined, (val is Quadro<Guid>) ? ((Quadro<Guid>)val).q1 : ((Guid)val), elementsContainer);

				default: return new GetValueResult("NULL");
			}

		}
        #endregion
        #region private static GetValueResult getByUID(StatusesDefinedType definedBy, object uid)
        /// <summary>
        /// Looks the Guid up in the dictionary chosen by definedBy. A miss shows "-" for Guid.Empty
        /// and "?" for any other unknown id; a hit carries the element's name, image name, image
        /// and the Guid as ID. Values that are not Guids fall through to their ToString text.
        /// </summary>
        private static GetValueResult getByUID(StatusesDefinedType definedBy, object uid, ElementItemContainer elementsContainer)
        {
            Dictionary<Guid, ElementItem> container = elementsContainer[definedBy];
            if (container != null && uid is Guid )
            { 
                ElementItem result;
                if (!container.TryGetValue((Guid)uid, out result)) return new GetValueResult((((Guid)uid) == Guid.Empty) ? "-" : "?");
                else return new GetValueResult(result.Name, definedBy, result.ImageName, result.Image) { ID = (Guid)uid };
            }
            
            return new GetValueResult(uid.ToString());
            
        }
        #endregion
        
        #region private static String getValueInt(DevPrmInfo prmInfo, long value)
        /// <summary>
        /// Zero maps to the first offStatusInfo entry; a value n of 1 or more maps to
        /// onStatusesInfo[n-1], so 1 picks the first on-status and 3 the third. Values without a
        /// matching entry are formatted as numbers with the unit appended.
        /// </summary>
        private static GetValueResult getValueInt(this DevPrmInfo prmInfo, long value)
        {
			if (value == 0)
			{
				if(prmInfo.offStatusInfo != null && prmInfo.offStatusInfo.Length > 0)
				{
					var x = prmInfo.offStatusInfo[0];
					// Only the status's first small image is used, or none when it has no small
					// images.
					return new GetValueResult(x.description, StatusesDefinedType.DevUserValue, x.imageName, (x.smallImages != null && x.smallImages.Length > 0) ? x.smallImages[0] : null);
				}
			}
            else
            {
                // With three on-statuses, value 4 fails this bound and falls through to plain
                // number formatting.
                if (prmInfo.onStatusesInfo != null && prmInfo.onStatusesInfo.Length > 0 && value - 1 < prmInfo.onStatusesInfo.Length)
                {
                    var x = prmInfo.onStatusesInfo[value - 1];
                    return new GetValueResult(x.description, StatusesDefinedType.DevUserValue, x.imageName, (x.smallImages != null && x.smallImages.Length > 0) ? x.smallImages[0] : null);
                }
            }
            
            String result = DataViewerFormatters.ToCustomString(value, prmInfo.format);
			if (!String.IsNullOrEmpty(prmInfo.unit)) result += " " + prmInfo.unit;
            return new GetValueResult(result);
        }
        #endregion
        
		#region internal static void DrawImageString(Graphics g,  Rectangle bounds, Font f, Image img, String text)
		/// <summary>
		/// Draws the image scaled to 16x16 one pixel from the left when the cell is at least as
		/// wide as the image, then moves the text start right by 17 pixels. The measured text width
		/// is clipped to the remaining space, so long text is cut at the cell edge instead of
		/// spilling over.
		/// </summary>
		internal static void DrawImageString(this Graphics g,  Rectangle bounds, Font f, Image img, String text)
		{
			int offset = 1;
			if(img != null && bounds.Width >= img.Width) 
			{
				g.DrawImage(img, bounds.Left + offset, bounds.Top, 16, 16 );
				offset += 16 + 1;
			}
			
			if(!String.IsNullOrEmpty(text))
			{
				SizeF measure = g.MeasureString(text, f);
				if(measure.Width > bounds.Width - offset) measure.Width = bounds.Width - offset;

                g.DrawString(text, f, Brushes.Black, new RectangleF(bounds.Left + offset, bounds.Top, measure.Width, measure.Height));
			}
		}
		#endregion

        #region internal static String prepareMessage(this RuleContainer rule, SwitchPointInfo switchPoint, Dictionary<String, String> currentParamValues, GroupOrElementInfo item)
        /// <summary>
        /// Builds a map from placeholder to text, then replaces every occurrence in the rule's
        /// message template.
        /// </summary>
        internal static String prepareMessage(this RuleContainer rule,  SwitchPointInfo switchPoint, Dictionary<String, String> currentParamValues, GroupOrElementInfo item)
        {
			//build a all names and values dictionary.
			Dictionary<string, string> tempDictionary = new Dictionary<string, string>();

			foreach (var item2 in currentParamValues)
			{
				// Current parameter values become {values.NAME} placeholders, e.g. key speed gives
				// {values.speed}.
				tempDictionary.Add("{values." + item2.Key + "}", item2.Value);
			}
			// Fixed placeholders are merged in, replacing any entry with the same key.
			// {config.value-to} is filled only for Range rules; {utc-date}/{date-utc} and
			// {utc-time}/{time-utc} are aliases, while {date} and {time} use local time.
			foreach(KeyValuePair<String, String> x in new Dictionary<string, string>() { 
				{"{config.parameter}", rule.prmInfo.name},
				{"{config.parameter-name}", rule.prmInfo.caption},
				{"{config.value}", rule.prmInfo.getValue(rule.Rule.Value1, rule.elementsContainer).Caption},
				{"{config.value-to}", (rule.Rule.Condition == (int)RuleType.Range) ? rule.prmInfo.getValue(rule.Rule.Value2, rule.elementsContainer).Caption : ""},
				{"{value}", rule.prmInfo.getValue(switchPoint.Value, rule.elementsContainer).Caption},
                {"{device.name}", item.Name},
                {"{device.group}", (item.Parent != null)?item.Parent.Name:""},
                {"{device.id}",  item.GUID.ToString()},
                {"{device.group-id}",  ((item.Parent != null)?item.Parent.GUID:Guid.Empty).ToString()},
                { "{utc-date}", switchPoint.DTEvent.ToString(FORMAT_DATE)}, 
                { "{utc-time}",  switchPoint.DTEvent.ToString(FORMAT_TIME)},
                { "{date}", switchPoint.DTEvent.ToLocalTime().ToString(FORMAT_DATE)},
                { "{time}",  switchPoint.DTEvent.ToLocalTime().ToString(FORMAT_TIME)},
                { "{date-utc}", switchPoint.DTEvent.ToString(FORMAT_DATE)},
                { "{time-utc}",  switchPoint.DTEvent.ToString(FORMAT_TIME)},
                { "{address}",  DataViewerFormatters.ToCustomString(switchPoint.Address)},
            })
			{
				if (tempDictionary.ContainsKey(x.Key)) tempDictionary[x.Key] = x.Value;
				else tempDictionary.Add(x.Key, x.Value);
			}

			// A null template gives an empty message; placeholders with no entry stay in the text
			// unchanged.
			String result = rule.Rule.Action.MessageTemplate ?? "";
			foreach (var item2 in tempDictionary)
			{
				result = result.Replace(item2.Key, item2.Value);
			}
			return result;
        }
        #endregion

        #region internal sealed class GetValueResult
        /// <summary>
        /// Result of rendering a value: caption, optional status image and image name, the
        /// StatusesDefinedType it came from and, for element lookups, the element's Guid in ID.
        /// </summary>
        internal sealed class GetValueResult
		{
			internal readonly String Caption;
			internal readonly Image Image;
			internal readonly String ImageName;
			internal readonly StatusesDefinedType definedBy;

			internal Guid? ID;

			/// <summary>
			/// Shared instance with an empty caption and the default source type Null.
			/// </summary>
			internal static GetValueResult Empty = new GetValueResult("");

			internal GetValueResult(String caption, StatusesDefinedType definedBy = StatusesDefinedType.Null, String imageName = null, Image image = null)
			{
				Caption = caption;
				Image = image;
				ImageName = imageName;
				this.definedBy = definedBy;
			}
		}
        #endregion
    }
}
