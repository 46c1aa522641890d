/*
 * Lists the shapes Polygone, Polyline and Point, numbered 0, 1 and 2 by default.
 */
namespace AutoGRAPHMaps
{
    public enum ParamNewMode
    {
        Polygone, 
        Polyline, 
        Point
    }
}
