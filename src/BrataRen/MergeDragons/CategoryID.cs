/*
 * Categories a DrawnObject can carry, checked by HasCategory.
 */
namespace BrataRen.MergeDragons
{
    public enum CategoryID
    {
        EggChests,
        NestVaults
    }
}
