using BrataRen.Framework.Services.Analytics;

namespace BrataRen.Framework.Services.Advertising
{
    /// <summary>
    /// No ad network: only keeps the analytics it is given.
    /// </summary>
    public class DummyAndroidAdAdapter : IAdvertising
    {
        IAnalytics m_analytics;

        public void RegisterProvider(IProvider provider)
        {
            m_analytics = provider as IAnalytics;
        }
    }
}
