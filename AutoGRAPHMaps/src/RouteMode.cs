/*
 * Lists three route modes; the values take default numbering 0, 1 and 2.
 */
namespace AutoGRAPHMaps
{
    public enum RouteMode
    {
        Vectror,
        Google,
        Progorod
    }
}
