/*
 * Holds the known elements in four Guid-keyed dictionaries and lets callers pick one by
 * StatusesDefinedType, which is how Extenders.getByUID turns parameter values into element names.
 */
using System;
using System.Collections.Generic;

namespace AutoGRAPHMonitor
{
    using AGInterfaces;

    public sealed class ElementItemContainer
    {
        public readonly Dictionary<Guid, ElementItem> Geofences = new Dictionary<Guid, ElementItem>();
        public readonly Dictionary<Guid, ElementItem> Devices = new Dictionary<Guid, ElementItem>();
        public readonly Dictionary<Guid, ElementItem> Drivers = new Dictionary<Guid, ElementItem>();
        public readonly Dictionary<Guid, ElementItem> Implements = new Dictionary<Guid, ElementItem>();

		public Dictionary<Guid, ElementItem> this[StatusesDefinedType index]
		{
			get
			{
				switch (index)
				{
					// Groups is served from the Devices table.
					case StatusesDefinedType.Groups: return Devices;
					case StatusesDefinedType.Geofences: return Geofences;
					case StatusesDefinedType.SelectedDriverTags: return Drivers;
					case StatusesDefinedType.SelectedImplementsTags: return Implements;
					// Any other type yields a fresh empty dictionary, never null, so lookups
					// simply miss and anything added to it is not kept.
					default: return new Dictionary<Guid, ElementItem>();
				}
			}
		}

    }
}
