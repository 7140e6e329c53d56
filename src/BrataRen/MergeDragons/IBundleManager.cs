/*
 * Bundle manager contract; RefreshBundleData rereads which bundles are on offer.
 */
using BrataRen.Framework.Services;

namespace BrataRen.MergeDragons
{
    public interface IBundleManager : IProvider
    {
        void RefreshBundleData();
    }
}
