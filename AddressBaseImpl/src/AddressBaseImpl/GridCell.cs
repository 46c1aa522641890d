/*
 * Builds or loads a quadtree over address points. Building rounds the points' bounds up to a
 * power-of-two square and creates a root GridCell. Each cell registers itself in the shared levels
 * list and splits into four while it holds more than one item and both sides are at least 8.
 * Loading reads the origin and size from a header and keeps the raw index bytes in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AddressBaseImpl
{
    internal partial class GridCell
    {
        internal bool IsDense;
        internal bool HasChildren;
        internal int CellIndex;
        internal List<AddressPoint> Items;
        internal int[] ItemIndexes;
        internal int ItemCount;
        internal int Slot = -1;
        /// <summary>
        /// A cell is dense when it holds more than this many items, so six or more.
        /// </summary>
        internal const int LeafLimit = 5;
        internal static byte[] Bits = new byte[] { 1, 2, 4, 8 };
        /// <summary>
        /// With no grid it is registered nowhere and never gets children.
        /// </summary>
        internal static GridCell Empty = new GridCell(0, 0, 0, 0, 0, 0, null, null, null, null, Quadrant.LeftBottom, true);
        internal GridCell[] Children;

        /// <summary>
        /// cellIndex picks the list in grid.Cells that this cell joins; it must not exceed the
        /// current count, because a missing list is only appended at the end.
        /// </summary>
        internal GridCell(int x, int y, int width, int height, int cellIndex, int itemCount, int[] itemIndexes, List<AddressPoint> items, GridCell parent, GridIndex grid, Quadrant quadrant, bool isEmpty)
        {
            CellIndex = cellIndex;
            Items = items;
            ItemIndexes = itemIndexes;
            ItemCount = itemCount;
            IsDense = itemCount > LeafLimit;
            if (grid != null)
            {
                if (cellIndex < grid.Cells.Count)
                {
                    grid.Cells[cellIndex].Add(this);
                }
                else
                {
                    grid.Cells.Add(new List<GridCell>());
                    grid.Cells[cellIndex].Add(this);
                }

                // A 16-wide cell may split into 8-wide children, while a 7-wide one stays a leaf
                // whatever its item count.
                if ((itemCount > 1) && (width >= 8) && (height >= 8))
                {
                    Children = new GridCell[4];
                    HasChildren = itemCount > 0;
                    // The right and top children take the remainder, so a width of 9 splits into 4
                    // and 5 and no column is lost.
                    int halfWidth = width >> 1;
                    int halfHeight = height >> 1;
                    int left = x;
                    int bottom = y;
                    GridCell leftBottom = CreateChild(left, bottom, halfWidth, halfHeight, grid, Quadrant.LeftBottom);
                    CreateChild(left, bottom + halfHeight, halfWidth, height - halfHeight, grid, Quadrant.LeftTop);
                    CreateChild(left + halfWidth, bottom, width - halfWidth, halfHeight, grid, Quadrant.RightBottom);
                    CreateChild(left + halfWidth, bottom + halfHeight, width - halfWidth, height - halfHeight, grid, Quadrant.RightTop);
                }
                else
                {
                    HasChildren = false;
                    return;
                }
            }
            else
            {
                HasChildren = false;
            }
        }

    }

    internal class AddressIndex
    {
        private const int HeaderSize = 16;
        private byte[] indexData;
        private GridCell root;
        private int originX;
        private int originY;
        private int size;
        internal int ItemTotal;
        private List<List<GridCell>> levels = new List<List<GridCell>>();
        private int dataOffset = -1;
        private int recordsOffset = -1;

        /// <summary>
        /// Header bytes 4 to 15 hold origin X, origin Y and side length as 32-bit ints; the first
        /// four bytes are not read here.
        /// </summary>
        internal AddressIndex(FileStream stream, int itemTotal, int headerOffset, int dataOffset, int dataLength, int recordsOffset)
        {
            ItemTotal = itemTotal;
            byte[] header = new byte[HeaderSize];
            stream.Position = headerOffset;
            int headerRead = stream.Read(header, 0, header.Length);
            originX = System.BitConverter.ToInt32(header, 4);
            originY = System.BitConverter.ToInt32(header, 8);
            size = System.BitConverter.ToInt32(header, 12);
            this.dataOffset = dataOffset;
            this.recordsOffset = recordsOffset;
            indexData = new byte[dataLength];
            stream.Position = dataOffset;
            int dataRead = stream.Read(indexData, 0, indexData.Length);
        }

        internal AddressIndex(List<AddressPoint> items, CoordinateBounds bounds)
        {
            ItemTotal = items.Count;
            int height = bounds.MaxY - bounds.MinY;
            int width = bounds.MaxX - bounds.MinX;
            int extent = 0;
            if (height < width)
            {
                extent = width;
            }
            else
            {
                extent = height;
            }

            // side becomes the smallest power of two not below the longer bounds side: an extent
            // of 300 gives 512, and an extent of 0 gives 1.
            int side = 1;
            while (side < extent)
            {
                side <<= 1;
            }

            width = height = side;
            GridIndex grid;
            int[] itemIndexes;
            int index;
            GridCell cell;
            // The grid shares the levels list, so the cells registered while the root is built
            // become this index's levels.
            GridIndex newGrid = new GridIndex();
            newGrid.Columns = bounds.MinX;
            newGrid.Rows = bounds.MinY;
            newGrid.Cells = levels;
            grid = newGrid;
            if (items.Count > 0)
            {
                // These are the points' NodeIndex values in list order; with no points the array
                // stays null.
                itemIndexes = new int[items.Count];
                for (index = 0; (index < items.Count); index++)
                {
                    itemIndexes[index] = items[index].NodeIndex;
                }

            }
            else
            {
                itemIndexes = null;
            }

            // The root spans (0, 0) to (side, side) in coordinates local to the bounds' minimum
            // corner, which is kept as originX and originY.
            cell = new GridCell(0, 0, width, height, 0, items.Count, itemIndexes, items, null, grid, Quadrant.LeftBottom, false);
            root = cell;
            originX = bounds.MinX;
            originY = bounds.MinY;
            size = side;
        }

    }

}
