/*
 * IStatsManager implementation whose RegisterProvider ignores the provider it is given.
 */
using BrataRen.Framework.Services;

namespace BrataRen.MergeDragons
{
    public class StatsManager : IStatsManager
    {
        public void RegisterProvider(IProvider provider)
        {
        }
    }
}
