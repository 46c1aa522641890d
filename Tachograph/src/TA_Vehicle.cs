/*
 * Decodes a vehicle registration: one nation byte, then a number string, advancing the shared
 * offset.
 */
namespace Tachograph
{
	public class TA_Vehicle
	{
		public readonly TA_Nation Nation;
		public readonly string Number;
		#region ctor
		/// <summary>
		/// Used for Equals
		/// </summary>
		internal TA_Vehicle() { }
		internal TA_Vehicle(byte[] data, ref int i) {
			Nation = (TA_Nation)data[i]; i++;
			Number = Extenders.ReadString(data, 13, ref i);
		}
		#endregion
	}
}
