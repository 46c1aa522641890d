/*
 * Static shared state for buffer handling: a lock object, two empty growable memory streams and a
 * pair of int bounds, all set once by the static constructor.
 */
using System.IO;
namespace AddressBaseImpl
{
    class BufferPool
    {
        static readonly object SyncRoot;
        static readonly int StartMin;
        static readonly int StartMax;
        static readonly MemoryStream ReadStream;
        static readonly MemoryStream WriteStream;
        static readonly byte Marker;
        /// <summary>
        /// StartMin is seeded with int.MaxValue and StartMax with int.MinValue; Marker is never
        /// assigned here, so it keeps the byte default of 0.
        /// </summary>
        static BufferPool()
        {
            StartMin = int.MaxValue;
            StartMax = int.MinValue;
            ReadStream = new MemoryStream(0x0);
            WriteStream = new MemoryStream(0x0);
            SyncRoot = new object();
        }
    }
}
