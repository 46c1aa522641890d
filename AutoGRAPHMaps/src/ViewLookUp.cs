namespace AutoGRAPHMaps
{
    /// <summary>
    /// Both later members also show data; only NameMapInsd draws a circle instead of a rectangle.
    /// </summary>
    public enum ViewLookUp
    {
        /// <summary>
        /// Point представлен как листок-прямоугольник (фон фигурировал здесь раньше)
        /// </summary>
        PathMapFile, 
        //Point представлен как листок-прямоугольник + данные
        NameMapFile, 
        //Point в виде кружка + данные
        NameMapInsd, 
    }
}
