/*
 * Decodes, copies and builds address records that pair an integer code, a name and a locality with
 * integer X and Y coordinates. The stream and byte-array constructors parse the same body layout;
 * the stream constructor first seeks to a record and strips its length prefix. Rank, NodeIndex and
 * Group start at -1 under every constructor.
 */
using System;
using System.Text;

namespace AddressBaseImpl
{
    internal class AddressPoint
    {
        internal int Code;
        internal string Name;
        internal string Locality;
        internal int X;
        internal int Y;
        internal int Rank = -1;
        internal int NodeIndex = -1;
        internal int Group = -1;

        internal AddressPoint()
        {
        }

        /// <summary>
        /// The whole body is read into the caller's buffer from index 0, so the buffer must hold at
        /// least the record length minus 4 bytes.
        /// </summary>
        internal AddressPoint(System.IO.Stream stream, byte[] buffer, int offset)
        {
            stream.Position = offset;
            int headerRead = stream.Read(buffer, 0, 4);
            // The prefix counts its own 4 bytes, so a prefix of 40 leaves 36 body bytes to read.
            int position = System.BitConverter.ToInt32(buffer, 0) - 4;
            int bodyRead = stream.Read(buffer, 0, position);
            position = 0;
            X = System.BitConverter.ToInt32(buffer, position);
            position += 4;
            Y = System.BitConverter.ToInt32(buffer, position);
            position += 4;
            Code = System.BitConverter.ToInt32(buffer, position);
            position += 4;
            // String lengths are byte counts of UTF-16 text, not character counts: "AB" is stored
            // with length 4.
            short nameLength = System.BitConverter.ToInt16(buffer, position);
            position += 2;
            Name = System.Text.Encoding.Unicode.GetString(buffer, position, nameLength);
            position += nameLength;
            short localityLength = System.BitConverter.ToInt16(buffer, position);
            position += 2;
            Locality = System.Text.Encoding.Unicode.GetString(buffer, position, localityLength);
        }

        /// <summary>
        /// Expects the body without a length prefix: X, Y and Code as 32-bit ints, then each string
        /// as a 16-bit byte length and its bytes, in host byte order.
        /// </summary>
        internal AddressPoint(byte[] data)
        {
            int position = 0;
            X = System.BitConverter.ToInt32(data, position);
            position += 4;
            Y = System.BitConverter.ToInt32(data, position);
            position += 4;
            Code = System.BitConverter.ToInt32(data, position);
            position += 4;
            short nameLength = System.BitConverter.ToInt16(data, position);
            position += 2;
            Name = System.Text.Encoding.Unicode.GetString(data, position, nameLength);
            position += nameLength;
            short localityLength = System.BitConverter.ToInt16(data, position);
            position += 2;
            Locality = System.Text.Encoding.Unicode.GetString(data, position, localityLength);
        }

        /// <summary>
        /// Rank, NodeIndex and Group are not copied, so the copy holds -1 in each.
        /// </summary>
        internal AddressPoint(AddressPoint source)
        {
            Code = source.Code;
            Name = source.Name;
            Locality = source.Locality;
            X = source.X;
            Y = source.Y;
        }

        internal AddressPoint(int code, string name, string locality, double latitude, double longitude)
        {
            double x = 0;
            double y = 0;
            GeoConstants.dv(latitude, longitude, ref x, ref y);
            // The casts truncate toward zero, so 12.9 becomes 12 and -3.7 becomes -3.
            X = (int) x;
            Y = (int) y;
            Code = code;
            Name = name;
            Locality = locality;
        }

        public override string ToString()
        {
            return Name + EmbeddedResources.cf(287) + Locality;
        }

    }

}
