/*
 * Timer manager contract, adding nothing beyond IProvider's RegisterProvider.
 */
using BrataRen.Framework.Services;

namespace BrataRen.MergeDragons
{
    public interface ITimerManager : IProvider
    {
    }
}
