/*
 * Holds the in-memory forms of an address base: address records with projected integer
 * coordinates, and a square quad tree that is either built over those records or loaded from a
 * file. Records are parsed from a length-prefixed binary layout, or built from latitude and
 * longitude through GeoConstants.Project. TreeLoader either reads a 16-byte header and a tree blob
 * from a FileStream and loads a SpatialPage root through a ReadContext, or sizes a power-of-two
 * square from an Extent and builds QuadNode objects recursively. Each QuadNode adds itself to the
 * QuadTreeIndex level list for its depth, and that list object is the same one TreeLoader keeps.
 */
namespace AddressBaseData
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// One address: Id, Street and House text, and an integer X/Y position; the three index fields
    /// start at -1 until set elsewhere.
    /// </summary>
    internal class AddressRecord
    {
        internal int Id;
        internal string Street;
        internal string House;
        internal int X;
        internal int Y;
        internal int SearchIndex = -1;
        internal int NodeIndex = -1;
        internal int LeafIndex = -1;

        internal AddressRecord()
        {
        }

        /// <summary>
        /// Reads one record at the given stream offset into the caller's buffer, which must hold
        /// the whole record body; the body overwrites the 4-byte prefix in the buffer.
        /// </summary>
        internal AddressRecord(Stream stream, byte[] buffer, int offset)
        {
            stream.Position = offset;
            int headerRead = stream.Read(buffer, 0, 4);
            // The 4-byte length prefix counts itself, so a prefix of 40 leaves 36 body bytes to
            // read.
            int pos = BitConverter.ToInt32(buffer, 0) - 4;
            int bodyRead = stream.Read(buffer, 0, pos);
            pos = 0;
            this.X = BitConverter.ToInt32(buffer, pos);
            pos += 4;
            this.Y = BitConverter.ToInt32(buffer, pos);
            pos += 4;
            this.Id = BitConverter.ToInt32(buffer, pos);
            pos += 4;
            // The body layout is X, Y and Id as Int32, then an Int16 byte count and that many
            // UTF-16 bytes for Street, then the same for House, all in the machine's byte order.
            short streetLength = BitConverter.ToInt16(buffer, pos);
            pos += 2;
            // streetLength counts bytes, not characters: a length of 10 decodes to a 5-character
            // street.
            this.Street = Encoding.Unicode.GetString(buffer, pos, streetLength);
            pos += streetLength;
            short houseLength = BitConverter.ToInt16(buffer, pos);
            pos += 2;
            this.House = Encoding.Unicode.GetString(buffer, pos, houseLength);
            pos += houseLength;
        }

        /// <summary>
        /// Parses the same body layout as the stream constructor, but from an array starting at
        /// index 0 with no length prefix.
        /// </summary>
        internal AddressRecord(byte[] data)
        {
            int pos = 0;
            this.X = BitConverter.ToInt32(data, pos);
            pos += 4;
            this.Y = BitConverter.ToInt32(data, pos);
            pos += 4;
            this.Id = BitConverter.ToInt32(data, pos);
            pos += 4;
            short streetLength = BitConverter.ToInt16(data, pos);
            pos += 2;
            this.Street = Encoding.Unicode.GetString(data, pos, streetLength);
            pos += streetLength;
            short houseLength = BitConverter.ToInt16(data, pos);
            pos += 2;
            this.House = Encoding.Unicode.GetString(data, pos, houseLength);
            pos += houseLength;
        }

        /// <summary>
        /// Copies only the address fields; SearchIndex, NodeIndex and LeafIndex are not copied and
        /// stay at -1.
        /// </summary>
        internal AddressRecord(AddressRecord source)
        {
            this.Id = source.Id;
            this.Street = source.Street;
            this.House = source.House;
            this.X = source.X;
            this.Y = source.Y;
        }

        internal AddressRecord(int id, string street, string house, double latitude, double longitude)
        {
            double x = 0.0;
            double y = 0.0;
            GeoConstants.Project(latitude, longitude, ref x, ref y);
            // The casts truncate toward zero, so a projected 12.9 becomes 12 and -12.9 becomes
            // -12.
            this.X = (int) x;
            this.Y = (int) y;
            this.Id = id;
            this.Street = street;
            this.House = house;
        }

        public override string ToString()
        {
            // Joins Street and House with the text returned by ResourceLoader.GetString(280).
            return this.Street + ResourceLoader.GetString(280) + this.House;
        }
    }

    internal partial class ResourceLoader
    {
        internal static readonly byte[] ResourceData;

        static ResourceLoader()
        {
            // The resource is decoded once, when the type is first used; the resource name is
            // Base64 text turned into UTF-8 before the lookup.
            if (ResourceData == null)
            {
                string name = "QWRkcmVzc0Jhc2Uk";
                byte[] bytes = Convert.FromBase64String(name);
                name = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                ResourceData = StreamHelper.Decode(97L, stream);
            }
        }
    }

    internal class Extent
    {
        /// <summary>
        /// Mins start at the top of the int range and maxes at the bottom, so a min or max
        /// comparison with any int coordinate replaces them.
        /// </summary>
        internal int MinX = 2147483647;
        internal int MaxX = -2147483648;
        internal int MinY = 2147483647;
        internal int MaxY = -2147483648;
    }

    internal class AddressCluster
    {
        internal AddressRecord Anchor;
        /// <summary>
        /// The constructor stores the caller's list reference, so later changes to that list are
        /// seen through Members.
        /// </summary>
        internal List<AddressRecord> Members;
        internal double CenterX;
        internal double CenterY;

        internal AddressCluster(AddressRecord anchor, List<AddressRecord> members, double centerX, double centerY)
        {
            this.Anchor = anchor;
            this.Members = members;
            this.CenterX = centerX;
            this.CenterY = centerY;
        }
    }

    internal class NodeGroup
    {
        internal CityGroup Owner;
        internal List<CityGroup> Items;

        internal NodeGroup(CityGroup owner, List<CityGroup> items)
        {
            this.Owner = owner;
            this.Items = items;
        }
    }

    internal partial class StreamHelper
    {
        /// <summary>
        /// Every field here is static, so the two MemoryStreams and SyncRoot are shared by all uses
        /// of the class; MaxInt and MinInt equal int.MaxValue and int.MinValue.
        /// </summary>
        private static readonly object SyncRoot = new object();
        private static readonly int MaxInt = 0x7fffffff;
        private static readonly int MinInt = -2147483648;
        private static readonly System.IO.MemoryStream PrimaryBuffer = new System.IO.MemoryStream(0);
        private static readonly System.IO.MemoryStream SecondaryBuffer = new System.IO.MemoryStream(0);
        private static readonly byte Seed;
    }

    internal sealed partial class GeoConstants
    {
        internal const double Epsilon = 1E-06;
        /// <summary>
        /// DegreesToRadians is pi/180, RadiansToDegrees is 180/pi and QuarterPi is pi/4.
        /// </summary>
        internal const double DegreesToRadians = 0.017453292519943295;
        internal const double RadiansToDegrees = 57.29577951308232;
        internal const double QuarterPi = 0.7853981633974483;
        internal const double EarthRadius = 6371023.0;
        /// <summary>
        /// MaxCoordinate is 2^30; ProjectionScaleX equals 2^31/360 and ProjectionScaleY equals
        /// 2^31/(2*pi).
        /// </summary>
        internal const int MaxCoordinate = 0x40000000;
        internal const double ProjectionScaleX = 5965232.355555556;
        internal const double ProjectionScaleY = 341782637.7882158;
    }

    internal partial class QuadNode
    {
        internal const int LeafCapacity = 5;
        /// <summary>
        /// Holds four distinct single-bit values, one per Quadrant value 0 to 3.
        /// </summary>
        internal static byte[] QuadrantBits = new byte[] { 1, 2, 4, 8 };
        /// <summary>
        /// Built with a null index, so it joins no level list, gets no children and is not
        /// populated.
        /// </summary>
        internal static QuadNode EmptyNode = new QuadNode(0, 0, 0, 0, 0, 0, null, null, null, null, Quadrant.LeftBottom, true);
        internal bool Overfull;
        internal bool IsPopulated;
        internal int Depth;
        internal List<AddressRecord> Items;
        internal int[] ItemIndexes;
        internal int ItemCount;
        internal int NodeId = -1;
        internal QuadNode[] Children = null;

        /// <summary>
        /// Coordinates are relative to the index origin; a node splits when it has more than one
        /// item and both sides are at least 8, and children are created in the order LeftBottom,
        /// LeftTop, RightBottom, RightTop.
        /// </summary>
        internal QuadNode(int x, int y, int width, int height, int depth, int count, int[] indexes, List<AddressRecord> items, QuadNode parent, QuadTreeIndex index, Quadrant quadrant, bool isEmpty)
        {
            this.Depth = depth;
            this.Items = items;
            this.ItemIndexes = indexes;
            this.ItemCount = count;
            // Uses the literal 5, matching LeafCapacity; a node with 6 items is overfull and one
            // with 5 is not.
            this.Overfull = count > 5;
            int halfWidth;
            int halfHeight;
            int left;
            int bottom;
            QuadNode leftBottom;
            QuadNode leftTop;
            QuadNode rightBottom;
            QuadNode rightTop;
            // Nodes are appended to index.Levels[depth]; when depth equals Levels.Count, one new
            // level list is added first, so depth must not exceed Levels.Count.
            if (index != null)
            {
                if (depth < index.Levels.Count)
                {
                    index.Levels[depth].Add(this);
                }
                else
                {
                    index.Levels.Add(new List<QuadNode>());
                    index.Levels[depth].Add(this);
                }
                if ((count > 1) && ((width >= 8) && (height >= 8)))
                {
                    this.Children = new QuadNode[4];
                    // Only nodes that subdivide are marked populated; leaves and nodes built
                    // without an index are not.
                    this.IsPopulated = count > 0;
                    halfWidth = width >> 1;
                    halfHeight = height >> 1;
                    left = x;
                    bottom = y;
                    leftBottom = this.CreateChild(left, bottom, halfWidth, halfHeight, index, Quadrant.LeftBottom);
                    // The top and right halves take height - halfHeight and width - halfWidth, so
                    // odd sides lose no cell: a width of 9 gives a left half of 4 at x and a right
                    // half of 5 at x + 4.
                    leftTop = this.CreateChild(left, bottom + halfHeight, halfWidth, height - halfHeight, index, Quadrant.LeftTop);
                    rightBottom = this.CreateChild(left + halfWidth, bottom, width - halfWidth, halfHeight, index, Quadrant.RightBottom);
                    rightTop = this.CreateChild(left + halfWidth, bottom + halfHeight, width - halfWidth, height - halfHeight, index, Quadrant.RightTop);
                }
                else
                {
                    this.IsPopulated = false;
                }
            }
            else
            {
                this.IsPopulated = false;
            }
        }
    }

    internal class QuadTreeIndex
    {
        internal int OriginX;
        internal int OriginY;
        /// <summary>
        /// Levels[d] lists the nodes at depth d in the order they were created.
        /// </summary>
        internal List<List<QuadNode>> Levels;
        internal int LevelCount = 0;
    }

    /// <summary>
    /// Bundles the input to SpatialPage.Load: the tree bytes, the origin as the two offsets, the
    /// side length as Depth, and a 12-byte scratch header; Cursor and Marker start at 0.
    /// </summary>
    internal class ReadContext
    {
        internal byte[] Header;
        internal int Depth;
        internal int Level;
        internal Stream Source;
        internal int PrimaryOffset;
        internal int SecondaryOffset;
        internal byte[] Data;
        internal int Position;
        internal int Length;
        internal SpatialPage[] Pages;
        internal int Cursor = 0;
        internal int Marker = 0;

        internal ReadContext(int depth, int level, Stream source, int primaryOffset, int secondaryOffset, byte[] data, int position, int length, SpatialPage[] pages, byte[] header)
        {
            this.Depth = depth;
            this.Level = level;
            this.Source = source;
            this.PrimaryOffset = primaryOffset;
            this.SecondaryOffset = secondaryOffset;
            this.Data = data;
            this.Position = position;
            this.Length = length;
            this.Pages = pages;
            this.Header = header;
        }
    }

    internal class TreeLoader
    {
        private const int HeaderSize = 0x10;
        private byte[] treeData;
        private SpatialPage rootPage;
        private QuadNode rootNode;
        private int originX;
        private int originY;
        private int size;
        private List<List<QuadNode>> levels = new List<List<QuadNode>>();
        private int dataOffset = -1;
        private int level = -1;
        internal int Count = 0;

        internal TreeLoader(FileStream stream, int count, int headerOffset, int dataOffset, int dataLength, int level)
        {
            this.Count = count;
            // The 16-byte header at headerOffset supplies origin X at byte 4, origin Y at byte 8
            // and the square's side at byte 12; bytes 0 to 3 are not used here.
            byte[] header = new byte[0x10];
            stream.Position = headerOffset;
            int headerRead = stream.Read(header, 0, header.Length);
            this.originX = BitConverter.ToInt32(header, 4);
            this.originY = BitConverter.ToInt32(header, 8);
            this.size = BitConverter.ToInt32(header, 12);
            this.dataOffset = dataOffset;
            this.level = level;
            this.treeData = new byte[dataLength];
            stream.Position = dataOffset;
            int dataRead = stream.Read(this.treeData, 0, this.treeData.Length);
            // The root page covers the whole square from offset 0 of the tree blob and is loaded
            // with double.MaxValue as its limit.
            this.rootPage = new SpatialPage(this.treeData, 0, null, 0, this.size, Quadrant.LeftBottom);
            ReadContext context = new ReadContext(this.size, level, null, this.originX, this.originY, this.treeData, 0, 0, null, new byte[12]);
            this.rootPage.Load(context, double.MaxValue);
            // All eight neighbour slots of the root are set to SpatialPage.Empty, not left null.
            this.rootPage.Neighbor1 = SpatialPage.Empty;
            this.rootPage.Neighbor2 = SpatialPage.Empty;
            this.rootPage.Neighbor4 = SpatialPage.Empty;
            this.rootPage.Neighbor3 = SpatialPage.Empty;
            this.rootPage.Neighbor7 = SpatialPage.Empty;
            this.rootPage.Neighbor5 = SpatialPage.Empty;
            this.rootPage.Neighbor8 = SpatialPage.Empty;
            this.rootPage.Neighbor6 = SpatialPage.Empty;
            this.rootPage.IsRoot = true;
        }

        internal TreeLoader(List<AddressRecord> records, Extent extent)
        {
            this.Count = records.Count;
            int height = extent.MaxY - extent.MinY;
            int width = extent.MaxX - extent.MinX;
            int largest = 0;
            if (height >= width)
            {
                largest = height;
            }
            else
            {
                largest = width;
            }
            // Side is the smallest power of two at least as large as the larger extent dimension:
            // a 300 by 1000 extent gives 1024, and an extent with both dimensions 0 gives 1.
            int side = 1;
            while (side < largest)
            {
                side = side << 1;
            }
            width = height = side;
            QuadTreeIndex index = new QuadTreeIndex();
            index.OriginX = extent.MinX;
            index.OriginY = extent.MinY;
            // The index shares this.levels, so every node built below is recorded in this loader's
            // level lists.
            index.Levels = this.levels;
            int[] indexes;
            if (records.Count > 0)
            {
                indexes = new int[records.Count];
                int i = 0;
                while (i < records.Count)
                {
                    // Each record's NodeIndex is copied in list order; an empty list passes null
                    // instead of an empty array.
                    indexes[i] = records[i].NodeIndex;
                    i++;
                }
            }
            else
            {
                indexes = null;
            }
            // The root covers the side-by-side square with its lower-left corner at the extent
            // minimum, which becomes the index origin.
            QuadNode root = new QuadNode(0, 0, width, height, 0, records.Count, indexes, records, null, index, Quadrant.LeftBottom, false);
            this.rootNode = root;
            this.originX = extent.MinX;
            this.originY = extent.MinY;
            this.size = side;
        }
    }

    internal enum Quadrant
    {
        /// <summary>
        /// Each value equals 2 times the right flag plus the top flag, so bit 1 marks right and bit
        /// 0 marks top.
        /// </summary>
        LeftBottom = 0,
        LeftTop = 1,
        RightBottom = 2,
        RightTop = 3
    }
}
