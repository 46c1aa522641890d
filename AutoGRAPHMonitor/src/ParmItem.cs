/*
 * Wraps a DevPrmInfo for a parameter list, keeping the source and copying its return type name and
 * unit.
 */
using System;
using System.Linq;

namespace AutoGRAPHMonitor
{
	using AGInterfaces;

	public class ParmItem
	{
		internal readonly DevPrmInfo parm;

		public String ID { get; set; }
		public String ParentID { get; set; }

		public String Name { get; set; }
		public String Type { get; private set; }
		public String Unit { get; private set; }
		

		internal ParmItem(DevPrmInfo from)
		{
			parm = from;
			// A null source leaves Type and Unit null.
			if (from == null) return;
			Type = from.returnType.ToString();
			Unit = from.unit;			
		}

	}
}
