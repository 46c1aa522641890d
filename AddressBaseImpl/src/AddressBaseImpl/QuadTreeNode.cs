using System;
namespace AddressBaseImpl
{
    class QuadTreeNode
    { // узел QTree
        internal static double SqrtTwo = Math.Sqrt(2);
        /// <summary>
        /// Shared sentinel: IsRoot is true only on nodes built with the parameterless constructor
        /// and marks "no node" here.
        /// </summary>
        internal static QuadTreeNode EmptyNode = new QuadTreeNode(); // определяет что текущий обьект null
        /// <summary>
        /// Four children per node, one for each Quadrant value.
        /// </summary>
        internal const int MaxDepth = 5;
        internal const int ChildCount = 4;
        internal byte Flags; // флаги узла
        internal int DataOffset; // позиция в буфере
        internal int Size; // размер узла
        internal bool IsRoot; // текущий узел null
        internal int MinCoordX; // миним X в экранной системе коорд.
        internal int MinCoordY; // миним Y в экранной системе коорд.
        internal int CenterX; // X центр в экранной системе коорд.
        internal int CenterY; // Y центр в экранной системе коорд.
        internal int MaxCoordX; // макс X в экранной системе коорд.
        internal int MaxCoordY; // макс Y в экранной системе коорд.
        internal double HalfDiagonal; // половина диагонали
        internal Quadrant Quadrant;
        internal int Depth; // уровень
        internal int DataEnd; // позиция после заголовка узла
        internal bool HasChildren; // есть ли линки или объекты
        internal bool IsLeaf;
        internal bool HasData;
        internal bool IsEmpty;
        internal int ItemCount; // количество объектов в яч.
        internal QuadTreeNode Parent; // ссылка на родителя
        internal QuadTreeNode[] Children; // ссылка на ячейки детей
        internal QuadTreeNode Sibling;
        internal QuadTreeNode SiblingNext;
        internal QuadTreeNode NorthNeighbor;
        internal QuadTreeNode SouthNeighbor;
        internal QuadTreeNode EastNeighbor;
        internal QuadTreeNode WestNeighbor;
        internal QuadTreeNode NorthWestNeighbor;
        internal QuadTreeNode LastChild;
        internal int LastIndex = int.MinValue;
        internal int LastCount = int.MinValue;
        internal int MinIndex;
        internal int MaxIndex;
        internal QuadTreeNode()
        { // для класса это исключительный конструктор, для которого выполняется проверка (возвращается null)
            IsRoot = true;
            Children = new QuadTreeNode[4];
            ItemCount = 0;
        }
        internal QuadTreeNode(QuadTreeNode prnt, int leve, int AddrToTal, Quadrant Direct)
        { // нужно для расчета размеров
            Children = new QuadTreeNode[4];
            IsRoot = false;
            Parent = prnt; Depth = leve;
            // The side length halves with each level; for example AddrToTal 1024 at depth 2 gives
            // 256.
            Size = AddrToTal >> leve;
            Quadrant = Direct;
            HasChildren = false;
            if (prnt != null)
            {
                // Left quadrants keep the parent's X and right ones shift by Size; bottom and top
                // do the same for Y.
                if (Direct == Quadrant.LeftBottom || Direct == Quadrant.LeftTop)
                {
                    MinCoordX = prnt.MinCoordX;
                }
                else
                {
                    MinCoordX = prnt.MinCoordX + Size;
                }
                if (Direct == Quadrant.LeftBottom || Direct == Quadrant.RightBottom)
                {
                    MinCoordY = prnt.MinCoordY;
                }
                else
                {
                    MinCoordY = prnt.MinCoordY + Size;
                }
            }
            else
            {
                // A node with no parent starts at the origin.
                MinCoordX = MinCoordY = 0;
            }
            MaxCoordX = MinCoordX + Size;
            MaxCoordY = MinCoordY + Size;
            int hfsiz = Size >> 1;
            // Half the side times sqrt 2 is the distance from the centre to a corner, so any point
            // in the cell lies within it.
            HalfDiagonal = hfsiz * SqrtTwo;
            CenterX = MinCoordX + hfsiz;
            CenterY = MinCoordY + hfsiz;

            ItemCount = 0;
            IsLeaf = false;
            DataEnd = -1;
        }
        internal QuadTreeNode(byte[] buff, int pos, QuadTreeNode prnt, int leve, int AddrToTal, Quadrant Direct)
        {
            Children = new QuadTreeNode[4];
            DataOffset = pos;
            IsRoot = false;
            Parent = prnt; Depth = leve;
            // The first byte is the flag byte; its low four bits say which of the four children
            // are present.
            Flags = buff[pos++];
            // When no child bits are set, the node is read as holding a single item.
            HasChildren = (Flags & 0x0F) > 0;
            Size = AddrToTal >> leve;
            Quadrant = Direct;
            if (prnt != null)
            {
                if (Direct == Quadrant.LeftBottom || Direct == Quadrant.LeftTop)
                {
                    MinCoordX = prnt.MinCoordX;
                }
                else
                {
                    MinCoordX = prnt.MinCoordX + Size;
                }
                if (Direct == Quadrant.LeftBottom || Direct == Quadrant.RightBottom)
                {
                    MinCoordY = prnt.MinCoordY;
                }
                else
                {
                    MinCoordY = prnt.MinCoordY + Size;
                }
            }
            else
            {
                MinCoordX = MinCoordY = 0;
            }
            MaxCoordX = MinCoordX + Size;
            MaxCoordY = MinCoordY + Size;
            int hfsiz = Size >> 1;
            HalfDiagonal = hfsiz * SqrtTwo;
            CenterX = MinCoordX + hfsiz;
            CenterY = MinCoordY + hfsiz;
            if (HasChildren == true)
            { // есть объекты или линки на объекты
                byte twst = 0x01;
                for (int i = 0; i < 4; i++)
                {
                    if ((Flags & twst) == twst)
                    {
                        // Each child that is present takes a 4-byte slot before the count, so
                        // those slots are skipped; for example flags 0x05 skip 8 bytes.
                        pos = pos + 4;
                    }
                    twst <<= 1;
                }
                // The item count is a little-endian 32-bit value read right after the child slots.
                ItemCount = buff[pos++];
                ItemCount |= buff[pos++] << 8;
                ItemCount |= buff[pos++] << 16;
                ItemCount |= buff[pos++] << 24;
            }
            else
            {
                ItemCount = 1;
            }
            // A count above five marks the node as a leaf. DataEnd points just past the header,
            // where the item data starts.
            IsLeaf = (ItemCount > 5);
            DataEnd = pos;
        }
        /// <summary>
        /// Возвращает строковое значение: стандартное имя, если класс null, или же свойства класса
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return IsRoot ? "Объект пуст" : "Количество домов " + ItemCount + " Quad  " + Depth + ": " + Quadrant;
        }
    }
}
