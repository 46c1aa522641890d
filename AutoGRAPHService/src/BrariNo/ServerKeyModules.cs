/*
 * A flags enum where each member is a distinct bit, so values combine with OR, e.g. Wifi | GSM =
 * 0x06.
 */
using System;

using AGInterfaces.Classes;

namespace BrariNo
{
	[Flags()]
	public enum ServerKeyModules
	{
		Dispatcher = 0x01,
		Wifi = 0x02,
		GSM = 0x04,
		Navigator = 0x08,
		Redirect = 0x10
	}
}
