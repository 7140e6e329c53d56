/*
 * ITimerManager implementation whose RegisterProvider ignores the provider it is given.
 */
using BrataRen.Framework.Services;

namespace BrataRen.MergeDragons
{
    public class TimerManager : ITimerManager
    {
        public void RegisterProvider(IProvider provider)
        {
        }
    }
}
