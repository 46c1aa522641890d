/*
 * Holds a Columns by Rows layout of cells as nested lists, plus a cell count.
 */
using System.Collections.Generic;
namespace AddressBaseImpl
{
    class GridIndex
    {
        internal int Columns;
        internal int Rows;
        internal List<List<GridCell>> Cells;
        internal int CellCount;
    }
}
