using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Framework.Services.Analytics
{
    /// <summary>
    /// Adds the configured values to every event, prints it and hands it to each provider.
    /// </summary>
    public class AnalyticsService : IAnalytics
    {
        readonly IAnalytics[] m_providers;
        readonly Dictionary<string, Func<string>> m_configFromContext = new Dictionary<string, Func<string>>();

        public AnalyticsService(IAnalytics[] providers)
        {
            m_providers = providers ?? new IAnalytics[0];
        }

        public void RegisterProvider(IProvider provider)
        {
        }

        /// <summary>
        /// The getter is read anew on every event.
        /// </summary>
        public void AddConfigFromContext(string key, Func<string> getter)
        {
            m_configFromContext[key] = getter;
        }

        public void TrackEvent(string name, Dictionary<string, string> parameters)
        {
            var eventParameters = new Dictionary<string, string>(parameters);
            foreach (KeyValuePair<string, Func<string>> config in m_configFromContext)
                eventParameters[config.Key] = config.Value();

            Debug.Log("[Analytics] " + name + " " + JsonConvert.SerializeObject(eventParameters));
            foreach (IAnalytics provider in m_providers)
                provider.TrackEvent(name, eventParameters);
        }
    }
}
