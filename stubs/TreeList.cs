// Stand-in for DevExpress.XtraTreeList.TreeList, a desktop tree control that the shell's
// delegates name in their signatures; nothing here draws or uses it.
namespace DevExpress.XtraTreeList
{
    public class TreeList { }
}
