/*
 * Internal delegate signature for handlers that take an integer pr and an IsVisible flag.
 */
namespace AutoGRAPHMaps
{
    internal delegate void UpdateProgressBar(int pr, bool IsVisible);
}
