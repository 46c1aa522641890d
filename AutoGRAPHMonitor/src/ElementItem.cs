/*
 * Wraps a GroupOrElementInfo for display, copying its id and name and keeping the source; the
 * image, serial and registration fields are left for callers to fill.
 */
using System;
using System.Linq;
using AGInterfaces;

namespace AutoGRAPHMonitor
{
	public class ElementItem
	{
		public Guid ID { get; protected set; }
		public Guid ParentID { get; protected set; }

		public String Name { get; protected set; }
		public System.Drawing.Image Image;

		public int ImageID { get; set; }
		public String ImageName { get; set; }
		public int ImageHue { get; set; }

		public int SerialNo;
		public String RegNumber;

		public GroupOrElementInfo From;

		public ElementItem(GroupOrElementInfo from)
		{
			ID = from.GUID;
			Name = from.Name;
			// A root element with no parent gets Guid.Empty as ParentID rather than null.
			ParentID = (from.Parent != null) ? from.Parent.GUID : Guid.Empty;
			From = from;
		}		

	}
}
