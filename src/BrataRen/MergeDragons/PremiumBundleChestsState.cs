/*
 * Premium chest bundle states; BundleManager treats any value but Disabled as on.
 */
namespace BrataRen.MergeDragons
{
    public enum PremiumBundleChestsState
    {
        Disabled
    }
}
