/*
 * Lists edit states; No is explicitly -1, so New is 0 and Edit is 1.
 */
namespace AutoGRAPHMaps
{
    public enum ChpEditMode
    {
        No = -1,
        New,
        Edit
    }
}
