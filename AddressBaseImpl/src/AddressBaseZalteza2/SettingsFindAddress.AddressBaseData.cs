/*
 * Holds per-caller state for location and index lookups: the caller's data stream, a reusable byte
 * buffer, an optional slot cache, and the last query with its answer.
 */
using System.IO;
using AddressBaseData;

namespace AddressBaseZalteza2
{
    public class SettingsFindAddress
    {
        internal Stream DataStream;
        internal CacheSlot[] Cache;
        internal byte[] Buffer;
        internal byte[] HeaderBuffer = new byte[12];
        /// <summary>
        /// 400 lies outside any latitude or longitude in degrees, so the first lookup never matches
        /// the last-query check.
        /// </summary>
        internal double LastLatitude = 400;
        internal double LastLongitude = 400;
        internal double LastMinDist = 0;
        internal int LastIndex = -1;
        internal ResultFindAddress LastResult = null;
        internal SettingsFindAddress(Stream stream, bool isCache, int maxNameLength)
        {
            DataStream = stream;
            if (isCache)
            {
                Cache = new CacheSlot[1000];
                for (int i = 0; i < Cache.Length; i++)
                {
                    Cache[i] = new CacheSlot();
                }
            }
            else
            {
                Cache = null;
            }
            Buffer = new byte[maxNameLength * 2 + 30];
        }
    }
}
