/*
 * Holds the state for reading the address index: its stream, read buffer and position, cached root
 * nodes and header bytes, and grid dimensions.
 */
using System;
using System.IO;
namespace AddressBaseImpl
{
    class IndexFileState
    {
        internal byte[] Header;
        internal int CellWidth;
        internal int CellHeight;
        internal Stream Stream;
        internal int RowCount;
        internal int ColumnCount;
        internal byte[] Buffer;
        internal int BufferSize;
        internal int Position;
        internal QuadTreeNode[] Roots;
        internal int Capacity;
        internal int Checksum;
        /// <summary>
        /// Parameters are stored by position, not by name: ReadOffset becomes CellWidth, BuffSize
        /// becomes CellHeight, ClonLat becomes RowCount, and so on. Capacity and Checksum are not
        /// set here and stay 0.
        /// </summary>
        internal IndexFileState(int ReadOffset, int BuffSize, Stream stre, int ClonLat, int MaxAddrToExp, byte[] buffcash, int OffsetFact, int FactLength, QuadTreeNode[] cachenodes, byte[] cachbuff)
        {
            CellWidth = ReadOffset;
            CellHeight = BuffSize;
            Stream = stre;
            RowCount = ClonLat;
            ColumnCount = MaxAddrToExp;
            Buffer = buffcash;
            BufferSize = OffsetFact;
            Position = FactLength;
            Roots = cachenodes;
            Header = cachbuff;
        }
    }
    /// <summary>
    /// QuadTreeNode places LeftBottom and LeftTop at the parent's MinCoordX, and LeftBottom and
    /// RightBottom at the parent's MinCoordY.
    /// </summary>
    enum Quadrant
    {
        LeftBottom,
        LeftTop,
        RightBottom,
        RightTop
    }
}
