/*
 * A sink that receives each event's name and string parameters.
 */
using System.Collections.Generic;

namespace BrataRen.Framework.Services.Analytics
{
    public interface IAnalytics : IProvider
    {
        void TrackEvent(string name, Dictionary<string, string> parameters);
    }
}
